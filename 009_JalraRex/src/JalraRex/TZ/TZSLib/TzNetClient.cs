/*
 * Handles server-side commands of a network client session: attaching a mobile device to a user
 * account through the license server, listing clients and templates per database filtered by the
 * caller's rights, loading one named import or export template, switching the session's
 * localization language, and reporting a database's state back over a query channel. Each command
 * reads its parameters from the shared input DataSet `ds_in` and appends result tables to the
 * shared output DataSet `ds_out`. Results are `TzCommandError` codes, where `ecNone` means success
 * and most checks treat values above zero as failures. Some methods store their result in the
 * shared `err` field instead of a local variable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using EasyNetQ;
using EasyNetQ.Topology;
using System.Runtime.CompilerServices;
using Obbenix.Messaging;
using System.Security.AccessControl;
using System.Net.NetworkInformation;
using IxtaVik;
using TelbeNix;
using JalraRex.Extensions;
using JalraRex.Net;
using IExceptionLogger = IxtaVik.IExceptionLogger;
using ILogManager = IxtaVik.ILogManager;
using IPlugin = TelbeNix.IPlugin;


namespace JalraRex
{
  public partial class TzNetClient : INetClient
  {
    #region USER ACTIONS

    // SetEmergencyCode: nach JalraRex/Server/TzNetClient.License.cs verschoben (im Build)

        internal TzCommandError AddMobileDevice()
        {
            // Holds the input check result. It is returned at the end, so on success the method
            // returns the check's value, which the test below has already required to be zero.
            TzCommandError err;

            // Requires a LicenseInfo table with one row holding the three string columns. Any
            // non-zero check result is passed back unchanged.
            if ((err = CheckOnInputValues(ds_in, "LicenseInfo", 1, "installCode", typeof(string), -1, "computername", typeof(string), -1, "login", typeof(string), -1)) != 0)
                return err;

            // Normalizes the install code so that " ab-12-cd " becomes "AB12CD". The comparison
            // and the saved value below both use this form.
            string installationcode = (string)(ds_in.Tables["LicenseInfo"].Rows[0]["installCode"]).ToString().Trim().Replace("-", String.Empty).ToUpper();
            string computername = (string)(ds_in.Tables["LicenseInfo"].Rows[0]["computername"]).ToString().Trim();
            string login = (string)ds_in.Tables["LicenseInfo"].Rows[0]["login"];

            // Fields that are empty after trimming are rejected before any account or license
            // lookup.
            if (installationcode == String.Empty || computername == String.Empty)
                return TzCommandError.ecATLAS_INVALID_PARAMETERS;

            MasterDB.UserAccount user = sqlHelper.FindUser(login);
            if (user == null) return TzCommandError.ecATLAS_INVALID_PARAMETERS;

            // A device can be attached again with identical values. The request is refused if
            // either stored value is non-empty and differs: stored computer "PC1" with requested
            // "PC2" is refused, while stored empty values allow a first attach.
            if ((user.computerName != String.Empty && user.computerName != computername) ||
                (user.installCode != String.Empty && user.installCode != installationcode))
                return TzCommandError.ecATLAS_ACCOUNT_ALREADY_ATTACHED_TO_DEVICE;

            // The license instance is initialized before the device is added. A non-zero result
            // from either call becomes the same "cannot register" error.
            if (TzLicenseServer.LicenseInstance.Init(TzLicenseServer.ApplicationSecurityPassword) != 0)
            {
                return TzCommandError.ecATLAS_CANNOT_REGISTER_DEVICE;
            }
            if (TzLicenseServer.LicenseInstance.AddMobilityDevice(computername, installationcode) != 0)
            {
                return TzCommandError.ecATLAS_CANNOT_REGISTER_DEVICE;
            }
            else
            {
                // The account is changed and saved only after the license server has accepted the
                // device, so a license failure leaves the account untouched.
                user.computerName = computername;
                user.installCode = installationcode;
                user.isMobileUser = true;
                sqlHelper.UserService.SaveUser(user);
            }

            // The refreshed license file is returned only when the caller attached its own login.
            // Attaching another user's account adds no LicenseFile table.
            if (login == Login)
            {
                DataTable licenseFile = ds_out.Tables.Add("LicenseFile");
                licenseFile.Columns.Add("fileText", typeof(string));
                DataRow licenseRow = licenseFile.NewRow();
                licenseRow["fileText"] = TzLicenseServer.GetLicenseFile();
                licenseFile.Rows.Add(licenseRow);
            }

            return err;
        }

        // RemoveMobileDevice, GetMobileUsers: nach TzNetClient.MobileUsers.cs verschoben (im Build)

        #endregion

        #region CERTIFICATES
        // GetCertificateList, GetCertificate, SetCertificate, GetRestCertificate, SetRestCertificate, ImportCertificate, GetCertList:
        // nach TzNetClient.Certificates.cs verschoben (im Build)
        #endregion

        #region TEMPLATES

        private TzCommandError GetClientList(TzTemplateSettingsType templateType)
        {
            // Runs once per database from `GetDatabases(true)` and appends that database's clients
            // and templates to `ds_out`. An error on a later database returns at once, but the
            // tables already added for earlier databases stay in the output.
            DataTable clients = null;

            foreach (DradeRen db in InstanceSettings.GetDatabases(true))
            {
                clients = null;
                if ((err = sqlHelper.InitSQL(db)) > 0)
                    return err;

                var dbManager = new TzDBManager(this);
                // Filled only for non-system logins; a system login skips the rights lookup and
                // the client filter.
                List<int> allowedClientFIDs = new List<int>();

                if (!IsSysLogin)
                {
                    // Reads the caller's user-client rows together with their SAR names, so access
                    // can be checked per client.
                    DataTable clTypeSarTable = null;
                    dbManager.Table = TzTable.tzUserClient;
                    dbManager.SelFlt = dbManager.SelFlt.Empty | TzUserClientFilter.sar;
                    dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzUserClientFrnFilter.tzSAR;
                    dbManager.Criteria.Add(TzUserClientFilter.userFID, TzSQLOperator.opEqual, UserID, true);
                    if ((err = dbManager.dbSelect(out clTypeSarTable)) > 0)
                        return err;
                    // Builds one `SaR` object per distinct name, and rows that share a name reuse
                    // it.
                    Dictionary<string, SaR> sars = new Dictionary<string, SaR>();
                    foreach (DataRow row in clTypeSarTable.Rows)
                    {
                        string sarName = row["sar"].ToString();
                        SaR sar;
                        if (sars.ContainsKey(sarName))
                            sar = sars[sarName];
                        else
                        {
                            sar = new SaR(sarName);
                            sars.Add(sarName, sar);
                        }

                        // A client is allowed when its SAR grants view access to export settings
                        // for an export request, or to import settings for an import request. Any
                        // other template type adds no clients.
                        if (((templateType == TzTemplateSettingsType.tsExport &&
                             sar.Access(TzAccessArea.tzRightExportSettings, TzAccessMethod.tzViewAccount)) ||
                             (templateType == TzTemplateSettingsType.tsImport &&
                              sar.Access(TzAccessArea.tzRightImportSettings, TzAccessMethod.tzViewAccount))))
                            allowedClientFIDs.Add((int)row["clientFID"]);
                    }
                }

                dbManager.Table = TzTable.tzClients;
                dbManager.SelFlt = dbManager.SelFlt.All;
                if (!IsSysLogin)
                    dbManager.Criteria.Add(TzClientFilter.clientFID, TzSQLOperator.opIn, allowedClientFIDs, true);

                dbManager.Order.Add(TzClientFilter.name);
                if ((err = dbManager.dbSelect(out clients)) > 0)
                    return err;

                // Loads the template ID and body of every template of the requested type, without
                // any per-client filter.
                DataTable dtTemplate = null;
                dbManager.Table = TzTable.tzTemplateSettings;
                dbManager.SelFlt = dbManager.SelFlt.Empty | TzTemplateSettingsFilter.templateFID
                                                          | TzTemplateSettingsFilter.body;
                dbManager.Criteria.Add(TzTemplateSettingsFilter.type, TzSQLOperator.opEqual, (int)templateType, true);
                if ((err = dbManager.dbSelect(out dtTemplate)) > 0)
                    return err;

                AddOutTable(clients, ds_out, false);
                AddOutTable(dtTemplate, ds_out, false);
            }

            return err;
        }

        private TzCommandError GetTemplate<T>(TzTemplateSettingsType templateType, out T template) where T : TzTemplateSettings
        {
            // The template stays null when the name is empty or no template matches, yet the
            // method still returns `ecNone`. Callers must test the template for null.
            template = default(T);

            TzCommandError err;
            if ((err = CheckOnInputValues(ds_in, "TemplateSettings", 1, "name", typeof(string), -1)) != 0)
                return err;

            string name = ds_in.Tables["TemplateSettings"].Rows[0]["name"].ToString();
            if (name != String.Empty)
            {
                DataTable dtTpl = null;
                var dbManager = new TzDBManager(this);
                dbManager.Table = TzTable.tzTemplateSettings;
                dbManager.SelFlt = dbManager.SelFlt.Empty | TzTemplateSettingsFilter.body;
                dbManager.Criteria.Add(TzTemplateSettingsFilter.type, TzSQLOperator.opEqual, (int)templateType, true);
                if ((err = dbManager.dbSelect( out dtTpl)) > 0)
                    return err;

                foreach (DataRow dr in dtTpl.Rows)
                {
                    TzTemplateSettings tpl = null;
                    // An export type builds `TzExportSettings`, and any other type builds
                    // `TzImportSettings`. The cast to `T` below throws if `T` does not match.
                    if (templateType == TzTemplateSettingsType.tsExport)
                        tpl = new TzExportSettings();
                    else
                        tpl = new TzImportSettings();
                        
                    // Bodies are deserialized one by one until a name matches. Names are compared
                    // trimmed and case-insensitively, so "Daily " matches "daily", and the first
                    // match wins among duplicates.
                    TzConfigManager.Deserialize(tpl, dr["body"].ToString());

                    if (tpl.Name.Trim().ToLower() == name.Trim().ToLower())
                    {
                        template = (T)tpl;
                        return TzCommandError.ecNone;

                    }
                }
            }

            return TzCommandError.ecNone;
        }
        #endregion

        #region COMMON COMMANDS

        internal TzCommandError bllSetLocalizationLanguage(DataSet ds_in, DataSet ds_out)
        {
            TzDBManager sqlManager = new TzDBManager(this);
            TzCommandError err = TzCommandError.ecNone;
            if ((err = CheckOnInputValues(ds_in, "Global", 1, "currLocLanguageFID", typeof(int))) > 0)
                return err;

            int currLocLanguageFID = (int)ds_in.Tables["Global"].Rows[0]["currLocLanguageFID"];

            // Rejects a language ID that `LocLanguage` does not know before anything is saved.
            if (LocLanguage.FindById(currLocLanguageFID) == null)
                return TzCommandError.ecATLAS_INVALID_PARAMETERS;

            var usr = sqlHelper.UserService.GetUser(Login);
            usr.currLocLanguageFID = currLocLanguageFID;

            // Saves only the language column of the account.
            if ((err = sqlHelper.UserService.SaveUser(usr, TzFilter.EmptyFilter | TzUserAccountFilter.currLocLanguageFID, false)) > 0)
                return err;


            DataTable resTbl = null;
            // With a user ID, the tzUsers row is also updated and the update's result table is
            // returned. Otherwise the output is exported from the account row already saved.
            if (UserID != (-1))
            {
                sqlManager.Table = TzTable.tzUsers;

                sqlManager.SelFlt = sqlManager.SelFlt.Empty | TzUserAccountFilter.currLocLanguageFID;
                sqlManager.UpdFlt = sqlManager.UpdFlt.Empty | TzUserAccountFilter.currLocLanguageFID;

                sqlManager.DataRow[TzUserAccountFilter.currLocLanguageFID].Value = currLocLanguageFID;
                sqlManager.Criteria.Add(TzUserAccountFilter.userFID, TzSQLOperator.opEqual, UserID, true);

                if ((err = sqlManager.dbUpdate(out resTbl)) > 0)
                    return err;
            }
            else
            {
                resTbl = usr.Row.ExportToDataTable(TzFilter.EmptyFilter | TzUserAccountFilter.currLocLanguageFID);
            }

            // The session language changes only after every store has succeeded; any earlier
            // return leaves it as it was.
            LocLanguageID = currLocLanguageFID;
            AddOutTable(resTbl);

            return err;
        }

        // bllSetState: nach TzNetClient.SetState.cs verschoben (im Build)

        #endregion

        #region SYSTEM DATABASE

        internal TzCommandError bllGetDBInfo()
        {
            DradeRen dBCache = null;
            // Carries the request read from `readQuery` and the reply sent on `sendQuery`.
            var cmdData = new ShrinkDBQueryData();
            try
            {
                // A failed read still reaches the `finally` block, which replies with this error
                // and no database figures.
                if ((err = cmdData.ServerRead(readQuery)) > 0) return err;
                String dbID = cmdData.dbID;
                if (Server.IsInitServer)
                {
                    // On an init server, polls every 100 ms while the client runs. It stops once
                    // the database has vanished, has a non-null update state, or is inactive, so
                    // the figures are not read while its update state is still unset.
                    while (IsRunning)
                    {
                        dBCache = InstanceSettings.DBSettings.GetDB(dbID);
                        if (dBCache == null)
                            break;
                        if (dBCache.isUpdateNeeded != null || dBCache.IsInactive)
                            break;
                        Thread.Sleep(100);
                    }
                }
                else
                {
                    dBCache = InstanceSettings.DBSettings.GetDB( dbID);
                }
                if (dBCache == null)
                {
                    // A database missing from the instance settings is looked up in the SQL
                    // helper's cache before it is reported as nonexistent.
                    dBCache = sqlHelper.dbCache[dbID];
                    if (dBCache == null)
                    {
                        return err = TzCommandError.ecATLAS_DB_DOES_NOT_EXIST;;
                    }
                }

                // An error already recorded on the database is returned with its message instead
                // of connecting.
                if (dBCache.Error > 0)
                {
                    AddErrorMessage(dBCache.Message);
                    return err = dBCache.Error;
                }

                if (dBCache.IsInactive)
                {
                    return err = TzCommandError.ecATLAS_DB_OFFLINE;
                }

                // получение состояния текущей БД
                sqlHelper.ignoreStrongLock = true;
                if ((err = sqlHelper.InitSQL(dBCache, null, true, false, true, false, false, null, false, false, null, false, null, true)) > 0)
                {
                    // The failure text is stored on the database object so that the `finally`
                    // block also sends it as the reply's error message.
                    dBCache.Message = TzLocalization.CreateText(260029, "Cannot create connection to DataBase '{0}'. {x}{1}", dBCache.Database, sqlHelper.SqlMessage);
                    AddErrorMessage(dBCache.Message);
                    return err;
                }
                // The size and count figures copied in `finally` are read from `dBCache` after
                // this call.
                GetDBInfo(ref dBCache);
                return err;
            }
            finally
            {
                // Runs on every return path, so the requester always gets a reply carrying the
                // final error code. Database figures are included only when a database object was
                // found.
                cmdData.err = err;
                if (dBCache != null)
                {
                    cmdData.dbSize = dBCache.DatabaseSize;
                    cmdData.errMessage = dBCache.Message;
                    cmdData.countClients = dBCache.CountClients;
                    cmdData.countUsers = dBCache.CountUsers;
                }

                cmdData.ServerSend(sendQuery);
            }
        }

        // bllReindexShrinkDB: nach Server/TzNetClient.DBLists.cs verschoben (im Build)


        #endregion
    }
}
