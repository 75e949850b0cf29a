using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using TelbeNix;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// XML-Sicherung eines Mandanten (CMD_XML_BACKUP_WIZARD, CMD_XML_BACKUP; 026 TzXMLBackupWizard): bllXMLBackupWizard,
    /// bllXMLBackup und bllXMLRestoreWizard aus JalraRex/TzNetClient.XmlBackupRestore.cs hierher verschoben, GetClientList und GetTemplate aus
    /// JalraRex/TZ/TZSLib/TzNetClient.cs, ExportClient aus JalraRex/TzNetClient.ClientImportExport.cs, an das Schema der Installation angepasst
    /// (Mandanten aus dem Cache des Servers, Vorlagen in TemplateSettings; ExportClient ohne die Fälle Backup/Backup1/Common/
    /// Accounting, die dieser TzExportKind nicht hat). Die Wiederherstellung (CMD_XML_RESTORE; 026 TzXMLRestoreWizard):
    /// bllXMLRestore aus TzNetClient.XmlBackupRestore.cs, SafeReplaceClient aus JalraRex/TzNetClient.ClientImportExport.cs (mit DeleteClient des Builds).
    /// </summary>
    public partial class TzNetClient
    {
        #region Client XML Backup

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
                    exportSettings.SystemDataState = System.Windows.Forms.CheckState.Unchecked;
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
                importSettings.SystemDataState = System.Windows.Forms.CheckState.Unchecked;
                importSettings.isRestore = true;
            }

            // getting the filePath from the attached to sender query
            TzQueryAttachment attachment =  this.readQuery.Attachments["xmlrestore"];

            if (attachment == null)
                return ErrorHelper.InvalidInputTableName("attachment",true);

            string tempFileName = TzTypesSettings.GetTempFileName();
            string tempExtractedDir = null;

            using (DataSet ds = new DataSet("Import"))
            {
                try
                {
                    if (useZIP)
                    {
                        // unzip (TzTypesSettings.GetTempDirectory(true, name) gibt es hier nicht: eigener Ordner im Temp-Verzeichnis)
                        tempExtractedDir = Directory.CreateDirectory(Path.Combine(TzTypesSettings.GetTempDirectory(), Guid.NewGuid().ToString())).FullName;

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

                    // die Datenbank des Mandanten (InstanceSettings.DBSettings nach dem Kürzel gibt es hier nicht)
                    var dbSettings = sqlHelper.FindDB(GUID);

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

        #region Templates

        /// <summary>
        /// Mandanten und Vorlagen für den XML-Assistenten: der Systembenutzer sieht alle Mandanten, ein Benutzer seine
        /// Mandanten, wenn seine Gruppe Vorlagen der Sicherung (Export) bzw. Wiederherstellung (Import) sehen darf;
        /// dazu die Vorlagen dieser Art aus jeder Datenbank der Instanz.
        /// </summary>
        private TzCommandError GetClientList(TzTemplateSettingsType templateType)
        {
            TzDataTable clients;
            if (IsSysLogin)
            {
                clients = TzDataTable.FromList(sqlHelper.ClientCache.Clients, "Client");
            }
            else if ((templateType == TzTemplateSettingsType.tsExport && Access(TzAccessArea.tzRightExportSettings, TzAccessMethod.tzViewAccount)) ||
                     (templateType == TzTemplateSettingsType.tsImport && Access(TzAccessArea.tzRightImportSettings, TzAccessMethod.tzViewAccount)))
            {
                clients = GetUserClients();
            }
            else
            {
                clients = new TzDataTable(TzTable.Clients);
            }
            AddOutTable(clients);

            foreach (DradeRen db in InstanceSettings.GetDatabases(true))
            {
                if ((err = sqlHelper.InitSQL(db)) != TzCommandError.OK)
                    return err;
                try
                {
                    TzDBManager dbManager = new TzDBManager(this, false);
                    TzDataTable dtTemplate = null;
                    dbManager.Table = TzTable.TemplateSettings;
                    dbManager.SelFlt = dbManager.SelFlt.Empty | TzTemplateSettingsFilter.templateSettingsID
                                                              | TzTemplateSettingsFilter.body;
                    dbManager.Criteria.Add(TzTemplateSettingsFilter.typeFID, TzSQLOperator.Equal, (int)templateType);
                    if ((err = dbManager.dbSelect(out dtTemplate)) != TzCommandError.OK)
                        return err;
                    AddOutTable(dtTemplate);
                }
                finally
                {
                    err = sqlHelper.DoneSQL(err);
                }
            }

            return err;
        }

        /// <summary>
        /// Die Vorlage der Art mit dem Namen, den die Anfrage in "TemplateSettings" nennt (null: keine oder keine mit dem Namen)
        /// </summary>
        private TzCommandError GetTemplate<T>(TzTemplateSettingsType templateType, out T template) where T : TzTemplateSettings
        {
            template = default(T);

            TzCommandError err;
            if ((err = CheckOnInputValues(ds_in, "TemplateSettings", 1, "name", typeof(string), -1)) != TzCommandError.OK)
                return err;

            string name = ds_in.Tables["TemplateSettings"].Rows[0]["name"].ToString();
            if (name != String.Empty)
            {
                TzDataTable dtTpl = null;
                var dbManager = new TzDBManager(this, false);
                dbManager.Table = TzTable.TemplateSettings;
                dbManager.SelFlt = dbManager.SelFlt.Empty | TzTemplateSettingsFilter.body;
                dbManager.Criteria.Add(TzTemplateSettingsFilter.typeFID, TzSQLOperator.Equal, (int)templateType);
                if ((err = dbManager.dbSelect(out dtTpl)) != TzCommandError.OK)
                    return err;

                foreach (TzDataRow dr in dtTpl.Rows)
                {
                    TzTemplateSettings tpl = null;
                    if (templateType == TzTemplateSettingsType.tsExport)
                        tpl = new TzExportSettings();
                    else
                        tpl = new TzImportSettings();

                    TzConfigManager.Deserialize(tpl, dr[TzTemplateSettingsFilter.body].StringValue);

                    if (tpl.Name.Trim().ToLower() == name.Trim().ToLower())
                    {
                        template = (T)tpl;
                        return TzCommandError.OK;
                    }
                }
            }

            return TzCommandError.OK;
        }

        #endregion

        #region Export

        /// <summary>
        /// Exportiert den aktuellen Mandanten
        /// </summary>
        /// <param name="dsExport">Daten, die exportiert werden</param>
        /// <param name="settings">Einstellungen des Exports</param>
        /// <returns>Fehlercode</returns>
        internal TzCommandError ExportClient(DataSet dsExport, TzExportSettings settings)
        {
            TzDataRow t_Client = sqlHelper.ClientCache[ClientGUID];

            TzServer.LogMessage("ExportClient", "Code: '" + t_Client?[TzClientFilter.cliCode].StringTrimValue +
                "', Name: '" + t_Client?[TzClientFilter.cliName].StringTrimValue + "'");

            TzDataManager t_DataMgr = new TzDataManager(this, false);
            t_DataMgr.withValidation = false;
            t_DataMgr.isClientMigration = settings.isMigration;
            t_DataMgr.isBackupRestore = settings.isRestore;
            t_DataMgr.clientID = ClientID;

            return t_DataMgr.Export(settings, dsExport);
        }

        #endregion

        #region Import

        /// <summary>
        /// Перезамещение клиента другими данными. 
        /// Операция может закончиться разрушением данных
        /// Заменяет клиента DataSet`ом по DataSet
        /// (aus JalraRex/TzNetClient.ClientImportExport.cs, an dieses Schema angepasst: UserClient mit userFID/clientFID/currFiscalYearFID/
        /// currVatPeriodFID, der Mandant danach neu im Cache des Servers; ImportKind Backup hat dieser TzImportKind nicht)
        /// </summary>
        /// <param name="dr_Client">запись клиента (старый)</param>
        /// <param name="clientDS">новый DataSet</param>
        /// <param name="template">описание заменяемого клиента</param>
        internal TzCommandError SafeReplaceClient(TzDataRow dr_Client, DataSet clientDS, TzImportSettings template, DradeRen db)
        {
            if (template == null) throw new ArgumentNullException("template");
            var clientGUID = dr_Client[TzClientFilter.ClientGUID].GuidValue;
            String clientName = dr_Client[TzClientFilter.name].StringValue;

            if (ds_out != null)
                ds_out.Tables.Clear();

            List<TzDataRow> l_UserClientRows = sqlHelper.UserClientCache.UserClients.Where(ucdr => ucdr[TzUserClientFrnFilter.flt_Client].GuidValue == clientGUID).ToList();
            if (!IsSysLogin)
            {     // Проверим что никто не работает в этом клиенте
                foreach (var ua in sqlHelper.UserAccounts.FindAll(ua => !TzIxtaVikHelper.EqualNoCase(ua.login, Login) && Server.CheckIsLogined(ua.login)))
                {
                    if (!TzIxtaVikHelper.EqualNoCase(ua.login, Login) && Server.CheckIsLogined(ua.login))
                    {
                        return AddErrorMessage(TzLocalization.CreateText(510024,
                            "This client '{0}' is in process of user '{1}' and can not be deleted.", clientName, ua.name), string.Empty);
                    }
                }
            }

            TzDataRow t_OldClDR;
            err = DeleteClient(clientGUID, out t_OldClDR, db);
            if (err != TzCommandError.OK)
            {
                return err;
            }


            var dataManager = new TzDataManager(this, false);
            dataManager.checkLicense = false; /* Чтоб права не проверялись в InternalInit*/
            dataManager.withValidation = false;
            dataManager.withReporting = false;
            dataManager.clientID = -1;
            dataManager.fiscalYearID = -1;
            dataManager.vatPeriodID = -1;
            dataManager.isBackupRestore = true;
            dataManager.isGLImport = template.IsGLImport;
            dataManager.systemDataState = (IxtaVik.Shared.CheckState)template.SystemDataState;
            dataManager.withUserData = template.WithUserData;

            if (!template.TableFilter.Contains(TzTable.Client)
                && clientDS.Tables.Contains("Client"))
            { // Если не поставили в загрузку таблицу Client, то и не трогаем
                clientDS.Tables.Remove("Client");
            }
            err = dataManager.Import(template.ImportKind, template.TableFilter, clientDS);
            if (err != TzCommandError.OK)
            {
                return err;
            }

            var dbm = new TzDBManager(this, false);

            /* Перевяжим связь пользователь-клиент */
            dbm.Table = TzTable.UserClient;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzUserClientFilter.clientFID, TzSQLOperator.Equal, dataManager.clientID, true);
            err = dbm.dbDelete();
            if (err != TzCommandError.OK)
            {
                return err;
            }

            foreach (var _dr in l_UserClientRows)
            {
                /* Попробуем вторично привязать */

                dbm.Table = TzTable.UserClient;
                dbm.DataRow[TzUserClientFilter.userFID].Value = _dr[TzUserClientFilter.userFID].Value;
                dbm.DataRow[TzUserClientFilter.clientFID].Value = dataManager.clientID;
                dbm.DataRow[TzUserClientFilter.currFiscalYearFID].Value = dataManager.fiscalYearID;
                dbm.DataRow[TzUserClientFilter.currVatPeriodFID].Value = dataManager.vatPeriodID;
                dbm.CheckLicense = false;
                dbm.UpdFlt = dbm.UpdFlt.Empty | TzUserClientFilter.userFID | TzUserClientFilter.clientFID
                                              | TzUserClientFilter.currFiscalYearFID | TzUserClientFilter.currVatPeriodFID;
                err = dbm.dbInsert();
                if (err != TzCommandError.OK)
                {
                    return err;
                }
            }

            // der Mandant neu im Cache (DeleteClient hat ihn entfernt), dazu seine Verknüpfungen "Пользователь/Клиент"
            err = ClientHelper.RefreshClientCache(this, dataManager.clientGUID, null, null, db);
            if (err != TzCommandError.OK)
            {
                return err;
            }
            dbm.Table = TzTable.UserClient;
            dbm.AutoSetDBID = true;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.All;
            dbm.Criteria.Add(TzUserClientFilter.clientFID, TzSQLOperator.Equal, dataManager.clientID, true);
            err = dbm.dbSelect(out TzDataTable dt_uc);
            if (err != TzCommandError.OK)
            {
                return err;
            }
            sqlHelper.UserClientCache.Refresh(dt_uc, false);

            //Если у нас новый гуид то нужно отправить всем подключенным клиентам на этом хосте обновленный список доступных им клиентов
            if (dataManager.clientGUID != clientGUID)
            {
                //Мы заранее не знаем хосты где запущены клиенты нужно их проверить, обойти и отправить им список новых клиентов.
                //По сути нужно отправлять только пользователям имеющего разрешения на этого клиента, т.е. всех в l_UserClientRows.
                foreach (var uclRow in l_UserClientRows)
                {
                    var sUserID = uclRow[TzUserClientFrnFilter.flt_Login].StringTrimValue;
                    var userClients = Server.FindAllClientsByUserID(sUserID);
                    foreach (var userClient in userClients)
                    {
                        userClient.SendGlobalClients(this);
                    }
                }
            }
            return TzCommandError.OK;
        }

        #endregion
    }
}
