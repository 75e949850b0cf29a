#region Using directives

using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using PelriDor;
using DradaVel;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Der Client des PelvaTor: die Verbindung zum Server (TzClientManager) mit dem, was das Hauptfenster und
	/// die Formulare brauchen (Konfigurationen, Wechsel von Mandant, Geschäftsjahr und MWST-Periode, Meldungen).
	/// Es gibt eine Instanz je Prozess; die Formulare erreichen sie über die statischen Mitglieder.
	/// </summary>
	public partial class TzClient : TzClientManager
	{
		#region Static

		private static TzClient instance;
		private static readonly TzClientSettings clientSettings = new TzClientSettings();

		/// <summary>Der Client des Prozesses (null vor der Anmeldung).</summary>
		public static TzClient Instance
		{
			get { return instance; }
		}
		/// <summary>Die Serververbindung des Clients.</summary>
		public static TzClient Manager
		{
			get { return instance; }
		}
		/// <summary>Die Starteinstellungen des PelvaTor (Registry, Aufrufparameter).</summary>
		public static TzClientSettings ClientSettings
		{
			get { return clientSettings; }
		}
		/// <summary>True, wenn das gewählte Geschäftsjahr das erste des Mandanten ist (kein früheres Geschäftsjahr).</summary>
		public static bool IsFirstFiscalYear
		{
			get
			{
				if (instance == null || instance.Client == null || instance.FiscalYear == null)
					return false;
				foreach (FiscalYear fy in instance.Client.FiscalYears)
				{
					if (fy.DateFrom < instance.FiscalYear.DateFrom)
						return false;
				}
				return true;
			}
		}

		public static event EventHandler BeforeChangeClient;
		public static event EventHandler ClientChanged;
		public static event EventHandler AfterChangeClient;
		public static event EventHandler BeforeChangeFiscalYear;
		public static event EventHandler FiscalYearChanged;
		public static event EventHandler AfterChangeFiscalYear;
		public static event EventHandler VATPeriodChanged;
		public static event NullEventHandler ReportLanguageChanged;

		/// <summary>Zeigt einen Fehler im Fehlerdialog (über dem aktiven Fenster).</summary>
		public static void ShowException(Exception ex)
		{
			ShowException(Form.ActiveForm, ex);
		}
		public static void ShowException(IWin32Window owner, Exception ex)
		{
			LogException("TzClient.ShowException", ex);
			TzFormException.ShowException(ex, owner);
		}
		/// <summary>Zeigt die Fehlermeldung einer Serverantwort.</summary>
		public static void ShowQueryMessage(TzQuery query)
		{
			if (query == null)
				return;
			string caption, message, description;
			query.GetErrorMessage(out caption, out message, out description);
			TzFormException.ShowMessage(caption, message, description);
		}
		public static void LogMessage(string source, string message)
		{
			if (instance != null)
				instance.OnLogMessage(source, message);
			else
				TzTypesSettings.LogMessage(source, message);
		}
		public static void LogException(string source, Exception ex)
		{
			if (instance != null)
				instance.OnLogException(source, ex);
			else
				TzTypesSettings.LogException(source, ex);
		}

		#endregion
		#region Fields

		private int reportLanguageFID = -1;
		private SaR sar = new SaR();

		#endregion
		#region Constructor

		/// <summary>
		/// Der Client des Prozesses; mit der grafischen Oberfläche (Meldungen der Verbindung als Dialoge).
		/// </summary>
		public TzClient()
			: base(true, true)
		{
			instance = this;
			OnCreated();
		}

		/// <summary>Nach dem Anlegen: die lokale Konfiguration laden (TzClient.UI.cs).</summary>
		partial void OnCreated();
		/// <summary>Beim Entsorgen: Berichtsdruck abbauen (TzClient.UI.cs).</summary>
		partial void OnDisposing();

		#endregion
		#region Properties

		/// <summary>Sprache der Berichte (ID der Berichtssprache); ein Wechsel meldet ReportLanguageChanged.</summary>
		public int ReportLanguageFID
		{
			get { return reportLanguageFID; }
			set
			{
				if (reportLanguageFID == value)
					return;
				reportLanguageFID = value;
				if (ReportLanguageChanged != null)
					ReportLanguageChanged();
			}
		}
		/// <summary>Das gewählte Geldkonto (Kasse/Bank) der Geldseite; Buchungsformulare übernehmen es (-1: keines).</summary>
		public int MoneyAccountID { get; set; } = -1;
		/// <summary>Die Rechte des angemeldeten Benutzers (seiner Benutzergruppe).</summary>
		public SaR SaR
		{
			get { return sar; }
		}
		/// <summary>Die Geschäftsjahre des gewählten Mandanten.</summary>
		public DataRowList<FiscalYear> FiscalYears
		{
			get { return Client == null ? new DataRowList<FiscalYear>() : Client.FiscalYears; }
		}
		/// <summary>Die MWST-Perioden des gewählten Mandanten.</summary>
		public DataRowList<VATPeriod> VATPeriods
		{
			get { return Client == null ? new DataRowList<VATPeriod>() : Client.VatPeriods; }
		}

		#endregion
		#region Access rights

		/// <summary>
		/// Gibt die Rechte des Benutzers (seiner Benutzergruppe) dem TzAccessManager: Menüs, Seiten und
		/// Schaltflächen ohne Recht werden ausgeblendet. Die Rechte kommen mit der Antwort auf die Anmeldung
		/// (Tabelle SAR) und, wenn die Gruppe geändert wird, als Mitteilung des Servers (CMD_GLOBAL_SAR_GET).
		/// </summary>
		public void UpdateAccess()
		{
			TzAccessManager.Instance.UpdateAccess(sar.Items);
		}
		/// <summary>Nach der Anmeldung: die Rechte aus der Antwort übernehmen.</summary>
		protected override void OnLogined(TzQuery query)
		{
			base.OnLogined(query);
			ApplySar(query, false);
			ApplyOnlineServices(query);
			LoadUserConfig();
		}
		/// <summary>
		/// Die Online-Dienste (MelroVik): Erlaubnis und Adressen der Instanz aus der Antwort auf die Anmeldung (Tabelle Info);
		/// ohne Adressen bleiben sie aus.
		/// </summary>
		private static void ApplyOnlineServices(TzQuery query)
		{
			DataTable info = query.DS == null ? null : query.DS.Tables["Info"];
			if (info == null || info.Rows.Count != 1 || !info.Columns.Contains("allowMelroVikServices"))
				return;
			DataRow row = info.Rows[0];
			if (row.IsNull("apiGateWayUrl") || row.IsNull("identityUrl"))
				PelvaTor.Classes.MelroVikManager.AllowMelroVikServices = false;
			else
				PelvaTor.Classes.MelroVikManager.InitializeMelroVik((string)row["apiGateWayUrl"], (string)row["identityUrl"], (bool)row["allowMelroVikServices"]);
		}
		/// <summary>Der Server schickt die Rechte neu, wenn die Benutzergruppe geändert wurde.</summary>
		protected override void OnSystemQuery(TzQuery query)
		{
			if (query.Cmd == TzCommand.CMD_GLOBAL_SAR_GET)
				ApplySar(query, true);
			base.OnSystemQuery(query);
		}
		/// <summary>
		/// Übernimmt die Rechte aus der Antwort: Tabelle SAR (Anmeldung, Mitteilung des Servers) oder die Zeile
		/// der Benutzergruppe, beide mit der Spalte sar; update: gleich an den TzAccessManager geben.
		/// </summary>
		private void ApplySar(TzQuery query, bool update)
		{
			if (query.DS == null)
				return;
			DataTable table = query.DS.Tables["SaR"];
			if (table == null)
			{
				foreach (DataTable item in query.DS.Tables)
				{
					if (item.Columns.Contains("sar"))
					{
						table = item;
						break;
					}
				}
			}
			if (table == null || table.Rows.Count == 0 || !table.Columns.Contains("sar"))
				return;
			sar = new SaR(table.Rows[0]["sar"].ToString());
			if (update)
				UpdateAccess();
		}

		/// <summary>
		/// Schaltet den Server in den Demo-Modus (isDemo) oder zurück in den lizenzierten (CMD_SYSTEM_SET_SERVER_MODE);
		/// in den Demo-Modus nur, wenn kein anderer Benutzer angemeldet ist. Ein Fehler wird gemeldet.
		/// </summary>
		public TzCommandError SetServerMode(bool isDemo)
		{
			using (TzQuery query = new TzQuery(this, TzCommand.CMD_SYSTEM_SET_SERVER_MODE))
			{
				DataTable table = query.DS.Tables.Add("Settings");
				table.Columns.Add("isDemo", typeof(bool));
				table.Rows.Add(isDemo);
				using (TzQuery result = ProcessQuery(query))
				{
					if (result.Result != TzCommandError.NONE)
						ShowQueryMessage(result);
					return result.Result;
				}
			}
		}

		#endregion
		#region Chart of accounts

		/// <summary>Ein Eintrag des Kontenplan-Baums wurde verschoben (Antwort oder Mitteilung zu CMD_COA_TREEVIEW_MOVE).</summary>
		public event DataSetEventHandler OnCOAMoveCOATreeView;
		/// <summary>Geöffnete Einträge des Baums (CMD_COA_TREEVIEW_STATE).</summary>
		public event DataSetEventHandler OnCOAStateCOATreeView;
		/// <summary>Angaben eines Eintrags für die Vorschau (CMD_COA_TREEITEM_GET).</summary>
		public event DataSetEventHandler OnCOAGetCOATreeItem;
		/// <summary>Vorgabe eines Zählers geändert (CMD_COA_COUNTER_DETAIL_SET).</summary>
		public event DataSetEventHandler OnCOASetCOACounterDetails;
		/// <summary>Kontenbereich gespeichert (CMD_COA_ACCOUNTAREA_SAVE).</summary>
		public event DataSetEventHandler OnCOASaveAccountArea;
		/// <summary>Neuer Eintrag des Baums angelegt (Antwort auf CMD_COA_TREEITEM_NEW, Tabelle COATreeView).</summary>
		public event DataSetEventHandler OnCOANewCOATreeItem;
		/// <summary>Angaben eines Kontos für Kopie und Spiegel (CMD_COA_ACCOUNTINFO_GET: Account, COATreeView).</summary>
		public event DataSetEventHandler OnCOAGetAccountInfo;

		#endregion
		#region Answers for the pages

		/// <summary>Kurse einer Währung (CMD_MD_CURRENCY_RATE_GET), Zinssätze eines Zinses (CMD_MD_INTERESTRATES_GET),
		/// Stufen einer Zahlungsbedingung (CMD_MD_PAYTERMDETAILS_GET): die Detailliste der Stammdatenseite.</summary>
		public event DataSetEventHandler OnMDGetCurrencyRates;
		public event DataSetEventHandler OnMDGetInterestRates;
		public event DataSetEventHandler OnMDGetPayTermDetails;
		/// <summary>MWST-Periode gespeichert (CMD_MD_VATPERIOD_SAVE).</summary>
		public event QueryEventHandler OnMDSaveVATPeriod;
		/// <summary>Partei gelesen (CMD_PARTY_GET).</summary>
		public event QueryEventHandler OnGetParty;
		/// <summary>Ein Mandant wurde gespeichert bzw. gelöscht (die Mandantenliste liest neu).</summary>
		public event QueryEventHandler OnSaveClient;
		public event QueryEventHandler OnDeleteClient;
		/// <summary>Buchung gespeichert bzw. gelöscht (CMD_TRANSACTION_SAVE/DELETE), gelöschte Buchungen endgültig
		/// entfernt (CMD_COMMIT_DELETED_TRANSACTION): die Listen der Seiten lesen neu.</summary>
		public event QueryEventHandler OnSaveTransaction;
		public event QueryEventHandler OnDeleteTransaction;
		public event QueryEventHandler OnCommitDeletedTransactions;
		/// <summary>Budgets des Mandanten, ein Budget, seine Eigenschaften, gespeichert, gelöscht (CMD_BUDGET*).</summary>
		public event DataSetEventHandler OnGetBudgets;
		public event DataSetEventHandler OnGetBudget;
		public event DataSetEventHandler OnGetBudgetProperties;
		public event DataSetEventHandler OnSaveBudget;
		public event DataSetEventHandler OnDeleteBudget;

		/// <summary>
		/// Gibt gelungene Antworten und die Mitteilungen des Servers an die Ereignisse weiter, auf die der Kontenplan-Baum
		/// und die Seiten hören (sie schicken ihre Änderungen mit Query, ohne auf die Antwort zu warten).
		/// </summary>
		public override void GenerateEvents(TzQuery query)
		{
			base.GenerateEvents(query);
			if (query.IsDisposed || query.DS == null)
				return;
			if (query.QueryType == TzQueryType.Data && query.Result != TzCommandError.NONE)
				return;
			// Budget-Konten, Import-Einstellungen (TzClient.GeneralLedger.cs)
			GenerateGeneralLedgerEvents(query);

			DataSetEventHandler handler = null;
			QueryEventHandler queryHandler = null;
			switch (query.Cmd)
			{
				case TzCommand.CMD_COA_TREEVIEW_MOVE:		handler = OnCOAMoveCOATreeView; break;
				case TzCommand.CMD_COA_TREEVIEW_STATE:		handler = OnCOAStateCOATreeView; break;
				case TzCommand.CMD_COA_TREEITEM_GET:		handler = OnCOAGetCOATreeItem; break;
				case TzCommand.CMD_COA_COUNTER_DETAIL_SET:	handler = OnCOASetCOACounterDetails; break;
				case TzCommand.CMD_COA_ACCOUNTAREA_SAVE:	handler = OnCOASaveAccountArea; break;
				case TzCommand.CMD_COA_TREEITEM_NEW:		handler = OnCOANewCOATreeItem; break;
				case TzCommand.CMD_COA_ACCOUNTINFO_GET:		handler = OnCOAGetAccountInfo; break;
				case TzCommand.CMD_MD_CURRENCY_RATE_GET:	handler = OnMDGetCurrencyRates; break;
				case TzCommand.CMD_MD_INTERESTRATES_GET:	handler = OnMDGetInterestRates; break;
				case TzCommand.CMD_MD_PAYTERMDETAILS_GET:	handler = OnMDGetPayTermDetails; break;
				case TzCommand.CMD_BUDGETS_GET:				handler = OnGetBudgets; break;
				case TzCommand.CMD_BUDGET_GET:				handler = OnGetBudget; break;
				case TzCommand.CMD_BUDGET_PROPERTIES_GET:	handler = OnGetBudgetProperties; break;
				case TzCommand.CMD_BUDGET_SET:				handler = OnSaveBudget; break;
				case TzCommand.CMD_BUDGET_DELETE:			handler = OnDeleteBudget; break;
				case TzCommand.CMD_MD_VATPERIOD_SAVE:		queryHandler = OnMDSaveVATPeriod; break;
				case TzCommand.CMD_PARTY_GET:				queryHandler = OnGetParty; break;
				case TzCommand.CMD_CLIENT_SAVE:				queryHandler = OnSaveClient; break;
				case TzCommand.CMD_CLIENT_DELETE:			queryHandler = OnDeleteClient; break;
				case TzCommand.CMD_TRANSACTION_SAVE:		queryHandler = OnSaveTransaction; break;
				case TzCommand.CMD_TRANSACTION_DELETE:		queryHandler = OnDeleteTransaction; break;
				case TzCommand.CMD_COMMIT_DELETED_TRANSACTION: queryHandler = OnCommitDeletedTransactions; break;
				default: return;
			}
			if (handler != null)
				handler(query.DS);
			if (queryHandler != null)
				queryHandler(query);
		}

		#endregion
		#region Import and verification

		/// <summary>Ein Import in den Mandanten ist fertig (Antwort mit ImportInfo); die Datenansichten lesen neu.</summary>
		public event QueryEventHandler OnClientImport;

		/// <summary>Meldet den fertigen Import an die Datenansichten (OnClientImport).</summary>
		public void OnImport(TzQuery query)
		{
			QueryEventHandler handler = OnClientImport;
			if (handler != null)
				handler(query);
		}
		/// <summary>
		/// Prüft den gewählten Mandanten auf dem Server (CMD_CLIENT_VERIFY: toVerify true exportiert und importiert
		/// seine Daten neu, das ordnet auch den Kontenplan-Baum).
		/// </summary>
		public TzCommandError VerifyClient(bool toVerify)
		{
			using (TzQuery query = new TzQuery(this, TzCommand.CMD_CLIENT_VERIFY))
			{
				DataTable settings = query.DS.Tables.Add("VerifySettings");
				settings.Columns.Add("toVerify", typeof(bool));
				settings.Rows.Add(toVerify);
				using (TzQuery result = ProcessQuery(query))
					return result.Result;
			}
		}

		#endregion
		#region Change of client, fiscal year and VAT period

		public void Generate_BeforeChangeClient()
		{
			Raise(BeforeChangeClient);
		}
		public void Generate_ChangeClient()
		{
			Raise(ClientChanged);
		}
		public void Generate_AfterChangeClient()
		{
			Raise(AfterChangeClient);
		}
		public void Generate_BeforeChangeFiscalYear()
		{
			Raise(BeforeChangeFiscalYear);
		}
		public void Generate_ChangeFiscalYear()
		{
			Raise(FiscalYearChanged);
		}
		public void Generate_AfterChangeFiscalYear()
		{
			Raise(AfterChangeFiscalYear);
		}
		/// <summary>Vor dem Wechsel der MWST-Periode: kein Formular hört darauf, die Seiten behalten ihre Daten.</summary>
		public void Generate_BeforeChangeVATPeriod()
		{
		}
		public void Generate_ChangeVATPeriod()
		{
			Raise(VATPeriodChanged);
		}
		/// <summary>Nach dem Wechsel der MWST-Periode: die Seiten haben mit VATPeriodChanged neu gelesen.</summary>
		public void Generate_AfterChangeVATPeriod()
		{
		}
		private void Raise(EventHandler handler)
		{
			if (handler == null)
				return;
			foreach (EventHandler item in handler.GetInvocationList())
			{
				try
				{
					item(this, EventArgs.Empty);
				}
				catch (Exception ex)
				{
					LogException("TzClient.Raise", ex);
				}
			}
		}

		#endregion
		#region Done

		protected override void Dispose(bool disposing)
		{
			// zuerst die Basis: sie meldet Disposed (das Hauptfenster schliesst sich, DoneMode), solange der Client noch gilt
			base.Dispose(disposing);
			if (disposing)
			{
				OnDisposing();
				if (instance == this)
					instance = null;
			}
		}

		#endregion
	}
}
