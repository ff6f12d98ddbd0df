/*
 * Drives the report designer and the report add/edit form through their own controls, and checks
 * what they show, print and store. Each test first calls TestHost.Reset. Most tests then build a
 * FastReport template with D.Template and store it as an SREPORT row with D.NewReport. D.Design
 * opens a fresh report manager, selects that row and clicks its design button. Toolbar and menu
 * items are then clicked by field name. Results are read from preview text, TestHost.Messages and
 * the SREPORT columns (TEMPLATE, WEBTEMPLATE, WEBSQL, WEBPARAMS). A TestHost.WhenShown handler
 * must be registered before the click that shows its form, and D.AddEdit swaps in a dialog handler
 * only while its open action runs.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FastReport;
using FastReport.Format;
using FastReport.Table;
using No1Lib.Sys;
using No1Lib.Utils;
using Xunit;

namespace Reporting.Tests
{
    /// <summary>The report designer and the report add/edit form, with their rules.</summary>
    public class DesignerTests
    {
        /// <summary>
        /// Two rows over Firebird's one-row RDB$DATABASE: group A with item But and quantity 2,
        /// group B with Vo and quantity 3. The casts give the union's string columns fixed types.
        /// </summary>
        private const string Sql = "SELECT CAST('A' AS VARCHAR(5)) AS NHOMHANG, CAST('But' AS VARCHAR(20)) AS TENHANG, 2 AS SOLUONG"
            + " FROM RDB$DATABASE UNION ALL SELECT 'B', 'Vo', 3 FROM RDB$DATABASE";

        private const string AeSql = "SELECT * FROM (" + Sql + ") WHERE CAST(@FromDate AS DATE) <= CAST(@ToDate AS DATE)";

        [Fact]
        public void DesignChecksTheRoleOpensTheDesignerWithTheDataAndSavesTheTemplateAndItsWebJson()
        {
            // Clears the recorded messages and shown-form handlers, so the message assertions
            // below see only this test's output.
            TestHost.Reset();
            string id = D.NewReport(Sql, D.Template());
            // A user ID made from the first eight characters of the report ID, so each run gets
            // its own user; its group is the same text prefixed with G.
            string user = "U" + id.Substring(0, 8);
            // A non-admin user, so the role table decides whether the report can be designed.
            Config.Db.ExecSql("INSERT INTO SUSER (ID, NAME, ISADMIN, STATUS, SGROUPUSERID) VALUES ('" + user + "', 'x', 0, 30, 'G" + user + "')");
            // MODE 0 on this report for the user's group, which does not allow designing.
            Config.Db.ExecSql("INSERT INTO SREPORTROLE (SGROUPUSERID, SREPORTID, MODE) VALUES ('G" + user + "', '" + id + "', 0)");
            // Keeps the current user so the finally block can restore it; later tests then run as
            // that user again, even if Design throws.
            string admin = No1Lib.Db.DbConfig.UserID;
            No1Lib.Db.DbConfig.UserID = user;
            Plugin.UseReportRole = true;
            ReportDesigner des;
            try
            {
                // With MODE 0 no designer page opens, and D.Design returns null through its "as"
                // cast.
                Assert.Null(D.Design(id));
                // MODE 1 allows designing, so the second call opens the designer.
                Config.Db.ExecSql("UPDATE SREPORTROLE SET MODE = 1 WHERE SGROUPUSERID = 'G" + user + "'");
                des = D.Design(id);
            }
            finally
            {
                No1Lib.Db.DbConfig.UserID = admin;
                Plugin.UseReportRole = false;
            }
            // Preview order: the title table, then each group header (A), its data row (row number
            // 1, But, 2), and likewise for B; the empty footer and summary cells leave no line.
            Assert.Equal("Tiêu đề|A|1|But|2|B|1|Vo|3", D.Preview(() => D.Click(des, "tsbPreview")));

            D.Designer(des).Report.Pages[0].Landscape = true;
            D.Click(des, "tsbSave");
            // The warning is recorded ahead of the save's success message, and no other message
            // appears.
            Assert.Equal(new[] { "Warning: Bạn không có quyền truy cập chức năng này", "Info: Dữ liệu đã được ghi thành công" }, TestHost.Messages);
            // The change made in the live designer reaches the stored TEMPLATE bytes.
            Assert.True(D.Load(new DbMapping.SREPORTRow(id).TEMPLATE).Pages[0].Landscape);
            string json = (string)Config.Db.GetFirstField("SELECT WEBTEMPLATE FROM SREPORT WHERE ID = '" + id + "'");
            // Saving also rebuilds WEBTEMPLATE; the landscape page shows up as its Portrait value
            // "Landscape".
            Assert.StartsWith(D.Q("{`PaperSize`:`A4`,`Portrait`:`Landscape`,"), json);
            // The template defines no totals, so the JSON ends with an empty Totals list.
            Assert.EndsWith(D.Q("`Totals`:[]}"), json);
        }

        [Fact]
        public void FormatButtonsFormatTheSelectedTextsAndCellsAreDeletedAndInsertedInTheirRow()
        {
            TestHost.Reset();
            Report tpl = D.Template();
            TableBase table = (TableBase)tpl.FindObject("t3");
            // A second row with texts r0 to r2 shows that the cell insert and delete below change
            // only the selected cell's row.
            table.RowCount = 2;
            table.Columns[0].Width = 40;
            table.Columns[1].Width = 60;
            for (int i = 0; i < 3; i++) table.Rows[1][i].Text = "r" + i;
            ReportDesigner des = D.Design(D.NewReport(Sql, tpl));
            var designer = D.Designer(des);
            // The designer edits its own copy loaded from the saved row, so the table is fetched
            // again from the designer's report.
            table = (TableBase)designer.Report.FindObject("t3");
            TableCell[] cells = D.Cells(designer.Report, "t3");
            // Joins the texts of row r of that table with "|", for example "r0|r1|r2".
            Func<int, string> row = r => string.Join("|", table.Rows[r].ChildObjects.Cast<TableCell>().Select(c => c.Text));

            // Selects the quantity cell together with the band that holds the table.
            designer.SelectedObjects.AddRange(new Base[] { cells[2], table.Parent });
            D.Click(des, "tsbddMMyyyy");
            // The date button sets a CustomFormat on the selected cell.
            Assert.Equal("dd/MM/yyyy", ((CustomFormat)cells[2].Format).Format);
            D.Click(des, "tsbn2");
            // The n2 button replaces that format, so the quantity 2 prints with two decimals in
            // the current culture.
            Assert.StartsWith("Tiêu đề|A|1|But|" + 2.ToString("n2") + "|", D.Preview(() => D.Click(des, "tsbPreview")));

            // Removing cells[2] leaves only the band; index 0 is then swapped for cells[1], so the
            // name cell is the only selection.
            designer.SelectedObjects.Remove(cells[2]);
            designer.SelectedObjects[0] = cells[1];
            D.Click(des, "thêmÔVàoTrướcToolStripMenuItem");
            // An empty cell goes in before the selected name cell.
            Assert.Equal("[Row#]||[Table0.TENHANG]|[Table0.SOLUONG]", row(0));
            // Widths trace: 40, 60, 100 becomes 40, 60, 60, 100, so the new column takes the
            // selected column's width of 60.
            Assert.Equal(new float[] { 40, 60, 60, 100 }, table.Columns.Select(c => c.Width));

            designer.SelectedObjects[0] = cells[0];
            D.Click(des, "xóaCộtĐangChọnToolStripMenuItem");
            Assert.Equal("|[Table0.TENHANG]|[Table0.SOLUONG]", row(0));
            // Row 1 still holds its three original texts after both the insert and the delete,
            // which touched row 0 only.
            Assert.Equal("r0|r1|r2", row(1));
        }

        [Fact]
        public void SectionToolbarShowsOnlyWithCtrlShiftAndNamesTablesByHandOrAutomatically()
        {
            TestHost.Reset();
            string id = D.NewReport(Sql, D.Template());
            // Opened without modifier keys, the section toolbar stays hidden.
            Assert.False(TestHost.Field<ToolStrip>(D.Design(id), "toolStrip2").Visible);
            ReportDesigner des = null;
            // Ctrl and Shift are reported as held while the designer is built, which shows the
            // section toolbar.
            TestHost.WithCtrlShift(() => des = D.Design(id));
            Assert.True(TestHost.Field<ToolStrip>(des, "toolStrip2").Visible);
            var designer = D.Designer(des);
            D.Click(des, "tsbHeader");
            // With nothing selected, a section button only reports the required one-table
            // selection.
            Assert.Equal(new[] { "Info: Invalid selection: Select one table object please!" }, TestHost.Messages);
            designer.SelectedObjects.Add(designer.Report.FindObject("t1"));
            D.Click(des, "tsbReportSummary");
            // The section button renames the selected table t1 to that section's name.
            Assert.Equal("reportSum", designer.SelectedObjects[0].Name);

            string[] result = null;
            // Registered before the click, so it reads each section name and its Có/Không (found)
            // result while the dialog is showing.
            TestHost.WhenShown<GUI.AutoResult>(f => result = f.lvResult.Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text).ToArray());
            D.Click(des, "tsbAuto");
            // The summary section is reported as not found, while the other four are found.
            Assert.Equal(new[] { "Tiêu đề cột=Có", "Đầu nhóm=Có", "Chi tiết=Có", "Cuối nhóm=Có", "Tổng cộng báo cáo=Không" }, result);
            // The automatic pass renames t1 from reportSum to colHeader and names t2 to t4; the
            // summary tables t5 and t6 keep their names.
            Assert.Equal(new[] { "colHeader", "groupHeader", "detail", "groupFooter", "t5", "t6" }, designer.Report.AllObjects.OfType<TableObject>().Select(t => t.Name));
        }

        [Fact]
        public void GenParamOffersUnknownNamesWithoutMarksAndAddsThemAsParameters()
        {
            TestHost.Reset();
            Report tpl = D.Template();
            // Empties t3's first cell, so [Row#] appears in no text.
            D.Cells(tpl, "t3")[0].Text = "";
            // Mixes two unknown names with diacritics, a declared parameter [@FromDate], and the
            // same words outside brackets.
            tpl.Pages[0].ReportTitle.AddChild(new TextObject() { Name = "a", Text = "[Tên khách hàng] [Tên doanh nghiệp] [@FromDate] Tên doanh nghiệp" });
            // Adds a name inside an aggregate and a data-column reference, [Table0.TENHANG].
            tpl.Pages[0].ReportTitle.AddChild(new TextObject() { Name = "b", Top = 20, Text = "Kho: [Mã kho] [Table0.TENHANG] [Sum([Số lượng])]" });
            // @FromDate is declared as a DATE parameter, so it is not offered again.
            ReportDesigner des = D.Design(D.NewReport(Sql, tpl, D.Params("@FromDate", "DATE")));
            Report rpt = D.Designer(des).Report;

            string[] offered = null;
            TestHost.WhenShown<GenParam>(f =>
            {
                // The grid is bound to a DataTable with OldParam (the bracket text) and Param (the
                // proposed name) columns.
                DataTable dt = (DataTable)TestHost.Field<DataGridView>(f, "grMain").DataSource;
                offered = dt.Rows.Cast<DataRow>().Select(r => r["OldParam"] + "=" + r["Param"]).ToArray();
                // Changes the second proposal by hand before OK, so the edited name is the one
                // used.
                dt.Rows[1]["Param"] = "MaKhoHang";
                TestHost.Field<Button>(f, "btnOK").PerformClick();
            });
            D.Click(des, "tsbSinhParam");
            // Proposals drop the diacritics and spaces and capitalise each word, for example "Tên
            // khách hàng" becomes TenKhachHang. "Tên doanh nghiệp" is not offered.
            Assert.Equal(new[] { "Tên khách hàng=TenKhachHang", "Mã kho=MaKho", "Số lượng=SoLuong" }, offered);
            // Brackets are rewritten even for the name that was not offered, while the unbracketed
            // "Tên doanh nghiệp" stays as it is.
            Assert.Equal("[TenKhachHang] [TenDoanhNghiep] [@FromDate] Tên doanh nghiệp", ((TextObject)rpt.FindObject("a")).Text);
            // [Table0.TENHANG] is untouched, and the name inside Sum is rewritten too.
            Assert.Equal("Kho: [MaKhoHang] [Table0.TENHANG] [Sum([SoLuong])]", ((TextObject)rpt.FindObject("b")).Text);
            // Only the offered names become parameters, in the order offered and under their final
            // names.
            Assert.Equal(new[] { "TenKhachHang", "MaKhoHang", "SoLuong" }, rpt.Dictionary.Parameters.Select(p => p.Name));
        }

        [Fact]
        public void GenTotalOffersDataBandColumnsAndAddsTheMissingSumsThatThenPrint()
        {
            TestHost.Reset();
            Report tpl = D.Template();
            // The quantity cell now holds an aggregate text, and the preview prints it literally.
            D.Cells(tpl, "t3")[2].Text = "[Sum([Table0.SOLUONG])]";
            // The footer uses a total name that does not exist yet.
            D.Cells(tpl, "t4")[0].Text = "[TSOLUONG_NHOM]";
            // An existing total with the same prefix but a different expression, to check it is
            // kept as it is.
            tpl.Dictionary.Totals.Add(new FastReport.Data.Total() { Name = "TSOLUONG_TOTAL", Expression = "[Table0.NHOMHANG]", PrintOn = tpl.Pages[0].ReportSummary });
            ReportDesigner des = D.Design(D.NewReport(Sql, tpl));
            Report rpt = D.Designer(des).Report;

            string[] offered = null;
            TestHost.WhenShown<GenTotalFields>(f =>
            {
                // The dialog lists the data band's two column references; [Row#] is not among
                // them.
                offered = f.clbColumns.Items.Cast<string>().ToArray();
                // Checks the quantity column, which yields the missing TSOLUONG_NHOM.
                f.clbColumns.SetItemChecked(1, true);
                f.AcceptButton.PerformClick();
            });
            D.Click(des, "tsbGenTotal");
            Assert.Equal(new[] { "[Table0.TENHANG]", "[Table0.SOLUONG]" }, offered);
            // The existing TSOLUONG_TOTAL keeps its expression, and the new total sums SOLUONG.
            Assert.Equal(new[] { "TSOLUONG_TOTAL=[Table0.NHOMHANG]", "TSOLUONG_NHOM=[Table0.SOLUONG]" }, rpt.Dictionary.Totals.Select(t => t.Name + "=" + t.Expression));
            // The new group total prints on the group footer band.
            Assert.IsType<GroupFooterBand>(rpt.Dictionary.Totals[1].PrintOn);
            // Each group footer line prints its group's sum: 2 for A and 3 for B.
            Assert.Equal("Tiêu đề|A|1|But|[Sum([Table0.SOLUONG])]|2|B|1|Vo|[Sum([Table0.SOLUONG])]|3",
                D.Preview(() => D.Click(des, "tsbPreview")));
        }

        [Fact]
        public void WebJsonTranslatesBracketsFormatsTotalsAndTheGroupField()
        {
            TestHost.Reset();
            Report tpl = D.Template();
            // A parameter name with @, a diacritic and a space, a quoted bracket name, and an
            // unclosed "[abc".
            TextObject lbl = new TextObject() { Name = "lbl", Top = 20, Width = 200, Height = 20, Text = "Ngày [@Ngày lập] \"[Tên doanh nghiệp]\" [abc" };
            lbl.Format = new CustomFormat() { Format = "dd/MM/yyyy HH:mm" };
            tpl.Pages[0].ReportTitle.AddChild(lbl);
            // Right of t1's cell, so it does not span the row; lbl has no neighbour and does.
            tpl.Pages[0].ReportTitle.AddChild(new TextObject() { Name = "lbl2", Left = 100, Width = 100, Height = 20, Text = "[[Table0.TENHANG] + \" \\ cái\"]" });
            // A nested expression that multiplies a parameter by a data column.
            D.Cells(tpl, "t3")[1].Text = "[[Đơn giá] * [Table0.SOLUONG]]";
            D.Cells(tpl, "t3")[2].Format = new CustomFormat() { Format = "n2" };
            D.Cells(tpl, "t4")[0].Text = "[TSOLUONG_NHOM]";
            // Renamed to the section names the designer uses for the data and group-footer tables.
            tpl.FindObject("t3").Name = "detail";
            tpl.FindObject("t4").Name = "groupFooter";
            // A total printed on the group footer band, to appear in the JSON Totals with its
            // group.
            tpl.Dictionary.Totals.Add(new FastReport.Data.Total() { Name = "TSOLUONG_NHOM", Expression = "[Table0.SOLUONG]", PrintOn = (BandBase)tpl.FindObject("groupFooter").Parent });
            string id = D.NewReport(Sql, tpl);
            // Saving from the designer writes the WEBTEMPLATE JSON read below.
            D.Click(D.Design(id), "tsbSave");

            string json = (string)Config.Db.GetFirstField("SELECT WEBTEMPLATE FROM SREPORT WHERE ID = '" + id + "'");
            // lbl has no neighbour in its row, so it spans the row; the next object is lbl2, at
            // left 100.
            Assert.Contains(D.Q("`ExcelFullSpan`:true},{`Top`:0,`Left`:100,"), json);
            // lbl2 sits right of t1's cell, so it does not span.
            Assert.Contains(D.Q("`ExcelFullSpan`:false}],`Pictures`"), json);
            // Each bracket becomes a numbered {{VARn}} placeholder, and the quotes are escaped.
            // The unclosed "[abc" is dropped, which leaves the trailing space.
            Assert.Contains(D.Q("`Text`:`Ngày {{VAR0}} \\`{{VAR1}}\\` `,"), json);
            // @ and the diacritics and spaces go from parameter names, so "Ngày lập" becomes
            // Ngaylap; the .NET pattern dd/MM/yyyy HH:mm becomes d/m/Y H:i.
            Assert.Contains(D.Q("[{`name`:`VAR0`,`formula`:`DateFormat($param['Ngaylap'], 'd/m/Y H:i')`},{`name`:`VAR1`,`formula`:`$param['Tendoanhnghiep']`}]"), json);
            // The group field is the column named in the group condition [Table0.NHOMHANG].
            Assert.Contains(D.Q("`GroupField`:`NHOMHANG`,`PageWidth`:718,"), json);
            // Numbering restarts at VAR0 in each object. Row numbers, columns, parameters, n2
            // formats and totals map to $rowIndex, $row, $param, NumberFormat and $total, and
            // quotes and backslashes in strings are escaped.
            foreach (string f in new[] { "$rowIndex", "$param['Dongia'] * $row['SOLUONG']", "NumberFormat($row['SOLUONG'],2)", "$total['TSOLUONG_NHOM']", "$row['TENHANG'] + \\\" \\\\ cái\\\"" })
            {
                Assert.Contains(D.Q("{`name`:`VAR0`,`formula`:`" + f + "`}"), json);
            }
            // The group-footer total is listed with its field as a $row reference and GroupIndex
            // 1.
            Assert.EndsWith(D.Q("`Totals`:[{`Field`:`$row['SOLUONG']`,`TotalType`:0,`GroupIndex`:1,`Name`:`TSOLUONG_NHOM`}]}"), json);
        }

        [Fact]
        public void AddAndEditFromTheDeveloperMenuFillTestPreviewAndSaveTheReport()
        {
            TestHost.Reset();
            string name = D.Unique("Báo cáo mới");
            string built = null, preview = null, edit = null;
            string[] headers = null;
            // Answers the developer-menu password prompt first wrongly, then correctly, which
            // leaves one warning (checked below).
            TestHost.WhenShown<GUI.PasswordConfirm>(f =>
            {
                f.txtPassword.Text = "sai";
                f.AcceptButton.PerformClick();
                f.txtPassword.Text = "admin";
                f.AcceptButton.PerformClick();
            });
            ReportRunner runner = D.Manager();
            // Fills the new report in the add form; the form is saved after this action returns.
            D.AddEdit(() => D.DevMenu(runner, "Thêm báo cáo"), ae =>
            {
                D.F<No1TextBox>(ae, "txtNAME").Text = name;
                // The date link adds FromDate and ToDate with descriptions "@Từ ngày" and "@Đến
                // ngày", and a filter text in the template.
                TestHost.Invoke(ae, "lblNgay_LinkClicked", null, null);
                // Set before any SQL exists; the returned headers are checked later.
                headers = D.QuickSetup(ae, false, "");
                // Builds SQL from the column grid: "SELECT NHOMHANG, TENHANG, SOLUONG FROM", with
                // nothing after FROM.
                TestHost.Invoke(ae, "lblLayThongTin_LinkClicked", null, null);
                built = D.F<TextBox>(ae, "txtSql").Text;
                D.F<TextBox>(ae, "txtSql").Text = AeSql;
                D.F<TextBox>(ae, "txtMySql").Text = "SELECT my";
                // The test tab builds two inputs, one for each date parameter of AeSql.
                built += "|" + D.TestTab(ae);
                // Loads data for the preview, which runs with the date parameters filled in.
                TestHost.Invoke(ae, "lblGetData_LinkClicked", null, null);
                preview = D.Preview(() => D.F<Button>(ae, "btnPreview").PerformClick());
            });
            // Read before the edit so the later checks can compare the stored TEMPLATE bytes.
            DataRow row = Config.Db.GetTable("SELECT * FROM SREPORT WHERE NAME = '" + name + "'").Rows[0];
            D.AddEdit(() => D.DevMenu(runner, "Sửa báo cáo"), ae =>
            {
                // Records the tab names, the input count, the stored MySQL text and whether the
                // stored SQL came back unchanged.
                edit = string.Join("|", D.F<TabControl>(ae, "tabMain").TabPages.Cast<TabPage>().Select(p => p.Name)) + "|" + D.TestTab(ae)
                    + "|" + D.F<TextBox>(ae, "txtMySql").Text + "|" + (D.F<TextBox>(ae, "txtSql").Text == AeSql);
                // The only change made in the edit form; the saved row is compared below.
                D.F<TextBox>(ae, "txtSql").Text = "SELECT 2 FROM RDB$DATABASE";
            });

            Assert.Equal(new[] { "Warning: Mật khẩu không đúng" }, TestHost.Messages);
            // The grouped "Nhóm hàng" column is not a preview header, while STT is.
            Assert.Equal(new[] { "STT", "Tên hàng", "Số lượng" }, headers);
            Assert.Equal("SELECT NHOMHANG, TENHANG, SOLUONG FROM|2", built);
            // The first day of the database's current month: on day 17, AddDays(1 - 17) moves back
            // 16 days to day 1.
            string from = Config.Db.DbDate.AddDays(1 - Config.Db.DbDate.Day).ToString("dd/MM/yyyy");
            Assert.StartsWith("Công ty mẫu|", preview);
            // The report name prints upper-cased, followed by the filter line with the from-date.
            Assert.Contains("|" + name.ToUpper() + "|@Từ ngày " + from + " @Đến ngày ", preview);
            // The two SQL boxes are stored in WEBSQL and WEBMYSQL.
            Assert.Equal(new object[] { AeSql, "SELECT my" }, new[] { row["WEBSQL"], row["WEBMYSQL"] });
            Assert.Equal(D.Q("[{`Name`:`FromDate`, `Description`:`@Từ ngày`, `Control`:`DATE`, `Table`:``, `MustInput`:true},"
                + "{`Name`:`ToDate`, `Description`:`@Đến ngày`, `Control`:`DATE`, `Table`:``, `MustInput`:true}]"), row["WEBPARAMS"]);
            Assert.Equal("@Từ ngày [@FromDate] @Đến ngày [@ToDate]", ((TextObject)D.Load((byte[])row["TEMPLATE"]).FindObject("txtFilter")).Text);

            // The edit form shows only these two tabs and restores both SQL texts.
            Assert.Equal("pageCauHinh|tabPage2|2|SELECT my|True", edit);
            DataRow saved = Config.Db.GetTable("SELECT SQL, WEBSQL, TEMPLATE FROM SREPORT WHERE ID = '" + row["ID"] + "'").Rows[0];
            // Both SQL columns take the new text, and TEMPLATE stays byte-equal to what the add
            // step stored.
            Assert.Equal(new[] { "SELECT 2 FROM RDB$DATABASE", "SELECT 2 FROM RDB$DATABASE", row["TEMPLATE"] }, new[] { ConvertTo.StringEx(saved[0]), saved[1], saved[2] });
        }

        [Fact]
        public void QuickSetupTemplateIsSavedLoadedBackEqualAndPrintsRowsGroupTitlesAndTotals()
        {
            TestHost.Reset();
            string name = D.Unique("Nhanh");
            // Opens the add form straight from the tree rather than through the developer menu.
            D.AddEdit(() => D.Tree(D.Manager()).DoAddItem(true), ae =>
            {
                D.F<No1TextBox>(ae, "txtNAME").Text = name;
                // Two signature titles, one per line of the text.
                D.QuickSetup(ae, true, "Người lập" + Environment.NewLine + "Giám đốc");
                D.F<TextBox>(ae, "txtSql").Text = Sql;
                D.TestTab(ae);
                TestHost.Invoke(ae, "lblGetData_LinkClicked", null, null);
            });

            DataRow row = Config.Db.GetTable("SELECT ID, TEMPLATE FROM SREPORT WHERE NAME = '" + name + "'").Rows[0];
            Report rpt = D.Load((byte[])row["TEMPLATE"]);
            MemoryStream again = new MemoryStream();
            rpt.Save(again);
            // Saving the loaded template again gives the same bytes, so the stored template
            // survives a load and save unchanged.
            Assert.Equal(row["TEMPLATE"], again.ToArray());
            Assert.True(rpt.Pages[0].Landscape);
            string printed = D.Preview(() => D.Click(D.Design(row["ID"].ToString()), "tsbPreview"));
            // Group titles read "Nhóm hàng: <value>". Each group ends with "Tổng cộng" and its
            // sum, and the grand total prints 2 + 3 = 5.
            Assert.Contains("|" + name.ToUpper() + "|STT|Tên hàng|Số lượng|Nhóm hàng: A|1|But|2|Tổng cộng|2|Nhóm hàng: B|1|Vo|3|Tổng cộng|3|TỔNG CỘNG|5|", printed);
            // Each signature title gets its own "(Ký, họ tên)" line, and the last line is the page
            // number.
            Assert.EndsWith("|Người lập|Giám đốc|(Ký, họ tên)|(Ký, họ tên)|Trang 1/1", printed);

            // No STT and two group levels: the total is the first column, and each footer has its own.
            name = D.Unique("Hai nhóm");
            D.AddEdit(() => D.Tree(D.Manager()).DoAddItem(true), ae =>
            {
                D.F<No1TextBox>(ae, "txtNAME").Text = name;
                D.QuickSetup(ae, false, "");
                DataGridView cols = D.F<DataGridView>(ae, "grCols");
                // A blank title on row 0 drops the STT column.
                cols.Rows[0].Cells["colTieuDe"].Value = "";
                // Groups by "Tên hàng" as well, which gives a second group level.
                cols.Rows[2].Cells["colGroup"].Value = true;
                // The extra row (A, Vo, 4) makes group A hold two names; the ordering keeps the
                // groups together.
                D.F<TextBox>(ae, "txtSql").Text = "SELECT * FROM (" + Sql + " UNION ALL SELECT 'A', 'Vo', 4 FROM RDB$DATABASE) ORDER BY 1, 2";
                D.TestTab(ae);
                TestHost.Invoke(ae, "lblGetData_LinkClicked", null, null);
            });
            row = Config.Db.GetTable("SELECT ID, TEMPLATE FROM SREPORT WHERE NAME = '" + name + "'").Rows[0];
            // One total per group level (NHOM, NHOM2) plus the grand total.
            Assert.Equal(new[] { "TSOLUONG_NHOM", "TSOLUONG_NHOM2", "TSOLUONG_TOTAL" }, D.Load((byte[])row["TEMPLATE"]).Dictionary.Totals.Select(t => t.Name));
            ReportDesigner des = D.Design(row["ID"].ToString());
            printed = D.Preview(() => D.Click(des, "tsbPreview"));
            D.Click(des, "tsbSave");
            // The template with two group levels still saves.
            Assert.Equal("Info: Dữ liệu đã được ghi thành công", TestHost.Messages.Last());
            // Trace: A/But 2 with footer 2, A/Vo 4 with footer 4, A footer 6; B/Vo 3, 3, 3; grand
            // total 6 + 3 = 9.
            Assert.Contains("|Số lượng|Nhóm hàng: A|Tên hàng: But|2|2|Tên hàng: Vo|4|4|6|Nhóm hàng: B|Tên hàng: Vo|3|3|3|9|", printed);
        }
    }

    /// <summary>Small shared helpers of the designer tests.</summary>
    internal static class D
    {
        /// <summary>
        /// Adds eight hex characters from a new GUID, so rows found by NAME stay apart across runs
        /// on a shared database.
        /// </summary>
        public static string Unique(string name)
        {
            return name + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>Adds a report row (objects named as the designer names them); returns its ID.</summary>
        public static string NewReport(string sql, Report template, DataTable prms = null)
        {
            // Unnamed objects, such as cells of tables built here, get names the way the designer
            // would give them.
            foreach (Base b in template.AllObjects.Where(b => b.Name.Length == 0)) b.CreateUniqueName();
            MemoryStream ms = new MemoryStream();
            template.Save(ms);
            StringWriter sw = new StringWriter();
            (prms ?? Params()).WriteXml(sw);
            // SQL and PARAMS are stored as byte arrays, and TEMPLATE as the saved report bytes.
            DbMapping.SREPORTRow r = new DbMapping.SREPORTRow { NAME = Unique("Báo cáo"), ITEMTYPE = 1, SQL = ConvertTo.ByteArr(sql), TEMPLATE = ms.ToArray(), PARAMS = ConvertTo.ByteArr(sw.ToString()) };
            r.Update();
            // The ID is read after Update writes the row.
            return r.ID;
        }

        /// <summary>The parameter list as ReportAe keeps it, from name/control pairs.</summary>
        public static DataTable Params(params string[] nameControl)
        {
            // The table is named "Table", with four text columns and a boolean MUSTINPUT.
            DataTable dt = new DataTable("Table");
            foreach (string c in new[] { "NAME", "NOTE", "CONTROL", "TABLE" }) dt.Columns.Add(c);
            dt.Columns.Add("MUSTINPUT", typeof(bool));
            // Reads pairs, so Params("@FromDate", "DATE") gives one row with NOTE equal to the
            // name. An odd count throws at nameControl[i + 1].
            for (int i = 0; i < nameControl.Length; i += 2) dt.Rows.Add(nameControl[i], nameControl[i], nameControl[i + 1], "", false);
            return dt;
        }

        public static Report Load(byte[] data)
        {
            Report rpt = new Report();
            rpt.Load(new MemoryStream(data));
            return rpt;
        }

        /// <summary>Tables t1 in the title, t2 in a group on NHOMHANG, t3 (No, name, quantity) in its data band, t4 in its footer, t5 and t6 in the summary.</summary>
        public static Report Template()
        {
            Report rpt = new Report();
            // A title and a summary band of height 40, so each can hold a table.
            ReportPage page = new ReportPage() { ReportTitle = new ReportTitleBand() { Height = 40 }, ReportSummary = new ReportSummaryBand() { Height = 40 } };
            rpt.Pages.Add(page);
            page.ReportTitle.AddChild(Table("t1", "Tiêu đề"));
            // The group condition is the NHOMHANG column of the data source named Table0.
            GroupHeaderBand group = new GroupHeaderBand() { Condition = "[Table0.NHOMHANG]", Height = 20 };
            page.Bands.Add(group);
            group.AddChild(Table("t2", "[Table0.NHOMHANG]"));
            // The data band reads the data source Table0, which the cells reference as [Table0.X].
            group.Data = new DataBand() { Height = 20, DataSource = new FastReport.Data.DataSourceBase() { Name = "Table0", Alias = "Table0" } };
            group.Data.AddChild(Table("t3", "[Row#]", "[Table0.TENHANG]", "[Table0.SOLUONG]"));
            group.GroupFooter = new GroupFooterBand() { Height = 20 };
            group.GroupFooter.AddChild(Table("t4", ""));
            page.ReportSummary.AddChild(Table("t5", ""));
            page.ReportSummary.AddChild(Table("t6", ""));
            return rpt;
        }

        private static TableObject Table(string name, params string[] texts)
        {
            // One row with one 100-wide column per text; Table("t4", "") gives one empty cell.
            TableObject t = new TableObject() { Name = name, Height = 20, Width = 100 * texts.Length, RowCount = 1, ColumnCount = texts.Length };
            for (int i = 0; i < texts.Length; i++)
            {
                t.Columns[i].Width = 100;
                t.Rows[0][i].Text = texts[i];
            }
            return t;
        }

        public static TableCell[] Cells(Report rpt, string table)
        {
            // Only the first row's cells are returned.
            return ((TableBase)rpt.FindObject(table)).Rows[0].ChildObjects.Cast<TableCell>().ToArray();
        }

        public static T F<T>(object owner, string name)
        {
            // Reads a control or field from owner by its field name.
            return TestHost.Field<T>(owner, name);
        }

        public static void Click(Control owner, string item)
        {
            // Works for any ToolStripItem field, whether a toolbar button or a menu item.
            F<ToolStripItem>(owner, item).PerformClick();
        }

        /// <summary>Opens the report manager from the toolbar, on its "Tất cả" tab.</summary>
        public static ReportRunner Manager()
        {
            // The first toolbar item opens the report manager on a new page of the main tab
            // control.
            TestHost.Main.Toolbar.Items[0].PerformClick();
            ReportRunner runner = (ReportRunner)Page().Controls[0];
            // Index 1 is the "Tất cả" tab.
            F<ComponentFactory.Krypton.Navigator.KryptonNavigator>(runner, "tabMain").SelectedIndex = 1;
            return runner;
        }

        public static No1TreeTable Tree(ReportRunner runner)
        {
            return F<No1TreeTable>(runner, "tvReport");
        }

        /// <summary>Selects the report in a new manager and clicks its design button; returns the designer page, if one opened.</summary>
        public static ReportDesigner Design(string id)
        {
            ReportRunner runner = Manager();
            // Find searches every level by node key; [0] throws when the report is not in the
            // tree.
            Tree(runner).tvMain.SelectedNode = Tree(runner).tvMain.Nodes.Find(id, true)[0];
            Click(runner, "tsbDesign");
            // Null when the role check let no designer page open.
            return Page().Controls[0] as ReportDesigner;
        }

        public static TabPage Page()
        {
            // The main form has exactly one TabControl; Single throws otherwise.
            return TestHost.Main.Controls.OfType<TabControl>().Single().SelectedTab;
        }

        public static FastReport.Design.StandardDesigner.DesignerControl Designer(ReportDesigner des)
        {
            return F<FastReport.Design.StandardDesigner.DesignerControl>(des, "designer");
        }

        /// <summary>Runs action; returns the texts ("|"-joined) of the preview window it opened, and closes it.</summary>
        public static string Preview(Action action)
        {
            action();
            // The newest form titled "Preview", since earlier preview forms may still be open.
            Form form = Application.OpenForms.Cast<Form>().Last(f => f.Text == "Preview");
            string text = TestHost.Find<TextBox>(form).Single().Text;
            form.Close();
            // Splits the text into lines, drops empty lines and lines starting with "- ", and
            // joins the rest with "|".
            return string.Join("|", text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Where(l => !l.StartsWith("- ")));
        }

        /// <summary>Opens the tree's context menu (which builds it) and clicks an item of its developer submenu.</summary>
        public static void DevMenu(ReportRunner runner, string item)
        {
            ContextMenuStrip menu = Tree(runner).tvMain.ContextMenuStrip;
            // Showing the menu builds its items; it is closed straight away so only the built
            // items are used.
            menu.Show(TestHost.Main, 300, 300);
            menu.Close();
            ToolStripMenuItem dev = menu.Items.OfType<ToolStripMenuItem>().First(i => i.Text == "Công cụ cho nhà phát triển");
            dev.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == item).PerformClick();
        }

        /// <summary>Runs open, which makes the tree open the add/edit form; the form is shown, filled, then saved.</summary>
        public static void AddEdit(Action open, Action<ReportAe> fill)
        {
            // The tree calls this handler in place of showing the form modally, and uses the
            // returned DialogResult.
            No1TreeTable.DialogHandler = f =>
            {
                f.Show();
                // Mono's grid drops bound rows added after the first while its new-row line is on
                // (a bare DataGridView does the same), so the line is turned off.
                F<DataGridView>(f, "grParam").AllowUserToAddRows = false;
                // The fill action runs while the form is shown and before the save.
                fill((ReportAe)f);
                F<Button>(f, "btnSave").PerformClick();
                return f.DialogResult;
            };
            try
            {
                open();
            }
            finally
            {
                // Cleared even when open throws, so later tree dialogs show normally.
                No1TreeTable.DialogHandler = null;
            }
        }

        /// <summary>Selects the parameter test tab; returns the number of inputs built on it.</summary>
        public static int TestTab(ReportAe ae)
        {
            F<TabControl>(ae, "tabMain").SelectedTab = F<TabPage>(ae, "tabPage2");
            // Counts the parameter inputs built on the panel.
            return F<Panel>(ae, "pnParam").Controls.OfType<INo1Control>().Count();
        }

        /// <summary>
        /// Quick setup after STT: "Nhóm hàng" grouped, "Tên hàng", "Số lượng" with group and grand
        /// totals; orientation and signatures. Returns the preview grid's headers.
        /// </summary>
        public static string[] QuickSetup(ReportAe ae, bool landscape, string sign)
        {
            DataGridView cols = F<DataGridView>(ae, "grCols");
            object[][] values = { new object[] { false, false, true, "Nhóm hàng" }, new object[] { false, false, false, "Tên hàng" }, new object[] { true, true, false, "Số lượng" } };
            string[] names = { "colTongCong", "colSummary", "colGroup", "colTieuDe" };
            // Twelve steps fill grid rows 1 to 3; row 0 (STT) is left as it is. For example, i = 6
            // sets row 2's colGroup to values[1][2] (false).
            for (int i = 0; i < 12; i++) cols.Rows[i / 4 + 1].Cells[names[i % 4]].Value = values[i / 4][i % 4];
            F<CheckBox>(ae, "chkLandscape").Checked = landscape;
            // The portrait box follows the landscape box as its opposite.
            Assert.Equal(!landscape, F<CheckBox>(ae, "chkPortrait").Checked);
            F<TextBox>(ae, "txtSign").Text = sign;
            // Returns the visible headers in display order.
            return F<DataGridView>(ae, "grPreview2").Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).Select(c => c.HeaderText).ToArray();
        }

        /// <summary>Backquotes become double quotes (readable expected JSON).</summary>
        public static string Q(string s)
        {
            // Lets expected JSON be written with backquotes instead of escaped double quotes.
            return s.Replace('`', '"');
        }
    }
}
