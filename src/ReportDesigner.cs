/*
 * Hosts a FastReport designer inside a WinForms control. The user can tag tables as report
 * sections, apply number and date formats, and save the edited report to the SREPORT table.
 * SetData must run first, because it supplies the report, its ID, the controls and the DataSet
 * that saving and previewing use. On save the binary template goes to TEMPLATE. For the web
 * version, GetTemplate also turns page 0 into a JSON layout: GetAllObjects indexes objects by
 * name, UploadData copies bands and tables into nested info classes, and GetVars with
 * ConvertToPhpCode rewrites bracketed expressions into $row, $total and $param code. The info
 * classes serialize themselves through GetJSON, whose layout follows the static pretty flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using FastReport;
using FastReport.Data;
using FastReport.Utils;
using System.IO;
using No1Lib.Sys;
using FirebirdSql.Data.FirebirdClient;
using System.Drawing;
using FastReport.Table;
using FastReport.Format;
using No1Lib.Utils;
using System.Text.RegularExpressions;
using System.Text;
using System.Data;
using Reporting.GUI;


namespace Reporting
{
    /// <summary>
    /// toolStrip1, above the designer, holds the save, format, table-edit, total and preview
    /// commands. toolStrip2 sits inside the designer and holds the section-tagging and parameter
    /// commands; it is visible only when both the constructor and SetData leave it so.
    /// </summary>
    public class ReportDesigner : UserControl
    {
        private FastReport.Design.StandardDesigner.DesignerControl designer;
        private ToolStrip toolStrip1;
        private ToolStripButton tsbSave;
        private ToolStripLabel tsbReport;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem xóaCộtĐangChọnToolStripMenuItem;
        private ToolStripMenuItem thêmÔVàoTrướcToolStripMenuItem;
        private ToolStrip toolStrip2;
        private ToolStripButton tsbHeader;
        private ToolStripButton tsbGroupHeader;
        private ToolStripButton tsbDetail;
        private ToolStripButton tsbGroupFooter;
        private ToolStripButton tsbReportSummary;
        private ToolStripButton tsbSinhParam;
        private ToolStripDropDownButton toolStripDropDownButton2;
        private ToolStripMenuItem tsbn1;
        private ToolStripMenuItem ddMMToolStripMenuItem;
        private ToolStripMenuItem hHmmToolStripMenuItem;
        private ToolStripMenuItem ddMMHHmmToolStripMenuItem;
        private ToolStripMenuItem ddMMyyyHHmmToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsbAuto;
        private ToolStripButton tsbn0;
        private ToolStripButton tsbn2;
        private ToolStripButton tsbddMMyyyy;
        private ToolStripButton tsbGenTotal;
        private ToolStripButton tsbPreview;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Names of the report's totals, rebuilt on each GetTemplate call; ConvertToPhpCode maps a
        /// bare name found here to $total[...].
        /// </summary>
        List<string> lstTotal;
        /// <summary>
        /// Parameter names taken from the SREPORT.PARAMS XML (with '@' removed), the system
        /// variables and the report parameters, rebuilt by GetTemplate before any expression is
        /// converted.
        /// </summary>
        List<string> lstParam;
        /// <summary>
        /// Maps the grid key "row.endColumn" of each text object and table cell on page 0 to its
        /// text. GetAllObjects fills it and the label branch of UploadData reads it; when two
        /// objects share a key, the first one is kept.
        /// </summary>
        Dictionary<string, string> dicExcelSpan;
        /// <summary>
        /// Same grid, keyed "row.startColumn"; together the two dictionaries tell whether a label
        /// touches a neighbour on its left or right edge.
        /// </summary>
        Dictionary<string, string> dicExcelSpan2;
        /// <summary>
        /// Controls and DataSet passed in by SetData; only the preview uses them, to add system
        /// variables and bind data.
        /// </summary>
        private Dictionary<DataRow, INo1Control> lstControls;
        private DataSet ds;
        /// <summary>
        /// Grid step in report units used to snap positions and widths: a value is divided by 20
        /// and rounded, so a width of 95 becomes 5 grid columns, or a snapped width of 100.
        /// </summary>
        private const int CELL_SIZE = 20;
        public ReportDesigner()
        {
            InitializeComponent();
            // Control.ModifierKeys is read only once, here, so the section toolbar appears only if
            // exactly Ctrl and Shift are held while the control is created.
            if (ModifierKeys != (Keys.Control | Keys.Shift))
            {
                toolStrip2.Visible = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout. toolStrip2 is placed inside the designer control. toolStrip1
        /// is added to this control after the Fill-docked designer, so the toolbar takes the top
        /// edge and the designer fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportDesigner));
            designer = new FastReport.Design.StandardDesigner.DesignerControl();
            toolStrip2 = new ToolStrip();
            tsbAuto = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            tsbHeader = new ToolStripButton();
            tsbGroupHeader = new ToolStripButton();
            tsbDetail = new ToolStripButton();
            tsbGroupFooter = new ToolStripButton();
            tsbReportSummary = new ToolStripButton();
            tsbSinhParam = new ToolStripButton();
            toolStrip1 = new ToolStrip();
            tsbSave = new ToolStripButton();
            tsbReport = new ToolStripLabel();
            toolStripDropDownButton1 = new ToolStripDropDownButton();
            xóaCộtĐangChọnToolStripMenuItem = new ToolStripMenuItem();
            thêmÔVàoTrướcToolStripMenuItem = new ToolStripMenuItem();
            toolStripDropDownButton2 = new ToolStripDropDownButton();
            tsbn1 = new ToolStripMenuItem();
            ddMMToolStripMenuItem = new ToolStripMenuItem();
            hHmmToolStripMenuItem = new ToolStripMenuItem();
            ddMMHHmmToolStripMenuItem = new ToolStripMenuItem();
            ddMMyyyHHmmToolStripMenuItem = new ToolStripMenuItem();
            tsbn0 = new ToolStripButton();
            tsbn2 = new ToolStripButton();
            tsbddMMyyyy = new ToolStripButton();
            tsbGenTotal = new ToolStripButton();
            tsbPreview = new ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)designer).BeginInit();
            designer.SuspendLayout();
            toolStrip2.SuspendLayout();
            toolStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // designer
            // 
            designer.AskSave = false;
            designer.Controls.Add(toolStrip2);
            designer.Dock = DockStyle.Fill;
            designer.LayoutState = resources.GetString("designer.LayoutState");
            designer.Location = new Point(0, 25);
            designer.Name = "designer";
            designer.ShowMainMenu = false;
            designer.Size = new Size(900, 451);
            designer.TabIndex = 0;
            designer.UIStyle = UIStyle.Office2007Black;
            // 
            // toolStrip2
            // 
            toolStrip2.Font = new Font("Segoe UI", 9F);
            toolStrip2.Items.AddRange(new ToolStripItem[] {
                tsbAuto,
                toolStripSeparator1,
                tsbHeader,
                tsbGroupHeader,
                tsbDetail,
                tsbGroupFooter,
                tsbReportSummary,
                tsbSinhParam});
            toolStrip2.Location = new Point(0, 0);
            toolStrip2.Name = "toolStrip2";
            toolStrip2.Size = new Size(900, 25);
            toolStrip2.TabIndex = 12;
            toolStrip2.Text = "toolStrip2";
            // 
            // tsbAuto
            // 
            tsbAuto.Image = (Image)resources.GetObject("tsbAuto.Image");
            tsbAuto.ImageTransparentColor = Color.Magenta;
            tsbAuto.Name = "tsbAuto";
            tsbAuto.Size = new Size(72, 22);
            tsbAuto.Text = "Tự động";
            tsbAuto.Click += new EventHandler(tsbAuto_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(6, 25);
            // 
            // tsbHeader
            // 
            tsbHeader.Image = (Image)resources.GetObject("tsbHeader.Image");
            tsbHeader.ImageTransparentColor = Color.Magenta;
            tsbHeader.Name = "tsbHeader";
            tsbHeader.Size = new Size(65, 22);
            tsbHeader.Text = "Header";
            tsbHeader.Click += new EventHandler(tsbHeader_Click);
            // 
            // tsbGroupHeader
            // 
            tsbGroupHeader.Image = (Image)resources.GetObject("tsbGroupHeader.Image");
            tsbGroupHeader.ImageTransparentColor = Color.Magenta;
            tsbGroupHeader.Name = "tsbGroupHeader";
            tsbGroupHeader.Size = new Size(101, 22);
            tsbGroupHeader.Text = "Group Header";
            tsbGroupHeader.Click += new EventHandler(tsbGroupHeader_Click);
            // 
            // tsbDetail
            // 
            tsbDetail.Image = (Image)resources.GetObject("tsbDetail.Image");
            tsbDetail.ImageTransparentColor = Color.Magenta;
            tsbDetail.Name = "tsbDetail";
            tsbDetail.Size = new Size(57, 22);
            tsbDetail.Text = "Detail";
            tsbDetail.Click += new EventHandler(tsbDetail_Click);
            // 
            // tsbGroupFooter
            // 
            tsbGroupFooter.Image = (Image)resources.GetObject("tsbGroupFooter.Image");
            tsbGroupFooter.ImageTransparentColor = Color.Magenta;
            tsbGroupFooter.Name = "tsbGroupFooter";
            tsbGroupFooter.Size = new Size(97, 22);
            tsbGroupFooter.Text = "Group Footer";
            tsbGroupFooter.Click += new EventHandler(tsbGroupFooter_Click);
            // 
            // tsbReportSummary
            // 
            tsbReportSummary.Image = (Image)resources.GetObject("tsbReportSummary.Image");
            tsbReportSummary.ImageTransparentColor = Color.Magenta;
            tsbReportSummary.Name = "tsbReportSummary";
            tsbReportSummary.Size = new Size(116, 22);
            tsbReportSummary.Text = "Report Summary";
            tsbReportSummary.Click += new EventHandler(tsbReportSummary_Click);
            // 
            // tsbSinhParam
            // 
            tsbSinhParam.Image = (Image)resources.GetObject("tsbSinhParam.Image");
            tsbSinhParam.ImageTransparentColor = Color.Magenta;
            tsbSinhParam.Name = "tsbSinhParam";
            tsbSinhParam.Size = new Size(87, 22);
            tsbSinhParam.Text = "Sinh Param";
            tsbSinhParam.Click += new EventHandler(tsbSinhParam_Click);
            // 
            // toolStrip1
            // 
            toolStrip1.Font = new Font("Segoe UI", 9F);
            toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip1.Items.AddRange(new ToolStripItem[] {
                tsbSave,
                tsbReport,
                toolStripDropDownButton1,
                toolStripDropDownButton2,
                tsbn0,
                tsbn2,
                tsbddMMyyyy,
                tsbGenTotal,
                tsbPreview});
            toolStrip1.Location = new Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new Size(900, 25);
            toolStrip1.TabIndex = 1;
            toolStrip1.Text = "toolStrip1";
            // 
            // tsbSave
            // 
            tsbSave.Alignment = ToolStripItemAlignment.Right;
            tsbSave.Image = (Image)resources.GetObject("tsbSave.Image");
            tsbSave.ImageTransparentColor = Color.Magenta;
            tsbSave.Name = "tsbSave";
            tsbSave.Size = new Size(167, 22);
            tsbSave.Text = "Cập nhật vào cơ sở dữ liệu";
            tsbSave.Click += new EventHandler(tsbSave_Click);
            // 
            // tsbReport
            // 
            tsbReport.Name = "tsbReport";
            tsbReport.Size = new Size(49, 22);
            tsbReport.Text = "Báo cáo";
            // 
            // toolStripDropDownButton1
            // 
            toolStripDropDownButton1.DropDownItems.AddRange(new ToolStripItem[] {
                xóaCộtĐangChọnToolStripMenuItem,
                thêmÔVàoTrướcToolStripMenuItem});
            toolStripDropDownButton1.Image = (Image)resources.GetObject("toolStripDropDownButton1.Image");
            toolStripDropDownButton1.ImageTransparentColor = Color.Magenta;
            toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            toolStripDropDownButton1.Size = new Size(89, 22);
            toolStripDropDownButton1.Text = "Bảng biểu";
            // 
            // xóaCộtĐangChọnToolStripMenuItem
            // 
            xóaCộtĐangChọnToolStripMenuItem.Name = "xóaCộtĐangChọnToolStripMenuItem";
            xóaCộtĐangChọnToolStripMenuItem.Size = new Size(168, 22);
            xóaCộtĐangChọnToolStripMenuItem.Text = "Xóa ô đang chọn";
            xóaCộtĐangChọnToolStripMenuItem.Click += new EventHandler(xóaCộtĐangChọnToolStripMenuItem_Click);
            // 
            // thêmÔVàoTrướcToolStripMenuItem
            // 
            thêmÔVàoTrướcToolStripMenuItem.Name = "thêmÔVàoTrướcToolStripMenuItem";
            thêmÔVàoTrướcToolStripMenuItem.Size = new Size(168, 22);
            thêmÔVàoTrướcToolStripMenuItem.Text = "Thêm ô vào trước";
            thêmÔVàoTrướcToolStripMenuItem.Click += new EventHandler(thêmÔVàoTrướcToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton2
            // 
            toolStripDropDownButton2.DropDownItems.AddRange(new ToolStripItem[] {
                tsbn1,
                ddMMToolStripMenuItem,
                hHmmToolStripMenuItem,
                ddMMHHmmToolStripMenuItem,
                ddMMyyyHHmmToolStripMenuItem});
            toolStripDropDownButton2.Image = (Image)resources.GetObject("toolStripDropDownButton2.Image");
            toolStripDropDownButton2.ImageTransparentColor = Color.Magenta;
            toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            toolStripDropDownButton2.Size = new Size(74, 22);
            toolStripDropDownButton2.Text = "Format";
            // 
            // tsbn1
            // 
            tsbn1.Name = "tsbn1";
            tsbn1.Size = new Size(184, 22);
            tsbn1.Text = "n1";
            tsbn1.Click += new EventHandler(tsbn1_Click);
            // 
            // ddMMToolStripMenuItem
            // 
            ddMMToolStripMenuItem.Name = "ddMMToolStripMenuItem";
            ddMMToolStripMenuItem.Size = new Size(184, 22);
            ddMMToolStripMenuItem.Text = "dd/MM";
            ddMMToolStripMenuItem.Click += new EventHandler(ddMMToolStripMenuItem_Click);
            // 
            // hHmmToolStripMenuItem
            // 
            hHmmToolStripMenuItem.Name = "hHmmToolStripMenuItem";
            hHmmToolStripMenuItem.Size = new Size(184, 22);
            hHmmToolStripMenuItem.Text = "HH:mm";
            hHmmToolStripMenuItem.Click += new EventHandler(hHmmToolStripMenuItem_Click);
            // 
            // ddMMHHmmToolStripMenuItem
            // 
            ddMMHHmmToolStripMenuItem.Name = "ddMMHHmmToolStripMenuItem";
            ddMMHHmmToolStripMenuItem.Size = new Size(184, 22);
            ddMMHHmmToolStripMenuItem.Text = "dd/MM HH:mm";
            ddMMHHmmToolStripMenuItem.Click += new EventHandler(ddMMHHmmToolStripMenuItem_Click);
            // 
            // ddMMyyyHHmmToolStripMenuItem
            // 
            ddMMyyyHHmmToolStripMenuItem.Name = "ddMMyyyHHmmToolStripMenuItem";
            ddMMyyyHHmmToolStripMenuItem.Size = new Size(184, 22);
            ddMMyyyHHmmToolStripMenuItem.Text = "dd/MM/yyy HH:mm";
            ddMMyyyHHmmToolStripMenuItem.Click += new EventHandler(ddMMyyyHHmmToolStripMenuItem_Click);
            // 
            // tsbn0
            // 
            tsbn0.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tsbn0.Image = (Image)resources.GetObject("tsbn0.Image");
            tsbn0.ImageTransparentColor = Color.Magenta;
            tsbn0.Name = "tsbn0";
            tsbn0.Size = new Size(24, 22);
            tsbn0.Text = "n0";
            tsbn0.Click += new EventHandler(tsbn0_Click);
            // 
            // tsbn2
            // 
            tsbn2.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tsbn2.Image = (Image)resources.GetObject("tsbn2.Image");
            tsbn2.ImageTransparentColor = Color.Magenta;
            tsbn2.Name = "tsbn2";
            tsbn2.Size = new Size(24, 22);
            tsbn2.Text = "n2";
            tsbn2.Click += new EventHandler(tsbn2_Click);
            // 
            // tsbddMMyyyy
            // 
            tsbddMMyyyy.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tsbddMMyyyy.Image = (Image)resources.GetObject("tsbddMMyyyy.Image");
            tsbddMMyyyy.ImageTransparentColor = Color.Magenta;
            tsbddMMyyyy.Name = "tsbddMMyyyy";
            tsbddMMyyyy.Size = new Size(81, 22);
            tsbddMMyyyy.Text = "dd/MM/yyyy";
            tsbddMMyyyy.Click += new EventHandler(tsbddMMyyyy_Click);
            // 
            // tsbGenTotal
            // 
            tsbGenTotal.Image = (Image)resources.GetObject("tsbGenTotal.Image");
            tsbGenTotal.ImageTransparentColor = Color.Magenta;
            tsbGenTotal.Name = "tsbGenTotal";
            tsbGenTotal.Size = new Size(77, 22);
            tsbGenTotal.Text = "Sinh total";
            tsbGenTotal.Click += new EventHandler(tsbGenTotal_Click);
            // 
            // tsbPreview
            // 
            tsbPreview.Image = (Image)resources.GetObject("tsbPreview.Image");
            tsbPreview.ImageTransparentColor = Color.Magenta;
            tsbPreview.Name = "tsbPreview";
            tsbPreview.Size = new Size(68, 22);
            tsbPreview.Text = "Preview";
            tsbPreview.Click += new EventHandler(tsbPreview_Click);
            // 
            // ReportDesigner
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(designer);
            Controls.Add(toolStrip1);
            Name = "ReportDesigner";
            Size = new Size(900, 476);
            ((System.ComponentModel.ISupportInitialize)designer).EndInit();
            designer.ResumeLayout(false);
            designer.PerformLayout();
            toolStrip2.ResumeLayout(false);
            toolStrip2.PerformLayout();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// ID of the SREPORT row that the save handler updates and that GetTemplate reads parameter
        /// definitions from.
        /// </summary>
        private string SReportID;
        /// <summary>
        /// When set, saving also writes the JSON layout, and the section toolbar may stay visible.
        /// </summary>
        bool webVersion;
        /// <summary>
        /// Must be called after the control is on a form, because FindForm() is dereferenced. A
        /// non-web report never shows the section toolbar, whatever keys were held at construction.
        /// </summary>
        public void SetData(Report rpt, string SReportID, string ReportName, bool webVersion,
            Dictionary<DataRow, INo1Control> lstControls, DataSet ds)
        {
            this.webVersion = webVersion;
            this.lstControls = lstControls;
            this.ds = ds;
            if (!webVersion) toolStrip2.Visible = false;
            // The form caption is captured before designer.Report is assigned and written back
            // afterwards, so the form keeps its caption whatever the assignment does to it.
            string caption = FindForm().Text;
            designer.Report = rpt;
            FindForm().Text = caption;
            this.SReportID = SReportID;
            tsbReport.Text = ReportName;
            // Replaces the Office2007Black style set in InitializeComponent.
            designer.UIStyle = UIStyle.Office2007Blue;
        }

        private void tsbSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The whole report, as FastReport saves it, is buffered in memory and stored as
                // bytes in TEMPLATE for the row whose ID is SReportID.
                MemoryStream ms = new MemoryStream();
                designer.Report.Save(ms);
                FbCommand cmd = No1Lib.Sys.Config.Db.GetCommand("UPDATE SREPORT SET TEMPLATE = @data WHERE ID = @id");
                cmd.Parameters.Add("@data", FbDbType.Array).Value = ms.ToArray();
                cmd.Parameters.Add("@id", FbDbType.VarChar).Value = SReportID;
                No1Lib.Sys.Config.Db.ExecSql(cmd);
                // Web reports also store the JSON layout built by GetTemplate with pretty set to
                // false, so implode adds no line breaks to the stored text.
                if (webVersion)
                {
                    cmd = No1Lib.Sys.Config.Db.GetCommand("UPDATE SREPORT SET WEBTEMPLATE = @data WHERE ID = @id");
                    FbParameter prm = cmd.Parameters.Add("@data", FbDbType.Text);
                    prm.Value = GetTemplate(false, SReportID);
                    cmd.Parameters.Add("@id", FbDbType.VarChar).Value = SReportID;
                    No1Lib.Sys.Config.Db.ExecSql(cmd);
                }

                Msg.ShowInfo("Dữ liệu đã được ghi thành công");
            }
            catch
            {
                // Any exception from saving, serializing or either update ends here with one
                // generic message, and no detail is shown.
                Msg.ShowError("Không thể ghi dữ liệu");
            }
        }

        /// <summary>
        /// Shared by every instance: GetTemplate sets it and implode and GetJSON read it, so each
        /// JSON build follows whatever the last GetTemplate call chose.
        /// </summary>
        public static bool pretty = false;

        /// <summary>
        /// Builds the JSON layout of the first page. Order matters here. lstTotal and lstParam must
        /// be filled, and GetAllObjects must run, before the UploadData calls, because
        /// ConvertToPhpCode reads the name lists and the label branch reads the span dictionaries.
        /// </summary>
        private string GetTemplate(bool pretty, string SReportID)
        {
            ReportDesigner.pretty = pretty;
            ReportInfo info = new ReportInfo();
            Report rpt = designer.Report;
            lstTotal = new List<string>();
            lstParam = new List<string>();
            ReportPage rptPage = (ReportPage)rpt.Pages[0];
            // Indexes every object on page 0 by name and, as a side effect, rebuilds dicExcelSpan
            // and dicExcelSpan2.
            Hashtable lstAll = GetAllObjects();
            info.Portrait = !rptPage.Landscape;
            info.PaperSize = "A4";
            // Tables tagged with these names become the column sections; a text or picture
            // carrying one of these names is left out of the header and footer item lists.
            List<string> sectionTableNames = new List<string>();
            sectionTableNames.Add("colHeader");
            sectionTableNames.Add("groupHeader");
            sectionTableNames.Add("detail");
            sectionTableNames.Add("groupFooter");
            sectionTableNames.Add("reportSum");
            // Each total becomes a TotalInfo. GroupIndex is 1 only when the total prints on a
            // group footer and 0 otherwise, and TotalType is the numeric value of FastReport's
            // enum.
            foreach (Total total in rpt.Dictionary.Totals)
            {
                TotalInfo tot = new TotalInfo();
                tot.Field = ConvertToPhpCode(total.Expression);
                tot.GroupIndex = total.PrintOn is GroupFooterBand ? 1 : 0;
                tot.TotalType = (int)total.TotalType;
                tot.Name = total.Name;
                lstTotal.Add(total.Name);
                
                info.Totals.Add(tot);
            }
            DataTable dt = new DataTable("Table");
            dt.Columns.Add("NAME",typeof(string));
            dt.Columns.Add("NOTE",typeof(string));
            dt.Columns.Add("CONTROL",typeof(string));
            dt.Columns.Add("TABLE",typeof(string));
            dt.Columns.Add("MUSTINPUT",typeof(bool));
            try
            {
                // Parameter definitions are an XML DataTable kept in SREPORT.PARAMS, and the ID is
                // quoted by doubling apostrophes. A missing row, null bytes or bad XML leaves dt
                // empty, and the empty catch lets the build go on with only system variables and
                // report parameters.
                object data = No1Lib.Sys.Config.Db.GetFirstField("SELECT PARAMS FROM SREPORT WHERE ID = '" + SReportID.Replace("'", "''") + "'");
                string xml = ConvertTo.StringEx((byte[])data);
                System.IO.StringReader reader = new System.IO.StringReader(xml);
                dt.ReadXml(reader);
            }
            catch { }

            foreach (DataRow r in dt.Rows)
            {
                // Every '@' is removed from the stored name so that it matches the bare name
                // inside an expression.
                lstParam.Add(r["NAME"].ToString().Replace("@", ""));
            }
            
            foreach (SystemVariable v in rpt.Dictionary.SystemVariables)
            {
                lstParam.Add(v.Name);
            }
            foreach (Parameter p in rpt.Dictionary.Parameters)
            {
                lstParam.Add(p.Name);
            }
            // Sections are found only by these names. A missing or non-table object gives null,
            // and the matching UploadData call then leaves that section with zero counts and no
            // cells.
            TableBase colHeader = lstAll["colHeader"] as TableBase;
            TableBase groupHeader = lstAll["groupHeader"] as TableBase;
            TableBase detail = lstAll["detail"] as TableBase;
            TableBase groupFooter = lstAll["groupFooter"] as TableBase;
            TableBase reportSum = lstAll["reportSum"] as TableBase;

            info.marginTop = rptPage.TopMargin;
            info.marginLeft = rptPage.LeftMargin;
            info.marginRight = rptPage.RightMargin;
            info.marginBottom = rptPage.BottomMargin;


            // Without a column header the width comes from the print sheet width: 210 gives
            // (int)(718.2 * 210 / 210) = 718, and 297 gives 1015.
            if (colHeader == null)
                info.PageWidth = (int)(718.2 * rpt.PrintSettings.PrintOnSheetWidth / 210);
            else
                info.PageWidth = (int)colHeader.Width;
            // Only a group header that is the page's first band sets GroupField. A condition
            // "[Orders.CustomerID]" loses its brackets and then everything up to the first dot,
            // giving "CustomerID".
            if (rptPage.Bands.Count > 0 && rptPage.Bands[0] is GroupHeaderBand)
            {
                string group = (rptPage.Bands[0] as GroupHeaderBand).Condition;
                if (group.StartsWith("[") && group.EndsWith("]"))
                {
                    group = group.Substring(1, group.Length - 2);
                }
                if (group.Contains("."))
                {
                    group = group.Substring(group.IndexOf(".") + 1);
                }
                info.GroupField = group;
            }

            // The title band's height is reduced by the colHeader table when that table sits
            // inside it, and the summary band's height likewise by the reportSum table, so header
            // and footer heights leave out sections that are serialized separately.
            UploadData(info.Header, rptPage.ReportTitle, colHeader, sectionTableNames);
            UploadData(info.ColumnHeader, colHeader);
            UploadData(info.GroupHeader, groupHeader);
            UploadData(info.Detail, detail);
            UploadData(info.GroupFooter, groupFooter);
            UploadData(info.ReportSummary, reportSum);
            UploadData(info.Footer, rptPage.ReportSummary, reportSum, sectionTableNames);

            return info.ToJSON();
        }

        /// <summary>
        /// Copies one band's direct child objects into a HeaderInfo, and a null band leaves info
        /// untouched. Tables get only position, size and counts, while pictures and texts become
        /// PictureInfo and LabelInfo. Objects nested inside tables are not visited, because only
        /// band.Objects is walked.
        /// </summary>
        private void UploadData(HeaderInfo info, BandBase band, ComponentBase deductHeightControl, List<string> sectionTableNames)
        {
            if (band == null)
                return;
            // Heights are truncated to int. The deducted control's height counts only when that
            // control is among the band's objects, at any depth, since AllObjects includes nested
            // ones.
            info.Height = (int)band.Height;
            if (deductHeightControl != null && band.AllObjects.Contains(deductHeightControl))
            {
                info.Height -= (int)deductHeightControl.Height;
            }

            // Branch order matters: tables are checked first, and only then are texts and pictures
            // named like a section skipped.
            foreach (ReportComponentBase comp in band.Objects)
            {
                if (comp is TableObject)
                {
                    TableInfo table = new TableInfo();
                    TableObject fTable = comp as TableObject;
                    table.Width = (int)fTable.Width;
                    table.Height = (int)fTable.Height;
                    table.Top = (int)fTable.Top;
                    table.Left = (int)fTable.Left;
                    table.RowCount = fTable.RowCount;
                    table.ColCount = fTable.ColumnCount;
                    int rowIndex = 0;
                    foreach (TableRow row in fTable.Rows)
                    {
                        RowInfo rw = new RowInfo(rowIndex++);

                    }
                    info.Tables.Add(table);
                }
                else if (comp is PictureObject && !sectionTableNames.Contains(comp.Name))
                {
                    PictureInfo pic = new PictureInfo();
                    PictureObject fPic = comp as PictureObject;
                    pic.Width = (int)fPic.Width;
                    pic.Top = (int)fPic.Top;
                    pic.Left = (int)fPic.Left;
                    pic.Height = (int)fPic.Height;
                    pic.Border = fPic.Border;
                    // The picture's source string is taken from its Bookmark property.
                    pic.Src = fPic.Bookmark;
                    info.Pictures.Add(pic);
                }
                else if (comp is TextObject && !sectionTableNames.Contains(comp.Name))
                {
                    LabelInfo lbl = new LabelInfo();
                    TextObject fTx = comp as TextObject;
                    // Colors are written as HTML color strings by ColorTranslator.ToHtml.
                    lbl.FontColor = System.Drawing.ColorTranslator.ToHtml(fTx.TextColor);
                    lbl.BackColor = System.Drawing.ColorTranslator.ToHtml(fTx.FillColor);
                    lbl.FontFace = fTx.Font.Name;
                    lbl.FontBold = fTx.Font.Bold;
                    lbl.FontItalic = fTx.Font.Italic;
                    lbl.FontSize = (decimal)fTx.Font.Size;
                    lbl.Height = (int)fTx.Height;
                    lbl.Left = (int)fTx.Left;
                    // Center and Left map directly; every other alignment, Justify included, is
                    // written as "right".
                    lbl.TextAlign = fTx.HorzAlign == HorzAlign.Center ? "center" : (fTx.HorzAlign == HorzAlign.Left ? "left" : "right");
                    lbl.Top = (int)fTx.Top;
                    lbl.Width = (int)fTx.Width;
                    string text = "";
                    // GetVars returns the text with {{VARn}} placeholders and, for each
                    // placeholder, the converted code with its format applied.
                    Dictionary<string, string> dic = GetVars(fTx, out text);
                    lbl.Text = text;
                    lbl.Formats = dic;
                    // Grid indices as GetAllObjects computes them: the label spans the whole row
                    // unless a text ends where it starts or starts where it ends.
                    int x = (int)Math.Round(fTx.AbsLeft / CELL_SIZE, 0);
                    int y = (int)Math.Round(fTx.AbsTop / CELL_SIZE, 0);
                    int w = (int)Math.Round(fTx.Width / CELL_SIZE, 0);
                    // With AbsLeft 100 and Width 200, x is 5 and w is 10, so key1 is "y.5" and
                    // key2 is "y.15". Math.Round rounds halves to even, so 110 / 20 = 5.5 gives 6
                    // and 130 / 20 = 6.5 gives 6 too.
                    string key1 = (y.ToString() + "." + x.ToString());
                    string key2 = (y.ToString() + "." + (x + w).ToString());
                    if (!dicExcelSpan.ContainsKey(key1) && !dicExcelSpan2.ContainsKey(key2))
                        lbl.ExcelFullSpan = true;
                    info.Items.Add(lbl);
                }
            }
        }

        /// <summary>
        /// Joins the items with commas, adding a line break after each comma when pretty is set:
        /// ["a","b"] gives "a,b", or "a," plus a newline plus "b". An empty list gives "".
        /// </summary>
        public static string implode(List<string> lst)
        {
            string str = "";
            for (int i = 0; i < lst.Count; i++)
            {
                str += lst[i] + (i < lst.Count - 1 ? "," : "");
                if (pretty && i < lst.Count - 1) str += Environment.NewLine;
            }
            return str;
        }

        /// <summary>
        /// Hand-built JSON object with keys in insertion order. Strings are quoted and CRLF becomes
        /// "&lt;br&gt;", but nothing else in a string value is escaped, so callers escape quotes
        /// themselves; formulas in a string dictionary are escaped here. Other
        /// values use ToString(), so numbers follow the current culture; null leaves nothing after
        /// the colon.
        /// </summary>
        public static string GetJSON(Dictionary<string, object> dic)
        {
            List<string> ret = new List<string>();
            foreach (string key in dic.Keys)
            {
                object value = dic[key];
                // Keys are written without escaping, so keys passed in must not contain quotes.
                string line = "\"" + key + "\":";
                if (value is string)
                {
                    line += "\"" + value.ToString().Replace("\r\n", "<br>") + "\"";
                }
                else if (value is Dictionary<string, string>)
                {
                    // A string dictionary becomes an array of name/formula objects. {"VAR0":
                    // "$row['F']"} gives [{"name":"VAR0","formula":"$row['F']"}]. Backslashes and
                    // quotes in a formula are escaped.
                    line += "[" + (pretty ? Environment.NewLine : "");
                    Dictionary<string, string> actual = value as Dictionary<string, string>;
                    List<string> lstStr = new List<string>();
                    foreach (string key2 in actual.Keys)
                    {
                        string value2 = actual[key2];
                        lstStr.Add("{\"name\":\"" + key2 + "\",\"formula\":\"" + value2.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r\n", "<br>") + "\"}");
                    }
                    line += implode(lstStr) + (pretty ? Environment.NewLine : "") + "]";
                }
                else if (value is HeaderInfo)
                {
                    // Nested objects are embedded as raw JSON text from their own ToJSON, without
                    // quotes.
                    line += ((HeaderInfo)value).ToJSON();
                }
                else if (value is List<TotalInfo>)
                {
                    line += "[" + (pretty ? Environment.NewLine : "");
                    List<TotalInfo> actual = value as List<TotalInfo>;
                    List<string> lstStr = new List<string>();
                    foreach (TotalInfo info in actual)
                    {
                        lstStr.Add(info.ToJSON());
                    }
                    line += implode(lstStr) + (pretty ? Environment.NewLine : "") + "]";
                }
                else if (value is ColumnHeaderInfo)
                {
                    line += ((ColumnHeaderInfo)value).ToJSON();
                }
                else if (value is List<CellInfo>)
                {
                    line += "[" + (pretty ? Environment.NewLine : "");
                    List<CellInfo> actual = value as List<CellInfo>;
                    List<string> lstStr = new List<string>();
                    foreach (CellInfo info in actual)
                    {
                        lstStr.Add(info.ToJSON());
                    }
                    line += implode(lstStr) + (pretty ? Environment.NewLine : "")+ "]";
                }
                else if (value is bool)
                {
                    // Booleans become bare true or false; a bool never reaches the string branch,
                    // so it is never quoted.
                    line += (bool)value ? "true" : "false";
                }
                else if (value is List<LabelInfo>)
                {
                    line += "[" + (pretty ? Environment.NewLine : "");
                    List<LabelInfo> actual = value as List<LabelInfo>;
                    List<string> lstStr = new List<string>();
                    foreach (LabelInfo info in actual)
                    {
                        lstStr.Add(info.ToJSON());
                    }
                    line += implode(lstStr) + (pretty ? Environment.NewLine : "")+ "]";
                }
                else if (value is List<TableInfo>)
                {
                    line += "[" + (pretty ? Environment.NewLine : "");
                    List<TableInfo> actual = value as List<TableInfo>;
                    List<string> lstStr = new List<string>();
                    foreach (TableInfo info in actual)
                    {
                        lstStr.Add(info.ToJSON());
                    }
                    line += implode(lstStr) + (pretty ? Environment.NewLine : "")+ "]";
                }
                else if (value is List<PictureInfo>)
                {
                    line += "[" + (pretty ? Environment.NewLine : "");
                    List<PictureInfo> actual = value as List<PictureInfo>;
                    List<string> lstStr = new List<string>();
                    foreach (PictureInfo info in actual)
                    {
                        lstStr.Add(info.ToJSON());
                    }
                    line += implode(lstStr) + (pretty ? Environment.NewLine : "")+ "]";
                }
                else
                    line += value == null ? "" : value.ToString();
                ret.Add(line);
            }
            // With pretty off, a two-key object reads {"A":1,"B":"x"}; with it on, line breaks
            // follow "{" and each comma and come before "}".
            return "{" + (pretty ? Environment.NewLine : "")+ implode(ret) + (pretty ? Environment.NewLine :  "")+ "}";
        }

        /// <summary>
        /// Position, size and row/column counts of a table placed in a header or footer band.
        /// ToJSON writes any Row entries first and then the geometry keys.
        /// </summary>
        private class TableInfo
        {
            public int Top;
            public int Left;
            public int Width;
            public int Height;
            public int RowCount;
            public int ColCount;
            public List<RowInfo> Rows;
            public Borders Borders;
            public TableInfo()
            {
                Rows = new List<RowInfo>();
            }

            public string ToJSON()
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                for (int i = 0; i < Rows.Count; i++)
                {
                    dic.Add("Row" + i.ToString(), Rows[i].ToJSON());
                }
                dic.Add("Top", Top);
                dic.Add("Left", Left);
                dic.Add("Width", Width);
                dic.Add("Height", Height);
                dic.Add("RowCount", RowCount);
                dic.Add("ColCount", ColCount);
                return GetJSON(dic);
            }
        }

        /// <summary>
        /// One table row, written as Cell0, Cell1, ... entries in list order.
        /// </summary>
        private class RowInfo
        {
            public List<CellInfo> Cells;
            private int Index;
            public RowInfo(int Index)
            {
                this.Index = Index;
                Cells = new List<CellInfo>();
            }
            public string ToJSON()
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                for (int i = 0; i < Cells.Count; i++)
                {
                    dic.Add("Cell" + i.ToString(), Cells[i].ToJSON());
                }
                return GetJSON(dic);
            }
        }

        private class PictureInfo
        {
            public int Top;
            public int Left;
            public int Width;
            public int Height;
            public string Src;
            public FastReport.Border Border;
            public PictureInfo()
            {
                Src = "";
            }

            /// <summary>
            /// Writes position, size and Src, with tabs in Src turned into four spaces and quotes
            /// escaped before GetJSON quotes the value.
            /// </summary>
            internal string ToJSON()
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("Top", Top);
                dic.Add("Left", Left);
                dic.Add("Width", Width);
                dic.Add("Height", Height);
                dic.Add("Src", Src.Replace("\t", "    ").Replace("\"", "\\\""));
                return GetJSON(dic);
            }
        }

        /// <summary>
        /// Groups an overall border and four side borders, each starting from BorderInfo's
        /// defaults. ToJSON writes them under their own keys in the order Border, BorderTop,
        /// BorderLeft, BorderRight, BorderBottom.
        /// </summary>
        internal class Borders
        {
            public BorderInfo Border;
            public BorderInfo BorderLeft;
            public BorderInfo BorderTop;
            public BorderInfo BorderRight;
            public BorderInfo BorderBottom;

            public Borders()
            {
                Border = new BorderInfo();
                BorderLeft = new BorderInfo();
                BorderTop = new BorderInfo();
                BorderRight = new BorderInfo();
                BorderBottom = new BorderInfo();
            }

            internal string ToJSON()
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("Border", Border.ToJSON());
                dic.Add("BorderTop", BorderTop.ToJSON());
                dic.Add("BorderLeft", BorderLeft.ToJSON());
                dic.Add("BorderRight", BorderRight.ToJSON());
                dic.Add("BorderBottom", BorderBottom.ToJSON());
                return GetJSON(dic);
            }
        }

        internal class BorderInfo
        {
            public int Width;
            public string Style;
            public string Color;
            /// <summary>
            /// The defaults describe no border: width 0, style "none", color "white".
            /// </summary>
            public BorderInfo()
            {
                Width = 0;
                Style = "none";
                Color = "white";
            }

            internal string ToJSON()
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("Width", Width);
                dic.Add("Style", Style);
                dic.Add("Color", Color);
                return GetJSON(dic);
            }
        }

        private class LabelInfo
        {
            public int Top;
            public int Left;
            public int Width;
            public int Height;
            public string Text;
            public decimal FontSize;
            public bool FontBold;
            public bool FontItalic;
            public string FontColor;
            public Dictionary<string, string> Formats;
            public string TextAlign;
            public string BackColor;
            public string FontFace;
            public bool ExcelFullSpan = false;
            public LabelInfo()
            {
                Formats = new Dictionary<string, string>();
                Text = "";
            }

            /// <summary>
            /// Quotes are escaped and tabs become four spaces here; CRLF is left for GetJSON to
            /// turn into &lt;br&gt;.
            /// </summary>
            internal string ToJSON()
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("Top", Top);
                dic.Add("Left", Left);
                dic.Add("Width", Width);
                dic.Add("Height", Height);
                dic.Add("Text", Text.Replace("\t", "    ").Replace("\"", "\\\""));
                dic.Add("FontSize", FontSize);
                dic.Add("FontBold", FontBold);
                dic.Add("FontItalic", FontItalic);
                dic.Add("FontColor", FontColor);
                dic.Add("Formats", Formats);
                dic.Add("TextAlign", TextAlign);
                dic.Add("BackColor", BackColor);
                dic.Add("FontFace", FontFace);
                dic.Add("ExcelFullSpan", ExcelFullSpan);
                return GetJSON(dic);
            }
        }

        /// <summary>
        /// One visible cell of a section table. Formats maps each VARn placeholder in Text to
        /// converted code and is written as the name/formula array.
        /// </summary>
        private class CellInfo
        {
            public int Width;
            public string Text;
            public int ColSpan;
            public int RowSpan;
            public int RowIndex;
            public string TextAlign;
            public decimal FontSize;
            public bool FontBold;
            public bool FontItalic;
            public string FontColor;
            public string BackColor;
            public string FontFace;
            public Dictionary<string, string> Formats;
            public bool ExcelFullSpan = false;
            public CellInfo()
            {
                Formats = new Dictionary<string, string>();
                Text = "";
            }
            public string ToJSON()
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("Width", Width);
                // CRLF becomes <br> here, before quotes are escaped and before GetJSON applies its
                // own string handling.
                dic.Add("Text", Text.Replace("\r\n", "<br>").Replace("\t", "    ").Replace("\"", "\\\""));
                dic.Add("ColSpan", ColSpan);
                dic.Add("RowSpan", RowSpan);
                dic.Add("RowIndex", RowIndex);
                dic.Add("FontSize", FontSize);
                dic.Add("FontBold", FontBold);
                dic.Add("FontItalic", FontItalic);
                dic.Add("FontColor", FontColor);
                dic.Add("Formats", Formats);
                dic.Add("TextAlign", TextAlign);
                dic.Add("BackColor", BackColor);
                dic.Add("FontFace", FontFace);
                dic.Add("ExcelFullSpan", ExcelFullSpan);
                return GetJSON(dic);
            }
        }

        /// <summary>
        /// A section table flattened into a cell list in row-major order, with each cell's RowIndex
        /// recording its row. Used for the column header, group header, detail, group footer and
        /// summary sections.
        /// </summary>
        private class ColumnHeaderInfo
        {
            public List<CellInfo> Columns;
            public int RowCount;
            public int ColumnCount;
            public int Height;

            public ColumnHeaderInfo()
            {
                Columns = new List<CellInfo>();
            }

            /// <summary>
            /// Declared as object, but it returns the JSON string built by GetJSON.
            /// </summary>
            internal object ToJSON()
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("Columns", Columns);
                dic.Add("RowCount", RowCount);
                dic.Add("ColumnCount", ColumnCount);
                dic.Add("Height", Height);
                return GetJSON(dic);
            }
        }

        /// <summary>
        /// Free-standing content of the title or summary band: labels, pictures and tables, plus
        /// the band height after any deduction.
        /// </summary>
        private class HeaderInfo
        {
            public int Height;
            public List<LabelInfo> Items;
            public List<PictureInfo> Pictures;
            public List<TableInfo> Tables;
            public HeaderInfo()
            {
                Items = new List<LabelInfo>();
                Pictures = new List<PictureInfo>();
                Tables = new List<TableInfo>();
            }

            internal string ToJSON()
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("Height", Height);
                dic.Add("Items", Items);
                dic.Add("Pictures", Pictures);
                dic.Add("Tables", Tables);
                return GetJSON(dic);
            }
        }

        private class TotalInfo
        {
            /// <summary>
            /// Holds the total's expression already converted by ConvertToPhpCode.
            /// </summary>
            public string Field;
            public int TotalType;
            public int GroupIndex;
            public string Name;

            public string ToJSON()
            {
                Dictionary<string, object> dic = new Dictionary<string,object>();
                dic.Add("Field", Field);
                dic.Add("TotalType", TotalType);
                dic.Add("GroupIndex", GroupIndex);
                dic.Add("Name", Name);
                return GetJSON(dic);
            }
        }

        /// <summary>
        /// Root of the JSON layout. ToJSON fixes the key order, writes Portrait as the string
        /// "Portrait" or "Landscape", and writes the margins through ToString.
        /// </summary>
        private class ReportInfo
        {
            public HeaderInfo Header;
            public string PaperSize = "A4";
            public bool Portrait = true;
            public string GroupField;
            public ColumnHeaderInfo ColumnHeader;
            public ColumnHeaderInfo GroupHeader;
            public ColumnHeaderInfo Detail;
            public ColumnHeaderInfo GroupFooter;
            public ColumnHeaderInfo ReportSummary;
            public HeaderInfo Footer;
            public List<TotalInfo> Totals;
            public int PageWidth;
            public float marginTop;
            public float marginLeft;
            public float marginRight;
            public float marginBottom;

            public ReportInfo()
            {
                Header = new HeaderInfo();
                Footer = new HeaderInfo();
                ColumnHeader = new ColumnHeaderInfo();
                GroupHeader = new ColumnHeaderInfo();
                Detail = new ColumnHeaderInfo();
                GroupFooter = new ColumnHeaderInfo();
                ReportSummary= new ColumnHeaderInfo();
                Footer = new HeaderInfo();
                Totals = new List<TotalInfo>();
                GroupField = "";
            }
            public string ToJSON()
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("PaperSize", PaperSize);
                dic.Add("Portrait", Portrait ? "Portrait" : "Landscape");
                dic.Add("Header", Header);
                dic.Add("GroupField", GroupField);
                dic.Add("PageWidth", PageWidth);
                dic.Add("MarginTop", marginTop);
                dic.Add("MarginLeft", marginLeft);
                dic.Add("MarginRight", marginRight);
                dic.Add("MarginBottom", marginBottom);
                dic.Add("ColumnHeader", ColumnHeader);
                dic.Add("GroupHeader", GroupHeader);
                dic.Add("Detail", Detail);
                dic.Add("GroupFooter", GroupFooter);
                dic.Add("ReportSummary", ReportSummary);
                dic.Add("Footer", Footer);
                dic.Add("Totals", Totals);
                return GetJSON(dic);
            }
        }

        /// <summary>
        /// Walks every object on page 0, nested ones included. Hashtable.Add throws on a repeated
        /// name, so object names on the page must be unique. An object at AbsLeft 40, AbsTop 60
        /// with Width 100 is on row 3 and spans columns 2 to 7, so it is stored as "3.7" in
        /// dicExcelSpan and "3.2" in dicExcelSpan2.
        /// </summary>
        Hashtable GetAllObjects()
        {
            Hashtable ht = new Hashtable();
            Report rpt = designer.Report;
            ReportPage rptPage = (ReportPage)rpt.Pages[0];
            dicExcelSpan = new Dictionary<string, string>();
            dicExcelSpan2 = new Dictionary<string, string>();
            foreach (ComponentBase comp in rptPage.AllObjects)
            {
                ht.Add(comp.Name, comp);
                if (comp is TextObject || comp is TableCell)
                {
                    // TableCell derives from TextObject in FastReport, so this cast yields the
                    // text for both kinds of object.
                    TextObject text = comp as TextObject;
                    int leftFrom = (int)Math.Round(comp.AbsLeft / CELL_SIZE, 0);
                    int leftTo = (int)Math.Round(comp.AbsLeft / CELL_SIZE, 0) + (int)Math.Round(comp.Width / CELL_SIZE, 0);
                    int rowIndex = (int)Math.Round(comp.AbsTop / CELL_SIZE, 0);
                    string key1 = (rowIndex.ToString() + "." + leftTo.ToString());
                    string key2 = (rowIndex.ToString() + "." + leftFrom.ToString());

                    if (!dicExcelSpan.ContainsKey(key1))
                        dicExcelSpan.Add(key1, text.Text);
                    if (!dicExcelSpan2.ContainsKey(key2))
                        dicExcelSpan2.Add(key2, text.Text);
                }
            }
            return ht;
        }

        /// <summary>
        /// Flattens a section table into cells in row order, skipping positions hidden under a row
        /// span or a column span. A null table leaves the section with zero counts and no cells.
        /// </summary>
        void UploadData(ColumnHeaderInfo info, TableBase table)
        {
            if (table != null)
            {
                info.RowCount = table.RowCount;
                info.ColumnCount = table.ColumnCount;
                info.Height = (int)table.Height;
                for (int i = 0; i < table.RowCount; i++)
                {
                    for (int j = 0; j < table.ColumnCount; j++)
                    {
                        TableCell cell = table.Rows[i][j];
                        #region check big cell
                        // A cell is visible only if walking down column j from row 0, jumping by
                        // each cell's RowSpan, lands on row i. With RowSpan 2 at row 0, y goes 0,
                        // 2, ..., so row 1 in that column counts as covered and is skipped.
                        bool isCovered = true;
                        int y = 0;
                        while (y < table.RowCount)
                        {
                            if (y == i)
                            {
                                isCovered = false;
                                break;
                            }
                            y += table.Rows[y][j].RowSpan;
                        }
                        #endregion
                        if (!isCovered)
                        {
                            CellInfo cellInfo = new CellInfo();
                            cellInfo.ColSpan = cell.ColSpan;
                            cellInfo.RowSpan = cell.RowSpan;
                            cellInfo.FontBold = cell.Font.Bold;
                            cellInfo.FontColor = System.Drawing.ColorTranslator.ToHtml(cell.TextColor);
                            cellInfo.FontItalic = cell.Font.Italic;
                            cellInfo.FontSize = (decimal)cell.Font.Size;
                            cellInfo.BackColor = System.Drawing.ColorTranslator.ToHtml(cell.FillColor);
                            
                            cellInfo.FontFace = cell.Font.Name;
                            cellInfo.RowIndex = i;
                            TableColumn column = table.Columns[j];
                            // Each column width snaps to the 20-unit grid, and spanned columns add
                            // their own snapped widths. Columns of 95 and 50 with ColSpan 2 give
                            // 100 + 40 = 140, because 2.5 rounds to 2.
                            cellInfo.Width = (int)(Math.Round(column.Width / CELL_SIZE, 0) * CELL_SIZE);
                            for (int z = 1; z < cellInfo.ColSpan; z++)
                                cellInfo.Width += (int)(Math.Round(table.Columns[j + z].Width / CELL_SIZE, 0) * CELL_SIZE);
                            int leftFrom = (int)Math.Round(column.AbsLeft / CELL_SIZE, 0);
                            int rowIndex = (int)Math.Round(column.AbsTop / CELL_SIZE, 0);
                            int leftTo = leftFrom + (int)Math.Round(column.Width / CELL_SIZE, 0);

                            string key1 = (rowIndex.ToString() + "." + leftFrom.ToString());
                            string key2 = (rowIndex.ToString() + "." + leftTo.ToString());

                            // A cell that reaches the last column, or sits in a one-column table,
                            // is marked to span the full sheet row. If it also starts in column 0,
                            // its width becomes the whole table width snapped to the grid.
                            if (table.ColumnCount == 1 || (column.Index + cell.ColSpan == table.ColumnCount))
                            {
                                cellInfo.ExcelFullSpan = true;
                                if (column.Index == 0)
                                {
                                    cellInfo.Width = (int)(Math.Round(table.Width / CELL_SIZE, 0) * CELL_SIZE);
                                }
                            }
                            
                            cellInfo.TextAlign = cell.HorzAlign == HorzAlign.Center ? "center" : (cell.HorzAlign == HorzAlign.Left ? "left" : "right");
                            string text;
                            Dictionary<string, string> dic = GetVars(cell, out text);
                            cellInfo.Text = text;
                            cellInfo.Formats = dic;
                            info.Columns.Add(cellInfo);
                        }
                        // Skipping ColSpan - 1 columns jumps over the positions a wide cell
                        // covers. At a covered position, the covered cell's own ColSpan is used.
                        j += cell.ColSpan - 1;
                    }
                }
            }
        }

        /// <summary>
        /// Works like String.Replace but with a chosen comparison. Matches are taken left to right
        /// without overlap, so replacing "aa" with "b" in "aaaa" gives "bb", and with no match the
        /// string comes back unchanged. CurrentCulture comparison is case-sensitive, which keeps
        /// "MM" and "mm" apart in GetVars.
        /// </summary>
        public static string ReplaceString(string str, string oldValue, string newValue, StringComparison comparison)
        {
            StringBuilder sb = new StringBuilder();

            int previousIndex = 0;
            int index = str.IndexOf(oldValue, comparison);
            while (index != -1)
            {
                sb.Append(str.Substring(previousIndex, index - previousIndex));
                sb.Append(newValue);
                index += oldValue.Length;

                previousIndex = index;
                index = str.IndexOf(oldValue, index, comparison);
            }
            sb.Append(str.Substring(previousIndex));

            return sb.ToString();
        }

        private Dictionary<string, string> GetVars(TextObject txt, out string text)
        {
            string str = txt.Text;
            text = "";
            int i = 0;
            List<string> lst = new List<string>();
            // Each top-level bracketed expression is collected and replaced by a {{VARn}}
            // placeholder, with nesting tracked by depth. "Total: [Sum([x])]" gives the text
            // "Total: {{VAR0}}" and the variable "[Sum([x])]". An unclosed '[' consumes the rest
            // of the string without adding it to the text.
            while (i < str.Length)
            {
                if (str[i] == '[')
                {
                    int depth = 0;
                    int start = i++;
                    while (i < str.Length)
                    {
                        if (str[i] == '[') depth++;
                        if (str[i] == ']')
                        {
                            if (depth == 0)
                            {
                                // Placeholders count from 0 in order of appearance, and every '@'
                                // is dropped from the captured expression.
                                string variable = str.Substring(start, i - start + 1).Replace("@","");
                                lst.Add(variable);
                                text += "{{VAR" + (lst.Count - 1).ToString() + "}}";
                                break;
                            }
                            else
                            {
                                depth--;
                            }
                        }
                        i++;
                    }
                }
                else
                {
                    text += str[i];
                }

                i++;
            }

            // The n-th placeholder takes the n-th entry of txt.Formats. Placeholders beyond that
            // count get a general format and stay as bare converted code.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            for (i = 0; i < lst.Count; i++)
            {
                FormatBase format = i < txt.Formats.Count ? txt.Formats[i] : new GeneralFormat();
                string val = "[formula]";
                if (format.Name ==  "Custom")
                {
                    CustomFormat custom = (CustomFormat)format;
                    // A custom format counts as a date when it contains d, HH, mm, M or Y; "n1"
                    // has none of these and falls to the number branch.
                    if (custom.Format.Contains("d") || custom.Format.Contains("HH") || custom.Format.Contains("mm") || custom.Format.Contains("M") || custom.Format.Contains("Y"))
                    {
                        string formatString = custom.Format; // "dd/MM/yyyy HH:mm"
                        // Tokens are rewritten to date letters, longest first so that "yyyy"
                        // becomes one Y. "dd/MM/yyyy HH:mm" becomes "d/MM/Y HH:mm", then "d/MM/Y
                        // HH:i", then "d/m/Y HH:i", and finally "d/m/Y H:i".
                        formatString = ReplaceString(formatString, "yyyy", "Y", StringComparison.CurrentCulture);
                        formatString = ReplaceString(formatString, "yy", "Y", StringComparison.CurrentCulture);
                        formatString = ReplaceString(formatString, "dd", "d", StringComparison.CurrentCulture);
                        formatString = ReplaceString(formatString, "mm", "i", StringComparison.CurrentCulture);
                        formatString = ReplaceString(formatString, "MM", "m", StringComparison.CurrentCulture);
                        formatString = ReplaceString(formatString, "HH", "H", StringComparison.CurrentCulture);
                        formatString = ReplaceString(formatString, "ss", "s", StringComparison.CurrentCulture);
                        val = "DateFormat([formula], '" + formatString + "')";
                    }
                    else if (custom.Format.StartsWith("n"))
                    {
                        // A custom "n2" becomes NumberFormat(code,2); the characters after the
                        // leading n are copied as they are.
                        val = "NumberFormat([formula]," + custom.Format.Substring(1)+ ")";
                    }
                }
                else if (format.Name ==  "Number")
                {
                    NumberFormat number = (NumberFormat)format;
                    // A FastReport number format contributes its DecimalDigits; currency, date and
                    // other named formats leave the bare converted code.
                    val = "NumberFormat([formula]," + number.DecimalDigits.ToString()+ ")";
                }
                // The [formula] marker is replaced with the converted expression: "[Table.Amount]"
                // with custom format "n0" gives NumberFormat($row['Amount'],0).
                dic["VAR" + i.ToString()] = val.Replace("[formula]", ConvertToPhpCode(lst[i]));
            }
            return dic;
        }

        /// <summary>
        /// Turns a label into a key. Spaces are removed, and accents are stripped by decomposing to
        /// FormD and deleting combining marks. đ and Đ do not decompose, so they are mapped to d
        /// and D, and "Từ ngày" gives "Tungay".
        /// </summary>
        internal static string XoaDauCachVaDau(string strIn)
        {
            // thay ky tu dac biet thanh ky tu tuong duong, xoa dau cach
            strIn = strIn.Replace(" ", "");
            Regex regex = new Regex(@"\p{IsCombiningDiacriticalMarks}+");
            string strFormD = strIn.Normalize(System.Text.NormalizationForm.FormD);
            return regex.Replace(strFormD, String.Empty).Replace('đ', 'd').Replace('Đ', 'D');

        }
    


        /// <summary>
        /// Converts a FastReport expression to the code used in the web layout, stripping outer
        /// brackets first. A plain name maps by its shape: "Row#" gives $rowIndex, "Table.Amount"
        /// gives $row['Amount'] from the text after the first dot, a total name gives
        /// $total['name'], and anything else gives $param with spaces and accents removed. An
        /// expression with inner brackets is rebuilt character by character, converting each
        /// top-level bracketed part recursively, so "Sum([Table.A])" gives "Sum($row['A'])".
        /// </summary>
        private string ConvertToPhpCode(string line)
        {
            if (line.StartsWith("[") && line.EndsWith("]"))
                line = line.Substring(1, line.Length - 2);
            if (!line.Contains("["))
            {
                if (line == "Row#")
                    return "$rowIndex";
                else
                {
                    if (line.Contains("."))
                    {
                        return "$row['" + line.Substring(line.IndexOf(".")+1) + "']";
                    }
                    else
                    {
                        // A total wins over a parameter of the same name. The parameter branch and
                        // the fallback give the same result, so unknown names are also read from
                        // $param.
                        if (lstTotal.Contains(line))
                        {
                            return "$total['" + line + "']";
                        }
                        else if(lstParam.Contains(line))
                        {
                            return "$param['" + XoaDauCachVaDau(line) + "']";
                        }
                        else return "$param['" + XoaDauCachVaDau(line) + "']";
                    }
                }
            }
            else
            {
                string ret ="";
                int i = 0;
                // Uses the same depth-tracking scan as GetVars; an unclosed '[' drops the rest of
                // the line.
                while (i < line.Length)
                {
                    if (line[i] == '[')
                    {
                        int depth = 0;
                        int start = i++;
                        while (i < line.Length)
                        {
                            if (line[i] == '[') depth++;
                            if (line[i] == ']')
                            {
                                if (depth == 0)
                                {
                                    string str = line.Substring(start, i - start + 1);
                                    ret += ConvertToPhpCode(str);
                                    break;
                                }
                                else
                                {
                                    depth--;
                                }
                            }
                            i++;
                        }
                    }
                    else
                    {
                        ret += line[i];
                    }

                    i++;
                }
                return ret;
            }
        }

        /// <summary>
        /// Tags the single selected table as the column-header section.
        /// </summary>
        private void tsbHeader_Click(object sender, EventArgs e)
        {
            SetSelectedName("colHeader");
        }

        /// <summary>
        /// For each selected table cell, the texts to its right in the same row move one place
        /// left, and then the table loses its last column. Texts A B C D with B selected become A C
        /// D D, then A C D. Only text moves, so formatting and column widths stay where they were.
        /// </summary>
        private void xóaCộtĐangChọnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (Base comp1 in designer.SelectedObjects)
            {
                System.Console.WriteLine(comp1.GetType().ToString());
                if(comp1 is TableCell)
                {
                    TableCell selected = comp1 as TableCell;
                    TableRow tr = selected.Parent as TableRow;
                    TableObject table = tr.Parent as TableObject;
                    ObjectCollection cells = tr.ChildObjects;
                    int index = cells.IndexOf(selected);
                    for(int i = index;i < cells.Count-1;i++)
                    {
                        (cells[i] as TableCell).Text = (cells[i+1] as TableCell).Text;
                    }
                    table.ColumnCount-=1;
                }
            }
            designer.Refresh();
        }

        /// <summary>
        /// The column is added first so that the row has a new last cell to shift into. Then, from
        /// the end back to the selected cell, each cell copies text, border, font and format from
        /// its left neighbour, and each column takes its left neighbour's width. Texts A B C with B
        /// selected end as A, empty, B, C.
        /// </summary>
        private void thêmÔVàoTrướcToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (Base comp1 in designer.SelectedObjects)
            {
                System.Console.WriteLine(comp1.GetType().ToString());
                if(comp1 is TableCell)
                {
                    TableCell selected = comp1 as TableCell;
                    TableRow tr = selected.Parent as TableRow;
                    TableObject table = tr.Parent as TableObject;
                    table.ColumnCount +=1;
                    ObjectCollection cells = tr.ChildObjects;
                    int index = cells.IndexOf(selected);
                    for (int i = cells.Count - 1; i > index; i--)
                    {
                        TableCell cell = cells[i] as TableCell;
                        TableCell prevCell = cells[i - 1] as TableCell;
                        cell.Text = prevCell.Text;
                        table.Columns[i].Width = table.Columns[i - 1].Width;
                        
                        cell.Border = prevCell.Border;
                        cell.Font = prevCell.Font;
                        cell.Format = prevCell.Format;
                    }
                    selected.Text = "";
                }
            }
            designer.Refresh();
        }

        /// <summary>
        /// Gives every selected text object, table cells included, a new custom format with this
        /// pattern; other selected objects are ignored. GetVars later turns n patterns into
        /// NumberFormat and date patterns into DateFormat.
        /// </summary>
        private void SetFormat(string strFormat)
        {
            foreach (object comp1 in designer.SelectedObjects)
            {
                if (comp1 is TextObject)
                {
                    TextObject tx = comp1 as TextObject;
                    CustomFormat format = new CustomFormat();
                    format.Format = strFormat;
                    tx.Format = format;
                }
            }
        }

        private void tsbn1_Click(object sender, EventArgs e)
        {
            SetFormat("n1");
        }

        private void ddMMToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetFormat("dd/MM");
        }

        private void hHmmToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetFormat("HH:mm");
        }

        private void ddMMHHmmToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetFormat("dd/MM HH:mm");
        }

        private void ddMMyyyHHmmToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetFormat("dd/MM/yyyy HH:mm");
        }

        /// <summary>
        /// GetTemplate finds sections only by these names, so tagging is how a table becomes a
        /// section. Anything other than exactly one selected table shows a message and changes
        /// nothing.
        /// </summary>
        private void SetSelectedName(string name)
        {
            if (designer.SelectedObjects.Count == 1 && designer.SelectedObjects[0] is TableBase)
            {
                designer.SelectedObjects[0].Name = name;
            }
            else
            {
                Msg.ShowInfo("Invalid selection: Select one table object please!");
            }
        }
        private void tsbGroupHeader_Click(object sender, EventArgs e)
        {
            SetSelectedName("groupHeader");
        }

        private void tsbDetail_Click(object sender, EventArgs e)
        {
            SetSelectedName("detail");
        }

        private void tsbGroupFooter_Click(object sender, EventArgs e)
        {
            SetSelectedName("groupFooter");
        }

        private void tsbReportSummary_Click(object sender, EventArgs e)
        {
            SetSelectedName("reportSum");
        }

        private void tsbSinhParam_Click(object sender, EventArgs e)
        {
            // Opens the parameter generator as a modal dialog for the designer's live report and
            // this report's ID.
            GenParam gp = new GenParam(designer.Report, SReportID);
            gp.ShowDialog();
        }

        /// <summary>
        /// Names each table after the band it sits in and reports what was found. Codes 1 to 5 are
        /// added in band order for colHeader, groupHeader, detail, groupFooter and reportSum, and
        /// AutoResult shows them. Only top-level bands are walked; for a group header, the nested
        /// data band and footer are reached through its Data and GroupFooter properties, one level
        /// deep.
        /// </summary>
        private void tsbAuto_Click(object sender, EventArgs e)
        {
            ReportPage rptPage = (ReportPage)designer.Report.Pages[0];
            List<int> lstBand = new List<int>();
            foreach (object band in rptPage.ChildObjects)
            {
                TableBase tb;
                if (band is ReportTitleBand)
                {
                    tb = GetTable(band);
                    if (tb != null)
                    {
                        tb.Name = "colHeader";
                        lstBand.Add(1);
                    }
                }
                else if (band is GroupHeaderBand)
                {
                    tb = GetTable(band);
                    if (tb != null)
                    {
                        tb.Name = "groupHeader";
                        lstBand.Add(2);
                    }
                    tb = GetTable((band as GroupHeaderBand).Data);
                    if (tb != null)
                    {
                        tb.Name = "detail";
                        lstBand.Add(3);
                    }
                    if ((band as GroupHeaderBand).GroupFooter != null)
                    {
                        tb = GetTable((band as GroupHeaderBand).GroupFooter);
                        if (tb != null)
                        {
                            tb.Name = "groupFooter";
                            lstBand.Add(4);
                        }
                    }
                }
                else if (band is DataBand)
                {
                    tb = GetTable(band);
                    if (tb != null)
                    {
                        tb.Name = "detail";
                        lstBand.Add(3);
                    }
                }
                else if (band is GroupFooterBand)
                {
                    tb = GetTable(band);
                    if (tb != null)
                    {
                        tb.Name = "groupFooter";
                        lstBand.Add(4);
                    }
                }
                else if (band is ReportSummaryBand)
                {
                    tb = GetTable(band);
                    if (tb != null)
                    {
                        tb.Name = "reportSum";
                        lstBand.Add(5);
                    }
                }
            }
            AutoResult ar = new AutoResult(lstBand);
            ar.ShowDialog();
        }

        /// <summary>
        /// Returns the band's table only when exactly one direct child is a table. No table,
        /// several tables or a non-band argument give null, and tsbAuto then skips that band.
        /// </summary>
        private TableBase GetTable(object bandbase)
        {
            BandBase band = bandbase as BandBase;
            if (band == null) return null;
            List<TableBase> lst = new List<TableBase>();
            foreach (object obj in band.ChildObjects)
            {
                if (obj is TableBase) lst.Add(obj as TableBase);
            }
            if (lst.Count == 1) return lst[0];
            return null;
        }

        

        private void tsbn0_Click(object sender, EventArgs e)
        {
            SetFormat("n0");
        }

        private void tsbn2_Click(object sender, EventArgs e)
        {
            SetFormat("n2");
        }

        private void tsbddMMyyyy_Click(object sender, EventArgs e)
        {
            SetFormat("dd/MM/yyyy");
        }

        private void tsbGenTotal_Click(object sender, EventArgs e)
        {
            // Opens the total generator as a modal dialog over the designer's live report.
            GenTotalFields genTotal = new GenTotalFields(designer.Report);
            genTotal.ShowDialog();
        }

        /// <summary>
        /// Previews a copy: the report is saved to memory, rewound and loaded into a new Report, so
        /// the system variables, parameters, data source and number formats added here never reach
        /// the designed report. The rewind is needed because Save leaves the stream positioned at
        /// its end.
        /// </summary>
        private void tsbPreview_Click(object sender, EventArgs e)
        {
            MemoryStream ms = new MemoryStream();
            designer.Report.Save(ms);
            ms.Seek(0, SeekOrigin.Begin);
            Report rpt = new Report();
            rpt.Load(ms);
            ReportRunner.AddSystemVar(rpt, lstControls,false);
            InternalUtils.AddParameter(rpt);
            InternalUtils.SetDataSource(rpt, ds, tsbReport.Text, lstControls);
            InternalUtils.ApplyNumFormat(rpt);
            rpt.Show();
        }
    }
}
