using System;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Mandantenmigration, erster Schritt (GetCDInstances = CMD_SYSTEM_DB_MIGRATION_INIT, 013 TzFormMain.Migrate vor
    /// TzFormDBClientMigration): die Mandanten der Instanz mit ihrer Datenbank und die Datenbankeinstellungen; aus TzNetClient.cs
    /// daneben hierher geteilt (der Rest jener Datei ist noch nicht im Build).
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError bllDatabaseMigrationInit()
        {
            TzCommandError err = TzCommandError.OK;

            var orderedClients = sqlHelper.ClientCache.Clients
                .OrderBy(x => x[TzClientFrnFilter.dbID].StringTrimValue)
                .ToList()
                .OrderBy(x => x[TzClientFilter.name].StringTrimValue)
                .ToList();
            DataTable dt_Client = new DataTable("Client");
            dt_Client.Columns.Add("clientGUID", typeof(Guid));
            dt_Client.Columns.Add("name", typeof(string));
            dt_Client.Columns.Add("code", typeof(string));
            dt_Client.Columns.Add("dbID", typeof(string));
            orderedClients.ForEach(c => { dt_Client.Rows.Add(c[TzClientFilter.GUID].GuidValue, c[TzClientFilter.name].StringTrimValue, c[TzClientFilter.code].StringTrimValue, c[TzClientFrnFilter.dbID].StringTrimValue); });
            AddOutTable(dt_Client);

            var dbSettings = InstanceSettings.DBSettings.ToXML();
            DataTable dt_DB = new DataTable("DB");
            dt_DB.Columns.Add("dbSettings", typeof(string));
            dt_DB.Rows.Add(dbSettings);
            AddOutTable(dt_DB);
            return err;
        }
    }
}
