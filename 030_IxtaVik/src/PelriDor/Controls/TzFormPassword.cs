using System.Windows.Forms;

namespace PelriDor
{
	/// <summary>
	/// Passwortabfrage (z.B. Zertifikat- oder Einstellungs-Passwort); der Aufrufer setzt Text und liest Password.
	/// </summary>
	public class TzFormPassword : TzForm
	{
		#region Fields

		private TzTextBox tb_Password;
		private TzButton btn_OK;
		private TzButton btn_Cancel;

		#endregion
		#region Properties

		/// <summary>
		/// Eingegebenes Passwort.
		/// </summary>
		public string Password
		{
			get { return tb_Password.Text; }
		}

		#endregion
		#region Methods

		protected override void InitForm()
		{
			base.InitForm();

			tb_Password = new TzTextBox();
			tb_Password.UseSystemPasswordChar = true;
			tb_Password.SetBounds(12, 12, 260, 20);
			btn_OK = new TzButton();
			btn_OK.Text = "OK";
			btn_OK.DialogResult = DialogResult.OK;
			btn_OK.SetBounds(116, 44, 75, 23);
			btn_Cancel = new TzButton();
			btn_Cancel.Text = "Cancel";
			btn_Cancel.DialogResult = DialogResult.Cancel;
			btn_Cancel.SetBounds(197, 44, 75, 23);

			this.Controls.AddRange(new Control[] { tb_Password, btn_OK, btn_Cancel });
			this.AcceptButton = btn_OK;
			this.CancelButton = btn_Cancel;
			this.ClientSize = new System.Drawing.Size(284, 79);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Password";
		}

		protected override void Localization()
		{
			base.Localization();
			btn_OK.TextID = 520000;
			btn_Cancel.TextID = 520001;
		}

		#endregion
	}
}
