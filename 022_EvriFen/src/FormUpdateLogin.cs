#region Using

using System;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

#endregion //Using

namespace EvriFen
{
    /// <summary>
    /// Anmeldung am Update-Server nach einem Verbindungsfehler: Server, Benutzer, Passwort, Proxy.
    /// </summary>
    public class TzFormUpdateLogin : TzForm
    {
        private TextBox tb_Server;
        private TextBox tb_User;
        private TextBox tb_Password;
        private CheckBox cb_UseProxy;
        private TextBox tb_ProxyServer;
        private NumericUpDown nu_Port;
        private TzButton btn_OK;
        private TzButton btn_Cancel;

        public TzFormUpdateLogin()
        {
            InitializeComponent();
        }

        public string Server { get { return tb_Server.Text; } set { tb_Server.Text = value; } }
        public string User { get { return tb_User.Text; } set { tb_User.Text = value; } }
        public string Password { get { return tb_Password.Text; } set { tb_Password.Text = value; } }
        public bool UseProxy { get { return cb_UseProxy.Checked; } set { cb_UseProxy.Checked = value; } }
        public string ProxyServer { get { return tb_ProxyServer.Text; } set { tb_ProxyServer.Text = value; } }
        public int Port { get { return (int)nu_Port.Value; } set { nu_Port.Value = Math.Max(0, Math.Min(65535, value)); } }

        protected override void Localization()
        {
            base.Localization();
            this.Text = TzLocalization.CreateText(275719, "Connection problem");
        }

        private TextBox AddField(string caption, int row)
        {
            Label label = new Label();
            label.Text = caption;
            label.Location = new Point(12, 15 + row * 28);
            label.Size = new Size(110, 20);
            TextBox textBox = new TextBox();
            textBox.Location = new Point(125, 12 + row * 28);
            textBox.Size = new Size(220, 20);
            this.Controls.Add(label);
            this.Controls.Add(textBox);
            return textBox;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.tb_Server = AddField(TzLocalization.CreateText(275706, "Server"), 0);
            this.tb_User = AddField(TzLocalization.CreateText(275707, "User"), 1);
            this.tb_Password = AddField(TzLocalization.CreateText(275708, "Password"), 2);
            this.tb_Password.UseSystemPasswordChar = true;
            this.cb_UseProxy = new CheckBox();
            this.cb_UseProxy.Text = TzLocalization.CreateText(275709, "Use proxy");
            this.cb_UseProxy.Location = new Point(125, 12 + 3 * 28);
            this.cb_UseProxy.Size = new Size(220, 20);
            this.Controls.Add(this.cb_UseProxy);
            this.tb_ProxyServer = AddField(TzLocalization.CreateText(275710, "Proxy server"), 4);
            Label lb_Port = new Label();
            lb_Port.Text = TzLocalization.CreateText(275712, "Port");
            lb_Port.Location = new Point(12, 15 + 5 * 28);
            lb_Port.Size = new Size(110, 20);
            this.Controls.Add(lb_Port);
            this.nu_Port = new NumericUpDown();
            this.nu_Port.Maximum = 65535;
            this.nu_Port.Location = new Point(125, 12 + 5 * 28);
            this.nu_Port.Size = new Size(80, 20);
            this.Controls.Add(this.nu_Port);
            this.btn_OK = new TzButton();
            this.btn_OK.Text = "OK";
            this.btn_OK.DialogResult = DialogResult.OK;
            this.btn_OK.Location = new Point(164, 190);
            this.btn_OK.Size = new Size(85, 26);
            this.btn_Cancel = new TzButton();
            this.btn_Cancel.Text = TzLocalization.CreateText(520001, "Cancel");
            this.btn_Cancel.DialogResult = DialogResult.Cancel;
            this.btn_Cancel.Location = new Point(260, 190);
            this.btn_Cancel.Size = new Size(85, 26);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Cancel);
            this.AcceptButton = this.btn_OK;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new Size(360, 228);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TzFormUpdateLogin";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
