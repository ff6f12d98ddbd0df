/*
 * Turns report parameter definitions into input controls, runs the report's queries with the
 * values entered, and prepares FastReport reports for display. CreateParamControl builds and lays
 * out one control per parameter row and returns them keyed by row. GetFilteredData reads that same
 * dictionary through GetCommand to bind query parameters, and either hands the work to a handler
 * found through No1System or runs each script itself. SetDataSource, AddParameter and
 * ApplyNumFormat then put the DataSet, company details and number formats on a report. The static
 * event fields are shared hooks, and each passes its arguments as an object array in the sender
 * slot.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Data.Common;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

using FirebirdSql.Data.FirebirdClient;
using No1Lib.Sys;
using No1Lib.Db;
using No1Lib.MiscControl;
using No1Lib.Utils;

namespace Reporting
{
    class InternalUtils
    {
        #region Report Related
        /// <summary>
        /// When set, this is called for each parameter row before the built-in switch. The handler
        /// may store an INo1Control in the last array slot, and any non-null value there replaces
        /// the built-in control for that row.
        /// </summary>
        internal static EventHandler OnCustomCreateControl;//args: { rptID, name, control, table, tooltip, control }
        /// <summary>
        /// Raised by SetDataSource before the DataSet is registered, so a subscriber can still
        /// change its tables.
        /// </summary>
        internal static EventHandler OnReportBinding;//args: { report, dataset, name, lstControls }
        /// <summary>
        /// Raised for every created control, custom or built-in, before its label is made and it is
        /// positioned.
        /// </summary>
        internal static EventHandler OnAfterCreateControl;//args: { rptID, name, control, table, tooltip, control obj }

        #region Automatic control create
        /// <summary>
        /// Works in two passes. The first creates and stacks each control. The second, once the
        /// widest label is known, gives every label that width so all inputs start in one column.
        /// </summary>
        internal static Dictionary<DataRow, INo1Control> CreateParamControl(string ReportID, Control parent, DataTable dt)
        {
            Dictionary<DataRow, INo1Control> ret = new Dictionary<DataRow, INo1Control>();
            // Earlier controls are removed from the parent, so calling this again replaces the
            // whole set rather than appending to it.
            parent.Controls.Clear();

            int Width = parent.Width;
            int Delta = 6;
            int inYCount = 0;
            int CtrlLeft = 0;

            DateTime CrDate = Config.Db.DbDate;

            foreach (DataRow row in dt.Rows)
            {
                string name = row["NAME"].ToString();
                string note = row["NOTE"].ToString();
                string ctltype = row["CONTROL"].ToString();
                string tablename = row["TABLE"].ToString();
                bool mustinput = ConvertTo.Bool(row["MUSTINPUT"]);

                INo1Control control = null;

                //create control
                if (OnCustomCreateControl != null)
                {
                    object[] args = new object[6] { ReportID, name, ctltype, tablename, note, null };
                    OnCustomCreateControl(args, null);
                    // The value in the last slot must implement INo1Control or this cast throws.
                    control = (INo1Control)args[5];
                }

                if (control == null)
                {
                    // An unrecognised control type leaves control null, so that row gets no label,
                    // takes no vertical slot and is left out of the result.
                    switch (ctltype)
                    {
                        case "DECIMAL":
                        case "INT":
                            No1NumericUpDown ctrl2 = new No1NumericUpDown();
                            ctrl2.DecimalPlaces = ctltype == "INT" ? 0 : 2;
                            ctrl2.Maximum = 999999999999;
                            control = ctrl2;

                            // The name is compared upper-cased, so @Year also matches. The
                            // separator is turned off so the year has no digit grouping.
                            if (name.ToUpper() == "@YEAR")
                            {
                                ctrl2.Value = DateTime.Today.Year;
                                ctrl2.ThousandsSeparator = false;
                            }

                            if (name.ToUpper() == "@MONTH")
                            {
                                ctrl2.Value = DateTime.Today.Month;
                                ctrl2.ThousandsSeparator = false;
                            }
                            break;
                        case "CHECKBOX":
                            control = new No1CheckBox() { BackColor = Color.Transparent, Text = note };
                            break;
                        case "DATE":
                        case "DATETIME":
                            No1DatePicker ctrl3 = new No1DatePicker();
                            // AddDays(1 - Day) moves back to the first of the month: on day 17 it
                            // adds -16. @FromDate must match exactly, while any name starting with
                            // @ToDate gets the database date.
                            if (name == "@FromDate") ctrl3.EditValue = CrDate.AddDays(1 - CrDate.Day);
                            if (name.StartsWith("@ToDate")) ctrl3.EditValue = CrDate;
                            control = ctrl3;

                            ctrl3.ShowTime = ctltype == "DATETIME";

                            break;
                        case "TEXT":
                            control = new No1TextBox();
                            break;
                        case "CUSTOMLOOKUP":
                            No1CustomLookup ctrl5 = new No1CustomLookup();
                            ctrl5.TableName = tablename;

                            Control cl = ctrl5.Controls[0];
                            // The context goes on the inner control's Tag because the outer
                            // control's Tag is later overwritten with its label. The search
                            // handler receives this array as sender.
                            cl.Tag = new object[] { name, ctltype, tablename, note, ctrl5, ReportID, parent, ret };
                            EventHandler evt = No1System.GetObject("FFFF", "FFFG") as EventHandler;
                            if (evt != null)
                            {
                                ctrl5.OnCustomSearch += delegate(ref bool Handled) {
                                    CancelEventArgs e2 = new CancelEventArgs() { Cancel = false };
                                    evt(ctrl5.Controls[0].Tag, e2);
                                    if (e2.Cancel) Handled = true;
                                };
                            }

                            control = ctrl5;
                            break;
                        case "LOOKUP":
                            No1LookupEdit ctrl6 = new No1LookupEdit();
                            ctrl6.ShowManagementMenuItem = false;
                            // With no table name, the lookup stays empty and gets no default
                            // value.
                            if (tablename.Length > 0)
                            {
                                ctrl6.LoadData(tablename);
                                ctrl6.LoadDefaultValue();
                            }
                            control = ctrl6;
                            break;
                        case "ADVLOOKUP":
                            AdvLookup ctrl7 = new AdvLookup();

                            // The handler receives a list holding the table name. If it appends a
                            // List<CategoryTable> as the second item, each category is added;
                            // anything else there is ignored.
                            EventHandler handler = No1System.GetObject("FFFF", "REPORT_ADV_FILTER_CATEGORY_NEEDED") as EventHandler;
                            if (handler != null)
                            {
                                List<object> para = new List<object>();
                                para.Add(tablename);
                                handler(para, null);
                                if (para.Count > 1)
                                {
                                    List<CategoryTable> cats = para[1] as List<CategoryTable>;
                                    if (cats != null && cats.Count > 0)
                                        foreach (CategoryTable c in cats) ctrl7.AddCategoryTable(c);
                                }
                            }

                            ctrl7.Table = tablename;
                            control = ctrl7;
                            break;
                    }
                }

                //create lbl and set control props
                if (control != null)
                {
                    if (OnAfterCreateControl != null)
                    {
                        OnAfterCreateControl(new object[] { ReportID, name, ctltype, tablename, note, control }, null);
                    }

                    Label lbl = new Label();
                    lbl.Text = note; lbl.AutoSize = true; lbl.Visible = false;
                    lbl.BackColor = Color.Transparent;
                    // Rows are 27 pixels apart (Delta + 21) from y = 6, so the third created
                    // control sits at 6 + 2 * 27 = 60. Skipped rows leave no gap.
                    lbl.Location = new Point(Delta, Delta + inYCount * (Delta + 21));
                    // A check box shows its own text, so its label is never added to the parent
                    // and does not widen the label column, though it still serves as the position
                    // anchor.
                    if (ctltype != "CHECKBOX")
                    {
                        parent.Controls.Add(lbl);
                        CtrlLeft = Math.Max(CtrlLeft, lbl.Width);
                    }

                    Control c2 = control as Control;
                    if (mustinput) c2.BackColor = Color.FromArgb(225, 255, 255);
                    // The size and left edge are provisional; the second pass resets width and
                    // left.
                    c2.Size = new Size(100, 21); c2.Visible = false;
                    c2.Location = new Point(lbl.Width + lbl.Left + Delta, lbl.Top);
                    // The second pass finds each label through this Tag, so the Tag must not be
                    // reused.
                    c2.Tag = lbl;
                    parent.Controls.Add(c2);

                    inYCount++;

                    ret.Add(row, control);
                }
            }

            //binding to lbl location
            foreach (INo1Control con in ret.Values)
            {
                Control c2 = (Control)con;
                Label lbl = (Label)c2.Tag;
                lbl.AutoSize = false;
                lbl.Width = CtrlLeft;

                if (c2 is No1CheckBox)
                {
                    c2.Width = parent.Width - Delta * 3;
                    c2.Left = 2 * Delta;
                }
                else
                {
                    c2.Width = parent.Width - lbl.Width - Delta * 3;
                    c2.Left = lbl.Left + lbl.Width + Delta;
                }

                lbl.Visible = true; c2.Visible = true;
            }

            return ret;
        }
        #endregion

        /// <summary>
        /// Creates a command with one parameter per control, named by NAME and typed from CONTROL.
        /// ADVLOOKUP controls add no parameter. Instead, every occurrence of their name in content
        /// is replaced with their filter text, which returns through the ref argument. Returns null
        /// after a warning if a required control is empty.
        /// </summary>
        private static FbCommand GetCommand(Dictionary<DataRow, INo1Control> lstControls, ref string content)
        {
            FbCommand cmd = Config.Db.GetCommand("");

            foreach (DataRow row in lstControls.Keys)
            {
                INo1Control ctrl = lstControls[row];

                // A DBNull MUSTINPUT counts as optional. A required value that is null or an empty
                // string stops the whole command.
                if (row["MUSTINPUT"] != DBNull.Value && (bool)row["MUSTINPUT"] && (ctrl.EditValue == null || ctrl.EditValue.ToString().Length==0))
                {
                    Msg.ShowWarning("Mời bạn nhập thông tin [" + row["Note"].ToString()+"]");
                    return null;
                }

                string name = row["NAME"].ToString();
                string type = row["CONTROL"].ToString();
                // VarChar is the default, covering TEXT, LOOKUP, CUSTOMLOOKUP and any other type.
                FbDbType fbtype = FbDbType.VarChar;
                switch (type)
                {
                    case "CHECKBOX": fbtype = FbDbType.Integer; break;
                    case "DECIMAL":
                        fbtype = FbDbType.Decimal;
                        break;
                    case "INT": fbtype = FbDbType.Integer; break;
                    case "DATE":
                    case "DATETIME": fbtype = FbDbType.TimeStamp; break;
                    case "ADVLOOKUP":
                        content = content.Replace(name, ((AdvLookup)ctrl).GetFilter());
                        continue;
                }

                object value = ctrl.EditValue;
                // Empty text types are sent as an empty string, and all other types as DBNull.
                if (value == null)
                    if (fbtype == FbDbType.VarChar || type == "LOOKUP")
                        value = "";
                    else
                        value = DBNull.Value;

                cmd.Parameters.Add(name, fbtype).Value = value;
            }

            return cmd;
        }

        /// <summary>
        /// Returns a DataSet whose tables are named Table0, Table1 and so on, or null after a
        /// warning or error message.
        /// </summary>
        internal static DataSet GetFilteredData(string ReportID, Dictionary<DataRow, INo1Control> lstControls, string sql)
        {
            try
            {
                // Each part between separator lines is a separate query and yields one table. SQL
                // with no separator runs as one script.
                string[] scripts = sql.Split(new string[] { "<------------------------------------------------->" }, StringSplitOptions.None);
                DataSet ds = new DataSet("Dataset");

                //Try Custom Data First
                HandledEventHandler evt = No1System.GetObject("FFFF", "FFFH") as HandledEventHandler;
                bool useCustom = false;

                if (evt != null)
                {
                    //Dataset, Params, Scripts, DbCommand
                    HandledEventArgs e = new HandledEventArgs() { Handled = false };
                    string content = "";
                    // content is empty here, so only the parameters are of use; a required entry
                    // left empty stops here, after its warning.
                    FbCommand cmd = GetCommand(lstControls, ref content);
                    if (cmd == null) return null;
                    // The handler receives the empty DataSet, the controls, the full unsplit SQL
                    // and the bound command. It is expected to fill the DataSet and set Handled.
                    evt(new object[] { ReportID, ds, lstControls, sql, cmd }, e);
                    if (e.Handled)
                    {
                        useCustom = true;
                    }
                }
                // If a handler ran but left Handled false, any tables it added stay ahead of the
                // script tables.
                if (!useCustom)
                {
                    foreach (string script in scripts)
                    {
                        string content = script;
                        // Each script gets a fresh command for its own ADVLOOKUP substitution. A
                        // missing required value aborts before the first query runs.
                        FbCommand cmd = GetCommand(lstControls, ref content);
                        if (cmd == null) return null;

                        cmd.CommandText = content;

                        DataTable dt = Config.Db.GetTable(cmd);
                        ds.Tables.Add(dt);
                    }
                }

                // Tables are renamed by position, replacing names from the queries or handler:
                // three scripts give Table0, Table1 and Table2.
                for (int i = 0; i < ds.Tables.Count; i++) ds.Tables[i].TableName = "Table" + i.ToString();

                return ds;
            }
            catch (Exception ex)
            {
                // Any failure, query errors included, is reported and returns null, the same
                // result as a missing required value.
                Msg.ShowError(ex.Message);
                return null;
            }
        }

        internal static void SetDataSource(FastReport.Report rpt, DataSet ds, string name, object lst)
        {
            if(OnReportBinding!=null)
            {
                OnReportBinding(new object[] { rpt, ds, name, lst }, new EventArgs());
            }

            rpt.RegisterData(ds);
            rpt.Dictionary.UpdateRelations();

            foreach (DataTable tbl in ds.Tables)
            {
                try
                {
                    // A table with no matching report data source, or any other failure here, is
                    // skipped without notice.
                    rpt.GetDataSource(tbl.TableName).Enabled = true;
                }
                catch { }
            }
        }

        /// <summary>
        /// Name, address, phone and email are each added under two names with the same value. Tax
        /// code, fax and website come from SCONFIG and become an empty string when the query
        /// returns null.
        /// </summary>
        internal static void AddParameter(FastReport.Report rpt)
        {
            FastReport.Data.SystemVariable var = new FastReport.Data.SystemVariable();
            var.Name = "Tên doanh nghiệp";
            string value = DbMapping.SystemConfig.CompanyName;
            var.Value = value;
            rpt.Dictionary.SystemVariables.Add(var);

            var = new FastReport.Data.SystemVariable();
            var.Name = "TenDoanhNghiep";
            var.Value = value;
            rpt.Dictionary.SystemVariables.Add(var);

            var = new FastReport.Data.SystemVariable();
            var.Name = "Địa chỉ doanh nghiệp";
            value = DbMapping.SystemConfig.CompanyAddress;
            var.Value = value;
            rpt.Dictionary.SystemVariables.Add(var);

            var = new FastReport.Data.SystemVariable();
            var.Name = "DiaChiDoanhNghiep";
            var.Value = value;
            rpt.Dictionary.SystemVariables.Add(var);

            var = new FastReport.Data.SystemVariable();
            var.Name = "Điện thoại doanh nghiệp";
            value = DbMapping.SystemConfig.CompanyPhone;
            var.Value = value;
            rpt.Dictionary.SystemVariables.Add(var);

            var = new FastReport.Data.SystemVariable();
            var.Name = "DienThoaiDoanhNghiep";
            var.Value = value;
            rpt.Dictionary.SystemVariables.Add(var);

            value = DbMapping.SystemConfig.CompanyEmail;
            var = new FastReport.Data.SystemVariable();
            var.Name = "Email doanh nghiệp";
            var.Value = value;
            rpt.Dictionary.SystemVariables.Add(var);

            var = new FastReport.Data.SystemVariable();
            var.Name = "EmailDoanhNghiep";
            var.Value = value;
            rpt.Dictionary.SystemVariables.Add(var);

            object obj = Config.Db.GetFirstField("SELECT TEXTVALUE FROM SCONFIG WHERE NAME = 'CompanyTaxCode'");
            value = obj == null ? "" : obj.ToString();
            var = new FastReport.Data.SystemVariable();
            var.Name = "MaSoThueDoanhNghiep";
            var.Value = value;
            rpt.Dictionary.SystemVariables.Add(var);

            obj = Config.Db.GetFirstField("SELECT TEXTVALUE FROM SCONFIG WHERE NAME = 'CompanyFax'");
            value = obj == null ? "" : obj.ToString();
            var = new FastReport.Data.SystemVariable();
            var.Name = "CompanyFax";
            var.Value = value;
            rpt.Dictionary.SystemVariables.Add(var);

            obj = Config.Db.GetFirstField("SELECT TEXTVALUE FROM SCONFIG WHERE NAME = 'CompanyWebsite'");
            value = obj == null ? "" : obj.ToString();
            var = new FastReport.Data.SystemVariable();
            var.Name = "CompanyWebsite";
            var.Value = value;
            rpt.Dictionary.SystemVariables.Add(var);
        }

        /// <summary>
        /// The text between brackets in a custom format is a key for GetDecimalPlaces, and a
        /// negative result leaves the format as it is. A format [ABC] whose key gives 3 becomes n3.
        /// The key DONGIA with 2 places becomes a dollar currency format instead.
        /// </summary>
        internal static void ApplyNumFormat(FastReport.Report rpt)
        {
            foreach (object obj in rpt.AllObjects)
            {
                if (obj is FastReport.TextObject)
                {
                    FastReport.TextObject txt = obj as FastReport.TextObject;
                    if (txt.Formats != null && txt.Formats.Count > 0)
                    {
                        for (int i = 0; i < txt.Formats.Count; i++)
                        {
                            FastReport.Format.FormatBase fmt = txt.Formats[i];
                            if (fmt is FastReport.Format.CustomFormat)
                            {
                                FastReport.Format.CustomFormat frmt = (FastReport.Format.CustomFormat)fmt;
                                if (frmt.Format.StartsWith("[") && frmt.Format.EndsWith("]"))
                                {
                                    string key = frmt.Format.Substring(1, frmt.Format.Length - 2);
                                    int decplace = No1System.GetDecimalPlaces(key);
                                    if (decplace >= 0)
                                    {
                                        if (key == "DONGIA" && decplace == 2)
                                        {
                                            FastReport.Format.CurrencyFormat currFmt = new FastReport.Format.CurrencyFormat();
                                            currFmt.CurrencySymbol = "$";
                                            currFmt.DecimalDigits = 2;
                                            txt.Formats[i] = currFmt;
                                        }
                                        else frmt.Format = "n" + decplace.ToString();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Application Related
        /// <summary>
        /// A shared static IMain reference for the reporting code; it is null until assigned.
        /// </summary>
        internal static No1Lib.PluginHelper.IMain MainForm;
        #endregion
    }
}
