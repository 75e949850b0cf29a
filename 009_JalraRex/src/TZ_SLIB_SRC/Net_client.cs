using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using TelbeNix;
using IxtaVik;
using IxtaVik.Shared;

namespace JalraRex
{
    public partial class TzNetClient : INetClient
    {
        internal TzCommandError bllGetGlobalClients()
        {
            TzCommandError err;

            var user = sqlHelper.UserService.GetUser(Login, sarCheck: false);

            if (user == null)
            {
                return TzCommandError.geMasterDBNoUser;
            }

            bool temporaryClient = false;
            var hasClient = this.ClientGUID;

            if ((sqlHelper.UserClientCache.FindUserClients(user.login, hasClient).Count == 0) ||
                (hasClient == Guid.Empty))
            {
                temporaryClient = true;

                hasClient = Guid.Empty;

                err = SetDefaultClient(ref hasClient, Login);
                if (err != TzCommandError.geNone) return err;
            }

            err = SetClient(hasClient, temporaryClient: temporaryClient);
            if (err != TzCommandError.geNone) return err;

            err = ApplyUserClient(ds_out, false, temporaryClient);
            return err;
        }

        internal TzCommandError bllSetGlobalClient()
        {
            TzCommandError err;

            err = SaveUserConfig();
            if (err != TzCommandError.geNone) return err;

            err = TzDataManager.CheckInputValues(TZ_CI, tableName: "Current", minRows: 1, checkFields: new[] { "currClientGUID" });
            if (err != TzCommandError.geNone) return err;

            var dt = ds_in.Tables["Current"];
            var currClientGUID = (Guid)dt.Rows[0]["currClientGUID"];

            string currClientName = null;
            var isCurrClientName = TzDataManager.CheckOptionalInputValues(TZ_CI, tableName: "Current", minRows: 1, checkFields: new[] { "currClientName" });
            if (isCurrClientName == TzCommandError.geNone)
            {
                currClientName = (string)dt.Rows[0]["currClientName"];
            }

            string currClientPassword = null;
            var isCurrClientPassword = TzDataManager.CheckOptionalInputValues(TZ_CI, tableName: "Current", minRows: 1, checkFields: new[] { "currClientPassword" });
            if (isCurrClientPassword == TzCommandError.geNone)
            {
                currClientPassword = (string)dt.Rows[0]["currClientPassword"];
            }

            if (ClientGUID != Guid.Empty)
            {
                err = sqlHelper.InitSQL(forceNewMasterConnection: true);
                if (err != TzCommandError.geNone)
                    return err;
                try
                {
                    err = SaveClientConfig();
                    if (err != TzCommandError.geNone) return err;

                    err = SaveUserClientConfig();
                    if (err != TzCommandError.geNone) return err;

                    err = sqlHelper.DBM.dbCheckAndDeleteTable(TzDBDataViewManager.GetTempTableName(this));
                    if (err != TzCommandError.geNone)
                        return err;
                }
                finally
                {
                    sqlHelper.DoneSQL(err);
                }
            }

            CurrentView = null;

            err = SetClient(currClientGUID, currClientName, true, currClientPassword);
            if (err != TzCommandError.geNone) return err;

            err = ApplyUserClient(ds_out, false);
            return err;
        }

        internal TzCommandError bllSetGlobalFiscalYear()
        {
            var ds = ds_in;

            _ = ds_out;

            TzCommandError err;

            err = TzDataManager.CheckInputValues(TZ_CI, tableName: "Current", minRows: 1, checkFields: new[] { "currFiscalYearFID" });

            if (err != TzCommandError.geNone) return err;

            var dt = ds.Tables["Current"];
            int currFiscalYearFID = (int)dt.Rows[0]["currFiscalYearFID"];
            DateTime currFiscalYearDateFrom = DateTime.MinValue;
            var isPeriod = TzDataManager.CheckOptionalInputValues(TZ_CI, tableName: "Current", minRows: 1, checkFields: new[] { "currFiscalYearDateFrom" });
            if (isPeriod == TzCommandError.geNone)
            {
                currFiscalYearDateFrom = (DateTime)dt.Rows[0]["currFiscalYearDateFrom"];
            }

            err = SetGlobalFiscalYear(currFiscalYearFID, currFiscalYearDateFrom);
            if (err != TzCommandError.geNone) return err;

            var dt1 = new DataTable("Current");
            dt1.Columns.Add("currFiscalYearFID", typeof(int));
            dt1.Columns.Add("currVatPeriodFID", typeof(int));


            var dr1 = dt1.NewRow();

            dr1["currFiscalYearFID"] = FiscalYearID;
            dr1["currVatPeriodFID"] = VatPeriodID;
            dt1.Rows.Add(dr1);
            AddOutTable(dt1, null);

            return TzCommandError.geNone;
        }

