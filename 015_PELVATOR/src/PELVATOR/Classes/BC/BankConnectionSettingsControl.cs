using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;
using SelviRel;

namespace PelvaTor.Classes.BC
{
	/// <summary>
	/// Die Bankverbindungen des Mandanten (Seite "Banken" der Mandanteneigenschaften, 015 TzFormClientDetail): Liste der
	/// gespeicherten Verbindungseinstellungen (SFTP, EBICS); neu und bearbeiten im Formular FormBCManagerSettings, das sie
	/// mit dem Masterpasswort verschlüsselt speichert (BankCommunicator.SaveBankConnectionSettingsAsync), und löschen.
	/// Gelesen wird beim ersten Zeigen der Seite (das Entschlüsseln fragt nach dem Masterpasswort).
	/// </summary>
	public class BankConnectionSettingsControl : UserControl
	{
		#region Fields

		private readonly ListView lv_Settings;
		private readonly TzButton btn_New, btn_Edit, btn_Delete;
		private readonly List<BankConnectionSettings> settings = new List<BankConnectionSettings>();
		private bool isLoaded;

		#endregion
		#region Constructor

		public BankConnectionSettingsControl()
		{
			lv_Settings = new ListView();
			lv_Settings.View = View.Details;
			lv_Settings.FullRowSelect = true;
			lv_Settings.HideSelection = false;
			lv_Settings.MultiSelect = false;
			lv_Settings.Dock = DockStyle.Fill;
			lv_Settings.Columns.Add(TzLocalization.CreateText(316324, "Name"), 160);
			lv_Settings.Columns.Add(TzLocalization.CreateText(316325, "Description"), 220);
			lv_Settings.SelectedIndexChanged += delegate { CheckButtons(); };
			lv_Settings.DoubleClick += btn_Edit_Click;

			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.AutoSize = true;
			btn_New = new TzButton { Text = TzLocalization.CreateText(0, "New...") };
			btn_Edit = new TzButton { Text = TzLocalization.CreateText(0, "Edit...") };
			btn_Delete = new TzButton { Text = TzLocalization.CreateText(0, "Delete") };
			btn_New.Click += btn_New_Click;
			btn_Edit.Click += btn_Edit_Click;
			btn_Delete.Click += btn_Delete_Click;
			buttons.Controls.AddRange(new Control[] { btn_New, btn_Edit, btn_Delete });

			Controls.Add(lv_Settings);
			Controls.Add(buttons);
			CheckButtons();
		}

		#endregion
		#region Properties

		/// <summary>Kennung der gezeigten Verbindung; -1: alle Verbindungen des Mandanten.</summary>
		public int SettingsID { get; set; } = -1;

		/// <summary>Ein falsches Masterpasswort beim Lesen melden (sonst bleibt die Liste still leer).</summary>
		public bool ShowWarningMessage { get; set; } = true;

		#endregion
		#region Loading

		// Die Seite wird beim Wählen in den Baum der Eigenschaften gehängt (TreeViewPanel), nicht sichtbar geschaltet:
		// gelesen wird beim ersten Zeichnen, nach dem Zeichnen (die Passwortabfrage ist ein eigenes Fenster)
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!isLoaded && !DesignMode && TzClient.Manager != null && TzClient.Manager.IsLogined)
			{
				isLoaded = true;
				BeginInvoke(new MethodInvoker(LoadSettings));
			}
		}

		/// <summary>Liest die Verbindungen des Mandanten (oder die mit SettingsID) vom Server und zeigt sie.</summary>
		private async void LoadSettings()
		{
			List<BankConnectionSettings> list;
			if (SettingsID == -1)
				list = await BankCommunicator.GetAllBankConnectionSettingsAsync(this, TzClient.Manager, ShowWarningMessage);
			else
			{
				list = new List<BankConnectionSettings>();
				BankConnectionSettings one = await BankCommunicator.GetBankConnectionSettingsAsync(SettingsID, this, TzClient.Manager, ShowWarningMessage);
				if (one != null)
					list.Add(one);
			}
			if (IsDisposed)
				return;

			settings.Clear();
			lv_Settings.Items.Clear();
			if (list != null)
			{
				foreach (BankConnectionSettings item in list)
				{
					settings.Add(item);
					lv_Settings.Items.Add(new ListViewItem(new[] { item.Name ?? string.Empty, item.Description ?? string.Empty }) { Tag = item });
				}
			}
			CheckButtons();
		}

		private void CheckButtons()
		{
			bool selected = lv_Settings.SelectedItems.Count > 0;
			btn_Edit.Enabled = selected;
			btn_Delete.Enabled = selected;
		}

		#endregion
		#region Events

		// Neue Verbindung: Vorgabe ist die SFTP-Verbindung, das Formular wechselt die Art
		private void btn_New_Click(object sender, EventArgs e)
		{
			BankConnectionSettings item = new SFTPManagerSettingsControl().CreateSettings();
			using (FormBCManagerSettings form = new FormBCManagerSettings(item, TzClient.Manager))
			{
				if (form.ShowDialog(this) == DialogResult.OK)
					LoadSettings();
			}
		}

		private void btn_Edit_Click(object sender, EventArgs e)
		{
			if (lv_Settings.SelectedItems.Count == 0)
				return;
			BankConnectionSettings item = (BankConnectionSettings)lv_Settings.SelectedItems[0].Tag;
			using (FormBCManagerSettings form = new FormBCManagerSettings(item, TzClient.Manager))
			{
				if (form.ShowDialog(this) == DialogResult.OK)
					LoadSettings();
			}
		}

		private async void btn_Delete_Click(object sender, EventArgs e)
		{
			if (lv_Settings.SelectedItems.Count == 0)
				return;
			BankConnectionSettings item = (BankConnectionSettings)lv_Settings.SelectedItems[0].Tag;
			if (MessageBox.Show(this, TzLocalization.CreateText(0, "Delete the bank connection \"{0}\"?", item.Name),
				TzLocalization.CreateText(0, "Bank connections"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			if (await BankCommunicator.DeleteBankConnectionSettingsAsync(item, this, TzClient.Manager))
				LoadSettings();
		}

		#endregion
	}
}
