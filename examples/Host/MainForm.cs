// Example host: the part of the ERP main window that the reporting plug-in needs (a toolbar, a
// management menu and pages), and the start that connects the plug-in to it.
using System;
using System.IO;
using System.Windows.Forms;
using No1Lib.PluginHelper;

namespace Host
{
    public class MainForm : Form, IMain
    {
        private readonly ToolStrip toolbar = new ToolStrip();
        private readonly ToolStripMenuItem managementItem = new ToolStripMenuItem("Quản lý");
        private readonly TabControl pages = new TabControl { Dock = DockStyle.Fill };
        public readonly IPlugin Plugin = new Reporting.Plugin();

        public MainForm()
        {
            Text = "Chương trình mẫu";
            Width = 1100;
            Height = 700;
            // The plug-in puts its button before the last two items.
            toolbar.Items.Add(new ToolStripButton("Giới thiệu", null, delegate { Plugin.About(); }));
            toolbar.Items.Add(new ToolStripButton("Thoát", null, delegate { Close(); }));
            MenuStrip menu = new MenuStrip();
            menu.Items.Add(managementItem);
            Controls.Add(pages);
            Controls.Add(toolbar);
            Controls.Add(menu);
            MainMenuStrip = menu;
        }

        public ToolStrip Toolbar
        {
            get { return toolbar; }
        }

        public ToolStripMenuItem ManagementItem
        {
            get { return managementItem; }
        }

        public T CreatePage<T>(string caption) where T : Control, new()
        {
            TabPage page = new TabPage(caption);
            T control = new T { Dock = DockStyle.Fill };
            page.Controls.Add(control);
            pages.TabPages.Add(page);
            pages.SelectedTab = page;
            return control;
        }

        /// <summary>
        /// The database and the signed-in user come from the settings (REPORTING_DB and
        /// REPORTING_USER, else Host.exe.config).
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            // The plug-in keeps its last report parameters in Data\Report.dat beside the program.
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Data"));
            MainForm form = new MainForm();
            form.Plugin.Connect(form);
            Application.Run(form);
        }
    }
}