        internal TzCommandError bllSetGlobalVatPeriod()
        {
            TzCommandError err;

            err = TzDataManager.CheckInputValues(TZ_CI, tableName: "Current", minRows: 1, checkFields: new[] { "currVatPeriodFID" });
            if (err != TzCommandError.geNone) return err;

            int currVatPeriodFID = (int)ds_in.Tables["Current"].Rows[0]["currVatPeriodFID"];
            DateTime currVatPeriodDateFrom = DateTime.MinValue;
            var isPeriod = TzDataManager.CheckOptionalInputValues(TZ_CI, tableName: "Current", minRows: 1, checkFields: new[] { "currVatPeriodDateFrom" });
            if (isPeriod == TzCommandError.geNone)
            {
                currVatPeriodDateFrom = (DateTime)ds_in.Tables["Current"].Rows[0]["currVatPeriodDateFrom"];
            }

            err = SetGlobalVatPeriod(currVatPeriodFID, currVatPeriodDateFrom);

            return err;
        }

        internal TzCommandError bllGetSaR()
        {
            TzCommandError err;

            err = TzDataManager.CheckInputValues(this, TzTable.USRGroups,
                // NOTE: Process only single group
                1,
                TzFilter.EmptyFilter
                | TzUserGroupFilter.Name
            );
            if (err != TzCommandError.geNone) return err;

            var dt = new TzDataTable(TzTable.USRGroups, ds_in);
            var dr = dt.Rows[0];
            var usrGroup = sqlHelper.UserGroupService.GetUserGroup(dr[TzUserGroupFilter.Name].StringTrimValue, notFoundErr: false);
            if (usrGroup == null)
            {
                return TzCommandError.geMasterDBNoGroup;
            }

            AddOutTable(usrGroup.Row.ExportToDataTable(), null);

            return err;
        }

        /// <summary>
        /// ! This may trigger SaR resync between clients !
        /// </summary>
        internal TzCommandError bllSetSaR()
        {
            var userGroupName = string.Empty;

            TzCommandError err;

            err = TzDataManager.CheckInputValues(this, TzTable.USRGroups,
                // NOTE: Process only single group
                1,
                TzFilter.EmptyFilter
                | TzUserGroupFilter.Name
                | TzUserGroupFilter.SaR
            );
            if (err != TzCommandError.geNone) return err;

            var dt = new TzDataTable(TzTable.USRGroups, ds_in);
            var dr = dt.Rows[0];
            userGroupName = dr[TzUserGroupFilter.Name].StringTrimValue;
            var usrGroup = sqlHelper.UserGroupService.GetUserGroup(dr[TzUserGroupFilter.Name].StringTrimValue, notFoundErr: false);
            if (usrGroup == null)
            {
                return TzCommandError.geMasterDBNoGroup;
            }

            var sar = new SaR();
            var isSaR = sar.StringToSar(dr[TzUserGroupFilter.SaR].StringValue);
            if (!isSaR)
            {
                return TzCommandError.geBaseFail;
            }

            // NOTE: Do not allow modify admin group SaR
            if (usrGroup.IsAdmin)
            {
                return TzCommandError.geMasterDBAdminSaR;
            }

            usrGroup.sar = sar.SarToString();
            sqlHelper.UserGroupService.SaveUserGroup(usrGroup, TzFilter.EmptyFilter | TzUserGroupFilter.SaR);

            var clientsToResync = new List<INetClient>();

            foreach (MasterDB.UserAccount usrAccount in sqlHelper.UserAccounts.Where(x => x.UserGroupName.AsMDBLogin() == userGroupName.AsMDBLogin()).ToList())
            {
                foreach (INetClient client in Server.FindClientsByUserID(usrAccount.login))
                {
                    var tzClient = client as TzNetClient;
                    tzClient.SAR = new SaR(usrGroup.sar);

                    if (!clientsToResync.Contains(tzClient))
                    {
                        clientsToResync.Add(tzClient);
                    }
                }
            }

            foreach (var client in clientsToResync)
            {
                ((TzNetClient)client).SendSar();
            }

            return err;
        }

        #region Client XML Backup/Restore

        internal TzCommandError bllXMLBackupWizard()
        {
            return GetClientList(TzTemplateSettingsType.xmlBackup);
        }

