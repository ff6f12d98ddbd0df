// Stand-in for the FastReport report engine (not served here): the control that shows prepared pages.
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Preview
{
    /// <summary>
    /// Lists the prepared pages' texts, page by page.
    /// </summary>
    public class PreviewControl : UserControl
    {
        private readonly TextBox box;

        /// <summary>
        /// Shows only the page texts in a read-only text box, where FastReport's preview draws the
        /// pages themselves; UIStyle is never read here.
        /// </summary>
        public PreviewControl()
        {
            box = new TextBox();
            box.Multiline = true;
            box.ReadOnly = true;
            box.ScrollBars = ScrollBars.Both;
            box.WordWrap = false;
            box.Dock = DockStyle.Fill;
            Controls.Add(box);
        }

        public UIStyle UIStyle { get; set; }

        internal void ShowPages(List<PreparedPage> pages)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < pages.Count; i++)
            {
                sb.AppendLine("- " + (i + 1).ToString() + " / " + pages.Count.ToString() + " -");
                foreach (string text in pages[i].Texts)
                {
                    sb.AppendLine(text.Replace("\r\n", "\n").Replace("\n", Environment.NewLine));
                }
                sb.AppendLine();
            }
            box.Text = sb.ToString();
            box.Select(0, 0);
        }
    }
}
