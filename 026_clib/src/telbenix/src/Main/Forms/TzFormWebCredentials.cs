using System;
using System.Net;
using System.Windows.Forms;
using PelriDor;

namespace IxtaVik
{
    /// <summary>
    /// Fragt Benutzer, Passwort und (optional) Domäne für einen Webserver ab, der die Anmeldung verlangt
    /// (DocuWare-Abruf TzDWGrabber nach der Antwort 401).
    /// </summary>
    public class TzFormWebCredentials : TzForm
    {
        private TzLabel lbl_UserName;
        private TzTextBox tb_UserName;
        private TzLabel lbl_Password;
        private TzTextBox tb_Password;
        private TzLabel lbl_Domain;
        private TzTextBox tb_Domain;
        private TzButton btn_OK;
        private TzButton btn_Cancel;

        /// <summary>Die eingegebene Anmeldung (nach OK).</summary>
        public ICredentials Credentials
        {
            get
            {
                string domain = tb_Domain.Text.Trim();
                return String.IsNullOrEmpty(domain)
                    ? new NetworkCredential(tb_UserName.Text.Trim(), tb_Password.Text)
                    : new NetworkCredential(tb_UserName.Text.Trim(), tb_Password.Text, domain);
            }
        }

        protected override void InitForm()
        {
            base.InitForm();
            IsConfigActive = false;
            InitializeComponent();
        }

        protected override void Localization()
        {
            base.Localization();
            Text = TzLocalization.CreateText(0, "Web server login");
            lbl_UserName.Text = TzLocalization.CreateText(0, "User name");
            lbl_Password.Text = TzLocalization.CreateText(0, "Password");
            lbl_Domain.Text = TzLocalization.CreateText(0, "Domain");
            btn_OK.TextID = 0x7EF40;
            btn_Cancel.TextID = 0x7EF41;
        }

        private void tb_UserName_TextChanged(object sender, EventArgs e)
        {
            btn_OK.Enabled = tb_UserName.Text.Trim().Length > 0;
        }

        private void InitializeComponent()
        {
            lbl_UserName = new TzLabel();
            tb_UserName = new TzTextBox();
            lbl_Password = new TzLabel();
            tb_Password = new TzTextBox();
            lbl_Domain = new TzLabel();
            tb_Domain = new TzTextBox();
            btn_OK = new TzButton();
            btn_Cancel = new TzButton();
            SuspendLayout();

            lbl_UserName.Location = new System.Drawing.Point(12, 15);
            lbl_UserName.Size = new System.Drawing.Size(100, 20);
            tb_UserName.Location = new System.Drawing.Point(118, 12);
            tb_UserName.Size = new System.Drawing.Size(200, 20);
            tb_UserName.TabIndex = 0;
            tb_UserName.TextChanged += tb_UserName_TextChanged;

            lbl_Password.Location = new System.Drawing.Point(12, 41);
            lbl_Password.Size = new System.Drawing.Size(100, 20);
            tb_Password.Location = new System.Drawing.Point(118, 38);
            tb_Password.Size = new System.Drawing.Size(200, 20);
            tb_Password.UseSystemPasswordChar = true;
            tb_Password.TabIndex = 1;

            lbl_Domain.Location = new System.Drawing.Point(12, 67);
            lbl_Domain.Size = new System.Drawing.Size(100, 20);
            tb_Domain.Location = new System.Drawing.Point(118, 64);
            tb_Domain.Size = new System.Drawing.Size(200, 20);
            tb_Domain.TabIndex = 2;

            btn_OK.DialogResult = DialogResult.OK;
            btn_OK.Enabled = false;
            btn_OK.Location = new System.Drawing.Point(162, 98);
            btn_OK.Size = new System.Drawing.Size(75, 23);
            btn_OK.TabIndex = 3;
            btn_OK.Text = "OK";

            btn_Cancel.DialogResult = DialogResult.Cancel;
            btn_Cancel.Location = new System.Drawing.Point(243, 98);
            btn_Cancel.Size = new System.Drawing.Size(75, 23);
            btn_Cancel.TabIndex = 4;
            btn_Cancel.Text = "Cancel";

            AcceptButton = btn_OK;
            CancelButton = btn_Cancel;
            ClientSize = new System.Drawing.Size(330, 133);
            Controls.Add(lbl_UserName);
            Controls.Add(tb_UserName);
            Controls.Add(lbl_Password);
            Controls.Add(tb_Password);
            Controls.Add(lbl_Domain);
            Controls.Add(tb_Domain);
            Controls.Add(btn_OK);
            Controls.Add(btn_Cancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TzFormWebCredentials";
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
