using System;
using System.Linq;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;
using PelvaTor;

namespace TelbeNix.DMS
{
	/// <summary>
	/// Die Dokumentablagen (DMS) eines Mandanten (Seite "Dokumentverwaltung" der Mandanteneigenschaften, 015
	/// TzFormClientDetail): je Anbieter, wofür er ablegt (Buchungen, Debitoren, Kreditoren, Mandant, Auswertungen).
	/// Fehlt die Ablage der Kreditoren, obwohl Scan oder E-Rechnungen eingeschaltet sind, steht ein Hinweis darunter.
	/// </summary>
	public class DMSStoragesControl : UserControl
	{
		#region Fields

		private readonly TzLabel lbl_Client;
		private readonly ListView lv_Storages;
		private readonly TzLabel lbl_Hint;

		#endregion
		#region Constructor

		public DMSStoragesControl()
		{
			lbl_Client = new TzLabel { Dock = DockStyle.Top, AutoSize = false, Height = 22 };
			lbl_Hint = new TzLabel { Dock = DockStyle.Bottom, AutoSize = false, Height = 36, ForeColor = System.Drawing.Color.Red };
			lv_Storages = new ListView { View = View.Details, FullRowSelect = true, Dock = DockStyle.Fill };
			lv_Storages.Columns.Add(TzLocalization.CreateText(0, "Storage"), 140);
			lv_Storages.Columns.Add(TzLocalization.CreateText(0, "Documents"), 240);
			Controls.Add(lv_Storages);
			Controls.Add(lbl_Client);
			Controls.Add(lbl_Hint);
		}

		#endregion
		#region Init

		/// <summary>
		/// Zeigt die Ablagen des DMS-Managers dmsManager für den Mandanten clientName; isInboxUsed: Scan oder
		/// E-Rechnungen des Mandanten sind eingeschaltet (ihre Belege gehen in die Ablage der Kreditoren).
		/// </summary>
		public void Init(DMSManager dmsManager, TzClientManager client, string clientName, bool isInboxUsed)
		{
			lbl_Client.Text = clientName;
			lv_Storages.Items.Clear();
			foreach (DMSProviderItem provider in dmsManager.Providers)
			{
				foreach (DMSProfileSettings profile in provider.Settings.DMSProfilesSettings)
				{
					var kinds = new System.Collections.Generic.List<string>();
					if (profile.TransactionSettings != null)
						kinds.Add(TzLocalization.CreateText(0, "Transactions"));
					if (profile.ReceivablesSettings != null)
						kinds.Add(TzLocalization.CreateText(0, "Receivables"));
					if (profile.PayablesSettings != null)
						kinds.Add(TzLocalization.CreateText(0, "Payables"));
					if (profile.ClientSettings != null)
						kinds.Add(TzLocalization.CreateText(0, "Client"));
					if (profile.ReportSettings != null && profile.ReportSettings.Any())
						kinds.Add(TzLocalization.CreateText(0, "Reports"));
					lv_Storages.Items.Add(new ListViewItem(new[] { provider.Name, string.Join(", ", kinds) }));
				}
			}
			lbl_Hint.Text = isInboxUsed && dmsManager.PayablesSettings == null
				? TzLocalization.CreateText(0, "Scanned and e-invoice documents are not archived: there is no storage for payables.")
				: string.Empty;
		}

		#endregion
	}
}
