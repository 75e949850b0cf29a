/*
 * A WinForms settings panel that mirrors the connection, login and search settings of a
 * TzDWIntegrationManager in its text boxes, radio buttons, check box and combo box. InitControl
 * fills the field combo and the test button's menu, then copies the manager's values into the
 * controls and validates them. After that, every edit handler calls CheckControlData, which writes
 * all control values back into the manager and then refreshes the red label warnings and the test
 * button's enabled state. The three test menu entries each call Run with a different action.
 */
using System;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	public partial class TzDWSettingsControl : UserControl
	{
		private TzDWIntegrationManager docuWareManager;
		/// <summary>
		/// Shared guard for LoadSettings and SaveSettings. While one of them holds it, the other
		/// returns at once. Setting control values in LoadSettings fires change events that reach
		/// SaveSettings, and the guard stops those half-loaded values from being written back into
		/// the manager.
		/// </summary>
		TzEventLocker paramsLocker = new TzEventLocker(true, null);

		public TzDWSettingsControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Must be called before any event handler runs, because every handler reads
		/// docuWareManager. LoadSettings has to run before CheckControlData. CheckControlData saves
		/// the controls into the manager, so running it first would overwrite the manager's values
		/// with the blank designer values.
		/// </summary>
		public void InitControl(TzDWIntegrationManager docuWareManager)
		{
			this.docuWareManager = docuWareManager;

			foreach (TzDWControl control in docuWareManager.Items)
				cb_Controls.Items.Add(new ComboValue(control));

			// Each entry shares the same icon and routes to Run with its own TzDWIntegratorAction.
			btn_Test.Items.Add(TzLocalization.CreateText(299803, "Open"), Properties.Resources.DocuWare.ToBitmap(), btn_Open_Click);
			btn_Test.Items.Add(TzLocalization.CreateText(299804, "Download"), Properties.Resources.DocuWare.ToBitmap(), btn_Download_Click);
			btn_Test.Items.Add(TzLocalization.CreateText(299805, "Download and Open"), Properties.Resources.DocuWare.ToBitmap(), btn_DownloadAndOpen_Click);

			LoadSettings();
			CheckControlData();
			Localization();
		}

		public void SaveSettings()
		{
			if (paramsLocker.Locked)
				return;

			paramsLocker.Lock();
			try
			{
				docuWareManager.IsSchemeHTTPS = rb_schemeHTTPS.Checked;
				docuWareManager.ServerName = tb_ServerName.Text;
				docuWareManager.Organization = tb_organization.Text;
				docuWareManager.FileCabinetID = tb_FileCabinetID.Text;
				docuWareManager.SubDirectory = tb_TargetDirectory.Text;
				docuWareManager.AttemptWindowsLogin = chb_UseWindowsLogin.Checked;
				docuWareManager.UserName = tb_Login.Text;
				docuWareManager.Password = tb_Password.Text;
				docuWareManager.PassPhrase = tb_Passphrase.Text;
				docuWareManager.SearchFieldName = tb_SearchFieldName.Text;
				docuWareManager.SearchFieldValue = tb_SearchValue.Text;
				// If no item is selected, the manager's Field keeps its earlier value instead of
				// being cleared.
				if (cb_Controls.SelectedItem != null)
					docuWareManager.Field = ((ComboValue)cb_Controls.SelectedItem).value;
			}
			finally
			{
				paramsLocker.Unlock();
			}
		}

		public void LoadSettings()
		{
			if (paramsLocker.Locked)
				return;

			paramsLocker.Lock();
			try
			{
				// Selects the first item whose wrapped TzDWControl equals the manager's Field. If
				// none matches, the combo keeps whatever selection it already had.
				foreach (ComboValue item in cb_Controls.Items)
				{
					if (item.value == docuWareManager.Field)
					{
						cb_Controls.SelectedItem = item;
						break;
					}
				}

				tb_TargetDirectory.Text = docuWareManager.SubDirectory;
				tb_SearchFieldName.Text = docuWareManager.SearchFieldName;
				tb_SearchValue.Text = docuWareManager.SearchFieldValue;
				rb_schemeHTTPS.Checked = docuWareManager.IsSchemeHTTPS;
				tb_ServerName.Text = docuWareManager.ServerName;
				tb_organization.Text = docuWareManager.Organization;
				chb_UseWindowsLogin.Checked = docuWareManager.AttemptWindowsLogin;
				tb_Login.Text = docuWareManager.UserName;
				tb_Password.Text = docuWareManager.Password;
				tb_FileCabinetID.Text = docuWareManager.FileCabinetID;
				tb_Passphrase.Text = docuWareManager.PassPhrase;
			}
			finally
			{
				paramsLocker.Unlock();
			}
		}

		/// <summary>
		/// Stores the trimmed search value, unlike SaveSettings, which stores the raw text. An
		/// entry of " 123 " is therefore run as "123". In debug mode the string returned by the
		/// manager is copied to the clipboard.
		/// </summary>
		public void Run(TzDWIntegratorAction action)
		{
			docuWareManager.Action = action;
			docuWareManager.SearchFieldValue = tb_SearchValue.Text.Trim();
			string exchange = docuWareManager.Run();
			if (TzTypesSettings.isDebugMode)
				TzUtils.SetClipboardText(exchange);
		}

		#region Localization

		void Localization()
		{
			gb_ServerSettings.TextID = 299811;
			lbl_Scheme.TextID = 299812;
			rb_schemeHTTPS.TextID = 299813;
			rb_shemeHTTP.TextID = 299814;
			lbl_ServerName.TextID = 299816;
			lbl_TargetDirectory.TextID = 299817;
			lbl_SearchFieldName.TextID = 299819;
			lblb_InvoiceAttribute.TextID = 299820;
			lbl_SearchValue.TextID = 299821;
			btn_Test.TextID = 299822;
			gb_UserAuthentification.TextID = 299823;
			chb_UseWindowsLogin.TextID = 299824;
			lbl_userName.TextID = 299825;
			lbl_Password.TextID = 299826;
			lbl_Passphrase.TextID = 299828;
			lbl_Iorganization.TextID = 299833;
			lbl_FileCabinetID.TextID = 299834;
		}

		#endregion Localization

		#region Control data

		void CheckControlData()
		{
			// Saving first makes IsValid below reflect what is currently typed, not stale manager
			// values.
			SaveSettings();

			// Blank or whitespace-only required fields turn their label red. Filling them in
			// restores the system text color.
			if (tb_ServerName.Text.Trim() == String.Empty)
				lbl_ServerName.ForeColor = System.Drawing.Color.Red;
			else
				lbl_ServerName.ForeColor = System.Drawing.SystemColors.ControlText;

			if (tb_TargetDirectory.Text.Trim() == String.Empty)
				lbl_TargetDirectory.ForeColor = System.Drawing.Color.Red;
			else
				lbl_TargetDirectory.ForeColor = System.Drawing.SystemColors.ControlText;

			if (tb_organization.Text.Trim() == String.Empty)
				lbl_Iorganization.ForeColor = System.Drawing.Color.Red;
			else
				lbl_Iorganization.ForeColor = System.Drawing.SystemColors.ControlText;

			if (tb_FileCabinetID.Text.Trim() == String.Empty)
				lbl_FileCabinetID.ForeColor = System.Drawing.Color.Red;
			else
				lbl_FileCabinetID.ForeColor = System.Drawing.SystemColors.ControlText;

			if (tb_SearchFieldName.Text.Trim() == String.Empty)
				lbl_SearchFieldName.ForeColor = System.Drawing.Color.Red;
			else
				lbl_SearchFieldName.ForeColor = System.Drawing.SystemColors.ControlText;

			// For example, a search value of "   " trims to empty and disables the button even
			// when the manager is valid.
			btn_Test.Enabled =
				!String.IsNullOrEmpty(tb_SearchValue.Text.Trim()) &&
				docuWareManager.IsValid;
		}

		private void textBox1_TextChanged(object sender, EventArgs e)
		{
			CheckControlData();
		}

		private void rb_UserName_CheckedChanged(object sender, EventArgs e)
		{
			CheckControlData();
		}

		private void btn_Open_Click(object sender, EventArgs e)
		{
			Run(TzDWIntegratorAction.CustomResult);
		}

		private void btn_Download_Click(object sender, EventArgs e)
		{
			Run(TzDWIntegratorAction.CustomResultButDownload);
		}

		private void btn_DownloadAndOpen_Click(object sender, EventArgs e)
		{
			Run(TzDWIntegratorAction.DefaultResult);
		}

		private void rb_shemeHTTP_CheckedChanged(object sender, EventArgs e)
		{
			CheckControlData();
		}

		private void chb_UseWindowsLogin_CheckedChanged(object sender, EventArgs e)
		{
			CheckControlData();
		}

		#endregion Control data

		/// <summary>
		/// Wraps a TzDWControl so the combo box shows its localized enum text. ToString strips
		/// '&amp;' so that mnemonic markers in that text do not appear in the list.
		/// </summary>
		public class ComboValue
		{
			public readonly TzDWControl value;

			public ComboValue(TzDWControl value)
			{
				this.value = value;
			}

			public override string ToString()
			{
				return TzLocalization.GetEnumText(value, false).Replace("&", "");
			}
		}

		/// <summary>
		/// Changing the selected field saves it into the manager through CheckControlData.
		/// </summary>
		private void cmb_InvoiceField_SelectedIndexChanged(object sender, EventArgs e)
		{
			CheckControlData();
		}
	}
}
