using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FastReport;
using FastReport.Data;

namespace Reporting
{
    /// <summary>
    /// Lists the data columns that the report's data bands print and adds a Sum total for each
    /// ticked one, named as ReportAe.CreateTable names them: T{COLUMN}_TOTAL on the report
    /// summary and T{COLUMN}_NHOM on a group footer.
    /// </summary>
    public class GenTotalFields : Form
    {
        private Label label1;
        internal CheckedListBox clbColumns;
        private Button btnOK;
        private Button btnCancel;
        private System.ComponentModel.IContainer components = null;

        private Report rpt;

        /// <summary>
        /// A data column as written in a text, e.g. "[Table0.SOLUONG]": the source has no dot,
        /// and neither part holds a bracket, so "[Sum([Table0.SOLUONG])]" gives the inner one.
        /// </summary>
        private static readonly Regex FieldPattern = new Regex(@"\[[^\[\]\.]+\.[^\[\]]+\]");

        public GenTotalFields(Report rpt)
        {
            InitializeComponent();
            this.rpt = rpt;

            // Only texts inside a data band count, so the header captions and the existing totals
            // are not offered.
            foreach (Base obj in rpt.AllObjects)
            {
                TextObject txt = obj as TextObject;
                if (txt == null || !InDataBand(txt)) continue;
                foreach (Match m in FieldPattern.Matches(txt.Text))
                {
                    if (!clbColumns.Items.Contains(m.Value)) clbColumns.Items.Add(m.Value);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            clbColumns = new CheckedListBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(12, 9);
            label1.Name = "label1";
            label1.Size = new Size(150, 13);
            label1.TabIndex = 0;
            label1.Text = "Chọn các cột cần tính tổng:";
            // 
            // clbColumns
            // 
            clbColumns.CheckOnClick = true;
            clbColumns.FormattingEnabled = true;
            clbColumns.Location = new Point(12, 28);
            clbColumns.Name = "clbColumns";
            clbColumns.Size = new Size(300, 274);
            clbColumns.TabIndex = 1;
            // 
            // btnOK
            // 
            btnOK.Location = new Point(156, 312);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 29);
            btnOK.TabIndex = 2;
            btnOK.Text = "Đồng ý";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(237, 312);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 29);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Hủy";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // GenTotalFields
            // 
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(324, 353);
            Controls.Add(label1);
            Controls.Add(clbColumns);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "GenTotalFields";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Sinh total";
            ResumeLayout(false);
            PerformLayout();
        }

        private static bool InDataBand(Base obj)
        {
            for (Base p = obj.Parent; p != null; p = p.Parent)
            {
                if (p is DataBand) return true;
            }
            return false;
        }

        /// <summary>
        /// Adds the totals of the ticked columns. The grand total goes on the first page's report
        /// summary and the group total on the first group footer, each adding up the first data
        /// band's rows; a name already in Totals is skipped, and so is a total whose band the
        /// report does not have.
        /// </summary>
        internal void AddTotals()
        {
            BandBase summary = null;
            foreach (object page in rpt.Pages)
            {
                ReportPage rp = page as ReportPage;
                if (rp != null && rp.ReportSummary != null)
                {
                    summary = rp.ReportSummary;
                    break;
                }
            }
            // One pass finds the first group footer and the first data band.
            BandBase groupFooter = null;
            DataBand dataBand = null;
            foreach (Base obj in rpt.AllObjects)
            {
                GroupHeaderBand group = obj as GroupHeaderBand;
                if (groupFooter == null && group != null) groupFooter = group.GroupFooter;
                if (dataBand == null) dataBand = obj as DataBand;
            }

            List<string> names = new List<string>();
            foreach (Total t in rpt.Dictionary.Totals) names.Add(t.Name);

            foreach (object item in clbColumns.CheckedItems)
            {
                string field = item.ToString();
                // For example, "[Table0.SOLUONG]" gives "TSOLUONG".
                string name = "T" + field.Substring(field.IndexOf(".") + 1).Replace("]", "");
                if (summary != null) AddTotal(names, name + "_TOTAL", field, summary, dataBand);
                if (groupFooter != null) AddTotal(names, name + "_NHOM", field, groupFooter, dataBand);
            }

            if (rpt.Designer != null) rpt.Designer.Refresh();
        }

        private void AddTotal(List<string> names, string name, string field, BandBase printOn, DataBand evaluator)
        {
            if (names.Contains(name)) return;
            Total total = new Total();
            total.Name = name;
            total.Expression = field;
            total.PrintOn = printOn;
            total.Evaluator = evaluator;
            total.TotalType = TotalType.Sum;
            rpt.Dictionary.Totals.Add(total);
            names.Add(name);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            AddTotals();
            DialogResult = DialogResult.OK;
        }
    }
}
