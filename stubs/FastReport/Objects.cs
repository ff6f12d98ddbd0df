// Stand-in for the FastReport report engine (not served here): texts, pictures, bands and the report page.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using FastReport.Data;
using FastReport.Format;

namespace FastReport
{
    public class FormatCollection : List<FormatBase>
    {
    }

    public class TextObject : ReportComponentBase
    {
        public string Text { get; set; } = "";

        public Font Font { get; set; } = new Font("Arial", 10);

        public HorzAlign HorzAlign { get; set; } = HorzAlign.Left;

        public VertAlign VertAlign { get; set; } = VertAlign.Top;

        public Color TextColor { get; set; } = Color.Black;

        /// <summary>
        /// The i-th format applies to the i-th bracketed expression of the text.
        /// </summary>
        public FormatCollection Formats { get; } = new FormatCollection();

        /// <summary>
        /// The first format. Setting it leaves that format as the only one.
        /// </summary>
        public FormatBase Format
        {
            get { return Formats.Count > 0 ? Formats[0] : null; }
            set
            {
                Formats.Clear();
                if (value != null) Formats.Add(value);
            }
        }

        /// <summary>
        /// Font is kept as name|size|style|unit in this stub's own XML, which differs from the
        /// forms FastReport writes in its .frx files.
        /// </summary>
        internal override void WriteProperties(XElement e)
        {
            base.WriteProperties(e);
            e.SetAttributeValue("Text", Text);
            e.SetAttributeValue("Font", Font.Name + "|" + Xml.F(Font.Size) + "|" + ((int)Font.Style).ToString() + "|" + ((int)Font.Unit).ToString());
            e.SetAttributeValue("HorzAlign", HorzAlign.ToString());
            e.SetAttributeValue("VertAlign", VertAlign.ToString());
            e.SetAttributeValue("TextColor", Xml.C(TextColor));
            foreach (FormatBase f in Formats)
            {
                XElement fe = new XElement("Format", new XAttribute("Type", f.Name));
                if (f is CustomFormat) fe.SetAttributeValue("Format", (f as CustomFormat).Format);
                if (f is NumberFormat) fe.SetAttributeValue("DecimalDigits", (f as NumberFormat).DecimalDigits);
                if (f is CurrencyFormat)
                {
                    fe.SetAttributeValue("DecimalDigits", (f as CurrencyFormat).DecimalDigits);
                    fe.SetAttributeValue("CurrencySymbol", (f as CurrencyFormat).CurrencySymbol);
                }
                e.Add(fe);
            }
        }

        internal override void ReadProperties(XElement e)
        {
            base.ReadProperties(e);
            Text = Xml.Str(e, "Text", "");
            string[] font = Xml.Str(e, "Font", "Arial|10|0|3").Split('|');
            Font = new Font(font[0], float.Parse(font[1], CultureInfo.InvariantCulture), (FontStyle)int.Parse(font[2]), (GraphicsUnit)int.Parse(font[3]));
            HorzAlign = Xml.Enum(e, "HorzAlign", HorzAlign.Left);
            VertAlign = Xml.Enum(e, "VertAlign", VertAlign.Top);
            TextColor = Xml.Color(e, "TextColor", Color.Black);
            Formats.Clear();
            foreach (XElement fe in e.Elements("Format"))
            {
                switch (Xml.Str(fe, "Type", ""))
                {
                    case "Custom":
                        Formats.Add(new CustomFormat() { Format = Xml.Str(fe, "Format", "") });
                        break;
                    case "Number":
                        Formats.Add(new NumberFormat() { DecimalDigits = Xml.Int(fe, "DecimalDigits", 2) });
                        break;
                    case "Currency":
                        Formats.Add(new CurrencyFormat() { DecimalDigits = Xml.Int(fe, "DecimalDigits", 2), CurrencySymbol = Xml.Str(fe, "CurrencySymbol", "$") });
                        break;
                    default:
                        Formats.Add(new GeneralFormat());
                        break;
                }
            }
        }
    }

    public class PictureObject : ReportComponentBase
    {
        public Image Image { get; set; }

        internal override void WriteProperties(XElement e)
        {
            base.WriteProperties(e);
            if (Image != null)
            {
                MemoryStream ms = new MemoryStream();
                Image.Save(ms, ImageFormat.Png);
                e.SetAttributeValue("Image", Convert.ToBase64String(ms.ToArray()));
            }
        }

