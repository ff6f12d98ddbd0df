// Stand-in for the host library's data tree (the host library is not available): a tree of a
// table's folders and items, and the add/edit form contract it opens.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using No1Lib.Utils;

namespace No1Lib.Sys
{
    /// <summary>The ITEMTYPE of a tree row. Node and ReportItem are the names the forms use for DATA.</summary>
    public enum TreeItemType
    {
        FOLDER = 0,
        DATA = 1,
        Node = 1,
        ReportItem = 1
    }

    public class CustomLoadDataArgs : EventArgs
    {
        public string Where;
    }

    public delegate void CustomLoadDataHandler(object sender, CustomLoadDataArgs e);

    /// <summary>A form registered with Config.RegisterAddEditType to add and edit a table's rows.</summary>
    public interface IAddEditForm
    {
        DataRow GetDataRow();
        void ReLoad(string ID);
        void SetValue(string fieldName, string fieldID);
    }

    /// <summary>An add/edit form that can place a new row in the tree.</summary>
    public interface ITreeQuickAdd
    {
        void SetData(string ParentID, string ParentDir, string SortOrder);
        string GetID();
    }

    /// <summary>
    /// Shows the rows of Table (ID, NAME, PARENTID, ITEMTYPE, ordered by SORTORDER) as a tree: each
    /// row under its PARENTID, or at the top when that parent is not loaded. Each node's Tag is its
    /// DataRow.
    /// </summary>
    public class No1TreeTable : UserControl, ISupportInitialize
    {
        public delegate void OnFocusedNodeChangedHandler(TreeNode node, DataRow r, string ID, TreeItemType type);
        public delegate void OnContextMenuShowingHandler(ContextMenuStrip menu, TreeNode node, DataRow r, string ID, TreeItemType type);

        /// <summary>
        /// Test seam for the folder-name question: (caption, default text) gives the name, or null
        /// to cancel. Null here shows the real input dialog.
        /// </summary>
        public static Func<string, string, string> InputHandler;

        /// <summary>
        /// Test seam for the add/edit form: receives the prepared form instead of ShowDialog and
        /// returns its result. Null here shows the form modally.
        /// </summary>
        public static Func<Form, DialogResult> DialogHandler;

        public TreeView tvMain;
        private ContextMenuStrip menu;
        private bool loading;

        public event CustomLoadDataHandler CustomLoadData;
        public event OnFocusedNodeChangedHandler OnFocusedNodeChanged;
        public event OnContextMenuShowingHandler OnContextMenuShowing;
        public event EventHandler OnDataChanged;

        public No1TreeTable()
        {
            tvMain = new TreeView();
            tvMain.Dock = DockStyle.Fill;
            tvMain.HideSelection = false;
            menu = new ContextMenuStrip();
            tvMain.ContextMenuStrip = menu;
            Controls.Add(tvMain);
            tvMain.AfterSelect += new TreeViewEventHandler(tvMain_AfterSelect);
            tvMain.NodeMouseClick += new TreeNodeMouseClickEventHandler(tvMain_NodeMouseClick);
            tvMain.AfterLabelEdit += new NodeLabelEditEventHandler(tvMain_AfterLabelEdit);
            menu.Opening += new CancelEventHandler(menu_Opening);
        }

        public string Table { get; set; }

        /// <summary>Loads the tree when initialisation ends (EndInit).</summary>
        public bool AutoLoad { get; set; }

        public bool ReadOnly { get; set; }

        public bool DoubleRaiseEditEvent { get; set; }

        public string SelectedID
        {
            get { return tvMain.SelectedNode == null ? null : GetID(tvMain.SelectedNode); }
        }

        public string GetID(TreeNode node)
        {
            return ((DataRow)node.Tag)["ID"].ToString();
        }

        public TreeItemType GetNodeType(TreeNode node)
        {
            return (TreeItemType)ConvertTo.Int(((DataRow)node.Tag)["ITEMTYPE"]);
        }

        public void LoadData()
        {
            LoadData(SelectedID);
        }

