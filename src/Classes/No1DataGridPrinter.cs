/*
 * Collects the settings for printing a DataGridView and hands them back through internal
 * properties that are read after the dialog closes with OK or Hủy. The constructor lists the
 * grid's visible columns, ordered by DisplayIndex, both in the private columns list and in
 * clbColumns, with every item ticked. Both lists are filled in the same order, so VisibleColumns
 * can map each tick back to its column by index. DataTable gives the data to print: it either
 * unwraps the grid's data source or copies the grid's rows into a new table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Reporting.Classes
{
    /// <summary>
    /// The print dialog of ReportProcessor.PrintDataGridView: title, margins in centimetres,
    /// orientation, row numbers and the grid's visible columns to print.
    /// </summary>
    public class No1DataGridPrinter : Form
    {
        private Label lblTitle;
        internal TextBox txtTitle;
        private GroupBox grpMargin;
        private Label lblLeft;
        private Label lblTop;
        private Label lblRight;
        private Label lblBottom;
        internal NumericUpDown nudLeft;
        internal NumericUpDown nudTop;
        internal NumericUpDown nudRight;
        internal NumericUpDown nudBottom;
        private GroupBox grpOrientation;
        internal RadioButton rdoPortrait;
        internal RadioButton rdoLandscape;
        internal CheckBox chkSTT;
        private Label lblColumns;
        internal CheckedListBox clbColumns;
        private Button btnOK;
        private Button btnCancel;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Kept so that DataTable reads the grid's DataSource and rows at the moment it is called,
        /// not at construction.
        /// </summary>
        private DataGridView grid;

        /// <summary>
        /// The grid's visible columns in display order, as listed in clbColumns.
        /// </summary>
        private List<DataGridViewColumn> columns = new List<DataGridViewColumn>();

        public No1DataGridPrinter(DataGridView grid)
        {
            InitializeComponent();
            this.grid = grid;
            // Keyed by DisplayIndex so the list follows the on-screen order; for example, visible
            // columns with DisplayIndex 2, 0 and 1 are listed as 0, 1, 2.
            SortedList<int, DataGridViewColumn> cols = new SortedList<int, DataGridViewColumn>();
            foreach (DataGridViewColumn c in grid.Columns)
            {
                if (c.Visible) cols.Add(c.DisplayIndex, c);
            }
            foreach (DataGridViewColumn c in cols.Values)
            {
                columns.Add(c);
                // The item at index i of clbColumns always stands for columns[i], which
                // VisibleColumns depends on; every item starts ticked.
                clbColumns.Items.Add(c.HeaderText, true);
            }
        }

        internal string Title
        {
            get { return txtTitle.Text; }
        }

        /// <summary>
        /// The value is in centimetres, as the group box caption says, and starts at 1 with steps
        /// of 0.5. NumericUpDown's default range of 0 to 100 applies because no Minimum or Maximum
        /// is set.
        /// </summary>
        internal float LeftMargin
        {
            get { return (float)nudLeft.Value; }
        }

        internal float TopMargin
        {
            get { return (float)nudTop.Value; }
        }

        internal float RightMargin
        {
            get { return (float)nudRight.Value; }
        }

        internal float BottomMargin
        {
            get { return (float)nudBottom.Value; }
        }

        /// <summary>
        /// True unless Giấy ngang was chosen, since the two radio buttons share one group box and
        /// portrait starts checked.
        /// </summary>
        internal bool Portrait
        {
            get { return rdoPortrait.Checked; }
        }

        internal bool PrintSTT
        {
            get { return chkSTT.Checked; }
        }

        /// <summary>
        /// The ticked columns in display order.
        /// </summary>
        internal List<DataGridViewColumn> VisibleColumns
        {
            get
            {
                List<DataGridViewColumn> list = new List<DataGridViewColumn>();
                for (int i = 0; i < columns.Count; i++)
                {
                    // If every column is unticked, the list comes back empty.
                    if (clbColumns.GetItemChecked(i)) list.Add(columns[i]);
                }
                return list;
            }
        }

        /// <summary>
        /// The grid's data: the bound table itself when the grid is bound to a DataTable (directly,
        /// through a DataView or through a BindingSource over one), else a new table "Table" built
        /// from the grid's rows, one column per grid column named by its DataPropertyName (its
        /// Name when that is empty).
        /// </summary>
        internal DataTable DataTable
        {
            get
            {
                object source = grid.DataSource;
                BindingSource bs = source as BindingSource;
                // The BindingSource is unwrapped first, so the two checks below test the list it
                // wraps rather than the BindingSource itself.
                if (bs != null) source = bs.List;
                if (source is DataTable) return (DataTable)source;
                // Returns the view's whole underlying table, so any row filter or sort on the view
                // does not apply to it.
                if (source is DataView) return ((DataView)source).Table;

                // The fallback takes every grid column, hidden or unticked ones included, and
                // types each column as object.
                DataTable dt = new DataTable("Table");
                foreach (DataGridViewColumn c in grid.Columns)
                {
                    dt.Columns.Add(ColumnName(c), typeof(object));
                }
                foreach (DataGridViewRow r in grid.Rows)
                {
                    // Skips the empty placeholder row that an editable grid shows at the bottom.
                    if (r.IsNewRow) continue;
                    DataRow dr = dt.NewRow();
                    foreach (DataGridViewColumn c in grid.Columns)
                    {
                        // Cells are read by the column's Index, and a null value is stored as
                        // DBNull.Value.
                        dr[ColumnName(c)] = r.Cells[c.Index].Value ?? DBNull.Value;
                    }
                    dt.Rows.Add(dr);
                }
                return dt;
            }
        }

        private static string ColumnName(DataGridViewColumn c)
        {
            // For example, a column bound to "SOLUONG" gives "SOLUONG", while an unbound column
            // whose DataPropertyName is empty falls back to its Name.
            return c.DataPropertyName.Length > 0 ? c.DataPropertyName : c.Name;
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
            lblTitle = new Label();
            txtTitle = new TextBox();
            grpMargin = new GroupBox();
            lblLeft = new Label();
            lblTop = new Label();
            lblRight = new Label();
            lblBottom = new Label();
            nudLeft = new NumericUpDown();
            nudTop = new NumericUpDown();
            nudRight = new NumericUpDown();
            nudBottom = new NumericUpDown();
            grpOrientation = new GroupBox();
            rdoPortrait = new RadioButton();
            rdoLandscape = new RadioButton();
            chkSTT = new CheckBox();
            lblColumns = new Label();
            clbColumns = new CheckedListBox();
            btnOK = new Button();
            btnCancel = new Button();
            grpMargin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)nudLeft).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudTop).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudRight).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudBottom).BeginInit();
            grpOrientation.SuspendLayout();
            SuspendLayout();
            // 
            // lblTitle
            // 
            lblTitle.AutoSize = true;
            lblTitle.Location = new Point(12, 15);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new Size(45, 13);
            lblTitle.TabIndex = 0;
            lblTitle.Text = "Tiêu đề:";
            // 
            // txtTitle
            // 
            txtTitle.Location = new Point(80, 12);
            txtTitle.Name = "txtTitle";
            txtTitle.Size = new Size(352, 20);
            txtTitle.TabIndex = 1;
            // 
            // grpMargin
            // 
            grpMargin.Controls.Add(lblLeft);
            grpMargin.Controls.Add(nudLeft);
            grpMargin.Controls.Add(lblTop);
            grpMargin.Controls.Add(nudTop);
            grpMargin.Controls.Add(lblRight);
            grpMargin.Controls.Add(nudRight);
            grpMargin.Controls.Add(lblBottom);
            grpMargin.Controls.Add(nudBottom);
            grpMargin.Location = new Point(12, 42);
            grpMargin.Name = "grpMargin";
            grpMargin.Size = new Size(200, 128);
            grpMargin.TabIndex = 2;
            grpMargin.TabStop = false;
            grpMargin.Text = "Lề (cm)";
            // 
            // lblLeft
            // 
            lblLeft.AutoSize = true;
            lblLeft.Location = new Point(10, 24);
            lblLeft.Name = "lblLeft";
            lblLeft.Text = "Trái:";
            // 
            // nudLeft
            // 
            nudLeft.DecimalPlaces = 1;
            nudLeft.Increment = 0.5M;
            nudLeft.Location = new Point(80, 21);
            nudLeft.Name = "nudLeft";
            nudLeft.Size = new Size(100, 20);
            nudLeft.Value = 1M;
            // 
            // lblTop
            // 
            lblTop.AutoSize = true;
            lblTop.Location = new Point(10, 50);
            lblTop.Name = "lblTop";
            lblTop.Text = "Trên:";
            // 
            // nudTop
            // 
            nudTop.DecimalPlaces = 1;
            nudTop.Increment = 0.5M;
            nudTop.Location = new Point(80, 47);
            nudTop.Name = "nudTop";
            nudTop.Size = new Size(100, 20);
            nudTop.Value = 1M;
            // 
            // lblRight
            // 
            lblRight.AutoSize = true;
            lblRight.Location = new Point(10, 76);
            lblRight.Name = "lblRight";
            lblRight.Text = "Phải:";
            // 
            // nudRight
            // 
            nudRight.DecimalPlaces = 1;
            nudRight.Increment = 0.5M;
            nudRight.Location = new Point(80, 73);
            nudRight.Name = "nudRight";
            nudRight.Size = new Size(100, 20);
            nudRight.Value = 1M;
            // 
            // lblBottom
            // 
            lblBottom.AutoSize = true;
            lblBottom.Location = new Point(10, 102);
            lblBottom.Name = "lblBottom";
            lblBottom.Text = "Dưới:";
            // 
            // nudBottom
            // 
            nudBottom.DecimalPlaces = 1;
            nudBottom.Increment = 0.5M;
            nudBottom.Location = new Point(80, 99);
            nudBottom.Name = "nudBottom";
            nudBottom.Size = new Size(100, 20);
            nudBottom.Value = 1M;
            // 
            // grpOrientation
            // 
            grpOrientation.Controls.Add(rdoPortrait);
            grpOrientation.Controls.Add(rdoLandscape);
            grpOrientation.Location = new Point(232, 42);
            grpOrientation.Name = "grpOrientation";
            grpOrientation.Size = new Size(200, 72);
            grpOrientation.TabIndex = 3;
            grpOrientation.TabStop = false;
            grpOrientation.Text = "Hướng giấy";
            // 
            // rdoPortrait
            // 
            rdoPortrait.AutoSize = true;
            rdoPortrait.Checked = true;
            rdoPortrait.Location = new Point(10, 20);
            rdoPortrait.Name = "rdoPortrait";
            rdoPortrait.Text = "Giấy dọc";
            // 
            // rdoLandscape
            // 
            rdoLandscape.AutoSize = true;
            rdoLandscape.Location = new Point(10, 44);
            rdoLandscape.Name = "rdoLandscape";
            rdoLandscape.Text = "Giấy ngang";
            // 
            // chkSTT
            // 
            chkSTT.AutoSize = true;
            chkSTT.Location = new Point(242, 124);
            chkSTT.Name = "chkSTT";
            chkSTT.TabIndex = 4;
            chkSTT.Text = "In số thứ tự (STT)";
            // 
            // lblColumns
            // 
            lblColumns.AutoSize = true;
            lblColumns.Location = new Point(12, 180);
            lblColumns.Name = "lblColumns";
            lblColumns.TabIndex = 5;
            lblColumns.Text = "Các cột cần in:";
            // 
            // clbColumns
            // 
            clbColumns.CheckOnClick = true;
            clbColumns.FormattingEnabled = true;
            clbColumns.Location = new Point(12, 198);
            clbColumns.Name = "clbColumns";
            clbColumns.Size = new Size(420, 214);
            clbColumns.TabIndex = 6;
            // 
            // btnOK
            // 
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(276, 422);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 29);
            btnOK.TabIndex = 7;
            btnOK.Text = "Đồng ý";
            btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(357, 422);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 29);
            btnCancel.TabIndex = 8;
            btnCancel.Text = "Hủy";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // No1DataGridPrinter
            // 
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(444, 463);
            Controls.Add(lblTitle);
            Controls.Add(txtTitle);
            Controls.Add(grpMargin);
            Controls.Add(grpOrientation);
            Controls.Add(chkSTT);
            Controls.Add(lblColumns);
            Controls.Add(clbColumns);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "No1DataGridPrinter";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "In danh sách";
            grpMargin.ResumeLayout(false);
            grpMargin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)nudLeft).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudTop).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudRight).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudBottom).EndInit();
            grpOrientation.ResumeLayout(false);
            grpOrientation.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