        internal TzCommandError bllXMLBackup()
        {
            TzCommandError err;

            err = CheckOnInputValues(ds_in, "Client", 1, new object[] {
                "GUID", "System.Guid",
            });
            if (err != TzCommandError.geNone) return err;

            err = CheckOnInputValues(ds_in, "Settings", 1, new object[] {
                "fileName", typeof(string), -1,
                "useZip", typeof(bool),
            });
            if (err != TzCommandError.geNone) return err;

            TzDataTable dtClient = new TzDataTable(TzTable.Clients, ds_in);

            // save current global client
            Guid ClGUID = this.ClientGUID;

            // new client
            Guid newClGUID = dtClient.Rows[0][TzClientFilter.ClientGUID].GuidValue;

            DataTable dt = ds_in.Tables["Settings"];

            bool useZIP = (bool)dt.Rows[0]["useZip"];
            string fileName = Path.GetFileName(dt.Rows[0]["fileName"].ToString());

            bool useBackupDocuments = InstanceSettings.UseBackupDocuments;

            string tempFileName = TzTypesSettings.GetTempFileFullPath(fileName + ".xml", true);
            string tempZipFileName = TzTypesSettings.GetTempFileFullPath(fileName + ".zip", true);

            // switch to the new global client
            err = SetClient(newClGUID);
            if (err != TzCommandError.geNone) return err;

            DateTime exportDateAndTime = DateTime.Now;

            try
            {
                TzExportSettings exportSettings;

                err = GetTemplate<TzExportSettings>(TzTemplateSettingsType.xmlBackup, out exportSettings);
                if (err != TzCommandError.geNone) return err;

                if (exportSettings == null)
                {
                    exportSettings = new TzExportSettings();
                    exportSettings.ExportKind = TzExportKind.Full;
                    exportSettings.SystemDataState = CheckState.Unchecked;
                    exportSettings.isRestore = true;
                }

                using (DataSet ds = new DataSet("Export"))
                {
                    err = ExportClient(ds, exportSettings);
                    if (err != TzCommandError.geNone) return err;

                    TzDBManager dbm = new TzDBManager(this, false);

                    TzDataTable resultDT = null;

                    dbm.Table = TzTable.Clients;

                    dbm.SelFlt = dbm.SelFlt.Empty
                                | TzClientFilter.Password | TzClientFilter.Code
                    ;

                    dbm.DataRow[TzClientFilter.LastExportDateAndTime].Value = exportDateAndTime;

                    dbm.UpdFlt = dbm.UpdFlt.Empty
                        | TzClientFilter.LastExportDateAndTime
                    ;

                    dbm.Criteria.Add(TzClientFilter.ClientGUID, TzSQLOperator.Equal, newClGUID);

                    err = dbm.dbUpdate(out resultDT);
                    if (err != TzCommandError.geNone) return err;

                    try
                    {
                        ds.WriteXml(tempFileName, XmlWriteMode.WriteSchema);

                        if (resultDT.Rows[0][TzClientFilter.Password].StringTrimValue != string.Empty)
                        {
                            TzXMLEncryptor.Encrypt(tempFileName, resultDT.Rows[0][TzClientFilter.Password].StringTrimValue);
                        }

                        if (useZIP | useBackupDocuments)
                        {
                            string[] files;

                            if (useBackupDocuments)
                            {
                                string clientFolder = OnTransactionFileManager.ArchiveClientFolder(TZ_CI, resultDT.Rows[0][TzClientFilter.Code].StringTrimValue);

                                if (!string.IsNullOrEmpty(clientFolder))
                                {
                                    files = new[] { tempFileName, clientFolder };
                                }
                                else
                                {
                                    useBackupDocuments = false;
                                    files = new[] { tempFileName };
                                }
                            }
                            else
                            {
                                files = new[] { tempFileName };
                            }

                            if (useZIP | useBackupDocuments)
                            {
                                TzUtils.ZipAll((int)TzTypesSettings.CompressionLevel, files, tempZipFileName, null, null);
                                TzUtils.DeleteFiles(files);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        err = TzCommandError.geExportFail;
                        throw;
                    }
                    finally
                    {
                        if (err != TzCommandError.geNone)
                        {
                            if (File.Exists(tempFileName))
                            {
                                TzUtils.DeleteFile(tempFileName);
                            }
                            if (File.Exists(tempZipFileName))
                            {
                                TzUtils.DeleteFile(tempZipFileName);
                            }
                        }
                    }
                }

                if (err == TzCommandError.geNone)
                {
                    var attachment = new TzQueryAttachment("xmlbackup", useZIP | useBackupDocuments ? tempZipFileName : tempFileName);

                    attachment.removable = true;
                    sendQuery.Attachments.Add(attachment);

                    var dtResult = sendQuery.DS.Tables.Add("Result");
                    dtResult.Columns.Add("waszipped", typeof(bool));
                    dtResult.Rows.Add(new object[] { useZIP | useBackupDocuments });

                    this.sqlHelper.ClientCache.FindClient(newClGUID)[TzClientFilter.LastExportDateAndTime].Value = exportDateAndTime;
                }
            }
            finally
            {
                // switch back to global client
                SetClient(ClGUID);
            }

            return err;
        }

        internal TzCommandError bllXMLRestoreWizard()
        {
            return GetClientList(TzTemplateSettingsType.xmlRestore);
        }

        internal TzCommandError bllXMLRestore()
        {
            TzCommandError err;

            err = CheckOnInputValues(ds_in, "Client", 1, new object[] {
                "GUID", typeof(Guid)
            });
            if (err != TzCommandError.geNone) return err;

            err = CheckOnInputValues(ds_in, "Settings", 1, new object[] {
                "fileName", typeof(string), -1,
                "useZip", typeof(bool)
            });
            if (err != TzCommandError.geNone) return err;

            TzDataTable dtClient = new TzDataTable(TzTable.Clients, ds_in);
            TzDataRow drClient = dtClient.Rows[0];

            // client GUID
            Guid GUID = drClient[TzClientFilter.ClientGUID].GuidValue;

            // search the client by its GUID
            drClient = this.sqlHelper.ClientCache[GUID];
            if (drClient == null)
                return TzCommandError.geNoClient;

            DataTable dt = ds_in.Tables["Settings"];

            bool useZIP = (bool)dt.Rows[0]["useZip"];

            TzImportSettings importSettings;

            err = GetTemplate<TzImportSettings>(TzTemplateSettingsType.xmlRestore, out importSettings);
            if (err != TzCommandError.geNone) return err;

            if (importSettings == null)
            {
                importSettings = new TzImportSettings();
                importSettings.ImportKind = TzImportKind.Full;
                importSettings.SystemDataState = CheckState.Unchecked;
                importSettings.isRestore = true;
            }

            // getting the filePath from the attached to sender query
            TzQueryAttachment attachment =  this.readQuery.Attachments["xmlrestore"];

            if (attachment == null)
                return ErrorHelper.InvalidInputTableName("attachment",true);

            string tempFileName = TzTypesSettings.GetTempFileName();
            string tempExtractedDir;

            using (DataSet ds = new DataSet("Import"))
            {
                try
                {
                    if (useZIP)
                    {
                        // unzip 
                        tempExtractedDir = TzTypesSettings.GetTempDirectory(true, Guid.NewGuid().ToString());

                        try
                        {
                            TzUtils.UnZipAll(attachment.filePath, tempExtractedDir);

                            string filePath = null;
                            string dirPath = null;

                            foreach (string file in Directory.GetFiles(tempExtractedDir))
                            {
                                if (Path.GetExtension(file) == ".xml")
                                {
                                    filePath = file;
                                }
                                else
                                {
                                    dirPath = file;
                                }
                                if (!string.IsNullOrEmpty(filePath) && !string.IsNullOrEmpty(dirPath))
                                    break;
                            }

                            TzUtils.DeleteFile(tempFileName);
                            File.Move(filePath, tempFileName);

                            if (!string.IsNullOrEmpty(dirPath))
                            {
                                string tempDir = TzTypesSettings.GetTempFileFullPath("clientDocs.zip", true);
                                File.Move(dirPath, tempDir);

                                readQuery.Attachments.Add(new TzQueryAttachment("clientDocs", tempDir));
                            }
                        }
                        finally
                        {
                            if (!string.IsNullOrEmpty(tempExtractedDir))
                                Directory.Delete(tempExtractedDir, true);
                        }
                    }

                    // !! Decrypt source file first
                    if (TzXMLEncryptor.IsEncrypted(useZIP ? tempFileName : attachment.filePath))
                    {
                        try
                        {
                            TzXMLEncryptor.Decrypt(useZIP ? tempFileName : attachment.filePath, drClient[TzClientFilter.Password].StringTrimValue);
                        }
                        catch
                        {
                            return TzCommandError.geEncryptInvPassFail;
                        }
                    }

                    // read the ds from the file with schema 
                    ds.ReadXml(useZIP ? tempFileName : attachment.filePath);

                    var dbSettings = InstanceSettings.DBSettings[drClient[TzClientFrnFilter.Code].StringTrimValue];

                    // !! Force get new master db connection before replacing client
                    err = sqlHelper.InitSQL(dbSettings, null, true, true);
                    if (err != TzCommandError.geNone)
                        return err;

                    // replace client
                    err = SafeReplaceClient(drClient, ds, importSettings, dbSettings);
                }
                finally
                {
                    if (attachment != null && attachment.removable)
                        TzUtils.DeleteFile(attachment.filePath);
                    if (File.Exists(tempFileName))
                    {
                        TzUtils.DeleteFile(tempFileName);
                    }
                }
            }

            return err;
        }

        #endregion
    }
}
