/*
 * Edits one stored report request: its name, note, image, SQL query, parameter definitions and
 * result-column settings. The field mapper binds the record's fields to controls. On save, the SQL
 * text and the XML of the parameter and column grid tables are turned into byte fields before the
 * manager writes the record. ReLoad must run first, because it fills the mapper and binds both
 * grids, and saving reads those grids' DataSource tables. Opening the test page builds parameter
 * input controls; opening the columns page runs the query with them to rebuild the column list,
 * and the preview link shows results with captions applied.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using No1Lib.Sys;
using No1Lib.Utils;

namespace Reporting
{
    /// <summary>
    /// Yêu cầu
    /// </summary>
    public class SUSERREQUESTAe : KryptonForm, IAddEditForm, ITreeQuickAdd
    {
        #region Designer

        private Button btnOK;
        private Button btnCancel;
        private Panel panel1;
        private PictureBox pictureBox1;
        private Label label1;
        /// <summary>
        /// Holds every SUSERREQUEST field. Fields mapped with a null EditControl (ID, directory
        /// flag, parent, sort order, query and the two XML blobs) are set only from code in this
        /// form.
        /// </summary>
        private No1FieldMapper mapper;
        /// <summary>
        /// Saves through its update list, which points at the mapper; btnOK is registered as its
        /// save button.
        /// </summary>
        private No1Manager manager;
        private No1TextBox txtNAME;
        private Label lblNAME;
        private No1TextBox txtNOTE;
        private Label lblNOTE;
        private No1LookupEdit lueSIMAGEID;
        private Label lblSIMAGEID;
        private KryptonPanel kryptonPanel1;
        private ComponentFactory.Krypton.Navigator.KryptonNavigator tabMain;
        private ComponentFactory.Krypton.Navigator.KryptonPage pageThongTinChinh;
        private No1TextBox txtSql;
        private ComponentFactory.Krypton.Navigator.KryptonPage pageCacCot;
        private No1Lib.MiscControl.MiscDataGridView grColumns;
        private ComponentFactory.Krypton.Navigator.KryptonPage pageTruyVan;
        private DataGridView grParam;
        private ComponentFactory.Krypton.Navigator.KryptonPage pageKiemTra;
        private KryptonSplitContainer kryptonSplitContainer1;
        private Panel pnParam;
        private Panel panel3;
        private LinkLabel lblGetData;
        private Label label4;
        private KryptonSplitContainer kryptonSplitContainer2;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colMaThamSo;
        private DataGridViewComboBoxColumn colType;
        private DataGridViewComboBoxColumn colTable;
        private DataGridViewCheckBoxColumn colBatBuocNhap;
        private DataGridViewTextBoxColumn colField;
        private DataGridViewTextBoxColumn colCaption;
        private DataGridViewComboBoxColumn colControlType;
        private DataGridViewComboBoxColumn colRefTable;
        private Label label2;
        private Label label3;
        private DataGridView grPreview;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            No1FieldMap no1FieldMap1 = new No1FieldMap();
            No1FieldMap no1FieldMap2 = new No1FieldMap();
            No1FieldMap no1FieldMap3 = new No1FieldMap();
            No1FieldMap no1FieldMap4 = new No1FieldMap();
            No1FieldMap no1FieldMap5 = new No1FieldMap();
            No1FieldMap no1FieldMap6 = new No1FieldMap();
            No1FieldMap no1FieldMap7 = new No1FieldMap();
            No1FieldMap no1FieldMap8 = new No1FieldMap();
            No1FieldMap no1FieldMap9 = new No1FieldMap();
            No1FieldMap no1FieldMap10 = new No1FieldMap();
            No1FieldMap no1FieldMap11 = new No1FieldMap();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SUSERREQUESTAe));
            No1UpdateList no1UpdateList1 = new No1UpdateList();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.txtNAME = new No1Lib.Sys.No1TextBox();
            this.lblNAME = new System.Windows.Forms.Label();
            this.txtNOTE = new No1Lib.Sys.No1TextBox();
            this.lblNOTE = new System.Windows.Forms.Label();
            this.lueSIMAGEID = new No1Lib.Sys.No1LookupEdit();
            this.lblSIMAGEID = new System.Windows.Forms.Label();
            this.mapper = new No1Lib.Sys.No1FieldMapper();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.manager = new No1Lib.Sys.No1Manager();
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.tabMain = new ComponentFactory.Krypton.Navigator.KryptonNavigator();
            this.pageThongTinChinh = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this.pageTruyVan = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this.kryptonSplitContainer2 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.grParam = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMaThamSo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colTable = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colBatBuocNhap = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.label3 = new System.Windows.Forms.Label();
            this.txtSql = new No1Lib.Sys.No1TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.pageKiemTra = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this.kryptonSplitContainer1 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.pnParam = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblGetData = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.grPreview = new System.Windows.Forms.DataGridView();
            this.pageCacCot = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this.grColumns = new No1Lib.MiscControl.MiscDataGridView();
            this.colField = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCaption = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colControlType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colRefTable = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.lueSIMAGEID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mapper)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.manager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).BeginInit();
            this.tabMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pageThongTinChinh)).BeginInit();
            this.pageThongTinChinh.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pageTruyVan)).BeginInit();
            this.pageTruyVan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel1)).BeginInit();
            this.kryptonSplitContainer2.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel2)).BeginInit();
            this.kryptonSplitContainer2.Panel2.SuspendLayout();
            this.kryptonSplitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grParam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageKiemTra)).BeginInit();
            this.pageKiemTra.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).BeginInit();
            this.kryptonSplitContainer1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).BeginInit();
            this.kryptonSplitContainer1.Panel2.SuspendLayout();
            this.kryptonSplitContainer1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageCacCot)).BeginInit();
            this.pageCacCot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grColumns)).BeginInit();
            this.SuspendLayout();
            // 
            // txtNAME
            // 
            this.txtNAME.Location = new System.Drawing.Point(112, 8);
            this.txtNAME.Name = "txtNAME";
            this.txtNAME.Size = new System.Drawing.Size(558, 20);
            this.txtNAME.TabIndex = 7;
            // 
            // lblNAME
            // 
            this.lblNAME.AutoSize = true;
            this.lblNAME.BackColor = System.Drawing.Color.Transparent;
            this.lblNAME.Location = new System.Drawing.Point(11, 11);
            this.lblNAME.Name = "lblNAME";
            this.lblNAME.Size = new System.Drawing.Size(53, 13);
            this.lblNAME.TabIndex = 6;
            this.lblNAME.Text = "Nội dung:";
            // 
            // txtNOTE
            // 
            this.txtNOTE.Location = new System.Drawing.Point(112, 34);
            this.txtNOTE.Multiline = true;
            this.txtNOTE.Name = "txtNOTE";
            this.txtNOTE.Size = new System.Drawing.Size(680, 65);
            this.txtNOTE.TabIndex = 9;
            // 
            // lblNOTE
            // 
            this.lblNOTE.AutoSize = true;
            this.lblNOTE.BackColor = System.Drawing.Color.Transparent;
            this.lblNOTE.Location = new System.Drawing.Point(11, 37);
            this.lblNOTE.Name = "lblNOTE";
            this.lblNOTE.Size = new System.Drawing.Size(51, 13);
            this.lblNOTE.TabIndex = 8;
            this.lblNOTE.Text = "Diễn giải:";
            // 
            // lueSIMAGEID
            // 
            this.lueSIMAGEID.Location = new System.Drawing.Point(708, 8);
            this.lueSIMAGEID.LookupStyle = No1Lib.Sys.LookupStyle.Combo;
            this.lueSIMAGEID.Name = "lueSIMAGEID";
            this.lueSIMAGEID.Size = new System.Drawing.Size(84, 21);
            this.lueSIMAGEID.TabIndex = 11;
            // 
            // lblSIMAGEID
            // 
            this.lblSIMAGEID.AutoSize = true;
            this.lblSIMAGEID.BackColor = System.Drawing.Color.Transparent;
            this.lblSIMAGEID.Location = new System.Drawing.Point(676, 12);
            this.lblSIMAGEID.Name = "lblSIMAGEID";
            this.lblSIMAGEID.Size = new System.Drawing.Size(29, 13);
            this.lblSIMAGEID.TabIndex = 10;
            this.lblSIMAGEID.Text = "Ảnh:";
            // 
            // mapper
            // 
            this.mapper.ID = "";
            no1FieldMap1.DataField = DbMapping.SUSERREQUESTInfo.SUSERREQUESTID;
            no1FieldMap1.EditControl = null;
            no1FieldMap1.LabelControl = null;
            no1FieldMap2.DataField = DbMapping.SUSERREQUESTInfo.COLUMNINFO;
            no1FieldMap2.EditControl = null;
            no1FieldMap2.LabelControl = null;
            no1FieldMap3.DataField = DbMapping.SUSERREQUESTInfo.ISDIR;
            no1FieldMap3.EditControl = null;
            no1FieldMap3.LabelControl = null;
            no1FieldMap4.AllowDuplicate = false;
            no1FieldMap4.AllowEmpty = false;
            no1FieldMap4.DataField = DbMapping.SUSERREQUESTInfo.NAME;
            no1FieldMap4.EditControl = this.txtNAME;
            no1FieldMap4.LabelControl = this.lblNAME;
            no1FieldMap5.DataField = DbMapping.SUSERREQUESTInfo.SPURPOSE;
            no1FieldMap5.EditControl = this.txtNOTE;
            no1FieldMap5.LabelControl = this.lblNOTE;
            no1FieldMap6.DataField = DbMapping.SUSERREQUESTInfo.PARENTDIR;
            no1FieldMap6.EditControl = null;
            no1FieldMap6.LabelControl = null;
            no1FieldMap7.DataField = DbMapping.SUSERREQUESTInfo.PARENTID;
            no1FieldMap7.EditControl = null;
            no1FieldMap7.LabelControl = null;
            no1FieldMap8.DataField = DbMapping.SUSERREQUESTInfo.IIMAGEID;
            no1FieldMap8.EditControl = this.lueSIMAGEID;
            no1FieldMap8.LabelControl = this.lblSIMAGEID;
            no1FieldMap8.RefTable = DbMapping.Tables.IMAGE;
            no1FieldMap9.DataField = DbMapping.SUSERREQUESTInfo.SORTORDER;
            no1FieldMap9.EditControl = null;
            no1FieldMap9.LabelControl = null;
            no1FieldMap10.DataField = DbMapping.SUSERREQUESTInfo.SQLQUERY;
            no1FieldMap10.EditControl = null;
            no1FieldMap10.LabelControl = null;
            no1FieldMap11.DataField = DbMapping.SUSERREQUESTInfo.SAYCAPTION;
            no1FieldMap11.EditControl = null;
            no1FieldMap11.LabelControl = null;
            this.mapper.Maps.Add(no1FieldMap1);
            this.mapper.Maps.Add(no1FieldMap2);
            this.mapper.Maps.Add(no1FieldMap3);
            this.mapper.Maps.Add(no1FieldMap4);
            this.mapper.Maps.Add(no1FieldMap5);
            this.mapper.Maps.Add(no1FieldMap6);
            this.mapper.Maps.Add(no1FieldMap7);
            this.mapper.Maps.Add(no1FieldMap8);
            this.mapper.Maps.Add(no1FieldMap9);
            this.mapper.Maps.Add(no1FieldMap10);
            this.mapper.Maps.Add(no1FieldMap11);
            this.mapper.Table = DbMapping.Tables.SUSERREQUEST;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(656, 418);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 30);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "Ghi dữ liệu";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(737, 418);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 30);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Thoát";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(824, 39);
            this.panel1.TabIndex = 3;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(46, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(153, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Thông tin chi tiết yêu cầu";
            // 
            // manager
            // 
            this.manager.CancelButton = null;
            this.manager.CancelStripButton = null;
            this.manager.SaveButton = this.btnOK;
            this.manager.SaveStripButton = null;
            no1UpdateList1.FieldMapper = this.mapper;
            this.manager.UpdateList.Add(no1UpdateList1);
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.tabMain);
            this.kryptonPanel1.Controls.Add(this.btnOK);
            this.kryptonPanel1.Controls.Add(this.btnCancel);
            this.kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel1.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.Size = new System.Drawing.Size(824, 460);
            this.kryptonPanel1.TabIndex = 12;
            // 
            // tabMain
            // 
            this.tabMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabMain.Button.ButtonDisplayLogic = ComponentFactory.Krypton.Navigator.ButtonDisplayLogic.None;
            this.tabMain.Button.CloseButtonDisplay = ComponentFactory.Krypton.Navigator.ButtonDisplay.Hide;
            this.tabMain.Location = new System.Drawing.Point(5, 45);
            this.tabMain.Name = "tabMain";
            this.tabMain.Pages.AddRange(new ComponentFactory.Krypton.Navigator.KryptonPage[] {
            this.pageThongTinChinh,
            this.pageTruyVan,
            this.pageKiemTra,
            this.pageCacCot});
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(814, 367);
            this.tabMain.TabIndex = 12;
            this.tabMain.Text = "kryptonNavigator1";
            this.tabMain.SelectedPageChanged += new System.EventHandler(this.tabMain_SelectedPageChanged);
            // 
            // pageThongTinChinh
            // 
            this.pageThongTinChinh.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.pageThongTinChinh.Controls.Add(this.txtNAME);
            this.pageThongTinChinh.Controls.Add(this.lblNOTE);
            this.pageThongTinChinh.Controls.Add(this.lblSIMAGEID);
            this.pageThongTinChinh.Controls.Add(this.txtNOTE);
            this.pageThongTinChinh.Controls.Add(this.lblNAME);
            this.pageThongTinChinh.Controls.Add(this.lueSIMAGEID);
            this.pageThongTinChinh.Flags = 65534;
            this.pageThongTinChinh.LastVisibleSet = true;
            this.pageThongTinChinh.MinimumSize = new System.Drawing.Size(50, 50);
            this.pageThongTinChinh.Name = "pageThongTinChinh";
            this.pageThongTinChinh.Size = new System.Drawing.Size(812, 340);
            this.pageThongTinChinh.Text = "Thông tin chính";
            this.pageThongTinChinh.ToolTipTitle = "Page ToolTip";
            this.pageThongTinChinh.UniqueName = "D9527F20E6164D65FBAFB22688FDAFCA";
            // 
            // pageTruyVan
            // 
            this.pageTruyVan.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.pageTruyVan.Controls.Add(this.kryptonSplitContainer2);
            this.pageTruyVan.Flags = 65534;
            this.pageTruyVan.LastVisibleSet = true;
            this.pageTruyVan.MinimumSize = new System.Drawing.Size(50, 50);
            this.pageTruyVan.Name = "pageTruyVan";
            this.pageTruyVan.Size = new System.Drawing.Size(812, 340);
            this.pageTruyVan.Text = "Truy vấn";
            this.pageTruyVan.ToolTipTitle = "Page ToolTip";
            this.pageTruyVan.UniqueName = "EC97CDAA0EC541E6959591050F0615E5";
            // 
            // kryptonSplitContainer2
            // 
            this.kryptonSplitContainer2.Cursor = System.Windows.Forms.Cursors.Default;
            this.kryptonSplitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonSplitContainer2.Location = new System.Drawing.Point(0, 0);
            this.kryptonSplitContainer2.Name = "kryptonSplitContainer2";
            this.kryptonSplitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // kryptonSplitContainer2.Panel1
            // 
            this.kryptonSplitContainer2.Panel1.Controls.Add(this.grParam);
            this.kryptonSplitContainer2.Panel1.Controls.Add(this.label3);
            // 
            // kryptonSplitContainer2.Panel2
            // 
            this.kryptonSplitContainer2.Panel2.Controls.Add(this.txtSql);
            this.kryptonSplitContainer2.Panel2.Controls.Add(this.label2);
            this.kryptonSplitContainer2.Size = new System.Drawing.Size(812, 340);
            this.kryptonSplitContainer2.SplitterDistance = 113;
            this.kryptonSplitContainer2.TabIndex = 17;
            // 
            // grParam
            // 
            this.grParam.AllowUserToResizeRows = false;
            this.grParam.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grParam.BackgroundColor = System.Drawing.Color.White;
            this.grParam.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grParam.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grParam.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colMaThamSo,
            this.colType,
            this.colTable,
            this.colBatBuocNhap});
            this.grParam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grParam.Location = new System.Drawing.Point(62, 0);
            this.grParam.Name = "grParam";
            this.grParam.Size = new System.Drawing.Size(750, 113);
            this.grParam.TabIndex = 16;
            this.grParam.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grParam_CellValueChanged);
            this.grParam.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.grParam_DataError);
            // 
            // colName
            // 
            this.colName.DataPropertyName = "NAME";
            this.colName.HeaderText = "Tham số";
            this.colName.Name = "colName";
            // 
            // colMaThamSo
            // 
            this.colMaThamSo.DataPropertyName = "NOTE";
            this.colMaThamSo.HeaderText = "Chú thích";
            this.colMaThamSo.Name = "colMaThamSo";
            // 
            // colType
            // 
            this.colType.DataPropertyName = "CONTROL";
            this.colType.FillWeight = 80F;
            this.colType.HeaderText = "Loại control";
            this.colType.Items.AddRange(new object[] {
            "INT",
            "DECIMAL",
            "DATE",
            "TEXT",
            "CHECKBOX",
            "LOOKUP",
            "ADVLOOKUP",
            "CUSTOMLOOKUP",
            "DATETIME"});
            this.colType.Name = "colType";
            // 
            // colTable
            // 
            this.colTable.DataPropertyName = "TABLE";
            this.colTable.FillWeight = 80F;
            this.colTable.HeaderText = "Bảng liên kết";
            this.colTable.Name = "colTable";
            // 
            // colBatBuocNhap
            // 
            this.colBatBuocNhap.DataPropertyName = "MUSTINPUT";
            this.colBatBuocNhap.FillWeight = 80F;
            this.colBatBuocNhap.HeaderText = "Bắt buộc nhập";
            this.colBatBuocNhap.Name = "colBatBuocNhap";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Dock = System.Windows.Forms.DockStyle.Left;
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(62, 113);
            this.label3.TabIndex = 15;
            this.label3.Text = "Tham số:";
            // 
            // txtSql
            // 
            this.txtSql.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSql.Location = new System.Drawing.Point(62, 0);
            this.txtSql.Multiline = true;
            this.txtSql.Name = "txtSql";
            this.txtSql.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtSql.Size = new System.Drawing.Size(750, 222);
            this.txtSql.TabIndex = 13;
            this.txtSql.WordWrap = false;
            this.txtSql.OnEditValueChanged += new No1Lib.Sys.No1ControlChangedHandler(this.txtSql_OnEditValueChanged);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Dock = System.Windows.Forms.DockStyle.Left;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 222);
            this.label2.TabIndex = 12;
            this.label2.Text = "Sql:";
            // 
            // pageKiemTra
            // 
            this.pageKiemTra.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.pageKiemTra.Controls.Add(this.kryptonSplitContainer1);
            this.pageKiemTra.Flags = 65534;
            this.pageKiemTra.LastVisibleSet = true;
            this.pageKiemTra.MinimumSize = new System.Drawing.Size(50, 50);
            this.pageKiemTra.Name = "pageKiemTra";
            this.pageKiemTra.Size = new System.Drawing.Size(812, 340);
            this.pageKiemTra.Text = "Kiểm tra dữ liệu";
            this.pageKiemTra.ToolTipTitle = "Page ToolTip";
            this.pageKiemTra.UniqueName = "80C533554C5446AAFCAB65647431EA66";
            // 
            // kryptonSplitContainer1
            // 
            this.kryptonSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            this.kryptonSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonSplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.kryptonSplitContainer1.Name = "kryptonSplitContainer1";
            // 
            // kryptonSplitContainer1.Panel1
            // 
            this.kryptonSplitContainer1.Panel1.Controls.Add(this.pnParam);
            this.kryptonSplitContainer1.Panel1.Controls.Add(this.panel3);
            // 
            // kryptonSplitContainer1.Panel2
            // 
            this.kryptonSplitContainer1.Panel2.Controls.Add(this.grPreview);
            this.kryptonSplitContainer1.Size = new System.Drawing.Size(812, 340);
            this.kryptonSplitContainer1.SplitterDistance = 270;
            this.kryptonSplitContainer1.TabIndex = 4;
            // 
            // pnParam
            // 
            this.pnParam.BackColor = System.Drawing.Color.Transparent;
            this.pnParam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnParam.Location = new System.Drawing.Point(0, 34);
            this.pnParam.Name = "pnParam";
            this.pnParam.Size = new System.Drawing.Size(270, 306);
            this.pnParam.TabIndex = 3;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Controls.Add(this.lblGetData);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(270, 34);
            this.panel3.TabIndex = 2;
            // 
            // lblGetData
            // 
            this.lblGetData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblGetData.AutoSize = true;
            this.lblGetData.Location = new System.Drawing.Point(203, 11);
            this.lblGetData.Name = "lblGetData";
            this.lblGetData.Size = new System.Drawing.Size(58, 13);
            this.lblGetData.TabIndex = 1;
            this.lblGetData.TabStop = true;
            this.lblGetData.Text = "Lấy dữ liệu";
            this.lblGetData.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblGetData_LinkClicked);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(90, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Tham số báo cáo";
            // 
            // grPreview
            // 
            this.grPreview.AllowUserToAddRows = false;
            this.grPreview.AllowUserToDeleteRows = false;
            this.grPreview.AllowUserToOrderColumns = true;
            this.grPreview.BackgroundColor = System.Drawing.Color.White;
            this.grPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grPreview.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grPreview.Location = new System.Drawing.Point(0, 0);
            this.grPreview.Name = "grPreview";
            this.grPreview.ReadOnly = true;
            this.grPreview.Size = new System.Drawing.Size(537, 340);
            this.grPreview.TabIndex = 2;
            // 
            // pageCacCot
            // 
            this.pageCacCot.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.pageCacCot.Controls.Add(this.grColumns);
            this.pageCacCot.Flags = 65534;
            this.pageCacCot.LastVisibleSet = true;
            this.pageCacCot.MinimumSize = new System.Drawing.Size(50, 50);
            this.pageCacCot.Name = "pageCacCot";
            this.pageCacCot.Size = new System.Drawing.Size(812, 340);
            this.pageCacCot.Text = "Cấu hình các cột";
            this.pageCacCot.ToolTipTitle = "Page ToolTip";
            this.pageCacCot.UniqueName = "0212BE486441456EEFA51F71389BC60E";
            // 
            // grColumns
            // 
            this.grColumns.AllowUserToAddRows = false;
            this.grColumns.AllowUserToDeleteRows = false;
            this.grColumns.AllowUserToResizeRows = false;
            this.grColumns.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grColumns.BackgroundColor = System.Drawing.Color.White;
            this.grColumns.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grColumns.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grColumns.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grColumns.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colField,
            this.colCaption,
            this.colControlType,
            this.colRefTable});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grColumns.DefaultCellStyle = dataGridViewCellStyle2;
            this.grColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grColumns.GUID = "e8ad659f-bf01-4422-afa1-db5306c2cb6d";
            this.grColumns.Location = new System.Drawing.Point(0, 0);
            this.grColumns.Name = "grColumns";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grColumns.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.grColumns.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.grColumns.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grColumns.Size = new System.Drawing.Size(812, 340);
            this.grColumns.TabIndex = 0;
            this.grColumns.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grColumns_CellValueChanged);
            // 
            // colField
            // 
            this.colField.DataPropertyName = "FIELD";
            this.colField.HeaderText = "Trường dữ liệu";
            this.colField.Name = "colField";
            // 
            // colCaption
            // 
            this.colCaption.DataPropertyName = "CAPTION";
            this.colCaption.HeaderText = "Tiêu đề";
            this.colCaption.Name = "colCaption";
            // 
            // colControlType
            // 
            this.colControlType.DataPropertyName = "CONTROLTYPE";
            this.colControlType.HeaderText = "Loại control";
            this.colControlType.Items.AddRange(new object[] {
            "INT",
            "DECIMAL",
            "DONGIA",
            "SOLUONG",
            "DATE",
            "TEXT",
            "CHECKBOX",
            "LOOKUP",
            "ADVLOOKUP",
            "CUSTOMLOOKUP",
            "DATETIME"});
            this.colControlType.Name = "colControlType";
            // 
            // colRefTable
            // 
            this.colRefTable.DataPropertyName = "REFTABLE";
            this.colRefTable.HeaderText = "Bảng liên kết";
            this.colRefTable.Name = "colRefTable";
            // 
            // SUSERREQUESTAe
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(824, 460);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.kryptonPanel1);
            this.MinimizeBox = false;
            this.Name = "SUSERREQUESTAe";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Thiết lập yêu cầu";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SUSERREQUESTAe_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.lueSIMAGEID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mapper)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.manager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).EndInit();
            this.tabMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pageThongTinChinh)).EndInit();
            this.pageThongTinChinh.ResumeLayout(false);
            this.pageThongTinChinh.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pageTruyVan)).EndInit();
            this.pageTruyVan.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel1)).EndInit();
            this.kryptonSplitContainer2.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel2)).EndInit();
            this.kryptonSplitContainer2.Panel2.ResumeLayout(false);
            this.kryptonSplitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2)).EndInit();
            this.kryptonSplitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grParam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageKiemTra)).EndInit();
            this.pageKiemTra.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).EndInit();
            this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).EndInit();
            this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).EndInit();
            this.kryptonSplitContainer1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageCacCot)).EndInit();
            this.pageCacCot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grColumns)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion Designer
        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
        #endregion
        public SUSERREQUESTAe()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the combo columns exist only then; every
            // table name fills both the parameter and column "linked table" lists.
            DataTable dtTable = Config.Db.GetTable("SELECT NAME FROM STABLEDESC ORDER BY NAME");
            foreach (DataRow r in dtTable.Rows)
            {
                colTable.Items.Add(r["NAME"].ToString());
                colRefTable.Items.Add(r["NAME"].ToString());
            }
            tabMain.SelectedIndex = 0;
            mapper.Table = "SUSERREQUEST";
        }

        #region Private Methods
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!IsOk()) return;
            // An empty ID marks a new record, which gets the next auto ID and is flagged as a
            // report item rather than a directory.
            if (mapper.ID.Length == 0)
            {
                mapper[DbMapping.SUSERREQUESTInfo.SUSERREQUESTID].Value = DbUtils.GetMaxAutoID("SUSERREQUEST");
                mapper[DbMapping.SUSERREQUESTInfo.ISDIR].Value=TreeItemType.ReportItem;
            }
            // Stored as bytes; ReLoad turns them back into text with ConvertTo.StringEx.
            mapper[DbMapping.SUSERREQUESTInfo.SQLQUERY].Value = ConvertTo.ByteArr(txtSql.Text);
            DataTable dtParam = grParam.DataSource as DataTable;
            StringWriter sw = new StringWriter();
            // The table is named "Table" by ReLoad, and ReadXml there loads into a table of the
            // same name, so the XML round-trips only while the names match.
            dtParam.WriteXml(sw);
            mapper[DbMapping.SUSERREQUESTInfo.COLUMNINFO].Value = ConvertTo.ByteArr(sw.ToString());
            sw = new StringWriter();
            DataTable dtColumns = grColumns.DataSource as DataTable;
            // Written from the grid's current table, which the columns page may have replaced with
            // a rebuilt "Column" table of the same schema.
            dtColumns.WriteXml(sw);
            mapper[DbMapping.SUSERREQUESTInfo.SAYCAPTION].Value = ConvertTo.ByteArr(sw.ToString());
            // The dialog closes with OK only when the update succeeds; otherwise it stays open
            // with the edits intact.
            if (manager.Update()) DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Returns false at the first column row with a blank caption or control type, after
        /// showing a warning. Otherwise it copies preview widths into the rows and returns true; an
        /// empty column table passes.
        /// </summary>
        private bool IsOk()
        {
            DataTable dtColInfo = grColumns.DataSource as DataTable;
            Dictionary<string, DataRow> rowsByField = new Dictionary<string, DataRow>();
            foreach (DataRow r in dtColInfo.Rows)
            {
                if (r["CAPTION"].ToString().Trim().Length == 0)
                {
                    Msg.ShowWarning("Mời bạn nhập tiêu đề");
                    return false;
                }
                if (r["CONTROLTYPE"].ToString().Trim().Length == 0)
                {
                    Msg.ShowWarning("Mời bạn nhập loại control");
                    return false;
                }

                // FIELD values come from result column names, which a DataTable keeps unique, so
                // each key is added once.
                rowsByField.Add(r["FIELD"].ToString(), r);
            }
            DataRow drInfo;
            // Widths the user dragged in the preview grid are saved by field name; with no preview
            // loaded, WIDTH stays as it was.
            foreach(DataGridViewColumn c in grPreview.Columns)
            {
                if (!rowsByField.TryGetValue(c.DataPropertyName, out drInfo)) continue;
                drInfo["WIDTH"] = c.Width;
            }
            return true;
        }
        #endregion Private Methods
        #region IAddEditForm Members

        public DataRow GetDataRow()
        {
            return mapper.GetDataRow();
        }

        #endregion

        #region ITreeQuickAdd Members

        /// <summary>
        /// Presets where a new item sits in the tree. The changed flag is then cleared and OK
        /// disabled, so these values are not treated as user edits.
        /// </summary>
        public void SetData(string ParentID, string ParentDir, string SortOrder)
        {
            mapper[DbMapping.SUSERREQUESTInfo.SORTORDER].Value = SortOrder;
            mapper[DbMapping.SUSERREQUESTInfo.PARENTID].Value = ParentID;
            mapper[DbMapping.SUSERREQUESTInfo.PARENTDIR].Value = ParentDir;
            mapper.IsChanged = false;
            btnOK.Enabled = false;
        }

        public string GetID()
        {
            return mapper.ID;
        }

        #endregion

        #region IAddEditForm Members

        /// <summary>
        /// Fills the mapper, then builds empty parameter and column tables with fixed schemas that
        /// the grids, XML reads and later saves all rely on.
        /// </summary>
        public void ReLoad(string ID)
        {
            mapper.Fill(ID);
            DataTable dtParam = new DataTable("Table");
            dtParam.Columns.Add("NAME", typeof(string));
            dtParam.Columns.Add("NOTE", typeof(string));
            dtParam.Columns.Add("CONTROL", typeof(string));
            dtParam.Columns.Add("TABLE", typeof(string));
            dtParam.Columns.Add("MUSTINPUT", typeof(bool));

            DataTable dtCol = new DataTable("Column");
            dtCol.Columns.Add("FIELD", typeof(string));
            dtCol.Columns.Add("CAPTION", typeof(string));
            dtCol.Columns.Add("CONTROLTYPE", typeof(string));
            dtCol.Columns.Add("REFTABLE", typeof(string));
            dtCol.Columns.Add("WIDTH", typeof(int));
            // For a new record (empty ID), both grids get empty tables and the SQL box is left as
            // it is.
            if (ID.Length > 0)
            {
                string strData;
                StringReader sr;
                // A blob that is not a byte array, or XML that fails to load, is swallowed here,
                // leaving the parameter table empty or only partly filled.
                try
                {
                    strData = ConvertTo.StringEx((byte[])mapper[DbMapping.SUSERREQUESTInfo.COLUMNINFO].Value);
                    sr = new StringReader(strData);
                    dtParam.ReadXml(sr);
                }
                catch
                {
                    
                }
               
                // Same handling for the column settings: a failure leaves the column grid with
                // whatever rows were read.
                try
                {
                    strData = ConvertTo.StringEx((byte[])mapper[DbMapping.SUSERREQUESTInfo.SAYCAPTION].Value);
                    sr = new StringReader(strData);
                    dtCol.ReadXml(sr);
                }
                catch
                { 
                }
                txtSql.Text = ConvertTo.StringEx((byte[])mapper[DbMapping.SUSERREQUESTInfo.SQLQUERY].Value);
            }

            grParam.DataSource = dtParam;
            grColumns.DataSource = dtCol;
        }

        public void SetValue(string fieldName, string fieldID)
        {
           
        }

        #endregion

        #region Event Handles

        /// <summary>
        /// Closing is cancelled whenever the manager reports it cannot close.
        /// </summary>
        private void SUSERREQUESTAe_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = !manager.CanClose;
        }
        #endregion Event Handles

        /// <summary>
        /// Handling this event stops the grid's default error dialog. An example is a stored
        /// CONTROL or TABLE value missing from the combo items.
        /// </summary>
        private void grParam_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }

        /// <summary>
        /// Column settings by field name, kept for the form's lifetime and never cleared. A column
        /// that leaves the query and later returns gets its earlier caption, type, linked table and
        /// width back.
        /// </summary>
        private Dictionary<string, DataRow> dic;
        /// <summary>
        /// Parameter input controls keyed by parameter row. They are built on the test page and
        /// read by both query runs below.
        /// </summary>
        private Dictionary<DataRow, INo1Control> lstControls;

        private void tabMain_SelectedPageChanged(object sender, EventArgs e)
        {
            if (tabMain.SelectedPage == pageKiemTra)
            {
                // Rebuilt on each visit from the current parameter grid, so parameter edits show
                // up the next time the test page opens.
                lstControls = InternalUtils.CreateParamControl("", pnParam, grParam.DataSource as DataTable);
            }
            else if (tabMain.SelectedPage == pageCacCot)
            {
                // Uses the controls from the last test-page visit. A null or table-less result
                // leaves the column grid untouched.
                DataSet ds = InternalUtils.GetFilteredData("", lstControls, txtSql.Text);
                if (ds == null || ds.Tables.Count == 0) return;
                DataTable dt = grColumns.DataSource as DataTable;
                if (dic == null) dic = new Dictionary<string, DataRow>();
                if (dt != null)
                {
                    // Current grid rows overwrite cached ones, so edits made since the last visit
                    // win over older settings.
                    foreach (DataRow r in dt.Rows)
                    {
                        string sColumnName = r["FIELD"].ToString();
                        if (dic.ContainsKey(sColumnName))
                        {
                            dic[sColumnName] = r;
                        }
                        else
                        {
                            dic.Add(sColumnName, r);
                        }
                    }
                }
                DataTable dtCol = new DataTable("Column");
                dtCol.Columns.Add("FIELD", typeof(string));
                dtCol.Columns.Add("CAPTION", typeof(string));
                dtCol.Columns.Add("CONTROLTYPE", typeof(string));
                dtCol.Columns.Add("REFTABLE", typeof(string));
                dtCol.Columns.Add("WIDTH", typeof(int));
                // The column list is rebuilt from the first result table on every visit. Saved
                // caption, control type, linked table and width are reused by field name. A new
                // column gets a control type from its data type: DateTime gives DATE, decimal
                // gives DONGIA, Int32 gives INT, anything else gives TEXT.
                foreach (DataColumn c in ds.Tables[0].Columns)
                {
                    String sCol = c.ColumnName;
                    Type type = c.DataType;
                    DataRow newRow = dtCol.NewRow();
                    newRow["FIELD"] = sCol;
                    // WIDTH is copied too, so widths recorded by IsOk survive the rebuild.
                    if (dic.ContainsKey(sCol))
                    {
                        DataRow drSaveCol = dic[sCol];
                        newRow["CAPTION"] = drSaveCol["CAPTION"];
                        newRow["CONTROLTYPE"] = drSaveCol["CONTROLTYPE"];
                        newRow["REFTABLE"] = drSaveCol["REFTABLE"];
                        newRow["WIDTH"] = drSaveCol["WIDTH"];
                    }
                    else
                    {
                        newRow["CAPTION"] = "";
                        newRow["REFTABLE"] = "";
                        if (type == typeof(DateTime))
                        {
                            newRow["CONTROLTYPE"] = "DATE";
                        }
                        else if (type == typeof(decimal))
                        {
                            newRow["CONTROLTYPE"] = "DONGIA";
                        }
                        else if (type == typeof(Int32))
                        {
                            newRow["CONTROLTYPE"] = "INT";
                        }
                        else
                        {
                            newRow["CONTROLTYPE"] = "TEXT";
                        }
                    }
                    dtCol.Rows.Add(newRow);
                }
                // Replaces the table that IsOk and btnOK_Click read, dropping rows for fields the
                // query no longer returns.
                grColumns.DataSource = dtCol;
            }
        }

        private void lblGetData_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DataSet ds = InternalUtils.GetFilteredData("", lstControls, txtSql.Text);
            if (ds == null) return;
            // Only the first result table is shown.
            grPreview.DataSource = ds.Tables[0];
            // Headers come from the column grid as it stands, including unsaved edits.
            ApplyCaptions(grColumns.DataSource as DataTable, grPreview);
        }

        /// <summary>
        /// Headers and widths of a query's result grid from its column table (FIELD, CAPTION,
        /// WIDTH). UserRequest shows a stored query's results the same way.
        /// </summary>
        internal static void ApplyCaptions(DataTable dt, DataGridView grid)
        {
            // Rows with an empty caption are skipped, so those columns keep their default header
            // and width.
            Dictionary<String, DataRow> dicDr = new Dictionary<string, DataRow>();
            foreach (DataRow r in dt.Rows)
            {
                if(r["CAPTION"].ToString().Length>0)
                dicDr.Add(r["FIELD"].ToString(), r);
            }
            foreach (DataGridViewColumn c in grid.Columns)
            {
                if (dicDr.ContainsKey(c.DataPropertyName))
                {
                    DataRow r = dicDr[c.DataPropertyName];
                    c.HeaderText = r["CAPTION"].ToString();
                    int width = ConvertTo.Int(r["WIDTH"]);
                    // Only widths from 11 to 499 are applied. For example, 120 is set, while 0 or
                    // 600 leaves the grid's own width.
                    if (width > 10 && width < 500)
                    {
                        c.Width = width;
                    }
                }
            }
        }

        private void tsbRefresh_Click(object sender, EventArgs e)
        {
           
        }

        private void txtSql_OnEditValueChanged(object sender, object value)
        {
            // Any SQL edit enables saving, since the query is not bound through the mapper.
            btnOK.Enabled = true;
        }

        private void grParam_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report an index of -1 and are ignored; only real cell edits enable
            // saving.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0) btnOK.Enabled = true;
        }

        private void grColumns_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Same rule for the column settings grid; rebinding its DataSource does not go through
            // this check.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0) btnOK.Enabled = true;
        }
    }
}
