using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlmeDex.Controls
{
    /// <summary>
    /// Einstellungen der Anmeldung mit Clientzertifikat (Agent, Seite "Login Via Certificate"): erlaubt ja/nein, das Feld
    /// des Zertifikatsinhabers, das den Login enthält (leer: CN), und ein regulärer Ausdruck, der ihn daraus wählt
    /// (Server: ObbenixInstance.AllowCertificateLogin, CertificateLoginField, CertificateLoginRegex; X509Certificate2Helper.GetLogin).
    /// </summary>
    public class LoginViaCertSettingsControl : UserControl
    {
        private CheckBox chb_Enable;
        private Label lbl_Field;
        private ComboBox cb_Field;
        private Label lbl_Regex;
        private TextBox tb_Regex;

        public LoginViaCertSettingsControl()
        {
            InitializeComponent();
            UpdateEnabled();
        }

        /// <summary>Anmeldung mit Zertifikat erlaubt</summary>
        public bool EnableLoginCertificate
        {
            get { return chb_Enable.Checked; }
            set { chb_Enable.Checked = value; UpdateEnabled(); }
        }

        /// <summary>Regulärer Ausdruck, der den Login aus dem Feld wählt</summary>
        public string RegexValue
        {
            get { return tb_Regex.Text.Trim(); }
            set { tb_Regex.Text = value ?? string.Empty; }
        }

        /// <summary>Feld des Zertifikatsinhabers mit dem Login (z.B. CN, E)</summary>
        public string FieldValue
        {
            get { return cb_Field.Text.Trim(); }
            set { cb_Field.Text = value ?? string.Empty; }
        }

        private void UpdateEnabled()
        {
            cb_Field.Enabled = tb_Regex.Enabled = lbl_Field.Enabled = lbl_Regex.Enabled = chb_Enable.Checked;
        }

        private void chb_Enable_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEnabled();
        }

        private void InitializeComponent()
        {
            this.chb_Enable = new CheckBox();
            this.lbl_Field = new Label();
            this.cb_Field = new ComboBox();
            this.lbl_Regex = new Label();
            this.tb_Regex = new TextBox();
            this.SuspendLayout();
            // 
            // chb_Enable
            // 
            this.chb_Enable.AutoSize = true;
            this.chb_Enable.Location = new Point(12, 10);
            this.chb_Enable.Name = "chb_Enable";
            this.chb_Enable.Text = "Allow login via client certificate";
            this.chb_Enable.CheckedChanged += new EventHandler(this.chb_Enable_CheckedChanged);
            // 
            // lbl_Field
            // 
            this.lbl_Field.AutoSize = true;
            this.lbl_Field.Location = new Point(12, 44);
            this.lbl_Field.Name = "lbl_Field";
            this.lbl_Field.Text = "Subject field";
            // 
            // cb_Field
            // 
            this.cb_Field.DropDownStyle = ComboBoxStyle.DropDown;
            this.cb_Field.Items.AddRange(new object[] { "CN", "E", "OU", "O", "SERIALNUMBER" });
            this.cb_Field.Location = new Point(150, 40);
            this.cb_Field.Name = "cb_Field";
            this.cb_Field.Size = new Size(200, 21);
            // 
            // lbl_Regex
            // 
            this.lbl_Regex.AutoSize = true;
            this.lbl_Regex.Location = new Point(12, 76);
            this.lbl_Regex.Name = "lbl_Regex";
            this.lbl_Regex.Text = "Regular expression";
            // 
            // tb_Regex
            // 
            this.tb_Regex.Location = new Point(150, 72);
            this.tb_Regex.Name = "tb_Regex";
            this.tb_Regex.Size = new Size(480, 20);
            // 
            // LoginViaCertSettingsControl
            // 
            this.Controls.Add(this.chb_Enable);
            this.Controls.Add(this.lbl_Field);
            this.Controls.Add(this.cb_Field);
            this.Controls.Add(this.lbl_Regex);
            this.Controls.Add(this.tb_Regex);
            this.Name = "LoginViaCertSettingsControl";
            this.Size = new Size(650, 112);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
