using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Reporting.Classes
{
    /// <summary>
    /// Prints the text of a RichTextBox page after page in the box's font, within the page
    /// margins.
    /// </summary>
    internal class RichTextBoxPrintHelper
    {
        private RichTextBox rtb;
        internal PrintDocument Document = new PrintDocument();

        /// <summary>
        /// Index of the first character not yet printed.
        /// </summary>
        private int position;

        internal RichTextBoxPrintHelper(RichTextBox rtb)
        {
            this.rtb = rtb;
            Document.BeginPrint += new PrintEventHandler(Document_BeginPrint);
            Document.PrintPage += new PrintPageEventHandler(Document_PrintPage);
        }

        internal void PrintRTF()
        {
            Document.Print();
        }

        private void Document_BeginPrint(object sender, PrintEventArgs e)
        {
            position = 0;
        }

        private void Document_PrintPage(object sender, PrintPageEventArgs e)
        {
            string text = rtb.Text.Substring(position);
            int chars, lines;
            // The characters that fit in the margin bounds are drawn, and the next page starts
            // after them.
            e.Graphics.MeasureString(text, rtb.Font, e.MarginBounds.Size, StringFormat.GenericTypographic, out chars, out lines);
            e.Graphics.DrawString(text.Substring(0, chars), rtb.Font, Brushes.Black, e.MarginBounds, StringFormat.GenericTypographic);
            position += chars;
            // A page that takes no characters would never end, so printing stops there.
            e.HasMorePages = chars > 0 && position < rtb.Text.Length;
        }
    }
}
