// Stand-in for the FastReport report engine (not served here): the designer control the plug-in embeds.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Design.StandardDesigner
{
    /// <summary>
    /// Shows the report's objects as a tree and the selected object in a property grid.
    /// SelectedObjects follows the tree selection.
    /// </summary>
    public class DesignerControl : UserControl, ISupportInitialize
    {
        private readonly SplitContainer split;
        private readonly TreeView tree;
        private readonly PropertyGrid grid;
        private Report report;
        private bool building;

        public DesignerControl()
        {
            tree = new TreeView();
            tree.Dock = DockStyle.Fill;
            tree.HideSelection = false;
            tree.AfterSelect += tree_AfterSelect;
            grid = new PropertyGrid();
            grid.Dock = DockStyle.Fill;
            grid.PropertyValueChanged += grid_PropertyValueChanged;
            split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(tree);
            split.Panel2.Controls.Add(grid);
            Controls.Add(split);
        }

        /// <summary>
        /// The report being designed; assigning it also sets report.Designer.
        /// </summary>
        public Report Report
        {
            get { return report; }
            set
            {
                report = value;
                if (report != null) report.Designer = this;
                SelectedObjects.Clear();
                BuildTree();
            }
        }

        public List<Base> SelectedObjects { get; } = new List<Base>();

        /// <summary>
        /// UIStyle and AskSave are only stored in this stub. In FastReport they set the designer's
        /// look and whether it asks to save changes on close.
        /// </summary>
        public UIStyle UIStyle { get; set; }

        public bool AskSave { get; set; }

        public string LayoutState { get; set; } = "";

        /// <summary>
        /// ShowMainMenu is only stored here; FastReport's designer shows or hides its main menu
        /// with it.
        /// </summary>
        public bool ShowMainMenu { get; set; } = true;

        /// <summary>
        /// Rebuilds the tree after the report changed; selected objects no longer in the report are
        /// dropped from the selection.
        /// </summary>
        public override void Refresh()
        {
            BuildTree();
            base.Refresh();
        }

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private void BuildTree()
        {
            building = true;
            tree.BeginUpdate();
            tree.Nodes.Clear();
            if (report != null)
            {
                List<Base> all = report.AllObjects;
                SelectedObjects.RemoveAll(o => !all.Contains(o));
                TreeNode root = AddNode(tree.Nodes, report);
                root.Expand();
                foreach (TreeNode node in root.Nodes)
                {
                    node.Expand();
                }
            }
            else
            {
                SelectedObjects.Clear();
            }
            tree.EndUpdate();
            grid.SelectedObjects = SelectedObjects.ToArray();
            building = false;
        }

        private TreeNode AddNode(TreeNodeCollection nodes, Base obj)
        {
            TreeNode node = nodes.Add(NodeText(obj));
            node.Tag = obj;
            if (SelectedObjects.Count > 0 && SelectedObjects[0] == obj) tree.SelectedNode = node;
            foreach (Base child in obj.ChildObjects)
            {
                AddNode(node.Nodes, child);
            }
            return node;
        }

        private static string NodeText(Base obj)
        {
            return obj.Name.Length > 0 ? obj.Name + " (" + obj.GetType().Name + ")" : obj.GetType().Name;
        }

        private void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (building) return;
            SelectedObjects.Clear();
            if (e.Node != null && e.Node.Tag is Base) SelectedObjects.Add(e.Node.Tag as Base);
            grid.SelectedObjects = SelectedObjects.ToArray();
        }

        private void grid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (tree.SelectedNode != null && tree.SelectedNode.Tag is Base) tree.SelectedNode.Text = NodeText(tree.SelectedNode.Tag as Base);
        }
    }
}
