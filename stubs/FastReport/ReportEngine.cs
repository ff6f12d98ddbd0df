// Stand-in for the FastReport report engine (not served here): the plain layout that Prepare runs.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using FastReport.Data;
using FastReport.Format;
using FastReport.Table;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>
    /// Lays each page out as a list of printed bands: the report title once, then the data and
    /// group bands (a data band once per row of its enabled source, a group header each time its
    /// condition changes, its footer after the group's rows), then the summary once. The bands are
    /// cut into pages by their heights, with the page header at the top and the page footer at the
    /// bottom of each page. The texts are then filled in.
    /// </summary>
    internal class ReportEngine
    {
        private class DataRowRef
        {
            public DataSourceBase Source;
            public DataRow Row;
            /// <summary>The data band that printed the row.</summary>
            public DataBand Band;
        }

        private class PrintedBand
        {
            public BandBase Band;
            public DataRowRef Row;
            public int RowNo;
            /// <summary>
            /// The group's rows for a group header or footer; null means all rows of the report.
            /// </summary>
            public List<DataRowRef> Scope;
            public int PageNo;
        }

        private readonly Report report;
        private readonly DateTime date = DateTime.Now;
        private readonly List<DataRowRef> allRows = new List<DataRowRef>();
        private List<PrintedBand> bands;
        private DataRowRef current;
        private int totalPages;

        public ReportEngine(Report report)
        {
            this.report = report;
        }

        public List<PreparedPage> Run()
        {
            List<List<PrintedBand>> pages = new List<List<PrintedBand>>();
            List<bool> landscape = new List<bool>();
            foreach (ReportPage page in report.Pages)
            {
                bands = new List<PrintedBand>();
                current = null;
                if (page.ReportTitle != null) Add(page.ReportTitle, 0, null);
                foreach (BandBase band in page.Bands)
                {
                    RunBand(band, null);
                }
                if (page.ReportSummary != null) Add(page.ReportSummary, 0, null);
                foreach (List<PrintedBand> p in Paginate(page, bands))
                {
                    pages.Add(p);
                    landscape.Add(page.Landscape);
                }
            }

            totalPages = pages.Count;
            List<PreparedPage> result = new List<PreparedPage>();
            for (int i = 0; i < pages.Count; i++)
            {
                PreparedPage prepared = new PreparedPage();
                prepared.Landscape = landscape[i];
                foreach (PrintedBand b in pages[i])
                {
                    b.PageNo = i + 1;
                    foreach (TextObject text in Texts(b.Band))
                    {
                        string s = CalcText(text.Text, text.Formats, b);
                        if (s.Length > 0) prepared.Texts.Add(s);
                    }
                }
                result.Add(prepared);
            }
            return result;
        }

        #region Bands
        private PrintedBand Add(BandBase band, int rowNo, List<DataRowRef> scope)
        {
            PrintedBand b = new PrintedBand() { Band = band, Row = current, RowNo = rowNo, Scope = scope };
            bands.Add(b);
            return b;
        }

        /// <summary>
        /// rows is the group being printed, or null at the top, where the band's source gives them.
        /// </summary>
        private void RunBand(BandBase band, List<DataRowRef> rows)
        {
            if (band is DataBand)
            {
                DataBand data = band as DataBand;
                if (rows == null) rows = SourceRows(data);
                if (rows == null)
                {
                    // A data band without a data source prints once.
                    Add(data, 1, null);
                    return;
                }
                int rowNo = 0;
                foreach (DataRowRef row in rows)
                {
                    current = row;
                    row.Band = data;
                    allRows.Add(row);
                    Add(data, ++rowNo, null);
                }
            }
            else if (band is GroupHeaderBand)
            {
                GroupHeaderBand group = band as GroupHeaderBand;
                // Rows are grouped in the order the source holds them, so equal condition values
                // that are not next to each other make separate groups: values A, B, A give three
                // groups here. In FastReport, the group header first sorts the data by its
                // condition (ascending by default), which would give two groups.
                if (rows == null) rows = SourceRows(InnerData(group)) ?? new List<DataRowRef>();
                int start = 0;
                while (start < rows.Count)
                {
                    string value = CalcText(group.Condition, null, new PrintedBand() { Row = rows[start] });
                    int end = start + 1;
                    while (end < rows.Count && CalcText(group.Condition, null, new PrintedBand() { Row = rows[end] }) == value)
                    {
                        end++;
                    }
                    List<DataRowRef> groupRows = rows.GetRange(start, end - start);
                    current = groupRows[0];
                    Add(group, 0, groupRows);
                    if (group.NestedGroup != null) RunBand(group.NestedGroup, groupRows);
                    else if (group.Data != null) RunBand(group.Data, groupRows);
                    if (group.GroupFooter != null)
                    {
                        current = groupRows[groupRows.Count - 1];
                        Add(group.GroupFooter, 0, groupRows);
                    }
                    start = end;
                }
            }
            else
            {
                Add(band, 0, null);
            }
        }

        private static DataBand InnerData(GroupHeaderBand group)
        {
            while (group.NestedGroup != null)
            {
                group = group.NestedGroup;
            }
            return group.Data;
        }

        /// <summary>
        /// The rows of the band's source, looked up by name among the registered ones; none when the
        /// source is not enabled, and null when the band has no source.
        /// </summary>
        private List<DataRowRef> SourceRows(DataBand band)
        {
            if (band == null || band.DataSource == null) return null;
            DataSourceBase source = report.GetDataSource(band.DataSource.Name) ?? band.DataSource;
            List<DataRowRef> rows = new List<DataRowRef>();
            if (!source.Enabled || source.Table == null) return rows;
            // Every row that is not deleted is printed, in table order. A data band's sort and
            // filter, which FastReport applies before printing, are not read here.
            foreach (DataRow row in source.Table.Rows)
            {
                if (row.RowState != DataRowState.Deleted) rows.Add(new DataRowRef() { Source = source, Row = row });
            }
            return rows;
        }

        /// <summary>
        /// Starts a new page when the next band does not fit above the page footer. Each page
        /// starts with the page header (after the title on the first page) and ends with the footer.
        /// </summary>
        private List<List<PrintedBand>> Paginate(ReportPage page, List<PrintedBand> list)
        {
            float pageHeight = (page.PaperHeight - page.TopMargin - page.BottomMargin) * Units.Millimeters;
            float footerHeight = page.PageFooter == null ? 0 : page.PageFooter.Height;
            List<List<PrintedBand>> pages = new List<List<PrintedBand>>();
            List<PrintedBand> content = null;
            float y = 0;
            bool empty = true;
            for (int i = 0; i < list.Count; i++)
            {
                PrintedBand b = list[i];
                // Each band takes only its designed height. FastReport also applies other layout
                // options, and this stub ignores them: bands that grow or shrink with their text,
                // keeping a band together, and starting a new page.
                if (content == null || (!empty && y + b.Band.Height > pageHeight - footerHeight))
                {
                    if (content != null) EndPage(page, content);
                    content = new List<PrintedBand>();
                    pages.Add(content);
                    y = 0;
                    if (b.Band is ReportTitleBand)
                    {
                        content.Add(b);
                        y += b.Band.Height;
                        b = null;
                    }
                    if (page.PageHeader != null)
                    {
                        content.Add(new PrintedBand() { Band = page.PageHeader, Row = b == null ? null : b.Row });
                        y += page.PageHeader.Height;
                    }
                    empty = true;
                    if (b == null) continue;
                }
                content.Add(b);
                y += b.Band.Height;
                empty = false;
            }
            if (content == null)
            {
                content = new List<PrintedBand>();
                pages.Add(content);
                if (page.PageHeader != null) content.Add(new PrintedBand() { Band = page.PageHeader });
            }
            EndPage(page, content);
            return pages;
        }

        private void EndPage(ReportPage page, List<PrintedBand> content)
        {
            if (page.PageFooter == null) return;
            DataRowRef row = content.Count > 0 ? content[content.Count - 1].Row : null;
            content.Add(new PrintedBand() { Band = page.PageFooter, Row = row });
        }

        /// <summary>
        /// The band's texts in layout order: top to bottom, then left to right; a table gives its
        /// cells row by row, leaving out the cells covered by another cell's span.
        /// </summary>
        private static List<TextObject> Texts(BandBase band)
        {
            List<ReportComponentBase> objects = new List<ReportComponentBase>(band.Objects);
            List<ReportComponentBase> sorted = new List<ReportComponentBase>();
            foreach (ReportComponentBase obj in objects)
            {
                int i = 0;
                while (i < sorted.Count && (sorted[i].Top < obj.Top || (sorted[i].Top == obj.Top && sorted[i].Left <= obj.Left))) i++;
                sorted.Insert(i, obj);
            }
            List<TextObject> texts = new List<TextObject>();
            foreach (ReportComponentBase obj in sorted)
            {
                if (obj is TextObject) texts.Add(obj as TextObject);
                else if (obj is TableBase) texts.AddRange(Cells(obj as TableBase));
            }
            return texts;
        }

        private static List<TextObject> Cells(TableBase table)
        {
            List<TextObject> cells = new List<TextObject>();
            HashSet<string> covered = new HashSet<string>();
            for (int r = 0; r < table.Rows.Count; r++)
            {
                TableRow row = table.Rows[r];
                for (int c = 0; c < row.ChildObjects.Count; c++)
                {
                    if (covered.Contains(r + "," + c)) continue;
                    TableCell cell = row[c];
                    cells.Add(cell);
                    for (int i = r; i < r + cell.RowSpan; i++)
                    {
                        for (int j = c; j < c + cell.ColSpan; j++)
                        {
                            covered.Add(i + "," + j);
                        }
                    }
                }
            }
            return cells;
        }
        #endregion

        #region Expressions
        /// <summary>
        /// Replaces each bracketed expression of text by its value, the i-th formatted with the
        /// i-th format. An expression that cannot be resolved stays as written.
        /// </summary>
        private string CalcText(string text, List<FormatBase> formats, PrintedBand b)
        {
            StringBuilder sb = new StringBuilder();
            int index = 0;
            int i = 0;
            while (i < text.Length)
            {
                if (text[i] != '[')
                {
                    sb.Append(text[i++]);
                    continue;
                }
                int depth = 0;
                int end = i;
                for (; end < text.Length; end++)
                {
                    if (text[end] == '[') depth++;
                    if (text[end] == ']' && --depth == 0) break;
                }
                if (end >= text.Length)
                {
                    sb.Append(text.Substring(i));
                    break;
                }
                string expression = text.Substring(i + 1, end - i - 1);
                object value;
                if (Resolve(expression, b, out value))
                {
                    FormatBase format = formats != null && index < formats.Count ? formats[index] : new GeneralFormat();
                    sb.Append(value == null || value == DBNull.Value ? "" : format.FormatValue(value));
                }
                else
                {
                    sb.Append(text, i, end - i + 1);
                }
                index++;
                i = end + 1;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Only a few names are looked up here: the fixed names, Source.Column, totals, system
        /// variables and parameters. FastReport compiles any C# expression in brackets, so a text
        /// such as [a + b] gets a value there but stays as written in this stub.
        /// </summary>
        private bool Resolve(string expression, PrintedBand b, out object value)
        {
            value = null;
            switch (expression)
            {
                case "Row#":
                    value = b.RowNo;
                    return true;
                case "Page#":
                    value = b.PageNo;
                    return true;
                case "TotalPages#":
                    value = totalPages;
                    return true;
                case "Date":
                    value = date;
                    return true;
            }

            int dot = expression.IndexOf('.');
            if (dot > 0 && b.Row != null)
            {
                string sourceName = expression.Substring(0, dot);
                string column = expression.Substring(dot + 1);
                if ((b.Row.Source.Name == sourceName || b.Row.Source.Alias == sourceName) && b.Row.Row.Table.Columns.Contains(column))
                {
                    value = b.Row.Row[column];
                    return true;
                }
            }

            Total total = null;
            foreach (Total t in report.Dictionary.Totals)
            {
                if (t.Name == expression && (total == null || t.PrintOn == b.Band)) total = t;
            }
            if (total != null)
            {
                value = CalcTotal(total, b.Scope ?? allRows);
                return true;
            }

            foreach (Parameter p in report.Dictionary.SystemVariables)
            {
                if (p.Name == expression)
                {
                    value = p.Value;
                    return true;
                }
            }
            foreach (Parameter p in report.Dictionary.Parameters)
            {
                if (p.Name == expression)
                {
                    value = p.Value;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only the rows printed by the total's evaluator band count. Count counts them; the others
        /// use the rows whose expression gives a number.
        /// </summary>
        private object CalcTotal(Total total, List<DataRowRef> rows)
        {
            rows = rows.FindAll(r => r.Band != null && r.Band == total.Evaluator);
            if (total.TotalType == TotalType.Count) return rows.Count;
            decimal sum = 0;
            decimal min = 0;
            decimal max = 0;
            int count = 0;
            string expression = total.Expression;
            if (expression.StartsWith("[") && expression.EndsWith("]")) expression = expression.Substring(1, expression.Length - 2);
            foreach (DataRowRef row in rows)
            {
                object value;
                if (!Resolve(expression, new PrintedBand() { Row = row }, out value)) continue;
                decimal d;
                if (FormatBase.IsNumber(value)) d = Convert.ToDecimal(value);
                else if (value == null || !decimal.TryParse(value.ToString(), out d)) continue;
                if (count == 0 || d < min) min = d;
                if (count == 0 || d > max) max = d;
                sum += d;
                count++;
            }
            switch (total.TotalType)
            {
                case TotalType.Min:
                    return min;
                case TotalType.Max:
                    return max;
                case TotalType.Avg:
                    return count == 0 ? 0 : sum / count;
                default:
                    return sum;
            }
        }
        #endregion
    }
}
