/*
 * Edits one SREPORT record: its name, image, parameter grid, SQL text and MySQL text. Saving goes
 * through the field mapper and, when the table has web columns, a second parameterized update. For
 * a new report, the quick-setup page lets the user define up to 20 columns with titles, grouping,
 * group totals and grand totals; each grCols row is tied to a grPreview2 column through the
 * column's Tag. On first save, CreateReport turns that setup into a FastReport layout, which is
 * stored as the template. The test page builds parameter inputs from grParam, runs the SQL and
 * shows the rows in grPreview, and CreateReport registers that same table as its data. ReLoad sets
 * the grParam and grCols data sources, which the handlers and the save step read, so it must run
 * before the user works with the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using No1Lib.Sys;
using No1Lib.Db;
using System.Data;
using System.Data.Common;
using No1Lib.Utils;
using DbMapping;
using FastReport;
using System.IO;
using No1Lib.MiscControl;
using FastReport.Table;
using FastReport.Format;
using FastReport.Data;
using No1Lib.PluginHelper;
using System.Xml.Linq;
using FirebirdSql.Data.FirebirdClient;

namespace Reporting
{
    public partial class ReportAe : Form, IAddEditForm, ITreeQuickAdd
    {
        private string iniPath = Application.StartupPath + "\\Data\\App.dat";
        /// <summary>
        /// Maps each parameter row to its input control. It is built only when the test page is
        /// selected and stays null until then; GetFilteredData and AddSystemVar receive it as it
        /// is.
        /// </summary>
        Dictionary<DataRow, INo1Control> lstControls;

        public ReportAe()
        {
            InitializeComponent();

            //Create table for drop-down list
            DataTable tables = Config.Db.GetTable("SELECT NAME FROM STABLEDESC ORDER BY NAME");
            // Fills the TABLE combo of the parameter grid with the names in STABLEDESC. A saved
            // TABLE value missing from this list raises the grid's DataError, which
            // grParam_DataError ignores.
            foreach (DataRow r in tables.Rows)
            {
                colTable.Items.Add(r["NAME"].ToString());
            }
        }

        private string GetJSONParams()
        {
            string result = "";
            for (int i = 0; i < grParam.Rows.Count; i++)
            {
                DataGridViewRow r = grParam.Rows[i];
                if (r.IsNewRow) continue;
                DataRow p = (r.DataBoundItem as DataRowView).Row;
                // A comma goes before every row after the first. The only skipped row, the new-row
                // placeholder, is always last, so no stray comma results. Example: NAME
                // "@FromDate", NOTE "Từ ngày", CONTROL "DATE", TABLE empty, MUSTINPUT true gives
                // {"Name":"FromDate", "Description":"Từ ngày", "Control":"DATE", "Table":"",
                // "MustInput":true}. An empty grid gives "[]".
                if (i > 0) result += ",";
                // The "@" prefix is dropped from names in the web JSON; backslashes and quotes
                // in names and notes are escaped.
                result += "{\"Name\":\"" + p["NAME"].ToString().Replace("@", "").Replace("\\", "\\\\").Replace("\"", "\\\"") + "\", "
                    + "\"Description\":\"" + p["NOTE"].ToString().Replace("\\", "\\\\").Replace("\"", "\\\"") + "\", "
                    + "\"Control\":\"" + p["CONTROL"].ToString() + "\", "
                    + "\"Table\":\"" + p["TABLE"].ToString() + "\", "
                    + "\"MustInput\":" + (ConvertTo.Bool(p["MUSTINPUT"]) ? "true" : "false") + "}";
            }

            return "["+result+"]";
        }

        public DataRow GetDataRow()
        {
            return mapper.GetDataRow();
        }

        public void SetData(string ParentID, string ParentDir, string SortOrder)
        {
            // Sets the record's place in the tree (parent and sort order) before the first save.
            mapper[SREPORTInfo.PARENTID].Value = ParentID;
            mapper[SREPORTInfo.PARENTDIR].Value = ParentDir;
            mapper[SREPORTInfo.SORTORDER].Value = SortOrder;
        }

        public string GetID()
        {
            // Empty until a new record is saved; btnSave_Click treats an empty ID as a new report.
            return mapper.ID;
        }

        public void ReLoad(string ID)
        {
            // An empty ID means a new report, so only that case gets the quick-setup page and the
            // Preview button.
            mapper.Fill(ID);

            if (ID.Length > 0)
            {
                // Existing reports lose the quick-setup page and the column-query link, because a
                // layout template is generated only on a record's first save.
                tabMain.TabPages.Remove(pageThietLapNhanh);
                lblLayThongTin.Visible = false;
            }
            else
            {
                btnPreview.Visible = true;
                DataTable dt = new DataTable();
                dt.Columns.Add("TIEUDE", typeof(string));
                dt.Columns.Add("NHOM", typeof(bool));
                dt.Columns.Add("TONGNHOM", typeof(bool));
                dt.Columns.Add("TONGCONG", typeof(bool));
                // Twenty rows, each paired with one grPreview2 column. Row 0 is titled "STT",
                // visible and 40 wide; the others have no title and stay hidden until the user
                // gives them one.
                for (int i = 0; i < 20; i++)
                {
                    DataRow r = dt.NewRow();
                    dt.Rows.Add(r);

                    DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
                    string title = "";
                    if (i == 0) title = "STT";
                    r["NHOM"] = false;
                    r["TONGNHOM"] = false;
                    r["TONGCONG"] = false;
                    r["TIEUDE"] = title;
                    // The Tag link lets grCols_CellValueChanged find a row's preview column, and
                    // lets CreateTable read the row's flags for that column.
                    c.Tag = r;
                    c.HeaderText = title;
                    c.Visible = title.Length > 0;
                    if (i == 0) c.Width = 40;
                    grPreview2.Columns.Add(c);
                }

                grCols.DataSource = dt;
            }

            // The table name matters: WriteXml in btnSave_Click names its row elements after it,
            // and ReadXml needs the same name to read them back into these columns.
            DataTable dt2 = new DataTable("Table");
            dt2.Columns.Add("NAME", typeof(string));
            dt2.Columns.Add("NOTE", typeof(string));
            dt2.Columns.Add("CONTROL", typeof(string));
            dt2.Columns.Add("TABLE", typeof(string));
            dt2.Columns.Add("MUSTINPUT", typeof(bool));

            if (ID.Length > 0)
            {
                #region Load tham số
                // PARAMS holds the XML as bytes. Any failure while converting or reading is
                // swallowed, and the grid keeps whatever rows were read, possibly none.
                try
                {
                    string xmlParams = ConvertTo.StringEx((byte[])mapper[SREPORTInfo.PARAMS].Value);
                    System.IO.StringReader sr = new System.IO.StringReader(xmlParams);
                    dt2.ReadXml(sr);
                }
                catch
                {
                }
                #endregion

                #region Load Sql
                txtSql.Text = ConvertTo.StringEx((byte[])mapper[SREPORTInfo.SQL].Value);
                #endregion
            }

            #region Load Web Params

            // The whole row is read again to reach WEBMYSQL, which has no field map. Single quotes
            // in the ID are doubled for the SQL literal. Nothing is loaded if the database lacks
            // the WEBPARAMS column or, as for a new report, the ID matches no row.
            DataTable dt3 = Config.Db.GetTable("SELECT * FROM SREPORT WHERE ID = '" + ID.Replace("'", "''") + "'");
            if (dt3.Columns["WEBPARAMS"] != null && dt3.Rows.Count > 0)
            {
                txtMySql.Text = dt3.Rows[0]["WEBMYSQL"].ToString();
            }
            #endregion

            // The grid is bound only after the rows are loaded, so it shows them at once.
            grParam.DataSource = dt2;
        }

        public void SetValue(string fieldName, string fieldID)
        {
        }

        private void txtSql_TextChanged(object sender, EventArgs e)
        {
            // txtSql is not the edit control of any field map, so the mapper is told of each
            // change here.
            mapper.RaiseChangedEvent();
        }

        /// <summary>
        /// Positions and sizes are in centimetres, converted with Units.Centimeters; left 5.5 and
        /// width 13.25 place a box 5.5 cm from the band's left edge, 13.25 cm wide. A fontSize of 0
        /// keeps the default font, and a positive size makes it bold. An empty name gets a
        /// generated unique name once the object has a parent.
        /// </summary>
        private TextObject AddText(IParent parent, string title, string name, float top, float left, float width, float height, int fontSize)
        {
            float cm = FastReport.Utils.Units.Centimeters;
            TextObject txt = new TextObject();
            txt.Width = width * cm;
            txt.Text = title;
            txt.Name = name;
            txt.VertAlign = VertAlign.Center;
            txt.HorzAlign = HorzAlign.Center;
            if (fontSize > 0) txt.Font = new Font(txt.Font.FontFamily, fontSize, FontStyle.Bold);
            txt.Left = left * cm;
            txt.Height = height * cm;
            txt.Top = top * cm;
            parent.AddChild(txt);
            if (name.Length == 0) txt.CreateUniqueName();
            return txt;
        }

        private string GetFilterParam()
        {
            DataTable dt = grParam.DataSource as DataTable;
            string fromName = "";
            string toName = "";
            string fromNote = "";
            string toNote = "";
            string result = "";
            foreach (DataRow r in dt.Rows)
            {
                string name = r["NAME"].ToString();
                string note = r["NOTE"].ToString();
                if (name.ToUpper() == "@FROMDATE")
                {
                    fromName = name;
                    fromNote = note;
                }
                else if (name.ToUpper() == "@TODATE")
                {
                    toName = name;
                    toNote = note;
                }
                else
                {
                    if (result.Length > 0) result += Environment.NewLine;
                    result += note + ": [" + name + "]";
                }
            }

            if (fromName.Length > 0)
            {
                if (toName.Length > 0)
                    result = fromNote + " [" + fromName + "] " + toNote + " [" + toName + "]" + Environment.NewLine + result;
                else
                    result = fromNote + " [" + fromName + "]" + Environment.NewLine + result;
            }
            else if (toName.Length > 0)
            {
                result = toNote + " [" + toName + "]" + Environment.NewLine + result;
            }

            return result.Trim();
        }

        /// <summary>
        /// Builds a one-row table with one cell per visible grPreview2 column, in display order.
        /// Widths are scaled so they add up to w cm: widths 40 and 160 with w 18.5 give 3.7 cm and
        /// 14.8 cm. The band type of parent decides what each cell shows.
        /// </summary>
        private TableObject CreateTable(Report rpt, IParent parent, float w, string groupName)
        {
            SortedList<int, DataGridViewColumn> cols = new SortedList<int, DataGridViewColumn>();
            float totalWidth = 0;
            bool isGroupFooter = parent is GroupFooterBand;
            bool isPageHeader = parent is PageHeaderBand;
            bool isSummary = parent is ReportSummaryBand;
            bool isGroupHeader = parent is GroupHeaderBand;
            foreach (DataGridViewColumn c in grPreview2.Columns)
            {
                if (c.Visible)
                {
                    // The key is DisplayIndex, which is unique within the grid, so columns the
                    // user reorders in grPreview2 come out in their shown order.
                    cols.Add(c.DisplayIndex, c);
                    totalWidth += c.Width;
                }
            }

            float cm = FastReport.Utils.Units.Centimeters;
            TableObject table = new TableObject();
            table.Width = w * cm;
            table.Height = 0.5f * cm;
            table.Left = 0.25f * cm;
            table.Top = 0;

            TableRow row = new TableRow();
            if (parent is DataBand)
            {
                // Data rows grow with their content but are never shorter than 0.5 cm.
                row.AutoSize = true;
                row.MinHeight = 0.5f * cm;
            }

            bool firstTotal = true;
            TableCell firstCell = null;
            int cellCount = 0;
            foreach (DataGridViewColumn c in cols.Values)
            {
                TableColumn col = new TableColumn();
                col.Width = c.Width * w * cm / totalWidth;
                table.Columns.Add(col);

                // The field is the header without spaces, passed through
                // DbUtils.LoaiBoDauTiengViet and upper-cased. It is the same rule
                // lblLayThongTin_LinkClicked uses for the SELECT list, so cell expressions match
                // the query's columns.
                string field = "[Table0." + DbUtils.LoaiBoDauTiengViet(c.HeaderText.Replace(" ", "")).ToUpper() + "]";
                TableCell cell = new TableCell();
                cell.HorzAlign = HorzAlign.Center;
                cell.VertAlign = VertAlign.Center;
                cell.Border.Lines = BorderLines.All;
                cell.Border.Color = Color.Black;
                DataRow info = c.Tag as DataRow;

                if (isGroupHeader)
                {
                    cell.Font = new Font(cell.Font, FontStyle.Bold);
                }
                else if (isGroupFooter || isSummary)
                {
                    // A column gets a total only if it is not a grouping column and has the flag
                    // for this band: TONGNHOM in a group footer, TONGCONG in the summary.
                    if (!(bool)info["NHOM"] && ((isGroupFooter && (bool)info["TONGNHOM"]) || (isSummary && (bool)info["TONGCONG"])))
                    {
                        Total total = new Total();
                        total.Expression = field;
                        // Example: field "[Table0.SOLUONG]" gives "TSOLUONG_NHOM" in a group
                        // footer and "TSOLUONG_TOTAL" in the summary.
                        total.Name = "T" + field.Substring(field.IndexOf(".") + 1).Replace("]", "") + (isGroupFooter ? "_NHOM" : "_TOTAL");
                        // Each group level has its own footer, so from the second level on a
                        // column's group total is numbered: "TSOLUONG_NHOM", "TSOLUONG_NHOM2".
                        int level = 1;
                        foreach (Total t in rpt.Dictionary.Totals)
                            if (t.Expression == total.Expression && t.PrintOn is GroupFooterBand) level++;
                        if (isGroupFooter && level > 1) total.Name += level;
                        total.PrintOn = (BandBase)parent;
                        total.TotalType = TotalType.Sum;
                        rpt.Dictionary.Totals.Add(total);
                        cell.Text = "[" + total.Name + "]";
                        cell.HorzAlign = HorzAlign.Right;

                        // The first total cell puts the label in the first cell and spans it over
                        // every column before this one. With the first total in the fourth column,
                        // the label spans three columns; in the first column there is no cell for
                        // the label.
                        if (firstTotal)
                        {
                            firstTotal = false;
                            if (firstCell != null)
                            {
                                firstCell.Text = isGroupFooter ? "Tổng cộng" : "TỔNG CỘNG";
                                firstCell.HorzAlign = HorzAlign.Right;
                                firstCell.ColSpan = cellCount;
                            }
                        }
                    }
                    // Every cell in footers and the summary is bold, whether or not it holds a
                    // total.
                    cell.Font = new Font(cell.Font, FontStyle.Bold);
                }
                else if (isPageHeader)
                {
                    cell.Text = c.HeaderText;
                    cell.Font = new Font(cell.Font, FontStyle.Bold);
                }
                else
                {
                    if (c.HeaderText.ToUpper() == "STT")
                    {
                        // The STT column shows FastReport's row number instead of a data field.
                        cell.Text = "[Row#]";
                    }
                    else
                    {
                        if ((bool)info["TONGNHOM"] || (bool)info["TONGCONG"])
                        {
                            cell.HorzAlign = HorzAlign.Right;
                        }
                        cell.Text = field;
                        // Any field whose name contains NGAY or DATE is formatted as a
                        // day/month/year date.
                        if (field.Contains("NGAY") || field.Contains("DATE"))
                        {
                            CustomFormat format = new CustomFormat();
                            format.Format = "dd/MM/yyyy";
                            cell.Format = format;
                        }
                    }
                }

                // cellCount is raised after this check, so when the first total is found it equals
                // the number of cells before it, which is the span the label needs.
                if (firstCell == null) firstCell = cell;
                row.AddChild(cell);
                cellCount++;
            }

            table.Rows.Add(row);
            parent.AddChild(table);
            // Unique names are made only after the table has a parent, so they are checked against
            // the report's other objects.
            table.CreateUniqueNames();
            table.CreateUniqueName();

            if (isGroupHeader)
            {
                // In a group header, the first cell spans every column and shows the group title
                // with the bracketed group expression, which the report fills in with the group's
                // value.
                firstCell.ColSpan = table.Columns.Count;
                firstCell.Text = groupName + ": " + (parent as GroupHeaderBand).Condition;
                firstCell.HorzAlign = HorzAlign.Left;
            }

            return table;
        }

        /// <summary>
        /// Lays out the page in this order: title band (logo, company lines, double rule, report
        /// name, parameter caption), page header with column titles, one nested group header per
        /// grouped column, the data band inside the innermost group, the summary with grand totals,
        /// the date line and signatures, and a page-number footer.
        /// </summary>
        private Report CreateReport()
        {
            Report report = new Report();
            if (grPreview.DataSource != null)
            {
                DataTable data = grPreview.DataSource as DataTable;
                // Renamed so the table matches the "[Table0.X]" expressions used in every cell and
                // group condition.
                data.TableName = "Table0";
                report.RegisterData(data.DataSet);
                report.GetDataSource("Table0").Enabled = true;
            }

            ReportPage page = new ReportPage();
            if (chkLandscape.Checked) page.Landscape = true;
            page.LeftMargin = 10;
            page.TopMargin = 10;
            page.RightMargin = 10;
            page.BottomMargin = 10;
            report.Pages.Add(page);
            page.CreateUniqueName();

            page.ReportTitle = new ReportTitleBand();
            float cm = FastReport.Utils.Units.Centimeters;
            page.ReportTitle.Height = cm * 4;
            page.ReportTitle.CreateUniqueName();

            PictureObject logo = new PictureObject();
            logo.Width = 5.25f * cm;
            logo.Left = 0.25f * cm;
            logo.Top = 0;
            logo.Name = "ptLogo";
            logo.Height = 1.75f * cm;
            page.ReportTitle.AddChild(logo);

            // Portrait gives 13.25 cm of header text beside the 5.25 cm logo, so the full width is
            // 18.5 cm; landscape gives 22 + 5.25 = 27.25 cm.
            float headerWidth = chkPortrait.Checked ? 13.25f : 22f;
            float fullWidth = headerWidth + 5.25f;
            AddText(page.ReportTitle, "[Tên doanh nghiệp]", "txtTenDoanhNghiep", 0.25f, 5.5f, headerWidth, 0.5f, 12);
            AddText(page.ReportTitle, "Địa chỉ: [Địa chỉ doanh nghiệp]", "txtDiaChi", 0.75f, 5.5f, headerWidth, 0.5f, 0);
            AddText(page.ReportTitle, "Điện thoại: [Điện thoại doanh nghiệp]      Email:[Email doanh nghiệp]", "txtDienThoai", 1.25f, 5.5f, headerWidth, 0.5f, 0);

            TextObject txt = AddText(page.ReportTitle, "", "txtLine", 2f, 0.25f, fullWidth, 0.5f, 0);
            txt.Border.TopLine.Style = LineStyle.Double;
            txt.Border.TopLine.Color = Color.Black;
            txt.Border.Lines = BorderLines.Top;

            AddText(page.ReportTitle, txtNAME.Text.ToUpper(), "txtTitle", 2.25f, 0.25f, fullWidth, 0.75f, 16);

            string filter = GetFilterParam();
            // The caption box is 0.5 cm tall per line: three parameter lines make it 1.5 cm.
            string[] filterLines = filter.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (filter.Length > 0)
            {
                AddText(page.ReportTitle, filter, "txtFilter", 3f, 0.25f, fullWidth, 0.5f * filterLines.Length, 0);
            }

            page.PageHeader = new PageHeaderBand();
            page.PageHeader.Height = cm * 0.5f;
            page.PageHeader.Name = "pageHeader";
            page.PageHeader.CreateUniqueName();

            GroupHeaderBand lastGroup = null;
            DataTable colsTable = grCols.DataSource as DataTable;
            // If no column asks for a group total, no group footers are created at all.
            bool hasGroupTotal = colsTable.Select("TONGNHOM=true").Length > 0;
            bool hasGrandTotal = colsTable.Select("TONGCONG=true").Length > 0;
            foreach (DataRow r in colsTable.Rows)
            {
                // Each titled row marked NHOM opens a group, in grCols row order. The first group
                // goes on the page and each later one nests inside the previous, so row order sets
                // the grouping order.
                if (r["TIEUDE"].ToString().Length > 0 && (bool)r["NHOM"])
                {
                    GroupHeaderBand group = new GroupHeaderBand();
                    group.Condition = "[Table0." + DbUtils.LoaiBoDauTiengViet(r["TIEUDE"].ToString().Replace(" ", "")).ToUpper() + "]";
                    group.Name = "groupHeader" + DbUtils.LoaiBoDauTiengViet(r["TIEUDE"].ToString().Replace(" ", ""));
                    group.Height = 0.5f * cm;
                    if (lastGroup == null) page.Bands.Add(group);
                    else lastGroup.AddChild(group);
                    lastGroup = group;

                    CreateTable(report, group, fullWidth, r["TIEUDE"].ToString());
                    if (hasGroupTotal)
                    {
                        GroupFooterBand footer = new GroupFooterBand();
                        group.GroupFooter = footer;
                        // Named like the other bands, so two group levels' footers do not clash
                        // when the designer lists the objects by name.
                        footer.CreateUniqueName();
                        footer.Height = 0.5f * cm;
                        CreateTable(report, footer, fullWidth, "");
                    }
                }
            }

            DataBand dataBand = new DataBand();
            // The data band sits inside the innermost group, or on the page when nothing is
            // grouped.
            dataBand.DataSource = report.GetDataSource("Table0");
            dataBand.Name = "Data";
            dataBand.CanGrow = true;
            dataBand.Height = 0.5f * cm;
            if (lastGroup == null) page.AddChild(dataBand);
            else lastGroup.AddChild(dataBand);

            CreateTable(report, page.PageHeader, fullWidth, "");
            CreateTable(report, dataBand, fullWidth, "");

            page.ReportSummary = new ReportSummaryBand();
            page.ReportSummary.Height = 3 * cm;
            page.ReportSummary.CreateUniqueName();

            // When a grand-total table takes the top of the summary, the date line moves down from
            // 0.25 cm to 0.75 cm.
            float top = 0.25f;
            if (hasGrandTotal)
            {
                CreateTable(report, page.ReportSummary, fullWidth, "");
                top = 0.75f;
            }
            // Every total adds up the rows of the data band.
            foreach (Total t in report.Dictionary.Totals) t.Evaluator = dataBand;

            txt = AddText(page.ReportSummary, "Ngày [Date] tháng [Date] năm [Date]", "", top, fullWidth - 7f, 7f, 0.5f, 0);
            CustomFormat dateFormat = new CustomFormat();
            dateFormat.Format = "dd";
            // Format sets the first format and the two Adds follow, one format per [Date] in
            // order, so the line reads day, month and year.
            txt.Format = dateFormat;
            dateFormat = new CustomFormat();
            dateFormat.Format = "MM";
            txt.Formats.Add(dateFormat);
            dateFormat = new CustomFormat();
            dateFormat.Format = "yyyy";
            txt.Formats.Add(dateFormat);

            top += 0.5f;
            float signWidth = 3.5f;
            float signSpace = 2f;
            // Signature blocks are pushed right, each 3.5 cm wide with 2 cm after it. With two
            // lines and full width 18.5, left = 0.25 + 18.5 − 11 = 7.75, so the blocks start at
            // 7.75 cm and 13.25 cm.
            float left = 0.25f + fullWidth - (signWidth + signSpace) * txtSign.Lines.Length;
            foreach (string line in txtSign.Lines)
            {
                txt = AddText(page.ReportSummary, line, "", top, left, signWidth, 0.5f, 0);
                txt.Font = new Font(txt.Font, FontStyle.Bold);
                txt.CreateUniqueName();
                txt.Text = line;

                txt = AddText(page.ReportSummary, line, "", top + 0.5f, left, signWidth, 0.5f, 0);
                txt.Text = "(Ký, họ tên)";
                txt.CreateUniqueName();

                left += signWidth + signSpace;
            }

            page.PageFooter = new PageFooterBand();
            page.PageFooter.Height = cm * 0.5f;
            page.PageFooter.Name = "pageFooter";

            txt = new TextObject();
            txt.Name = "txtPageNum";
            txt.Text = "Trang [Page#]/[TotalPages#]";
            txt.Width = 3.75f * cm;
            txt.Top = 0;
            txt.Height = 0.5f * cm;
            // Portrait places the page number at 13.25 + 5.5 − 3.75 = 15 cm.
            txt.Left = (headerWidth + 5.5f - 3.75f) * cm;
            page.PageFooter.AddChild(txt);

            return report;
        }

        /// <summary>
        /// A new report gets its ID from GetMaxAutoID and type Node before the mapper writes it;
        /// SQL and parameters are stored as bytes. If Update fails, nothing further runs and the
        /// dialog stays open. On success, a new report also gets a generated template, and the web
        /// columns are written when they exist.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            bool isNew = mapper.ID.Length == 0;
            if (isNew)
            {
                mapper[SREPORTInfo.ID].Value = DbUtils.GetMaxAutoID("SREPORT");
                mapper[SREPORTInfo.TYPE].Value = TreeItemType.Node;
            }
            mapper[SREPORTInfo.SQL].Value = ConvertTo.ByteArr(txtSql.Text);
            DataTable dt = grParam.DataSource as DataTable;
            StringWriter sw = new StringWriter();
            dt.WriteXml(sw);
            mapper[SREPORTInfo.PARAMS].Value = ConvertTo.ByteArr(sw.ToString());
            if (mapper.Update())
            {
                if (isNew)
                {
                    // The template comes from the quick-setup page and from any data already
                    // fetched on the test page.
                    Report report = CreateReport();
                    MemoryStream s = new MemoryStream();
                    report.Save(s);
                    s.Seek(0, SeekOrigin.Begin);
                    (new SREPORTRow(mapper.ID) { TEMPLATE = s.ToArray() }).Update();
                }

                // "0 = 1" returns no rows but still returns the columns, which tells whether the
                // WEBPARAMS column exists.
                DataTable dt2 = Config.Db.GetTable("SELECT * FROM SREPORT WHERE 0 = 1");
                if (dt2.Columns["WEBPARAMS"] != null)
                {
                    FbCommand cmd = Config.Db.GetCommand("UPDATE SREPORT SET WEBPARAMS = @Param, WEBMYSQL = @MySql, WEBSQL = @Sql WHERE ID = @ID");
                    cmd.Parameters.Add("@Param", FbDbType.Text).Value = GetJSONParams();
                    cmd.Parameters.Add("@Sql", FbDbType.Text).Value = txtSql.Text;
                    cmd.Parameters.Add("@MySql", FbDbType.Text).Value = txtMySql.Text;
                    cmd.Parameters.Add("@ID", FbDbType.VarChar).Value = mapper.ID;
                    Config.Db.ExecSql(cmd);
                }

                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        private void lblGetData_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The SQL runs with the values from the test page's controls. A null result leaves the
            // current preview in place.
            DataSet ds = InternalUtils.GetFilteredData(mapper.ID, lstControls, txtSql.Text);
            if (ds == null) return;
            grPreview.DataSource = ds.Tables[0];
        }

        private void tabMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabMain.SelectedTab == tabPage2)
            {
                // The parameter input controls are rebuilt from the current grid each time the
                // test page is selected. lstControls stays null until then.
                lstControls = InternalUtils.CreateParamControl("", pnParam, grParam.DataSource as DataTable);
            }
        }


        private void grParam_NewRowNeeded(object sender, DataGridViewRowEventArgs e)
        {
            // Gives the must-input checkbox a real false instead of an empty value.
            e.Row.Cells[colBatBuocNhap.Index].Value = false;
        }

        private void txtSql_Enter(object sender, EventArgs e)
        {
            // While the SQL box has focus, Enter inserts a line instead of pressing Save;
            // txtSql_Leave restores Save as the accept button.
            this.AcceptButton = null;
        }

        private void txtSql_Leave(object sender, EventArgs e)
        {
            this.AcceptButton = btnSave;
        }

        private void btnInsert_Click(object sender, EventArgs e)
        {
            // Appends the separator line to the SQL text, on a line of its own.
            txtSql.AppendText(Environment.NewLine + "<------------------------------------------------->" + Environment.NewLine);
        }

        private void grCols_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Negative row indexes, which header cells report, have no bound row.
            if (e.RowIndex < 0) return;
            DataRow r = (grCols.Rows[e.RowIndex].DataBoundItem as DataRowView).Row;
            foreach (DataGridViewColumn c in grPreview2.Columns)
            {
                if (c.Tag == r)
                {
                    c.HeaderText = r["TIEUDE"].ToString();
                    // Grouped columns are hidden in the preview because their values appear in the
                    // group headers instead.
                    c.Visible = c.HeaderText.Length > 0 && !ConvertTo.Bool(r["NHOM"]);
                }
            }
        }

        private void lblLayThongTin_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string cols = "";
            foreach (DataGridViewColumn c in grPreview2.Columns)
            {
                // Grouped columns are hidden but their groups read them, so they are selected too.
                if (c.Visible || (c.HeaderText.Length > 0 && ConvertTo.Bool((c.Tag as DataRow)["NHOM"])))
                {
                    string s = DbUtils.LoaiBoDauTiengViet(c.HeaderText.Replace(" ", "")).ToUpper();
                    // STT is the row number, not a query column.
                    if (s.ToUpper() == "STT") continue;

                    if (cols.Length > 0) cols += ", ";
                    cols += s;
                }
            }

            // The query is left ending in "FROM" for the user to complete, and it replaces any SQL
            // already typed.
            cols = "SELECT " + cols + " FROM";
            txtSql.Text = cols;
        }

        private void chkLandscape_CheckedChanged(object sender, EventArgs e)
        {
            // The two boxes act as a radio pair. Each handler sets the other box, whose handler
            // then writes back the unchanged value, and no further event fires, so the calls stop.
            chkPortrait.Checked = !chkLandscape.Checked;
        }

        private void chkPortrait_CheckedChanged(object sender, EventArgs e)
        {
            chkLandscape.Checked = !chkPortrait.Checked;
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            // The report is built fresh from the current setup. lstControls is null if the test
            // page was never opened.
            Report report = CreateReport();
            InternalUtils.AddParameter(report);
            ReportRunner.AddSystemVar(report, lstControls, false);
            ReportProcessor.PutLogo(report);
            report.Show();
        }

        private void ReportAe_Load(object sender, EventArgs e)
        {
            txtNAME.Select();
            txtNAME.SelectAll();
        }

        private void lblNgay_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Adds @FromDate and @ToDate date rows, both required, which GetFilterParam puts on
            // one caption line. Each click appends another pair.
            DataTable dt = grParam.DataSource as DataTable;
            DataRow r;
            r = dt.NewRow();
            r["NAME"] = "@FromDate";
            r["NOTE"] = "@Từ ngày";
            r["CONTROL"] = "DATE";
            r["MUSTINPUT"] = true;
            dt.Rows.Add(r);

            r = dt.NewRow();
            r["NAME"] = "@ToDate";
            r["NOTE"] = "@Đến ngày";
            r["CONTROL"] = "DATE";
            r["MUSTINPUT"] = true;
            dt.Rows.Add(r);

            grParam.Refresh();
        }

        /// <summary>
        /// Having a handler at all stops the grid from showing its own error dialog, for example
        /// for a TABLE value not in the combo list.
        /// </summary>
        private void grParam_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }
    }
}
