using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Datenbank prüfen für den Server-Agenten (CMD_SYSTEM_CHECK_DB, 013 TzServerAgent.CheckDB, 026 DBManagementControl), aus
    /// TzNetClient.cs daneben hierher verschoben: der Rest jener Datei ist noch nicht im Build. CheckDatabase
    /// (TRUNK/JALRAREX/Server/TzNetClient.cs) braucht noch UpdateDatabase, UpdateReports und UpdateClients: an seiner Stelle die
    /// Prüfung beim Start des Servers (eine Datenbank der Instanz, Tabelle Init) oder CheckDatabaseVersion (andere Datenbanken).
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError bllCheckDatabase()
        {
            bool doClientDependent = false;
            DradeRen dradeRen = new DradeRen();
            // Tabelle "Init" (TzTable.Init des Originals: der Tabellenname; TzTable kennt hier nur Tabellen der Datenbank)
            if (ds_in.Tables.Contains("Init"))
            {
                doClientDependent = true;
                string id = ds_in.Tables["Init"].Rows[0]["dbID"].ToString();
                dradeRen = InstanceSettings.DBSettings[id];
            }
            if (ds_in.Tables.Contains("ServerSettings"))
            {
                DradeRen settings = DradeRen.FromXML((string)ds_in.Tables["ServerSettings"].Rows[0]["dbSettings"]);
                settings.CopyFieldsTo(dradeRen, false);
            }

            if (ds_in.Tables.Contains("Settings"))
            {
                string id = (string)ds_in.Tables["Settings"].Rows[0]["dbID"];
                dradeRen = sqlHelper.dbCache[id];
            }

            if (dradeRen == null)
            {
                return TzCommandError.DBSettingsNotLoaded;
            }

            string errStr = string.Empty;
            try
            {
                sqlHelper.ignoreStrongLock = doClientDependent;
                // die Prüfung der Verbindungen anderer Server (sysprocesses, nur ohne eingeschaltete Datenbank) gehört zu CheckDatabase
                if (doClientDependent)
                {
                    // CheckDatabase mit initCache und inform: nur eine eingeschaltete Datenbank der Instanz
                    if (dradeRen.IsInactive)
                    {
                        err = TzCommandError.DB_IS_INACTIVE;
                        return err;
                    }
                    err = CheckDatabaseAsAtStart(dradeRen, dradeRen);
                    dradeRen.Error = err;
                    dradeRen.Message = err == TzCommandError.OK ? string.Empty : TzErrorProvider.ErrorMessage(err);
                    InformDBInfo(dradeRen);
                    return err;
                }
                err = CheckDatabaseVersion(dradeRen, out errStr);
                return err;
            }
            finally
            {
                if (err != TzCommandError.OK && string.IsNullOrEmpty(errStr))
                {
                    errStr = TzErrorProvider.ErrorMessage(err);
                }

                AddErrorMessage(errStr);
            }
        }
    }
}
