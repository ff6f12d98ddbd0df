using System;
using System.Linq;
using System.Windows.Forms;
using No1Lib.Sys;
using Xunit;

namespace Reporting.Tests
{
    /// <summary>Job 1 and 2: what Connect adds to the host, and the user-query table.</summary>
    public class PluginTests
    {
        [Fact]
        public void ConnectAddsTheReportButtonBeforeTheHostsLastTwoItemsAndRegistersTheReportForm()
        {
            TestHost.Reset();
            Host.MainForm main = TestHost.Main;
            string[] items = main.Toolbar.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
            Assert.Equal(new[] { "Báo cáo", "Giới thiệu", "Thoát" }, items);
            Assert.Equal(typeof(ReportAe), Config.GetAddEditType("SREPORT").FormType);

            main.Toolbar.Items[0].PerformClick();
            Assert.IsType<ReportRunner>(main.Controls.OfType<TabControl>().Single().SelectedTab.Controls[0]);
        }
    }
}
