/*
 * A WinForms control that lists the stored queries of SUSERREQUEST in a tree, builds parameter
 * inputs for the focused query, and runs that query into a grid. Focusing a data node calls
 * LoadRequest, which reads the row, fills dtParam, dtCol and Sql from its byte-array columns,
 * hands dtParam to InternalUtils.CreateParamControl and enables the Run button. RunQuery passes
 * the same RequestID, lstControls and Sql to InternalUtils.GetFilteredData, then captions the grid
 * from dtCol through SUSERREQUESTAe.ApplyCaptions. These fields are the state the two steps share,
 * so RunQuery depends on an earlier LoadRequest; the Run button starts disabled for that reason.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using No1Lib.Sys;
using No1Lib.Utils;

namespace Reporting
{
    /// <summary>
    /// Truy vấn theo yêu cầu: the stored queries of SUSERREQUEST in a tree, the selected query's
    /// parameter inputs, and its result in a grid with the stored column captions and widths.
    /// </summary>
    public class UserRequest : UserControl
    {
        private SplitContainer splitMain;
        private ToolStrip toolStrip1;
        private ToolStripButton tsbAdd;
        private ToolStripButton tsbEdit;
        private ToolStripButton tsbDelete;
        private Panel pnTop;
        private Panel pnButton;
        private Label lblName;
        internal No1TreeTable tvRequest;
        internal Panel pnParam;
        internal Button btnRun;
        internal DataGridView grData;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The selected query: its ID, SQL, parameter list (NAME, NOTE, CONTROL, TABLE, MUSTINPUT)
        /// and column list (FIELD, CAPTION, CONTROLTYPE, REFTABLE, WIDTH), read back as
        /// SUSERREQUESTAe writes them.
        /// </summary>
        internal string RequestID = "";
        internal string Sql = "";
        internal DataTable dtParam;
        internal DataTable dtCol;
        /// <summary>
        /// Maps each parameter row of dtParam to the input built for it; it stays null until the
        /// first LoadRequest.
        /// </summary>
        internal Dictionary<DataRow, INo1Control> lstControls;

        public UserRequest()
        {
            InitializeComponent();
            tvRequest.ReadOnly = true;
            // tvRequest has AutoLoad off, so it is loaded here.
            tvRequest.LoadData();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            splitMain = new SplitContainer();
            toolStrip1 = new ToolStrip();
            tsbAdd = new ToolStripButton();
            tsbEdit = new ToolStripButton();
            tsbDelete = new ToolStripButton();
            tvRequest = new No1TreeTable();
            pnTop = new Panel();
            pnParam = new Panel();
            pnButton = new Panel();
            lblName = new Label();
            btnRun = new Button();
            grData = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)splitMain).BeginInit();
            splitMain.Panel1.SuspendLayout();
            splitMain.Panel2.SuspendLayout();
            splitMain.SuspendLayout();
            toolStrip1.SuspendLayout();
            pnTop.SuspendLayout();
            pnButton.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)grData).BeginInit();
            SuspendLayout();
            // 
            // splitMain
            // 
            splitMain.Dock = DockStyle.Fill;
            splitMain.Location = new Point(0, 0);
            splitMain.Name = "splitMain";
            splitMain.Panel1.Controls.Add(tvRequest);
            splitMain.Panel1.Controls.Add(toolStrip1);
            splitMain.Panel2.Controls.Add(grData);
            splitMain.Panel2.Controls.Add(pnTop);
            splitMain.Size = new Size(900, 500);
            splitMain.SplitterDistance = 260;
            splitMain.TabIndex = 0;
            // 
            // toolStrip1
            // 
            toolStrip1.Items.AddRange(new ToolStripItem[] {
                tsbAdd,
                tsbEdit,
                tsbDelete});
            toolStrip1.Location = new Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new Size(260, 25);
            toolStrip1.TabIndex = 0;
            // 
            // tsbAdd
            // 
            tsbAdd.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tsbAdd.Name = "tsbAdd";
            tsbAdd.Text = "Thêm";
            tsbAdd.Click += new EventHandler(tsbAdd_Click);
            // 
            // tsbEdit
            // 
            tsbEdit.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tsbEdit.Name = "tsbEdit";
            tsbEdit.Text = "Sửa";
            tsbEdit.Click += new EventHandler(tsbEdit_Click);
            // 
            // tsbDelete
            // 
            tsbDelete.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tsbDelete.Name = "tsbDelete";
            tsbDelete.Text = "Xóa";
            tsbDelete.Click += new EventHandler(tsbDelete_Click);
            // 
            // tvRequest
            // 
            tvRequest.AutoLoad = false;
            tvRequest.Dock = DockStyle.Fill;
            tvRequest.Location = new Point(0, 25);
            tvRequest.Name = "tvRequest";
            tvRequest.Size = new Size(260, 475);
            tvRequest.TabIndex = 1;
            tvRequest.Table = "SUSERREQUEST";
            tvRequest.OnFocusedNodeChanged += new No1TreeTable.OnFocusedNodeChangedHandler(tvRequest_OnFocusedNodeChanged);
            tvRequest.OnDataChanged += new EventHandler(tvRequest_OnDataChanged);
            // 
            // pnTop
            // 
            pnTop.Controls.Add(pnParam);
            pnTop.Controls.Add(pnButton);
            pnTop.Dock = DockStyle.Top;
            pnTop.Location = new Point(0, 0);
            pnTop.Name = "pnTop";
            pnTop.Size = new Size(636, 170);
            pnTop.TabIndex = 0;
            // 
            // pnParam
            // 
            pnParam.AutoScroll = true;
            pnParam.Dock = DockStyle.Fill;
            pnParam.Location = new Point(0, 0);
            pnParam.Name = "pnParam";
            pnParam.Size = new Size(636, 135);
            pnParam.TabIndex = 0;
            // 
            // pnButton
            // 
            pnButton.Controls.Add(lblName);
            pnButton.Controls.Add(btnRun);
            pnButton.Dock = DockStyle.Bottom;
            pnButton.Location = new Point(0, 135);
            pnButton.Name = "pnButton";
            pnButton.Size = new Size(636, 35);
            pnButton.TabIndex = 1;
            // 
            // lblName
            // 
            lblName.AutoSize = true;
            lblName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            lblName.Location = new Point(6, 11);
            lblName.Name = "lblName";
            lblName.Size = new Size(0, 13);
            lblName.TabIndex = 0;
            // 
            // btnRun
            // 
            btnRun.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnRun.Enabled = false;
            btnRun.Location = new Point(546, 3);
            btnRun.Name = "btnRun";
            btnRun.Size = new Size(85, 29);
            btnRun.TabIndex = 1;
            btnRun.Text = "Thực hiện";
            btnRun.UseVisualStyleBackColor = true;
            btnRun.Click += new EventHandler(btnRun_Click);
            // 
            // grData
            // 
            grData.AllowUserToAddRows = false;
            grData.AllowUserToDeleteRows = false;
            grData.BackgroundColor = Color.White;
            grData.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grData.Dock = DockStyle.Fill;
            grData.Location = new Point(0, 170);
            grData.Name = "grData";
            grData.ReadOnly = true;
            grData.Size = new Size(636, 330);
            grData.TabIndex = 1;
            // 
            // UserRequest
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(splitMain);
            Name = "UserRequest";
            Size = new Size(900, 500);
            splitMain.Panel1.ResumeLayout(false);
            splitMain.Panel1.PerformLayout();
            splitMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitMain).EndInit();
            splitMain.ResumeLayout(false);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            pnTop.ResumeLayout(false);
            pnButton.ResumeLayout(false);
            pnButton.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)grData).EndInit();
            ResumeLayout(false);
        }

        // Adding and editing go through the add/edit form registered for SUSERREQUEST
        // (SUSERREQUESTAe, registered in Plugin.Connect).
        private void tsbAdd_Click(object sender, EventArgs e)
        {
            tvRequest.DoAddItem(false);
        }

        private void tsbEdit_Click(object sender, EventArgs e)
        {
            tvRequest.DoEdit();
        }

        private void tsbDelete_Click(object sender, EventArgs e)
        {
            tvRequest.DoDelete(true);
        }

        private void tvRequest_OnFocusedNodeChanged(TreeNode node, DataRow r, string ID, TreeItemType type)
        {
            // Folders have no query, so only data items build inputs.
            if (type == TreeItemType.DATA && node != null)
            {
                LoadRequest(ID);
            }
        }

        void tvRequest_OnDataChanged(object sender, EventArgs e)
        {
            // The stored query may have been edited, so the current one is read again.
            if (RequestID.Length > 0) LoadRequest(RequestID);
        }

        /// <summary>
        /// Reads the query's row and builds its parameter inputs. PARAMS and CAPTIONS hold the
        /// XML of the parameter and column tables, and SQL the query text, all as byte arrays.
        /// </summary>
        internal void LoadRequest(string ID)
        {
            FbCommand cmd = Config.Db.GetCommand("SELECT * FROM SUSERREQUEST WHERE ID = @ID");
            cmd.Parameters.Add("@ID", FbDbType.VarChar).Value = ID;
            DataTable dt = Config.Db.GetTable(cmd);
            // An ID with no row returns here without resetting anything, so the previous name,
            // inputs, Sql and enabled Run button stay as they were.
            if (dt.Rows.Count == 0) return;
            DataRow row = dt.Rows[0];

            // ReadXml matches the stored XML against these table names ("Table", "Column") and
            // column names. A mismatch leaves the tables empty or makes the read throw, and the
            // catch blocks below hide that.
            dtParam = new DataTable("Table");
            dtParam.Columns.Add("NAME", typeof(string));
            dtParam.Columns.Add("NOTE", typeof(string));
            dtParam.Columns.Add("CONTROL", typeof(string));
            dtParam.Columns.Add("TABLE", typeof(string));
            dtParam.Columns.Add("MUSTINPUT", typeof(bool));

            dtCol = new DataTable("Column");
            dtCol.Columns.Add("FIELD", typeof(string));
            dtCol.Columns.Add("CAPTION", typeof(string));
            dtCol.Columns.Add("CONTROLTYPE", typeof(string));
            dtCol.Columns.Add("REFTABLE", typeof(string));
            dtCol.Columns.Add("WIDTH", typeof(int));

            // As in SUSERREQUESTAe.ReLoad, a missing or unreadable blob leaves its table empty.
            try
            {
                string strData = ConvertTo.StringEx((byte[])row[DbMapping.SUSERREQUESTInfo.COLUMNINFO]);
                dtParam.ReadXml(new StringReader(strData));
            }
            catch
            {
            }
            try
            {
                string strData = ConvertTo.StringEx((byte[])row[DbMapping.SUSERREQUESTInfo.SAYCAPTION]);
                dtCol.ReadXml(new StringReader(strData));
            }
            catch
            {
            }
            // A null SQL becomes an empty string instead of relying on a catch, so RunQuery may
            // pass "" on to GetFilteredData.
            Sql = row[DbMapping.SUSERREQUESTInfo.SQLQUERY] == DBNull.Value ? "" : ConvertTo.StringEx((byte[])row[DbMapping.SUSERREQUESTInfo.SQLQUERY]);

            // RequestID is set only once the row has been read, so the OnDataChanged handler
            // reloads only an ID that was found.
            RequestID = ID;
            lblName.Text = row[DbMapping.SUSERREQUESTInfo.NAME].ToString();
            // The returned map replaces the previous one and is what RunQuery later reads the
            // typed values from.
            lstControls = InternalUtils.CreateParamControl(ID, pnParam, dtParam);
            // Clears the previous query's result so it does not show under the new query's name
            // and inputs.
            grData.DataSource = null;
            // This is the only place Run is enabled, so the button cannot call RunQuery before
            // lstControls and Sql exist.
            btnRun.Enabled = true;
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            RunQuery();
        }

        /// <summary>
        /// Runs the stored SQL with the typed parameters and shows table 0, with the headers and
        /// widths that SUSERREQUESTAe gives its preview.
        /// </summary>
        internal void RunQuery()
        {
            DataSet ds = InternalUtils.GetFilteredData(RequestID, lstControls, Sql);
            // With no result the grid keeps what it had, which after a fresh LoadRequest is
            // nothing.
            if (ds == null || ds.Tables.Count == 0) return;
            grData.DataSource = ds.Tables[0];
            // Captions come after binding because the grid creates its columns from the bound
            // table; before that there is nothing to rename or resize.
            SUSERREQUESTAe.ApplyCaptions(dtCol, grData);
        }
    }
}
