/*
 * Base for wizards that log into a server through a client manager, load the client list and
 * templates, and write one file per client under BackupPath. Settings must be assigned before use,
 * because the login, path and logging members all read from it. GetClientTable and ProcessClient
 * send their queries through Manager, which SilentConnect configures and logs in. Done aborts,
 * logs out and saves Settings. The manager is held in a static field, so all instances share one
 * manager. Subclasses supply the list command, the per-client export and the template settings
 * type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IxtaVik;
using System.Data;
using System.Text.RegularExpressions;
using System.Globalization;
using TelbeNix.Properties;
using System.ServiceModel;
using PelvaTor;

namespace TelbeNix
{
    public abstract class TzXMLWizard
    {
        public DateTime BackupDate = DateTime.Now;

        /// <summary>
        /// Static and shared by every wizard, so constructing another wizard with a different
        /// manager replaces it for all of them.
        /// </summary>
        private static TzBaseClientManager m_manager;
        private bool m_isManagerOwner = true;
        public TzDateFolder CurrentFolder;
        public const string ErrorSourceName = "OBBENIX XML Wizard";
        public static string ErrorLogPath;
		public const string dateFormat = "yyMMdd";

        static TzXMLWizard()
        {
            // The old log file is moved only if the new one does not exist yet, so an existing log
            // at the new path is never overwritten.
            ErrorLogPath = Path.Combine(TzTypesSettings.LogDirectory, "ObbenixXMLWizard.log");
            string oldLogPath = TzTypesSettings.GetAppFileFullPath("XMLWizard.log", null);
            if (File.Exists(oldLogPath) && !File.Exists(ErrorLogPath))
                File.Move(oldLogPath, ErrorLogPath);
		}
        
        #region Constructores, Properties

        public TzXMLWizard(TzBaseClientManager manager, bool isManagerOwner)
        {
            m_isManagerOwner = isManagerOwner;
            InitManager(manager);
		}


		#region Server Informations

        public string Name => "Obbenix XML Wizard";

		#endregion

		#region Login Informations
        
        public string ServerAddress => m_wizardSettings.ServerAddress;

        public bool SystemLogin => m_wizardSettings.IsSysLogin;

        public string UserName => m_wizardSettings.LoginName;

        public string Password => m_wizardSettings.Password;

        public string Passkey
        {
            // Returns null when UsePassKey is off, even if a key is stored. The setter writes the
            // key regardless of that flag.
            get => m_wizardSettings.UsePassKey ? m_wizardSettings.PassKey : null;
            set => m_wizardSettings.PassKey = value;
        }

        public string CertThumbprint => m_wizardSettings.CertThumbprint;

        public bool UseSSL => m_wizardSettings.UseSSL;

        #endregion

		#region Export Informations
        
        public bool UseDateSubFolder => m_wizardSettings.UseDateFolder;

        public string BackupPath => m_wizardSettings.BackupPath ?? string.Empty;

		#endregion

        public string TemplateName => m_wizardSettings.TemplateName ?? string.Empty;

		#region ClientInfo

		private TzDataTable m_clientTable;
		
		public TzDataTable ClientTable => m_clientTable;

		#endregion

		#region Settings

		private TzXMLWizardSettings m_wizardSettings;

		public TzXMLWizardSettings Settings
		{
			get => m_wizardSettings;
			set
			{
				// When both the old and the new settings exist, the outgoing object first gets a
				// clone of its own deleter settings, so it no longer holds the instance it had
				// before.
				if (m_wizardSettings != null && value != null)
					m_wizardSettings.DeleterSettings = m_wizardSettings.DeleterSettings.Clone() as TzFileDeleterSettings;
				m_wizardSettings = value;
			}
		}

		public TzFileDeleterSettings DeleterSettings
		{
			get => m_wizardSettings.DeleterSettings;
            set => m_wizardSettings.DeleterSettings = value;
        }        

        #endregion
		
		#endregion
		
		#region Templates
		public string TypeName => TzLocalization.GetEnumText(Type, false);

        public abstract TzXMLWizardType Type { get; }

        protected abstract TzTemplateSettings OnCreateTemplateSettings();

		private List<TzTemplateSettings> m_templateSettings;

		public List<TzTemplateSettings> TemplateSettings => m_templateSettings;
        
        #endregion

		#region Constructor Properties

		public bool IsManagerOwner => m_isManagerOwner;
        
		public TzBaseClientManager Manager => m_manager;

		/// <summary>
		/// A non-owner never resets. An owner resets when the manager is missing, disconnected or
		/// logged out, or when the address, login name or system-login flag differ. Address and
		/// name are compared case-insensitively after trimming, so " Srv" matches "srv".
		/// </summary>
		private bool ResetRequiered => !m_isManagerOwner ? false : Manager == null || !Manager.IsConnected || !Manager.IsLogined
				|| Manager.ServerAddress.ToLower().Trim() != ServerAddress.ToLower().Trim() || Manager.LoginName.ToLower().Trim() != UserName.ToLower().Trim()
				|| Manager.IsSysLogin != SystemLogin;

        #endregion

        #region Client Methods

        public bool Processable(TzDataRow drClient) => OnGetProcessable(drClient, GetFileName(drClient));
        public DateTime GetFileDate(TzDataRow drClient) => OnGetFileDate(drClient, GetFileName(drClient));

        protected virtual DateTime OnGetFileDate(TzDataRow drClient, string fileName) => DateTime.MinValue;

		protected virtual bool OnGetProcessable(TzDataRow drClient, string fileName) => true;

		protected virtual void OnAfterProcess()
		{

		}

		#endregion

		#region Folder Methods

		/// <summary>
		/// Folder for output files: BackupPath, plus a yyMMdd subfolder of BackupDate when date
		/// folders are on.
		/// </summary>
		public virtual string OnGetFileName()
		{
			string path = BackupPath;
			if (UseDateSubFolder)
				path = Path.Combine(path, BackupDate.ToString(dateFormat));
			return path;
		}

		private void FillTemplates(DataTable dt)
		{
			// With no template rows the list becomes null rather than empty. Otherwise it holds a
			// leading placeholder with an empty GUID and the empty name, then one entry per row,
			// so three rows give four entries.
			if (dt.Rows.Count == 0)
			{
				m_templateSettings = null;
				return;
			}

			m_templateSettings = new List<TzTemplateSettings>();

            var ts = OnCreateTemplateSettings();
			ts.GUID = Guid.Empty;
			ts.Name = TzTypesSettings.Empty;
			m_templateSettings.Add(ts);

			foreach (DataRow templateRow in dt.Rows)
			{
				TzDataRow dr = new TzDataRow(templateRow);
				ts = OnCreateTemplateSettings();
				ts.GUID = dr.Guid;
				// Each template's settings are rebuilt from the row's serialized Data column.
				TzConfigManager.Deserialize(ts, dr[TzTemplateSettingsFilter.Data].StringValue);
				m_templateSettings.Add(ts);
			}
		}

        public virtual List<TzDateFolder> GetFolders()
        {
			List<TzDateFolder> folders = new List<TzDateFolder>();
			// Folders are listed only when date subfolders are used and BackupPath exists;
			// otherwise the list is empty.
			if (!UseDateSubFolder || !Directory.Exists(BackupPath))
				return folders;

			foreach (string path in Directory.GetDirectories(BackupPath))
			{
				bool isValidDir = false;

				string name = Path.GetFileName(path);

				DateTime folderDate = DateTime.MinValue;
				// Six-digit names are read as yyMMdd in the 2000s, so "240305" gives year 2024. An
				// impossible value such as month 13 throws inside the try, and the date stays
				// MinValue.
				if (name.Length == 6)
				{
					try
					{
						Match m = Regex.Match(name, @"(?<Year>\d\d)(?<Month>\d\d)(?<Day>\d\d)");
						if (m.Success)
						{
							folderDate = new DateTime(2000 + int.Parse(m.Groups["Year"].Value), int.Parse(m.Groups["Month"].Value), int.Parse(m.Groups["Day"].Value));
							isValidDir = true;
						}
					}
					catch
					{ }					
				}

				// Any folder without a parsed date falls back to its last write time and is kept,
				// marked as not a valid date folder.
				if (folderDate == DateTime.MinValue)
				{
					DirectoryInfo dirInfo = new DirectoryInfo(path);
					folderDate = dirInfo.LastWriteTime;
				}
				
				folders.Add(new TzDateFolder(path, folderDate, UseDateSubFolder, isValidDir));
				// CurrentFolder ends up as the last folder enumerated.
				CurrentFolder = folders[folders.Count - 1];
			}
			return folders;
        }

		#endregion

		#region File Methods

		private string GetFileName(TzDataRow drClient)
		{
			// Full path: folder, then the name built from the trimmed abbreviation and friendly
			// name, then ".zip" or ".xml" from UseZIPArchive.
			return Path.Combine(OnGetFileName(), TzUtils.CreateClientXMLName(drClient[TzClientFilter.Abbreviation].StringTrimValue, drClient[TzClientFilter.FriendlyName].StringTrimValue) + (Settings.UseZIPArchive ? ".zip" : ".xml"));
		}
		
		#endregion

		#region Base Functionality

		#region Export

		public TzCommandError ProcessClient(TzDataRow drClient)
        {
			TzCommandError ce = TzCommandError.OK;
			// A client that is not processable returns OK without any export. An exception from
			// the export is shown as an error and also leaves the result at OK.
			if (Processable(drClient))
			{
				try
				{
					ce = OnProcessClient(drClient[TzClientFilter.Guid].GuidValue, GetFileName(drClient));
					if (ce != TzCommandError.OK)
						return ce;					
				}
				catch (Exception ex)
				{
                    ShowError(ex.Message);
				}
			}
			return ce;
        }

        public abstract TzCommand ClientListCommand { get; }
        public abstract TzCommandError OnProcessClient(Guid clientGUID, string fileName);
		
		#endregion

		#region Import
		public bool GetClientTable()
        {
			TzQuery q = new TzQuery(ClientListCommand);

			TzQuery result = Manager.ProcessQuery(q);
			DataTable dt = null;

			// On failure the error is shown and false is returned, leaving ClientTable and
			// TemplateSettings unchanged.
			if (result.Result == TzCommandError.OK)
				dt = result.DS.Tables["Client"].Copy();
			else
			{
				ShowError(result);
				return false;
			}
            if (dt == null)
                return false;
            // Both tables are copied before the query objects are disposed below.
            FillTemplates(result.DS.Tables["TemplateSettings"].Copy());

            q.Dispose();
			result.Dispose();

			m_clientTable = new TzDataTable(dt);
            return true;
		}
		#endregion

		#endregion

		#region Error Methods

		public void ShowError(string message) => m_wizardSettings.LogManager.ShowError(message);

		public void ShowError(TzQuery query)
        {
			string cmd;
			string error;
			string trace;

            // Only the error text and the command are logged; the trace is discarded.
            query.GetErrorMessage(out cmd, out error, out trace);
			
			m_wizardSettings.LogManager.ShowError(new TzLogItem(error, cmd));
        }

		#region Log

		public void LogMessage(string message, bool withDate) => m_wizardSettings.LogManager.WriteLog(new TzLogItem(message, string.Empty, withDate));

        public void LogMessage(string message)
        {
            LogMessage(message, false);
        }

        #endregion

        #endregion

        #region General Methods

        public bool SilentConnect()
        {
            // The manager is reconfigured and reconnected only when a reset is needed; otherwise
            // the current login state is simply reported.
            if (ResetRequiered)
            {
                Reset();

				Manager.ServerAddress = ServerAddress;
				Manager.IsSysLogin = SystemLogin;
				Manager.LoginName = UserName;
				Manager.Password = Password;
				Manager.PassKey = Passkey;
                Manager.UseSSL = UseSSL;
				Manager.CertThumbprint = CertThumbprint;
                Manager.WithGUI = false;
                if (!Manager.ConnectAndLogin(out string loginMessage))
                {
                    // A failed login clears the pass key stored in settings and shows the returned
                    // message.
                    Passkey = null;
					ShowError(loginMessage);
				}
            }

			return Manager.IsLogined;
        }
		
		public void Done(bool withExit)
		{
			// A running operation is aborted even when this wizard does not own the manager.
			// Logout, disconnect and close happen only for the owner. Settings are saved in every
			// case.
			if (Manager != null && Manager.IsProcessing)
				Manager.Abort();
			if (m_isManagerOwner)
			{
				if (Manager.IsLogined)
					Manager.Logout();
				if (Manager.IsConnected)
					Manager.Disconnect(false);
				if (withExit)
					Manager.Close();
			}

			Settings.Save(false, null);
		}

        public bool GetFolderDate(string folderName, out DateTime folderDate)
        {
			try
			{
				// Only an exact six-digit yyMMdd name parses, using the invariant culture. Any
				// failure yields MinValue and false instead of an exception.
				folderDate = DateTime.ParseExact(folderName, new string[] { TzXMLWizard.dateFormat }, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
				return true;
			}
			catch
			{
				folderDate = DateTime.MinValue;
				return false;
			}
		}

		public void AfterProcess()
		{
			OnAfterProcess();
		}

        /// <summary>
        /// Passes the current manager back in, so a new one is created only when none exists.
        /// </summary>
        public void InitManager() => InitManager(m_manager);

        public void InitManager(TzBaseClientManager manager)
        {
            m_manager = manager;
            if (m_manager == null)
            {
                m_manager = new TzBaseClientManager(true, true);
            }
        }

        public void DoneManager()
        {
            if (m_manager != null)
            {
                if (m_manager.IsLogined)
                    m_manager.Logout();
                if (m_manager.IsConnected)
                    m_manager.Disconnect(false);
            }
        }

        /// <summary>
        /// Because InitManager keeps a non-null manager, a reset logs out and disconnects the same
        /// manager object rather than replacing it.
        /// </summary>
        public void Reset()
        {
            DoneManager();

            InitManager();
        }

		#endregion
	}
}
