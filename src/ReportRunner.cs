/*
 * Lets the user pick a stored report from an SREPORT tree, fill in its parameters, and then either
 * open the FastReport designer or run and show the report. There are two ways to pick: the full
 * tree, or a folder list paired with a list of that folder's reports. Every selection handler ends
 * in LoadReport, which sets oldReportRow and lstControls. The toolbar buttons, the date-preset
 * menu and AddSystemVar all read those two fields, and the buttons stay disabled until LoadReport
 * enables them. Parameter values are kept by name in dtSave, read once from Data\Report.dat and
 * written back after each successful run. The full tree's context menu also exports reports to .rp
 * files and imports them back; ExportReport writes the binary fields in the same order
 * itmAdd_Click reads them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using No1Lib.Sys;
using No1Lib.Utils;
using No1Lib.Db;
using Reporting.GUI;

namespace Reporting
{
    public partial class ReportRunner : UserControl
    {
        /// <summary>
        /// Makes LoadLastParam read the saved-parameter file only on its first call; later calls
        /// reuse what dtSave already holds.
        /// </summary>
        private bool firstLoad = true;
        /// <summary>
        /// Name/Value rows for every parameter ever run, keyed by parameter name only, so reports
        /// that use the same parameter name share one saved value.
        /// </summary>
        private DataTable dtSave;
        /// <summary>
        /// Row of the report that is currently loaded. LoadReport compares its ID to skip
        /// rebuilding, and the design and run actions read ID, SQL and NAME from it.
        /// </summary>
        private DbMapping.SREPORTRow oldReportRow;
        private DataTable oldDatatable;
        /// <summary>
        /// Maps each parameter row from the report's PARAMS XML to the input control built for it.
        /// It is null until the first report loads, which SaveLastParam and SetEditValue check for.
        /// </summary>
        private Dictionary<DataRow, INo1Control> lstControls;
        private FastReport.Report report;
        private ToolStripMenuItem itmAdd;
        private ToolStripMenuItem itmSave;
        private ToolStripMenuItem itmRem;
        private ToolStripMenuItem itmFolder;
        private ToolStripMenuItem mnuAdd;
        private ToolStripMenuItem mnuEdit;
        private ToolStripMenuItem mnuAddFolder;
        private ToolStripMenuItem mnuRename;
        private ToolStripMenuItem mnuDelete;
        private ToolStripMenuItem itmSaveAll;
        private string LastReportID = "";
        private string CaptionBeforeLoad = "";
        /// <summary>
        /// Set by tvReport_OnDataChanged so the next LoadReport rebuilds even when the report ID
        /// has not changed; LoadReport clears it again.
        /// </summary>
        private bool dataChanged = false;

        public ReportRunner()
        {
            // The designer sets tvReport editable and without auto-load, so here it is made
            // read-only and filled explicitly. Tree editing is turned on later only through
            // CanAccess.
            InitializeComponent();
            tvReport.ReadOnly = true;
            tvReport.LoadData();
            // Double-clicking a report in either report list runs it; tvGroup holds only folders,
            // so it gets no handler.
            tvReport.tvMain.DoubleClick += new EventHandler(tvMain_DoubleClick);
            tvDetail.tvMain.DoubleClick += new EventHandler(tvMain_DoubleClick);
            // Gán menu
            for (int i = 1; i <= 12; i++)
            {
                // Builds the twelve month entries under the month item. Tag holds the month number
                // 1 to 12, which itm_Click reads back.
                ToolStripMenuItem itm = new ToolStripMenuItem("Tháng " + i.ToString());
                itm.Tag = i;
                itm.Click += new EventHandler(itm_Click);
                thángToolStripMenuItem.DropDownItems.Add(itm);
            }
            // dtSave must exist before LoadLastParam calls ReadXml into it.
            dtSave = PrepareDataTable();
        }

        /// <summary>
        /// Sets the date range to the whole chosen month of the database date's year. With Tag 2 in
        /// a leap year this gives 1 Feb to 29 Feb, because the 1st of the next month minus one day
        /// is the last day.
        /// </summary>
        void itm_Click(object sender, EventArgs e)
        {
            var y = Config.Db.DbDate;
            var tungay = new DateTime(y.Year, (int) (sender as ToolStripMenuItem).Tag, 1);
            SetEditValue(tungay, tungay.AddMonths(1).AddDays(-1));
        }

        /// <summary>
        /// DoubleClick carries no coordinates, so the node is found by hit-testing the current
        /// cursor position. A double-click on empty space finds no node and does nothing.
        /// </summary>
        void tvMain_DoubleClick(object sender, EventArgs e)
        {
            TreeView tv = sender as TreeView;
            TreeNode node = tv.GetNodeAt(tv.PointToClient(Cursor.Position));
            if (node == null) return;
            // The tree that classifies the node follows the active tab, so a folder never triggers
            // a run; only report nodes do.
            if ((tabMain.SelectedPage == pageAll ? tvReport : tvDetail).GetNodeType(node) == TreeItemType.DATA)
            {
                tsbExe.PerformClick();
            }
        }

        private DataTable PrepareDataTable()
        {
            // WriteXml needs a table name. The fixed name "Data" also lets ReadXml load the saved
            // file back into the same table.
            return new DataTable() { TableName = "Data", Columns = { { "Name", typeof(string) }, { "Value", typeof(object) } } };
        }

        /// <summary>
        /// Inserts or updates one dtSave row per current parameter name, then rewrites the whole
        /// file, so values from earlier reports stay in it.
        /// </summary>
        private void SaveLastParam()
        {
            if (lstControls == null) return;
            foreach (var row in lstControls.Keys)
            {
                var name = row["Name"].ToString();
                var ctl = lstControls[row];
                // Single quotes are doubled so a name containing one still forms a valid
                // DataTable.Select filter.
                var dr = dtSave.Select("Name='" + name.Replace("'", "''") + "'");
                if (dr.Length == 0)
                {
                    var drNew = dtSave.NewRow();
                    drNew["Name"] = name;
                    drNew["Value"] = ctl.EditValue;
                    dtSave.Rows.Add(drNew);
                }
                else
                {
                    dr[0]["Value"] = ctl.EditValue;
                }
            }
            // A failed write, such as a missing Data folder, is ignored; the values then survive
            // only in memory for this session.
            try
            {
                dtSave.WriteXml(Application.StartupPath + @"\Data\Report.dat");
            }
            catch
            { }
        }

        private void LoadLastParam()
        {
            // Data\Report.dat is read once; each input whose name has a saved value starts from it.
            try
            {
                // The flag is cleared before reading, so if the file is missing or unreadable the
                // read is not tried again this session.
                if (firstLoad)
                {
                    firstLoad = false;
                    dtSave.ReadXml(Application.StartupPath + @"\Data\Report.dat");
                }
                foreach (var row in lstControls.Keys)
                {
                    var dr = dtSave.Select("Name='" + row["Name"].ToString().Replace("'", "''") + "'");
                    // A saved DBNull value is skipped, so the control keeps the default that
                    // CreateParamControl gave it.
                    if (dr.Length > 0 && dr[0]["Value"] != DBNull.Value) lstControls[row].EditValue = dr[0]["Value"];
                }
            }
            catch
            { }
        }

        private void LoadReport(string ID)
        {
            // An empty or null ID (nothing selected) changes nothing.
            if (string.IsNullOrEmpty(ID)) return;
            btnDatePresets.Visible = false;
            DbMapping.SREPORTRow r = new DbMapping.SREPORTRow(ID);
            // Re-selecting the report that is already loaded keeps the current inputs and what the
            // user typed, unless tvReport_OnDataChanged has set dataChanged.
            if (oldReportRow != null && r.ID == oldReportRow.ID && !dataChanged) return;
            oldReportRow = r;
            // The columns are declared before ReadXml so the PARAMS XML loads into a known schema;
            // MUSTINPUT is read as bool rather than text.
            DataTable data = new DataTable("Table");
            oldDatatable = data;
            data.Columns.Add("NAME", typeof(string));
            data.Columns.Add("NOTE", typeof(string));
            data.Columns.Add("CONTROL", typeof(string));
            data.Columns.Add("TABLE", typeof(string));
            data.Columns.Add("MUSTINPUT", typeof(bool));
            string sParam = ConvertTo.StringEx(r.PARAMS);
            System.IO.StringReader tr = new System.IO.StringReader(sParam);
            data.ReadXml(tr);
            lblReportName.Text = r.NAME;
            lblDesc.Text = r.NOTE;
            // The input controls are created in pnParam, and saved values are applied only after
            // they exist.
            lstControls = InternalUtils.CreateParamControl(ID, pnParam, data);
            LoadLastParam();
            // Check for date range
            if (data.Select("NAME='@FromDate' OR NAME='@ToDate'").Length == 2)
            {
                // Each date picker is narrowed by the button width plus 5 (22 + 5 = 27 pixels with
                // the designer size). The preset button is placed 5 pixels right of the first
                // picker found, on the same row.
                bool first = true;
                foreach (var ctl in lstControls.Values)
                {
                    if (ctl is No1DatePicker)
                    {
                        (ctl as Control).Width -= btnDatePresets.Width + 5;
                        if (first)
                        {
                            btnDatePresets.Top = (ctl as Control).Top;
                            btnDatePresets.Left = (ctl as Control).Left + (ctl as Control).Width + 5;
                            first = false;
                        }
                    }
                }
                btnDatePresets.Visible = true;
            }
            else
            {
                btnDatePresets.Visible = false;
            }
            // The toolbar actions become usable only once oldReportRow and lstControls are set,
            // because both handlers dereference them.
            tsbDesign.Enabled = true;
            tsbExe.Enabled = true;
            dataChanged = false;
        }

        private void tvReport_OnFocusedNodeChanged(TreeNode node, DataRow r, string ID, TreeItemType type)
        {
            // Load SREPORT của cái nào thì chon cái đó
            if (type == TreeItemType.DATA && node != null)
            {
                // Only selections in the full tree update LastReportID, which
                // tabMain_SelectedPageChanged uses when switching back to that tab.
                LastReportID = ID;
                LoadReport(ID);
            }
        }

        /// <summary>
        /// Checks the user's role for the report function and shows the warning itself, so callers
        /// only need to return when it is false.
        /// </summary>
        private bool CanEdit
        {
            get
            {
                if (DbUtils.GetRole(DbMapping.Functions.CM.Báocáo) < RoleMode.FULL)
                {
                    Msg.ShowWarning("Bạn không có quyền sử dụng chức năng này");
                    return false;
                }
                return true;
            }
        }

        public static bool CanLogin(string ReportID)
        {
            // Any role above NONE allows running; when it fails the no-rights message is shown
            // before returning false.
            bool ret = GetRole(ReportID) > RoleMode.NONE;
            if (!ret)
            {
                UiUtils.ShowNoRightsToAccess();
            }
            return ret;
        }

        /// <summary>
        /// Admin users get ADMIN at once, and users with a STATUS other than 30 get NONE. Everyone
        /// else gets the Mode of the first SREPORTROLE row that links their user group to the
        /// report. Any exception, such as a failed query or cast, returns NONE.
        /// </summary>
        public static RoleMode GetRole(string ReportID)
        {
            try
            {
                var user = new DbMapping.SUSERRow(DbConfig.UserID);
                if (user.ISADMIN != 0) return RoleMode.ADMIN;
                if (user.STATUS != 30) return RoleMode.NONE; // Nếu user bị xóa
                string sql = "SELECT FIRST 1 Mode FROM SUSER "
                    + " INNER JOIN SREPORTROLE ON SUSER.SGROUPUSERID = SREPORTROLE.SGROUPUSERID "
                    + " WHERE SUSER.ID = @UserID AND SREPORTROLE.SREPORTID = @ReportID";
                var cmd = Config.Db.GetCommand(sql);
                cmd.Parameters.Add("@UserID", FirebirdSql.Data.FirebirdClient.FbDbType.VarChar).Value = DbConfig.UserID;
                cmd.Parameters.Add("@ReportID", FirebirdSql.Data.FirebirdClient.FbDbType.VarChar).Value = ReportID;
                object mode = Config.Db.GetFirstField(cmd);
                return (RoleMode)ConvertTo.Int(mode);
            }
            catch
            {
                return RoleMode.NONE;
            }
        }

        private void tsbDesign_Click(object sender, EventArgs e)
        {
            // The per-report role check applies only when Plugin.UseReportRole is on; designing
            // needs FULL, while running only needs more than NONE.
            if (Plugin.UseReportRole)
            {
                if (GetRole(oldReportRow.ID) < RoleMode.FULL)
                {
                    UiUtils.ShowNoRightsToAccess();
                    return;
                }
            }

            var sql = ConvertTo.StringEx(oldReportRow.SQL);
            DataSet ds = null;
            // The Working dialog runs the report SQL with the current inputs. If it is cancelled,
            // ds stays null and the designer does not open.
            var working = new GUI.Working(oldReportRow.ID, lstControls, sql);
            if (working.ShowDialog() == DialogResult.OK)
            {
                ds = working.ds;
            }
            if (ds == null) return;

            // Nạp mẫu mặc định
            var rpt = new FastReport.Report();
            try
            {
                var tpl = new DbMapping.SREPORTRow(oldReportRow.ID).TEMPLATE;
                if (tpl != null && tpl.Length > 0)
                {
                    var ms = new System.IO.MemoryStream();
                    ms.Write(tpl, 0, tpl.Length);
                    ms.Seek(0, System.IO.SeekOrigin.Begin);
                    // The host form's caption is saved before Load and restored after it, so any
                    // caption change made during loading does not stick.
                    CaptionBeforeLoad = FindForm().Text;
                    rpt.Load(ms);
                    FindForm().Text = CaptionBeforeLoad;
                }
            }
            catch
            { }

            // Apply sysvar
            AddSystemVar(rpt, lstControls, true);
            InternalUtils.AddParameter(rpt);

            // Nạp dữ liệu
            InternalUtils.SetDataSource(rpt, ds, oldReportRow.NAME, lstControls);
            var des = InternalUtils.MainForm.CreatePage<ReportDesigner>("Thiết kế báo cáo");
            // The last flag tells the designer whether the SREPORT table has a WEBPARAMS column.
            des.SetData(rpt, oldReportRow.ID, oldReportRow.NAME, oldReportRow.Row.Table.Columns["WEBPARAMS"] != null, lstControls, ds);
        }

        /// <summary>
        /// The order matters. The role check and a template check come first, then loading the
        /// template. AddSystemVar runs the {…} text queries at this point, before the data dialog,
        /// so they run even if the user cancels. The data query follows, and the parameters are
        /// saved only after data arrives.
        /// </summary>
        private void tsbExe_Click(object sender, EventArgs e)
        {
            try
            {
                if (Plugin.UseReportRole)
                {
                    if (!CanLogin(oldReportRow.ID)) return;
                }

                // The row is read fresh from the database so a template saved in the designer
                // since selection is used.
                var row = new DbMapping.SREPORTRow(oldReportRow.ID);
                var tpl = row.TEMPLATE;
                if (tpl == null || tpl.Length == 0)
                {
                    Msg.ShowWarning("Báo cáo này chưa được thiết kế mẫu");
                    return;
                }
                report = new FastReport.Report();
                var rp = new ReportViewer(report);
                rp.Text = "Báo cáo - " + row.NAME;
                var ms = new System.IO.MemoryStream();
                ms.Write(tpl, 0, tpl.Length);
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                report.Load(ms);
                // Add SystemVar
                AddSystemVar(report, lstControls, false);
                InternalUtils.AddParameter(report);
                // Thêm biến logo
                ReportProcessor.PutLogo(report);
                var sql = ConvertTo.StringEx(row.SQL);
                DataSet ds = null;
                var working = new GUI.Working(row.ID, lstControls, sql);
                if (working.ShowDialog() == DialogResult.OK)
                {
                    ds = working.ds;
                }
                if (ds == null) return;
                InternalUtils.SetDataSource(report, ds, row.NAME, lstControls);
                InternalUtils.ApplyNumFormat(report);
                // Parameter values are persisted only for runs that actually produced data.
                SaveLastParam();
                rp.Show();
            }
            catch (Exception ex)
            {
                Msg.ShowWarning("Lỗi khi hiển thị báo cáo" + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// For each parameter, adds a report system variable holding a display string. It also adds
        /// a typed parameter with the raw value to cmd, which is later used to run {…} text
        /// objects. The row's Name and Control are read with different casing from the NAME and
        /// CONTROL columns; DataRow name lookup ignores case, so they resolve to the same columns.
        /// </summary>
        internal static void AddSystemVar(FastReport.Report report, Dictionary<DataRow, INo1Control> lstControls, bool design)
        {
            var cmd = Config.Db.GetCommand("");
            foreach (var row in lstControls.Keys)
            {
                var par = new FastReport.Data.SystemVariable();
                par.Name = row["Name"].ToString();
                var controlType = row["Control"].ToString();
                var edit = lstControls[row];
                switch (controlType)
                {
                    case "DECIMAL":
                    case "INT":
                        var nupd = edit as No1NumericUpDown;
                        // "@YEAR" (hard code oh well)
                        if (par.Name.ToUpper() == "@YEAR")
                        {
                            // Plain ToString keeps a year value free of group separators.
                            par.Value = nupd.Value.ToString();
                        }
                        else
                        {
                            // Other numbers use the "n" format with the control's decimal places,
                            // so 1234.5 with 2 places shows as 1,234.50 under an English culture.
                            par.Value = nupd.Value.ToString("n" + nupd.DecimalPlaces.ToString());
                        }
                        cmd.Parameters.Add(par.Name, FirebirdSql.Data.FirebirdClient.FbDbType.Decimal).Value = nupd.Value;
                        break;
                    case "DATE":
                    case "DATETIME":
                        var dpk = edit as No1DatePicker;
                        var format = dpk.ShowTime ? "dd/MM/yyyy HH:mm" : "dd/MM/yyyy";
                        // An empty date picker gives an empty string for display, while the
                        // command parameter receives the null EditValue.
                        par.Value = dpk.EditValue == null ? "" : ((DateTime)dpk.EditValue).ToString(format);
                        cmd.Parameters.Add(par.Name, dpk.ShowTime ? FirebirdSql.Data.FirebirdClient.FbDbType.TimeStamp : FirebirdSql.Data.FirebirdClient.FbDbType.Date).Value = dpk.EditValue;
                        break;
                    case "TEXT":
                        var txt = edit as No1TextBox;
                        par.Value = txt.Text;
                        cmd.Parameters.Add(par.Name, FirebirdSql.Data.FirebirdClient.FbDbType.VarChar).Value = txt.Text;
                        break;
                    case "LOOKUP":
                    case "CUSTOMLOOKUP":
                        // An empty lookup shows a fixed all-items label. Otherwise NAME is fetched
                        // from the table named in the row's TABLE column, with double quotes
                        // doubled so the identifier stays quoted.
                        if (edit.EditValue == null || edit.EditValue.ToString().Length == 0) par.Value = "Tất cả";
                        else
                        {
                            var table = row["TABLE"].ToString();
                            var lookupCmd = Config.Db.GetCommand("SELECT NAME FROM \"" + table.Replace("\"", "\"\"") + "\" WHERE ID = @ID");
                            lookupCmd.Parameters.Add("@ID", FirebirdSql.Data.FirebirdClient.FbDbType.VarChar).Value = edit.EditValue.ToString();
                            var re = Config.Db.GetFirstField(lookupCmd);
                            if (re == null) par.Value = "";
                            else par.Value = re.ToString();
                        }
                        cmd.Parameters.Add(par.Name, FirebirdSql.Data.FirebirdClient.FbDbType.VarChar).Value = edit.EditValue == null ? "" : edit.EditValue.ToString();
                        break;
                }
                // Every parameter row adds a variable, even an unlisted control type, which gets
                // neither a value nor a command parameter.
                report.Dictionary.SystemVariables.Add(par);
            }

            // Add user
            var un = new FastReport.Data.SystemVariable();
            un.Name = "User đăng nhập";
            // No logged-in ID gives an empty name without a database lookup.
            un.Value = DbConfig.UserID.Length == 0 ? "" : new DbMapping.SUSERRow(DbConfig.UserID).NAME;
            report.Dictionary.SystemVariables.Add(un);

            // Add SqlText 
            if (!design)
            {
                int i = 0;
                // Any text object whose whole text is wrapped in braces is treated as a SQL query.
                // The query runs with all parameter values and returns a single value.
                foreach (FastReport.Base c in report.AllObjects)
                {
                    if (c is FastReport.TextObject)
                    {
                        FastReport.TextObject t = c as FastReport.TextObject;
                        string text = t.Text;
                        if (text.StartsWith("{") && text.EndsWith("}"))
                        {
                            try
                            {
                                FastReport.Data.Parameter p = new FastReport.Data.Parameter("@sqlParam" + i.ToString());
                                // The counter advances before the query runs, so a failing object
                                // still uses up its number; the names are @sqlParam0, @sqlParam1
                                // and so on.
                                i++;
                                cmd.CommandText = text.Substring(1, text.Length - 2);
                                p.Value = Config.Db.GetFirstField(cmd);
                                report.Dictionary.SystemVariables.Add(p);
                                // The object's text becomes a bracket expression, so FastReport
                                // prints the query result in place of the SQL.
                                t.Text = "[" + p.Name + "]";
                            }
                            catch (Exception ex)
                            {
                                // Each failing object gets its own warning, and the loop continues
                                // with the rest.
                                Msg.ShowWarning("Lỗi tại đối tượng: " + c.Name + Environment.NewLine + ex.Message);
                            }
                        }
                    }
                }

            }
        }

        void tvReport_OnDataChanged(object sender, EventArgs e)
        {
            // reload
            dataChanged = true;
            tvReport_OnFocusedNodeChanged(null, null, oldReportRow == null ? "" : oldReportRow.ID, oldReportRow == null ? TreeItemType.FOLDER : TreeItemType.DATA);
        }

        void tvReport_OnContextMenuShowing(ContextMenuStrip menu, TreeNode node, DataRow r, string ID, TreeItemType type)
        {
            // The items are built once, on the first showing, and reused afterwards, so they are
            // attached to the menu instance passed in that first time.
            if (!added)
            {
                itmFolder = new ToolStripMenuItem("Công cụ cho nhà phát triển");
                menu.Items.Add(itmFolder);
                mnuAdd = new ToolStripMenuItem("Thêm báo cáo");
                mnuAdd.Click += new EventHandler(mnuAdd_Click);
                itmFolder.DropDownItems.Add(mnuAdd);
                mnuEdit = new ToolStripMenuItem("Sửa báo cáo");
                mnuEdit.Click += new EventHandler(mnuEdit_Click);
                itmFolder.DropDownItems.Add(mnuEdit);
                mnuAddFolder = new ToolStripMenuItem("Thêm thư mục");
                itmFolder.DropDownItems.Add(mnuAddFolder);
                mnuAddFolder.Click += new EventHandler(mnuAddFolder_Click);
                mnuRename = new ToolStripMenuItem("Đổi tên");
                mnuRename.Click += new EventHandler(mnuRename_Click);
                itmFolder.DropDownItems.Add(mnuRename);
                ToolStripSeparator sep = new ToolStripSeparator();
                itmFolder.DropDownItems.Add(sep);
                mnuDelete = new ToolStripMenuItem("Xóa");
                mnuDelete.Click += new EventHandler(mnuDelete_Click);
                itmFolder.DropDownItems.Add(mnuDelete);
                sep = new ToolStripSeparator();
                menu.Items.Add(sep);
                itmAdd = new ToolStripMenuItem("Cài đặt báo cáo từ file", Properties.Resources.plus_circle);
                menu.Items.Add(itmAdd);
                itmAdd.Click += new EventHandler(itmAdd_Click);
                itmSave = new ToolStripMenuItem("Ghi báo cáo ra file", Properties.Resources.disk_black);
                menu.Items.Add(itmSave);
                itmSave.Click += new EventHandler(itmSave_Click);
                itmSaveAll = new ToolStripMenuItem("Ghi tất cả báo cáo ra file", Properties.Resources.saveAll);
                menu.Items.Add(itmSaveAll);
                itmSaveAll.Click += new EventHandler(itmSaveAll_Click);
                sep = new ToolStripSeparator();
                menu.Items.Add(sep);
                itmRem = new ToolStripMenuItem("Xóa báo cáo", Properties.Resources.cross_circle);
                menu.Items.Add(itmRem);
                itmRem.Click += new EventHandler(itmRem_Click);
                added = true;
            }

            // The developer submenu shows once the password has been accepted, or while Ctrl and
            // Shift are both held when the menu opens.
            itmFolder.Visible = developerEnabled || ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) && ((Control.ModifierKeys & Keys.Control) == Keys.Control);
            // Exporting and deleting apply to a single report, so both are disabled on folders.
            itmSave.Enabled = type == TreeItemType.DATA;
            itmRem.Enabled = type == TreeItemType.DATA;
        }

        private void itmSaveAll_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fd = new FolderBrowserDialog();

            // All report nodes are gathered first and then exported in tree order. The first
            // export that throws stops the ones after it and shows one warning.
            if (fd.ShowDialog() == DialogResult.OK)
            {
                List<TreeNode> lst = new List<TreeNode>();
                foreach (TreeNode n in tvReport.tvMain.Nodes)
                {
                    LoadNode(n, lst);
                }
                try
                {
                    foreach (TreeNode n in lst)
                    {
                        string id = tvReport.GetID(n);
                        string fileName = n.Text + ".rp";
                        // Characters invalid in a file name become '_'. Reports with the same text
                        // map to one file, and the later export replaces the earlier one.
                        foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                        {
                            fileName = fileName.Replace(c, '_');
                        }
                        fileName = fd.SelectedPath + "\\" + fileName;
                        ExportReport(id, fileName);
                    }
                }
                catch (Exception ex)
                {
                    Msg.ShowWarning("Không thể xuất file." + Environment.NewLine + ex.Message);
                }
            }
        }

        /// <summary>
        /// Depth-first, parent before children. Only report nodes are collected, but folders are
        /// still walked so nested reports are found.
        /// </summary>
        private void LoadNode(TreeNode node, List<TreeNode> lst)
        {
            if (tvReport.GetNodeType(node) == TreeItemType.DATA)
            {
                lst.Add(node);
            }
            if (node.Nodes.Count > 0)
            {
                foreach (TreeNode n in node.Nodes)
                    LoadNode(n, lst);
            }
        }

        /// <summary>
        /// The password is asked only once per control instance; after that, developer actions pass
        /// and tree nodes can be renamed in place.
        /// </summary>
        private bool CanAccess()
        {
            if (developerEnabled) return true;
            PasswordConfirm pc = new PasswordConfirm();
            if (pc.ShowDialog() == DialogResult.OK)
            {
                developerEnabled = true;
                tvReport.tvMain.LabelEdit = true;
                return true;
            }
            else return false;
        }

        void mnuDelete_Click(object sender, EventArgs e)
        {
            if (!CanAccess())
                return;
            // The same delete as itmRem_Click, but gated by the developer password instead of the
            // role check.
            tvReport.DoDelete(true);
        }

        void mnuRename_Click(object sender, EventArgs e)
        {
            if (!CanAccess())
                return;
            if (tvReport.tvMain.SelectedNode != null) tvReport.tvMain.SelectedNode.BeginEdit();
        }

        void mnuAddFolder_Click(object sender, EventArgs e)
        {
            if (!CanAccess())
                return;
            tvReport.DoAddFolder(false);
        }

        void mnuEdit_Click(object sender, EventArgs e)
        {
            if (!CanAccess())
                return;
            tvReport.DoEdit();
        }

        void mnuAdd_Click(object sender, EventArgs e)
        {
            if (!CanAccess())
                return;
            tvReport.DoAddItem(false);
        }

        void itmRem_Click(object sender, EventArgs e)
        {
            // Deleting from the main menu needs FULL role on the report function, and CanEdit
            // shows the warning itself.
            if (!CanEdit)
                return;
            tvReport.DoDelete(true);
        }

        /// <summary>
        /// Writes the .rp layout that itmAdd_Click reads back in the same order: name, parent
        /// folder name, SQL, template, PARAMS and image ID. The strings carry their own length
        /// prefix. The three byte arrays are preceded by an explicit Int32 length, because writing
        /// a byte array adds no length of its own.
        /// </summary>
        private void ExportReport(string ID, string fileName)
        {
            if (System.IO.File.Exists(fileName)) System.IO.File.Delete(fileName);
            var row = new DbMapping.SREPORTRow(ID);
            using (System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create))
            {
                System.IO.BinaryWriter bw = new System.IO.BinaryWriter(fs, Encoding.UTF8);
                bw.Write(row.NAME);
                // Only the parent's name is stored, not its ID. Import finds or creates the folder
                // by that name, and a top-level report stores an empty name.
                string paName = "";
                if (row.PARENTID.Length > 0)
                {
                    var parent = new DbMapping.SREPORTRow(row.PARENTID);
                    paName = parent.NAME;
                }
                bw.Write(paName);
                bw.Write(row.SQL.Length);
                bw.Write(row.SQL);
                bw.Write(row.TEMPLATE.Length);
                bw.Write(row.TEMPLATE);
                bw.Write(row.PARAMS.Length);
                bw.Write(row.PARAMS);
                bw.Write(row.SIMAGEID);
                bw.Flush();
                fs.Flush();
                fs.Close();
            }
        }

        void itmSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog sf = new SaveFileDialog();
            sf.Filter = "Reporting file (*.rp)|*.rp";
            if (sf.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Exports whatever node is selected in the full tree; the item is enabled only
                    // when that node is a report.
                    ExportReport(tvReport.SelectedID, sf.FileName);
                }
                catch (Exception ex)
                {
                    Msg.ShowError("Không thể ghi file" + Environment.NewLine + ex.Message);
                }
            }
        }

        void itmAdd_Click(object sender, EventArgs e)
        {
            if (!CanEdit)
                return;
            OpenFileDialog of = new OpenFileDialog();
            of.Multiselect = true;
            of.Filter = "Reporting file (*.rp)|*.rp";
            if (of.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Each file is read in exactly the field order ExportReport writes, and each
                    // imported file triggers a tree reload.
                    foreach (var fileName in of.FileNames)
                    {
                        using (System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open))
                        {
                            System.IO.BinaryReader br = new System.IO.BinaryReader(fs, Encoding.UTF8);
                            string name = br.ReadString();
                            string folder = br.ReadString();
                            int sqlLength = br.ReadInt32();
                            byte[] sql = br.ReadBytes(sqlLength);
                            int templateLength = br.ReadInt32();
                            byte[] tpl = br.ReadBytes(templateLength);
                            int paramsLength = br.ReadInt32();
                            byte[] param = br.ReadBytes(paramsLength);
                            string img = br.ReadString();
                            // Kiểm tra xem đã có chưa
                            if (DbUtils.IsDataExists("SREPORT", "NAME", name, ""))
                            {
                                // Declining ends the whole import: any later files are not read,
                                // and the tree is not reloaded for this file.
                                if (Msg.ShowYesNo("Báo cáo này đã tồn tại, bạn có muốn cài đặt nữa không?") != DialogResult.Yes) return;
                            }
                            // Tạo thư mục
                            var folderID = Config.Db.GetFirstField("SELECT ID FROM SREPORT WHERE NAME = '" + folder.Replace("'", "''") + "'");
                            if (folderID == null || folderID == DBNull.Value)
                            {
                                var sort = No1TreeTable.GetSortOrder("", "SREPORT");
                                var folderRow = new DbMapping.SREPORTRow();
                                folderRow.ITEMTYPE = (int)TreeItemType.FOLDER;
                                folderRow.NAME = folder;
                                folderRow.AUTOID = DbUtils.GetMaxAutoID("SREPORT");
                                folderRow.SORTORDER = sort;
                                folderRow.Update();
                                folderID = folderRow.ID;
                            }
                            var sort1 = No1TreeTable.GetSortOrder(folderID.ToString(), "SREPORT");
                            var row = new DbMapping.SREPORTRow();
                            row.ITEMTYPE = (int)TreeItemType.DATA;
                            row.NAME = name;
                            row.AUTOID = DbUtils.GetMaxAutoID("SREPORT");
                            var p = new DbMapping.SREPORTRow(folderID.ToString());
                            row.PARENTID = folderID.ToString();
                            // PARENTDIR is the parent's AUTOID followed by a colon, for example
                            // 12:, matching a report placed directly under a top-level folder.
                            row.PARENTDIR = p.AUTOID + ":";
                            row.SORTORDER = sort1;
                            row.PARAMS = param;
                            row.SIMAGEID = img;
                            row.SQL = sql;
                            row.TEMPLATE = tpl;
                            row.Update();
                        }
                        tvReport.LoadData();
                    }
                }
                catch (Exception)
                {
                    // Files imported before the failure stay in the database; the reload shows
                    // them.
                    Msg.ShowError("Không thể cài đặt file");
                    tvReport.LoadData();
                }
            }
        }

        /// <summary>
        /// Searches only top-level nodes and their direct children. A top-level node that has
        /// children is never matched itself, and the first match in tree order is selected.
        /// </summary>
        internal void SelectByCaption(string caption)
        {
            if (string.IsNullOrEmpty(caption)) return;
            foreach (TreeNode node in tvReport.tvMain.Nodes)
            {
                if (node.Nodes.Count > 0)
                {
                    foreach (TreeNode node1 in node.Nodes)
                    {
                        if (node1.Text == caption)
                        {
                            tvReport.tvMain.SelectedNode = node1;
                            return;
                        }
                    }
                }
                else if (node.Text == caption)
                {
                    tvReport.tvMain.SelectedNode = node;
                    return;
                }
            }
        }

        private void btnCloseFolder_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the date-preset menu just below the button's bottom-left corner.
                contextMenuStrip1.Show(btnDatePresets.PointToScreen(new Point(0, btnDatePresets.Height)));
            }
            catch
            { }
        }

        private void từTrướcNgàyHômNayToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void hômNayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var today = Config.Db.DbDate;
            SetEditValue(today, today);
        }

        private void SetEditValue(DateTime tuNgay, DateTime denNgay)
        {
            if (lstControls == null) return;
            foreach (var row in lstControls.Keys)
            {
                var edit = lstControls[row];
                if (edit is No1DatePicker)
                {
                    if (row["NAME"].ToString() == "@FromDate")
                        edit.EditValue = tuNgay;
                    if (row["NAME"].ToString() == "@ToDate")
                        edit.EditValue = denNgay;
                }
            }
        }

        private void hômQuaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var yesterday = Config.Db.DbDate.AddDays(-1);
            SetEditValue(yesterday, yesterday);
        }

        private void tuầnNàyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var dateTime = Config.Db.DbDate;
            // DayOfWeek counts Sunday as 0, so the week runs Sunday to Saturday. A Wednesday (3)
            // steps back 3 days to Sunday, and the end is Sunday plus 6.
            dateTime = dateTime.AddDays(-(int)dateTime.DayOfWeek);
            SetEditValue(dateTime, dateTime.AddDays(6));
        }

        private void tuầnTrướcToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var dateTime = Config.Db.DbDate;
            // The same Sunday start, moved back another 7 days, gives the previous
            // Sunday-to-Saturday week.
            dateTime = dateTime.AddDays(-(int)dateTime.DayOfWeek - 7);
            SetEditValue(dateTime, dateTime.AddDays(6));
        }

        private void thángNàyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var dateTime = Config.Db.DbDate;
            // Subtracting Day - 1 days lands on the 1st; a 15th steps back 14. The end is the 1st
            // of the next month minus one day.
            dateTime = dateTime.AddDays(-(dateTime.Day - 1));
            SetEditValue(dateTime, dateTime.AddMonths(1).AddDays(-1));
        }

        private void thángTrướcToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var dateTime = Config.Db.DbDate;
            // Going to the 1st before AddMonths(-1) avoids clamping: from 31 March this yields 1
            // Feb, not 28 Feb.
            dateTime = dateTime.AddDays(-(dateTime.Day - 1)).AddMonths(-1);
            SetEditValue(dateTime, dateTime.AddMonths(1).AddDays(-1));
        }

        private void quýNàyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var today = Config.Db.DbDate;
            // (Month - 1) / 3 * 3 + 1 gives the quarter's first month: August gives 7 / 3 * 3 + 1
            // = 7, so the range is 1 July to 30 September.
            var quarter = new DateTime(today.Year, (today.Month - 1) / 3 * 3 + 1, 1);
            SetEditValue(quarter, quarter.AddMonths(3).AddDays(-1));
        }

        private void quýTrướcToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var today = Config.Db.DbDate;
            // Three months back from the current quarter's start; in January this reaches 1
            // October of the previous year.
            var quarter = new DateTime(today.Year, (today.Month - 1) / 3 * 3 + 1, 1).AddMonths(-3);
            SetEditValue(quarter, quarter.AddMonths(3).AddDays(-1));
        }

        private void nămNayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // These two year presets start from DateTime.Today, the local clock, while the other
            // presets use Config.Db.DbDate.
            var dateTime = DateTime.Today;
            // Subtracting DayOfYear - 1 days gives 1 January; the end is the next 1 January minus
            // one day.
            dateTime = dateTime.AddDays(-(dateTime.DayOfYear - 1));
            SetEditValue(dateTime, dateTime.AddYears(1).AddDays(-1));
        }

        private void nămNgoáiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var dateTime = DateTime.Today;
            dateTime = dateTime.AddDays(-(dateTime.DayOfYear - 1)).AddYears(-1);
            SetEditValue(dateTime, dateTime.AddYears(1).AddDays(-1));
        }

        /// <summary>
        /// Set once CanAccess accepts the password, and read by the context menu to show the
        /// developer submenu.
        /// </summary>
        private bool developerEnabled = false;
        /// <summary>
        /// Records that tvReport_OnContextMenuShowing has already built its items.
        /// </summary>
        private bool added = false;

        private void tvGroup_CustomLoadData(object sender, CustomLoadDataArgs e)
        {
            // Narrows the tree's existing filter to folders only.
            e.Where += " AND ITEMTYPE = " + ((int)TreeItemType.FOLDER).ToString();
        }

        private void tvGroup_OnFocusedNodeChanged(TreeNode node, DataRow r, string ID, TreeItemType type)
        {
            // Each change of folder reloads the report list; tvDetail_CustomLoadData reads the
            // newly selected folder ID.
            tvDetail.LoadData();
        }

        private void tvDetail_CustomLoadData(object sender, CustomLoadDataArgs e)
        {
            // The whole filter is replaced: reports with STATUS 30 directly under the selected
            // folder, and an empty parent ID when no folder is selected.
            e.Where = "STATUS = 30 AND PARENTID = '" + (tvGroup.SelectedID ?? "").Replace("'", "''") + "' AND ITEMTYPE = " + ((int)TreeItemType.DATA).ToString();
        }

        private void tvDetail_OnFocusedNodeChanged(TreeNode node, DataRow r, string ID, TreeItemType type)
        {
            // Loads the report directly without updating LastReportID, so that field keeps
            // tracking the full-tree tab only.
            LoadReport(ID);
        }

        /// <summary>
        /// Switching tabs reloads the report selected on the newly shown tab. The ID check in
        /// LoadReport skips the rebuild when that report is already loaded.
        /// </summary>
        private void tabMain_SelectedPageChanged(object sender, EventArgs e)
        {
            if (tabMain.SelectedPage == pageAll)
            {
                LoadReport(LastReportID);
            }
            else
            {
                LoadReport(tvDetail.SelectedID);
            }
        }

    }
}
