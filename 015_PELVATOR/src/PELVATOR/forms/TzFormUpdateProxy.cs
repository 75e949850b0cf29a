#region Using directives

using System;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Menü "Proxy-Einstellungen der Aktualisierung" (Hilfe): Proxy ja/nein, Adresse und Port, mit denen die
	/// Aktualisierung (Update-Manager, FTP-Quelle) den Server erreicht. Die Werte stehen in der Registry des Benutzers
	/// (TzUpdateFtpProxySettings: Software\Obbenix Software\Obbenix\Obbenix Update Manager).
	/// </summary>
	public class TzFormUpdateProxy : TzForm
	{
		private TzCheckBox chb_UseProxy;
		private TzTextBox tb_Address;
		private NumericUpDown nud_Port;
		private TzButton btn_OK, btn_Cancel;

		/// <summary>Zeigt die gespeicherten Einstellungen und speichert sie nach OK.</summary>
		public static void ShowWindow()
		{
			using (TzFormUpdateProxy frm = new TzFormUpdateProxy())
				frm.ShowDialog(Form.ActiveForm);
		}

		public TzFormUpdateProxy()
		{
			TzUpdateFtpProxySettings.LoadProxyPoperties();
			chb_UseProxy.Checked = TzUpdateFtpProxySettings.UseProxy;
			tb_Address.Text = TzUpdateFtpProxySettings.ProxyAddress;
			nud_Port.Value = Math.Max(nud_Port.Minimum, Math.Min(nud_Port.Maximum, TzUpdateFtpProxySettings.Port));
			EnableControls();
		}

		protected override void InitForm()
		{
			base.InitForm();
			InitializeComponent();
		}

		private void EnableControls()
		{
			tb_Address.Enabled = nud_Port.Enabled = chb_UseProxy.Checked;
		}

		// mit Proxy braucht es eine Adresse
		private void btn_OK_Click(object sender, EventArgs e)
		{
			if (chb_UseProxy.Checked && tb_Address.Text.Trim().Length == 0)
			{
				tb_Address.Focus();
				return;
			}
			TzUpdateFtpProxySettings.UseProxy = chb_UseProxy.Checked;
			TzUpdateFtpProxySettings.ProxyAddress = tb_Address.Text.Trim();
			TzUpdateFtpProxySettings.Port = (int)nud_Port.Value;
			if (!TzUpdateFtpProxySettings.SaveProxyPoperties())
			{
				MessageBox.Show(this, TzLocalization.CreateText(0, "The proxy settings could not be saved."),
					Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			chb_UseProxy = new TzCheckBox { Text = "Use Proxy", Dock = DockStyle.Fill };
			chb_UseProxy.CheckedChanged += delegate { EnableControls(); };
			tb_Address = new TzTextBox { Dock = DockStyle.Fill };
			nud_Port = new NumericUpDown { Minimum = 0, Maximum = 65535, Width = 80 };
			layout.Controls.Add(chb_UseProxy, 1, 0);
			layout.Controls.Add(new TzLabel { Text = "Proxy Address", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft }, 0, 1);
			layout.Controls.Add(tb_Address, 1, 1);
			layout.Controls.Add(new TzLabel { Text = "Port", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft }, 0, 2);
			layout.Controls.Add(nud_Port, 1, 2);

			btn_OK = new TzButton { Text = "OK", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Size = new System.Drawing.Size(95, 23) };
			btn_OK.Click += btn_OK_Click;
			btn_Cancel = new TzButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Size = new System.Drawing.Size(95, 23) };
			ClientSize = new System.Drawing.Size(380, 150);
			btn_Cancel.Location = new System.Drawing.Point(ClientSize.Width - 103, ClientSize.Height - 31);
			btn_OK.Location = new System.Drawing.Point(ClientSize.Width - 204, ClientSize.Height - 31);
			Controls.Add(layout);
			Controls.Add(btn_OK);
			Controls.Add(btn_Cancel);
			AcceptButton = btn_OK;
			CancelButton = btn_Cancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "TzFormUpdateProxy";
			Text = "Update Proxy Settings";
			ResumeLayout(false);
		}
	}
}
