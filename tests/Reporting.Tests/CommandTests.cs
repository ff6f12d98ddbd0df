/*
 * Tests the reporting plug-in from outside: commands go in through SendData, and the toolbar, the
 * management menu and the pages it opens are clicked as a user would. The Cmd helpers build
 * FastReport templates in memory, store them as SREPORT rows or temporary .frx files, make
 * one-table DataSets named to match the templates, and watch for the viewer windows a command
 * opens. Every test works against the shared Config.Db and TestHost.Main. Handlers, files, button
 * states and connections a test changes are put back in its finally block, so the next test starts
 * from the same state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Navigator;
using FastReport;
using FastReport.Data;
using FastReport.Design.StandardDesigner;
using FirebirdSql.Data.FirebirdClient;
using No1Lib.PluginHelper;
using No1Lib.Sys;
using No1Lib.Utils;
using Xunit;

namespace Reporting.Tests
{
    /// <summary>Helpers of the command tests: commands, templates, report rows, open pages.</summary>
    internal static class Cmd
    {
        /// <summary>Sends a command to the host's plug-in and returns obj.Return.</summary>
        public static object Send(params object[] data)
        {
            // Data holds the command name first and then its arguments, in the order the plug-in
            // reads them; the plug-in puts its answer into Return.
            CrossDataObject obj = new CrossDataObject { Data = data };
            TestHost.Main.Plugin.SendData(obj);
            return obj.Return;
        }

        /// <summary>A template whose data band, bound to the table "Table", prints the texts.</summary>
        public static byte[] Template(params string[] texts)
        {
            // The report has one page and one data band whose data source is named "Table", the
            // table name that Rows gives, so "[Table.NAME]" binds to a row field.
            Report rpt = new Report();
            ReportPage page = new ReportPage();
            rpt.Pages.Add(page);
            page.CreateUniqueName();
            DataBand band = new DataBand { DataSource = new DataSourceBase { Name = "Table", Alias = "Table" } };
            page.Bands.Add(band);
            band.CreateUniqueName();
            // Each text becomes a TextObject on the band, so it prints once per data row;
            // CreateUniqueName gives it a name that no other object in the report has.
            foreach (string text in texts) new TextObject { Parent = band, Text = text }.CreateUniqueName();
            MemoryStream ms = new MemoryStream();
            // The saved bytes are the form the commands read back, whether from SREPORT.TEMPLATE
            // or from a .frx file.
            rpt.Save(ms);
            return ms.ToArray();
        }

        /// <summary>The text of the template's only text object.</summary>
        public static string TextIn(byte[] template)
        {
            Report rpt = new Report();
            rpt.Load(new MemoryStream(template));
            // Single throws on zero or several text objects, so only templates built from one text
            // can be read back this way.
            return rpt.AllObjects.OfType<TextObject>().Single().Text;
        }

        public static string NewReport(string name, byte[] template, string paramsXml = null)
        {
            // No ID is given, so Update goes through SaveRow as an insert and gets a new GUID;
            // r.ID then reads that ID from the values Update kept.
            DbMapping.SREPORTRow r = new DbMapping.SREPORTRow { NAME = name, ITEMTYPE = 1, PARENTID = "", TEMPLATE = template };
            // The parameter XML is stored as its UTF-8 bytes in the PARAMS blob.
            if (paramsXml != null) r.PARAMS = ConvertTo.ByteArr(paramsXml);
            r.Update();
            return r.ID;
        }

        public static DataSet Rows(params string[] names)
        {
            // One string column NAME with one row per name: Rows("D1", "D2") gives two rows, so a
            // band prints twice.
            DataTable dt = new DataTable("Table");
            dt.Columns.Add("NAME", typeof(string));
            foreach (string n in names) dt.Rows.Add(n);
            DataSet ds = new DataSet("NewDataSet");
            ds.Tables.Add(dt);
            return ds;
        }

        public static Dictionary<string, object> Vars(string name = "V", object value = null)
        {
            // One report variable; with no arguments it is "V" = null, which is enough for
            // templates that use no variable.
            return new Dictionary<string, object> { { name, value } };
        }

        /// <summary>Runs send; a modal ReportViewer it opens must have the caption, and is closed.</summary>
        public static Report Preview(string caption, Func<object> send)
        {
            string shown = null;
            // The action runs when a ReportViewer appears; it lets the viewer draw for 100 ms
            // before reading its caption.
            TestHost.WhenShown<ReportViewer>(v => { TestHost.Pump(100); shown = v.Text; });
            Report rpt = (Report)send();
            // The caption is checked only after send returns, which a Modal command does once its
            // viewer has closed.
            Assert.Equal(caption, shown);
            return rpt;
        }

        /// <summary>Runs send, closing (and counting as a failure) any ReportViewer it opens.</summary>
        public static object NoPreview(Func<object> send)
        {
            int shown = 0;
            // A WinForms timer ticks only while messages are pumped, for example inside the modal
            // loop a command starts; each tick closes and counts every visible viewer.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (ReportViewer v in Application.OpenForms.OfType<ReportViewer>().Where(f => f.Visible).ToList())
                {
                    shown++;
                    v.Close();
                }
            };
            timer.Start();
            object result = send();
            // Stopping the timer before the assert keeps it from closing windows of a later test.
            timer.Dispose();
            Assert.Equal(0, shown);
            return result;
        }

        public static T Page<T>(Form main = null) where T : Control
        {
            // Pages are tabs of the window's single TabControl; the selected tab's first control
            // is the page the last command created.
            return (T)(main ?? TestHost.Main).Controls.OfType<TabControl>().Single().SelectedTab.Controls[0];
        }

        /// <summary>The designer page just opened, with its caption, and the only text object of its report.</summary>
        public static TextObject Designed(string caption, out ReportDesignerByField page)
        {
            page = Page<ReportDesignerByField>();
            Assert.Equal(caption, page.Parent.Text);
            // The text is taken from the report held by the page's "designer" field, so an edit
            // made here is what the page later saves.
            return TestHost.Field<DesignerControl>(page, "designer").Report.AllObjects.OfType<TextObject>().Single();
        }

        public static T F<T>(object owner, string name)
        {
            return TestHost.Field<T>(owner, name);
        }

        public static string Unique(string name)
        {
            // Eight hex characters of a new GUID keep names apart across runs that share one
            // database, giving for example "Lệnh xem 1a2b3c4d".
            return name + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
        }
    }

    /// <summary>User queries, the SendData commands and About.</summary>
    public class CommandTests
    {
        /// <summary>
        /// The value passed in the mode slot of every ShowReport and ShowDesigner command below.
        /// </summary>
        private const ShowDialogMode Modal = ShowDialogMode.Modal;

        public CommandTests()
        {
            // xUnit makes a new instance for each test, so Reset runs before every one of them.
            TestHost.Reset();
        }

        [Fact]
        public void UserQueryAddedThroughItsFormRunsWithItsParameterIntoTheGridWithStoredCaptionsAndWidths()
        {
            Host.MainForm main = new Host.MainForm();
            main.Show();
            try
            {
                // When SUSERREQUEST is missing, Connect is first run with Ctrl and Shift held,
                // which the test relies on to create that table; Reset then drops whatever that
                // run left behind.
                if (ConvertTo.Int(Config.Db.GetFirstField("SELECT COUNT(*) FROM rdb$relations WHERE rdb$relation_name = 'SUSERREQUEST'")) == 0)
                    TestHost.WithCtrlShift(() => new Plugin().Connect(main));
                TestHost.Reset();
                new Plugin().Connect(main);
                // The first item the plug-in adds to the management menu opens the user-query
                // page.
                main.ManagementItem.DropDownItems[0].PerformClick();
                UserRequest page = Cmd.Page<UserRequest>(main);

                string name = Cmd.Unique("Truy vấn nhân đôi");
                // Instead of showing the add/edit dialog, the tree calls this handler, which fills
                // in the form the way a user would and returns the form's DialogResult.
                No1TreeTable.DialogHandler = f =>
                {
                    f.Show();
                    Cmd.F<No1TextBox>(f, "txtNAME").Text = name;
                    // The query doubles its parameter, so the value typed later can be checked: 5
                    // gives 10.
                    Cmd.F<No1TextBox>(f, "txtSql").Text = "SELECT NAME AS TEN, CAST(@SO AS INTEGER) * 2 AS GAPDOI FROM SUSER WHERE ID = 'ADMIN'";
                    ((DataTable)Cmd.F<DataGridView>(f, "grParam").DataSource).Rows.Add("@SO", "Số", "INT", "", true);
                    KryptonNavigator tabs = Cmd.F<KryptonNavigator>(f, "tabMain");
                    tabs.SelectedPage = Cmd.F<KryptonPage>(f, "pageKiemTra");
                    // On the check tab the parameter is set to 3 and data is fetched, so the
                    // preview grid has its GAPDOI column, whose width of 123 is then stored with
                    // the query.
                    TestHost.Find<No1NumericUpDown>(Cmd.F<Panel>(f, "pnParam")).Single().Value = 3;
                    TestHost.Invoke(f, "lblGetData_LinkClicked", null, null);
                    Cmd.F<DataGridView>(f, "grPreview").Columns["GAPDOI"].Width = 123;
                    tabs.SelectedPage = Cmd.F<KryptonPage>(f, "pageCacCot");
                    DataTable cols = (DataTable)Cmd.F<DataGridView>(f, "grColumns").DataSource;
                    cols.Rows[0]["CAPTION"] = "Tên";
                    cols.Rows[1]["CAPTION"] = "Gấp đôi";
                    // The reference table of the first column is also stored and is checked again
                    // when the query is reopened.
                    Cmd.F<DataGridView>(f, "grColumns").Rows[0].Cells["colRefTable"].Value = "SUSER";
                    TestHost.Find<Button>(f).Single(b => b.Text == "Ghi dữ liệu").PerformClick();
                    return f.DialogResult;
                };
                TestHost.Find<ToolStrip>(page).Single().Items.Cast<ToolStripItem>().Single(i => i.Text == "Thêm").PerformClick();
                // Saving selects the new query in the tree, and its parameter control appears in
                // the page's panel.
                Assert.Equal(name, page.tvRequest.tvMain.SelectedNode.Text);
                TestHost.Find<No1NumericUpDown>(page.pnParam).Single().Value = 5;
                page.btnRun.PerformClick();
                // The second cell is GAPDOI: 5 * 2 = 10.
                Assert.Equal(10, Convert.ToInt32(page.grData.Rows[0].Cells[1].Value));
                DataGridViewColumn[] columns = page.grData.Columns.Cast<DataGridViewColumn>().ToArray();
                // The grid's headers and width come from what was stored with the query, not from
                // the SQL aliases.
                Assert.Equal(new[] { "Tên", "Gấp đôi" }, columns.Select(c => c.HeaderText));
                Assert.Equal(123, columns[1].Width);

                // Editing reloads the stored query and columns (cancelled: an update would leave
                // record versions that Firebird's garbage collector locks, and PluginTests drops the table).
                object[] reloaded = null;
                No1TreeTable.DialogHandler = f =>
                {
                    DataTable cols = (DataTable)Cmd.F<DataGridView>(f, "grColumns").DataSource;
                    // The first 18 characters are enough to show that the stored SQL came back:
                    // "SELECT NAME AS TEN".
                    reloaded = new[] { Cmd.F<No1TextBox>(f, "txtSql").Text.Substring(0, 18), cols.Rows[0]["CAPTION"], cols.Rows[1]["CAPTION"], cols.Rows[1]["WIDTH"],
                        Cmd.F<DataGridView>(f, "grColumns").Rows[0].Cells["colRefTable"].Value };
                    return DialogResult.Cancel;
                };
                TestHost.Find<ToolStrip>(page).Single().Items.Cast<ToolStripItem>().Single(i => i.Text == "Sửa").PerformClick();
                Assert.Equal(new object[] { "SELECT NAME AS TEN", "Tên", "Gấp đôi", 123, "SUSER" }, reloaded);
                // No message box was raised anywhere in the flow, warnings and errors included.
                Assert.Empty(TestHost.Messages);
            }
            finally
            {
                No1TreeTable.DialogHandler = null;
                main.Close();
                // Closing the second main window is not enough; the plug-in's main window is set
                // back to the shared test host.
                InternalUtils.MainForm = TestHost.Main;
                // The plug-in's commands stay prepared on the table, which Firebird then refuses to
                // drop (PluginTests); a new connection lets them go.
                FbConnection old = Cmd.F<FbConnection>(Config.Db, "connection");
                // The new Database is installed before the old connection is disposed, so nothing
                // later reaches a closed connection; ClearPool then closes the pooled physical
                // connection as well.
                Config.Db = new No1Lib.Db.Database(No1Lib.Db.Database.ConnectionString);
                old.Dispose();
                FbConnection.ClearPool(old);
            }
        }

        [Fact]
        public void ShowReportCommandsPreviewTheTemplateWithTheQueryOrDataSetWhenThePrinterIsEmptyOrMissing()
        {
            // The template prints the row's NAME and then the variable "Nhãn", so each row adds
            // two texts in that order.
            string id = Cmd.NewReport(Cmd.Unique("Lệnh xem"), Cmd.Template("[Table.NAME]", "[Nhãn]"));
            string file = Path.Combine(Path.GetTempPath(), Cmd.Unique("mau") + ".frx");
            File.WriteAllBytes(file, Cmd.Template("[Table.NAME]"));
            string sql = "SELECT NAME FROM SUSER WHERE ID = 'ADMIN'";
            try
            {
                // By id from SREPORT.TEMPLATE, 8 slots (no printer, no last flag), then 9 with printer "".
                Report rpt = Cmd.Preview("Mã", () => Cmd.Send("ShowReport", sql, "SREPORT", "TEMPLATE", id, "Mã", Cmd.Vars("Nhãn", "A"), Modal));
                // The ADMIN user's NAME is "Quản trị", and "A" comes from the variable.
                Assert.Equal(new[] { "Quản trị", "A" }, rpt.PreparedPages[0].Texts);
                rpt = Cmd.Preview("Dữ liệu", () => Cmd.Send("ShowReportByDataSet", Cmd.Rows("D1", "D2"), "SREPORT", "TEMPLATE", id, "Dữ liệu", Cmd.Vars("Nhãn", "B"), Modal, ""));
                // Two DataSet rows give two passes of the band: name, variable, name, variable.
                Assert.Equal(new[] { "D1", "B", "D2", "B" }, rpt.PreparedPages[0].Texts);
                // From a file: 6 slots, then 7 with printer "".
                rpt = Cmd.Preview("Tệp", () => Cmd.Send("ShowReportFromFile", sql, file, "Tệp", Cmd.Vars(), Modal));
                Assert.Equal(new[] { "Quản trị" }, rpt.PreparedPages[0].Texts);
                rpt = Cmd.Preview("Tệp dữ liệu", () => Cmd.Send("ShowReportFromFileByDataSet", Cmd.Rows("T"), file, "Tệp dữ liệu", Cmd.Vars(), Modal, ""));
                Assert.Equal(new[] { "T" }, rpt.PreparedPages[0].Texts);
                // 8 slots: the last flag returns the report only.
                rpt = (Report)Cmd.NoPreview(() => Cmd.Send("ShowReportFromFile", "", file, "Tám", Cmd.Vars(), Modal, "", true));
                // With the flag set the report is returned unprepared, and NoPreview has already
                // checked that no viewer appeared; an empty SQL is accepted in this case.
                Assert.Empty(rpt.PreparedPages);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ShowDesignerCommandsOpenTheTemplateAndSaveItBackToTheRecordOrTheFile()
        {
            string id = Cmd.NewReport(Cmd.Unique("Lệnh thiết kế"), Cmd.Template("Cũ"));
            string file = Path.Combine(Path.GetTempPath(), Cmd.Unique("mau") + ".frx");
            File.WriteAllBytes(file, Cmd.Template("Tệp cũ"));
            ReportDesignerByField page;
            try
            {
                // ShowDesigner does not wait for the page, so the page can be found and edited
                // right after the command returns.
                Cmd.Send("ShowDesigner", "", "SREPORT", "TEMPLATE", id, "Thiết kế", Cmd.Vars(), Modal);
                TextObject text = Cmd.Designed("Thiết kế", out page);
                text.Text = "Mới";
                // Alone in the title, it spans the whole row in the web template.
                ReportPage rp = (ReportPage)text.Report.Pages[0];
                rp.ReportTitle = new ReportTitleBand { Height = 20 };
                text.Parent = rp.ReportTitle;
                text.Width = 100;
                // Saving writes the edited template back to the record's TEMPLATE column and also
                // fills WEBTEMPLATE, checked below.
                Cmd.F<ToolStripButton>(page, "tsbSave").PerformClick();
                Assert.Equal("Mới", Cmd.TextIn((byte[])Config.Db.GetFirstField("SELECT TEMPLATE FROM SREPORT WHERE ID = '" + id + "'")));
                Assert.Contains("\"ExcelFullSpan\":true", (string)Config.Db.GetFirstField("SELECT WEBTEMPLATE FROM SREPORT WHERE ID = '" + id + "'"));

                Cmd.Send("ShowDesignerFromFile", "", file, "Thiết kế tệp", Cmd.Vars(), Modal);
                Cmd.Designed("Thiết kế tệp", out page).Text = "Tệp mới";
                Cmd.F<ToolStripButton>(page, "tsbSave").PerformClick();
                Assert.Equal("Tệp mới", Cmd.TextIn(File.ReadAllBytes(file)));
                // Each save, to the record and to the file, shows one success message;
                // TestHost.Messages records them as "kind: text".
                Assert.Equal(new[] { "Info: Dữ liệu đã được ghi thành công", "Info: Dữ liệu đã được ghi thành công" }, TestHost.Messages);

                // The DataSet variants hand the DataSet to the designer page for its preview.
                DataSet ds = Cmd.Rows("X");
                Cmd.Send("ShowDesignerByDataSet", ds, "SREPORT", "TEMPLATE", id, "Thiết kế dữ liệu", Cmd.Vars(), Modal);
                Assert.Equal("Mới", Cmd.Designed("Thiết kế dữ liệu", out page).Text);
                // Assert.Same: the page holds the very DataSet instance that was sent, not a copy.
                Assert.Same(ds, Cmd.F<DataSet>(page, "ds"));
                Cmd.Send("ShowDesignerFromFileByDataSet", ds, file, "Thiết kế tệp dữ liệu", Cmd.Vars(), Modal);
                Assert.Equal("Tệp mới", Cmd.Designed("Thiết kế tệp dữ liệu", out page).Text);
                Assert.Same(ds, Cmd.F<DataSet>(page, "ds"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void APrinterNamePrintsTheReportDirectlyWithoutPreview()
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            // The number of PDFs before the print, so the new file can be told apart from earlier
            // ones.
            int before = Directory.Exists(dir) ? Directory.GetFiles(dir, "*.pdf").Length : 0;
            string id = Cmd.NewReport(Cmd.Unique("Lệnh in"), Cmd.Template("In thẳng [Table.NAME]"));

            Report rpt = (Report)Cmd.NoPreview(() => Cmd.Send("ShowReport", "SELECT NAME FROM SUSER WHERE ID = 'ADMIN'", "SREPORT", "TEMPLATE", id, "In", Cmd.Vars(), Modal, "PDF"));
            // With a printer name the report is printed with no print dialog, and NoPreview shows
            // that no viewer was opened either.
            Assert.Equal("PDF", rpt.PrintSettings.Printer);
            Assert.False(rpt.PrintSettings.ShowDialog);
            Assert.Equal(new[] { "In thẳng Quản trị" }, rpt.PreparedPages[0].Texts);
            // The CUPS PDF printer writes the job to ~/PDF.
            for (int i = 0; i < 150 && (!Directory.Exists(dir) || Directory.GetFiles(dir, "*.pdf").Length == before); i++) TestHost.Pump(200);
            Assert.Equal(before + 1, Directory.GetFiles(dir, "*.pdf").Length);
            // The newest PDF by write time is taken as this job's output.
            string pdf = new DirectoryInfo(dir).GetFiles("*.pdf").OrderBy(f => f.LastWriteTime).Last().FullName;
            // pdftotext writes the text to standard output when its output file is "-", so the
            // printed text can be compared with the prepared page.
            Process text = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -")
                { UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = System.Text.Encoding.UTF8 });
            Assert.Equal("In thẳng Quản trị", text.StandardOutput.ReadToEnd().Trim());
        }

        [Fact]
        public void PrintDataGridAsksForTheColumnsThenPreviewsThemAndKeepsTheDialogPerGrid()
        {
            No1DataGrid grid = new No1DataGrid();
            DataTable dt = new DataTable("DanhSach");
            foreach (string c in new[] { "MA", "TEN", "GHICHU" }) dt.Columns.Add(c);
            dt.Rows.Add("A1", "Táo", "bỏ");
            dt.Rows.Add("B2", "Lê", "bỏ");
            Form host = new Form();
            host.Controls.Add(grid);
            host.Show();
            // The DataSource is set after the form is shown, and the header is renamed afterwards;
            // the print uses the header text "Tên hàng", not the column name.
            grid.GridView.DataSource = dt;
            grid.GridView.Columns["TEN"].HeaderText = "Tên hàng";
            try
            {
                TestHost.WhenShown<Classes.No1DataGridPrinter>(d =>
                {
                    d.txtTitle.Text = "Danh sách hàng";
                    // STT adds a running row number column; clearing item 2 leaves GHICHU out, so
                    // "bỏ" must not be printed.
                    d.chkSTT.Checked = true;
                    d.clbColumns.SetItemChecked(2, false);
                    TestHost.Find<Button>(d).Single(b => b.Text == "Đồng ý").PerformClick();
                });
                Cmd.Send("PrintDataGrid", grid);
                // The preview is modeless: it is open when the command returns.
                ReportViewer viewer = Application.OpenForms.OfType<ReportViewer>().Single();
                TestHost.Pump(200);
                // Title, headers, then each row with its number, then the company name and the
                // page footer "Trang 1/1".
                Assert.Equal(new[] { "Danh sách hàng", "STT", "MA", "Tên hàng", "1", "A1", "Táo", "2", "B2", "Lê", "Công ty mẫu", "Trang 1/1" },
                    Cmd.F<Report>(viewer, "rpt").PreparedPages.Single().Texts);
                viewer.Close();

                string title = null;
                Classes.No1DataGridPrinter kept = null;
                // The second command, given the DataGridView itself, gets the same dialog, so the
                // title typed earlier is still there; cancelling it prints nothing.
                TestHost.WhenShown<Classes.No1DataGridPrinter>(d => { title = d.txtTitle.Text; kept = d; d.CancelButton.PerformClick(); });
                Cmd.Send("PrintDataGridView", grid.GridView);
                Assert.Equal("Danh sách hàng", title);
                // Once disposed, the grid's dialog is made again.
                kept.Dispose();
                Classes.No1DataGridPrinter again = null;
                TestHost.WhenShown<Classes.No1DataGridPrinter>(d => { again = d; d.CancelButton.PerformClick(); });
                Cmd.Send("PrintDataGridView", grid.GridView);
                // A new dialog is made because the kept one was disposed.
                Assert.NotSame(kept, again);
                TestHost.Pump(300);
                // Neither cancelled dialog led to a preview.
                Assert.Empty(Application.OpenForms.OfType<ReportViewer>());
            }
            finally
            {
                host.Close();
            }
        }

        [Fact]
        public void HideButtonHidesTheButtonShowReportManagementReturnsANewManagerAndUnknownCommandsLeaveReturn()
        {
            ToolStripItem button = TestHost.Main.Toolbar.Items.Cast<ToolStripItem>().Single(i => i.Text == "Báo cáo");
            TabControl pages = TestHost.Main.Controls.OfType<TabControl>().Single();
            int count = pages.TabCount;
            try
            {
                Cmd.Send("HideButton");
                // The toolbar button belongs to the shared host window, so finally makes it
                // visible again.
                Assert.False(button.Visible);
                object first = Cmd.Send("ShowReportManagement");
                Assert.IsType<ReportRunner>(first);
                // Each call returns a new ReportRunner, and the unchanged tab count shows that
                // neither call opened a page.
                Assert.NotSame(first, Cmd.Send("ShowReportManagement"));
                Assert.Equal(count, pages.TabCount);
                CrossDataObject obj = new CrossDataObject { Data = new object[] { "NoSuchCommand" }, Return = "giữ" };
                TestHost.Main.Plugin.SendData(obj);
                // A command the plug-in does not know leaves Return as it was set before.
                Assert.Equal("giữ", obj.Return);
            }
            finally
            {
                button.Visible = true;
            }
        }

        [Fact]
        public void ShowAndSelectReportSelectsByCaptionWithRegisteredHandlersBuildingItsInputsAndSeeingTheBinding()
        {
            DataTable p = new DataTable("Table");
            foreach (string c in new[] { "NAME", "NOTE", "CONTROL", "TABLE" }) p.Columns.Add(c);
            p.Columns.Add("MUSTINPUT", typeof(bool));
            // Two parameters: @MA as text and @SO as INT; neither must be filled in. WriteXml
            // stores the table under the name "Table", and the result goes into PARAMS.
            p.Rows.Add("@MA", "Mã", "TEXT", "", false);
            p.Rows.Add("@SO", "Số", "INT", "", false);
            StringWriter sw = new StringWriter();
            p.WriteXml(sw);
            string name = Cmd.Unique("Lệnh chọn");
            string id = Cmd.NewReport(name, Cmd.Template("[Table.NAME]"), sw.ToString());

            TextBox supplied = new No1TextBox();
            List<object[]> created = new List<object[]>();
            object[] bound = null;
            try
            {
                // The create handler gets an object array as sender: slot 1 is the parameter name
                // and slot 5 the control. Putting a control in slot 5 replaces the one the plug-in
                // would make.
                Cmd.Send("RegisterCustomCreateControlHandler", new EventHandler((s, e) => { object[] a = (object[])s; if ((string)a[1] == "@MA") a[5] = supplied; }));
                // The after-create handler gets the same arrays, with slot 5 already filled, once
                // for each parameter in PARAMS order.
                Cmd.Send("RegisterAfterCreateControlHandler", new EventHandler((s, e) => created.Add((object[])s)));
                Cmd.Send("RegisterReportBinding", new EventHandler((s, e) => bound = (object[])s));

                // The report is looked up by its name, which is the tree caption.
                Cmd.Send("ShowAndSelectReport", name);
                ReportRunner runner = Cmd.Page<ReportRunner>();
                // The selection in the "Tất cả" tree loads the report once that tab is shown.
                Cmd.F<KryptonNavigator>(runner, "tabMain").SelectedPage = Cmd.F<KryptonPage>(runner, "pageAll");
                TestHost.Pump(100);
                Assert.Equal(id, Cmd.F<No1TreeTable>(runner, "tvReport").SelectedID);
                // The supplied text box is the one placed in the parameter panel.
                Assert.Same(Cmd.F<Control>(runner, "pnParam"), supplied.Parent);
                Assert.Equal(new[] { "@MA", "@SO" }, created.Select(a => (string)a[1]));
                Assert.Same(supplied, created[0][5]);
                // With no control supplied, the INT parameter gets a No1NumericUpDown.
                Assert.IsType<No1NumericUpDown>(created[1][5]);

                DataSet ds = Cmd.Rows("Z");
                Report rpt = (Report)Cmd.NoPreview(() => Cmd.Send("ShowReportByDataSet", ds, "SREPORT", "TEMPLATE", id, "Chỉ lấy", Cmd.Vars(), Modal, "", true));
                // The binding handler runs even when the report is only returned: with the report,
                // the DataSet, "" and null.
                Assert.Equal(new object[] { rpt, ds, "", null }, bound);
                Assert.Empty(rpt.PreparedPages);
            }
            finally
            {
                // Sending null removes each handler, so later tests build their controls without
                // them.
                Cmd.Send("RegisterCustomCreateControlHandler", null);
                Cmd.Send("RegisterAfterCreateControlHandler", null);
                Cmd.Send("RegisterReportBinding", null);
            }
        }

        [Fact]
        public void AboutShowsTheProductMessageAndThePluginDescribesItself()
        {
            // The about button shows a single info message with the product name.
            TestHost.Main.Toolbar.Items.Cast<ToolStripItem>().Single(i => i.Text == "Giới thiệu").PerformClick();
            Assert.Equal(new[] { "Info: Báo cáo Thuần Việt CM" }, TestHost.Messages);

            IPlugin plugin = TestHost.Main.Plugin;
            Assert.StartsWith("Báo cáo ", plugin.Description);
            Assert.EndsWith(" Reporting", plugin.PluginName);
            Assert.Equal("{7A623229-FE51-4c69-8D9B-585F78096F50}", plugin.Guid);
            // The plug-in's fixed identity values, compared in one array so one failure shows them
            // all.
            Assert.Equal(new object[] { "CM", 100, false, 1, "1.0.0.0", "", "", PluginState.EXIT_NOTRETURN },
                new object[] { plugin.ModuleName, plugin.LoadOrder, plugin.IsSystem, plugin.Version, plugin.VersionStr, plugin.PluginStatus, plugin.RegisteredTo, plugin.GetState() });
            Assert.Null(plugin.Reminder());
        }
    }
}
