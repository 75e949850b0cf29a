using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;
using TelbeNix;

namespace JalraRex
{
    /// <summary>
    /// Import in einen Mandanten (CMD_CLIENT_IMPORT; 015 TzFormImport schickt die Tabellen des Parsers mit den
    /// Einstellungen "ImportSettings" als TzCommand.UpdateData). bllImportClient ist aus
    /// JalraRex/Services/sqlhelper/client/TzNetClient.cs hierher verschoben, ImportClient aus JalraRex/TzNetClient.ClientImportExport.cs: die
    /// übrigen Teile jener Dateien sind gegen ein anderes Schema geschrieben und nicht im Build (build/parts/009_JalraRex.props).
    /// </summary>
    public partial class TzNetClient
    {
        //--------------------------------------------------------------------------
        internal TzCommandError bllImportClient()
        {
            DataSet ds_in = this.ds_in;

            // Do save opened clientconfig
            if (ClientGUID != Guid.Empty)
            {
                TzCommandError errRet = sqlHelper.InitSQL(withTran: true);
                if (errRet != TzCommandError.OK)
                    return errRet;

                errRet = SaveClientConfig();
                if (errRet != TzCommandError.OK)
                    return errRet;
            }

            TzImportSettings importSettings = new TzImportSettings
            {
                TableFilter = TzFilter.DefTableFilter,
                withConfirmation = true,
                ignoreErrors = false
            };

            TzCustomImportSettings customSettings = ds_in.GetObject<TzCustomImportSettings>();
            if (customSettings == null)
            {
                DataTable settingsTable = ds_in.Tables["ImportSettings"];
                if (settingsTable != null && settingsTable.Rows.Count == 1)
                {
                    TzConfigManager.Deserialize(importSettings, settingsTable);
                }
            }
            else
            {
                customSettings.ToSettings(importSettings);
            }

            DradeRen targetDB = sqlHelper.FindDB(ClientGUID);
            if (importSettings.ImportKind == TzImportKind.NewClient)
            {
                if (string.IsNullOrEmpty(importSettings.DBStorage))
                {
                    targetDB.Database = string.Empty;
                }
                else
                {
                    targetDB = sqlHelper.dbCache[importSettings.DBStorage];
                    if (targetDB == null)
                    {
                        targetDB = DradeRen.FromID(importSettings.DBStorage);
                        targetDB.GetCredentialsFrom(sqlHelper.serverCache[targetDB.Instance]);
                    }
                }
            }
            return ImportClient(ds_in, targetDB, importSettings, null);
        }

        /// <summary>
        /// Importiert die Daten in die angegebene Datenbank (in den offenen Mandanten, mit ImportKind NewClient als
        /// neuen Mandanten). Die Zweige der Vorlage für Sicherungen in eine neue Datenbank (ImportKind Backup, Backup1,
        /// Common, Accounting) hat dieser TzImportKind nicht; sie bleiben in JalraRex/TzNetClient.ClientImportExport.cs.
        /// </summary>
        /// <param name="ds">zu ladende Daten</param>
        /// <param name="db">Datenbank, in die geladen wird</param>
        /// <param name="settings">Einstellungen des Imports</param>
        /// <param name="logins">Anmeldungen der Administratoren (für die Sitzung auf der Datenbank)</param>
        /// <returns>Fehlercode</returns>
        internal TzCommandError ImportClient(DataSet ds, DradeRen db, TzImportSettings settings, List<string> logins = null)
        {
            if (db == null) throw new ArgumentNullException("db");
            try
            {
                if (logins == null)
                {
                    logins = new List<string>();
                    if (!IsSysLogin)
                    {
                        logins.Add(Login);
                    }
                }

                // die Sitzung auf der Zieldatenbank (ohne offenen Mandanten hat bllImportClient keine geöffnet)
                if (sqlHelper.GetObbenixConnections().Length == 0)
                {
                    err = sqlHelper.InitSQL(db, logins: logins);
                    if (err != TzCommandError.OK)
                    {
                        return err;
                    }
                }

                TzDataManager manager = new TzDataManager(this, false);
                manager.isClientMigration = settings.isMigration;
                manager.isBackupRestore = settings.isRestore;
                manager.ignoreErrors = settings.ignoreErrors;
                manager.withConfirmation = !TZ_CI.IsSysLogin && settings.withConfirmation;
                manager.templateClientGuid = settings.TemplateClientGuid;
                manager.isGLImport = settings.IsGLImport;
                manager.systemDataState = (IxtaVik.Shared.CheckState)settings.SystemDataState;
                manager.withUserData = settings.WithUserData;
                manager.docHandlingKind = settings.DocHandlingKind;
                manager.updateNumRangeFID = settings.UpdateNumRangeFID;
                manager.replaceBookingText = settings.ReplaceBookingText;
                manager.VATSimplified = settings.VATSimplified;
                /* Если используем свои начальные номера для данных клиента, */
                /* то заполняем параметры */
                if (settings.UseCustomStartNumbers)
                {
                    manager.AddressNum = settings.AddressNum;
                    manager.ReceivablesNum = settings.ReceivablesNum;
                    manager.PayablesNum = settings.PayablesNum;
                }

                bool settingsFlag = IsAutoSetContraAccount;
                try
                {
                    IsAutoSetContraAccount = settings.IsAutoSetContraAccount;
                    err = manager.Import(settings.ImportKind, settings.TableFilter, ds);
                    if (err != TzCommandError.OK)
                    {
                        return err;
                    }
                }
                finally
                {
                    IsAutoSetContraAccount = settingsFlag;
                }

                GetDBInfo(ref db, true, false, true); //update DB GUID
            }
            catch (Exception e)
            {
                err = TzCommandError.UnknownError;
                TzServer.LogException("TzNetClient.ImportClient", e);
            }
            return err;
        }
    }
}
