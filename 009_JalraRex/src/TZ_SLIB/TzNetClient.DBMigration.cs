using System;
using System.Data;
using System.Linq;
using IxtaVik;
using System.Windows.Forms;
using TelbeNix;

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

        internal TzCommandError bllDatabaseMigration()
        {
            DataTable dt = ds_in.Tables["Settings"];
            if (dt == null || dt.Rows.Count != 1)
            {
                return ErrorHelper.InvalidInputTableName("Settings");
            }
            else
            {
                Guid clientGUID = (Guid)dt.Rows[0]["clientGUID"];
                if (sqlHelper.ClientCache[clientGUID] == null)
                {
                    return TzCommandError.ClientNotFound;
                }
                else
                {
                    TzCommandError err;

                    DradeRen tgtDB = DradeRen.FromXML((string)dt.Rows[0]["dbSettings"]);
                    tgtDB.isNew = (bool)dt.Rows[0]["isNew"];

                    // Zieldatenbank: eine neue wird angelegt (mit Daten), eine der Instanz noch unbekannte angemeldet und geprüft,
                    // wie ImportClient in JalraRex/TzNetClient.ClientImportExport.cs es für eine Sicherung in eine Datenbank tut (das ImportClient dieses Builds tut es nicht)
                    if (!InstanceSettings.DBSettings.IsDBExists(tgtDB))
                    {
                        if (tgtDB.isNew)
                        {
                            string msg;
                            tgtDB.WithData = true;
                            err = DBCreate(tgtDB, out msg, false);
                            if (err != TzCommandError.OK)
                            {
                                return AddErrorMessage(msg);
                            }
                        }
                        InstanceSettings.DBSettings.AddDB(tgtDB, true);
                        err = ActivateDB(tgtDB, true, false, false, null, true);
                        if (err != TzCommandError.OK)
                        {
                            InstanceSettings.DBSettings.RemoveDB(tgtDB);
                            return err;
                        }
                        ServiceLocator.SettingsProvider.SaveInstanceSettings(InstanceSettings, OnServerSettingsChanged);
                    }

                    err = SetClient(clientGUID);
                    if (err != TzCommandError.OK)
                    {
                        return err;
                    }

                    DradeRen srcDB = null;
                    int tgtIdx;
                    srcDB = sqlHelper.FindDB(clientGUID, out tgtIdx);
                    if (srcDB == null)
                    {
                        return TzCommandError.DBSettingsNotLoaded;
                    }
                    // Die Berichtssprachen der Benutzer (repLanguageName) hat UserClient dieses Schemas nicht; ImportClient nimmt an dieser
                    // Stelle die Anmeldungen für die Sitzung auf der Zieldatenbank (ohne: die des Benutzers, der Systembenutzer keine)

                    try
                    {
                        // Database export
                        TzExportSettings srcSettings = new TzExportSettings();
                        srcSettings.ExportKind = TzExportKind.WithSelectedData;
                        srcSettings.SystemDataState = CheckState.Unchecked;
                        srcSettings.isMigration = true;
                        srcSettings.WithUserData = true;

                        TzImportSettings tgtSettings = new TzImportSettings();
                        tgtSettings.isMigration = true;
                        tgtSettings.ImportKind = TzImportKind.WithSelectedData;
                        tgtSettings.WithUserData = true;
                        tgtSettings.SystemDataState = CheckState.Unchecked;

                        using (DataSet ds = new DataSet("Export"))
                        {
                            err = ExportClient(ds, srcSettings);
                            if (err != TzCommandError.OK)
                            {
                                return err;
                            }
                            // Switch to a new GUID for the client being moved
                            string srcClientDataName = IxtaVik.DataRowHelper.GetSafeValue(ds.Tables["Client"].Rows[0], "name", (string)null);
                            Guid oldGuid = DataRowHelper.GetSafeValue<Guid>(ds.Tables["Client"].Rows[0], "GUID");
                            Guid newGuid = Guid.NewGuid();
                            ds.Tables["Client"].Rows[0]["name"] = srcClientDataName + "_migrating";
                            ds.Tables["Client"].Rows[0]["GUID"] = newGuid;
                            // Proceed with the import
                            // (auf der Zieldatenbank: ImportClient dieses Builds öffnet seine Sitzung nur, wenn keine offen ist)
                            err = sqlHelper.InitSQL(tgtDB);
                            if (err != TzCommandError.OK)
                            {
                                return err;
                            }
                            err = ImportClient(ds, tgtDB, tgtSettings);
                            if (err != TzCommandError.OK)
                            {
                                return err;
                            }

                            // We don't want to export/import the source database since it's going to be dropped
                            TzDataRow row;
                            err = DeleteClient(clientGUID, out row);
                            if (err != TzCommandError.OK)
                            {
                                return err;
                            }

                            RemoveDBIfNoClients(srcDB);

                            // Init SQL for the target database again not to use the source database
                            err = sqlHelper.InitSQL(tgtDB);
                            if (err != TzCommandError.OK)
                            {
                                return err;
                            }

                            TzDBManager m = sqlHelper.DBM;
                            // Fix new client GUID
                            m.Table = TzTable.Client;
                            m.DataRow[TzClientFilter.name].Value = srcClientDataName;
                            m.DataRow[TzClientFilter.GUID].Value = oldGuid;
                            m.UpdFlt = m.UpdFlt.Empty | TzClientFilter.name | TzClientFilter.GUID;
                            m.Criteria.Add(TzClientFilter.GUID, TzSQLOperator.Equal, newGuid, true);
                            err = m.dbUpdate();
                            if (err != TzCommandError.OK)
                            {
                                return err;
                            }
                            // Fix the cache
                            sqlHelper.UserClientCache.Delete(newGuid);
                            sqlHelper.ClientCache.Delete(newGuid);

                            // Refresh caches
                            m.Table = TzTable.UserClient;
                            m.AutoSetDBID = true;
                            m.SelFlt = m.SelFlt.All;
                            m.FrnFlt = m.FrnFlt.All;
                            m.Criteria.Add(TzUserClientFrnFilter.clientGUID, TzSQLOperator.Equal, oldGuid, true);
                            err = m.dbSelect(out TzDataTable dt_uc);
                            if (err != TzCommandError.OK)
                            {
                                return err;
                            }

                            m.Table = TzTable.FiscalYear;
                            m.SelFlt = m.SelFlt.All;
                            m.FrnFlt = m.FrnFlt.Empty | TzFiscalYearFrnFilter.Client;
                            m.Order.Add(TzFiscalYearFilter.startDate);
                            m.Order.Add(TzFiscalYearFilter.endDate);
                            err = m.dbSelect(out TzDataTable dt_fy);
                            if (err != TzCommandError.OK)
                            {
                                return err;
                            }

                            m.Table = TzTable.VATPeriod;
                            m.SelFlt = m.SelFlt.All;
                            m.FrnFlt = m.FrnFlt.All;
                            m.Order.Add(TzVATPeriodFilter.startDate); // das Ende (endDate) ist hier keine Spalte
                            err = m.dbSelect(out TzDataTable dt_vp);

                            err = ClientHelper.RefreshClientCache(this, oldGuid, dt_fy, dt_vp, tgtDB);
                            if (err != TzCommandError.OK)
                            {
                                return err;
                            }
                            sqlHelper.UserClientCache.Refresh(dt_uc, false);
                        }
                    }
                    finally
                    {
                        SetClient(Guid.Empty);
                    }
                    return err;
                }
            }
        }
    }
}
