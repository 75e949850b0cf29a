using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Profil des angemeldeten Benutzers (Menü Benutzer, Profil): Adresse, E-Mail, Telefon und Passwort. Liest das
	/// Profil mit CMD_USER_GET_PROFILE (Tabelle UserAccount mit login) und speichert es mit CMD_USER_CHANGE_PROFILE
	/// (die Spalten, die der Server prüft: name ... mobilePhone, changePassword, passwordUser/New/Confirm).
	/// </summary>
	public class TzFormUserProfile : TzForm
	{
		#region Fields

		private static readonly string[] profileFields =
		{
			"name", "street", "zipCode", "city", "country", "businessEMail", "businessEMail2", "privateEMail", "businessPhone", "mobilePhone"
		};

		private readonly Dictionary<string, TzTextBox> fields = new Dictionary<string, TzTextBox>();
		private TableLayoutPanel tlp_Fields;
		private TzCheckBox chb_ChangePassword;
		private TzTextBox tb_PasswordUser;
		private TzTextBox tb_PasswordNew;
		private TzTextBox tb_PasswordConfirm;
		private Panel pnl_Bottom;
		private TzButton btn_Save;
		private TzButton btn_Cancel;
		private string login;

		#endregion

		#region Overridables

		protected override void InitForm()
		{
			base.InitForm();

			tlp_Fields = new TableLayoutPanel();
			tlp_Fields.Name = "tlp_Fields";
			tlp_Fields.Dock = DockStyle.Fill;
			tlp_Fields.ColumnCount = 2;
			tlp_Fields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140F));
			tlp_Fields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));

			foreach (string field in profileFields)
				fields[field] = AddTextRow(field, false);

			chb_ChangePassword = new TzCheckBox();
			chb_ChangePassword.Name = "chb_ChangePassword";
			chb_ChangePassword.Text = "Change password";
			chb_ChangePassword.CheckedChanged += (sender, e) => EnablePassword();
			tlp_Fields.Controls.Add(chb_ChangePassword, 1, tlp_Fields.RowCount++);
			tb_PasswordUser = AddTextRow("passwordUser", true);
			tb_PasswordNew = AddTextRow("passwordNew", true);
			tb_PasswordConfirm = AddTextRow("passwordConfirm", true);

			btn_Save = new TzButton();
			btn_Save.Name = "btn_Save";
			btn_Save.Text = "Save";
			btn_Save.Dock = DockStyle.Right;
			btn_Save.Click += (sender, e) => SaveProfile();
			btn_Cancel = new TzButton();
			btn_Cancel.Name = "btn_Cancel";
			btn_Cancel.Text = "Cancel";
			btn_Cancel.Dock = DockStyle.Right;
			btn_Cancel.Click += (sender, e) => Close();
			pnl_Bottom = new Panel();
			pnl_Bottom.Height = 30;
			pnl_Bottom.Dock = DockStyle.Bottom;
			pnl_Bottom.Controls.Add(btn_Save);
			pnl_Bottom.Controls.Add(btn_Cancel);

			this.Controls.Add(tlp_Fields);
			this.Controls.Add(pnl_Bottom);
			this.AcceptButton = btn_Save;
			this.CancelButton = btn_Cancel;
			this.ClientSize = new System.Drawing.Size(420, 460);
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "User profile";
			EnablePassword();
		}

		protected override void Localization()
		{
			base.Localization();
			btn_Save.TextID = 520005;
			btn_Cancel.TextID = 520001;
		}

		protected override void OnShowed(EventArgs e)
		{
			base.OnShowed(e);
			LoadProfile();
		}

		#endregion

		#region Private

		private TzTextBox AddTextRow(string field, bool password)
		{
			int rowIndex = tlp_Fields.RowCount++;
			TzLabel label = new TzLabel();
			label.Text = field;
			label.Dock = DockStyle.Fill;
			TzTextBox textBox = new TzTextBox();
			textBox.Name = "tb_" + field;
			textBox.Dock = DockStyle.Fill;
			if (password)
				textBox.UseSystemPasswordChar = true;
			tlp_Fields.Controls.Add(label, 0, rowIndex);
			tlp_Fields.Controls.Add(textBox, 1, rowIndex);
			return textBox;
		}

		private void EnablePassword()
		{
			tb_PasswordUser.Enabled = tb_PasswordNew.Enabled = tb_PasswordConfirm.Enabled = chb_ChangePassword.Checked;
		}

		/// <summary>Liest das Profil des angemeldeten Benutzers.</summary>
		private void LoadProfile()
		{
			login = TzClient.Manager.LoginName;
			using (TzQuery query = new TzQuery(this, TzCommand.CMD_USER_GET_PROFILE))
			{
				DataTable dt = query.DS.Tables.Add("UserAccount");
				dt.Columns.Add("login", typeof(string));
				dt.Rows.Add(login);
				using (TzQuery result = TzClient.Manager.ProcessQuery(query))
				{
					if (result.Result != TzCommandError.NONE)
					{
						TzClient.ShowQueryMessage(result);
						return;
					}
					DataTable profile = result.DS.Tables.Count > 0 ? result.DS.Tables[0] : null;
					if (profile == null || profile.Rows.Count == 0)
						return;
					foreach (KeyValuePair<string, TzTextBox> field in fields)
					{
						if (profile.Columns.Contains(field.Key))
							field.Value.Text = Convert.ToString(profile.Rows[0][field.Key]).Trim();
					}
				}
			}
		}

		/// <summary>Speichert das Profil (und das neue Passwort, wenn gewählt).</summary>
		private void SaveProfile()
		{
			using (TzQuery query = new TzQuery(this, TzCommand.CMD_USER_CHANGE_PROFILE))
			{
				DataTable dt = query.DS.Tables.Add("UserAccount");
				dt.Columns.Add("login", typeof(string));
				foreach (string field in profileFields)
					dt.Columns.Add(field, typeof(string));
				dt.Columns.Add("changePassword", typeof(bool));
				dt.Columns.Add("passwordUser", typeof(string));
				dt.Columns.Add("passwordNew", typeof(string));
				dt.Columns.Add("passwordConfirm", typeof(string));

				DataRow row = dt.NewRow();
				row["login"] = login ?? TzClient.Manager.LoginName;
				foreach (string field in profileFields)
					row[field] = fields[field].Text.Trim();
				row["changePassword"] = chb_ChangePassword.Checked;
				row["passwordUser"] = tb_PasswordUser.Text;
				row["passwordNew"] = tb_PasswordNew.Text;
				row["passwordConfirm"] = tb_PasswordConfirm.Text;
				dt.Rows.Add(row);

				using (TzQuery result = TzClient.Manager.ProcessQuery(query))
				{
					if (result.Result != TzCommandError.NONE)
					{
						TzClient.ShowQueryMessage(result);
						return;
					}
				}
			}
			Close();
		}

		#endregion
	}
}
