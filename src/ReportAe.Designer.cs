using DbMapping;
using No1Lib.Sys;

namespace Reporting
{
    partial class ReportAe
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
            No1UpdateList no1UpdateList1 = new No1UpdateList();
            this.txtNAME = new No1TextBox();
            this.lblNAME = new System.Windows.Forms.Label();
            this.SIMAGEID = new No1LookupEdit();
            this.lblSIMAGEID = new System.Windows.Forms.Label();
            this.mapper = new No1FieldMapper();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.no1Manager1 = new No1Manager();
            this.label2 = new System.Windows.Forms.Label();
            this.grParam = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMaThamSo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colTable = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colBatBuocNhap = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.txtSql = new System.Windows.Forms.TextBox();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.pageThietLapNhanh = new System.Windows.Forms.TabPage();
            this.chkLandscape = new System.Windows.Forms.CheckBox();
            this.chkPortrait = new System.Windows.Forms.CheckBox();
            this.txtSign = new System.Windows.Forms.TextBox();
            this.grPreview2 = new No1Lib.MiscControl.MiscDataGridView();
            this.grCols = new No1Lib.MiscControl.MiscDataGridView();
            this.colTieuDe = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colGroup = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colSummary = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colTongCong = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.pageCauHinh = new System.Windows.Forms.TabPage();
            this.lblNgay = new System.Windows.Forms.LinkLabel();
            this.lblLayThongTin = new System.Windows.Forms.LinkLabel();
            this.tabSql = new System.Windows.Forms.TabControl();
            this.pageFBSql = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.txtMySql = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pnParam = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblGetData = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.grPreview = new System.Windows.Forms.DataGridView();
            this.btnInsert = new System.Windows.Forms.Button();
            this.btnPreview = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.SIMAGEID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mapper)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.no1Manager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grParam)).BeginInit();
            this.tabMain.SuspendLayout();
            this.pageThietLapNhanh.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grPreview2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grCols)).BeginInit();
            this.pageCauHinh.SuspendLayout();
            this.tabSql.SuspendLayout();
            this.pageFBSql.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // txtNAME
            // 
            this.txtNAME.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNAME.Location = new System.Drawing.Point(89, 45);
            this.txtNAME.Name = "txtNAME";
            this.txtNAME.Size = new System.Drawing.Size(524, 20);
            this.txtNAME.TabIndex = 0;
            // 
            // lblNAME
            // 
            this.lblNAME.AutoSize = true;
            this.lblNAME.Location = new System.Drawing.Point(8, 47);
            this.lblNAME.Name = "lblNAME";
            this.lblNAME.Size = new System.Drawing.Size(71, 13);
            this.lblNAME.TabIndex = 14;
            this.lblNAME.Text = "Tên báo cáo:";
            // 
            // SIMAGEID
            // 
            this.SIMAGEID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SIMAGEID.BackColor = System.Drawing.Color.White;
            this.SIMAGEID.Location = new System.Drawing.Point(654, 45);
            this.SIMAGEID.LookupStyle = LookupStyle.Image;
            this.SIMAGEID.Name = "SIMAGEID";
            this.SIMAGEID.Size = new System.Drawing.Size(62, 21);
            this.SIMAGEID.TabIndex = 1;
            // 
            // lblSIMAGEID
            // 
            this.lblSIMAGEID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSIMAGEID.AutoSize = true;
            this.lblSIMAGEID.Location = new System.Drawing.Point(619, 49);
            this.lblSIMAGEID.Name = "lblSIMAGEID";
            this.lblSIMAGEID.Size = new System.Drawing.Size(29, 13);
            this.lblSIMAGEID.TabIndex = 18;
            this.lblSIMAGEID.Text = "Ảnh:";
            // 
            // mapper
            // 
            this.mapper.ID = "";
            no1FieldMap1.DataField = SREPORTInfo.ID;
            no1FieldMap1.EditControl = null;
            no1FieldMap1.LabelControl = null;
            no1FieldMap2.DataField = SREPORTInfo.TYPE;
            no1FieldMap2.EditControl = null;
            no1FieldMap2.LabelControl = null;
            no1FieldMap3.AllowDuplicate = false;
            no1FieldMap3.AllowEmpty = false;
            no1FieldMap3.DataField = SREPORTInfo.NAME;
            no1FieldMap3.EditControl = this.txtNAME;
            no1FieldMap3.LabelControl = this.lblNAME;
            no1FieldMap4.DataField = SREPORTInfo.NOTE;
            no1FieldMap4.EditControl = null;
            no1FieldMap4.LabelControl = null;
            no1FieldMap5.DataField = SREPORTInfo.PARAMS;
            no1FieldMap5.EditControl = null;
            no1FieldMap5.LabelControl = null;
            no1FieldMap6.DataField = SREPORTInfo.PARENTDIR;
            no1FieldMap6.EditControl = null;
            no1FieldMap6.LabelControl = null;
            no1FieldMap7.DataField = SREPORTInfo.PARENTID;
            no1FieldMap7.EditControl = null;
            no1FieldMap7.LabelControl = null;
            no1FieldMap8.DataField = SREPORTInfo.SIMAGEID;
            no1FieldMap8.EditControl = this.SIMAGEID;
            no1FieldMap8.LabelControl = this.lblSIMAGEID;
            no1FieldMap8.RefTable = Tables.SIMAGE;
            no1FieldMap9.DataField = SREPORTInfo.SORTORDER;
            no1FieldMap9.EditControl = null;
            no1FieldMap9.LabelControl = null;
            no1FieldMap10.DataField = SREPORTInfo.SQL;
            no1FieldMap10.EditControl = null;
            no1FieldMap10.LabelControl = null;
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
            this.mapper.Table = "SREPORT";
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Location = new System.Drawing.Point(644, 532);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 27);
            this.btnExit.TabIndex = 7;
            this.btnExit.Text = "Thoát";
            this.btnExit.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(563, 532);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 27);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "Ghi dữ liệu";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(726, 39);
            this.panel1.TabIndex = 13;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Thông tin báo cáo";
            // 
            // no1Manager1
            // 
            this.no1Manager1.CancelButton = null;
            this.no1Manager1.CancelStripButton = null;
            this.no1Manager1.SaveButton = this.btnSave;
            this.no1Manager1.SaveStripButton = null;
            no1UpdateList1.FieldMapper = this.mapper;
            this.no1Manager1.UpdateList.Add(no1UpdateList1);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(93, 13);
            this.label2.TabIndex = 20;
            this.label2.Text = "Tham số báo cáo:";
            // 
            // grParam
            // 
            this.grParam.AllowUserToResizeRows = false;
            this.grParam.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grParam.BackgroundColor = System.Drawing.Color.White;
            this.grParam.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grParam.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grParam.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colMaThamSo,
            this.colType,
            this.colTable,
            this.colBatBuocNhap});
            this.grParam.Location = new System.Drawing.Point(6, 22);
            this.grParam.Name = "grParam";
            this.grParam.Size = new System.Drawing.Size(705, 127);
            this.grParam.TabIndex = 3;
            this.grParam.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.grParam_DataError);
            this.grParam.NewRowNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.grParam_NewRowNeeded);
            // 
            // colName
            // 
            this.colName.DataPropertyName = "NAME";
            this.colName.HeaderText = "Tham số";
            this.colName.Name = "colName";
            this.colName.Width = 150;
            // 
            // colMaThamSo
            // 
            this.colMaThamSo.DataPropertyName = "NOTE";
            this.colMaThamSo.HeaderText = "Chú thích";
            this.colMaThamSo.Name = "colMaThamSo";
            this.colMaThamSo.Width = 200;
            // 
            // colType
            // 
            this.colType.DataPropertyName = "CONTROL";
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
            this.colTable.HeaderText = "Bảng liên kết";
            this.colTable.Name = "colTable";
            // 
            // colBatBuocNhap
            // 
            this.colBatBuocNhap.DataPropertyName = "MUSTINPUT";
            this.colBatBuocNhap.HeaderText = "Bắt buộc nhập";
            this.colBatBuocNhap.Name = "colBatBuocNhap";
            // 
            // txtSql
            // 
            this.txtSql.AcceptsReturn = true;
            this.txtSql.AcceptsTab = true;
            this.txtSql.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSql.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSql.Location = new System.Drawing.Point(3, 3);
            this.txtSql.Multiline = true;
            this.txtSql.Name = "txtSql";
            this.txtSql.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtSql.Size = new System.Drawing.Size(687, 239);
            this.txtSql.TabIndex = 4;
            this.txtSql.WordWrap = false;
            this.txtSql.TextChanged += new System.EventHandler(this.txtSql_TextChanged);
            this.txtSql.Leave += new System.EventHandler(this.txtSql_Leave);
            this.txtSql.Enter += new System.EventHandler(this.txtSql_Enter);
            // 
            // tabMain
            // 
            this.tabMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabMain.Controls.Add(this.pageThietLapNhanh);
            this.tabMain.Controls.Add(this.pageCauHinh);
            this.tabMain.Controls.Add(this.tabPage2);
            this.tabMain.Location = new System.Drawing.Point(1, 71);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(721, 458);
            this.tabMain.TabIndex = 3;
            this.tabMain.SelectedIndexChanged += new System.EventHandler(this.tabMain_SelectedIndexChanged);
            // 
            // pageThietLapNhanh
            // 
            this.pageThietLapNhanh.Controls.Add(this.chkLandscape);
            this.pageThietLapNhanh.Controls.Add(this.chkPortrait);
            this.pageThietLapNhanh.Controls.Add(this.txtSign);
            this.pageThietLapNhanh.Controls.Add(this.grPreview2);
            this.pageThietLapNhanh.Controls.Add(this.grCols);
            this.pageThietLapNhanh.Location = new System.Drawing.Point(4, 22);
            this.pageThietLapNhanh.Name = "pageThietLapNhanh";
            this.pageThietLapNhanh.Padding = new System.Windows.Forms.Padding(3);
            this.pageThietLapNhanh.Size = new System.Drawing.Size(713, 432);
            this.pageThietLapNhanh.TabIndex = 2;
            this.pageThietLapNhanh.Text = "Thiết lập nhanh";
            this.pageThietLapNhanh.UseVisualStyleBackColor = true;
            // 
            // chkLandscape
            // 
            this.chkLandscape.AutoSize = true;
            this.chkLandscape.Location = new System.Drawing.Point(584, 6);
            this.chkLandscape.Name = "chkLandscape";
            this.chkLandscape.Size = new System.Drawing.Size(79, 17);
            this.chkLandscape.TabIndex = 4;
            this.chkLandscape.Text = "Landscape";
            this.chkLandscape.UseVisualStyleBackColor = true;
            this.chkLandscape.CheckedChanged += new System.EventHandler(this.chkLandscape_CheckedChanged);
            // 
            // chkPortrait
            // 
            this.chkPortrait.AutoSize = true;
            this.chkPortrait.Checked = true;
            this.chkPortrait.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPortrait.Location = new System.Drawing.Point(485, 6);
            this.chkPortrait.Name = "chkPortrait";
            this.chkPortrait.Size = new System.Drawing.Size(59, 17);
            this.chkPortrait.TabIndex = 3;
            this.chkPortrait.Text = "Portrait";
            this.chkPortrait.UseVisualStyleBackColor = true;
            this.chkPortrait.CheckedChanged += new System.EventHandler(this.chkPortrait_CheckedChanged);
            // 
            // txtSign
            // 
            this.txtSign.Location = new System.Drawing.Point(485, 29);
            this.txtSign.Multiline = true;
            this.txtSign.Name = "txtSign";
            this.txtSign.Size = new System.Drawing.Size(222, 285);
            this.txtSign.TabIndex = 2;
            this.txtSign.Text = "Người lập";
            // 
            // grPreview2
            // 
            this.grPreview2.AllowUserToAddRows = false;
            this.grPreview2.AllowUserToDeleteRows = false;
            this.grPreview2.AllowUserToOrderColumns = true;
            this.grPreview2.AllowUserToResizeRows = false;
            this.grPreview2.BackgroundColor = System.Drawing.Color.White;
            this.grPreview2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grPreview2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grPreview2.DeleteButton = null;
            this.grPreview2.EditButton = null;
            this.grPreview2.GUID = "40fc7e10-76b7-4eb7-a00c-a9c34e570c35";
            this.grPreview2.Location = new System.Drawing.Point(6, 320);
            this.grPreview2.Name = "grPreview2";
            this.grPreview2.ReadOnly = true;
            this.grPreview2.RowHeadersVisible = false;
            this.grPreview2.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.grPreview2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grPreview2.Size = new System.Drawing.Size(701, 106);
            this.grPreview2.TabIndex = 1;
            // 
            // grCols
            // 
            this.grCols.AllowUserToAddRows = false;
            this.grCols.AllowUserToDeleteRows = false;
            this.grCols.AllowUserToOrderColumns = true;
            this.grCols.AllowUserToResizeRows = false;
            this.grCols.BackgroundColor = System.Drawing.Color.White;
            this.grCols.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grCols.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grCols.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colTieuDe,
            this.colGroup,
            this.colSummary,
            this.colTongCong});
            this.grCols.DeleteButton = null;
            this.grCols.EditButton = null;
            this.grCols.GUID = "dd720e18-aa56-4064-9c96-1ae48dfc25e3";
            this.grCols.Location = new System.Drawing.Point(6, 6);
            this.grCols.Name = "grCols";
            this.grCols.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.grCols.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grCols.Size = new System.Drawing.Size(472, 308);
            this.grCols.TabIndex = 0;
            this.grCols.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grCols_CellValueChanged);
            // 
            // colTieuDe
            // 
            this.colTieuDe.DataPropertyName = "TIEUDE";
            this.colTieuDe.HeaderText = "Tiêu đề";
            this.colTieuDe.Name = "colTieuDe";
            this.colTieuDe.Width = 200;
            // 
            // colGroup
            // 
            this.colGroup.DataPropertyName = "NHOM";
            this.colGroup.HeaderText = "Nhóm";
            this.colGroup.Name = "colGroup";
            this.colGroup.Width = 50;
            // 
            // colSummary
            // 
            this.colSummary.DataPropertyName = "TONGNHOM";
            this.colSummary.HeaderText = "Tổng nhóm";
            this.colSummary.Name = "colSummary";
            this.colSummary.Width = 70;
            // 
            // colTongCong
            // 
            this.colTongCong.DataPropertyName = "TONGCONG";
            this.colTongCong.HeaderText = "Tổng cộng";
            this.colTongCong.Name = "colTongCong";
            this.colTongCong.Width = 70;
            // 
            // pageCauHinh
            // 
            this.pageCauHinh.Controls.Add(this.lblNgay);
            this.pageCauHinh.Controls.Add(this.lblLayThongTin);
            this.pageCauHinh.Controls.Add(this.tabSql);
            this.pageCauHinh.Controls.Add(this.grParam);
            this.pageCauHinh.Controls.Add(this.label2);
            this.pageCauHinh.Location = new System.Drawing.Point(4, 22);
            this.pageCauHinh.Name = "pageCauHinh";
            this.pageCauHinh.Padding = new System.Windows.Forms.Padding(3);
            this.pageCauHinh.Size = new System.Drawing.Size(713, 432);
            this.pageCauHinh.TabIndex = 0;
            this.pageCauHinh.Text = "Cấu hình báo cáo";
            this.pageCauHinh.UseVisualStyleBackColor = true;
            // 
            // lblNgay
            // 
            this.lblNgay.AutoSize = true;
            this.lblNgay.BackColor = System.Drawing.Color.White;
            this.lblNgay.Location = new System.Drawing.Point(643, 5);
            this.lblNgay.Name = "lblNgay";
            this.lblNgay.Size = new System.Drawing.Size(60, 13);
            this.lblNgay.TabIndex = 26;
            this.lblNgay.TabStop = true;
            this.lblNgay.Text = "Thêm ngày";
            this.lblNgay.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblNgay_LinkClicked);
            // 
            // lblLayThongTin
            // 
            this.lblLayThongTin.AutoSize = true;
            this.lblLayThongTin.BackColor = System.Drawing.Color.White;
            this.lblLayThongTin.Location = new System.Drawing.Point(634, 157);
            this.lblLayThongTin.Name = "lblLayThongTin";
            this.lblLayThongTin.Size = new System.Drawing.Size(68, 13);
            this.lblLayThongTin.TabIndex = 25;
            this.lblLayThongTin.TabStop = true;
            this.lblLayThongTin.Text = "Lấy thông tin";
            this.lblLayThongTin.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblLayThongTin_LinkClicked);
            // 
            // tabSql
            // 
            this.tabSql.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabSql.Controls.Add(this.pageFBSql);
            this.tabSql.Controls.Add(this.tabPage4);
            this.tabSql.Location = new System.Drawing.Point(6, 155);
            this.tabSql.Name = "tabSql";
            this.tabSql.SelectedIndex = 0;
            this.tabSql.Size = new System.Drawing.Size(701, 271);
            this.tabSql.TabIndex = 23;
            // 
            // pageFBSql
            // 
            this.pageFBSql.Controls.Add(this.txtSql);
            this.pageFBSql.Location = new System.Drawing.Point(4, 22);
            this.pageFBSql.Name = "pageFBSql";
            this.pageFBSql.Padding = new System.Windows.Forms.Padding(3);
            this.pageFBSql.Size = new System.Drawing.Size(693, 245);
            this.pageFBSql.TabIndex = 0;
            this.pageFBSql.Text = "Lệnh SQL";
            this.pageFBSql.UseVisualStyleBackColor = true;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.txtMySql);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(693, 218);
            this.tabPage4.TabIndex = 1;
            this.tabPage4.Text = "Lệnh MySQL";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // txtMySql
            // 
            this.txtMySql.AcceptsReturn = true;
            this.txtMySql.AcceptsTab = true;
            this.txtMySql.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMySql.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMySql.Location = new System.Drawing.Point(3, 3);
            this.txtMySql.Multiline = true;
            this.txtMySql.Name = "txtMySql";
            this.txtMySql.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtMySql.Size = new System.Drawing.Size(687, 212);
            this.txtMySql.TabIndex = 5;
            this.txtMySql.WordWrap = false;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.splitContainer1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(713, 432);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Kiểm tra dữ liệu";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pnParam);
            this.splitContainer1.Panel1.Controls.Add(this.panel3);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.grPreview);
            this.splitContainer1.Size = new System.Drawing.Size(707, 426);
            this.splitContainer1.SplitterDistance = 235;
            this.splitContainer1.TabIndex = 2;
            // 
            // pnParam
            // 
            this.pnParam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnParam.Location = new System.Drawing.Point(0, 34);
            this.pnParam.Name = "pnParam";
            this.pnParam.Size = new System.Drawing.Size(235, 392);
            this.pnParam.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lblGetData);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(235, 34);
            this.panel3.TabIndex = 1;
            // 
            // lblGetData
            // 
            this.lblGetData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblGetData.AutoSize = true;
            this.lblGetData.Location = new System.Drawing.Point(168, 11);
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
            this.grPreview.BackgroundColor = System.Drawing.Color.White;
            this.grPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grPreview.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grPreview.Location = new System.Drawing.Point(0, 0);
            this.grPreview.Name = "grPreview";
            this.grPreview.ReadOnly = true;
            this.grPreview.Size = new System.Drawing.Size(468, 426);
            this.grPreview.TabIndex = 1;
            // 
            // btnInsert
            // 
            this.btnInsert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnInsert.Location = new System.Drawing.Point(4, 532);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Size = new System.Drawing.Size(106, 27);
            this.btnInsert.TabIndex = 4;
            this.btnInsert.Text = "Chèn phân cách";
            this.btnInsert.UseVisualStyleBackColor = true;
            this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
            // 
            // btnPreview
            // 
            this.btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPreview.Location = new System.Drawing.Point(116, 532);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(75, 27);
            this.btnPreview.TabIndex = 5;
            this.btnPreview.Text = "Xem thử";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Visible = false;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // ReportAe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(726, 565);
            this.Controls.Add(this.btnPreview);
            this.Controls.Add(this.btnInsert);
            this.Controls.Add(this.tabMain);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.lblNAME);
            this.Controls.Add(this.txtNAME);
            this.Controls.Add(this.lblSIMAGEID);
            this.Controls.Add(this.SIMAGEID);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.Name = "ReportAe";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Báo cáo";
            this.Load += new System.EventHandler(this.ReportAe_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SIMAGEID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mapper)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.no1Manager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grParam)).EndInit();
            this.tabMain.ResumeLayout(false);
            this.pageThietLapNhanh.ResumeLayout(false);
            this.pageThietLapNhanh.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grPreview2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grCols)).EndInit();
            this.pageCauHinh.ResumeLayout(false);
            this.pageCauHinh.PerformLayout();
            this.tabSql.ResumeLayout(false);
            this.pageFBSql.ResumeLayout(false);
            this.pageFBSql.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grPreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private No1FieldMapper mapper;
        private No1Manager no1Manager1;
        private No1TextBox txtNAME;
        private System.Windows.Forms.Label lblNAME;
        private No1LookupEdit SIMAGEID;
        private System.Windows.Forms.Label lblSIMAGEID;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridView grParam;
        private System.Windows.Forms.TextBox txtSql;
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage pageCauHinh;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel pnParam;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView grPreview;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.LinkLabel lblGetData;
        private System.Windows.Forms.Button btnInsert;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMaThamSo;
        private System.Windows.Forms.DataGridViewComboBoxColumn colType;
        private System.Windows.Forms.DataGridViewComboBoxColumn colTable;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colBatBuocNhap;
        private System.Windows.Forms.TabControl tabSql;
        private System.Windows.Forms.TabPage pageFBSql;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TextBox txtMySql;
        private System.Windows.Forms.TabPage pageThietLapNhanh;
        private No1Lib.MiscControl.MiscDataGridView grPreview2;
        private No1Lib.MiscControl.MiscDataGridView grCols;
        private System.Windows.Forms.TextBox txtSign;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTieuDe;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colGroup;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colSummary;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colTongCong;
        private System.Windows.Forms.LinkLabel lblLayThongTin;
        private System.Windows.Forms.CheckBox chkLandscape;
        private System.Windows.Forms.CheckBox chkPortrait;
        private System.Windows.Forms.Button btnPreview;
        private System.Windows.Forms.LinkLabel lblNgay;
    }
}
