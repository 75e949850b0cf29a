using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Datenbank prüfen (CMD_SYSTEM_CHECK_DB: 013 TzServerAgent.CheckDB, 026 DBManagementControl, beim Start des Servers
    /// bllInitServerInstance mit der Tabelle Init), aus TzNetClient.cs daneben hierher verschoben: der Rest jener Datei ist noch
    /// nicht im Build. Die Prüfung selbst ist CheckDatabase (TRUNK/JALRAREX/Server/TzNetClient.cs), mit einem internen Client
    /// (CheckDatabaseInternal, JalraRex/Classes/TzNetClient.ActivateDB.cs).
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
                DradeRen iSettingsDB = InstanceSettings.DBSettings.GetDB(dradeRen.ID);
                bool disableChecking = iSettingsDB == null || iSettingsDB.IsInactive || !Server.IsRunning;
                err = CheckDatabaseInternal(dradeRen, ds_out, out errStr, doClientDependent, doClientDependent, false, false, null, disableChecking);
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
