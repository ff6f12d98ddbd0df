/*
 * Shows a read-only table of the five report sections, each marked Có or Không depending on
 * whether the given list holds that section's code. The list is only searched, so repeated codes
 * and codes outside 1 to 5 do not change what is shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Reporting.GUI
{
    /// <summary>
    /// Shows the result of the designer's "Tự động": for each of the five sections (1 column
    /// header, 2 group header, 3 detail, 4 group footer, 5 report summary) whether a table was
    /// named. The list holds one code per named table and may hold repeats.
    /// </summary>
    public class AutoResult : Form
    {
        /// <summary>
        /// The order here fixes the codes: the entry at index i is section code i + 1.
        /// </summary>
        private static readonly string[] SectionNames = new string[]
        {
            "Tiêu đề cột",
            "Đầu nhóm",
            "Chi tiết",
            "Cuối nhóm",
            "Tổng cộng báo cáo"
        };

        internal ListView lvResult;
        private ColumnHeader colSection;
        private ColumnHeader colFound;
        private Button btnOK;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// lstBand must not be null, because Contains is called on it for each section.
        /// </summary>
        public AutoResult(List<int> lstBand)
        {
            InitializeComponent();
            for (int i = 0; i < SectionNames.Length; i++)
            {
                ListViewItem itm = new ListViewItem(SectionNames[i]);
                // For example, lstBand {3, 3, 5} gives Có for Chi tiết and for Tổng cộng báo cáo,
                // and Không for the other three sections.
                itm.SubItems.Add(lstBand.Contains(i + 1) ? "Có" : "Không");
                lvResult.Items.Add(itm);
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
            lvResult = new ListView();
            colSection = new ColumnHeader();
            colFound = new ColumnHeader();
            btnOK = new Button();
            SuspendLayout();
            // 
            // lvResult
            // 
            lvResult.Columns.AddRange(new ColumnHeader[] {
                colSection,
                colFound});
            lvResult.FullRowSelect = true;
            lvResult.Location = new Point(12, 12);
            lvResult.Name = "lvResult";
            lvResult.Size = new Size(260, 120);
            lvResult.TabIndex = 0;
            lvResult.View = View.Details;
            // 
            // colSection
            // 
            colSection.Text = "Phần";
            colSection.Width = 160;
            // 
            // colFound
            // 
            colFound.Text = "Có bảng";
            colFound.Width = 80;
            // 
            // btnOK
            // 
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(197, 140);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 27);
            btnOK.TabIndex = 1;
            btnOK.Text = "Đồng ý";
            btnOK.UseVisualStyleBackColor = true;
            // 
            // AutoResult
            // 
            AcceptButton = btnOK;
            CancelButton = btnOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(284, 179);
            Controls.Add(lvResult);
            Controls.Add(btnOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AutoResult";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Kết quả đặt tên bảng";
            ResumeLayout(false);
        }
    }
}
