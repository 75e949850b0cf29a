using System;
using System.Data;
using System.IO;
using TelbeNix;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// XML-Sicherung eines Mandanten (CMD_XML_BACKUP_WIZARD, CMD_XML_BACKUP; 026 TzXMLBackupWizard): bllXMLBackupWizard,
    /// bllXMLBackup und bllXMLRestoreWizard aus TZ_SLIB_SRC/Net_client.cs hierher verschoben, GetClientList und GetTemplate aus
    /// _App/TZ/TZSLib/TzNetClient.cs, ExportClient aus CL_SLIB30/TZ_CI.cs, an das Schema der Installation angepasst
    /// (Mandanten aus dem Cache des Servers, Vorlagen in TemplateSettings; ExportClient ohne die Fälle Backup/Backup1/Common/
    /// Accounting, die dieser TzExportKind nicht hat). Die Wiederherstellung selbst (bllXMLRestore) bleibt
    /// in Net_client.cs: sie braucht SafeReplaceClient und DeleteClient eines anderen Schemas.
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
    }
}
