using System;

namespace Reporting
{
    partial class ReportRunner
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportRunner));
            this.kryptonSplitContainer1 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.tabMain = new ComponentFactory.Krypton.Navigator.KryptonNavigator();
            this.pageGroup = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this.kryptonSplitContainer3 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.tvGroup = new No1Lib.Sys.No1TreeTable();
            this.tvDetail = new No1Lib.Sys.No1TreeTable();
            this.pageAll = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this.tvReport = new No1Lib.Sys.No1TreeTable();
            this.kryptonSplitContainer2 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonGroupBox2 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.kryptonWrapLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            this.kryptonWrapLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            this.kryptonWrapLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            this.kryptonWrapLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            this.kryptonWrapLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            this.kryptonWrapLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            this.kryptonPanel2 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.kryptonGroupBox1 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.btnDatePresets = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.pnParam = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbDesign = new System.Windows.Forms.ToolStripButton();
            this.tsbExe = new System.Windows.Forms.ToolStripButton();
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.lblDesc = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblReportName = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.img16 = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.hômNayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hômQuaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tuầnNàyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tuầnTrướcToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.thángNàyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.thángTrướcToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.thángToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.quýNàyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quýTrướcToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.nămNayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nămNgoáiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).BeginInit();
            this.kryptonSplitContainer1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).BeginInit();
            this.kryptonSplitContainer1.Panel2.SuspendLayout();
            this.kryptonSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).BeginInit();
            this.tabMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pageGroup)).BeginInit();
            this.pageGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer3.Panel1)).BeginInit();
            this.kryptonSplitContainer3.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer3.Panel2)).BeginInit();
            this.kryptonSplitContainer3.Panel2.SuspendLayout();
            this.kryptonSplitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tvGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tvDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageAll)).BeginInit();
            this.pageAll.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tvReport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel1)).BeginInit();
            this.kryptonSplitContainer2.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel2)).BeginInit();
            this.kryptonSplitContainer2.Panel2.SuspendLayout();
            this.kryptonSplitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox2.Panel)).BeginInit();
            this.kryptonGroupBox2.Panel.SuspendLayout();
            this.kryptonGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1.Panel)).BeginInit();
            this.kryptonGroupBox1.Panel.SuspendLayout();
            this.kryptonGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnParam)).BeginInit();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonSplitContainer1
            // 
            this.kryptonSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            this.kryptonSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonSplitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.kryptonSplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.kryptonSplitContainer1.Name = "kryptonSplitContainer1";
            // 
            // kryptonSplitContainer1.Panel1
            // 
            this.kryptonSplitContainer1.Panel1.Controls.Add(this.tabMain);
            // 
            // kryptonSplitContainer1.Panel2
            // 
            this.kryptonSplitContainer1.Panel2.Controls.Add(this.kryptonSplitContainer2);
            this.kryptonSplitContainer1.Size = new System.Drawing.Size(1000, 543);
            this.kryptonSplitContainer1.SplitterDistance = 286;
            this.kryptonSplitContainer1.TabIndex = 1;
            // 
            // tabMain
            // 
            this.tabMain.Bar.BarOrientation = ComponentFactory.Krypton.Toolkit.VisualOrientation.Bottom;
            this.tabMain.Button.ButtonDisplayLogic = ComponentFactory.Krypton.Navigator.ButtonDisplayLogic.None;
            this.tabMain.Button.CloseButtonDisplay = ComponentFactory.Krypton.Navigator.ButtonDisplay.Hide;
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.Location = new System.Drawing.Point(0, 0);
            this.tabMain.Name = "tabMain";
            this.tabMain.Pages.AddRange(new ComponentFactory.Krypton.Navigator.KryptonPage[] {
            this.pageGroup,
            this.pageAll});
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(286, 543);
            this.tabMain.TabIndex = 1;
            this.tabMain.Text = "kryptonNavigator1";
            this.tabMain.SelectedPageChanged += new System.EventHandler(this.tabMain_SelectedPageChanged);
            // 
            // pageGroup
            // 
            this.pageGroup.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.pageGroup.Controls.Add(this.kryptonSplitContainer3);
            this.pageGroup.Flags = 65534;
            this.pageGroup.LastVisibleSet = true;
            this.pageGroup.MinimumSize = new System.Drawing.Size(50, 50);
            this.pageGroup.Name = "pageGroup";
            this.pageGroup.Size = new System.Drawing.Size(284, 516);
            this.pageGroup.Text = "Theo nhóm";
            this.pageGroup.ToolTipTitle = "Page ToolTip";
            this.pageGroup.UniqueName = "B6E7003B26F34B0467A3F4D30443BD56";
            // 
            // kryptonSplitContainer3
            // 
            this.kryptonSplitContainer3.Cursor = System.Windows.Forms.Cursors.Default;
            this.kryptonSplitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonSplitContainer3.Location = new System.Drawing.Point(0, 0);
            this.kryptonSplitContainer3.Name = "kryptonSplitContainer3";
            this.kryptonSplitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // kryptonSplitContainer3.Panel1
            // 
            this.kryptonSplitContainer3.Panel1.Controls.Add(this.tvGroup);
            // 
            // kryptonSplitContainer3.Panel2
            // 
            this.kryptonSplitContainer3.Panel2.Controls.Add(this.tvDetail);
            this.kryptonSplitContainer3.Size = new System.Drawing.Size(284, 516);
            this.kryptonSplitContainer3.SplitterDistance = 201;
            this.kryptonSplitContainer3.TabIndex = 0;
            // 
            // tvGroup
            // 
            this.tvGroup.AutoLoad = true;
            this.tvGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvGroup.DoubleRaiseEditEvent = false;
            this.tvGroup.Location = new System.Drawing.Point(0, 0);
            this.tvGroup.Name = "tvGroup";
            this.tvGroup.ReadOnly = true;
            this.tvGroup.Size = new System.Drawing.Size(284, 201);
            this.tvGroup.TabIndex = 1;
            this.tvGroup.Table = "SREPORT";
            this.tvGroup.CustomLoadData += new No1Lib.Sys.CustomLoadDataHandler(this.tvGroup_CustomLoadData);
            this.tvGroup.OnFocusedNodeChanged += new No1Lib.Sys.No1TreeTable.OnFocusedNodeChangedHandler(this.tvGroup_OnFocusedNodeChanged);
            // 
            // tvDetail
            // 
            this.tvDetail.AutoLoad = false;
            this.tvDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvDetail.DoubleRaiseEditEvent = false;
            this.tvDetail.Location = new System.Drawing.Point(0, 0);
            this.tvDetail.Name = "tvDetail";
            this.tvDetail.ReadOnly = true;
            this.tvDetail.Size = new System.Drawing.Size(284, 310);
            this.tvDetail.TabIndex = 2;
            this.tvDetail.Table = "SREPORT";
            this.tvDetail.CustomLoadData += new No1Lib.Sys.CustomLoadDataHandler(this.tvDetail_CustomLoadData);
            this.tvDetail.OnFocusedNodeChanged += new No1Lib.Sys.No1TreeTable.OnFocusedNodeChangedHandler(this.tvDetail_OnFocusedNodeChanged);
            // 
            // pageAll
            // 
            this.pageAll.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.pageAll.Controls.Add(this.tvReport);
            this.pageAll.Flags = 65534;
            this.pageAll.LastVisibleSet = true;
            this.pageAll.MinimumSize = new System.Drawing.Size(50, 50);
            this.pageAll.Name = "pageAll";
            this.pageAll.Size = new System.Drawing.Size(284, 516);
            this.pageAll.Text = "Tất cả";
            this.pageAll.ToolTipTitle = "Page ToolTip";
            this.pageAll.UniqueName = "334052D99FBF4D8762A4E8482E254384";
            // 
            // tvReport
            // 
            this.tvReport.AutoLoad = false;
            this.tvReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvReport.DoubleRaiseEditEvent = false;
            this.tvReport.Location = new System.Drawing.Point(0, 0);
            this.tvReport.Name = "tvReport";
            this.tvReport.ReadOnly = false;
            this.tvReport.Size = new System.Drawing.Size(284, 516);
            this.tvReport.TabIndex = 0;
            this.tvReport.Table = "SREPORT";
            this.tvReport.OnDataChanged += new System.EventHandler(this.tvReport_OnDataChanged);
            this.tvReport.OnContextMenuShowing += new No1Lib.Sys.No1TreeTable.OnContextMenuShowingHandler(this.tvReport_OnContextMenuShowing);
            this.tvReport.OnFocusedNodeChanged += new No1Lib.Sys.No1TreeTable.OnFocusedNodeChangedHandler(this.tvReport_OnFocusedNodeChanged);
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
            this.kryptonSplitContainer2.Panel1.Controls.Add(this.kryptonGroupBox2);
            this.kryptonSplitContainer2.Panel1.Controls.Add(this.kryptonPanel2);
            this.kryptonSplitContainer2.Panel1.Controls.Add(this.kryptonGroupBox1);
            this.kryptonSplitContainer2.Panel1.Controls.Add(this.toolStrip1);
            // 
            // kryptonSplitContainer2.Panel2
            // 
            this.kryptonSplitContainer2.Panel2.Controls.Add(this.kryptonPanel1);
            this.kryptonSplitContainer2.Size = new System.Drawing.Size(709, 543);
            this.kryptonSplitContainer2.SplitterDistance = 248;
            this.kryptonSplitContainer2.TabIndex = 4;
            // 
            // kryptonGroupBox2
            // 
            this.kryptonGroupBox2.CaptionStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalPanel;
            this.kryptonGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonGroupBox2.Location = new System.Drawing.Point(309, 25);
            this.kryptonGroupBox2.Name = "kryptonGroupBox2";
            // 
            // kryptonGroupBox2.Panel
            // 
            this.kryptonGroupBox2.Panel.Controls.Add(this.kryptonWrapLabel6);
            this.kryptonGroupBox2.Panel.Controls.Add(this.kryptonWrapLabel2);
            this.kryptonGroupBox2.Panel.Controls.Add(this.kryptonWrapLabel1);
            this.kryptonGroupBox2.Panel.Controls.Add(this.kryptonWrapLabel5);
            this.kryptonGroupBox2.Panel.Controls.Add(this.kryptonWrapLabel3);
            this.kryptonGroupBox2.Panel.Controls.Add(this.kryptonWrapLabel4);
            this.kryptonGroupBox2.Size = new System.Drawing.Size(400, 223);
            this.kryptonGroupBox2.TabIndex = 6;
            this.kryptonGroupBox2.Values.Heading = "Các bước xem báo cáo";
            // 
            // kryptonWrapLabel6
            // 
            this.kryptonWrapLabel6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.kryptonWrapLabel6.AutoSize = false;
            this.kryptonWrapLabel6.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.kryptonWrapLabel6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(57)))), ((int)(((byte)(91)))));
            this.kryptonWrapLabel6.Location = new System.Drawing.Point(11, 143);
            this.kryptonWrapLabel6.Name = "kryptonWrapLabel6";
            this.kryptonWrapLabel6.Size = new System.Drawing.Size(374, 15);
            this.kryptonWrapLabel6.Text = "Nếu bạn muốn có mẫu báo cáo riêng của bạn, hãy liên hệ với chúng tôi";
            // 
            // kryptonWrapLabel2
            // 
            this.kryptonWrapLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.kryptonWrapLabel2.AutoSize = false;
            this.kryptonWrapLabel2.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.kryptonWrapLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(57)))), ((int)(((byte)(91)))));
            this.kryptonWrapLabel2.Location = new System.Drawing.Point(11, 9);
            this.kryptonWrapLabel2.Name = "kryptonWrapLabel2";
            this.kryptonWrapLabel2.Size = new System.Drawing.Size(374, 18);
            this.kryptonWrapLabel2.Text = "1. Chọn báo cáo trên thư mục báo cáo bên trái";
            // 
            // kryptonWrapLabel1
            // 
            this.kryptonWrapLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.kryptonWrapLabel1.AutoSize = false;
            this.kryptonWrapLabel1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.kryptonWrapLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(57)))), ((int)(((byte)(91)))));
            this.kryptonWrapLabel1.Location = new System.Drawing.Point(11, 63);
            this.kryptonWrapLabel1.Name = "kryptonWrapLabel1";
            this.kryptonWrapLabel1.Size = new System.Drawing.Size(374, 34);
            this.kryptonWrapLabel1.Text = "4. Bạn có thể nháy đúp vào báo cáo trên thư mục để xem báo cáo với tham số mặc định" +
                "";
            // 
            // kryptonWrapLabel5
            // 
            this.kryptonWrapLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.kryptonWrapLabel5.AutoSize = false;
            this.kryptonWrapLabel5.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.kryptonWrapLabel5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(57)))), ((int)(((byte)(91)))));
            this.kryptonWrapLabel5.Location = new System.Drawing.Point(11, 97);
            this.kryptonWrapLabel5.Name = "kryptonWrapLabel5";
            this.kryptonWrapLabel5.Size = new System.Drawing.Size(374, 29);
            this.kryptonWrapLabel5.Text = "Để sửa mẫu báo cáo hoặc các định dạng trên báo cáo, bạn chọn báo cáo và click \"Th" +
                "iết kế\"";
            // 
            // kryptonWrapLabel3
            // 
            this.kryptonWrapLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.kryptonWrapLabel3.AutoSize = false;
            this.kryptonWrapLabel3.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.kryptonWrapLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(57)))), ((int)(((byte)(91)))));
            this.kryptonWrapLabel3.Location = new System.Drawing.Point(11, 27);
            this.kryptonWrapLabel3.Name = "kryptonWrapLabel3";
            this.kryptonWrapLabel3.Size = new System.Drawing.Size(374, 18);
            this.kryptonWrapLabel3.Text = "2. Điền các tham số báo cáo vào bên mục \"Tham số báo cáo\"";
            // 
            // kryptonWrapLabel4
            // 
            this.kryptonWrapLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.kryptonWrapLabel4.AutoSize = false;
            this.kryptonWrapLabel4.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.kryptonWrapLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(57)))), ((int)(((byte)(91)))));
            this.kryptonWrapLabel4.Location = new System.Drawing.Point(11, 45);
            this.kryptonWrapLabel4.Name = "kryptonWrapLabel4";
            this.kryptonWrapLabel4.Size = new System.Drawing.Size(374, 18);
            this.kryptonWrapLabel4.Text = "3. Click \"Hiển thị\" để xem báo cáo";
            // 
            // kryptonPanel2
            // 
            this.kryptonPanel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.kryptonPanel2.Location = new System.Drawing.Point(299, 25);
            this.kryptonPanel2.Name = "kryptonPanel2";
            this.kryptonPanel2.Size = new System.Drawing.Size(10, 223);
            this.kryptonPanel2.TabIndex = 1;
            // 
            // kryptonGroupBox1
            // 
            this.kryptonGroupBox1.CaptionStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalPanel;
            this.kryptonGroupBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.kryptonGroupBox1.Location = new System.Drawing.Point(0, 25);
            this.kryptonGroupBox1.Name = "kryptonGroupBox1";
            // 
            // kryptonGroupBox1.Panel
            // 
            this.kryptonGroupBox1.Panel.Controls.Add(this.btnDatePresets);
            this.kryptonGroupBox1.Panel.Controls.Add(this.pnParam);
            this.kryptonGroupBox1.Size = new System.Drawing.Size(299, 223);
            this.kryptonGroupBox1.TabIndex = 5;
            this.kryptonGroupBox1.Values.Heading = "Tham số báo cáo";
            // 
            // btnDatePresets
            // 
            this.btnDatePresets.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDatePresets.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.LowProfile;
            this.btnDatePresets.Location = new System.Drawing.Point(269, 5);
            this.btnDatePresets.Name = "btnDatePresets";
            this.btnDatePresets.Size = new System.Drawing.Size(22, 22);
            this.btnDatePresets.TabIndex = 21;
            this.btnDatePresets.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnDatePresets.Values.Image")));
            this.btnDatePresets.Values.Text = "";
            this.btnDatePresets.Visible = false;
            this.btnDatePresets.Click += new System.EventHandler(this.btnCloseFolder_Click);
            // 
            // pnParam
            // 
            this.pnParam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnParam.Location = new System.Drawing.Point(0, 0);
            this.pnParam.Name = "pnParam";
            this.pnParam.Size = new System.Drawing.Size(295, 195);
            this.pnParam.TabIndex = 2;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbDesign,
            this.tsbExe});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(709, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbDesign
            // 
            this.tsbDesign.Enabled = false;
            this.tsbDesign.Image = ((System.Drawing.Image)(resources.GetObject("tsbDesign.Image")));
            this.tsbDesign.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDesign.Name = "tsbDesign";
            this.tsbDesign.Size = new System.Drawing.Size(69, 22);
            this.tsbDesign.Text = "Thiết kế";
            this.tsbDesign.ToolTipText = "Thiết kế";
            this.tsbDesign.Click += new System.EventHandler(this.tsbDesign_Click);
            // 
            // tsbExe
            // 
            this.tsbExe.Enabled = false;
            this.tsbExe.Image = ((System.Drawing.Image)(resources.GetObject("tsbExe.Image")));
            this.tsbExe.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExe.Name = "tsbExe";
            this.tsbExe.Size = new System.Drawing.Size(69, 22);
            this.tsbExe.Text = "Hiển thị";
            this.tsbExe.ToolTipText = "Hiển thị";
            this.tsbExe.Click += new System.EventHandler(this.tsbExe_Click);
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.lblDesc);
            this.kryptonPanel1.Controls.Add(this.lblReportName);
            this.kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.kryptonPanel1.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.Size = new System.Drawing.Size(709, 49);
            this.kryptonPanel1.TabIndex = 1;
            // 
            // lblDesc
            // 
            this.lblDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDesc.AutoSize = false;
            this.lblDesc.Location = new System.Drawing.Point(31, 25);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(675, 19);
            this.lblDesc.TabIndex = 1;
            this.lblDesc.Values.Text = "<Chưa chọn báo cáo>";
            // 
            // lblReportName
            // 
            this.lblReportName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblReportName.AutoSize = false;
            this.lblReportName.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalPanel;
            this.lblReportName.Location = new System.Drawing.Point(3, 3);
            this.lblReportName.Name = "lblReportName";
            this.lblReportName.Size = new System.Drawing.Size(703, 25);
            this.lblReportName.TabIndex = 0;
            this.lblReportName.Values.Text = "<Chưa chọn báo cáo>";
            // 
            // img16
            // 
            this.img16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("img16.ImageStream")));
            this.img16.TransparentColor = System.Drawing.Color.Transparent;
            this.img16.Images.SetKeyName(0, "ClosedFolder.ico");
            this.img16.Images.SetKeyName(1, "Keyword.ico");
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hômNayToolStripMenuItem,
            this.hômQuaToolStripMenuItem,
            this.toolStripSeparator2,
            this.tuầnNàyToolStripMenuItem,
            this.tuầnTrướcToolStripMenuItem,
            this.toolStripSeparator5,
            this.thángNàyToolStripMenuItem,
            this.thángTrướcToolStripMenuItem,
            this.thángToolStripMenuItem,
            this.toolStripSeparator4,
            this.quýNàyToolStripMenuItem,
            this.quýTrướcToolStripMenuItem,
            this.toolStripSeparator3,
            this.nămNayToolStripMenuItem,
            this.nămNgoáiToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(140, 270);
            // 
            // hômNayToolStripMenuItem
            // 
            this.hômNayToolStripMenuItem.Name = "hômNayToolStripMenuItem";
            this.hômNayToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.hômNayToolStripMenuItem.Text = "Hôm nay";
            this.hômNayToolStripMenuItem.Click += new System.EventHandler(this.hômNayToolStripMenuItem_Click);
            // 
            // hômQuaToolStripMenuItem
            // 
            this.hômQuaToolStripMenuItem.Name = "hômQuaToolStripMenuItem";
            this.hômQuaToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.hômQuaToolStripMenuItem.Text = "Hôm qua";
            this.hômQuaToolStripMenuItem.Click += new System.EventHandler(this.hômQuaToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(136, 6);
            // 
            // tuầnNàyToolStripMenuItem
            // 
            this.tuầnNàyToolStripMenuItem.Name = "tuầnNàyToolStripMenuItem";
            this.tuầnNàyToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.tuầnNàyToolStripMenuItem.Text = "Tuần này";
            this.tuầnNàyToolStripMenuItem.Click += new System.EventHandler(this.tuầnNàyToolStripMenuItem_Click);
            // 
            // tuầnTrướcToolStripMenuItem
            // 
            this.tuầnTrướcToolStripMenuItem.Name = "tuầnTrướcToolStripMenuItem";
            this.tuầnTrướcToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.tuầnTrướcToolStripMenuItem.Text = "Tuần trước";
            this.tuầnTrướcToolStripMenuItem.Click += new System.EventHandler(this.tuầnTrướcToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(136, 6);
            // 
            // thángNàyToolStripMenuItem
            // 
            this.thángNàyToolStripMenuItem.Name = "thángNàyToolStripMenuItem";
            this.thángNàyToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.thángNàyToolStripMenuItem.Text = "Tháng này";
            this.thángNàyToolStripMenuItem.Click += new System.EventHandler(this.thángNàyToolStripMenuItem_Click);
            // 
            // thángTrướcToolStripMenuItem
            // 
            this.thángTrướcToolStripMenuItem.Name = "thángTrướcToolStripMenuItem";
            this.thángTrướcToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.thángTrướcToolStripMenuItem.Text = "Tháng trước";
            this.thángTrướcToolStripMenuItem.Click += new System.EventHandler(this.thángTrướcToolStripMenuItem_Click);
            // 
            // thángToolStripMenuItem
            // 
            this.thángToolStripMenuItem.Name = "thángToolStripMenuItem";
            this.thángToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.thángToolStripMenuItem.Text = "Tháng";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(136, 6);
            // 
            // quýNàyToolStripMenuItem
            // 
            this.quýNàyToolStripMenuItem.Name = "quýNàyToolStripMenuItem";
            this.quýNàyToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.quýNàyToolStripMenuItem.Text = "Quý này";
            this.quýNàyToolStripMenuItem.Click += new System.EventHandler(this.quýNàyToolStripMenuItem_Click);
            // 
            // quýTrướcToolStripMenuItem
            // 
            this.quýTrướcToolStripMenuItem.Name = "quýTrướcToolStripMenuItem";
            this.quýTrướcToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.quýTrướcToolStripMenuItem.Text = "Quý trước";
            this.quýTrướcToolStripMenuItem.Click += new System.EventHandler(this.quýTrướcToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(136, 6);
            // 
            // nămNayToolStripMenuItem
            // 
            this.nămNayToolStripMenuItem.Name = "nămNayToolStripMenuItem";
            this.nămNayToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.nămNayToolStripMenuItem.Text = "Năm nay";
            this.nămNayToolStripMenuItem.Click += new System.EventHandler(this.nămNayToolStripMenuItem_Click);
            // 
            // nămNgoáiToolStripMenuItem
            // 
            this.nămNgoáiToolStripMenuItem.Name = "nămNgoáiToolStripMenuItem";
            this.nămNgoáiToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.nămNgoáiToolStripMenuItem.Text = "Năm ngoái";
            this.nămNgoáiToolStripMenuItem.Click += new System.EventHandler(this.nămNgoáiToolStripMenuItem_Click);
            // 
            // ReportRunner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonSplitContainer1);
            this.Name = "ReportRunner";
            this.Size = new System.Drawing.Size(1000, 543);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).EndInit();
            this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).EndInit();
            this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).EndInit();
            this.kryptonSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).EndInit();
            this.tabMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pageGroup)).EndInit();
            this.pageGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer3.Panel1)).EndInit();
            this.kryptonSplitContainer3.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer3.Panel2)).EndInit();
            this.kryptonSplitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer3)).EndInit();
            this.kryptonSplitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tvGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tvDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageAll)).EndInit();
            this.pageAll.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tvReport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel1)).EndInit();
            this.kryptonSplitContainer2.Panel1.ResumeLayout(false);
            this.kryptonSplitContainer2.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2.Panel2)).EndInit();
            this.kryptonSplitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer2)).EndInit();
            this.kryptonSplitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox2.Panel)).EndInit();
            this.kryptonGroupBox2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox2)).EndInit();
            this.kryptonGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1.Panel)).EndInit();
            this.kryptonGroupBox1.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1)).EndInit();
            this.kryptonGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnParam)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer1;
        private System.Windows.Forms.ImageList img16;
        private No1Lib.Sys.No1TreeTable tvReport;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel pnParam;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbDesign;
        private System.Windows.Forms.ToolStripButton tsbExe;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblDesc;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblReportName;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer2;
        private ComponentFactory.Krypton.Toolkit.KryptonWrapLabel kryptonWrapLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonWrapLabel kryptonWrapLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonWrapLabel kryptonWrapLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonWrapLabel kryptonWrapLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonWrapLabel kryptonWrapLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox kryptonGroupBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox kryptonGroupBox2;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel2;
        private ComponentFactory.Krypton.Toolkit.KryptonWrapLabel kryptonWrapLabel6;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnDatePresets;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem hômNayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hômQuaToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tuầnNàyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tuầnTrướcToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem thángNàyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem thángTrướcToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem thángToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem quýNàyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quýTrướcToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem nămNayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nămNgoáiToolStripMenuItem;
        private ComponentFactory.Krypton.Navigator.KryptonNavigator tabMain;
        private ComponentFactory.Krypton.Navigator.KryptonPage pageGroup;
        private ComponentFactory.Krypton.Navigator.KryptonPage pageAll;
        private ComponentFactory.Krypton.Toolkit.KryptonSplitContainer kryptonSplitContainer3;
        private No1Lib.Sys.No1TreeTable tvGroup;
        private No1Lib.Sys.No1TreeTable tvDetail;
    }
}