        internal override void ReadProperties(XElement e)
        {
            base.ReadProperties(e);
            string data = Xml.Str(e, "Image", "");
            if (data.Length > 0) Image = Image.FromStream(new MemoryStream(Convert.FromBase64String(data)));
        }
    }

    /// <summary>
    /// A band holds its report objects in Objects; a band nested in it (a group's data band or
    /// footer) is a child object but not one of its Objects.
    /// </summary>
    public abstract class BandBase : ReportComponentBase, IParent
    {
        protected BandBase()
        {
            Objects = new ChildCollection<ReportComponentBase>(this);
        }

        public ChildCollection<ReportComponentBase> Objects { get; }

        public bool CanGrow { get; set; }

        public virtual void AddChild(Base child)
        {
            Objects.Add((ReportComponentBase)child);
        }

        public virtual void RemoveChild(Base child)
        {
            Objects.Remove(child as ReportComponentBase);
        }

        internal override void GetChildObjects(ObjectCollection list)
        {
            list.AddRange(Objects);
        }

        internal override void WriteProperties(XElement e)
        {
            base.WriteProperties(e);
            e.SetAttributeValue("CanGrow", CanGrow.ToString());
        }

        internal override void ReadProperties(XElement e)
        {
            base.ReadProperties(e);
            CanGrow = Xml.Str(e, "CanGrow", "False") == "True";
        }
    }

    public class ReportTitleBand : BandBase
    {
    }

    public class PageHeaderBand : BandBase
    {
    }

    public class ReportSummaryBand : BandBase
    {
    }

    public class PageFooterBand : BandBase
    {
    }

    public class GroupFooterBand : BandBase
    {
    }

    /// <summary>
    /// Printed once per row of its data source.
    /// </summary>
    public class DataBand : BandBase
    {
        public DataSourceBase DataSource { get; set; }

        internal override void WriteProperties(XElement e)
        {
            base.WriteProperties(e);
            if (DataSource != null) e.SetAttributeValue("DataSource", DataSource.Name);
        }

        internal override void ReadProperties(XElement e)
        {
            base.ReadProperties(e);
            string name = Xml.Str(e, "DataSource", "");
            // Linked to the registered source of that name when the template is loaded.
            if (name.Length > 0) DataSource = new DataSourceBase() { Name = name, Alias = name };
        }
    }

    /// <summary>
    /// Printed each time the value of Condition changes, then its nested group or data band, then
    /// its footer.
    /// </summary>
    public class GroupHeaderBand : BandBase
    {
        private GroupHeaderBand nestedGroup;
        private DataBand data;
        private GroupFooterBand groupFooter;

        public string Condition { get; set; } = "";

        internal GroupHeaderBand NestedGroup
        {
            get { return nestedGroup; }
            set { SetSlot(ref nestedGroup, value); }
        }

        public DataBand Data
        {
            get { return data; }
            set { SetSlot(ref data, value); }
        }

        public GroupFooterBand GroupFooter
        {
            get { return groupFooter; }
            set { SetSlot(ref groupFooter, value); }
        }

        public override void AddChild(Base child)
        {
            if (child is GroupHeaderBand) NestedGroup = child as GroupHeaderBand;
            else if (child is DataBand) Data = child as DataBand;
            else if (child is GroupFooterBand) GroupFooter = child as GroupFooterBand;
            else base.AddChild(child);
        }

        public override void RemoveChild(Base child)
        {
            if (child == nestedGroup) NestedGroup = null;
            else if (child == data) Data = null;
            else if (child == groupFooter) GroupFooter = null;
            else base.RemoveChild(child);
        }

        internal override void GetChildObjects(ObjectCollection list)
        {
            base.GetChildObjects(list);
            if (nestedGroup != null) list.Add(nestedGroup);
            if (data != null) list.Add(data);
            if (groupFooter != null) list.Add(groupFooter);
        }

        internal override void WriteProperties(XElement e)
        {
            base.WriteProperties(e);
            e.SetAttributeValue("Condition", Condition);
        }

        internal override void ReadProperties(XElement e)
        {
            base.ReadProperties(e);
            Condition = Xml.Str(e, "Condition", "");
        }
    }

