#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelriDor;
using DradaVel;
using IxtaVik;
using TelbeNix;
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
		private TzFormUserProfile userProfileForm;
		private TzDWIntegrationManager docuWareManager;
		private TzFormClientDetail clientForm;
		private List<TzTemplateSettings> importTemplates;
		private List<TzTemplateSettings> exportTemplates;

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
		/// <summary>Die Mandanteneigenschaften (ein Fenster je Client; wird beim ersten Gebrauch oder nach dem Schliessen neu angelegt).</summary>
		public TzFormClientDetail ClientForm
		{
			get
			{
				if (clientForm == null || clientForm.IsDisposed)
					clientForm = new TzFormClientDetail(this);
				return clientForm;
			}
		}
		/// <summary>Die DocuWare-Anbindung des gewählten Mandanten (Einstellungen aus der Mandantenkonfiguration).</summary>
		public TzDWIntegrationManager DocuWareManager
		{
			get
			{
				if (docuWareManager == null)
				{
					docuWareManager = new TzDWIntegrationManager();
					docuWareManager.LoadSettings();
				}
				return docuWareManager;
			}
		}
		/// <summary>Das Benutzerprofil des angemeldeten Benutzers (ein Fenster je Client, nicht modal).</summary>
		public TzFormUserProfile UserProfileForm
		{
			get
			{
				if (userProfileForm == null || userProfileForm.IsDisposed)
					userProfileForm = new TzFormUserProfile();
				return userProfileForm;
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
			// der Text des Fehlers steht in seinem TzLocalization-Attribut (TzCommandError hat keine TzLocalizationString)
			MessageBox.Show(MainForm, TzLocalization.GetEnumText(result), TzLocalization.CreateText(520040, "Warning"),
				MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return false;
		}

		#endregion
		#region Client list

		/// <summary>
		/// Löscht die Mandanten clients (CMD_CLIENT_DELETE, eine Zeile je Mandant; removeArchive: auch die Ablage
		/// des DMS) und lädt die Mandantenliste neu. Ein Fehler wird gemeldet.
		/// </summary>
		public TzCommandError DeleteClients(List<TzDataRow> clients, bool removeArchive)
		{
			if (clients == null || clients.Count == 0)
				return TzCommandError.OK;
			using (TzQuery query = new TzQuery(this, TzCommand.CMD_CLIENT_DELETE))
			{
				DataTable table = query.DS.Tables.Add("Client");
				table.Columns.Add("clientID", typeof(int));
				table.Columns.Add("GUID", typeof(Guid));
				table.Columns.Add("removeDMS", typeof(bool));
				foreach (TzDataRow client in clients)
				{
					if (client != null)
						table.Rows.Add(client.ID, client[TzClientFilter.GUID].GuidValue, removeArchive);
				}
				using (TzQuery answer = ProcessQuery(query))
				{
					if (answer.Result != TzCommandError.OK)
					{
						ShowQueryMessage(answer);
						return answer.Result;
					}
					GenerateEvents(answer);
				}
			}
			LoadClients();
			return TzCommandError.OK;
		}
		/// <summary>
		/// Legt eine Kopie des Mandanten client an (CMD_CLIENT_CLONE: der Server exportiert ihn und legt ihn unter
		/// dem Namen mit "_copy" neu an) und lädt die Mandantenliste neu. Ein Fehler wird gemeldet.
		/// </summary>
		public TzCommandError CloneClient(Client client)
		{
			if (client == null)
				return TzCommandError.OK;
			using (TzQuery query = new TzQuery(this, TzCommand.CMD_CLIENT_CLONE))
			{
				DataTable table = query.DS.Tables.Add("Client");
				table.Columns.Add("clientGUID", typeof(Guid));
				table.Rows.Add(client.GUID);
				using (TzQuery answer = ProcessQuery(query))
				{
					if (answer.Result != TzCommandError.OK)
					{
						ShowQueryMessage(answer);
						return answer.Result;
					}
				}
			}
			LoadClients();
			return TzCommandError.OK;
		}

		#endregion
		#region Queries and client configuration

		/// <summary>Schickt die Anfrage, ohne den Aufrufer zu blockieren; die Antwort kommt mit den Ereignissen.</summary>
		public Task<TzQuery> ProcessQueryAsync(TzQuery query)
		{
			return TaskQuery(query);
		}

		/// <summary>
		/// Bricht die laufende Anfrage taskId ab (eine mit TaskQuery gesendete): der Server erhält den Abbruch
		/// des Befehls mit dieser Kennung.
		/// </summary>
		public void AbortQuery(Guid taskId)
		{
			if (taskId == Guid.Empty || !IsLogined)
				return;
			TzQuery query = new TzQuery(this, Cmd);
			query.CmdGUID = taskId;
			query.Abort();
			SendQuery(query);
		}
		/// <summary>
		/// Legt die Mandantenkonfiguration in die Anfrage query (Tabelle ClientConfig: value, returnVersionError),
		/// mit der nächsten Version: der Server speichert sie mit dem Befehl der Anfrage und meldet, wenn ein
		/// anderer Benutzer sie inzwischen gespeichert hat.
		/// </summary>
		public void SaveClientConfig(TzQuery query)
		{
			SaveClientConfig(clientCfg, query, true);
		}
		/// <summary>
		/// Wie SaveClientConfig(query), für die Konfiguration config eines Mandanten (Mandanteneigenschaften);
		/// returnVersionError: der Server meldet eine inzwischen gespeicherte Version als Fehler, statt sie still zu behalten.
		/// </summary>
		public void SaveClientConfig(TzClientConfig config, TzQuery query, bool returnVersionError)
		{
			config.Version++;
			DataTable table = query.DS.Tables["ClientConfig"];
			if (table != null)
				query.DS.Tables.Remove(table);
			table = query.DS.Tables.Add("ClientConfig");
			table.Columns.Add("value", typeof(string));
			table.Columns.Add("returnVersionError", typeof(bool));
			table.Rows.Add(TzConfigManager.Serialize(config), returnVersionError);
		}

		#endregion
		#region Import and export templates

		/// <summary>Die Importvorlagen des Benutzers (beim ersten Gebrauch vom Server gelesen).</summary>
		public List<TzTemplateSettings> ImportTemplates
		{
			get
			{
				if (importTemplates == null)
					LoadImportExportSettings();
				return importTemplates;
			}
		}
		/// <summary>Die Exportvorlagen des Benutzers (beim ersten Gebrauch vom Server gelesen).</summary>
		public List<TzTemplateSettings> ExportTemplates
		{
			get
			{
				if (exportTemplates == null)
					LoadImportExportSettings();
				return exportTemplates;
			}
		}
		/// <summary>Liest die Import- und Exportvorlagen (CMD_TEMPLATE_SETTINGS_GET).</summary>
		public void LoadImportExportSettings()
		{
			importTemplates = new List<TzTemplateSettings>();
			exportTemplates = new List<TzTemplateSettings>();
			using (TzQuery query = new TzQuery(this, TzCommand.CMD_TEMPLATE_SETTINGS_GET))
			using (TzQuery answer = ProcessQuery(query))
			{
				if (answer.Result == TzCommandError.OK)
					RefreshImportExportSettings(answer);
			}
		}
		/// <summary>
		/// Übernimmt die Vorlagen einer Serverantwort (Tabelle TemplateSettings: templateSettingsID, typeFID, body):
		/// eine Vorlage mit derselben Kennung wird ersetzt, eine neue angehängt; danach zeigt das Hauptfenster die
		/// Menüs neu.
		/// </summary>
		public void RefreshImportExportSettings(TzQuery query)
		{
			if (importTemplates == null)
				importTemplates = new List<TzTemplateSettings>();
			if (exportTemplates == null)
				exportTemplates = new List<TzTemplateSettings>();
			DataTable table = query == null || query.DS == null ? null : query.DS.Tables["TemplateSettings"];
			if (table != null)
			{
				foreach (DataRow row in table.Rows)
				{
					TzTemplateSettingsType type = (TzTemplateSettingsType)Convert.ToInt32(row["typeFID"]);
					TzTemplateSettings settings;
					List<TzTemplateSettings> list;
					if (type == TzTemplateSettingsType.Import)
					{
						settings = new TzImportSettings();
						list = importTemplates;
					}
					else if (type == TzTemplateSettingsType.Export)
					{
						settings = new TzExportSettings();
						list = exportTemplates;
					}
					else
						continue;
					settings.body = row["body"] as string ?? String.Empty;
					settings.Load();
					settings.GUID = (Guid)row["templateSettingsID"];
					int index = list.FindIndex(x => x.GUID == settings.GUID);
					if (index >= 0)
						list[index] = settings;
					else
						list.Add(settings);
				}
			}
			if (MainForm != null)
				MainForm.FillImportExport();
		}
		/// <summary>
		/// Löscht nach Rückfrage die Vorlage settings (CMD_TEMPLATE_SETTINGS_DELETE) und nimmt sie aus den Menüs.
		/// </summary>
		public void DeleteTemplateSettings(TzTemplateSettings settings)
		{
			if (settings == null || !Confirm(TzLocalization.CreateText(0, "Delete template {0}?", settings.Name)))
				return;
			using (TzQuery query = new TzQuery(this, TzCommand.CMD_TEMPLATE_SETTINGS_DELETE))
			{
				DataTable table = query.DS.Tables.Add("TemplateSettings");
				table.Columns.Add("templateSettingsID", typeof(Guid));
				table.Rows.Add(settings.GUID);
				using (TzQuery answer = ProcessQuery(query))
				{
					if (answer.Result != TzCommandError.OK)
					{
						ShowQueryMessage(answer);
						return;
					}
				}
			}
			if (importTemplates != null)
				importTemplates.RemoveAll(x => x.GUID == settings.GUID);
			if (exportTemplates != null)
				exportTemplates.RemoveAll(x => x.GUID == settings.GUID);
			if (MainForm != null)
				MainForm.FillImportExport();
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
