/*
 * Connects the reporting module to the host application through IPlugin. Connect must run first:
 * it stores the main form, registers edit forms, adds the toolbar button and reads settings that
 * the later handlers use. One example is btn, which the HideButton command hides. Other modules
 * drive reports through SendData, which unpacks a positional object array and forwards it to
 * ReportProcessor or to callbacks stored in InternalUtils. Most remaining interface members return
 * constants or do nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using No1Lib.PluginHelper;
using No1Lib.Sys;
using No1Lib.Utils;
using No1Lib.MiscControl;
using DbMapping.Functions;
using Reporting.Properties;

namespace Reporting
{
    public class Plugin : IPlugin
    {
        /// <summary>
        /// Set in Connect; itmQuery_Click and ShowReportManagement open pages through it, so they
        /// work only after Connect.
        /// </summary>
        private IMain MainForm;

        public void About()
        {
            Msg.ShowInfo("Báo cáo Thuần Việt CM");
        }

        /// <summary>
        /// Becomes true in Connect only when SCONFIG's UseReportRole INTVALUE converts to 1.
        /// Nothing here sets it back to false, so a later Connect keeps an earlier true.
        /// </summary>
        internal static bool UseReportRole = false;

        public void Connect(IMain MainForm)
        {
            this.MainForm = MainForm;
            InternalUtils.MainForm = MainForm;
            Config.RegisterAddEditType(new TableAddEditConfig("SREPORT", false, typeof(ReportAe), false));
            btn = new ToolStripButton("Báo cáo", Resources.Report);
            // Count - 2 places the button before the last two items already on the toolbar.
            MainForm.Toolbar.Items.Insert(MainForm.Toolbar.Items.Count - 2, btn);
            btn.Click += new EventHandler(btn_Click);

            object result = Config.Db.GetFirstField("SELECT INTVALUE FROM SCONFIG WHERE NAME = 'UseReportRole'");
            // The null and DBNull checks keep a missing setting from turning the flag on.
            if (result != null && result != DBNull.Value && ConvertTo.Int(result) == 1)
            {
                UseReportRole = true;
            }

            // rdb$relations is the Firebird catalog of tables and views, so the count is above
            // zero only when SUSERREQUEST exists.
            string sqlCount = "SELECT COUNT(*) FROM rdb$relations WHERE rdb$relation_name = 'SUSERREQUEST'";
            
            int count = ConvertTo.Int(Config.Db.GetFirstField(sqlCount));
            if (count > 0)
            {
                // Only when the table exists are its edit form registered and the query item put
                // at the top of the Management menu.
                Config.RegisterAddEditType(new TableAddEditConfig("SUSERREQUEST", false, typeof(SUSERREQUESTAe), false));
                ToolStripMenuItem itmQuery = new ToolStripMenuItem("Truy vấn theo yêu cầu", Resources.query);
                itmQuery.Click += itmQuery_Click;
                MainForm.ManagementItem.DropDownItems.Insert(0, itmQuery);
            }
            else if (Control.ModifierKeys == (Keys.Shift | Keys.Control))
            {
                // Holding Ctrl+Shift while the plugin connects creates the table. This branch adds
                // no menu item, so the item appears only on a later Connect that finds the table.
                string sqlCreate = "CREATE TABLE SUSERREQUEST "
                  + " (     "
                  + "   ID VARCHAR(36) NOT NULL,     "
                  + "   NAME VARCHAR(255) NOT NULL,     "
                  + "   NOTE VARCHAR(255),     "
                  + "   STATUS INTEGER NOT NULL,     "
                  + "   USERMODIFIEDID VARCHAR(36),     "
                  + "   TIMEMODIFIED TIMESTAMP,     "
                  + "   TIMECREATED TIMESTAMP,     "
                  + "   SORTORDER VARCHAR(255),     "
                  + "   USERCREATEDID VARCHAR(36) NOT NULL,     "
                  + "   PARENTID VARCHAR(36),     "
                  + "   PARENTDIR VARCHAR(255),     "
                  + "   ITEMTYPE INTEGER,     "
                  + "   AUTOID BIGINT,     "
                  + "   SODONGGIOIHAN INTEGER,     "
                  + "   SIMAGEID VARCHAR(36),     "
                  + "   SQL BLOB,     "
                  + "   \"FILTER\" BLOB,     "
                  + "   SORTBY BLOB,     "
                  + "   COLUMNS BLOB,     "
                  + "   PARAMS BLOB,     "
                  + "   CAPTIONS BLOB,     "
                  + "   GROUPBY BLOB,     "
                  + "   DETAILCOLUMNS BLOB,     "
                  + "   COCHITIET INTEGER,     "
                  + "   PRIMARY KEY (ID) "
                  + " ) ";
                Config.Db.ExecSql(sqlCreate);
                Msg.ShowInfo("Cập nhật truy vấn theo yêu cầu thành công");
            }
        }

        private void itmQuery_Click(object sender, EventArgs e)
        {
            // The query page opens only when DbUtils.CanLogin passes for CM.Báocáo.
            if (DbUtils.CanLogin(CM.Báocáo))
            {
                MainForm.CreatePage<UserRequest>("Truy vấn theo yêu cầu");
            }
        }

        private ToolStripButton btn;

        private void btn_Click(object sender, EventArgs e)
        {
            // The toolbar passes an empty caption, while ShowAndSelectReport passes the caption it
            // was sent.
            ShowReportManagement("");
        }

        private void ShowReportManagement(string caption)
        {
            // Uses the same CM.Báocáo check as the query page before opening the report page and
            // selecting the caption on it.
            if (DbUtils.CanLogin(CM.Báocáo))
            {
                ReportRunner obj = MainForm.CreatePage<ReportRunner>("Báo cáo");
                obj.SelectByCaption(caption);
            }
        }

        public string Description
        {
            get { return "Báo cáo DorviZoCM"; }
        }

        public void Disconnect()
        {

        }

        public PluginState GetState()
        {
            return PluginState.EXIT_NOTRETURN;
        }

        public string Guid
        {
            get { return "{7A623229-FE51-4c69-8D9B-585F78096F50}"; }
        }

        public void Init()
        {

        }

        public bool IsSystem
        {
            get { return false; }
        }

        public void Load()
        {

        }

        public int LoadOrder
        {
            get { return 100; }
        }

        public string ModuleName
        {
            get { return "CM"; }
        }

        public void Options()
        {

        }

        public string PluginName
        {
            get { return "DorviZo Reporting"; }
        }

        public string PluginStatus
        {
            get { return ""; }
        }

        public void Register()
        {

        }

        public string RegisteredTo
        {
            get { return ""; }
        }

        public List<ReminderObject> Reminder()
        {
            return null;
        }

        /// <summary>
        /// arr[0] names the command, and the other slots are positional. Direct casts and indexing
        /// throw when a slot has the wrong type or the array is too short. Printer name and preview
        /// flag are optional trailing slots: for the first two pairs they are at 8 and 9, so an
        /// array of length 8 gives printer "" and preview false. An unknown command does nothing
        /// and leaves obj.Return as it was.
        /// </summary>
        public void SendData(CrossDataObject obj)
        {
            object[] arr = (object[])obj.Data;
            string command = arr[0].ToString();

            switch (command)
            {
                case "ShowDesignerByDataSet":
                case "ShowReportByDataSet":
                    {
                        // Read with as, so a value that is not a DataSet becomes null instead of
                        // throwing.
                        DataSet ds = arr[1] as DataSet;
                        string name = arr[2].ToString();
                        string note = arr[3].ToString();
                        string parentid = arr[4].ToString();
                        string parentdir = arr[5].ToString();
                        Dictionary<string, object> param = (Dictionary<string, object>)arr[6];
                        ShowDialogMode dialogMode = (ShowDialogMode)arr[7];
                        string printerName = arr.Length >= 9 ? arr[8].ToString() : "";
                        bool preview = arr.Length >= 10 ? (bool)arr[9] : false;

                        // Each pair shares one call, passing true as the first argument only for
                        // the Designer name of the pair.
                        obj.Return = ReportProcessor.ShowReport(command == "ShowDesignerByDataSet", ds,
                            name, note, parentid, parentdir, param, dialogMode, printerName, preview);
                        break;
                    }
                case "ShowDesigner":
                case "ShowReport":
                    {
                        // Same layout as the DataSet pair, except that arr[1] is a report id
                        // string.
                        string reportid = arr[1].ToString();
                        string name = arr[2].ToString();
                        string note = arr[3].ToString();
                        string parentid = arr[4].ToString();
                        string parentdir = arr[5].ToString();
                        Dictionary<string, object> param = (Dictionary<string, object>)arr[6];
                        ShowDialogMode dialogMode = (ShowDialogMode)arr[7];
                        string printerName = arr.Length >= 9 ? arr[8].ToString() : "";
                        bool preview = arr.Length >= 10 ? (bool)arr[9] : false;

                        obj.Return = ReportProcessor.ShowReport(command == "ShowDesigner", reportid,
                            name, note, parentid, parentdir, param, dialogMode, printerName, preview);
                        break;
                    }
                case "ShowDesignerFromFile":
                case "ShowReportFromFile":
                    {
                        // File commands use a shorter array of report id, file name, parent
                        // directory, parameters and mode, with printer and preview at 6 and 7.
                        string reportid = arr[1].ToString();
                        string fileName = arr[2].ToString();
                        string parentdir = arr[3].ToString();
                        Dictionary<string, object> param = (Dictionary<string, object>)arr[4];
                        ShowDialogMode dialogMode = (ShowDialogMode)arr[5];
                        string printerName = arr.Length >= 7 ? arr[6].ToString() : "";
                        bool preview = arr.Length >= 8 ? (bool)arr[7] : false;

                        obj.Return = ReportProcessor.ShowReport(command == "ShowDesignerFromFile", reportid, fileName,
                            parentdir, param, dialogMode, printerName, preview);
                        break;
                    }
                case "ShowDesignerFromFileByDataSet":
                case "ShowReportFromFileByDataSet":
                    {
                        // Same layout as the file pair, except that arr[1] is a DataSet read with
                        // as.
                        DataSet ds = arr[1] as DataSet;
                        string fileName = arr[2].ToString();
                        string parentdir = arr[3].ToString();
                        Dictionary<string, object> param = (Dictionary<string, object>)arr[4];
                        ShowDialogMode dialogMode = (ShowDialogMode)arr[5];
                        string printerName = arr.Length >= 7 ? arr[6].ToString() : "";
                        bool preview = arr.Length >= 8 ? (bool)arr[7] : false;

                        obj.Return = ReportProcessor.ShowReport(command == "ShowDesignerFromFileByDataSet", ds,
                            fileName, parentdir, param, dialogMode, printerName, preview);
                        break;
                    }
                case "HideButton":
                    {
                        // Depends on btn created in Connect.
                        btn.Visible = false;
                        break;
                    }
                case "PrintDataGrid":
                    {
                        No1DataGrid grid = arr[1] as No1DataGrid;
                        ReportProcessor.PrintDataGrid(grid);
                        break;
                    }
                case "PrintDataGridView":
                    {
                        DataGridView grid = arr[1] as DataGridView;
                        ReportProcessor.PrintDataGridView(grid);
                        break;
                    }
                case "ShowReportManagement":
                    {
                        // Returns a new ReportRunner without opening a page or calling CanLogin,
                        // unlike ShowAndSelectReport.
                        obj.Return = new ReportRunner();
                        break;
                    }
                case "ShowAndSelectReport":
                    {
                        ShowReportManagement(arr[1].ToString());
                        break;
                    }
                case "RegisterCustomCreateControlHandler":
                    {
                        // Each Register command replaces the single stored handler, and a value
                        // that is not an EventHandler stores null.
                        InternalUtils.OnCustomCreateControl = arr[1] as EventHandler;
                        break;
                    }
                case "RegisterAfterCreateControlHandler":
                    {
                        InternalUtils.OnAfterCreateControl = arr[1] as EventHandler;
                        break;
                    }
                case "RegisterReportBinding":
                    {
                        InternalUtils.OnReportBinding = arr[1] as EventHandler;
                        break;
                    }
            }
        }

        /// <summary>
        /// Version and VersionStr are separate constants, so changing one does not change the
        /// other.
        /// </summary>
        public int Version
        {
            get { return 1; }
        }

        public string VersionStr
        {
            get { return "1.0.0.0"; }
        }
    }
}
