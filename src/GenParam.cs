/*
 * Builds a dialog that finds bracketed names in a FastReport report's text objects, lets the user
 * rename them, then rewrites the texts and adds matching report parameters. The constructor first
 * gathers known names into hst from three places: the report's parameters, the PARAMS XML stored
 * for this report in SREPORT, and the system variables. LoadData then walks the object tree and
 * adds one grid row per unknown name. On OK, ApplyData rewrites each text using that same hst and
 * the edited rows, and afterwards any row name not yet a parameter is added to the report
 * dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using No1Lib.Sys;
using No1Lib.Utils;
using FastReport;

namespace Reporting
{
    public partial class GenParam : Form
    {
        public GenParam(Report rpt, string SREPORTID)
        {
            InitializeComponent();
            this.SREPORTID = SREPORTID;
            this.rpt = rpt;
            // Columns are bound through DataPropertyName in the designer; without this the grid
            // would also show the Replace column.
            grMain.AutoGenerateColumns = false;

            // OldParam holds the name as written inside the brackets and Param the editable new
            // name. Replace keeps the normalized name unchanged, so ApplyData can still find the
            // row after Param was edited.
            DataTable dt = new DataTable();
            dt.Columns.Add("Param", typeof(string));
            dt.Columns.Add("OldParam", typeof(string));
            dt.Columns.Add("Replace", typeof(string));

            hst = new Hashtable();

            string Param;
            foreach (FastReport.Data.Parameter fld in rpt.Dictionary.Parameters)
            {
                // The '@' is stripped so the name matches its bracketed form. The Report-tab line
                // is appended even for a name already in hst, so a duplicate name appears twice
                // there.
                Param = fld.Name.Replace("@", "");
                if (!hst.Contains(Param)) hst.Add(Param, null);
                txtReport.AppendText("\t\t$param['" + Param + "'] = $row['" + Param + "'];" + Environment.NewLine);
            }

            DataTable tblSREPORTFIELD = new DataTable("Table");
            tblSREPORTFIELD.Columns.Add("NAME", typeof(string));
            tblSREPORTFIELD.Columns.Add("NOTE", typeof(string));
            tblSREPORTFIELD.Columns.Add("CONTROL", typeof(string));
            tblSREPORTFIELD.Columns.Add("TABLE", typeof(string));
            tblSREPORTFIELD.Columns.Add("MUSTINPUT", typeof(bool));
            try
            {
                // The id is quoted with single quotes doubled. Any exception while fetching or
                // parsing is swallowed, and the loop below then adds whatever rows were read,
                // possibly none.
                string xmlParams = No1Lib.Utils.ConvertTo.StringEx((byte[])Config.Db.GetFirstField("SELECT PARAMS FROM SREPORT WHERE ID = '" + (SREPORTID ?? "").Replace("'", "''") + "'"));
                System.IO.StringReader xmlSR = new System.IO.StringReader(xmlParams);
                tblSREPORTFIELD.ReadXml(xmlSR);
            }
            catch { }

            foreach (DataRow dr in tblSREPORTFIELD.Rows)
            {
                Param = dr["NAME"].ToString().Replace("@", "");
                if (!hst.Contains(Param)) hst.Add(Param, null);
                txtReport.AppendText("\t\t$param['" + Param + "'] = $row['" + Param + "'];" + Environment.NewLine);
            }

            // System variable names go in as they are, without removing '@'.
            foreach (FastReport.Data.SystemVariable fld in rpt.Dictionary.SystemVariables)
            {
                if (!hst.Contains(fld.Name)) hst.Add(fld.Name, null);
            }

            // LoadData runs only after hst is complete, so already known names are never offered
            // for renaming.
            LoadData(dt, rpt);
            grMain.DataSource = dt;
        }

        private FastReport.Report rpt;
        private Hashtable hst;
        private string SREPORTID;

        /// <summary>
        /// Row 0 lists base letters, and each character of row i becomes the character at position
        /// i-1 of row 0. So every letter of row 1 becomes 'a', row 11 ("đ") becomes 'd' and row 14
        /// becomes 'Y'.
        /// </summary>
        private static readonly string[] VietnameseSigns = new string[]
        {
            "aAeEoOuUiIdDyY",

            "áàạảãâấầậẩẫăắằặẳẵ",

            "ÁÀẠẢÃÂẤẦẬẨẪĂẮẰẶẲẴ",

            "éèẹẻẽêếềệểễ",

            "ÉÈẸẺẼÊẾỀỆỂỄ",

            "óòọỏõôốồộổỗơớờợởỡ",

            "ÓÒỌỎÕÔỐỒỘỔỖƠỚỜỢỞỠ",

            "úùụủũưứừựửữ",

            "ÚÙỤỦŨƯỨỪỰỬỮ",

            "íìịỉĩ",

            "ÍÌỊỈĨ",

            "đ",

            "Đ",

            "ýỳỵỷỹ",

            "ÝỲỴỶỸ"
        };

        /// <summary>
        /// Replaces marked letters with base letters, then drops every space and uppercases the
        /// character that follows one. For example "Tên khách" becomes "Ten khach" and then
        /// "TenKhach". The first character keeps its case, and a run of spaces uppercases only the
        /// next non-space.
        /// </summary>
        public static string RemoveSign4VietnameseString(string str)
        {
            //Tiến hành thay thế , lọc bỏ dấu cho chuỗi
            for (int i = 1; i < VietnameseSigns.Length; i++)
            {
                for (int j = 0; j < VietnameseSigns[i].Length; j++)
                    str = str.Replace(VietnameseSigns[i][j], VietnameseSigns[0][i - 1]);
            }

            // Bỏ hết khoảng cách trong chuỗi
            string rs = "";
            for (int i = 0; i < str.Length; i++)
                if (str[i] != ' ')
                {
                    if (i > 0 && str[i - 1] == ' ')
                    {
                        rs += str[i].ToString().ToUpper();
                    }
                    else
                    {
                        rs += str[i].ToString();
                    }
                }
            return rs;
        }

        /// <summary>
        /// Returns the text inside each top-level bracket pair, using count to skip nested pairs up
        /// to the matching ']'. Text that itself contains '[' is searched again, so "[x[y]]" yields
        /// only "y". Names containing '.' are dropped, so "[Data.Total]" yields nothing, and an
        /// unclosed '[' yields nothing for the rest of the line.
        /// </summary>
        private List<string> Extract(string line)
        {
            int index = 0;
            List<string> result = new List<string>();
            while (index < line.Length)
            {
                if (line[index] == '[')
                {
                    int count = 0;
                    int start = index++;
                    while (index < line.Length)
                    {
                        if (line[index] == '[') count++;
                        if (line[index] == ']')
                        {
                            if (count == 0)
                            {
                                string value = line.Substring(start + 1, index - start - 1);
                                if (value.Contains("["))
                                {
                                    result.AddRange(Extract(value));
                                }
                                else
                                {
                                    if (!value.Contains(".")) result.Add(value);
                                }
                                // After break, the outer index++ moves past the closing ']'.
                                break;
                            }
                            count--;
                        }
                        index++;
                    }
                }
                index++;
            }
            return result;
        }

        /// <summary>
        /// Visits obj and all its children recursively. Each extracted name whose normalized form
        /// is neither a row's Param nor in hst gets a row, and the first spelling seen is kept as
        /// OldParam.
        /// </summary>
        private void LoadData(DataTable dt, FastReport.Base obj)
        {
            if (obj is TextObject)
            {
                string txt = (obj as TextObject).Text;

                List<string> result = Extract(txt);
                foreach (string item in result)
                {
                    txt = RemoveSign4VietnameseString(item);
                    // Doubling quotes stops a name containing ' from breaking the Select filter
                    // expression.
                    if (dt.Select("Param='" + txt.Replace("'", "''") + "'").Length == 0 && !hst.Contains(txt))
                    {
                        DataRow dr = dt.NewRow();
                        dr["Param"] = txt;
                        dr["OldParam"] = item;
                        dr["Replace"] = txt;
                        dt.Rows.Add(dr);
                    }
                }
            }

            foreach (FastReport.Base o in obj.ChildObjects)
            {
                LoadData(dt, o);
            }
        }

        /// <summary>
        /// ApplyData reads the field hst built in the constructor, not the local table below.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            ApplyData(grMain.DataSource as DataTable, rpt);


            // This local table shadows the field and is rebuilt from the current parameter and
            // system variable names, with '@' kept. Each row's Param is therefore added as a
            // parameter at most once, even if several rows share it.
            Hashtable hst = new Hashtable();
            foreach (FastReport.Data.Parameter param in rpt.Dictionary.Parameters)
            {
                if (!hst.Contains(param.Name)) hst.Add(param.Name, null);
            }
            foreach (FastReport.Data.SystemVariable o in rpt.Dictionary.SystemVariables)
            {
                if (!hst.Contains(o.Name)) hst.Add(o.Name, null);
            }

            DataTable dt = grMain.DataSource as DataTable;
            foreach (DataRow dr in dt.Rows)
            {
                string param = dr["Param"].ToString();
                if (!hst.Contains(param))
                {
                    rpt.Dictionary.Parameters.Add(new FastReport.Data.Parameter(param));
                    hst.Add(param, null);
                }
            }

            rpt.Designer.Refresh();
            // Setting DialogResult closes a modally shown dialog with OK.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Names known in hst are only normalized in place. Other names are looked up by Replace
        /// and swapped for that row's current Param, so "[Tên khách]" with Param edited to
        /// "Customer" becomes "[Customer]". A name with no matching row stays as written, and
        /// string.Replace changes every occurrence of the bracketed item at once.
        /// </summary>
        private void ApplyData(DataTable dt, FastReport.Base obj)
        {
            if (obj is TextObject)
            {
                string txt = (obj as TextObject).Text;
                string result = txt;
                
                foreach (string item in Extract(txt))
                {
                    string value = RemoveSign4VietnameseString(item);
                    if (!hst.Contains(value))
                    {
                        DataRow[] rows = dt.Select("Replace='" + value.Replace("'", "''") + "'");
                        if (rows.Length > 0)
                        {
                            result = result.Replace("[" + item + "]", "[" + rows[0]["Param"].ToString() + "]");
                        }
                    }
                    else
                    {
                        // Only the bracketed name loses its marks; the same words outside
                        // brackets stay.
                        result = result.Replace("[" + item + "]", "[" + value + "]");
                    }
                }

                // Text is assigned only when something actually changed.
                if (result != txt)
                {
                    (obj as TextObject).Text = result;
                }
            }

            foreach (FastReport.Base o in obj.ChildObjects)
            {
                ApplyData(dt, o);
            }
        }
    }
}
