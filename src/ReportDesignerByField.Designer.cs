namespace Reporting
{
    partial class ReportDesignerByField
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportDesignerByField));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.tsbReport = new System.Windows.Forms.ToolStripLabel();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.xóaCộtĐangChọnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.thêmÔVàoTrướcToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsbn1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ddMMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hHmmToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ddMMHHmmToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ddMMyyyHHmmToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbn0 = new System.Windows.Forms.ToolStripButton();
            this.tsbn2 = new System.Windows.Forms.ToolStripButton();
            this.tsbddMMyyyy = new System.Windows.Forms.ToolStripButton();
            this.tsbGenTotal = new System.Windows.Forms.ToolStripButton();
            this.tsbPreview = new System.Windows.Forms.ToolStripButton();
            this.designer = new FastReport.Design.StandardDesigner.DesignerControl();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tsbAuto = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbHeader = new System.Windows.Forms.ToolStripButton();
            this.tsbGroupHeader = new System.Windows.Forms.ToolStripButton();
            this.tsbDetail = new System.Windows.Forms.ToolStripButton();
            this.tsbGroupFooter = new System.Windows.Forms.ToolStripButton();
            this.tsbReportSummary = new System.Windows.Forms.ToolStripButton();
            this.tsbSinhParam = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.designer)).BeginInit();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSave,
            this.tsbReport,
            this.toolStripDropDownButton1,
            this.toolStripDropDownButton2,
            this.tsbn0,
            this.tsbn2,
            this.tsbddMMyyyy,
            this.tsbGenTotal,
            this.tsbPreview});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1040, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbSave
            // 
            this.tsbSave.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbSave.Image = ((System.Drawing.Image)(resources.GetObject("tsbSave.Image")));
            this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Size = new System.Drawing.Size(167, 22);
            this.tsbSave.Text = "Cập nhật vào cơ sở dữ liệu";
            this.tsbSave.Click += new System.EventHandler(this.tsbSave_Click);
            // 
            // tsbReport
            // 
            this.tsbReport.Name = "tsbReport";
            this.tsbReport.Size = new System.Drawing.Size(49, 22);
            this.tsbReport.Text = "Báo cáo";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.xóaCộtĐangChọnToolStripMenuItem,
            this.thêmÔVàoTrướcToolStripMenuItem});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(89, 22);
            this.toolStripDropDownButton1.Text = "Bảng biểu";
            // 
            // xóaCộtĐangChọnToolStripMenuItem
            // 
            this.xóaCộtĐangChọnToolStripMenuItem.Name = "xóaCộtĐangChọnToolStripMenuItem";
            this.xóaCộtĐangChọnToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.xóaCộtĐangChọnToolStripMenuItem.Text = "Xóa ô đang chọn";
            this.xóaCộtĐangChọnToolStripMenuItem.Click += new System.EventHandler(this.xóaCộtĐangChọnToolStripMenuItem_Click);
            // 
            // thêmÔVàoTrướcToolStripMenuItem
            // 
            this.thêmÔVàoTrướcToolStripMenuItem.Name = "thêmÔVàoTrướcToolStripMenuItem";
            this.thêmÔVàoTrướcToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.thêmÔVàoTrướcToolStripMenuItem.Text = "Thêm ô vào trước";
            this.thêmÔVàoTrướcToolStripMenuItem.Click += new System.EventHandler(this.thêmÔVàoTrướcToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbn1,
            this.ddMMToolStripMenuItem,
            this.hHmmToolStripMenuItem,
            this.ddMMHHmmToolStripMenuItem,
            this.ddMMyyyHHmmToolStripMenuItem});
            this.toolStripDropDownButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton2.Image")));
            this.toolStripDropDownButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.Size = new System.Drawing.Size(74, 22);
            this.toolStripDropDownButton2.Text = "Format";
            // 
            // tsbn1
            // 
            this.tsbn1.Name = "tsbn1";
            this.tsbn1.Size = new System.Drawing.Size(184, 22);
            this.tsbn1.Text = "n1";
            this.tsbn1.Click += new System.EventHandler(this.tsbn1_Click);
            // 
            // ddMMToolStripMenuItem
            // 
            this.ddMMToolStripMenuItem.Name = "ddMMToolStripMenuItem";
            this.ddMMToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.ddMMToolStripMenuItem.Text = "dd/MM";
            this.ddMMToolStripMenuItem.Click += new System.EventHandler(this.ddMMToolStripMenuItem_Click);
            // 
            // hHmmToolStripMenuItem
            // 
            this.hHmmToolStripMenuItem.Name = "hHmmToolStripMenuItem";
            this.hHmmToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.hHmmToolStripMenuItem.Text = "HH:mm";
            this.hHmmToolStripMenuItem.Click += new System.EventHandler(this.hHmmToolStripMenuItem_Click);
            // 
            // ddMMHHmmToolStripMenuItem
            // 
            this.ddMMHHmmToolStripMenuItem.Name = "ddMMHHmmToolStripMenuItem";
            this.ddMMHHmmToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.ddMMHHmmToolStripMenuItem.Text = "dd/MM HH:mm";
            this.ddMMHHmmToolStripMenuItem.Click += new System.EventHandler(this.ddMMHHmmToolStripMenuItem_Click);
            // 
            // ddMMyyyHHmmToolStripMenuItem
            // 
            this.ddMMyyyHHmmToolStripMenuItem.Name = "ddMMyyyHHmmToolStripMenuItem";
            this.ddMMyyyHHmmToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.ddMMyyyHHmmToolStripMenuItem.Text = "dd/MM/yyy HH:mm";
            this.ddMMyyyHHmmToolStripMenuItem.Click += new System.EventHandler(this.ddMMyyyHHmmToolStripMenuItem_Click);
            // 
            // tsbn0
            // 
            this.tsbn0.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbn0.Image = ((System.Drawing.Image)(resources.GetObject("tsbn0.Image")));
            this.tsbn0.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbn0.Name = "tsbn0";
            this.tsbn0.Size = new System.Drawing.Size(24, 22);
            this.tsbn0.Text = "n0";
            this.tsbn0.Click += new System.EventHandler(this.tsbn0_Click);
            // 
            // tsbn2
            // 
            this.tsbn2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbn2.Image = ((System.Drawing.Image)(resources.GetObject("tsbn2.Image")));
            this.tsbn2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbn2.Name = "tsbn2";
            this.tsbn2.Size = new System.Drawing.Size(24, 22);
            this.tsbn2.Text = "n2";
            this.tsbn2.Click += new System.EventHandler(this.tsbn2_Click);
            // 
            // tsbddMMyyyy
            // 
            this.tsbddMMyyyy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbddMMyyyy.Image = ((System.Drawing.Image)(resources.GetObject("tsbddMMyyyy.Image")));
            this.tsbddMMyyyy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbddMMyyyy.Name = "tsbddMMyyyy";
            this.tsbddMMyyyy.Size = new System.Drawing.Size(81, 22);
            this.tsbddMMyyyy.Text = "dd/MM/yyyy";
            this.tsbddMMyyyy.Click += new System.EventHandler(this.tsbddMMyyyy_Click);
            // 
            // tsbGenTotal
            // 
            this.tsbGenTotal.Image = ((System.Drawing.Image)(resources.GetObject("tsbGenTotal.Image")));
            this.tsbGenTotal.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbGenTotal.Name = "tsbGenTotal";
            this.tsbGenTotal.Size = new System.Drawing.Size(77, 22);
            this.tsbGenTotal.Text = "Sinh total";
            this.tsbGenTotal.Click += new System.EventHandler(this.tsbGenTotal_Click);
            // 
            // tsbPreview
            // 
            this.tsbPreview.Image = ((System.Drawing.Image)(resources.GetObject("tsbPreview.Image")));
            this.tsbPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPreview.Name = "tsbPreview";
            this.tsbPreview.Size = new System.Drawing.Size(68, 22);
            this.tsbPreview.Text = "Preview";
            this.tsbPreview.Click += new System.EventHandler(this.tsbPreview_Click);
            // 
            // designer
            // 
            this.designer.AskSave = false;
            this.designer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.designer.LayoutState = resources.GetString("designer.LayoutState");
            this.designer.Location = new System.Drawing.Point(0, 25);
            this.designer.Name = "designer";
            this.designer.Size = new System.Drawing.Size(1040, 380);
            this.designer.TabIndex = 3;
            this.designer.UIStyle = FastReport.Utils.UIStyle.VisualStudio2005;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAuto,
            this.toolStripSeparator1,
            this.tsbHeader,
            this.tsbGroupHeader,
            this.tsbDetail,
            this.tsbGroupFooter,
            this.tsbReportSummary,
            this.tsbSinhParam});
            this.toolStrip2.Location = new System.Drawing.Point(0, 25);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(1040, 25);
            this.toolStrip2.TabIndex = 13;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // tsbAuto
            // 
            this.tsbAuto.Image = ((System.Drawing.Image)(resources.GetObject("tsbAuto.Image")));
            this.tsbAuto.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAuto.Name = "tsbAuto";
            this.tsbAuto.Size = new System.Drawing.Size(72, 22);
            this.tsbAuto.Text = "Tự động";
            this.tsbAuto.Click += new System.EventHandler(this.tsbAuto_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbHeader
            // 
            this.tsbHeader.Image = ((System.Drawing.Image)(resources.GetObject("tsbHeader.Image")));
            this.tsbHeader.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbHeader.Name = "tsbHeader";
            this.tsbHeader.Size = new System.Drawing.Size(65, 22);
            this.tsbHeader.Text = "Header";
            this.tsbHeader.Click += new System.EventHandler(this.tsbHeader_Click);
            // 
            // tsbGroupHeader
            // 
            this.tsbGroupHeader.Image = ((System.Drawing.Image)(resources.GetObject("tsbGroupHeader.Image")));
            this.tsbGroupHeader.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbGroupHeader.Name = "tsbGroupHeader";
            this.tsbGroupHeader.Size = new System.Drawing.Size(101, 22);
            this.tsbGroupHeader.Text = "Group Header";
            this.tsbGroupHeader.Click += new System.EventHandler(this.tsbGroupHeader_Click);
            // 
            // tsbDetail
            // 
            this.tsbDetail.Image = ((System.Drawing.Image)(resources.GetObject("tsbDetail.Image")));
            this.tsbDetail.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDetail.Name = "tsbDetail";
            this.tsbDetail.Size = new System.Drawing.Size(57, 22);
            this.tsbDetail.Text = "Detail";
            this.tsbDetail.Click += new System.EventHandler(this.tsbDetail_Click);
            // 
            // tsbGroupFooter
            // 
            this.tsbGroupFooter.Image = ((System.Drawing.Image)(resources.GetObject("tsbGroupFooter.Image")));
            this.tsbGroupFooter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbGroupFooter.Name = "tsbGroupFooter";
            this.tsbGroupFooter.Size = new System.Drawing.Size(97, 22);
            this.tsbGroupFooter.Text = "Group Footer";
            this.tsbGroupFooter.Click += new System.EventHandler(this.tsbGroupFooter_Click);
            // 
            // tsbReportSummary
            // 
            this.tsbReportSummary.Image = ((System.Drawing.Image)(resources.GetObject("tsbReportSummary.Image")));
            this.tsbReportSummary.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbReportSummary.Name = "tsbReportSummary";
            this.tsbReportSummary.Size = new System.Drawing.Size(116, 22);
            this.tsbReportSummary.Text = "Report Summary";
            this.tsbReportSummary.Click += new System.EventHandler(this.tsbReportSummary_Click);
            // 
            // tsbSinhParam
            // 
            this.tsbSinhParam.Image = ((System.Drawing.Image)(resources.GetObject("tsbSinhParam.Image")));
            this.tsbSinhParam.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSinhParam.Name = "tsbSinhParam";
            this.tsbSinhParam.Size = new System.Drawing.Size(87, 22);
            this.tsbSinhParam.Text = "Sinh Param";
            this.tsbSinhParam.Click += new System.EventHandler(this.tsbSinhParam_Click);
            // 
            // ReportDesignerByField
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.designer);
            this.Controls.Add(this.toolStrip1);
            this.Name = "ReportDesignerByField";
            this.Size = new System.Drawing.Size(1040, 405);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.designer)).EndInit();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbSave;
        private FastReport.Design.StandardDesigner.DesignerControl designer;
        private System.Windows.Forms.ToolStripLabel tsbReport;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem xóaCộtĐangChọnToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem thêmÔVàoTrướcToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton tsbAuto;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbHeader;
        private System.Windows.Forms.ToolStripButton tsbGroupHeader;
        private System.Windows.Forms.ToolStripButton tsbDetail;
        private System.Windows.Forms.ToolStripButton tsbGroupFooter;
        private System.Windows.Forms.ToolStripButton tsbReportSummary;
        private System.Windows.Forms.ToolStripButton tsbSinhParam;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton2;
        private System.Windows.Forms.ToolStripMenuItem tsbn1;
        private System.Windows.Forms.ToolStripMenuItem ddMMToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hHmmToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ddMMHHmmToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ddMMyyyHHmmToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton tsbn0;
        private System.Windows.Forms.ToolStripButton tsbn2;
        private System.Windows.Forms.ToolStripButton tsbddMMyyyy;
        private System.Windows.Forms.ToolStripButton tsbGenTotal;
        private System.Windows.Forms.ToolStripButton tsbPreview;
    }
}