        /// <summary>Rebuilds the nodes, then selects selectId when it is still there.</summary>
        private void LoadData(string selectId)
        {
            CustomLoadDataArgs args = new CustomLoadDataArgs() { Where = "STATUS = 30" };
            if (CustomLoadData != null) CustomLoadData(this, args);
            DataTable dt = Config.Db.GetTable("SELECT ID, NAME, PARENTID, ITEMTYPE FROM " + Table + " WHERE " + args.Where + " ORDER BY SORTORDER");

            Dictionary<string, TreeNode> nodes = new Dictionary<string, TreeNode>();
            foreach (DataRow r in dt.Rows)
            {
                TreeNode node = new TreeNode(r["NAME"].ToString());
                node.Name = r["ID"].ToString();
                node.Tag = r;
                nodes[node.Name] = node;
            }

            loading = true;
            tvMain.BeginUpdate();
            tvMain.SelectedNode = null;
            tvMain.Nodes.Clear();
            foreach (DataRow r in dt.Rows)
            {
                TreeNode node = nodes[r["ID"].ToString()];
                TreeNode parent;
                if (nodes.TryGetValue(r["PARENTID"].ToString(), out parent) && parent != node) parent.Nodes.Add(node);
                else tvMain.Nodes.Add(node);
            }
            TreeNode selected = null;
            if (selectId != null && nodes.TryGetValue(selectId, out selected)) tvMain.SelectedNode = selected;
            tvMain.EndUpdate();
            loading = false;

            if (selected != null) RaiseFocusedNodeChanged(selected);
        }

        private void RaiseFocusedNodeChanged(TreeNode node)
        {
            if (OnFocusedNodeChanged != null) OnFocusedNodeChanged(node, (DataRow)node.Tag, GetID(node), GetNodeType(node));
        }

        private void RaiseDataChanged()
        {
            if (OnDataChanged != null) OnDataChanged(this, EventArgs.Empty);
        }

        void tvMain_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (loading || e.Node == null) return;
            RaiseFocusedNodeChanged(e.Node);
        }

