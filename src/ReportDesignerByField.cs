/*
 * Hosts a FastReport designer in a user control, where the user tags tables by role, sets display
 * formats, shifts table cells, previews the report and saves it to a file or to a database row.
 * When the target table has a WEBTEMPLATE column, saving also runs GetTemplate, which walks the
 * first report page and fills a tree of nested info objects whose ToJSON methods all feed GetJSON.
 * GetVars and ConvertToPhpCode rewrite bracketed report expressions into PHP-style $row, $total,
 * $param and $rowIndex code, and they read lstTotal and lstParam, which GetTemplate fills first.
 * GetAllObjects must run before the band-level UploadData, because it rebuilds the grid span
 * tables that labels are checked against. SetData must be called before save or preview, so the
 * report, save target and data set are in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using No1Lib.Utils;
using No1Lib.Db;
using System.IO;
using No1Lib.Sys;
using System.Drawing;

namespace Reporting
{
    public partial class ReportDesignerByField : UserControl
    {
        /// <summary>
        /// Grid step in report units, used to snap positions and widths to whole cells. For
        /// example, an AbsLeft of 47 gives 47 / 20 = 2.35, which rounds to cell 2.
        /// </summary>
        private int CELL_SIZE = 20;
        /// <summary>
        /// Row key that tsbSave_Click writes the report under; it is also the SREPORT ID from which
        /// GetTemplate reads parameter definitions. Only the five-argument SetData sets it.
        /// </summary>
        string ID = "";
        string TableName = "";
        string Field = "";
        /// <summary>
        /// Set by the two-argument SetData. When it is non-empty, saving writes to this path and
        /// never touches the database.
        /// </summary>
        string fileName = "";
        /// <summary>
        /// Names of the report's totals, rebuilt on each GetTemplate call; ConvertToPhpCode turns a
        /// bare name found here into $total['name'].
        /// </summary>
        List<string> lstTotal;
        /// <summary>
        /// Parameter and system variable names gathered by GetTemplate, with any "@" removed.
        /// </summary>
        List<string> lstParam;
        /// <summary>
        /// Text objects keyed "gridRow.gridColumn" at their snapped right edge, rebuilt by
        /// GetAllObjects. The value is the text of the first object that claimed the key.
        /// </summary>
        Dictionary<string, string> dicExcelSpan;
        /// <summary>
        /// Same as dicExcelSpan, but keyed at each text object's snapped left edge.
        /// </summary>
        Dictionary<string, string> dicExcelSpan2;
        /// <summary>
        /// Data set registered on the preview report; only the five-argument SetData assigns it.
        /// </summary>
        DataSet ds;
        public ReportDesignerByField()
        {
            InitializeComponent();
            // Control.ModifierKeys is read once, during construction. The role-tagging toolbar is
            // shown only if Ctrl and Shift are both held while the control is being created.
            if (Control.ModifierKeys != (Keys.Control | Keys.Shift))
            {
                toolStrip2.Visible = false;
            }
        }
        /// <summary>
        /// Position, size and row/column counts of a table object found directly in the title or
        /// summary band.
        /// </summary>
        private class TableInfo
        {
            public int Top;
            public int Left;
            public int Width;
            public int Height;
            public int RowCount;
            public int ColCount;
            public List<RowInfo> Rows;
            public Borders Borders;
            public TableInfo()
            {
                Rows = new List<RowInfo>();
            }
            /// <summary>
            /// Emits one "RowN" entry per row, numbered from 0, followed by the geometry fields.
            /// Each row's JSON is added as a string, so GetJSON quotes it.
            /// </summary>
            public string ToJSON()
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                for (int index = 0; index < Rows.Count; index++)
                {
                    dic.Add("Row" + index.ToString(), Rows[index].ToJSON());
                }
                dic.Add("Top", Top);
                dic.Add("Left", Left);
                dic.Add("Width", Width);
                dic.Add("Height", Height);
                dic.Add("RowCount", RowCount);
                dic.Add("ColCount", ColCount);
                return GetJSON(dic);
            }
        }
        private class RowInfo
        {
            public List<CellInfo> Cells;
            private int Index;
            public RowInfo(int Index)
            {
                this.Index = Index;
                Cells = new List<CellInfo>();
            }
            public string ToJSON()
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                for (int index = 0; index < Cells.Count; index++)
                {
                    dic.Add("Cell" + index.ToString(), Cells[index].ToJSON());
                }
                return GetJSON(dic);
            }
        }
        /// <summary>
        /// Picture placed directly in the title or summary band, apart from the section tables.
        /// </summary>
        private class PictureInfo
        {
            public int Top;
            public int Left;
            public int Width;
            public int Height;
            public string Src;
            public FastReport.Border Border;
            public PictureInfo()
            {
                Src = "";
            }
            internal string ToJSON()
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("Top", Top);
                dic.Add("Left", Left);
                dic.Add("Width", Width);
                dic.Add("Height", Height);
                // Tabs and double quotes are handled here because GetJSON only wraps a string in
                // quotes and turns CRLF into <br>.
                dic.Add("Src", Src.Replace("\t", "    ").Replace("\"", "\\\""));
                return GetJSON(dic);
            }
        }
        /// <summary>
        /// Holds a box border plus the four side borders, each created with BorderInfo's defaults
        /// so none is null.
        /// </summary>
        internal class Borders
        {
            public BorderInfo Border;
            public BorderInfo BorderLeft;
            public BorderInfo BorderTop;
            public BorderInfo BorderRight;
            public BorderInfo BorderBottom;
            public Borders()
            {
                Border = new BorderInfo();
                BorderLeft = new BorderInfo();
                BorderTop = new BorderInfo();
                BorderRight = new BorderInfo();
                BorderBottom = new BorderInfo();
            }
            internal string ToJSON()
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("Border", Border.ToJSON());
                dic.Add("BorderTop", BorderTop.ToJSON());
                dic.Add("BorderLeft", BorderLeft.ToJSON());
                dic.Add("BorderRight", BorderRight.ToJSON());
                dic.Add("BorderBottom", BorderBottom.ToJSON());
                return GetJSON(dic);
            }
        }
        internal class BorderInfo
        {
            public int Width;
            public string Style; // none,dotted,dashed,solid,double,groove,ridge,inset,outset
            public string Color;
            /// <summary>
            /// Defaults are width 0, style "none" and colour "white".
            /// </summary>
            public BorderInfo()
            {
                Width = 0;
                Style = "none";
                Color = "white";
            }
            internal string ToJSON()
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("Width", Width);
                dic.Add("Style", Style);
                dic.Add("Color", Color);
                return GetJSON(dic);
            }

        }
        /// <summary>
        /// A text object placed directly in the title or summary band. Text holds the literal text
        /// with {{VARn}} placeholders, and Formats maps each "VARn" to the PHP-style expression for
        /// that placeholder.
        /// </summary>
        private class LabelInfo
        {
           
            public int Top;
            public int Left;
            public int Width;
            public int Height;
            public string Text;
            public decimal FontSize;
            public bool FontBold;
            public bool FontItalic;
            public string FontColor;
            public Dictionary<string, string> Formats;
            public string TextAlign;
            public string BackColor;
            public string FontFace;
            /// <summary>
            /// Set by the band-level UploadData from the grid span tables.
            /// </summary>
            public bool ExcelFullSpan = false;
            public LabelInfo()
            {
                Formats = new Dictionary<string, string>();
                Text = "";
            }

            internal string ToJSON()
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("Top", Top);
                dic.Add("Left", Left);
                dic.Add("Width", Width);
                dic.Add("Height", Height);
                // Tabs become four spaces and quotes are escaped here; GetJSON then turns any CRLF
                // into <br>.
                dic.Add("Text", Text.Replace("\t", "    ").Replace("\"", "\\\""));
                dic.Add("FontSize", FontSize);
                dic.Add("FontBold", FontBold);
                dic.Add("FontItalic", FontItalic);
                dic.Add("FontColor", FontColor);
                dic.Add("Formats", Formats);
                dic.Add("TextAlign", TextAlign);
                dic.Add("BackColor", BackColor);
                dic.Add("FontFace", FontFace);
                dic.Add("ExcelFullSpan", ExcelFullSpan);
                return GetJSON(dic);
            }
        }
        /// <summary>
        /// One emitted cell of a section table. It keeps the cell's spans, its source RowIndex and
        /// its width snapped to the CELL_SIZE grid.
        /// </summary>
        private class CellInfo
        {

            public int Width;
            public string Text;
            public int ColSpan;
            public int RowSpan;
            public int RowIndex;
            public string TextAlign;
            public decimal FontSize;
            public bool FontBold;
            public bool FontItalic;
            public string FontColor;
            public string BackColor;
            public string FontFace;
            public Dictionary<string, string> Formats;
            public bool ExcelFullSpan = false;
            public CellInfo()
            {
                Formats = new Dictionary<string, string>();
                Text = "";
            }
            public string ToJSON()
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("Width", Width);
                // CRLF is replaced before quotes are escaped, so a line break reaches the JSON as
                // <br>.
                dic.Add("Text", Text.Replace("\r\n", "<br>").Replace("\t", "    ").Replace("\"", "\\\""));
                dic.Add("ColSpan", ColSpan);
                dic.Add("RowSpan", RowSpan);
                dic.Add("RowIndex", RowIndex);
                dic.Add("FontSize", FontSize);
                dic.Add("FontBold", FontBold);
                dic.Add("FontItalic", FontItalic);
                dic.Add("FontColor", FontColor);
                dic.Add("Formats", Formats);
                dic.Add("TextAlign", TextAlign);
                dic.Add("BackColor", BackColor);
                dic.Add("FontFace", FontFace);
                dic.Add("ExcelFullSpan", ExcelFullSpan);
                return GetJSON(dic);
            }
        }
        /// <summary>
        /// A role-tagged section table flattened into one list of cells. Cells from every row share
        /// the Columns list and are told apart by RowIndex.
        /// </summary>
        private class ColumnHeaderInfo
        {
            public List<CellInfo> Columns;
            public int RowCount;
            public int ColumnCount;
            public int Height;
            public ColumnHeaderInfo()
            {
                Columns = new List<CellInfo>();
            }
            /// <summary>
            /// Returns a JSON string typed as object. GetJSON calls this through its
            /// ColumnHeaderInfo branch, so the result is embedded without quotes.
            /// </summary>
            internal object ToJSON()
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                // The list itself is added so that GetJSON's List<CellInfo> branch emits it as a
                // JSON array.
                dic.Add("Columns", Columns);
                dic.Add("RowCount", RowCount);
                dic.Add("ColumnCount", ColumnCount);
                dic.Add("Height", Height);
                return GetJSON(dic);
            }
        }
        /// <summary>
        /// Content of the title or summary band other than the role-tagged tables: labels, pictures
        /// and any table objects.
        /// </summary>
        private class HeaderInfo
        {
            public int Height;
            public List<LabelInfo> Items;
            public List<PictureInfo> Pictures;
            public List<TableInfo> Tables;
            public HeaderInfo()
            {
                Items = new List<LabelInfo>();
                Pictures = new List<PictureInfo>();
                Tables = new List<TableInfo>();
            }

            internal string ToJSON()
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("Height", Height);
                dic.Add("Items", Items);
                dic.Add("Pictures", Pictures);
                dic.Add("Tables", Tables);
                return GetJSON(dic);
            }
        }
        /// <summary>
        /// TotalType is FastReport's total-type enum cast to int. GroupIndex is 1 when the total
        /// prints on a group footer band and 0 otherwise.
        /// </summary>
        private class TotalInfo
        {
            public string Field;
            public int TotalType;
            public int GroupIndex;
            public string Name;
            public string ToJSON()
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("Field", Field);
                dic.Add("TotalType", TotalType);
                dic.Add("GroupIndex", GroupIndex);
                dic.Add("Name", Name);
                return GetJSON(dic);
            }
        }
        /// <summary>
        /// Root of the template JSON. Every section is created non-null, so an untagged section
        /// still serializes with zero counts and an empty Columns array.
        /// </summary>
        private class ReportInfo
        {
            public HeaderInfo Header;
            public string GroupField;
            public ColumnHeaderInfo ColumnHeader;
            public ColumnHeaderInfo GroupHeader;
            public ColumnHeaderInfo Detail;
            public ColumnHeaderInfo GroupFooter;
            public ColumnHeaderInfo ReportSummary;
            public HeaderInfo Footer;
            public List<TotalInfo> Totals;
            public int PageWidth;
            public string PaperSize = "A4";
            public bool Portrait = true;
            public float marginTop;
            public float marginLeft;
            public float marginRight;
            public float marginBottom;

            public ReportInfo()
            {
                Header = new HeaderInfo();
                Footer = new HeaderInfo();
                ColumnHeader = new ColumnHeaderInfo();
                GroupHeader = new ColumnHeaderInfo();
                Detail = new ColumnHeaderInfo();
                GroupFooter = new ColumnHeaderInfo();
                ReportSummary = new ColumnHeaderInfo();
                Footer = new HeaderInfo();
                Totals = new List<TotalInfo>();
                GroupField = "";
            }

            public string ToJSON()
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("PaperSize", PaperSize);
                // Orientation is written as the string "Portrait" or "Landscape", not as a
                // boolean.
                dic.Add("Portrait", Portrait ? "Portrait" : "Landscape");
                dic.Add("Header", Header);
                dic.Add("GroupField", GroupField);
                dic.Add("MarginTop", marginTop);
                dic.Add("MarginLeft", marginLeft);
                dic.Add("MarginRight", marginRight);
                dic.Add("MarginBottom", marginBottom);
                // PageWidth is an int holding report units; GetTemplate takes it from colHeader's
                // width when that table exists.
                dic.Add("PageWidth", PageWidth);
                dic.Add("ColumnHeader", ColumnHeader);
                dic.Add("GroupHeader", GroupHeader);
                dic.Add("Detail", Detail);
                dic.Add("GroupFooter", GroupFooter);
                dic.Add("ReportSummary", ReportSummary);
                dic.Add("Footer", Footer);
                dic.Add("Totals", Totals);
                return GetJSON(dic);
            }
        }
        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal; for example,
        /// a'b becomes a''b. A null value gives an empty string.
        /// </summary>
        private static string SqlLiteral(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// Doubles each double quote so the value can sit inside a "..." quoted identifier. A null
        /// value gives an empty string.
        /// </summary>
        private static string SqlIdentifier(string value)
        {
            return value == null ? "" : value.Replace("\"", "\"\"");
        }
        /// <summary>
        /// Builds the web template JSON for the report now in the designer. The pretty flag adds
        /// line breaks, and SReportID selects the SREPORT row whose PARAMS XML supplies parameter
        /// names.
        /// </summary>
        private string GetTemplate(bool pretty, string SReportID)
        {
            // The flag is static, so it affects every later GetJSON and implode call in the
            // process until it is set again. It must be set before any ToJSON runs.
            ReportDesignerByField.pretty = pretty;
            ReportInfo info = new ReportInfo();

            var rpt = designer.Report;
            // Both lists are recreated so names from an earlier call do not carry over; they must
            // exist before ConvertToPhpCode runs for the totals below.
            lstTotal = new List<string>();
            lstParam = new List<string>();

            // Only the first page is exported.
            var page = rpt.Pages[0] as FastReport.ReportPage;
            // Besides the name map, this rebuilds dicExcelSpan and dicExcelSpan2, which the
            // band-level UploadData reads later.
            var objs = GetAllObjects();
            // Sections are found by the names set through tsbAuto_Click or SetSelectedName. The
            // Hashtable indexer returns null for a missing name, so an untagged section stays null
            // and is skipped by its UploadData call.
            var colHeader = objs["colHeader"] as FastReport.Table.TableBase;
            var groupHeader = objs["groupHeader"] as FastReport.Table.TableBase;
            var detail = objs["detail"] as FastReport.Table.TableBase;
            var groupFooter = objs["groupFooter"] as FastReport.Table.TableBase;
            var reportSum = objs["reportSum"] as FastReport.Table.TableBase;
            info.Portrait = !page.Landscape;
            info.PaperSize = "A4";

            // Objects with these names are left out of the label and picture lists of the title
            // and summary exports.
            var sectionTableNames = new List<string> { "colHeader", "groupHeader", "detail", "groupFooter", "reportSum" };

	   	    TotalInfo total;
            foreach (FastReport.Data.Total tt in rpt.Dictionary.Totals)
            {
                total = new TotalInfo();
                // Here lstParam is still empty and lstTotal holds only the totals already visited.
                // A bare name in this expression therefore becomes $total[...] only if it matches
                // an earlier total, and otherwise becomes $param[...].
                total.Field = ConvertToPhpCode(tt.Expression);
                // Any total printed on a group footer band gets GroupIndex 1; every other total
                // gets 0.
                total.GroupIndex = tt.PrintOn is FastReport.GroupFooterBand ? 1 : 0;
                total.TotalType = (int)tt.TotalType;
                total.Name = tt.Name;
                lstTotal.Add(tt.Name);
                info.Totals.Add(total);
            }

            // These columns must match the schema of the XML stored in SREPORT.PARAMS, so that
            // ReadXml loads its rows into this table.
            DataTable dt = new DataTable("Table");
            dt.Columns.Add("NAME", typeof(string));
            dt.Columns.Add("NOTE", typeof(string));
            dt.Columns.Add("CONTROL", typeof(string));
            dt.Columns.Add("TABLE", typeof(string));
            dt.Columns.Add("MUSTINPUT", typeof(bool));

            object data;
            string xml;
            StringReader reader;
            try
            {
                // Every exception in this block is swallowed. A missing row or unreadable XML
                // therefore does not stop the template; parameter names then come from the report
                // dictionary and from whatever rows were read before the failure.
                data = No1Lib.Sys.Config.Db.GetFirstField("SELECT PARAMS FROM SREPORT WHERE ID = '" + SqlLiteral(SReportID) + "'");
                xml = ConvertTo.StringEx((byte[])data);
                reader = new StringReader(xml);
                dt.ReadXml(reader);
            }
            catch
            {

            }
            foreach (DataRow dr in dt.Rows)
            {
                // "@" is stripped so the names match expressions after GetVars has removed "@"
                // from them.
                lstParam.Add(dr["NAME"].ToString().Replace("@", ""));
            }

            foreach (FastReport.Data.SystemVariable variable in rpt.Dictionary.SystemVariables)
            {
                lstParam.Add(variable.Name);
            }
            foreach (FastReport.Data.Parameter parameter in rpt.Dictionary.Parameters)
            {
                lstParam.Add(parameter.Name);
            }
            info.marginTop = page.TopMargin;
            info.marginLeft = page.LeftMargin;
            info.marginRight = page.RightMargin;
            info.marginBottom = page.BottomMargin;
            if (colHeader!=null)
                info.PageWidth = (int)(colHeader.Width);
            else 
            {
                // Without a colHeader table, the width is scaled from the printed sheet width. For
                // example, a width of 297 gives 718.2 * 297 / 210 = 1015.74, which the int cast
                // truncates to 1015.
                info.PageWidth = (int)(718.2 * rpt.PrintSettings.PrintOnSheetWidth / 210.0);
            }
            // A grouping field is reported only when the page's first band is a group header. A
            // condition of "[T.Code]" loses its brackets and then everything up to the first dot,
            // leaving "Code".
            if (page.Bands.Count > 0 && page.Bands[0] is FastReport.GroupHeaderBand)
            {
                string grp = (page.Bands[0] as FastReport.GroupHeaderBand).Condition;
                if (grp.StartsWith("[") && grp.EndsWith("]"))
                    grp = grp.Substring(1, grp.Length - 2);
                if (grp.Contains("."))
                {
                    grp = grp.Substring(grp.IndexOf(".") + 1);
                }
                info.GroupField = grp;
            }

            // The colHeader height is taken off the title band height, and the reportSum height
            // off the summary band height, when the band contains that table.
            UploadData(info.Header, page.ReportTitle,colHeader, sectionTableNames);
            UploadData(info.ColumnHeader, colHeader);
            UploadData(info.GroupHeader, groupHeader);
            UploadData(info.Detail, detail);
            UploadData(info.GroupFooter, groupFooter);
            UploadData(info.ReportSummary, reportSum);
            UploadData(info.Footer, page.ReportSummary,reportSum, sectionTableNames);

            return info.ToJSON();
        }
        /// <summary>
        /// Exports the direct children of a title or summary band into info. A null band leaves
        /// info at its defaults.
        /// </summary>
        private void UploadData(HeaderInfo info, FastReport.BandBase band, FastReport.ComponentBase deductHeightControl,List<string> sectionTableNames)
        {
            if (band == null) return;
            info.Height = (int)band.Height;
            if (deductHeightControl != null && band.AllObjects.Contains(deductHeightControl))
            {
                // For example, a 200-unit band that holds a 60-unit colHeader table exports a
                // height of 140.
                info.Height -= (int)deductHeightControl.Height;
            }
            // band.Objects holds only direct children, so cells inside a table are not visited
            // here.
            foreach (FastReport.ReportComponentBase c in band.Objects)
            {
                // This check comes before the name checks, so a table object is added whatever its
                // name. The sectionTableNames exclusion applies only to pictures and text.
                if (c is FastReport.Table.TableObject)
                {
                    TableInfo tableInfo = new TableInfo();
                    var table = c as FastReport.Table.TableObject;
                    tableInfo.Width = (int)table.Width;
                    tableInfo.Height = (int)table.Height;
                    tableInfo.Top = (int)table.Top;
                    tableInfo.Left = (int)table.Left;
                    tableInfo.RowCount = table.RowCount;
                    tableInfo.ColCount = table.ColumnCount;
                    int rowIndex = 0;
                    foreach (FastReport.Table.TableRow row in table.Rows)
                    {
                        RowInfo rowi = new RowInfo(rowIndex++);
                    }
                    info.Tables.Add(tableInfo);
                }
                else if (c is FastReport.PictureObject && !sectionTableNames.Contains(c.Name))
                {
                    PictureInfo item = new PictureInfo();
                    var pic = c as FastReport.PictureObject;
                    item.Width = (int)pic.Width;
                    item.Top = (int)pic.Top;
                    item.Left = (int)pic.Left;
                    item.Height = (int)pic.Height;
                    item.Border = pic.Border;
                    // The picture source is taken from the object's Bookmark expression, not from
                    // its image data.
                    item.Src = pic.Bookmark;
                    info.Pictures.Add(item);
                }
                else if (c is FastReport.TextObject && !sectionTableNames.Contains(c.Name))
                {
                    LabelInfo item = new LabelInfo();
                    FastReport.TextObject lbl = c as FastReport.TextObject;
                    item.FontColor = ColorTranslator.ToHtml(lbl.TextColor);
                    item.BackColor = ColorTranslator.ToHtml(lbl.FillColor);
                    item.FontFace = lbl.Font.Name;
                    item.FontBold = lbl.Font.Bold;
                    item.FontItalic = lbl.Font.Italic;
                    item.FontSize = (decimal)lbl.Font.Size;
                    item.Height = (int)lbl.Height;
                    item.Left = (int)lbl.Left;
                    // Center maps to "center" and Left to "left"; every other alignment, Justify
                    // included, maps to "right".
                    item.TextAlign = (lbl.HorzAlign == FastReport.HorzAlign.Center) ? "center" : ((lbl.HorzAlign == FastReport.HorzAlign.Left) ? "left" : "right");
                    item.Top = (int)lbl.Top;
                    item.Width = (int)lbl.Width;
                    string text = "";
                    var formats = GetVars(lbl,out text);
                    item.Text = text; 
                    item.Formats = formats;
                    // The label gets ExcelFullSpan only when neither key is found in the span
                    // tables built by GetAllObjects, on the same grid: no text ends where it
                    // starts, and none starts where it ends.
                    int x = (int)Math.Round(lbl.AbsLeft / CELL_SIZE, 0);
                    int y = (int)Math.Round(lbl.AbsTop / CELL_SIZE, 0);
                    int width = (int)Math.Round(lbl.Width / CELL_SIZE, 0);
                    // Worked example: AbsLeft 100, AbsTop 40 and Width 60 give x 5, y 2 and width
                    // 3, so the keys are "2.5" and "2.8". GetAllObjects registered this label
                    // under "2.8" in dicExcelSpan and "2.5" in dicExcelSpan2, so its own entries
                    // do not match. A width that rounds to 0 makes both keys equal, and the label
                    // then finds itself.
                    string key = y.ToString() + "." + x.ToString();
                    string key2 = y.ToString() + "." + (x + width).ToString();
                    if (!dicExcelSpan.ContainsKey(key) && !dicExcelSpan2.ContainsKey(key2))
                        item.ExcelFullSpan = true;
                    info.Items.Add(item);
                }
            }
        }
        /// <summary>
        /// Shared by all instances, read by implode and GetJSON, and set only by GetTemplate.
        /// </summary>
        static bool pretty;
        /// <summary>
        /// Joins with commas and puts a newline after each comma when pretty is set. For example,
        /// ["a","b"] becomes "a,b", and an empty list becomes "".
        /// </summary>
        public static string implode(List<string> lst)
        {
            string result = "";
            for (int i = 0; i < lst.Count; i++)
            {
                result += lst[i] + (i < lst.Count - 1 ? "," : "");
                if (pretty && i < lst.Count - 1)
                    result += Environment.NewLine;
            }
            return result;
        }
        /// <summary>
        /// Builds JSON by dispatching on each value's runtime type. Nested objects must be added as
        /// the object itself, because a string value is wrapped in quotes and only has CRLF turned
        /// into &lt;br&gt;. Any escaping of tabs and quotes in a string value has to be done by the
        /// caller. A null value leaves nothing after the colon.
        /// </summary>
        static public string GetJSON(Dictionary<string, object> dic)
        {
            List<string> lstBuffer = new List<string>();
            foreach (string key in dic.Keys)
            {
                var val = dic[key];
                string s = '"' + key + "\":";
                // The branch order decides the output, and strings are tested first. Any type not
                // listed falls to the final ToString branch.
                if (val is string)
                {
                    s += "\"" + val.ToString().Replace("\r\n", "<br>") + "\"";
                }
                else if (val is Dictionary<string, string>)
                {
                    // A string map is emitted as an array of {"name", "formula"} objects, not as a
                    // JSON object; backslashes and quotes in a formula are escaped.
                    s += "[" + (pretty ? Environment.NewLine : "");
                    Dictionary<string, string> dictionary = val as Dictionary<string, string>;
                    List<string> lst = new List<string>();
                    foreach (string k in dictionary.Keys)
                    {
                        var v = dictionary[k];
                        // Keys are written as they are. Only the formula value has its
                        // backslashes, quotes and CRLF escaped.
                        lst.Add("{\"name\":\"" + k + "\",\"formula\":\"" + v.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r\n", "<br>") + "\"}");
                    }
                    s += implode(lst) + (pretty ? Environment.NewLine : "") + "]";
                }
                else if (val is HeaderInfo)
                {
                    s += (val as HeaderInfo).ToJSON();
                }
                else if (val is List<TotalInfo>)
                {
                    s += "[" + (pretty ? Environment.NewLine : "");
                    var lst = val as List<TotalInfo>;
                    List<string> text = new List<string>();
                    foreach (TotalInfo total in lst)
                    {
                        text.Add(total.ToJSON());
                    }
                    s += implode(text) + (pretty ? Environment.NewLine : "") + "]";
                }
                else if (val is ColumnHeaderInfo)
                {
                    s += (val as ColumnHeaderInfo).ToJSON();
                }
                else if (val is List<CellInfo>)
                {
                    s += "[" + (pretty ? Environment.NewLine : "");
                    var lst = val as List<CellInfo>;
                    List<string> text = new List<string>();
                    foreach (CellInfo cell in lst)
                    {
                        text.Add(cell.ToJSON());
                    }
                    s += implode(text) + (pretty ? Environment.NewLine : "") + "]";
                }
                else if (val is bool)
                {
                    s += (bool)val ? "true" : "false";
                }
                else if (val is List<LabelInfo>)
                {
                    s += "[" + (pretty ? Environment.NewLine : "");
                    var lst = val as List<LabelInfo>;
                    List<string> text = new List<string>();
                    foreach (LabelInfo label in lst)
                    {
                        text.Add(label.ToJSON());
                    }
                    s += implode(text) + (pretty ? Environment.NewLine : "") + "]";
                }
                else if (val is List<TableInfo>)
                {
                    s += "[" + (pretty ? Environment.NewLine : "");
                    var lst = val as List<TableInfo>;
                    List<string> text = new List<string>();
                    foreach (TableInfo table in lst)
                    {
                        text.Add(table.ToJSON());
                    }
                    s += implode(text) + (pretty ? Environment.NewLine : "") + "]";
                }
                else if (val is List<PictureInfo>)
                {
                    s += "[" + (pretty ? Environment.NewLine : "");
                    var lst = val as List<PictureInfo>;
                    List<string> text = new List<string>();
                    foreach (PictureInfo picture in lst)
                    {
                        text.Add(picture.ToJSON());
                    }
                    s += implode(text) + (pretty ? Environment.NewLine : "") + "]";
                }
                else s += val == null ? "" : val.ToString();
                lstBuffer.Add(s);
            }
            // Keys are not escaped anywhere in this method, so they must not contain quotes.
            return "{" + (pretty ? Environment.NewLine : "") + implode(lstBuffer) + (pretty ? Environment.NewLine : "") + "}";
        }

        /// <summary>
        /// Maps the name of every object on the first page, including nested table cells, to the
        /// object. It also rebuilds both grid span tables. Hashtable.Add throws on a repeated key,
        /// so names on the page must be unique.
        /// </summary>
        Hashtable GetAllObjects()
        {
            Hashtable lst = new Hashtable();
            var rpt = designer.Report;
            var page = rpt.Pages[0] as FastReport.ReportPage;

            dicExcelSpan = new Dictionary<string, string>();
            dicExcelSpan2 = new Dictionary<string, string>();

            foreach (FastReport.ComponentBase c in page.AllObjects)
            {
                lst.Add(c.Name, c);
                if (c is FastReport.TextObject || c is FastReport.Table.TableCell)
                {
                    // A TableCell is a TextObject (GetVars accepts one), so txt is non-null for
                    // both kinds tested above.
                    var txt = c as FastReport.TextObject;
                    int x = (int)Math.Round(c.AbsLeft / CELL_SIZE, 0);
                    // The right edge is the rounded left column plus the rounded width. For
                    // example, AbsLeft 100 and Width 47 give 5 + 2 = 7.
                    int x2 = (int)Math.Round(c.AbsLeft / CELL_SIZE, 0) + (int)Math.Round(c.Width / CELL_SIZE, 0);
                    int y = (int)Math.Round(c.AbsTop / CELL_SIZE, 0);
                    string key = y.ToString() + "." + x2.ToString() ;
                    string key2 = y.ToString() + "." + x.ToString();
                    // When two objects snap to the same grid point, the first one seen keeps the
                    // key and later ones are ignored.
                    if (!dicExcelSpan.ContainsKey(key))
                        dicExcelSpan.Add(key, txt.Text);
                    if (!dicExcelSpan2.ContainsKey(key2))
                        dicExcelSpan2.Add(key2, txt.Text);
                }
            }

            return lst;
        }

        /// <summary>
        /// Flattens a section table row by row into info.Columns, skipping cells covered by a
        /// neighbour's column span or row span. A null table leaves info at its defaults.
        /// </summary>
        private void UploadData(ColumnHeaderInfo info, FastReport.Table.TableBase table)
        {
            if (table != null)
            {
                info.RowCount = table.RowCount;
                info.ColumnCount = table.ColumnCount;
                info.Height = (int)table.Height;
                for (int i = 0; i < table.RowCount; i++)
                {
                    // j moves by the cell's ColSpan, so the cells a horizontal merge covers are
                    // never visited.
                    for (int j = 0; j < table.ColumnCount; )
                    {
                        var cell = table.Rows[i][j];
                        bool drop = true;
                        // Walks down column j from row 0, jumping by each RowSpan, and keeps row i
                        // only if the walk lands on it. For example, if row 0 spans 2 rows, k goes
                        // 0 to 2, so row 1 is dropped as covered.
                        for (int k = 0; k < table.RowCount; )
                        {
                            if (k == i)
                            {
                                drop = false;
                                break;
                            }
                            k += table.Rows[k][j].RowSpan;
                        }
                        if (!drop)
                        {
                            CellInfo item = new CellInfo();
                            item.ColSpan = cell.ColSpan;
                            item.RowSpan = cell.RowSpan;
                            item.FontBold = cell.Font.Bold;
                            item.FontColor = ColorTranslator.ToHtml(cell.TextColor);
                            item.FontItalic = cell.Font.Italic;
                            item.FontSize = (decimal)cell.Font.Size;
                            item.BackColor = ColorTranslator.ToHtml(cell.FillColor);
                            item.FontFace = cell.Font.Name;
                            item.RowIndex = i;
                            var col = table.Columns[j];
                            // Each spanned column's width is snapped to the grid and added. For
                            // example, widths 47 and 95 with ColSpan 2 give 40 + 100 = 140.
                            item.Width = (int)(Math.Round(col.Width / CELL_SIZE, 0) * CELL_SIZE);
                            for (int index = 1; index < item.ColSpan; index++)
                                item.Width += (int)(Math.Round(table.Columns[j + index].Width / CELL_SIZE, 0) * CELL_SIZE);
                            int x = (int)(Math.Round(col.AbsLeft / CELL_SIZE, 0));
                            int y = (int)(Math.Round(col.AbsTop / CELL_SIZE, 0));
                            int x2 = x + (int)Math.Round(col.Width / CELL_SIZE, 0);
                            string key = y.ToString() + "." + x.ToString();
                            string key2 = y.ToString() + "." + x2.ToString();
                            // A cell reaches the right edge when it is in a one-column table or
                            // when its column index plus its span equals the column count. For
                            // example, in a 3-column table, column 1 with ColSpan 2 gives 1 + 2 =
                            // 3.
                            if (table.ColumnCount == 1 || (col.Index + cell.ColSpan == table.ColumnCount))
                            {
                                item.ExcelFullSpan = true;
                                if (col.Index == 0)
                                {
                                    // A cell that starts at column 0 and reaches the right edge
                                    // takes the whole table width, snapped to the grid.
                                    item.Width = (int)(Math.Round(table.Width / CELL_SIZE, 0) * CELL_SIZE);
                                }
                            }

                            item.TextAlign = (cell.HorzAlign == FastReport.HorzAlign.Center) ? "center" : ((cell.HorzAlign == FastReport.HorzAlign.Left) ? "left" : "right");
                            string text;
                            var formats = GetVars(cell, out text);
                            item.Text = text;
                            item.Formats = formats;
                            info.Columns.Add(item);
                        }
                        j += cell.ColSpan;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces every non-overlapping match from left to right, using the given comparison. For
        /// example, "dd/MM" with "dd" replaced by "d" gives "d/MM". A CurrentCulture comparison is
        /// case-sensitive, so "mm" and "MM" stay distinct.
        /// </summary>
        public static string ReplaceString(string str, string oldValue, string newValue, StringComparison comparison)
        {
            StringBuilder sb = new StringBuilder();

            int previousIndex = 0;
            int index = str.IndexOf(oldValue, comparison);
            while (index != -1)
            {
                sb.Append(str.Substring(previousIndex, index - previousIndex));
                sb.Append(newValue);
                // Scanning resumes after the match, so inserted text is never searched again.
                index += oldValue.Length;

                previousIndex = index;
                index = str.IndexOf(oldValue, index, comparison);
            }
            sb.Append(str.Substring(previousIndex));

            return sb.ToString();
        }

        /// <summary>
        /// Splits the text into literal text with {{VARn}} placeholders plus the bracketed
        /// expressions, with nested brackets tracked by depth. For example, "Sum: [T.Amt] on
        /// [Date]" becomes "Sum: {{VAR0}} on {{VAR1}}". Each VARn is then wrapped according to the
        /// text object's nth format.
        /// </summary>
        private Dictionary<string, string> GetVars(FastReport.TextObject txt, out string text)
        {
            string s = txt.Text;
            text = "";
            int index = 0;
            List<string> lst = new List<string>();
            while (index < s.Length)
            {
                if (s[index] == '[')
                {
                    int depth = 0;
                    int startIndex = index++;
                    while (index < s.Length)
                    {
                        if (s[index] == '[') depth++;
                        if (s[index] == ']')
                        {
                            if (depth == 0)
                            {
                                // The captured name keeps its outer brackets, which
                                // ConvertToPhpCode removes, and loses every "@" inside it.
                                string name = s.Substring(startIndex, index - startIndex + 1).Replace("@", "");
                                lst.Add(name);
                                text += "{{VAR" + (lst.Count - 1).ToString() + "}}";
                                break;
                            }
                            depth--;
                        }
                        // If no matching "]" is found, this loop runs to the end of the text, and
                        // the rest of the text adds neither a placeholder nor literal characters.
                        index++;
                    }
                }
                else
                {
                    text += s[index];
                }
                index++;
            }
            Dictionary<string, string> result = new Dictionary<string, string>();
            index = 0;

            while (index < lst.Count)
            {
                // The nth expression is paired with the nth entry of txt.Formats. When there is no
                // such entry, a general format applies and the formula is left unwrapped.
                var f = index < txt.Formats.Count ? txt.Formats[index] : new FastReport.Format.GeneralFormat();
                string wrapper = "[formula]";
                if (f.Name == "Custom")
                {
                    FastReport.Format.CustomFormat cus = (FastReport.Format.CustomFormat)f;
                    // Any of d, HH, mm, M or Y marks a custom format as a date format. The number
                    // formats set by SetFormat, "n0" to "n2", contain none of these.
                    if (cus.Format.Contains("d") || cus.Format.Contains("HH") || cus.Format.Contains("mm") || cus.Format.Contains("M") || cus.Format.Contains("Y"))
                    {
                        string format = cus.Format;
                        // "yyyy" is replaced before "yy", so a four-digit year becomes one "Y".
                        // For example, "dd/MM/yyyy HH:mm" becomes "d/m/Y H:i".
                        format = ReplaceString(format, "yyyy", "Y", StringComparison.CurrentCulture);
                        format = ReplaceString(format, "yy", "Y", StringComparison.CurrentCulture);
                        format = ReplaceString(format, "dd", "d", StringComparison.CurrentCulture);
                        format = ReplaceString(format, "mm", "i", StringComparison.CurrentCulture);
                        format = ReplaceString(format, "MM", "m", StringComparison.CurrentCulture);
                        format = ReplaceString(format, "HH", "H", StringComparison.CurrentCulture);
                        format = ReplaceString(format, "ss", "s", StringComparison.CurrentCulture);
                        wrapper = "DateFormat([formula], '" + format + "')";
                    }
                    else if (cus.Format.StartsWith("n"))
                    {
                        // A custom format such as "n2" becomes NumberFormat(expr,2).
                        wrapper = "NumberFormat([formula]," + cus.Format.Substring(1) + ")";
                    }
                }
                else if (f.Name == "Number")
                {
                    FastReport.Format.NumberFormat num = (FastReport.Format.NumberFormat)f;
                    wrapper = "NumberFormat([formula]," + (num).DecimalDigits.ToString() + ")";
                }
                // Keys match the {{VARn}} placeholders. For example, "[Sales.Amt]" with a Number
                // format of 2 digits gives "NumberFormat($row['Amt'],2)".
                result["VAR" + index.ToString()] = wrapper.Replace("[formula]", ConvertToPhpCode(lst[index]));
                index++;
            }
            return result;
        }

        /// <summary>
        /// Strips one outer bracket pair, then maps a plain name directly. If brackets remain, it
        /// copies the text between them and converts each bracketed part recursively.
        /// </summary>
        private string ConvertToPhpCode(string line)
        {
            if (line.StartsWith("[") && line.EndsWith("]"))
                line = line.Substring(1, line.Length - 2);
            if (!line.Contains("["))
            {
                // The built-in row counter maps to $rowIndex.
                if (line == "Row#")
                    return "$rowIndex";
                else
                {

                    if (line.Contains("."))
                    {

                        // Only the part after the first dot is kept. For example, "Sales.Amt"
                        // gives $row['Amt'], and "A.B.C" gives $row['B.C'].
                        return "$row['" + line.Substring(line.IndexOf(".") + 1) + "']";
                    }
                    else
                    {
                        // Totals are checked before parameters, and a name that matches neither
                        // still becomes a $param entry.
                        if (lstTotal.Contains(line))
                        {
                            return "$total['" + line + "']";
                        }
                        else if (lstParam.Contains(line))
                        {
                            return "$param['" + ReportDesigner.XoaDauCachVaDau(line) + "']";
                        }
                        return "$param['" + ReportDesigner.XoaDauCachVaDau(line) + "']";
                    }
                }
            }
            else
            {
                // For example, "[Sum1] * 2" is not stripped because it does not end in "]". It
                // becomes "$total['Sum1'] * 2" when Sum1 is a known total.
                string result = "";
                int index = 0;
                while (index < line.Length)
                {
                    if (line[index] == '[')
                    {
                        int depth = 0;
                        int startIndex = index++;
                        while (index < line.Length)
                        {
                            if (line[index] == '[') depth++;
                            if (line[index] == ']')
                            {
                                if (depth == 0)
                                {
                                    string name = line.Substring(startIndex, index - startIndex + 1);
                                    // The piece keeps its brackets, so the recursive call strips
                                    // them and maps the bare name.
                                    result += ConvertToPhpCode(name);
                                    break;
                                }
                                depth--;
                            }
                            index++;
                        }
                    }
                    else
                    {
                        result += line[index];
                    }
                    index++;
                }
                return result;
            }
        }

        /// <summary>
        /// Sets database save mode and the preview data set. The control must already be on a form,
        /// because FindForm's caption is read before designer.Report is assigned and written back
        /// after it.
        /// </summary>
        public void SetData(FastReport.Report rpt, string Table, string Field, string ID,DataSet ds)
        {
            var text = FindForm().Text;
            this.ds = ds;
            designer.Report = rpt;
            this.FindForm().Text = text;
            this.ID = ID;
            TableName = Table;
            this.Field = Field;

            // This overrides the VisualStudio2005 style set in the designer layout.
            designer.UIStyle = FastReport.Utils.UIStyle.Office2007Silver;
        }
        /// <summary>
        /// Sets file save mode. It does not set ds, which preview needs.
        /// </summary>
        public void SetData(FastReport.Report rpt, string fileName)
        {
            var text = FindForm().Text;
            designer.Report = rpt;
            this.FindForm().Text = text;
            this.fileName = fileName;
            designer.UIStyle = FastReport.Utils.UIStyle.Office2007Silver;
        }
        /// <summary>
        /// Serializes the report to bytes, then writes them to fileName or to the configured table
        /// column. Any exception in either path ends in the error message instead of the success
        /// message.
        /// </summary>
        private void tsbSave_Click(object sender, EventArgs e)
        {
            try
            {
                MemoryStream ms = new MemoryStream();

                designer.Report.Save(ms);
                byte[] result = ms.ToArray();

                if (fileName.Length > 0)
                {

                    System.IO.File.WriteAllBytes(fileName, result);
                }
                else
                {
                    // The report bytes go in as a parameter. The table and column are quoted
                    // identifiers, and ID is a quoted literal.
                    var cmd = No1Lib.Sys.Config.Db.GetCommand("UPDATE \"" + SqlIdentifier(TableName) + "\" SET \"" + SqlIdentifier(Field) + "\" = @Val WHERE ID = '" + SqlLiteral(ID) + "'");
                    cmd.Parameters.Add("@Val", FirebirdSql.Data.FirebirdClient.FbDbType.Array).Value = result;
                    No1Lib.Sys.Config.Db.ExecSql(cmd);
                    // WHERE 0 = 1 returns no rows but still brings back the column schema, which
                    // shows whether a WEBTEMPLATE column exists.
                    DataTable dt = No1Lib.Sys.Config.Db.GetTable("SELECT * FROM \"" + SqlIdentifier(TableName) + "\" WHERE 0 = 1");
                    if (dt.Columns["WEBTEMPLATE"] != null)
                    {
                        cmd = No1Lib.Sys.Config.Db.GetCommand("UPDATE " + TableName + " SET WEBTEMPLATE = @data WHERE ID = '" + SqlLiteral(ID) + "'");
                        var p = cmd.Parameters.Add("@data", FirebirdSql.Data.FirebirdClient.FbDbType.Text);
                        // A compact template is built, and ID is also used as the SREPORT key for
                        // parameter names.
                        p.Value = GetTemplate(false, ID);
                        No1Lib.Sys.Config.Db.ExecSql(cmd);
                    }
                }

                Msg.ShowInfo("Dữ liệu đã được ghi thành công");
            }
            catch
            {
                Msg.ShowError("Không thể ghi dữ liệu");
            }

        }

        /// <summary>
        /// For each selected cell, moves the texts after it one place left and then drops the
        /// table's last column. For example, with B selected in row A,B,C, the row becomes A,C,C
        /// and then A,C. Only text moves, and only in the selected cell's row.
        /// </summary>
        private void xóaCộtĐangChọnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (var obj in designer.SelectedObjects)
            {
                Console.WriteLine(obj.GetType().ToString());
                if (obj is FastReport.Table.TableCell)
                {
                    FastReport.Table.TableCell cell = obj as FastReport.Table.TableCell;
                    var row = cell.Parent as FastReport.Table.TableRow;
                    var table = row.Parent as FastReport.Table.TableObject;
                    var objs = row.ChildObjects;
                    int index = objs.IndexOf(cell);
                    for (int i = index; i < objs.Count - 1; i++)
                    {
                        (objs[i] as FastReport.Table.TableCell).Text = (objs[i + 1] as FastReport.Table.TableCell).Text;
                    }
                    table.ColumnCount = table.ColumnCount - 1;
                }
            }
            designer.Refresh();
        }

        /// <summary>
        /// Adds a column first so the row has a spare cell, then copies text, column width, border,
        /// font and format one place right, from the end back to the selected cell. Finally it
        /// clears the selected cell's text. For example, A,B,C with B selected becomes A,"",B,C.
        /// Column widths are shared by all rows.
        /// </summary>
        private void thêmÔVàoTrướcToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (var obj in designer.SelectedObjects)
            {
                Console.WriteLine(obj.GetType().ToString());
                if (obj is FastReport.Table.TableCell)
                {
                    FastReport.Table.TableCell cell = obj as FastReport.Table.TableCell;
                    var row = cell.Parent as FastReport.Table.TableRow;
                    var table = row.Parent as FastReport.Table.TableObject;
                    table.ColumnCount = table.ColumnCount + 1;
                    var objs = row.ChildObjects;
                    int index = objs.IndexOf(cell);
                    for (int i = (objs.Count - 1); i > index; i--)
                    {
                        var lastCell = (objs[i] as FastReport.Table.TableCell);
                        var prevCell = (objs[i - 1] as FastReport.Table.TableCell);
                        lastCell.Text = prevCell.Text;
                        table.Columns[i].Width = table.Columns[i - 1].Width;
                        lastCell.Border = prevCell.Border;
                        lastCell.Font = prevCell.Font;
                        lastCell.Format = prevCell.Format;
                    }
                    cell.Text = "";
                }
            }
            designer.Refresh();
        }

        /// <summary>
        /// Gives each selected text object a new custom format with this pattern. Text objects are
        /// the ones whose formats GetVars reads when the template is built.
        /// </summary>
        void SetFormat(string strFormat)
        {
            foreach (var obj in designer.SelectedObjects)
            {
                if (obj is FastReport.TextObject)
                {
                    FastReport.TextObject txt = obj as FastReport.TextObject;
                    FastReport.Format.CustomFormat cf = new FastReport.Format.CustomFormat();
                    cf.Format = strFormat;
                    txt.Format = cf;

                }
            }
        }

        private void tsbn0_Click(object sender, EventArgs e)
        {
            SetFormat("n0");
        }

        private void tsbn1_Click(object sender, EventArgs e)
        {
            SetFormat("n1");
        }

        private void tsbn2_Click(object sender, EventArgs e)
        {
            SetFormat("n2");
        }

        private void ddMMToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetFormat("dd/MM");
        }

        private void tsbddMMyyyy_Click(object sender, EventArgs e)
        {
            SetFormat("dd/MM/yyyy");
        }

        private void hHmmToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetFormat("HH:mm");
        }

        private void ddMMHHmmToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetFormat("dd/MM HH:mm");
        }

        private void ddMMyyyHHmmToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetFormat("dd/MM/yyyy HH:mm");
        }

        /// <summary>
        /// Names the one selected table so that GetTemplate can find it by name. Two tables with
        /// the same name would make GetAllObjects throw.
        /// </summary>
        void SetSelectedName(string name)
        {
            if (designer.SelectedObjects.Count == 1
                     && designer.SelectedObjects[0] is FastReport.Table.TableBase)
            {
                designer.SelectedObjects[0].Name = name;
            }
            else
            {
                Msg.ShowInfo("Invalid selection: Select one table object please!");
            }
        }
        /// <summary>
        /// Scans the first page's top-level bands and names the single table in each band after its
        /// role. lst records role codes (1 title, 2 group header, 3 detail, 4 group footer, 5
        /// summary) for the result dialog.
        /// </summary>
        private void tsbAuto_Click(object sender, EventArgs e)
        {
            FastReport.ReportPage page = designer.Report.Pages[0] as FastReport.ReportPage;
            List<int> lst = new List<int>();
            foreach (var obj in page.ChildObjects)
            {
                if (obj is FastReport.ReportTitleBand)
                {

                    var t = GetTable(obj);
                    if (t != null)
                    {
                        t.Name = "colHeader";
                        lst.Add(1);
                    }
                }
                else if (obj is FastReport.GroupHeaderBand)
                {
                    var t = GetTable(obj);
                    if (t != null)
                    {
                        t.Name = "groupHeader";
                        lst.Add(2);
                    }
                    // A group header's data band and group footer are reached through the group
                    // header rather than as direct page children, so their tables are named here.
                    t = GetTable((obj as FastReport.GroupHeaderBand).Data);
                    if (t != null)
                    {
                        t.Name = "detail";
                        lst.Add(3);
                    }
                    if ((obj as FastReport.GroupHeaderBand).GroupFooter != null)
                    {
                        t = GetTable((obj as FastReport.GroupHeaderBand).GroupFooter);
                        if (t != null)
                        {
                            t.Name = "groupFooter";
                            lst.Add(4);
                        }
                    }
                }
                else if (obj is FastReport.DataBand)
                {
                    var t = GetTable(obj);
                    if (t != null)
                    {
                        t.Name = "detail";
                        lst.Add(3);
                    }
                }

                else if (obj is FastReport.GroupFooterBand)
                {
                    var t = GetTable(obj);
                    if (t != null)
                    {
                        t.Name = "groupFooter";
                        lst.Add(4);
                    }
                }
                else if (obj is FastReport.ReportSummaryBand)
                {
                    var t = GetTable(obj);
                    if (t != null)
                    {
                        t.Name = "reportSum";
                        lst.Add(5);
                    }
                }


            }
            Reporting.GUI.AutoResult fRes = new GUI.AutoResult(lst);
            fRes.ShowDialog();
        }

        /// <summary>
        /// Returns a table only when it is the band's one direct child table. No tables, several
        /// tables, or a non-band argument give null, and that role is left unnamed.
        /// </summary>
        FastReport.Table.TableBase GetTable(object bandbase)
        {
            FastReport.BandBase band = bandbase as FastReport.BandBase;
            if (band == null)
                return null;
            List<FastReport.Table.TableBase> lst = new List<FastReport.Table.TableBase>();
            foreach (var obj in band.ChildObjects)
            {
                if (obj is FastReport.Table.TableBase)
                    lst.Add(obj as FastReport.Table.TableBase);
            }
            if (lst.Count == 1)
                return lst[0];
            return null;
        }
        private void tsbHeader_Click(object sender, EventArgs e)
        {
            SetSelectedName("colHeader");
        }

        private void tsbGroupHeader_Click(object sender, EventArgs e)
        {
            SetSelectedName("groupHeader");
        }

        private void tsbDetail_Click(object sender, EventArgs e)
        {
            SetSelectedName("detail");
        }

        private void tsbGroupFooter_Click(object sender, EventArgs e)
        {
            SetSelectedName("groupFooter");
        }

        private void tsbReportSummary_Click(object sender, EventArgs e)
        {
            SetSelectedName("reportSum");
        }

        private void tsbSinhParam_Click(object sender, EventArgs e)
        {
            GenParam f = new GenParam(designer.Report, "");
            f.ShowDialog();
        }

        private void tsbGenTotal_Click(object sender, EventArgs e)
        {
            GenTotalFields f = new GenTotalFields(designer.Report);
            f.ShowDialog();
        }

        /// <summary>
        /// Builds a fresh report for preview, so the report in the designer is not bound to data.
        /// System variables and the data set are registered, and each table's data source is
        /// enabled, before the saved layout is loaded.
        /// </summary>
        private void tsbPreview_Click(object sender, EventArgs e)
        {
            MemoryStream ms = new MemoryStream();
            designer.Report.Save(ms);
            // Saving leaves the stream at its end, so it is rewound for Load to read from the
            // start.
            ms.Seek(0, SeekOrigin.Begin);
            
            var rpt = new FastReport.Report();
            foreach (FastReport.Data.SystemVariable var in designer.Report.Dictionary.SystemVariables)
            {
                rpt.Dictionary.SystemVariables.Add(var);
            }
            rpt.RegisterData(ds);
            foreach (DataTable dt in ds.Tables)
            {
                 rpt.GetDataSource(dt.TableName).Enabled = true;
            }
            rpt.Load(ms);
            InternalUtils.ApplyNumFormat(rpt);
            rpt.Show();
        }
    }
}
