/*
 * Handles the login-related commands of a client session: login, logout, reconnect and passkey
 * generation. bllLogin takes one GlobalLogin row, either from the input dataset or built from an
 * internal login name. It may redirect, then takes one of two paths. A system login is checked
 * against the instance settings. A user login is checked against the account store, with lockout,
 * credential, certificate and application checks and then client selection. On success it
 * registers the session with the server and writes "Info" and "LocLanguage" tables to the output.
 * bllLogout saves configuration and unregisters, bllReconnect reruns bllLogin, and
 * bllGeneratePasskey checks credentials and returns a derived passkey. All of them share the
 * instance fields err, ds_in, ds_out and the identity properties.
 */
namespace JalraRex
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net.Http;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography.X509Certificates;
    using System.Threading;
    using JalraRex.MasterDB;
    using IxtaVik;

    #region ******* Тип TzNetClient - Thread-Safe *******
    public partial class TzNetClient : INetClient, IDisposable, IQueryManager, IDBInfo, IObbenixInstanceQueryManager, IDBQueryManager, IDBInfoProvider, IErrorManager
    {
        #region ******* IQueryManager - Команды *******

        #region ******* Авторизация *******

        #region ******* bllLogin - Вход *******
        /// <summary>
        /// Returns NoError or the first failing check's code; the field err carries intermediate
        /// results and is what the method finally returns. A non-empty internalUserLogin marks an
        /// internal login: it skips the already-logged-in check and the input table, and the
        /// password check further down is skipped for it.
        /// </summary>
        internal TzCommandError bllLogin(string internalUserLogin = null)
        {
            // Identity is reset before any early return, so a failed attempt never leaves the
            // previous user's ID or name on this session.
            UserID = -1; UserName = string.Empty;

            LoginTime = DateTime.Now;
            IsApiLogin = false;

            UserAccount sqlUser = null;
            TzDataRow r = null;
            if (string.IsNullOrEmpty(internalUserLogin))
            {
                // Only external logins are refused on an already logged-in session; the input row
                // must pass CheckInputValues before Rows[0] is read.
                if (IsLogined) return TzCommandError.UserAlreadyLogined;
                err = TzDataManager.CheckInputValues(this, TzTable.GlobalLogin, 1, TzFilter.EmptyFilter);
                if (err != TzCommandError.NoError) return err;
                r = new TzDataRow(GetDataTableIn(TzTable.GlobalLogin).Rows[0]);
            }
            else
            {
                // The internal path builds a fresh row with only Login and IsSysLogin set, so
                // every other field (password, passkey, redirect, flags) reads as empty or false.
                // An unknown login fails here, before any other work.
                r = new TzDataRow(TzTable.GlobalLogin);
                r[TzGlobalLoginFilter.Login].Value = internalUserLogin;
                r[TzGlobalLoginFilter.IsSysLogin].Value = false;
                sqlUser = sqlHelper.UserService.GetUser(internalUserLogin, false, true);
                if (sqlUser == null)
                    return TzCommandError.InvalidLoginOrPassword;
            }

            // A redirect happens only when a target is given and it is not this instance's own
            // name. The target is trimmed and upper-cased first. The redirect handler writes into
            // ds_out.
            var redirectTo = r[TzGlobalLoginFilter.RedirectTo].StringTrimValue.ToUpper();
            if (!string.IsNullOrEmpty(redirectTo) && !InstanceSettings.NameIs(redirectTo))
            {
                err = OnRedirectProcessing(redirectTo, ds_out);
                if (err != TzCommandError.NoError) return err;
            }

            // The hook runs for every login, system or user, before any credential is examined.
            err = OnbllLoginProcessing();
            if (err != TzCommandError.NoError) return err;

            // Only the exact values "1" and "0" change the debug flag on the TzTypesSettings type,
            // which covers every session; any other value leaves it as it is.
            string cmdDebug = r[TzGlobalLoginFilter.CmdDebug].StringTrimValue;
            if (!string.IsNullOrEmpty(cmdDebug))
            {
                if (cmdDebug == "1") TzTypesSettings.isDebugMode = true;
                if (cmdDebug == "0") TzTypesSettings.isDebugMode = false;
            }

            // An empty login falls back to the name taken from the client certificate. An explicit
            // login clears LoginFromCertificate, so the password check and the passkey reply below
            // treat the session as a password login.
            string user_name = r[TzGlobalLoginFilter.Login].StringTrimValue;
            if (string.IsNullOrWhiteSpace(user_name))
                user_name = LoginFromCertificate;
            else LoginFromCertificate = null;
            string password_hash = string.Empty;
            byte[] salt00_AS_BYTE = null;

            var user_psw = r[TzGlobalLoginFilter.Password].StringTrimValue;
            var client_passkey = r[TzGlobalLoginFilter.ClientPassKey].StringTrimValue;
            var token = r[TzGlobalLoginFilter.Token].StringTrimValue;
            var installationCode = r[TzGlobalLoginFilter.InstallationCode].StringTrimValue;
            var clientVersion = r[TzGlobalLoginFilter.ClientVersion].StringTrimValue;
            var isAutoClient = r[TzGlobalLoginFilter.IsAutoClient].BooleanValue;
            var isWindowsLogin = r[TzGlobalLoginFilter.IsWindowsLogin].BooleanValue;
            var isTrustedConnection = r[TzGlobalLoginFilter.IsTrustedConnection].BooleanValue;
            this.IsSysLogin = r[TzGlobalLoginFilter.IsSysLogin].BooleanValue;
            var isContraAcc = r[TzGlobalLoginFilter.IsContraAcc].BooleanValue;
            this.IsApiLogin = r[TzGlobalLoginFilter.IsApiLogin].BooleanValue;
            this.IsDebug = r[TzGlobalLoginFilter.IsDebug].BooleanValue;
            var loginVersion = new TzVersion(r[TzGlobalLoginFilter.Version].StringTrimValue);
            var app_name = r[TzGlobalLoginFilter.ApplicationName].StringTrimValue;
            var product_version = r[TzGlobalLoginFilter.ProductVersion].StringTrimValue;
            var cliGuid = r[TzGlobalLoginFilter.PID].GuidValue;
            // The incoming PID value is kept in cliGuid and used at registration to adopt an
            // existing client's ID, while ParentPID becomes this session's PID.
            PID = r[TzGlobalLoginFilter.ParentPID].GuidValue;

            // m_loginVersion decides both the compatibility refusal for system logins and the
            // version "1.0" handling for user logins.
            this.m_loginVersion = new TzVersion(r[TzGlobalLoginFilter.LoginVersion].StringTrimValue);
            UserName = user_name;
            AppID = r[TzGlobalLoginFilter.AppID].StringTrimValue;
            // The attempt is logged before any verification, so failed and refused logins also
            // appear in the log with the name the client sent.
            TzServer.LogMessage(null, IDString + " Login: '" + (string.IsNullOrEmpty(user_name) ? "UNKNOWN" : user_name) + "', " +
                String.Format("isAutoClient: {0}, ", isAutoClient) +
                String.Format("isSysLogin: {0}, ", this.IsSysLogin) +
                String.Format("isAPILogin: {0}, ", this.IsApiLogin) +
                "application: '" + (string.IsNullOrEmpty(app_name) ? "UNKNOWN" : app_name) + "', version: " + (string.IsNullOrEmpty(product_version) ? "UNKNOWN" : product_version) + " ");

            // System login: credentials come only from InstanceSettings, never from the user
            // account store.
            if (IsSysLogin)
            {
                // A client whose login protocol version is lower than the server's
                // TzTypesSettings.LoginVersion is refused with a localized message in the error
                // list.
                if (this.m_loginVersion < new TzVersion(TzTypesSettings.LoginVersion.ToString()))
                {
                    AddErrorMessage(TzLocalization.CreateText((int)TzCommandError.NotCompatibleLogin, "Login not compatible. Please update Obbenix first."));
                    err = TzCommandError.NotCompatibleLogin;
                    return err;
                }

                if (string.IsNullOrEmpty(user_name))
                {
                    return TzCommandError.InvalidLoginOrPassword;
                }

                err = OnSysLoginProcessing();
                if (err != TzCommandError.NoError) return err;

                // The certificate rule applies only when both SysCertThumbprint and CertThumbprint
                // are configured. A missing client thumbprint, or one that differs but equals the
                // server's own thumbprint, gives InvalidIdentityCertPath. Any other mismatch gives
                // InvalidSysCertPath.
                var cert_sys_TP = InstanceSettings.SysCertThumbprint;
                if (!string.IsNullOrEmpty(cert_sys_TP) && !string.IsNullOrEmpty(InstanceSettings.CertThumbprint))
                {
                    if (string.IsNullOrEmpty(m_certThumbprint) ||
                        (cert_sys_TP != m_certThumbprint && m_certThumbprint == m_serverCertThumbprint))
                        return TzCommandError.InvalidIdentityCertPath;
                    else if (cert_sys_TP != m_certThumbprint)
                        return TzCommandError.InvalidSysCertPath;
                }

                // Without a passkey the login name is compared ignoring case and the password
                // ordinally, so the password is case-sensitive.
                if (string.IsNullOrEmpty(client_passkey))
                {
                    if (StringComparer.OrdinalIgnoreCase.Compare(InstanceSettings.SysLogin, user_name) != 0 ||
                        StringComparer.Ordinal.Compare(InstanceSettings.SysPassword, user_psw) != 0)
                    {
                        return TzCommandError.InvalidLoginOrPassword;
                    }
                    salt00_AS_BYTE = InstanceSettings.Salt;
                    password_hash = InstanceSettings.SysPassHash;
                }
                else
                {
                    // With a passkey the password is not compared. The passkey must equal the key
                    // generated from the upper-cased installation code alone, with null user, hash
                    // and salt.
                    if (StringComparer.OrdinalIgnoreCase.Compare(InstanceSettings.SysLogin, user_name) != 0)
                    {
                        return TzCommandError.InvalidLoginOrPassword;
                    }
                    user_name = InstanceSettings.SysLogin;
                    salt00_AS_BYTE = InstanceSettings.Salt;
                    password_hash = InstanceSettings.SysPassHash;
                    var client_KEY = InstanceSettings.GeneratePassKey(installationCode.ToUpper(),null,null, null);

                    if (client_passkey != client_KEY)
                    {
                        return TzCommandError.InvalidLoginOrPassword;
                    }
                }

                // The configured SysLogin replaces the typed name, so Login and UserName get the
                // canonical casing even when the client typed it differently.
                var user_login00 = (string)InstanceSettings.SysLogin;
                user_name = user_login00;
                this.UserName = user_login00;
                this.Login = user_login00;
                // System logins get full admin rights and are registered for licensing with an
                // empty group name.
                this.SAR.SetAdminRights();

                TzLicenseManager.RegisterUserLicense(this.Login, "");

                // Server settings and state are loaded before the deferred work is queued; a
                // failure in either ends the login.
                err = bllGetServerSettings();
                if (err != TzCommandError.NoError) return err;

                err = bllGetState();
                if (err != TzCommandError.NoError) return err;

                // Deferred through QueueMethod. The callback does nothing if the queued call
                // reports an error.
                QueueMethod((e, x) => {
                    if (e != TzCommandError.NoError) return;
                    // Each command's ToDataTable receives the table built so far, so all commands
                    // end up in one table. The query is sent only if at least one command produced
                    // a table, with an empty "Reset" table added ahead of it.
                    using (var query = new TzQuery(TzCommand.ObbenixInstanceServiceRequest))
                    {
                        query.QueryType = TzQueryType.Transaction;
                        DataTable t = null;
                        foreach (var c in (Server as TzServer).GetCommands())
                        {
                            t = c.ToDataTable(t);
                        }
                        if (t != null)
                        {
                            query.DS.Tables.Add("Reset");
                            query.DS.Tables.Add(t);
                            PrepareQuery(query);
                            SendQuery(query);
                        }
                    }
                    // die Datenbanken der Instanz hat der Server beim Start ohne angemeldeten Agenten geprüft: ihr Zustand
                    // jetzt an die Systemclients (CMD_SYSTEM_DB_INFO, wie nach ActivateDB); vor dem Ende des Starts gibt es keinen
                    if (!Server.IsRunning)
                        return;
                    // Iterates a ToList copy of the database list. Inactive databases skip
                    // GetDBInfo but are still reported through InformDBInfo, so the client gets an
                    // entry for every configured database.
                    foreach (DradeRen listed in InstanceSettings.DBSettings.Databases.ToList())
                    {
                        DradeRen db = listed;
                        if (!db.IsInactive)
                            GetDBInfo(ref db, true, true);
                        InformDBInfo(db);
                    }
                }, null);
            }
            else
            {
                // Waiting for initial server connection to db
                if (Server.StartingEvent.WaitOne(0))
                {
                    // Entered only while the server signals it is starting. RunningEvent is polled
                    // every 100 ms. The wait ends early with ClientNotRunning if this client
                    // stops, and after about 10 seconds it falls through to the running check
                    // below.
                    var stopwatch = new Stopwatch();
                    stopwatch.Start();
                    while (!Server.RunningEvent.WaitOne(100))
                    {
                        if (!IsRunning)
                            return TzCommandError.ClientNotRunning;
                        if (stopwatch.Elapsed.TotalSeconds > 10)
                            break;
                    }
                }

                // A server in init mode is accepted only if at least one database has
                // isUpdateNeeded explicitly set to false. A null value does not count.
                if (!Server.IsRunning && !Server.IsInitServer)
                    return TzCommandError.ServerNotRunning;
                else if (Server.IsInitServer)
                {
                    if (!InstanceSettings.DBSettings.Databases.Any(x => x.isUpdateNeeded.HasValue && x.isUpdateNeeded.Value == false))
                        return TzCommandError.ServerNotRunning;
                }

                // Login version "1.0" hides user clients and disables the automatic client. A
                // passkey sent without a name is matched by generating the passkey of every
                // account in turn; the first match supplies the login. With no match, user_name
                // stays empty and the next check rejects it.
                if (this.m_loginVersion == new TzVersion("1.0"))
                {
                    this.m_hideUserClients = true;
                    isAutoClient = false;
                    if (!string.IsNullOrEmpty(client_passkey) && string.IsNullOrEmpty(user_name))
                    {
                        foreach (var u in sqlHelper.UserAccounts)
                        {
                            var passkey_hash = InstanceSettings.GeneratePassKey(installationCode.ToUpper(), u.login.ToLower(), u.passHash, u.salt);
                            if (passkey_hash == client_passkey)
                            {
                                user_name = u.login;
                                break;
                            }
                        }
                    }
                }

                if (string.IsNullOrEmpty(user_name))
                    return TzCommandError.InvalidLoginOrPassword;

                // Looks the account up by the resolved name; on the internal path this repeats the
                // earlier lookup with the same arguments.
                sqlUser = sqlHelper.UserService.GetUser(user_name, false, true);
                if (sqlUser == null)
                    return TzCommandError.InvalidLoginOrPassword;

                // An account that has never logged in (loginTime equals SqlDateTime.MinValue)
                // cannot use a passkey. Clearing it forces the password comparison further down.
                if (SqlDateTime.MinValue.Value == sqlUser.loginTime)
                {
                    client_passkey = string.Empty;
                }

                // Lockout applies only to non-internal sessions. A zero try count stamps the try
                // time and saves it, so GetWaitLoginTime works from a current timestamp.
                if (!IsInternal)
                {
                    if (sqlUser.loginTryCount == 0)
                    {
                        sqlUser.loginTryTime = DateTime.Now;
                        sqlHelper.UserService.ProcessCacheData(sqlUser, false, true, false);
                    }

                    var waitAfterTry = sqlUser.GetWaitLoginTime();
                    if (waitAfterTry > 0)
                    {
                        // The wait in seconds is shown in the largest fitting unit. For example,
                        // 150 s gives "Wait 2 min(s) 30 sec", 5400 s gives "Wait 1 hour(s) 30
                        // min", and 90000 s gives "Wait 1 days".
                        TimeSpan timeSpan = new TimeSpan(0, 0, waitAfterTry);
                        String timeOut = string.Empty;
                        if (timeSpan.TotalMinutes < 1)
                            timeOut = String.Format("Wait {0} sec", (int)timeSpan.TotalSeconds);
                        else if (timeSpan.TotalHours < 1)
                            timeOut = String.Format("Wait {0} min(s) {1} sec", (int)timeSpan.TotalMinutes, ((int)timeSpan.Subtract(TimeSpan.FromMinutes((int)timeSpan.TotalMinutes)).TotalSeconds));
                        else if (timeSpan.TotalDays < 1)
                            timeOut = String.Format("Wait {0} hour(s) {1} min", (int)timeSpan.TotalHours, ((int)timeSpan.Subtract(TimeSpan.FromHours((int)timeSpan.TotalHours)).TotalMinutes));
                        else
                            timeOut = String.Format("Wait {0} days", (int)timeSpan.TotalDays);
                        AddErrorMessage(TzLocalization.CreateText((int)TzCommandError.AccountLockedTryLater, "Cannot log in: You've entered the wrong password too many times") + ". " + timeOut);
                        return TzCommandError.AccountLockedTryLater;
                    }
                }

                // From here the session identity, language, license mode and access rights (SaR)
                // come from the stored account, not from the request.
                Login = user_name;
                UserName = sqlUser.name;
                LocLanguageID = sqlUser.currLocLanguageFID;
                this.IsUUL = sqlUser.useGroupLicense;
                this.SAR = new SaR(sqlUser.sar);
                password_hash = sqlUser.passHash;
                salt00_AS_BYTE = sqlUser.salt;

                var UUGName = string.Empty;
                // A group license file name is looked up only when the account uses a group
                // license; otherwise the user is registered with an empty name.
                if (IsUUL) UUGName = TzLicenseManager.GetFileNameByGroup(sqlUser.licenseName);
                TzLicenseManager.RegisterUserLicense(this.Login, UUGName);
                // Multiple connections are allowed for API, internal and payroll-application
                // logins. The branches below may widen this further.
                AllowMultipleConnections = IsApiLogin || IsInternal || TzTypesSettings.IsObbenixPayroll(AppID);

                // The application type from AppID decides which account flags are required: web
                // user, non-API user or user without the API flag, or user or API user. API and
                // web users are always allowed multiple connections.
                if (TzTypesSettings.IsPellaRexApplication(AppID))
                {
                    if (!(TzLicenseManager.GetInstance(this.Login).AllLicenseItems[TzLicenseItemType.UserAccount] as TzUserAccountLicenseItem).IsTopalino && !TzLicenseManager.GetInstance(this.Login).IsLicensed(TzLicenseItemType.DataRequest))
                        return TzCommandError.DataRequestForbidden;
                    if (!sqlUser.isWebUser)
                        return TzCommandError.ThisUserDoesNotWorkAsWebUser;
                    AllowMultipleConnections = true;
                }
                else if (TzTypesSettings.IsPelvaTorApplication(AppID))
                {
                    if (sqlUser.isAPIUser)
                        return TzCommandError.ThisUserWorkedAsApiOnly;
                    else if (!sqlUser.isObbenixUser)
                        return TzCommandError.ThisUserDoesNotWorkAsObbenixUser;
                }
                else
                {
                    if (sqlUser.isAPIUser)
                        AllowMultipleConnections = true;
                    else if (!sqlUser.isObbenixUser)
                        return TzCommandError.ThisUserDoesNotWorkAsObbenixOrApiUser;
                }

                // Credentials are checked only for external logins that did not authenticate by
                // certificate. Trusted connections need the account's sspi flag. Without a
                // passkey, SHA-256 of lower-cased login plus password with the stored salt must
                // equal the stored hash. Otherwise the passkey must match.
                if (string.IsNullOrEmpty(internalUserLogin) && string.IsNullOrWhiteSpace(LoginFromCertificate))
                {
                    err = TzCommandError.NoError;
                    if (isTrustedConnection)
                    {
                        if (!sqlUser.sspi)
                        {
                            err = TzCommandError.UntrustedConnection;
                        }
                    }
                    else if (string.IsNullOrEmpty(client_passkey))
                    {
                        if (TzUtils.getHashSHA256(user_name.ToLower() + user_psw, salt00_AS_BYTE) != password_hash)
                        {
                            err = TzCommandError.InvalidLoginOrPassword;
                        }
                    }
                    else
                    {
                        var passkey_hash = InstanceSettings.GeneratePassKey(installationCode.ToUpper(), user_name.ToLower(), password_hash, salt00_AS_BYTE);

                        if (client_passkey != passkey_hash)
                        {
                            err = TzCommandError.InvalidLoginOrPassword;
                        }
                    }

                    // err == 0 is the NoError case. Success resets the try counter. Failure
                    // increments it, stamps the time and saves both, then sleeps one second, so
                    // every wrong attempt takes at least a second to answer.
                    if (err == 0)
                    {
                        sqlUser.loginTryCount = 0;
                        sqlHelper.UserService.ProcessCacheData(sqlUser, false, true, false);
                    }
                    else
                    {
                        sqlUser.loginTryCount++;
                        sqlUser.loginTryTime = DateTime.Now;
                        sqlHelper.UserService.ProcessCacheData(sqlUser, false, true, false);

                        Thread.Sleep(1000);
                        return err;
                    }
                }

                // The inactive check comes after credential verification, so a wrong password on
                // an inactive account still counts toward the lockout.
                if (sqlUser.isInactive)
                {
                    return TzCommandError.AccountForbidden;
                }

                // The per-user certificate rule mirrors the system one above, with the account's
                // thumbprint in place of the configured system thumbprint. It is skipped for
                // internal logins.
                if (!IsInternal && !string.IsNullOrEmpty(sqlUser.certThumbprint))
                {
                    if (string.IsNullOrEmpty(m_certThumbprint) ||
                        (sqlUser.certThumbprint != m_certThumbprint && m_certThumbprint == m_serverCertThumbprint))
                        return TzCommandError.InvalidIdentityCertPath;
                    else if (sqlUser.certThumbprint != m_certThumbprint)
                        return TzCommandError.InvalidSysCertPath;
                }

                if (sqlUser.isMobileUser)
                {
                    // For mobile users, the license file is added to the output only when the
                    // LicenseInfo row's install code (dashes removed, upper-cased, trimmed) and
                    // computer name both match the account. A mismatch or a missing table adds
                    // nothing and does not fail the login.
                    if (CheckOnInputValues(ds_in, "LicenseInfo", 1, "installCode", "System.String", -1, "computerName", "System.String", -1) == TzCommandError.NoError &&
                        ds_in.Tables["LicenseInfo"].Rows[0]["installCode"].ToString().Replace("-", string.Empty).ToUpper().Trim() == sqlUser.installCode.Replace("-", string.Empty).ToUpper() &&
                        ds_in.Tables["LicenseInfo"].Rows[0]["computerName"].ToString().ToUpper().Trim() == sqlUser.computerName.ToUpper())
                    {
                        var t = ds_out.Tables.Add("LicenseFile");
                        t.Columns.Add("fileText", typeof(String));
                        var r1 = t.NewRow();
                        r1["fileText"] = TzLicenseServer.GetLicenseFile();
                        t.Rows.Add(r1);
                    }
                }
                
                // A non-admin user without the DbInformationRead right must have at least one
                // accessible storage database, or the login is refused.
                if (!sqlUser.IsAdmin && !Access(TzAccessArea.DbInformationRead))
                {
                    CmdInfo.accessed = true;
                    List<TzDataRow> cliRows;
                    List<DradeRen> storageDBs;
                    List<string> appNames;
                    GetDBStoragesAndClients(this.Login, out cliRows, out storageDBs, out appNames);
                    if (storageDBs.Count == 0)
                        return TzCommandError.NoDBStoragesToAccess;
                }

                // With no database user clients, a substitute account is built from sqlUser, the
                // automatic client is turned off and m_noUserClients is set. Otherwise the first
                // entry supplies UserID.
                var userClients = sqlHelper.GetDBUsersByLogin(this.Login, true);
                var userClientsEmpty = userClients.Count == 0;

                UserAccount userClient = null;
                if (userClientsEmpty)
                {
                    isAutoClient = false;
                    userClient = new UserAccount((DBRow)sqlUser);
                    this.m_noUserClients = true;
                }
                else
                {
                    userClient = userClients[0];
                }
                UserID = userClient.userID;

                // An empty sar string is logged as a fault and ends the login after identity has
                // already been set; the general Access check follows.
                if (string.IsNullOrEmpty(sqlUser.sar))
                {
                    TzServer.LogMessage("TzNetClient.bllLogin", "FAULT: UserAccount '" + this.Login + "' - sar is empty", 1);
                    return TzCommandError.UndefinedError;
                }

                if (!Access())
                {
                    return TzCommandError.NoAccess;
                }

                bool userClientNeeded = false;
                try
                {
                    // Automatic client: if the client GUID stored for this user differs from
                    // currClientGUID, SetDefaultClient may replace it through the ref argument
                    // before SetClient is called with it.
                    if (isAutoClient)
                    {
                        TzDataRow usrClient = sqlHelper.FindUserClient(userClient.login);
                        Guid userClientGUID = usrClient == null ? Guid.Empty : usrClient[TzUserClientFrnFilter.ClientGUID].GuidValue;

                        if (userClientGUID != userClient.currClientGUID)
                        {
                            err = SetDefaultClient(ref userClientGUID, this.Login);
                            if (err != TzCommandError.NoError) return err;
                            userClient.currClientGUID = userClientGUID;
                        }
                        err = SetClient(userClient.currClientGUID, null, true);
                        if (err != TzCommandError.NoError)
                        {
                            // For the web, NorteNix and payroll applications, RegistrationFailed
                            // is retried with the last SetClient argument false. After that
                            // SetClient(Guid.Empty, null, true) runs below; every other error ends
                            // the login.
                            if (err == TzCommandError.RegistrationFailed
                                && (TzTypesSettings.IsPellaRexApplication(AppID)
                                    || TzTypesSettings.IsNorteNix(AppID)
                                    || TzTypesSettings.IsObbenixPayroll(AppID)))
                            {
                                err = SetClient(userClient.currClientGUID, null, false);
                                if (err != TzCommandError.NoError) return err;
                                userClientNeeded = true;
                            }
                            else
                                return err;
                        }

                    }

                    if (userClientNeeded)
                            SetClient(Guid.Empty, null, true);

                    // Applies the selected user client to the output dataset without extra
                    // modules; any error ends the login.
                    err = ApplyUserClient(ds_out, withExtraMods: false);
                        if (err != TzCommandError.NoError) return err;

                    // A language ID not found among the loaded languages falls back to the product
                    // language. The account is saved, with the filter limited to CurLocLang, only
                    // when the value actually changed.
                    var curLocLang = LocLanguage.Languages.Where(l => l.id == LocLanguageID).FirstOrDefault();
                    if (curLocLang == null) LocLanguageID = TzTypesSettings.ProductLanguageFID;
                    if (sqlUser.currLocLanguageFID != LocLanguageID)
                    {
                        sqlUser.currLocLanguageFID = LocLanguageID;
                        err = sqlHelper.UserService.SaveUser(sqlUser, TzFilter.EmptyFilter | TzUserAccountFilter.CurLocLang);
                        if (err != TzCommandError.NoError) return err;
                    }
                }
                catch (Exception e)
                {
                    // The exception is rethrown unchanged. Setting GeneralExceptionError first
                    // makes the shared err field show a failure to anything that reads it after
                    // the throw.
                    if (err == TzCommandError.NoError)
                        err = TzCommandError.GeneralExceptionError;
                    throw;
                }
            }

            // This is the common tail for system and user logins; both reach it only after every
            // check has passed.
            m_installationCode = installationCode;
            IsAutoSetContraAccount = isContraAcc;

            if (IsSysLogin)
            {
                IsLogined = true;
            }
            else
            {
                // Only the first login of a session registers with the server. If another client
                // already has the PID sent in the request, this session takes that GUID as its ID,
                // and keepId=false is passed to AddLoginUser.
                if (!IsLogined)
                {
                    bool keepId = true;
                    if (cliGuid != Guid.Empty && Server.GetAllClients().Any(i => i.PID == cliGuid))
                    {
                        TzServer.LogMessage(string.Format("TZ_CI id changed from '{0}' to '{1}'", this.ID, cliGuid), TzLogicalErrors.Message);
                        this.ID = cliGuid;
                        keepId = false;
                    }
                    err = Server.AddLoginUser(isWindowsLogin, keepId, this);
                    if (err != TzCommandError.NoError) return err;
                }
                // CanSaveConfigs set here is what later lets bllLogout save configurations; system
                // logins never set it.
                CanSaveConfigs = true;
            }

            // A certificate login gets an empty passkey back. A password login gets the passkey
            // derived from installation code, login, hash and salt. A passkey login gets its own
            // key echoed back.
            if (string.IsNullOrWhiteSpace(LoginFromCertificate))
            {
                if (string.IsNullOrEmpty(client_passkey))
                    client_passkey = (string)InstanceSettings.GeneratePassKey(installationCode.ToUpper(), user_name.ToLower(), password_hash, salt00_AS_BYTE);
            }
            else
            {
                client_passkey = string.Empty;
            }
            // The Info row reports server and instance data. Columns with a DBNull default stay
            // null unless set, and each setup size is filled only when its setup file exists, cast
            // to int.
            var productVersion = TzUtils.GetFileVersion();
            var infoTab = new DataTable("Info");
            infoTab.Columns.Add("productVersion", typeof(System.String));
            infoTab.Columns.Add("installationCode", typeof(System.String));
            infoTab.Columns.Add("login", typeof(System.String));
            infoTab.Columns.Add("isSysLogin", typeof(System.Boolean));
            infoTab.Columns.Add("passkey", typeof(System.String));
            infoTab.Columns.Add("ID", typeof(Guid));
            infoTab.Columns.Add("instance", typeof(System.String));
            infoTab.Columns.Add("compatibleResult", typeof(System.Int32));
            infoTab.Columns.Add("setupX64", typeof(System.Int32));
            infoTab.Columns.Add("setupX86", typeof(System.Int32));
            infoTab.Columns.Add("allowMelroVikServices", typeof(System.Boolean));
            infoTab.Columns.Add("sendSystemInfo", typeof(System.Boolean)).DefaultValue = DBNull.Value;
            infoTab.Columns.Add("apiGateWayUrl", typeof(System.String)).DefaultValue = DBNull.Value;
            infoTab.Columns.Add("identityUrl", typeof(System.String)).DefaultValue = DBNull.Value;
            infoTab.Columns.Add("sqlInstance", typeof(System.String)).DefaultValue = DBNull.Value;
            infoTab.Columns.Add("saUser", typeof(System.String)).DefaultValue = DBNull.Value;
            infoTab.Columns.Add("saPassword", typeof(System.String)).DefaultValue = DBNull.Value;
            DataRow info = infoTab.NewRow();
            info["productVersion"] = productVersion;
            info["installationCode"] = TzLicenseManager.LicenseInstance.NativeInstallCode;
            info["login"] = Login;
            info["isSysLogin"] = IsSysLogin;
            info["passkey"] = client_passkey;
            info["ID"] = ID;
            info["instance"] = InstanceSettings.Name;
            // compatibleResult comes from TzUtils.VersionCompatible comparing the client's version
            // with this server's file version.
            info["compatibleResult"] = TzUtils.VersionCompatible(clientVersion, productVersion);
            var pathx64 = TzTypesSettings.GetSetupPath(true);
            if (File.Exists(pathx64))
            {
                info["setupX64"] = (int)new FileInfo(pathx64).Length;
            }
            var pathx86 = TzTypesSettings.GetSetupPath(false);
            if (File.Exists(pathx86))
            {
                info["setupX86"] = (int)new FileInfo(pathx86).Length;
            }
            info["allowMelroVikServices"] = InstanceSettings.AllowMelroVikServices;
            if (InstanceSettings.SendSystemInfo.HasValue)
            {
                info["sendSystemInfo"] = InstanceSettings.SendSystemInfo.Value;
            }
            info["apiGatewayUrl"] = InstanceSettings.ApiGatewayUrl;
            info["identityUrl"] = InstanceSettings.IdentityUrl;
            info["sqlInstance"] = TzTypesSettings.SqlInstance;
            // The sa user and password are written only for system logins or admin accounts; for
            // others these columns stay DBNull.
            if (IsSysLogin || (sqlUser != null && sqlUser.IsAdmin))
            {
                info["saUser"] = TzTypesSettings.saUser;
                info["saPassword"] = TzTypesSettings.saPassword;
            }
            infoTab.Rows.Add(info);
            AddOutTable(infoTab);

            // die Sprachen der Übersetzungen des Servers mit ihrem Stand (TelneZa lädt eine neuere Übersetzung nach)
            var locTab = new DataTable("LocLanguage");
            // One row per loaded language, with its id, name and version.
            locTab.Columns.Add("id", typeof(System.Int32));
            locTab.Columns.Add("name", typeof(System.String));
            locTab.Columns.Add("version", typeof(System.String));
            foreach (var language in LocLanguage.Languages)
                locTab.Rows.Add(language.id, language.name, language.version);
            AddOutTable(locTab);
            // Returns the shared err field, which at this point holds the result of the last
            // assignment on the chosen path.
            return err;
        }
        #endregion * bllLogin - Вход *

        #region ******* bllLogout - Выход *******
        /// <summary>
        /// Clears IsLogined first, so the session counts as logged out even if a later step fails.
        /// System logins do nothing more. ResetIDs in finally runs on every user-login exit,
        /// including errors and exceptions.
        /// </summary>
        internal TzCommandError bllLogout()
        {
            IsLogined = false;
            if (!IsSysLogin)
            {
                try
                {
                    // Configurations are saved only when the request carries input tables and
                    // login set CanSaveConfigs. The user configuration is saved first, independent
                    // of any database.
                    if (ds_in.Tables.Count > 0 && CanSaveConfigs)
                    {
                        err = SaveUserConfig();
                        if (err != TzCommandError.NoError)
                            return err;
                        DradeRen storageDB = sqlHelper.GetDB();
                        var dbIsExists = storageDB != null;
                        if (dbIsExists)
                        {
                            // A DBLockFailed result is logged and only skips the
                            // database-dependent saves. Any other InitSQL error ends the logout
                            // before the user is removed from the server.
                            err = sqlHelper.InitSQL(storageDB, null, true, null, false, false, true, null, true);
                            if (err != TzCommandError.NoError)
                            {
                                if (err == TzCommandError.DBLockFailed)
                                {
                                    TzServer.LogMessage("TzNetClient.bllLogout", "Lock DB failed", TzLogicalErrors.Error);
                                    dbIsExists = false;
                                }
                                else
                                    return err;
                            }
                        }

                        if (dbIsExists)
                        {
                            // License checks are switched off on this manager so that saving and
                            // deleting the session's temporary table are not blocked by licensing
                            // during logout.
                            var dbManager = new TzDBManager(this);
                            dbManager.CheckLicense = false;
                            dbManager.AutoResetCheckLicense = false;

                            err = SaveUserClientConfig();
                            if (err != TzCommandError.NoError)
                                return err;

                            err = SaveClientConfig();
                            if (err != TzCommandError.NoError)
                                return err;

                            // Deletes the session's temporary view table, named by
                            // TzDBDataViewManager.GetTempTableName for this client.
                            err = dbManager.dbCheckAndDeleteTable(TzDBDataViewManager.GetTempTableName(this));
                            if (err != TzCommandError.NoError)
                                return err;
                        }

                        // Only a DBLockFailed result can still be set here. It is logged again and
                        // cleared, so a locked database does not stop the logout.
                        if (err != TzCommandError.NoError)
                        {
                            TzServer.LogMessage("TzNetClient.bllLogout", "Err: " + err, TzLogicalErrors.Error);
                            err = TzCommandError.NoError;
                        }
                    }

                    // Unregisters the session from the server as the last step; its error is
                    // returned before ResetIDs runs in finally.
                    err = Server.RemoveLoginUser(this);
                    if (err != TzCommandError.NoError) return err;
                }
                catch (Exception)
                {
                    if (err == TzCommandError.NoError)
                        err = TzCommandError.GeneralExceptionError;
                    throw;
                }
                finally
                {
                    ResetIDs();
                }
            }
            return err;
        }
        #endregion * bllLogout - Выход *

        #region ******* bllReconnect - Переподключение *******
        internal TzCommandError bllReconnect()
        {
            // Performs a full login again with the current input. On success it queues a message
            // announcing the reconnect under the new UserName, sent only if the queued call
            // reports no error.
            TzCommandError err = bllLogin();
            if (err != TzCommandError.NoError)
                return err;
            QueueMethod((e, x) => {
                if (e == TzCommandError.NoError)
                {
                    SendMessage(string.Format("Client '{0}' reconnected successfully", this.UserName), TzCommandError.NoError);
                }
            }, null);
            return err;
        }
        #endregion * bllReconnect - Переподключение *

        #region ******* bllGeneratePasskey - Генерация ключа *******
        /// <summary>
        /// Requires Login, Password, IsSysLogin and InstallationCode in one GlobalLogin row.
        /// Credentials are verified, and the passkey is returned in a one-row "PassKey" table.
        /// </summary>
        internal TzCommandError bllGeneratePasskey()
        {
            TzCommandError err = TzDataManager.CheckInputValues(this, TzTable.GlobalLogin, 1, TzFilter.EmptyFilter | TzGlobalLoginFilter.Login | TzGlobalLoginFilter.Password | TzGlobalLoginFilter.IsSysLogin | TzGlobalLoginFilter.InstallationCode);
            if (err != TzCommandError.NoError) return err;
            var r = new TzDataRow(GetDataTableIn(TzTable.GlobalLogin).Rows[0]);

            var user = r[TzGlobalLoginFilter.Login].StringValue;
            var isSysLogin = r[TzGlobalLoginFilter.IsSysLogin].BooleanValue;
            var user_psw = r[TzGlobalLoginFilter.Password].StringValue;
            var installCode = r[TzGlobalLoginFilter.InstallationCode].StringValue;
            byte[] salt00 = null;

            TzDBManager dbManager = new TzDBManager(this);
            string password_hash;

            if (isSysLogin)
            {
                // Both the system login name and the password are compared with the case-sensitive
                // != operator, unlike bllLogin, which ignores case in the system login name.
                if (Server.Settings.Current.SysLogin != user || user_psw != Server.Settings.Current.SysPassword)
                {
                    return TzCommandError.InvalidLoginOrPassword;
                }
                salt00 = Server.Settings.Current.Salt;
                password_hash = Server.Settings.Current.SysPassHash;
            }
            else
            {

                TzDataTable dbUsers = null;

                dbManager.Table = TzTable.UserAccount;
                // Selects only the password hash and salt for the account whose login equals the
                // given name; the first returned row is used.
                dbManager.SelFlt = dbManager.SelFlt.Empty | TzUserAccountFilter.Password | TzUserAccountFilter.Salt;
                dbManager.FrnFlt = dbManager.FrnFlt.Empty;

                dbManager.Criteria.Add(TzUserAccountFilter.Login, TzSQLOperator.EqualsTo, user, true);

                err = dbManager.dbSelect(out dbUsers);
                if (err != TzCommandError.NoError) return err;
                if (dbUsers == null || dbUsers.Rows.Count == 0)
                {
                    return TzCommandError.InvalidLoginOrPassword;
                }

                var dbUser = dbUsers.Rows[0];
                password_hash = dbUser[TzUserAccountFilter.Password].StringTrimValue;
                salt00 = dbUser[TzUserAccountFilter.Salt].BytesValue;

                // Uses the same formula as bllLogin's password check: SHA-256 of lower-cased login
                // plus password with the stored salt, compared to the stored hash.
                var v = TzUtils.getHashSHA256(user.ToLower() + user_psw, salt00);

                if (password_hash != v)
                {
                    return TzCommandError.InvalidLoginOrPassword;
                }
            }

            var outTable = new DataTable("PassKey");
            outTable.Columns.Add("passkey", typeof(System.String));
            outTable.Rows.Add(outTable.NewRow());
            // Takes the upper-cased installation code and lower-cased login, the same shaping
            // bllLogin uses when it checks a user's passkey.
            outTable.Rows[0]["passkey"] = Server.Settings.Current.GeneratePassKey(installCode.ToUpper(), user.ToLower(), (string)password_hash, salt00);
            AddOutTable(outTable);

            return err;
        }
        #endregion
        #endregion * Авторизация *
        #endregion * IQueryManager - Команды *
    }
    #endregion * Тип TzNetClient - Thread-Safe *
}
