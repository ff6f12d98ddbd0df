/*
 * Displays a FastReport report in a maximised window. When the form is first shown, the report is
 * prepared into the embedded preview control, and any failure appears in a message box rather than
 * being thrown. Key messages are previewed so that Escape closes the window.
 */
using System;
using System.Windows.Forms;
using No1Lib.Sys;

namespace Reporting
{
    public partial class ReportViewer : Form
    {
        private FastReport.Report rpt;

        public ReportViewer(FastReport.Report rpt)
        {
            InitializeComponent();

            this.rpt = rpt;
            preview.UIStyle = FastReport.Utils.UIStyle.Office2007Blue;
        }

        private void ReportViewer_Shown(object sender, EventArgs e)
        {
            try
            {
                // The preview must be attached before Prepare and ShowPrepared so the pages appear
                // in this form.
                rpt.Preview = preview;
                rpt.Prepare();
                rpt.ShowPrepared();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Lỗi hiển thị báo cáo!" + Environment.NewLine + ex.Message, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }


        #region Check for Esc
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "PeekMessage", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool PeekMessage([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref MSG msg, System.Runtime.InteropServices.HandleRef hwnd, int msgMin, int msgMax, int remove);

        protected override bool ProcessKeyPreview(ref Message m)
        {
            KeyEventArgs e = null;
            // Messages 0x102, 0x106 and 0x286 pass straight to the base class. Others become
            // KeyEventArgs from WParam plus the current modifiers, and only 0x100 and 0x104 reach
            // TrappedKeyDown.
            if ((m.Msg != 0x102) && (m.Msg != 0x106) && (m.Msg != 0x286))
            {
                Keys keyData = ((Keys)((int)((long)m.WParam))) | ModifierKeys;
                e = new KeyEventArgs(keyData);

                if ((m.Msg == 0x100) || (m.Msg == 0x104))
                {
                    this.TrappedKeyDown(e);
                }

                if (e.SuppressKeyPress)
                {
                    this.RemovePendingMessages(0x102, 0x102);
                    this.RemovePendingMessages(0x106, 0x106);
                    this.RemovePendingMessages(0x286, 0x286);
                }
                if (e.Handled)
                {
                    return e.Handled;
                }
            }
            return base.ProcessKeyPreview(ref m);
        }

        private void RemovePendingMessages(int msgMin, int msgMax)
        {
            if (!base.IsDisposed)
            {
                MSG msg = new MSG();
                IntPtr handle = base.Handle;
                // Passing 1 as the last argument removes each message PeekMessage finds, so the
                // empty loop discards every pending message in the range.
                while (PeekMessage(ref msg, new System.Runtime.InteropServices.HandleRef(this, handle), msgMin, msgMax, 1))
                {
                }
            }
        }

        private void TrappedKeyDown(KeyEventArgs e)
        {
            // KeyCode ignores modifiers, so Shift+Escape also closes the window.
            if (e.KeyCode == Keys.Escape) this.Close();
        }
        #endregion
    }
}
