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
