using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using RenvaVex;
using IxtaVik;

namespace TelbeNix
{
    /// <summary>
    /// Anmeldung an ein DMS (Anmeldeteil eines DMS-Profils). Die Anmeldung macht der Server
    /// (CMD_FILE_MANAGER_GET_FILES_SETTINGS): er meldet sich mit den allgemeinen Einstellungen des Profils
    /// beim DMS an und liefert dessen Ablagen (Listen, Tresore, Masken, Kategorien) als Datei-Einstellungen.
    /// Die Steuerelemente der Anbieter (EloLoginControl, MFilesLoginControl, ...) lesen und schreiben
    /// die Einstellungen in OnGetSettings/OnSetSettings.
    /// </summary>
    public class DMSLoginControl : UserControl
    {
        #region Felder

        private readonly IQueryManager _queryManager;
        private DMSProfileSettings _settings;

        /// <summary>
        /// Ablagen des DMS aus der letzten Anmeldung
        /// </summary>
        protected List<IDMSFileSettings> _fileSettings = new List<IDMSFileSettings>();

        #endregion

        #region Konstruktoren

        protected DMSLoginControl()
        {
        }

        public DMSLoginControl(IQueryManager queryManager, DMSProfileSettings settings)
        {
            _queryManager = queryManager;
            _settings = settings;
        }

        #endregion

        #region Eigenschaften und Ereignisse

        /// <summary>
        /// Nach jeder Anmeldung (gelungen oder nicht)
        /// </summary>
        public event EventHandler OnRelogin;

        /// <summary>
        /// Die letzte Anmeldung ist gelungen
        /// </summary>
        public bool Logined { get; private set; }

        /// <summary>
        /// Lokalisierungs-ID der Überschrift der Ablagenliste (Tresore, Masken, Kategorien, ...)
        /// </summary>
        public virtual string ListTitle => string.Empty;

        /// <summary>
        /// Profil mit den Werten der Steuerelemente
        /// </summary>
        public DMSProfileSettings Settings
        {
            get
            {
                if (_settings != null)
                    OnGetSettings(_settings);
                return _settings;
            }
            set
            {
                _settings = value;
                LoginReset();
                if (_settings != null)
                    OnSetSettings(_settings);
            }
        }

        #endregion

        #region Anmeldung

        /// <summary>
        /// Meldet sich (neu) beim DMS an und holt dessen Ablagen
        /// </summary>
        /// <param name="silent">keine Fehlermeldung zeigen</param>
        public void Relogin(bool silent)
        {
            if (_settings == null || _queryManager == null)
                return;

            OnGetSettings(_settings);
            OnBeforeLogin();
            try
            {
                LoginReset();
                using (TzQuery sendQuery = new TzQuery(this, TzCommand.CMD_FILE_MANAGER_GET_FILES_SETTINGS))
                {
                    DataTable dt = sendQuery.DS.Tables.Add("Settings");
                    dt.Columns.Add("dmsSettings", typeof(string));
                    dt.Rows.Add(RenvaVex.Settings.Serialize<DMSProfileSettings>(_settings));

                    using (TzQuery result = _queryManager.ProcessQuery(sendQuery, false))
                    {
                        if (result.Result != TzCommandError.e_0_OK)
                        {
                            if (!silent)
                                result.ShowMessage(FindForm());
                            return;
                        }

                        // Der Server gibt die allgemeinen Einstellungen nach der Anmeldung zurück
                        DataTable dtSettings = result.DS.Tables["Settings"];
                        if (dtSettings != null && dtSettings.Rows.Count > 0)
                        {
                            var general = RenvaVex.Settings.Deserialize<IDMSGeneralSettings>(dtSettings.Rows[0]["dmsSettings"].ToString());
                            if (general != null)
                                _settings.GeneralSettings = general;
                        }

                        DataTable dtFiles = result.DS.Tables["FileSettings"];
                        if (dtFiles != null)
                        {
                            foreach (DataRow row in dtFiles.Rows)
                            {
                                var fileSettings = RenvaVex.Settings.Deserialize<IDMSFileSettings>(row["fileSettings"].ToString());
                                if (fileSettings != null)
                                    _fileSettings.Add(fileSettings);
                            }
                        }
                        Logined = true;
                    }
                }
            }
            finally
            {
                OnAfterLogin();
                OnRelogin?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Vergisst die letzte Anmeldung
        /// </summary>
        public void LoginReset()
        {
            Logined = false;
            _fileSettings.Clear();
        }

        #endregion

        #region Überschreibbare Teile

        /// <summary>
        /// Werte der Steuerelemente in das Profil schreiben
        /// </summary>
        protected virtual void OnGetSettings(DMSProfileSettings settings)
        {
        }

        /// <summary>
        /// Werte des Profils in die Steuerelemente schreiben
        /// </summary>
        protected virtual void OnSetSettings(DMSProfileSettings settings)
        {
        }

        protected virtual void OnBeforeLogin()
        {
            Cursor = Cursors.WaitCursor;
        }

        protected virtual void OnAfterLogin()
        {
            Cursor = Cursors.Default;
        }

        #endregion
    }
}
