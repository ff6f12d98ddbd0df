/*
 * Dialog that asks for the password. A click on OK, or the Enter key through AcceptButton, runs
 * CheckPassword, which reads the stored password through Config.Db. The dialog closes with OK only
 * on a match. Otherwise it shows a warning and stays open. Hủy closes the dialog through its
 * DialogResult of Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using No1Lib.Db;
using No1Lib.Sys;

namespace Reporting.GUI
{
    /// <summary>
    /// Asks the signed-in user's password before the developer tools open. The dialog closes
    /// with OK only when the typed text equals SUSER.PASSWORD of DbConfig.UserID.
    /// </summary>
    public class PasswordConfirm : Form
    {
        private Label lblPassword;
        internal TextBox txtPassword;
        internal Button btnOK;
        private Button btnCancel;
        private System.ComponentModel.IContainer components = null;

        public PasswordConfirm()
        {
            InitializeComponent();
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
            lblPassword = new Label();
            txtPassword = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // 
            // lblPassword
            // 
            lblPassword.AutoSize = true;
            lblPassword.Location = new Point(12, 15);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new Size(55, 13);
            lblPassword.TabIndex = 0;
            lblPassword.Text = "Mật khẩu:";
            // 
            // txtPassword
            // 
            txtPassword.Location = new Point(80, 12);
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '*';
            txtPassword.Size = new Size(192, 20);
            txtPassword.TabIndex = 1;
            // 
            // btnOK
            // 
            btnOK.Location = new Point(116, 44);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 27);
            btnOK.TabIndex = 2;
            btnOK.Text = "Đồng ý";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(197, 44);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 27);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Hủy";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // PasswordConfirm
            // 
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(284, 83);
            Controls.Add(lblPassword);
            Controls.Add(txtPassword);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PasswordConfirm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Nhập mật khẩu";
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// True when the typed password is the signed-in user's. No row for the user never
        /// matches.
        /// </summary>
        internal bool CheckPassword()
        {
            FbCommand cmd = Config.Db.GetCommand("SELECT PASSWORD FROM SUSER WHERE ID = @ID");
            // The user ID is passed as a VarChar parameter rather than placed in the SQL text.
            cmd.Parameters.Add("@ID", FbDbType.VarChar).Value = DbConfig.UserID;
            object password = Config.Db.GetFirstField(cmd);
            if (password == null) return false;
            // An exact, case-sensitive string comparison, so a typed text that differs only in
            // case or in spaces fails.
            return txtPassword.Text == password.ToString();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A wrong password leaves the dialog open for another try or Hủy.
            if (CheckPassword())
            {
                // Setting DialogResult on the modally shown form closes it. btnOK sets no
                // DialogResult of its own, so the dialog cannot close with OK without passing the
                // check.
                DialogResult = DialogResult.OK;
            }
            else
            {
                Msg.ShowWarning("Mật khẩu không đúng");
                // The wrong text is selected so that the next typing replaces it.
                txtPassword.SelectAll();
                txtPassword.Focus();
            }
        }
    }
}
