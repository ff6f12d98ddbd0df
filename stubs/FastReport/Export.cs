// Stand-in for the FastReport report engine (not served here): exports of the prepared pages.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace FastReport.Export
{
    public abstract class ExportBase
    {
        public bool OpenAfterExport { get; set; }

        public bool ShowProgress { get; set; } = true;

        internal abstract void Export(List<PreparedPage> pages, Stream stream);
    }
}

namespace FastReport.Export.Image
{
    /// <summary>
    /// Draws the prepared pages' texts into one PNG image, one page under another.
    /// </summary>
    public class ImageExport : ExportBase
    {
        public bool SeparateFiles { get; set; } = true;

        /// <summary>
        /// Draws only the texts, into one image for all pages, and never reads SeparateFiles,
        /// OpenAfterExport or ShowProgress; FastReport's image export renders each object's own
        /// look.
        /// </summary>
        internal override void Export(List<PreparedPage> pages, Stream stream)
        {
            const int width = 794;
            const int margin = 38;
            Font font = new Font("Arial", 10);
            RectangleF area = new RectangleF(margin, margin, width - 2 * margin, 100000);
            float height = margin;
            using (Bitmap measure = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(measure))
            {
                foreach (PreparedPage page in pages)
                {
                    height += page.Draw(g, area, font) + margin;
                }
            }
            using (Bitmap bitmap = new Bitmap(width, (int)height + 1))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                float y = margin;
                foreach (PreparedPage page in pages)
                {
                    y += page.Draw(g, new RectangleF(margin, y, area.Width, area.Height), font) + margin;
                }
                bitmap.Save(stream, ImageFormat.Png);
            }
        }
    }
}

namespace FastReport.Export.RichText
{
    /// <summary>
    /// Writes the prepared pages' texts as an RTF document, one paragraph per text and a page
    /// break between pages.
    /// </summary>
    public class RTFExport : ExportBase
    {
        /// <summary>
        /// Writes plain paragraphs only, where FastReport's RTF export keeps the objects' layout
        /// and fonts.
        /// </summary>
        internal override void Export(List<PreparedPage> pages, Stream stream)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 ");
            for (int i = 0; i < pages.Count; i++)
            {
                if (i > 0) sb.Append(@"\page ");
                foreach (string text in pages[i].Texts)
                {
                    sb.Append(Escape(text)).Append(@"\par ");
                }
            }
            sb.Append("}");
            byte[] data = Encoding.ASCII.GetBytes(sb.ToString());
            stream.Write(data, 0, data.Length);
        }

        private static string Escape(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text.Replace("\r\n", "\n"))
            {
                if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                else if (c == '\n') sb.Append(@"\line ");
                else if (c > 127) sb.Append(@"\u").Append(((short)c).ToString()).Append('?');
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
