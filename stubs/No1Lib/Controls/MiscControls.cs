// Stand-in for the host library's other controls (the host library is not available): the
// multi-choice lookup, the searched lookup and the data grids.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using No1Lib.Sys;

namespace No1Lib.MiscControl
{
    /// <summary>A category list that can be offered next to an AdvLookup's table.</summary>
    public class CategoryTable
    {
        public string Table { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// A checked list of the ID/NAME rows of Table (loaded when Table is set). EditValue is the
    /// list of checked IDs, or null when none is checked.
    /// </summary>
    public class AdvLookup : UserControl, INo1Control
    {
        private string table;
        private CheckedListBox lst = new CheckedListBox();
        private List<CategoryTable> categories = new List<CategoryTable>();

        public AdvLookup()
        {
            lst.Dock = DockStyle.Fill;
            lst.CheckOnClick = true;
            lst.IntegralHeight = false;
            Controls.Add(lst);
        }

        public string Table
        {
            get { return table; }
            set
            {
                table = value;
                lst.Items.Clear();
                foreach (DataRow r in No1LookupEdit.GetIdName(table).Rows)
                {
                    lst.Items.Add(new LookupItem(r["ID"].ToString(), r["NAME"].ToString()));
                }
            }
        }

        public void AddCategoryTable(CategoryTable category)
        {
            categories.Add(category);
        }

        public object EditValue
        {
            get
            {
                List<string> ids = new List<string>();
                foreach (LookupItem item in lst.CheckedItems)
                {
                    ids.Add(item.ID);
                }
                return ids.Count == 0 ? null : ids;
            }
            set
            {
                List<string> ids = value as List<string> ?? new List<string>();
                for (int i = 0; i < lst.Items.Count; i++)
                {
                    lst.SetItemChecked(i, ids.Contains(((LookupItem)lst.Items[i]).ID));
                }
            }
        }

        /// <summary>"1 = 1" when nothing is checked, else Table.ID IN ('a', 'b').</summary>
        public string GetFilter()
        {
            List<string> ids = EditValue as List<string>;
            if (ids == null) return "1 = 1";
            List<string> quoted = new List<string>();
            foreach (string id in ids)
            {
                quoted.Add("'" + id.Replace("'", "''") + "'");
            }
            return table + ".ID IN (" + string.Join(", ", quoted) + ")";
        }
    }

    public delegate void CustomSearchHandler(ref bool Handled);

    /// <summary>
    /// A read-only text box (Controls[0]) showing the NAME of the chosen row of TableName, and a
    /// search button. The button raises OnCustomSearch; when no handler handles it, the user picks
    /// from the table's ID/NAME rows. EditValue is the chosen ID.
    /// </summary>
    public class No1CustomLookup : UserControl, INo1Control
    {
        /// <summary>
        /// Test seam for the pick list: (table name, its ID/NAME rows) gives the chosen ID, or null
        /// to cancel. Null here shows the real list dialog.
        /// </summary>
        public static Func<string, DataTable, string> PickHandler;

        private TextBox txt = new TextBox();
        private Button btn = new Button();
        private object editValue;

        public event CustomSearchHandler OnCustomSearch;

        public No1CustomLookup()
        {
            txt.Dock = DockStyle.Fill;
            txt.ReadOnly = true;
            btn.Dock = DockStyle.Right;
            btn.Width = 24;
            btn.Text = "...";
            btn.Click += new EventHandler(btn_Click);
            Controls.Add(txt);
            Controls.Add(btn);
        }

        public string TableName { get; set; }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                editValue = value == DBNull.Value ? null : value;
                if (editValue == null || editValue.ToString().Length == 0)
                {
                    txt.Text = "";
                    return;
                }
                FbCommand cmd = Config.Db.GetCommand("SELECT NAME FROM " + TableName + " WHERE ID = @ID");
                cmd.Parameters.AddWithValue("@ID", editValue.ToString());
                object name = Config.Db.GetFirstField(cmd);
                txt.Text = name == null ? editValue.ToString() : name.ToString();
            }
        }

        void btn_Click(object sender, EventArgs e)
        {
            bool handled = false;
            if (OnCustomSearch != null) OnCustomSearch(ref handled);
            if (handled) return;
            DataTable dt = No1LookupEdit.GetIdName(TableName);
            string id = PickHandler != null ? PickHandler(TableName, dt) : PickDialog.Pick(dt);
            if (id != null) EditValue = id;
        }

        /// <summary>The list of NAMEs the user picks from.</summary>
        private class PickDialog : Form
        {
            private ListBox lst = new ListBox();

            private PickDialog(DataTable dt)
            {
                Text = "Chọn";
                StartPosition = FormStartPosition.CenterParent;
                ClientSize = new Size(300, 300);
                lst.Dock = DockStyle.Fill;
                lst.DisplayMember = "NAME";
                lst.ValueMember = "ID";
                lst.DataSource = dt;
                lst.DoubleClick += delegate { DialogResult = DialogResult.OK; };
                Button ok = new Button() { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                Controls.Add(lst);
                Controls.Add(ok);
                AcceptButton = ok;
            }

            public static string Pick(DataTable dt)
            {
                using (PickDialog f = new PickDialog(dt))
                {
                    if (f.ShowDialog() != DialogResult.OK || f.lst.SelectedValue == null) return null;
                    return f.lst.SelectedValue.ToString();
                }
            }
        }
    }

    /// <summary>The host's data grid: a DataGridView with its edit/delete buttons and a layout key.</summary>
    public class MiscDataGridView : DataGridView
    {
        public Button EditButton { get; set; }
        public Button DeleteButton { get; set; }
        public string GUID { get; set; }
    }
}

namespace No1Lib.Sys
{
    /// <summary>A panel that holds the host's grid in GridView.</summary>
    public class No1DataGrid : UserControl
    {
        public No1Lib.MiscControl.MiscDataGridView GridView;

        public No1DataGrid()
        {
            GridView = new No1Lib.MiscControl.MiscDataGridView();
            GridView.Dock = DockStyle.Fill;
            Controls.Add(GridView);
        }
    }
}