        void tvMain_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A right click selects the node first, so the context menu acts on it.
            if (e.Button == MouseButtons.Right) tvMain.SelectedNode = e.Node;
        }

        void menu_Opening(object sender, CancelEventArgs e)
        {
            TreeNode node = tvMain.SelectedNode;
            if (OnContextMenuShowing != null)
            {
                if (node == null) OnContextMenuShowing(menu, null, null, null, TreeItemType.FOLDER);
                else OnContextMenuShowing(menu, node, (DataRow)node.Tag, GetID(node), GetNodeType(node));
            }
            e.Cancel = menu.Items.Count == 0;
        }

        void tvMain_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // A null label means the edit was cancelled; an empty name is refused.
            if (e.Label == null) return;
            if (e.Label.Trim().Length == 0)
            {
                e.CancelEdit = true;
                return;
            }
            Dictionary<string, object> values = new Dictionary<string, object>();
            values["NAME"] = e.Label;
            Config.Db.SaveRow(Table, GetID(e.Node), values);
            ((DataRow)e.Node.Tag)["NAME"] = e.Label;
            RaiseDataChanged();
        }

        /// <summary>
        /// A sort order after the existing rows under parentId ("" for the top): their count plus
        /// one, zero-padded so that it also sorts as text.
        /// </summary>
        public static string GetSortOrder(string parentId, string table)
        {
            FbCommand cmd = Config.Db.GetCommand("SELECT COUNT(*) FROM " + table + " WHERE COALESCE(PARENTID, '') = @PARENTID");
            cmd.Parameters.AddWithValue("@PARENTID", parentId ?? "");
            return (ConvertTo.Int(Config.Db.GetFirstField(cmd)) + 1).ToString("00000");
        }

        /// <summary>The folder a new row goes in: the selected folder, or the selected item's parent.</summary>
        private string GetNewParentID(bool atRoot)
        {
            TreeNode node = tvMain.SelectedNode;
            if (atRoot || node == null) return "";
            if (GetNodeType(node) == TreeItemType.FOLDER) return GetID(node);
            return ((DataRow)node.Tag)["PARENTID"].ToString();
        }

        /// <summary>The parent's AUTOID and ":" ("" at the top or when the table has no AUTOID).</summary>
        private string GetParentDir(string parentId)
        {
            if (parentId.Length == 0 || !Config.Db.HasColumn(Table, "AUTOID")) return "";
            FbCommand cmd = Config.Db.GetCommand("SELECT AUTOID FROM " + Table + " WHERE ID = @ID");
            cmd.Parameters.AddWithValue("@ID", parentId);
            object autoId = Config.Db.GetFirstField(cmd);
            return (autoId == null ? "" : autoId.ToString()) + ":";
        }

        private DialogResult ShowForm(Form form)
        {
            if (DialogHandler != null) return DialogHandler(form);
            return form.ShowDialog();
        }

        /// <summary>Opens the table's add/edit form for a new row in the selected folder.</summary>
        public void DoAddItem(bool atRoot)
        {
            TableAddEditConfig cfg = Config.GetAddEditType(Table);
            if (cfg == null) return;
            string parentId = GetNewParentID(atRoot);
            using (Form form = (Form)Activator.CreateInstance(cfg.FormType))
            {
                ((ITreeQuickAdd)form).SetData(parentId, GetParentDir(parentId), GetSortOrder(parentId, Table));
                ((IAddEditForm)form).ReLoad("");
                if (ShowForm(form) != DialogResult.OK) return;
                RaiseDataChanged();
                LoadData(((ITreeQuickAdd)form).GetID());
            }
        }

        /// <summary>Opens the table's add/edit form on the selected item (folders are renamed instead).</summary>
        public void DoEdit()
        {
            TableAddEditConfig cfg = Config.GetAddEditType(Table);
            TreeNode node = tvMain.SelectedNode;
            if (cfg == null || node == null || GetNodeType(node) == TreeItemType.FOLDER) return;
            using (Form form = (Form)Activator.CreateInstance(cfg.FormType))
            {
                ((IAddEditForm)form).ReLoad(GetID(node));
                if (ShowForm(form) != DialogResult.OK) return;
                RaiseDataChanged();
                LoadData();
            }
        }

        /// <summary>Asks a name and adds a folder row in the selected folder.</summary>
        public void DoAddFolder(bool atRoot)
        {
            string name = InputHandler != null ? InputHandler("Thêm thư mục", "Thư mục mới") : InputDialog.Ask("Thêm thư mục", "Thư mục mới");
            if (name == null || name.Trim().Length == 0) return;
            string parentId = GetNewParentID(atRoot);
            Dictionary<string, object> values = new Dictionary<string, object>();
            values["NAME"] = name.Trim();
            values["ITEMTYPE"] = (int)TreeItemType.FOLDER;
            values["PARENTID"] = parentId;
            values["PARENTDIR"] = GetParentDir(parentId);
            values["SORTORDER"] = GetSortOrder(parentId, Table);
            string id = Config.Db.SaveRow(Table, "", values);
            RaiseDataChanged();
            LoadData(id);
        }

        /// <summary>Deletes the selected row, after a yes/no question when ask is true.</summary>
        public void DoDelete(bool ask)
        {
            TreeNode node = tvMain.SelectedNode;
            if (node == null) return;
            if (ask && Msg.ShowYesNo("Bạn có chắc chắn muốn xóa [" + node.Text + "] không?") != DialogResult.Yes) return;
            FbCommand cmd = Config.Db.GetCommand("DELETE FROM " + Table + " WHERE ID = @ID");
            cmd.Parameters.AddWithValue("@ID", GetID(node));
            Config.Db.ExecSql(cmd);
            RaiseDataChanged();
            LoadData(null);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            if (AutoLoad && !DesignMode) LoadData();
        }

        /// <summary>The small name question of DoAddFolder.</summary>
        private class InputDialog : Form
        {
            private TextBox txt = new TextBox();

            private InputDialog(string caption, string text)
            {
                Text = caption;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                StartPosition = FormStartPosition.CenterParent;
                MinimizeBox = false;
                MaximizeBox = false;
                ClientSize = new Size(300, 70);
                txt.SetBounds(10, 10, 280, 20);
                txt.Text = text;
                Button ok = new Button() { Text = "OK", DialogResult = DialogResult.OK };
                ok.SetBounds(134, 38, 75, 24);
                Button cancel = new Button() { Text = "Hủy", DialogResult = DialogResult.Cancel };
                cancel.SetBounds(215, 38, 75, 24);
                Controls.AddRange(new Control[] { txt, ok, cancel });
                AcceptButton = ok;
                CancelButton = cancel;
            }

            public static string Ask(string caption, string text)
            {
                using (InputDialog f = new InputDialog(caption, text))
                {
                    return f.ShowDialog() == DialogResult.OK ? f.txt.Text : null;
                }
            }
        }
    }
}
