#region Using directives

using System;
using System.Windows.Forms;
using PelriDor;
using DradaVel;
using IxtaVik;
using TelbeNix.UserManagement;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Der Teil des Clients, den die Menüs des Hauptfensters rufen: das Buchungsfenster, Löschen von Mandant,
	/// Geschäftsjahr und MWST-Periode, die Hilfe.
	/// </summary>
	public partial class TzClient
	{
		#region Fields

		private TzTransactionForm formTransaction;
		private UserManagementForm usersForm;

		#endregion
		#region Properties

		/// <summary>Das Buchungsfenster (eines je Client; wird beim ersten Gebrauch oder nach dem Schliessen neu angelegt).</summary>
		public TzTransactionForm FormTransaction
		{
			get
			{
				if (formTransaction == null || formTransaction.IsDisposed)
					formTransaction = new TzTransactionForm();
				return formTransaction;
			}
		}
		/// <summary>Die Benutzer- und Gruppenverwaltung (ein Fenster je Client, nicht modal).</summary>
		public UserManagementForm UsersForm
		{
			get
			{
				if (usersForm == null || usersForm.IsDisposed)
					usersForm = new UserManagementForm();
				return usersForm;
			}
		}
		/// <summary>
		/// Solange true (Wiederherstellung einer Datenbank), lädt das Hauptfenster die Liste der Mandanten nicht neu;
		/// danach lädt es sie einmal.
		/// </summary>
		public bool RefreshClientsLocked { get; set; }

		#endregion
		#region Client, fiscal year, VAT period

		/// <summary>Lädt die Mandantenliste, ausser während RefreshClientsLocked.</summary>
		public override TzCommandError LoadClients()
		{
			if (RefreshClientsLocked)
				return TzCommandError.OK;
			return base.LoadClients();
		}

		/// <summary>Löscht nach Rückfrage den gewählten Mandanten und lädt die Mandantenliste neu.</summary>
		public void DeleteClient()
		{
			Client client = this.Client;
			if (client == null || !Confirm(TzLocalization.CreateText(0, "Delete client {0}?", client[TzClientFilter.clientName].StringTrimValue)))
				return;
			if (ShowResult(DeleteClient(client)))
				LoadClients();
		}
		/// <summary>Prüft den gewählten Mandanten (CMD_CLIENT_VERIFY); ein Fehler wird gemeldet.</summary>
		public void VerifyClient()
		{
			ShowResult(VerifyClient(true));
		}
		/// <summary>Neues Geschäftsjahr: der Assistent mit den Vorgaben des Servers (CMD_FISCALYEAR_WIZARD).</summary>
		public void NewFiscalYear()
		{
			using (TzQuery query = new TzQuery(this, TzCommand.GetFiscalYearWizardData))
			using (TzQuery answer = ProcessQuery(query))
			{
				if (answer.Result != TzCommandError.OK)
				{
					ShowQueryMessage(answer);
					return;
				}
				using (TzFormFiscalYear dlg = new TzFormFiscalYear { Name = "FiscalYearWizardForm" })
				{
					dlg.FillData(answer.DS);
					dlg.ShowDialog(MainForm);
				}
			}
		}
		/// <summary>Löscht nach Rückfrage das gewählte Geschäftsjahr.</summary>
		public void DeleteFiscalYear()
		{
			FiscalYear fy = this.FiscalYear;
			if (fy == null || !Confirm(TzLocalization.CreateText(0, "Delete fiscal year {0}?", fy.ToString())))
				return;
			ShowResult(DeleteFiscalYear(fy));
		}
		/// <summary>Löscht nach Rückfrage die gewählte MWST-Periode (CMD_MD_VATPERIOD_DELETE) und nimmt sie aus der Liste.</summary>
		public void DeleteVATPeriod()
		{
			VATPeriod period = this.VatPeriod;
			if (period == null || !Confirm(TzLocalization.CreateText(0, "Delete VAT period {0}?",
				period[TzVATPeriodFilter.dateFrom].DateTimeValue.ToShortDateString())))
				return;
			using (TzQuery query = new TzQuery(this, TzCommand.CMD_MD_VATPERIOD_DELETE))
			{
				query.DS.Tables.Add(period.ExportToDataTable(TzFilter.EmptyFilter | TzVATPeriodFilter.vatPeriodID));
				using (TzQuery answer = ProcessQuery(query))
				{
					if (answer.Result != TzCommandError.OK)
					{
						ShowQueryMessage(answer);
						return;
					}
					VATPeriods.Remove(period);
					GenerateEvents(answer);
				}
			}
		}

		private static bool Confirm(string text)
		{
			return MessageBox.Show(MainForm, text, TzLocalization.CreateText(520040, "Warning"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		}
		private static bool ShowResult(TzCommandError result)
		{
			if (result == TzCommandError.OK)
				return true;
			MessageBox.Show(MainForm, result.Localize(), TzLocalization.CreateText(520040, "Warning"),
				MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return false;
		}

		#endregion
		#region Help

		/// <summary>Zeigt die Startseite der Hilfe (sofern ein Hilfedokument gesetzt ist).</summary>
		public void RunHelp()
		{
			TzHelpProvider.HelpProvider.ShowHelp();
		}

		#endregion
	}
}
