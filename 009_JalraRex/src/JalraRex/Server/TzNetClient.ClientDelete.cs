using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;
using JalraRex.MasterDB;
using TelbeNix;
using ObbenixUtils = IxtaVik.TzUtils;

namespace JalraRex
{
    /// <summary>
    /// Mandanten löschen (CMD_CLIENT_DELETE), prüfen (CMD_CLIENT_VERIFY) und kopieren (CMD_CLIENT_CLONE), geschickt von 015
    /// PelvaTor (Mandantenliste, Menü Mandant). bllDeleteClient, bllVerifyClient und bllCloneClient sind aus
    /// JalraRex/Services/sqlhelper/client/TzNetClient.cs hierher verschoben; DeleteClient steht in
    /// S_LIB/TzRemoteClient/TzNetClient.DeleteClient.cs, RemoveDBIfNoClients in JalraRex/Classes/TzNetClient.DBDelete.cs.
    /// </summary>
    public partial class TzNetClient
    {
        //--------------------------------------------------------------------------
        internal TzCommandError bllDeleteClient()
        {
            // check out input data
            if ((err = CheckOnInputValues(ds_in, "Client", -1, "GUID", "System.Guid", "removeDMS", "System.Boolean")) != TzCommandError.OK)
                return err;
            DataTable
                dtClient = ds_in.Tables["Client"];

            TzAccessArea accessArea = dtClient.Rows.Count == 1 && ClientGUID == (Guid)dtClient.Rows[0]["GUID"]
                ? TzAccessArea.OwnClient
                : TzAccessArea.Clients;

            // Permissions
            if (!Access(accessArea, TzAccessMethod.Delete))
                return TzCommandError.NoPermission;

            HashSet<INetClient> clients = new HashSet<INetClient>();
            HashSet<Guid> clientGUIDs = new HashSet<Guid>();
            Dictionary<string, string> dictUserClient = new Dictionary<string, string>();
            foreach (DataRow drClient in dtClient.Rows)
            {
                var clientGUID = (Guid)drClient["GUID"];
                clientGUIDs.Add(clientGUID);

                var findClients = Server.FindClientsByClientGUID(clientGUID);
                foreach (var foundClient in findClients)
                {
                    if (!clients.Contains(foundClient))
                    {
                        clients.Add(foundClient);
                    }
                }
            }
            List<UserAccount> users = sqlHelper.UserAccounts
                .Where(x =>
                            {
                                bool contains = clientGUIDs.Contains(x.currClientGUID);
                                if (contains)
                                {
                                    dictUserClient.Add(x.login, sqlHelper.ClientCache[x.currClientGUID][TzClientFilter.Name].StringTrimValue);
                                }
                                return contains;
                            })
                .ToList();

            foreach (var user in users)
            {
                if (!Login.EqualNoCase(user.login)
                    && Server.CheckIsLogined(user.login))
                {
                    return AddErrorMessage(TzLocalization.CreateText(510024, "This client '{0}' is in process of user '{1}' and can not be deleted.",
                            dictUserClient[user.login], user.name));
                }
            }

            // update
            foreach (DataRow drClient in dtClient.Rows)
            {
                var clientGUID = drClient.GetSafeValue("GUID", Guid.Empty);
                var withRemoveDMS = drClient.GetSafeValue("removeDMS", false);

                // delete client
                err = DeleteClient(clientGUID, out TzDataRow clientRow);
                if (err != TzCommandError.OK)
                    goto Exit;

                //sql commit/rollback
                err = sqlHelper.DoneSQL(err);
                if (err != TzCommandError.OK)
                    goto Exit;

                DradeRen
                    tdFoundDB = sqlHelper.GetDB(clientRow[TzClientFrnFilter.FBDatabase].StringTrimValue);
                if (tdFoundDB != null)
                    RemoveDBIfNoClients(tdFoundDB);

                // remove DMSTransactionFiles
                if (withRemoveDMS)
                    OnTransactionFileManager.DeletePath(Server.Settings.Current.ArchivePath, clientRow[TzClientFilter.Name].StringValue);

            }

            // set user default client
            foreach (var user in users)
            {
                Guid userClientGUID = Guid.Empty;
                err = SetDefaultClient(ref userClientGUID, user.login);
                if (err != TzCommandError.OK)
                    goto Exit;
            }

            foreach (var client in clients)
            {
                client.SendGlobalClients(this);
            }
            return TzCommandError.OK;

        // return error code
        Exit:
            return err;
        }

