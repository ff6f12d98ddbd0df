// Stand-in for the FastReport report engine (not served here): the report, its template file and its output.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using FastReport.Data;
using FastReport.Design.StandardDesigner;
using FastReport.Export;
using FastReport.Format;
using FastReport.Preview;

namespace FastReport
{
    public class PrintSettings
    {
        /// <summary>
        /// Printer name; empty prints on the default printer.
        /// </summary>
        public string Printer { get; set; } = "";

        public bool ShowDialog { get; set; } = true;

        /// <summary>
        /// RawKind of the paper source to use.
        /// </summary>
        public int PaperSource { get; set; } = 7;

        /// <summary>
        /// Sheet width in millimetres.
        /// </summary>
        public float PrintOnSheetWidth { get; set; } = 210;
    }

    /// <summary>
    /// One prepared page: the printed texts in layout order.
    /// </summary>
    public class PreparedPage
    {
        public List<string> Texts { get; } = new List<string>();

        internal bool Landscape { get; set; }

        /// <summary>
        /// Draws the texts one under another inside area and returns the height used.
        /// </summary>
        internal float Draw(Graphics g, RectangleF area, Font font)
        {
            float y = area.Top;
            foreach (string text in Texts)
            {
                SizeF size = g.MeasureString(text, font, (int)area.Width);
                // The layout box runs to the bottom of the area: on Mono's printer graphics a box
                // only as high as the measured text clips the line away and the sheet stays blank.
                g.DrawString(text, font, Brushes.Black, new RectangleF(area.Left, y, area.Width, area.Bottom - y));
                y += size.Height;
            }
            return y - area.Top;
        }
    }

    public class Report : Base, IParent
    {
        public Report()
        {
            Pages = new ChildCollection<ReportPage>(this);
        }

        public ChildCollection<ReportPage> Pages { get; }

        public Dictionary Dictionary { get; } = new Dictionary();

        public PrintSettings PrintSettings { get; } = new PrintSettings();

        /// <summary>
        /// Where ShowPrepared shows the pages; null opens a window of its own.
        /// </summary>
        public PreviewControl Preview { get; set; }

        /// <summary>
        /// The designer the report is open in, set by DesignerControl.Report.
        /// </summary>
        public DesignerControl Designer { get; internal set; }

        /// <summary>
        /// The output of the last Prepare: one entry per page with its printed texts.
        /// </summary>
        public List<PreparedPage> PreparedPages { get; } = new List<PreparedPage>();

        public void AddChild(Base child)
        {
            Pages.Add((ReportPage)child);
        }

        public void RemoveChild(Base child)
        {
            Pages.Remove(child as ReportPage);
        }

        internal override void GetChildObjects(ObjectCollection list)
        {
            list.AddRange(Pages);
        }

        public Base FindObject(string name)
        {
            foreach (Base b in AllObjects)
            {
                if (b.Name == name) return b;
            }
            return null;
        }

        #region Data
        /// <summary>
        /// Each table of the set becomes a data source named after the table, not yet enabled. A
        /// table registered again replaces the data of the source of that name.
        /// </summary>
        public void RegisterData(DataSet data)
        {
            foreach (DataTable table in data.Tables)
            {
                DataSourceBase source = GetDataSource(table.TableName);
                if (source == null)
                {
                    source = new DataSourceBase() { Name = table.TableName, Alias = table.TableName };
                    Dictionary.DataSources.Add(source);
                }
                source.Table = table;
            }
        }

        /// <summary>
        /// The registered source with this name or alias, or null.
        /// </summary>
        public DataSourceBase GetDataSource(string name)
        {
            foreach (DataSourceBase source in Dictionary.DataSources)
            {
                if (source.Name == name || source.Alias == name) return source;
            }
            return null;
        }
        #endregion

        #region Template
        /// <summary>
        /// Writes the pages with all their objects, the parameters and the totals as XML.
        /// </summary>
        public void Save(Stream stream)
        {
            XElement root = new XElement("Report");
            foreach (ReportPage page in Pages)
            {
                root.Add(WriteObject(page));
            }
            List<Base> all = AllObjects;
            XElement dictionary = new XElement("Dictionary");
            foreach (Parameter p in Dictionary.Parameters)
            {
                XElement e = new XElement("Parameter", new XAttribute("Name", p.Name));
                if (p.Value != null) e.SetAttributeValue("Value", p.Value.ToString());
                dictionary.Add(e);
            }
            foreach (Total t in Dictionary.Totals)
            {
                // PrintOn and Evaluator are kept as the band's place among all objects, since bands
                // need no name.
                dictionary.Add(new XElement("Total",
                    new XAttribute("Name", t.Name),
                    new XAttribute("Expression", t.Expression),
                    new XAttribute("TotalType", t.TotalType.ToString()),
                    new XAttribute("PrintOn", all.IndexOf(t.PrintOn)),
                    new XAttribute("Evaluator", all.IndexOf(t.Evaluator))));
            }
            root.Add(dictionary);
            new XDocument(root).Save(stream);
        }

