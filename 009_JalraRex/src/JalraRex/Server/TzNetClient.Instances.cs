using System;
using System.Collections.Generic;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Verwaltung der Instanzen und der SQL-Datenbanken über den Server-Client (Einstellungsdialoge von FenvaVik und CLib)
    /// </summary>
    public partial class TzNetClient
    {
        #region IObbenixInstanceQueryManager

        DradeRen FirstDatabase
        {
            get { return InstanceSettings.DBSettings.Databases.FirstOrDefault() ?? new DradeRen(); }
        }

        public string SqlInstance { get { return FirstDatabase.Instance; } }
        public string SqlLogin { get { return FirstDatabase.Login; } }
        public string SqlPassword { get { return FirstDatabase.Password; } }
        public bool SqlSSPI { get { return FirstDatabase.SSPI; } }

        public List<ObbenixInstance> GetInstances()
        {
            return ObbenixInstanceHelper.GetInstances();
        }

        /// <summary>
        /// Prüft einen neuen Instanznamen: nicht leer, nur Buchstaben und Ziffern, noch nicht vergeben; gibt ihn in Grossbuchstaben zurück
        /// </summary>
        public string CheckInstanceName(string name, out string errorMessage)
        {
            errorMessage = null;
            name = (name ?? string.Empty).Trim().ToUpper();
            if (name.Length == 0 || !name.All(char.IsLetterOrDigit))
                errorMessage = TzLocalization.CreateText(261620, "Invalid instance name");
            else if (GetInstances().Any(i => i.NameIs(name)))
                errorMessage = TzLocalization.CreateText(261621, "Instance already exists");
            return errorMessage == null ? name : null;
        }

        public void NewInstance(ObbenixInstance instance, out string errorMessage)
        {
            errorMessage = null;
            CheckInstanceName(instance.Name, out errorMessage);
            if (errorMessage != null)
                return;
            var settings = TzSettings.LoadSettings<TzServerSettings>(true, null, false);
            settings.NewInstance(instance);
        }

        public bool EditInstance(string name, ref string aliasName, bool autoStart, bool portable, string setupPath, out string errorMessage)
        {
            errorMessage = null;
            var settings = TzSettings.LoadSettings<TzServerSettings>(true, null, false);
            var instance = settings[name];
            if (instance == null)
            {
                errorMessage = TzLocalization.GetEnumText(TzCommandError.GLOBAL_LOGIN_INSTANCE_NOT_EXIST);
                return false;
            }
            instance.AliasName = aliasName = string.IsNullOrWhiteSpace(aliasName) ? instance.Name : aliasName.Trim();
            instance.AutoStart = autoStart;
            instance.Portable = portable;
            instance.SetupPath = setupPath ?? string.Empty;
            settings.SaveInstance(instance);
            return true;
        }

        public bool RemoveInstance(string name, bool deleteDB, bool deleteFiles, out string errorMessage)
        {
            errorMessage = null;
            var settings = TzSettings.LoadSettings<TzServerSettings>(true, null, false);
            var instance = settings[name];
            if (instance == null)
            {
                errorMessage = TzLocalization.GetEnumText(TzCommandError.GLOBAL_LOGIN_INSTANCE_NOT_EXIST);
                return false;
            }
            if (deleteDB)
                foreach (var db in instance.DBSettings.Databases)
                    if (!DeleteDB(db, out errorMessage))
                        return false;
            settings.RemoveInstance(name);
            return true;
        }

        public bool StartInstance(string name, out string errorMessage)
        {
            return ObbenixInstanceHelper.StartInstance(name, out errorMessage);
        }

        public bool StopInstance(string name, out string errorMessage)
        {
            return ObbenixInstanceHelper.StopInstance(name, out errorMessage);
        }

        #endregion

        #region IDBQueryManager

        /// <summary>
        /// Führt eine Aktion mit einer Verbindung zum SQL Server der Datenbank aus; Rückgabe: Fehlermeldung oder null
        /// </summary>
        static string WithSqlServer(DradeRen db, Func<TzSQLManager, string> action)
        {
            using (var sql = new TzSQLManager())
            {
                string msg = sql.Connect(db.Instance, db.SSPI, db.Login, db.Password);
                if (msg != null)
                    return msg;
                try
                {
                    return action(sql);
                }
                finally
                {
                    sql.Disconnect();
                }
            }
        }

        public List<string> GetSQLInstances(bool useCache, out string msg)
        {
            msg = null;
            using (var sql = new TzSQLManager())
                return sql.FastListAvailableSQLServers();
        }

        public List<string> GetSQLDatabases(DradeRen db, out string dbPath, out string backupPath, out bool? isLocal, out string msg)
        {
            dbPath = backupPath = null;
            isLocal = null;
            List<string> list = null;
            msg = WithSqlServer(db, sql =>
            {
                list = sql.ListInstalledDatabases(true);
                return null;
            });
            return list ?? new List<string>();
        }

        /// <summary>
        /// Prüft die gewählte Datenbank: OK, wenn es sie auf dem SQL Server gibt (wie der Agent und TzFormCreateDB es
        /// erwarten). TzSQLManager.ExistDB meldet eine bestehende Datenbank mit einer Meldung (DBEXISTERROR), eine
        /// fehlende mit null.
        /// </summary>
        public TzCommandError CheckDB(DradeRen db, out string msg)
        {
            bool exists = false;
            msg = WithSqlServer(db, sql =>
            {
                exists = sql.ExistDB(db.Database) != null;
                return null;
            });
            if (msg != null)
                return TzCommandError.ceSQLError;
            if (!exists)
            {
                msg = TzLocalization.GetEnumText(TzCommandError.SERVER_DB_NOT_EXIST);
                return TzCommandError.SERVER_DB_NOT_EXIST;
            }
            return TzCommandError.OK;
        }

        public bool CreateDB(DradeRen db, out string msg)
        {
            msg = WithSqlServer(db, sql => sql.CreateDradeRen(db.Database, db.IsDefaultPath, db.UseScript, db.DataPath, db.LogPath, true, db.IncludeTemplateClients));
            return msg == null;
        }

        public bool DeleteDB(DradeRen db, out string msg)
        {
            msg = WithSqlServer(db, sql => sql.DeleteDB(db.Database));
            return msg == null;
        }

        public bool CheckConnectionToDB(DradeRen db, out string msg)
        {
            msg = WithSqlServer(db, sql => null);
            return msg == null;
        }

        #endregion
    }
}
