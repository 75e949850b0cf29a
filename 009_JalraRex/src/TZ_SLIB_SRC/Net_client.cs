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

        // bllXMLBackupWizard und bllXMLBackup: nach JalraRex/Server/TzNetClient.XmlBackup.cs verschoben

        // bllXMLRestoreWizard: nach JalraRex/Server/TzNetClient.XmlBackup.cs verschoben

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
