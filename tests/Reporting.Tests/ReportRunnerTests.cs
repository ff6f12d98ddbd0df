/*
 * Drives the report manager page end to end through its private fields, real input and modal
 * dialogs. Reports and folders are written straight into SREPORT, the page is opened from the host
 * toolbar, a report is selected on the all-reports tab, and its inputs are filled before a run.
 * Each run waits for a new preview window whose prepared pages hold the printed texts that tests
 * compare. Row names carry a fresh eight-character suffix, so tests share one database without
 * reading each other's rows. Menu items are built when the tree's context menu opens, so Menu is
 * called before Item looks them up.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FastReport;
using FastReport.Data;
using FastReport.Format;
using FirebirdSql.Data.FirebirdClient;
using No1Lib.Db;
using No1Lib.Sys;
using No1Lib.Utils;
using Xunit;
using static Reporting.Tests.Runner;

namespace Reporting.Tests
{
    /// <summary>The report manager page, running reports, tree work and .rp files.</summary>
    public class ReportRunnerTests
    {
        [Fact]
        public void ManagerPageListsReportsAndBuildsTheSelectedReportsInputsWithDefaultsAndDatePresets()
        {
            TestHost.Reset();
            string u = Uid();
            string folder = AddFolder("Thư mục " + u);
            // Four inputs give four labels and four defaults; the second report with only a start
            // date is used at the end to hide the preset button.
            AddReport("Báo cáo " + u, folder, "", null, "@FromDate;Từ ngày;DATE", "@ToDate;Đến ngày;DATE", "@YEAR;Năm;INT", "@MONTH;Tháng;INT");
            AddReport("Một ngày " + u, folder, "", null, "@FromDate;Từ ngày;DATE");
            ReportRunner r = Open();
            No1TreeTable tvGroup = F<No1TreeTable>(r, "tvGroup");
            tvGroup.tvMain.SelectedNode = Node(tvGroup, "Thư mục " + u);
            // Selecting a folder in the group tree lists only that folder's reports in the detail
            // tree; the order is sorted here so the check does not depend on the tree's order.
            Assert.Equal(new[] { "Báo cáo " + u, "Một ngày " + u }, F<No1TreeTable>(r, "tvDetail").tvMain.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(n => n));
            Select(r, "Báo cáo " + u);
            Assert.Equal("Thư mục " + u, Node(Tree(r), "Báo cáo " + u).Parent.Text);
            Assert.Equal(new[] { "Từ ngày", "Đến ngày", "Năm", "Tháng" }, F<Control>(r, "pnParam").Controls.OfType<Label>().Select(l => l.Text));
            DateTime db = Config.Db.DbDate;
            Func<object[]> values = () => Inputs(r).Values.Select(c => c.EditValue).ToArray();
            // Date defaults come from the database date, year and month from the local clock as
            // decimals: on day 17, AddDays(1 - 17) moves back 16 days to the 1st.
            Assert.Equal(new object[] { db.AddDays(1 - db.Day), db, (decimal)DateTime.Today.Year, (decimal)DateTime.Today.Month }, values());
            Assert.True(F<Control>(r, "btnDatePresets").Visible);

            ToolStripItemCollection menu = F<ContextMenuStrip>(r, "contextMenuStrip1").Items;
            ToolStripMenuItem months = Item(menu, "Tháng");
            Assert.Equal(Enumerable.Range(1, 12).Select(i => "Tháng " + i), months.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            // The twelfth month item sets the first two inputs to the 1st and the last day of that
            // month in the database year.
            months.DropDownItems[11].PerformClick();
            Assert.Equal(new object[] { new DateTime(db.Year, 12, 1), new DateTime(db.Year, 12, 31) }, values().Take(2));
            Item(menu, "Quý trước").PerformClick();
            // Start of the previous quarter: for month 8, (8 - 1) / 3 * 3 + 1 = 7, and three
            // months back gives month 4; the end is the day before month 7 begins.
            DateTime q = new DateTime(db.Year, (db.Month - 1) / 3 * 3 + 1, 1).AddMonths(-3);
            Assert.Equal(new object[] { q, q.AddMonths(3).AddDays(-1) }, values().Take(2));
            Select(r, "Một ngày " + u);
            Assert.False(F<Control>(r, "btnDatePresets").Visible);
        }

        [Fact]
        public void BackToTheGroupTabWithNoReportSelectedThereLeavesThePageEmpty()
        {
            TestHost.Reset();
            ReportRunner r = Open();
            var tabs = F<ComponentFactory.Krypton.Navigator.KryptonNavigator>(r, "tabMain");
            // Index 1 is the all-reports tab; pumping lets it load before switching back to the
            // group tab, where no report is selected.
            tabs.SelectedIndex = 1;
            TestHost.Pump(50);
            tabs.SelectedIndex = 0;
            Assert.Null(F<No1TreeTable>(r, "tvDetail").SelectedID);
            Assert.Empty(F<Control>(r, "pnParam").Controls);
        }

        [Fact]
        public void DoubleClickShowsThePreviewWithDataVariablesLogoAndSavesInputsForTheNextPage()
        {
            TestHost.Reset();
            string u = Uid();
            GroupHeaderBand group = Band<GroupHeaderBand>(Text("Nhóm [Table0.G]"));
            group.Condition = "[Table0.G]";
            group.Data = Data("Table0", Text("[Table0.N]: [Table0.V]"));
            // The footer prints the Tong total, which sums V per group: group A gives 10 + 5 = 15,
            // group B gives 7.
            group.GroupFooter = Band<GroupFooterBand>(Text("Cộng [Tong]"));
            Report t = Template(Band<ReportTitleBand>(new PictureObject { Name = "ptLogo" }, Text("[Tên doanh nghiệp]"), Text("Từ [@FromDate] đến [@ToDate]"),
                Text("[User đăng nhập]")), group);
            t.Dictionary.Totals.Add(new Total { Name = "Tong", Expression = "[Table0.V]", PrintOn = group.GroupFooter, Evaluator = group.Data });
            string sql = "SELECT 'A' G, 'x' N, 10 V FROM RDB$DATABASE UNION ALL SELECT 'A', 'y', 5 FROM RDB$DATABASE UNION ALL SELECT 'B', 'z', 7 FROM RDB$DATABASE";
            AddReport("Chạy " + u, "", sql, t, "@FromDate;Từ;DATE", "@ToDate;Đến;DATE", "@Note" + u + ";Ghi chú;TEXT");
            FbCommand logo = Config.Db.GetCommand("UPDATE OR INSERT INTO SCONFIG (NAME, BLOBVALUE) VALUES ('Logo', @B) MATCHING (NAME)");
            // A 3 by 2 bitmap stored as the Logo blob; the preview's ptLogo picture is expected to
            // carry that size.
            logo.Parameters.Add("@B", FbDbType.Binary).Value = new ImageConverter().ConvertTo(new Bitmap(3, 2), typeof(byte[]));
            Config.Db.ExecSql(logo);
            ReportRunner r = Open();
            Select(r, "Chạy " + u);
            // The value typed here is expected back when a fresh page selects the same report.
            Inputs(r)["@Note" + u].EditValue = "lần một";
            ReportViewer viewer = DoubleClick(r, "Chạy " + u);

            DateTime db = Config.Db.DbDate;
            Assert.Equal(new[] { "Công ty mẫu", "Từ " + db.AddDays(1 - db.Day).ToString("dd/MM/yyyy") + " đến " + db.ToString("dd/MM/yyyy"), "Quản trị",
                "Nhóm A", "x: 10", "y: 5", "Cộng 15", "Nhóm B", "z: 7", "Cộng 7" }, Texts(viewer));
            Assert.Equal(new Size(3, 2), ((PictureObject)F<Report>(viewer, "rpt").FindObject("ptLogo")).Image.Size);
            // Escape has to close and dispose the preview.
            PressEscape(viewer);
            Assert.True(viewer.IsDisposed);

            ReportRunner next = Open();
            Select(next, "Chạy " + u);
            Assert.Equal("lần một", Inputs(next)["@Note" + u].EditValue);
            Assert.Empty(TestHost.Messages);
        }

        [Fact]
        public void RequiredInputThenScriptsFillTable0AndTable1WithTheAdvLookupFilterInTheText()
        {
            TestHost.Reset();
            string u = Uid();
            Config.Db.ExecSql("INSERT INTO SIMAGE (ID, NAME) VALUES ('" + u + "1', 'Ảnh " + u + " 1')");
            Config.Db.ExecSql("INSERT INTO SIMAGE (ID, NAME) VALUES ('" + u + "2', 'Ảnh " + u + " 2')");
            Report t = Template(Data("Table0", Text("[Table0.NAME]")), Data("Table1", Text("Mã [Table1.MA]")));
            // The dashed line separates two statements, which the test expects to fill Table0 and
            // Table1 in that order.
            string sql = "SELECT NAME FROM SIMAGE WHERE @ANH AND NAME STARTING WITH 'Ảnh " + u + "' ORDER BY NAME\r\n"
                + "<------------------------------------------------->\r\nSELECT CAST(@Ma" + u + " AS VARCHAR(20)) AS MA FROM RDB$DATABASE WHERE CAST(@Luc AS TIMESTAMP) IS NULL";
            // Only @Ma has its must-input flag set, so the first run stops with a warning naming
            // its label and opens no preview.
            AddReport("Nhiều câu " + u, "", sql, t, "@ANH;Ảnh;ADVLOOKUP;SIMAGE", "@Ma" + u + ";Mã số;TEXT;;1", "@Luc;Lúc;DATETIME");
            ReportRunner r = Open();
            Select(r, "Nhiều câu " + u);
            Assert.Null(Run(r));
            Assert.Equal(new[] { "Warning: Mời bạn nhập thông tin [Mã số]" }, TestHost.Messages);

            Inputs(r)["@Ma" + u].EditValue = "M-" + u;
            // With @Luc null, CAST(NULL AS TIMESTAMP) IS NULL holds, so the second statement
            // returns its one row.
            Inputs(r)["@Luc"].EditValue = null;
            Assert.Equal(new[] { "Ảnh " + u + " 1", "Ảnh " + u + " 2", "Mã M-" + u }, Run(r));
            // An empty image lookup lets every image through; choosing only the second id narrows
            // Table0 to that row.
            Inputs(r)["@ANH"].EditValue = new List<string> { u + "2" };
            Assert.Equal(new[] { "Ảnh " + u + " 2", "Mã M-" + u }, Run(r));
        }

        [Fact]
        public void KeyFormatsTakeConfiguredDecimalsAndBraceTextsBecomeQueryValues()
        {
            TestHost.Reset();
            string u = Uid();
            // SL plus the suffix holds 3 decimals and DONGIA holds 2; the texts below use these
            // bracketed names as formats and expect n3 and a dollar-prefixed n2.
            Config.Db.ExecSql("INSERT INTO SCONFIG (NAME, INTVALUE) VALUES ('SL" + u + "', 3)");
            Config.Db.ExecSql("UPDATE OR INSERT INTO SCONFIG (NAME, INTVALUE) VALUES ('DONGIA', 2) MATCHING (NAME)");
            // A query that fails: its text stays as written and one warning names the object,
            // txtSai.
            TextObject bad = Text("{SELECT NOPE FROM RDB$DATABASE}");
            bad.Name = "txtSai";
            Report t = Template(Band<ReportTitleBand>(Text("{SELECT TEXTVALUE FROM SCONFIG WHERE NAME = 'CompanyTaxCode'}"),
                Text("{SELECT 'Kho ' || CAST(@Kho" + u + " AS VARCHAR(20)) FROM RDB$DATABASE}"), bad),
                Data("Table0", Text("[Table0.QTY]", "[SL" + u + "]"), Text("[Table0.PRICE]", "[DONGIA]")));
            AddReport("Định dạng " + u, "", "SELECT 1234.5 AS QTY, 1234.5 AS PRICE FROM RDB$DATABASE", t, "@Kho" + u + ";Kho;TEXT");
            ReportRunner r = Open();
            Select(r, "Định dạng " + u);
            Inputs(r)["@Kho" + u].EditValue = "Số 1";
            List<string> texts = Run(r);
            // The config rows are removed before the asserts, so a failing assert does not leave
            // them behind.
            Config.Db.ExecSql("DELETE FROM SCONFIG WHERE NAME IN ('SL" + u + "', 'DONGIA')");

            Assert.Equal(new[] { "0100000000", "Kho Số 1", "{SELECT NOPE FROM RDB$DATABASE}", 1234.5m.ToString("n3"), "$" + 1234.5m.ToString("n2") }, texts);
            Assert.StartsWith("Warning: Lỗi tại đối tượng: txtSai" + Environment.NewLine, TestHost.Messages.Single());
        }

        [Fact]
        public void WithReportRolesOnlyTheGroupsReportsRunAndUndesignedOnesAreRefused()
        {
            TestHost.Reset();
            string u = Uid();
            string allowed = AddReport("Được xem " + u, "", "", null);
            AddReport("Không được " + u, "", "", null);
            // The group may see only the first report; setting UseReportRole makes the next
            // connect turn the check on.
            Config.Db.ExecSql("INSERT INTO SREPORTROLE (SGROUPUSERID, SREPORTID, MODE) VALUES ('NHOM" + u + "', '" + allowed + "', 1)");
            Config.Db.ExecSql("UPDATE SCONFIG SET INTVALUE = 1 WHERE NAME = 'UseReportRole'");
            Host.MainForm other = new Host.MainForm();
            try
            {
                // A separate main form is connected only to read the flag from the config table
                // into the static Plugin.UseReportRole.
                new Plugin().Connect(other);
                Assert.True(Plugin.UseReportRole);
                ReportRunner r = Open();
                AsNewUser("NHOM" + u, 30, () =>
                {
                    Select(r, "Không được " + u);
                    Assert.Null(Run(r));
                    Select(r, "Được xem " + u);
                    // Even the allowed report does not run, because it has no template.
                    Assert.Null(Run(r));
                });
            }
            finally
            {
                // The flag is static and in the database, so both are reset even if an assert
                // fails, or later tests would run with roles on.
                Config.Db.ExecSql("UPDATE SCONFIG SET INTVALUE = 0 WHERE NAME = 'UseReportRole'");
                Plugin.UseReportRole = false;
                other.Dispose();
            }
            Assert.Equal(new[] { "Warning: Bạn không có quyền truy cập chức năng này", "Warning: Báo cáo này chưa được thiết kế mẫu" }, TestHost.Messages);
        }

        [Fact]
        public void DeveloperMenuAfterPasswordAddsRenamesDeletesFoldersAndRemovingNeedsFull()
        {
            TestHost.Reset();
            string u = Uid();
            string parent = AddFolder("Cây " + u);
            AddReport("Gỡ " + u, parent, "", null);
            ReportRunner r = Open();
            Select(r, "Cây " + u);
            ToolStripMenuItem dev = Item(Menu(r).Items, "Công cụ cho nhà phát triển");
            // The developer items stay hidden until the menu is opened with Ctrl+Shift held.
            Assert.False(dev.Available);
            TestHost.WithCtrlShift(() => Menu(r));
            Assert.True(dev.Available);
            // Stands in for the name prompt, so each new folder gets this name.
            No1TreeTable.InputHandler = (caption, text) => "Con " + u;
            try
            {
                // A wrong password gives a warning and adds no folder.
                TestHost.WhenShown<GUI.PasswordConfirm>(f => { f.txtPassword.Text = "sai"; f.btnOK.PerformClick(); });
                Item(dev.DropDownItems, "Thêm thư mục").PerformClick();
                Assert.Equal(new[] { "Warning: Mật khẩu không đúng" }, TestHost.Messages);
                Assert.Equal(0, Count("Con " + u));
                // The menu is reopened with Ctrl+Shift before the second try.
                TestHost.WithCtrlShift(() => Menu(r));
                TestHost.WhenShown<GUI.PasswordConfirm>(f => { f.txtPassword.Text = "admin"; f.btnOK.PerformClick(); });
                Item(dev.DropDownItems, "Thêm thư mục").PerformClick();
            }
            finally
            {
                No1TreeTable.InputHandler = null;
            }
            // The new folder goes under the selected folder, with ITEMTYPE 0 as AddFolder writes
            // folders.
            Assert.Equal(new object[] { parent, 0 }, Config.Db.GetFirstRow("SELECT PARENTID, ITEMTYPE FROM SREPORT WHERE NAME = 'Con " + u + "'").ItemArray);
            Menu(r);
            // After the right password the developer items stay available without Ctrl+Shift.
            Assert.True(dev.Available);

            TreeView tv = Tree(r).tvMain;
            Item(dev.DropDownItems, "Đổi tên").PerformClick();
            TestHost.Find<TextBox>(tv).Single().Text = "Đổi " + u;
            // Ending the label edit without cancelling commits the name typed into the tree's edit
            // box.
            tv.SelectedNode.EndEdit(false);
            Assert.Equal(1, Count("Đổi " + u));
            Item(dev.DropDownItems, "Xóa").PerformClick();
            // Delete asks a yes/no question and the folder is gone afterwards.
            Assert.Equal("YesNo: Bạn có chắc chắn muốn xóa [Đổi " + u + "] không?", TestHost.Messages.Last());
            Assert.Equal(0, Count("Đổi " + u));

            Select(r, "Gỡ " + u);
            ToolStripMenuItem rem = Item(Menu(r).Items, "Xóa báo cáo");
            // A user with status 0 and no group is refused removal, and the report stays.
            AsNewUser("", 0, () => rem.PerformClick());
            Assert.Equal("Warning: Bạn không có quyền sử dụng chức năng này", TestHost.Messages.Last());
            Assert.Equal(1, Count("Gỡ " + u));
            rem.PerformClick();
            Assert.Equal(0, Count("Gỡ " + u));
        }

        [Fact]
        public void RpExportImportRoundTripRemakesTheFolderAndNoToTheDuplicateStops()
        {
            TestHost.Reset();
            string u = Uid();
            string dir = Path.Combine(Path.GetTempPath(), "rt-runner-" + u);
            Directory.CreateDirectory(Path.Combine(dir, "all"));
            string folder = AddFolder("Xuất " + u);
            string id = AddReport("Tệp " + u, folder, "SELECT 1 AS A FROM RDB$DATABASE", Template(Band<ReportTitleBand>(Text("Mẫu " + u))), "@A" + u + ";A;TEXT");
            DbMapping.SREPORTRow old = new DbMapping.SREPORTRow(id);
            ReportRunner r = Open();
            Select(r, "Tệp " + u);
            ToolStripItemCollection menu = Menu(r).Items;
            string file = Path.Combine(dir, "Tệp " + u + ".rp");
            WhenFile(file);
            Item(menu, "Ghi báo cáo ra file").PerformClick();
            WhenFolder(Path.Combine(dir, "all"));
            Item(menu, "Ghi tất cả báo cáo ra file").PerformClick();
            // Writing one report and writing all of them must give the same bytes for that report.
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Path.Combine(dir, "all", "Tệp " + u + ".rp")));

            // Both the report and its folder are deleted, so the import has to recreate the
            // folder.
            Config.Db.ExecSql("DELETE FROM SREPORT WHERE ID IN ('" + id + "', '" + folder + "')");
            WhenFile(file);
            Item(menu, "Cài đặt báo cáo từ file").PerformClick();
            DbMapping.SREPORTRow row = new DbMapping.SREPORTRow(Config.Db.GetFirstField("SELECT ID FROM SREPORT WHERE NAME = 'Tệp " + u + "'").ToString());
            Assert.Equal(new object[] { old.SQL, old.TEMPLATE, old.PARAMS }, new object[] { row.SQL, row.TEMPLATE, row.PARAMS });
            Assert.Equal("Xuất " + u, Node(Tree(r), "Tệp " + u).Parent.Text);

            // Answering No to the duplicate prompt stops the import, so the count stays at one.
            TestHost.Answer = DialogResult.No;
            WhenFile(file);
            Item(menu, "Cài đặt báo cáo từ file").PerformClick();
            Assert.Equal(new[] { "YesNo: Báo cáo này đã tồn tại, bạn có muốn cài đặt nữa không?" }, TestHost.Messages);
            Assert.Equal(1, Count("Tệp " + u));
            Directory.Delete(dir, true);
        }
    }

    /// <summary>Helpers of these tests: rows, templates, the manager page, its trees and dialogs.</summary>
    internal static class Runner
    {
        public static string Uid()
        {
            // The first eight hex digits of a new GUID.
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        public static T F<T>(object owner, string field)
        {
            return TestHost.Field<T>(owner, field);
        }

        public static No1TreeTable Tree(ReportRunner r)
        {
            return F<No1TreeTable>(r, "tvReport");
        }

        public static ReportRunner Open()
        {
            // Clicks the report toolbar button; the page it opens is the only control of the
            // selected tab.
            TestHost.Main.Toolbar.Items[0].PerformClick();
            return (ReportRunner)TestHost.Main.Controls.OfType<TabControl>().Single().SelectedTab.Controls[0];
        }

        public static int Count(string name)
        {
            return ConvertTo.Int(Config.Db.GetFirstField("SELECT COUNT(*) FROM SREPORT WHERE NAME = '" + name + "'"));
        }

        public static string AddFolder(string name)
        {
            // Folders are rows with ITEMTYPE 0; reports from AddReport use 1.
            DbMapping.SREPORTRow row = new DbMapping.SREPORTRow { NAME = name, ITEMTYPE = 0, PARENTID = "", SORTORDER = "0" };
            row.Update();
            return row.ID;
        }

        // parameters: "NAME;NOTE;CONTROL[;TABLE[;1 for MUSTINPUT]]", written as ReportAe writes them.
        public static string AddReport(string name, string parentId, string sql, Report template, params string[] parameters)
        {
            // The parameter table is written as XML under the table name Table, one row per
            // parameter.
            DataTable dt = new DataTable("Table") { Columns = { "NAME", "NOTE", "CONTROL", "TABLE", { "MUSTINPUT", typeof(bool) } } };
            // Two extra semicolons make the optional fields exist: "@A;A;TEXT" splits into five
            // parts with TABLE and MUSTINPUT empty, while "@M;M;TEXT;;1" gives MUSTINPUT "1", so
            // true.
            foreach (string[] f in parameters.Select(p => (p + ";;").Split(';'))) dt.Rows.Add(f[0], f[1], f[2], f[3], f[4] == "1");
            StringWriter sw = new StringWriter();
            dt.WriteXml(sw);
            MemoryStream ms = new MemoryStream();
            // With no template the TEMPLATE bytes are empty.
            if (template != null) template.Save(ms);
            DbMapping.SREPORTRow row = new DbMapping.SREPORTRow { NAME = name, ITEMTYPE = 1, PARENTID = parentId, SORTORDER = "1",
                SQL = ConvertTo.ByteArr(sql), PARAMS = ConvertTo.ByteArr(sw.ToString()), TEMPLATE = ms.ToArray() };
            row.Update();
            return row.ID;
        }

        // Runs action signed in as a new non-admin user of the group with the STATUS (30 is active).
        public static void AsNewUser(string group, int status, Action action)
        {
            string old = DbConfig.UserID;
            DbConfig.UserID = Uid();
            // The new user row is inserted under the fresh id, not an admin, with the given group
            // and status.
            Config.Db.ExecSql("INSERT INTO SUSER (ID, NAME, ISADMIN, STATUS, SGROUPUSERID) VALUES ('" + DbConfig.UserID + "', 'NV', 0, " + status + ", '" + group + "')");
            try
            {
                action();
            }
            finally
            {
                // The previous id comes back even when action throws.
                DbConfig.UserID = old;
            }
        }

        public static Report Template(params BandBase[] bands)
        {
            Report report = new Report();
            report.Pages.Add(new ReportPage());
            // One page, with the bands added in the order given.
            foreach (BandBase b in bands) report.Pages[0].AddChild(b);
            return report;
        }

        public static T Band<T>(params ReportComponentBase[] objects) where T : BandBase, new()
        {
            T band = new T();
            foreach (ReportComponentBase o in objects) band.Objects.Add(o);
            // Each object gets a different Top, rising in argument order.
            for (int i = 0; i < objects.Length; i++) objects[i].Top = i;
            return band;
        }

        public static DataBand Data(string source, params ReportComponentBase[] objects)
        {
            DataBand band = Band<DataBand>(objects);
            // Only the name is set; the runner is expected to fill a source of that name from the
            // report's query.
            band.DataSource = new DataSourceBase { Name = source };
            return band;
        }

        public static TextObject Text(string text, string format = null)
        {
            // The second argument is kept as the format string as is.
            return new TextObject { Text = text, Format = format == null ? null : new CustomFormat { Format = format } };
        }

        // Clicks "Hiển thị": the printed texts of the preview it opens (then closed), or null if none opens.
        public static List<string> Run(ReportRunner r)
        {
            // The preview is closed after its texts are read, so runs leave no windows open.
            ReportViewer v = Viewer(() => F<ToolStripButton>(r, "tsbExe").PerformClick());
            List<string> texts = v == null ? null : Texts(v);
            if (v != null) v.Close();
            return texts;
        }

        public static ReportViewer DoubleClick(ReportRunner r, string text)
        {
            // A point 5 pixels inside the node's bounds, turned into screen coordinates for
            // xdotool.
            Point p = Tree(r).tvMain.PointToScreen(Node(Tree(r), text).Bounds.Location + new Size(5, 5));
            // A real double click, two clicks 80 ms apart, sent through xdotool.
            return Viewer(() => Xdotool("mousemove " + p.X + " " + p.Y + " click --repeat 2 --delay 80 1"));
        }

        // The preview window that action opens, once prepared, or null.
        private static ReportViewer Viewer(Action action)
        {
            // Windows open before action are excluded, so only a viewer it opens is found.
            List<ReportViewer> before = Application.OpenForms.OfType<ReportViewer>().ToList();
            action();
            // Polls up to 50 times 20 ms, about one second, until the new viewer is visible and
            // has at least one prepared page.
            for (int i = 0; i < 50; i++)
            {
                TestHost.Pump(20);
                ReportViewer v = Application.OpenForms.OfType<ReportViewer>().FirstOrDefault(f => f.Visible && !before.Contains(f));
                if (v != null && F<Report>(v, "rpt").PreparedPages.Count > 0) return v;
            }
            return null;
        }

        public static List<string> Texts(ReportViewer viewer)
        {
            // Texts of all prepared pages in page order.
            return F<Report>(viewer, "rpt").PreparedPages.SelectMany(p => p.Texts).ToList();
        }

        // A real Esc key press (xdotool) with the pointer over the window.
        public static void PressEscape(Form form)
        {
            // The window is activated and pumped so that it has focus when the key arrives.
            form.Activate();
            TestHost.Pump(100);
            Xdotool("mousemove " + (form.Left + form.Width / 2) + " " + (form.Top + form.Height / 2) + " key Escape");
            // Waits up to 25 times 20 ms for the window to be disposed.
            for (int i = 0; i < 25 && !form.IsDisposed; i++) TestHost.Pump(20);
        }

        private static void Xdotool(string args)
        {
            // Blocks until xdotool exits, so the input has been sent before pumping starts.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdotool", args) { UseShellExecute = false }).WaitForExit();
        }

        public static TreeNode Node(No1TreeTable tree, string text)
        {
            // Searches the whole tree depth first and takes the first node with that text; it
            // throws when none matches.
            return All(tree.tvMain.Nodes).First(n => n.Text == text);
        }

        private static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            // Each node comes before its children, depth first.
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
        }

        // Selects the node on the "Tất cả" tab, which loads the report's inputs.
        public static void Select(ReportRunner r, string text)
        {
            F<ComponentFactory.Krypton.Navigator.KryptonNavigator>(r, "tabMain").SelectedIndex = 1;
            // The pump lets the tab switch load the tree before the node is looked up.
            TestHost.Pump(50);
            Tree(r).tvMain.SelectedNode = Node(Tree(r), text);
        }

        public static Dictionary<string, INo1Control> Inputs(ReportRunner r)
        {
            // Keyed by each parameter row's NAME, such as "@FromDate".
            return F<Dictionary<DataRow, INo1Control>>(r, "lstControls").ToDictionary(p => p.Key["NAME"].ToString(), p => p.Value);
        }

        // Shows and closes the tree's context menu; its opening builds and sets the items.
        public static ContextMenuStrip Menu(ReportRunner r)
        {
            ContextMenuStrip menu = Tree(r).tvMain.ContextMenuStrip;
            menu.Show(Tree(r), new Point(5, 5));
            TestHost.Pump(50);
            menu.Close();
            return menu;
        }

        public static ToolStripMenuItem Item(ToolStripItemCollection items, string text)
        {
            // Single throws when no item or more than one has the text.
            return items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
        }

        // Runs action on the next file or folder dialog that opens (Mono draws them as forms).
        private static void WhenDialog(Action<CommonDialog> action)
        {
            // Mono's file dialogs open in their last folder, else the desktop, and stop at a message
            // box when that folder is missing.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            // Must be called before the click that opens the dialog: the click blocks while the
            // dialog is modal, and this timer keeps ticking in the dialog's message loop.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // Dialogs are found by the type name of their form.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "DialogForm");
                if (form == null) return;
                // Disposed on the first hit, so action runs on one dialog only.
                timer.Dispose();
                // The form's owner field holds the dialog object whose private controls the
                // actions use.
                action((CommonDialog)Private(form, "owner"));
            };
            timer.Start();
        }

        public static void WhenFile(string path)
        {
            WhenDialog(d =>
            {
                ((ComboBox)Private(d, "fileNameComboBox")).Text = path;
                ((Button)Private(d, "openSaveButton")).PerformClick();
            });
        }

        // Opens the folder browser's nodes (Desktop, My Computer, /, ...) down to path, selects it, clicks OK.
        public static void WhenFolder(string path)
        {
            WhenDialog(d =>
            {
                TreeNode node = ((TreeView)Private(d, "folderBrowserTreeView")).Nodes[0];
                while ((string)Private(node, "realPath") != path)
                {
                    node.Expand();
                    // "/" is listed on its own, since "/" plus "/" would not be a prefix of the
                    // path.
                    node = node.Nodes.Cast<TreeNode>().First(n => new[] { "MyComputer://", "/", path }.Contains(Private(n, "realPath")) || path.StartsWith(Private(n, "realPath") + "/"));
                }
                node.TreeView.SelectedNode = node;
                ((Button)Private(d, "okButton")).PerformClick();
            });
        }

        // A private field of owner's type or of a base type.
        private static object Private(object owner, string name)
        {
            Type t = owner.GetType();
            while (t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance) == null) t = t.BaseType;
            return t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }
}