    /// <summary>
    /// Sizes and margins are in millimetres. Turning Landscape on or off swaps the paper width and
    /// height.
    /// </summary>
    public class ReportPage : Base, IParent
    {
        private bool landscape;
        private ReportTitleBand reportTitle;
        private PageHeaderBand pageHeader;
        private ReportSummaryBand reportSummary;
        private PageFooterBand pageFooter;

        public ReportPage()
        {
            Bands = new ChildCollection<BandBase>(this);
        }

        public float LeftMargin { get; set; } = 10;

        public float TopMargin { get; set; } = 10;

        public float RightMargin { get; set; } = 10;

        public float BottomMargin { get; set; } = 10;

        public float PaperWidth { get; set; } = 210;

        public float PaperHeight { get; set; } = 297;

        public bool Landscape
        {
            get { return landscape; }
            set
            {
                if (landscape == value) return;
                landscape = value;
                float w = PaperWidth;
                PaperWidth = PaperHeight;
                PaperHeight = w;
            }
        }

        public ReportTitleBand ReportTitle
        {
            get { return reportTitle; }
            set { SetSlot(ref reportTitle, value); }
        }

        public PageHeaderBand PageHeader
        {
            get { return pageHeader; }
            set { SetSlot(ref pageHeader, value); }
        }

        /// <summary>
        /// The data and group bands, printed in this order between the title and the summary.
        /// </summary>
        public ChildCollection<BandBase> Bands { get; }

        public ReportSummaryBand ReportSummary
        {
            get { return reportSummary; }
            set { SetSlot(ref reportSummary, value); }
        }

        public PageFooterBand PageFooter
        {
            get { return pageFooter; }
            set { SetSlot(ref pageFooter, value); }
        }

        /// <summary>
        /// Only four band kinds get a slot of their own here, and every other band goes into Bands;
        /// FastReport's ReportPage also has column header, column footer and overlay slots.
        /// </summary>
        public void AddChild(Base child)
        {
            if (child is ReportTitleBand) ReportTitle = child as ReportTitleBand;
            else if (child is PageHeaderBand) PageHeader = child as PageHeaderBand;
            else if (child is ReportSummaryBand) ReportSummary = child as ReportSummaryBand;
            else if (child is PageFooterBand) PageFooter = child as PageFooterBand;
            else Bands.Add((BandBase)child);
        }

        public void RemoveChild(Base child)
        {
            if (child == reportTitle) ReportTitle = null;
            else if (child == pageHeader) PageHeader = null;
            else if (child == reportSummary) ReportSummary = null;
            else if (child == pageFooter) PageFooter = null;
            else Bands.Remove(child as BandBase);
        }

        internal override void GetChildObjects(ObjectCollection list)
        {
            if (reportTitle != null) list.Add(reportTitle);
            if (pageHeader != null) list.Add(pageHeader);
            list.AddRange(Bands);
            if (reportSummary != null) list.Add(reportSummary);
            if (pageFooter != null) list.Add(pageFooter);
        }

        internal override void WriteProperties(XElement e)
        {
            base.WriteProperties(e);
            e.SetAttributeValue("LeftMargin", Xml.F(LeftMargin));
            e.SetAttributeValue("TopMargin", Xml.F(TopMargin));
            e.SetAttributeValue("RightMargin", Xml.F(RightMargin));
            e.SetAttributeValue("BottomMargin", Xml.F(BottomMargin));
            e.SetAttributeValue("Landscape", Landscape.ToString());
            e.SetAttributeValue("PaperWidth", Xml.F(PaperWidth));
            e.SetAttributeValue("PaperHeight", Xml.F(PaperHeight));
        }

        internal override void ReadProperties(XElement e)
        {
            base.ReadProperties(e);
            LeftMargin = Xml.Float(e, "LeftMargin");
            TopMargin = Xml.Float(e, "TopMargin");
            RightMargin = Xml.Float(e, "RightMargin");
            BottomMargin = Xml.Float(e, "BottomMargin");
            Landscape = Xml.Str(e, "Landscape", "False") == "True";
            PaperWidth = Xml.Float(e, "PaperWidth");
            PaperHeight = Xml.Float(e, "PaperHeight");
        }
    }
}
