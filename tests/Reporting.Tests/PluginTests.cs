/*
 * Checks, through xUnit, what Plugin.Connect adds to a host main form: the report toolbar button
 * with its add/edit form registration, and the user-query table that a Ctrl+Shift connect creates.
 * Both tests start from TestHost.Reset so the shared main form is in a known state.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using No1Lib.Sys;
using No1Lib.Utils;
using Xunit;

namespace Reporting.Tests
{
    /// <summary>What Connect adds to the host, and the user-query table.</summary>
    public class PluginTests
    {
        [Fact]
        public void ConnectAddsTheReportButtonBeforeTheHostsLastTwoItemsAndRegistersTheReportForm()
        {
            TestHost.Reset();
            Host.MainForm main = TestHost.Main;
            string[] items = main.Toolbar.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
            // Only the first item is the report button; the other two come from the host, so the
            // button is inserted ahead of them.
            Assert.Equal(new[] { "Báo cáo", "Giới thiệu", "Thoát" }, items);
            Assert.Equal(typeof(ReportAe), Config.GetAddEditType("SREPORT").FormType);

            main.Toolbar.Items[0].PerformClick();
            Assert.IsType<ReportRunner>(main.Controls.OfType<TabControl>().Single().SelectedTab.Controls[0]);
        }

        [Fact]
        public void CtrlShiftAtConnectCreatesTheUserQueryTableAndTheNextConnectPutsItsMenuItemFirst()
        {
            TestHost.Reset();
            Host.MainForm first = TestHost.Main;
            // Drops the table so the first connect below runs against a database without it.
            if (ConvertTo.Int(Config.Db.GetFirstField("SELECT COUNT(*) FROM rdb$relations WHERE rdb$relation_name = 'SUSERREQUEST'")) > 0)
                Config.Db.ExecSql("DROP TABLE SUSERREQUEST");

            Host.MainForm main = new Host.MainForm();
            main.Show();
            new Plugin().Connect(main);
            // Without Ctrl+Shift and without the table, connect shows no message.
            Assert.Empty(TestHost.Messages);

            TestHost.WithCtrlShift(() => new Plugin().Connect(main));
            Assert.Contains("Info: Cập nhật truy vấn theo yêu cầu thành công", TestHost.Messages);
            // The connect that creates the table still leaves the management menu empty; only the
            // next connect adds the item.
            Assert.Equal(0, main.ManagementItem.DropDownItems.Count);

            new Plugin().Connect(main);
            Assert.Equal("Truy vấn theo yêu cầu", main.ManagementItem.DropDownItems[0].Text);
            main.Close();
        }
    }
}
