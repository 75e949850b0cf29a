using System;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;

namespace ATM
{
    /// <summary>
    /// Fragt das Passwort eines geschützten Mandanten ab (verschlüsselte XML-Sicherung beim Import).
    /// </summary>
    public class TzFormClientPassVerify : Form
    {
        #region Felder
        public string clientName;
        public bool lastError;

        private Label lbl_Client;
        private Label lbl_Error;
        private TextBox tb_Password;
        private Button btn_OK;
        private Button btn_Cancel;
        #endregion

        public TzFormClientPassVerify()
        {
            InitializeComponent();
        }

        /// <summary>Das eingegebene Passwort.</summary>
        public string PassKey
        {
            get { return tb_Password.Text; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            lbl_Client.Text = TzLocalization.CreateText(150420, "Password of client '{0}':", clientName);
            lbl_Error.Visible = lastError;
        }

        private void InitializeComponent()
        {
            lbl_Client = new Label { Location = new Point(12, 12), AutoSize = true };
            lbl_Error = new Label { Location = new Point(12, 62), AutoSize = true, ForeColor = Color.Red, Text = TzLocalization.CreateText(150421, "Wrong password") };
            tb_Password = new TextBox { Location = new Point(12, 34), Width = 300, UseSystemPasswordChar = true };
            btn_OK = new Button { Location = new Point(156, 86), Text = "OK", DialogResult = DialogResult.OK };
            btn_Cancel = new Button { Location = new Point(237, 86), Text = TzLocalization.CreateText(150422, "Cancel"), DialogResult = DialogResult.Cancel };

            SuspendLayout();
            Text = TzLocalization.CreateText(150423, "Client password");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(324, 121);
            AcceptButton = btn_OK;
            CancelButton = btn_Cancel;
            Controls.AddRange(new Control[] { lbl_Client, tb_Password, lbl_Error, btn_OK, btn_Cancel });
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