        internal TzCommandError bllVerifyClient()
        {
            TzCommandError
                cmdError = CheckOnInputValues(ds_in, "VerifySettings", 1, "toVerify", "System.Boolean");
            if (cmdError != TzCommandError.OK)
                return cmdError;

            if ((bool)ds_in.Tables["VerifySettings"].Rows[0]["toVerify"])
            {
                TzExportSettings
                    exportSettings = new TzExportSettings
                    {
                        ExportKind = TzExportKind.Self | TzExportKind.Datafile,
                        TableFilter = TzTypesSettings.DefaultTableFilter ^ TzTable.Client,
                        SystemDataState = System.Windows.Forms.CheckState.Indeterminate // CheckState.All: die Tabellen des Filters
                    };

                TzDataManager
                    dataManager = new TzDataManager(this, false)
                    {
                        isClientVerify = true,
                        withValidation = false,
                        clientID = ClientID,
                        systemDataState = IxtaVik.Shared.CheckState.Indeterminate
                        // docHandlingKind None (anderes Schema): die Vorgabe des TzDataManager
                    };

                using (DataSet exportDataSet = new DataSet())
                {
                    cmdError = dataManager.Export(exportSettings, exportDataSet);
                    if (cmdError != TzCommandError.OK)
                    {
                        return cmdError;
                    }

                    cmdError = dataManager.Import(TzImportKind.Self | TzImportKind.Datafile, exportSettings.TableFilter, exportDataSet, false);
                    if (cmdError != TzCommandError.OK)
                    {
                        return cmdError;
                    }

                }
            }

            TzDBManager
                dbm = new TzDBManager(this) { Table = TzTable.Client };
            dbm.DataRow[TzClientFilter.ClientVersion].Value = ObbenixUtils.GetFileVersion();
            dbm.UpdFlt = dbm.UpdFlt.Empty | TzClientFilter.ClientVersion;
            dbm.Criteria.Add(TzClientFilter.ClientGUID, TzSQLOperator.EqualTo, ClientGUID);
            cmdError = dbm.dbUpdate();
            if (cmdError != TzCommandError.OK)
            {
                return cmdError;
            }
            cmdError = ClientHelper.RefreshClientCache(this, ClientGUID, null, null, null);
            return cmdError;
        }

        internal TzCommandError bllCloneClient()
        {
            TzCommandError cmdError = CheckOnInputValues(ds_in, "Client", 1, "clientGUID", "System.Guid");
            if (cmdError != TzCommandError.OK)
            {
                return cmdError;
            }

            Guid clientGUID = (Guid)TZ_CI.ds_in.Tables["Client"].Rows[0]["clientGUID"];
            TzDataRow foundClientRow;
            DradeRen db = sqlHelper.FindDB(clientGUID, out foundClientRow);
            if (db == null) // FindDB gibt hier immer eine Zeile, ohne Mandanten keine Datenbank
            {
                return TzCommandError.ClientNotFound;
            }

            TzDataRow foundUserClientRow = sqlHelper.FindUserClient(Login, clientGUID);
            if (foundUserClientRow == null)
            {
                return TzCommandError.NoPermission;
            }

            cmdError = sqlHelper.InitSQL(db, withTran: true);
            if (cmdError != TzCommandError.OK)
            {
                return cmdError;
            }

            using (DataSet dstObbenixData = TzTypesSettings.CreateDS(false))
            {
                TzExportSettings exportSettings = new TzExportSettings
                {
                    ExportKind = TzExportKind.Self | TzExportKind.Update,
                    SystemDataState = System.Windows.Forms.CheckState.Indeterminate // CheckState.All: die Tabellen des Filters
                };
                TzDataManager dataMgr = new TzDataManager(this, false)
                {
                    withValidation = false,
                    clientID = foundClientRow.ID
                };
                cmdError = dataMgr.Export(exportSettings, dstObbenixData);
                if (cmdError != TzCommandError.OK)
                {
                    return cmdError;
                }
                var clientName = (string)dstObbenixData.Tables["Client"].Rows[0]["name"];
                var copyText = LocalizeString(520111, "_copy");
                var newName = clientName + copyText;
                if (clientName.Contains(copyText))
                {
                    var copyTextIndex = clientName.LastIndexOf(copyText);
                    if (copyTextIndex > 0)
                    {
                        var clearedName = clientName.Substring(0, copyTextIndex);
                        var value = 1;
                        var number = copyTextIndex + copyText.Length;
                        if (number < clientName.Length && int.TryParse(clientName.Substring(number, clientName.Length - number), out value))
                        {
                            value++;
                        }

                        do
                        {

                            newName = clearedName + copyText + value;
                            var isFound = sqlHelper.ClientCache.Clients.Any(c => c[TzClientFilter.Name].StringTrimValue.StartsWith(newName));
                            if (isFound == false)
                            {
                                break;
                            }
                            value++;
                        } while (value < int.MaxValue);
                    }
                }

                dstObbenixData.Tables["Client"].Rows[0]["name"] = newName;
                dstObbenixData.Tables["UserClient"].Rows[0]["useTordaVo"] = false;
                dstObbenixData.Tables["UserClient"].Rows[0]["useEInvoice"] = false;
                dstObbenixData.Tables["UserClient"].Rows[0]["useDocuWare"] = false;

                cmdError = dataMgr.Import(TzImportKind.Self | TzImportKind.Update, exportSettings.TableFilter, dstObbenixData, false);
                if (cmdError != TzCommandError.OK)
                {
                    return cmdError;
                }

                OnTransactionFileManager.CopyPath(Server.Settings.Current.ArchivePath, clientName, newName);

                TzDBManager dbMgr = sqlHelper.DBM;
                dbMgr.Table = TzTable.Client;
                dbMgr.UpdFlt = dbMgr.UpdFlt.Empty | TzClientFilter.LastEdit | TzClientFilter.ClientVersion;
                dbMgr.DataRow[TzClientFilter.ClientVersion].Value = ObbenixUtils.GetFileVersion();
                dbMgr.DataRow[TzClientFilter.LastEdit].Value = DateTime.Now;
                dbMgr.Criteria.Add(TzClientFilter.ID, TzSQLOperator.EqualTo, dataMgr.clientID);

                cmdError = dbMgr.dbUpdate();

                if (cmdError != TzCommandError.OK)
                {
                    return cmdError;
                }
            }

            GetDBInfo(ref db, true, false, true);
            return cmdError;
        }
    }
}