        /// <summary>
        /// Replaces the pages, parameters and totals with those of the template. System variables
        /// and registered data stay. Anything that is not a template throws.
        /// </summary>
        public void Load(Stream stream)
        {
            XElement root = XDocument.Load(stream).Root;
            if (root.Name.LocalName != "Report") throw new FormatException("The stream is not a report template.");
            Pages.Clear();
            Dictionary.Parameters.Clear();
            Dictionary.Totals.Clear();
            foreach (XElement e in root.Elements("ReportPage"))
            {
                Pages.Add((ReportPage)ReadObject(e));
            }
            List<Base> all = AllObjects;
            foreach (Base b in all)
            {
                DataBand band = b as DataBand;
                if (band != null && band.DataSource != null && GetDataSource(band.DataSource.Name) != null)
                {
                    band.DataSource = GetDataSource(band.DataSource.Name);
                }
            }
            XElement dictionary = root.Element("Dictionary");
            if (dictionary == null) return;
            foreach (XElement e in dictionary.Elements("Parameter"))
            {
                Parameter p = new Parameter(Xml.Str(e, "Name", ""));
                if (e.Attribute("Value") != null) p.Value = e.Attribute("Value").Value;
                Dictionary.Parameters.Add(p);
            }
            foreach (XElement e in dictionary.Elements("Total"))
            {
                Total t = new Total();
                t.Name = Xml.Str(e, "Name", "");
                t.Expression = Xml.Str(e, "Expression", "");
                t.TotalType = Xml.Enum(e, "TotalType", TotalType.Sum);
                int index = Xml.Int(e, "PrintOn", -1);
                t.PrintOn = index >= 0 && index < all.Count ? all[index] as BandBase : null;
                index = Xml.Int(e, "Evaluator", -1);
                t.Evaluator = index >= 0 && index < all.Count ? all[index] as DataBand : null;
                Dictionary.Totals.Add(t);
            }
        }

        private static XElement WriteObject(Base obj)
        {
            XElement e = new XElement(obj.GetType().Name);
            obj.WriteProperties(e);
            foreach (Base child in obj.ChildObjects)
            {
                e.Add(WriteObject(child));
            }
            return e;
        }

        private static Dictionary<string, Type> objectTypes;

        private static Base ReadObject(XElement e)
        {
            if (objectTypes == null)
            {
                objectTypes = new Dictionary<string, Type>();
                foreach (Type t in typeof(Report).Assembly.GetTypes())
                {
                    if (typeof(Base).IsAssignableFrom(t) && !t.IsAbstract) objectTypes[t.Name] = t;
                }
            }
            Base obj = (Base)Activator.CreateInstance(objectTypes[e.Name.LocalName]);
            obj.ReadProperties(e);
            foreach (XElement child in e.Elements())
            {
                if (objectTypes.ContainsKey(child.Name.LocalName)) (obj as IParent).AddChild(ReadObject(child));
            }
            return obj;
        }
        #endregion

        #region Output
        /// <summary>
        /// Lays the report out from its data into PreparedPages.
        /// </summary>
        public void Prepare()
        {
            PreparedPages.Clear();
            PreparedPages.AddRange(new ReportEngine(this).Run());
        }

        /// <summary>
        /// Shows the prepared pages in Preview, or in a window of their own when there is none.
        /// </summary>
        public void ShowPrepared()
        {
            if (Preview != null)
            {
                Preview.ShowPages(PreparedPages);
                return;
            }
            Form form = new Form();
            form.Text = "Preview";
            form.Size = new Size(800, 600);
            PreviewControl preview = new PreviewControl();
            preview.Dock = DockStyle.Fill;
            form.Controls.Add(preview);
            preview.ShowPages(PreparedPages);
            form.Show();
        }

        public void Show()
        {
            Prepare();
            ShowPrepared();
        }

        /// <summary>
        /// Prints the prepared pages' texts on PrintSettings.Printer, one sheet per page.
        /// </summary>
        public void PrintPrepared()
        {
            if (PreparedPages.Count == 0) return;
            PrintDocument document = new PrintDocument();
            if (PrintSettings.Printer.Length > 0) document.PrinterSettings.PrinterName = PrintSettings.Printer;
            foreach (PaperSource source in document.PrinterSettings.PaperSources)
            {
                if (source.RawKind == PrintSettings.PaperSource) document.DefaultPageSettings.PaperSource = source;
            }
            document.DefaultPageSettings.Landscape = PreparedPages[0].Landscape;
            if (PrintSettings.ShowDialog)
            {
                PrintDialog dialog = new PrintDialog();
                dialog.Document = document;
                if (dialog.ShowDialog() != DialogResult.OK) return;
            }
            int index = 0;
            Font font = new Font("Arial", 10);
            document.PrintPage += delegate(object sender, PrintPageEventArgs e)
            {
                PreparedPages[index].Draw(e.Graphics, e.MarginBounds, font);
                index++;
                e.HasMorePages = index < PreparedPages.Count;
            };
            document.Print();
        }

        /// <summary>
        /// Writes the prepared pages through the export; an unprepared report is prepared first.
        /// </summary>
        public void Export(ExportBase export, Stream stream)
        {
            if (PreparedPages.Count == 0) Prepare();
            export.Export(PreparedPages, stream);
        }
        #endregion
    }
}
