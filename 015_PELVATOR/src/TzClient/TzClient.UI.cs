#region Using directives

using System;
using System.IO;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Der Teil des Clients, der das Hauptfenster und die Konfigurationen des PelvaTor hält (Benutzer, Mandant,
	/// lokal) und den Berichtsdruck.
	/// </summary>
	public partial class TzClient
	{
		#region Static

		/// <summary>Das Hauptfenster.</summary>
		public static TzClientUI MainForm
		{
			get { return instance == null ? null : instance.UI; }
		}
		public static TzUserConfig UserConfig
		{
			get { return instance == null ? null : instance.UserCfg; }
		}
		public static TzClientConfig ClientConfig
		{
			get { return instance == null ? null : instance.ClientCfg; }
		}
		public static TzLocalConfig LocConfig
		{
			get { return instance == null ? null : instance.LocalConfig; }
		}
		public static TzUserClientConfig UserClientConfig
		{
			get { return instance == null ? null : instance.UserClientCfg; }
		}
		/// <summary>Druck und Entwurf der Berichte; wird beim ersten Gebrauch angelegt.</summary>
		public static TzReportManager ReportManager
		{
			get
			{
				if (instance == null)
					return null;
				if (instance.reportManager == null)
					instance.reportManager = new TzReportManager();
				return instance.reportManager;
			}
		}

		#endregion
		#region Fields

		private TzClientUI ui;
		private TzReportManager reportManager;
		private TzUserConfig userCfg = new TzUserConfig();
		private TzClientConfig clientCfg = new TzClientConfig();
		private TzLocalConfig localConfig = new TzLocalConfig();
		private TzUserClientConfig userClientCfg = new TzUserClientConfig();
		private TzDataViewToolBar dataViewToolBar;
		private TzFormAbout aboutForm;

		#endregion
		#region Properties

		/// <summary>Das Hauptfenster (TzClientUI setzt sich beim Aufbau).</summary>
		public TzClientUI UI
		{
			get { return ui; }
			set { ui = value; }
		}
		public TzClientUI FormMain
		{
			get { return ui; }
		}
		public TzUserConfig UserCfg
		{
			get { return userCfg; }
		}
		public TzClientConfig ClientCfg
		{
			get { return clientCfg; }
		}
		public TzLocalConfig LocalConfig
		{
			get { return localConfig; }
		}
		public TzUserClientConfig UserClientCfg
		{
			get { return userClientCfg; }
		}
		/// <summary>Das Info-Fenster (eines je Client; das Hauptfenster zeigt es oder holt es nach vorn).</summary>
		public TzFormAbout AboutForm
		{
			get
			{
				if (aboutForm == null || aboutForm.IsDisposed)
					aboutForm = new TzFormAbout();
				return aboutForm;
			}
		}
		/// <summary>Die Werkzeugleiste der Datenansichten (eine für alle Seiten; die Seite mit der Liste belegt sie).</summary>
		public TzDataViewToolBar DataViewToolBar
		{
			get
			{
				if (dataViewToolBar == null)
					dataViewToolBar = new TzDataViewToolBar();
				return dataViewToolBar;
			}
		}

		#endregion
		#region Configuration

		private string LocalConfigPath
		{
			get { return Path.Combine(TzTypesSettings.AppDataDirectory, clientSettings.LocalConfigName); }
		}
		private string UserConfigPath
		{
			get { return Path.Combine(TzTypesSettings.AppDataDirectory, clientSettings.ConfigName); }
		}
		/// <summary>Lädt die lokale Konfiguration (Pfade, Import-Überwachung) aus der Datei im Anwendungsdatenordner.</summary>
		private void LoadLocalConfig()
		{
			if (!clientSettings.isLoadConfig || !File.Exists(LocalConfigPath))
				return;
			TzConfigManager manager = new TzConfigManager();
			if (manager.LoadXmlFile(LocalConfigPath))
				manager.LoadItem(localConfig);
		}
		/// <summary>Lädt die Benutzerkonfiguration (Ansichten, Einstellungen der Seiten) nach der Anmeldung.</summary>
		public void LoadUserConfig()
		{
			if (clientSettings.isLoadConfig && File.Exists(UserConfigPath)
				&& TzConfigManager.Instance.LoadXmlFile(UserConfigPath))
			{
				TzConfigManager.Instance.LoadItem(userCfg);
			}
			userCfg.Init();
		}
		/// <summary>Speichert Benutzer- und lokale Konfiguration.</summary>
		public void SaveUserConfig()
		{
			if (!clientSettings.isLoadConfig)
				return;
			try
			{
				Directory.CreateDirectory(TzTypesSettings.AppDataDirectory);
				TzConfigManager.Instance.SaveItem(userCfg);
				TzConfigManager.Instance.SaveXmlFile(UserConfigPath);

				TzConfigManager manager = new TzConfigManager();
				manager.SaveItem(localConfig);
				manager.SaveXmlFile(LocalConfigPath);
			}
			catch (Exception ex)
			{
				LogException("TzClient.SaveUserConfig", ex);
			}
		}
		/// <summary>Konfiguration des Mandanten aus der Serverantwort (clientConfigString); leer: die Vorgaben.</summary>
		public void LoadClientConfig(string clientConfigString)
		{
			clientCfg = new TzClientConfig();
			if (!String.IsNullOrEmpty(clientConfigString))
				TzConfigManager.Deserialize(clientCfg, clientConfigString);
			if (docuWareManager != null)
				docuWareManager.LoadSettings();
		}
		/// <summary>
		/// Konfiguration config eines Mandanten (Mandanteneigenschaften) aus der Serverantwort (clientConfigString; leer:
		/// die Vorgaben), nachgeführt für die Zeile client; danach lesen die E-Rechnungs- und die DocuWare-Anbindung ihre
		/// Einstellungen daraus neu.
		/// </summary>
		public void LoadClientConfig(TzClientConfig config, string clientConfigString, EInvoiceManager eInvoiceManager,
			TzDWIntegrationManager docuWareManager, TzDataRow client)
		{
			config.Reset();
			if (!String.IsNullOrEmpty(clientConfigString))
				TzConfigManager.Deserialize(config, clientConfigString);
			if (client != null)
				config.UpdateIfNeeded(client);
			if (eInvoiceManager != null)
				eInvoiceManager.LoadSettings(false);
			if (docuWareManager != null)
				docuWareManager.LoadSettings();
		}
		/// <summary>Konfiguration des Benutzers beim Mandanten aus der Serverantwort (userClientConfigString).</summary>
		public void LoadUserClientConfig(string userClientConfigString)
		{
			userClientCfg = new TzUserClientConfig();
			if (!String.IsNullOrEmpty(userClientConfigString))
				TzConfigManager.Deserialize(userClientCfg, userClientConfigString);
			userClientCfg.Load();
		}

		#endregion
		#region Main window

		/// <summary>Mandantenliste gelesen (Anmeldung, LoadClients): das Hauptfenster füllt seine Auswahllisten.</summary>
		protected override void OnLoadGlobalClients(TzQuery query)
		{
			base.OnLoadGlobalClients(query);
			ToUI(() => ui.OnGlobalGetClients(query));
		}
		/// <summary>
		/// Mandant gewählt (CMD_GLOBAL_CLIENT_SET): das Hauptfenster zeigt ihn, seine Geschäftsjahre und MWST-Perioden;
		/// ist es ein anderer Mandant, erfahren es die Seiten wie beim Lesen der Mandantenliste (Before/Change/AfterChangeClient).
		/// </summary>
		protected override TzCommandError SetGlobalClientResult(TzQuery readQuery)
		{
			System.Data.DataTable current = readQuery.Result == TzCommandError.OK ? readQuery.DS.Tables["Current"] : null;
			bool changed = current != null && current.Rows.Count > 0 && current.Columns.Contains("currClientGUID")
				&& (Guid)current.Rows[0]["currClientGUID"] != Client.GUID;
			if (changed)
				Generate_BeforeChangeClient();
			TzCommandError result = base.SetGlobalClientResult(readQuery);
			ToUI(() => ui.OnSetGlobalClient(readQuery));
			if (changed)
			{
				Generate_ChangeClient();
				Generate_AfterChangeClient();
			}
			return result;
		}
		protected override TzCommandError SetGlobalFiscalYearResult(TzQuery readQuery)
		{
			TzCommandError result = base.SetGlobalFiscalYearResult(readQuery);
			ToUI(() => ui.OnSetGlobalFiscalYear(readQuery));
			return result;
		}
		protected override TzCommandError SetGlobalVATPeriodResult(TzQuery readQuery)
		{
			TzCommandError result = base.SetGlobalVATPeriodResult(readQuery);
			ToUI(() => ui.OnSetGlobalVATPeriod(readQuery));
			return result;
		}
		/// <summary>Gibt eine Änderung an das aufgebaute Hauptfenster (in seinem Thread); vor dem Aufbau nicht.</summary>
		private void ToUI(System.Action action)
		{
			if (ui == null || !ui.IsReadyUI || ui.IsDisposed)
				return;
			if (ui.InvokeRequired)
				ui.Invoke(action);
			else
				action();
		}

		#endregion
		#region Created and disposing

		partial void OnCreated()
		{
			LoadLocalConfig();
		}
		partial void OnDisposing()
		{
			if (reportManager != null)
			{
				reportManager.Dispose();
				reportManager = null;
			}
			if (dataViewToolBar != null)
			{
				dataViewToolBar.Dispose();
				dataViewToolBar = null;
			}
			if (aboutForm != null)
			{
				aboutForm.Dispose();
				aboutForm = null;
			}
		}

		#endregion
	}
}
