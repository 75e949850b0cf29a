/*
 * Handles user-related commands of the client: linking users to clients from an incoming
 * UserClient table, deleting user accounts and user groups, saving compressed user and user-client
 * configuration, storing and reading certificates in the local machine store, and reading a user's
 * group. Most methods read their input from ds_in and run database work through a TzDBManager,
 * either sqlHelper.DBM or a new one. They check each returned error code by casting it to ushort
 * and stop on the first nonzero value. bllSetUsedClient calls CreateUserFiscalYear_by_FiscalYear
 * for each fiscal year of a newly linked client, and bllSaveUserConfig runs SaveUserConfig before
 * SaveUserClientConfig.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlTypes;
using System.Security.Cryptography.X509Certificates;

using IxtaVik;
using JalraRex.MasterDB;

namespace JalraRex
{
  public partial class TzNetClient : INetClient, IDisposable, IQueryManager, IDBInfo, IObbenixInstanceQueryManager, IDBQueryManager, IDBInfoProvider, IErrorManager
  {
    /// <summary>
    /// Goes through each UserClient row in ds: Default true links the login to the client,
    /// inserting a UserClient row with a default fiscal year, VAT period and IsDefault ID if none
    /// exists; Default false removes an existing link and its UserFiscalYear rows. The first
    /// failure returns its error, and changes made for earlier rows stay. Afterwards it sets each
    /// login's default client, hands the connected clients to netClients (or notifies them when
    /// netClients is null), and refreshes the info of every database touched.
    /// </summary>
    internal TzCommandError bllSetUsedClient(DataSet ds, List<INetClient> netClients = null)
    {
      TzDataTable dt = new TzDataTable(TzTable.UserClient, ds);
      // An empty table returns success with no side effects.
      if (dt.Rows.Count == 0) { return TzCommandError.dbeNoError; }
      HashSet<string> hsUsedDbID = new HashSet<string>();
      var dicFilterLogin = new Dictionary<string, Guid>(StringComparer.OrdinalIgnoreCase);
      foreach (TzDataRow row in dt.Rows)
      {
        var cfgFilterLogin = row[TzUserClientFrnFilter.FilterLogin].StringTrimValue;
        var defaultClient = row[TzUserClientFrnFilter.Default].BooleanValue;
        var clientGUID = row[TzUserClientFrnFilter.ClientGUID].GuidValue;
        var client = sqlHelper.ClientCache[clientGUID];
        if (client == null)
        {
          TzServer.LogMessage(null, $"Client GUID={clientGUID} not found", 1);
          return TzCommandError.dbeRowNotFound;
        }

        // Only the first client GUID per login is kept, with case-insensitive keys: rows "Anna"/G1
        // then "anna"/G2 leave Anna→G1 for SetDefaultClient below.
        if (!dicFilterLogin.ContainsKey(cfgFilterLogin)) dicFilterLogin.Add(cfgFilterLogin, clientGUID);

        var clientID = client.ID;
        var dbID = client[TzClientFrnFilter.DatabaseID].StringTrimValue;
        hsUsedDbID.Add(dbID);
        var db = InstanceSettings.DBSettings[dbID];
        // The SQL context is switched for every row because rows can belong to clients in
        // different databases; FindUser and DBM below work against it.
        err = sqlHelper.InitSQL(db: db);
        if ((ushort)err != 0) { return err; }
        // The user is first looked up in the client's database; if missing, a default link creates
        // it there, while an unlink retries FindUser with a null database argument.
        var user = sqlHelper.FindUser(cfgFilterLogin, dbID);
        if (user == null)
        {
          if (defaultClient)
          {
            err = sqlHelper.GetUserOrCreate(cfgFilterLogin, dbID, out user);
            if ((ushort)err != 0) { return err; }
          }
          else
          {
            user = sqlHelper.FindUser(cfgFilterLogin, null);
          }
        }
        if (user == null)
        {
          TzServer.LogMessage(null, $"User login={cfgFilterLogin} not found", 1);
          return TzCommandError.dbeRowNotFound;
        }
        // More than one matching link is an internal error; exactly one means the link exists,
        // zero means it does not.
        var userClientRows = sqlHelper.UserClientCache.FindUserClients(cfgFilterLogin, clientGUID, dbID).OrderByDescending(x => x[TzUserClientFilter.DefaultViewDateTime].DateTimeValue).ToList();
        if (userClientRows.Count > 1)
        {
          TzServer.LogMessage(null, $"UserClient duplicated rows. Count={userClientRows.Count}, User={cfgFilterLogin}, Client GUID={clientGUID}", 1);
          return TzCommandError.dbeInternal;
        }
        else if (userClientRows.Count == 1)
        {
          var userClientID = userClientRows[0].ID;
          // Already linked and requested as default: nothing to write, and continue also skips
          // CheckClientFeatures for this row.
          if (defaultClient) { continue; }
          else
          { //delete
            var dbm = sqlHelper.DBM;
            dbm.Table = TzTable.UserClient;
            dbm.Criteria.Add(TzUserClientFilter.ID, TzSQLOperator.Equal, userClientID);
            err = dbm.dbDelete();
            if ((ushort)err != 0) { return err; }
            //UserFiscalYear
            dbm.Table = TzTable.UserFiscalYear;
            dbm.Criteria.Add(TzUserFiscalYearFrnFilter.FilterLogin, TzSQLOperator.Equal, cfgFilterLogin);
            dbm.Criteria.Add(TzUserFiscalYearFrnFilter.ClientID, TzSQLOperator.Equal, clientID);
            err = dbm.dbDelete();
            if ((ushort)err != 0) { return err; }
            sqlHelper.UserClientCache.Refresh(userClientRows[0], true);
            // Cleared so CheckClientFeatures below gets Guid.Empty for an unlinked client;
            // dicFilterLogin still holds the original GUID.
            clientGUID = Guid.Empty;
          }
        }
        else //userClientRows.Count = 0
        { //insert
          // Not default and not linked: nothing to remove.
          if (!defaultClient) { continue; }
          int userFiscalYearID;
          int fyID = -1; int vpID = -1; int isDefaultID = -1;
          if (user == null) { return TzCommandError.dbeRowNotFound; }
          // Picks the earliest-starting fiscal year that ends after today, else the
          // latest-starting one. Example: year A ended last month, year B ends next month, so B is
          // chosen.
          var fys = sqlHelper.ClientCache.FiscalYears.Where(fy => fy[TzFiscalYearFrnFilter.ClientGUID].GuidValue == clientGUID).OrderBy(fy => fy[TzFiscalYearFilter.DateStart].DateValue);
          var fiscalYear = fys.Where(fy => fy[TzFiscalYearFilter.DateEnd].DateValue > DateTime.Today).FirstOrDefault();
          if (fiscalYear == null) fiscalYear = fys.LastOrDefault();
          var date = DateTime.Today;
          if (fiscalYear != null)
          {
            fyID = fiscalYear.ID;
            var dateStart = fiscalYear[TzFiscalYearFilter.DateStart].DateValue;
            var dateEnd = fiscalYear[TzFiscalYearFilter.DateEnd].DateValue;
            // Clamps today into the chosen fiscal year: before its start gives the start date,
            // after its end gives the end date. With no fiscal year, today is kept and fyID stays
            // -1.
            if (DateTime.Today <= dateStart) { date = dateStart; }
            else if (DateTime.Today >= dateEnd) { date = dateEnd; }
          }
          // Takes the earliest-starting VAT period whose range holds date, with both ends
          // inclusive; if none holds it, vpID stays -1.
          var vatPeriod = sqlHelper.ClientCache.VATPeriods.Where(vp => vp[TzVATPeriodFrnFilter.ClientGUID].GuidValue == clientGUID).OrderBy(vp => vp[TzVATPeriodFilter.DateStart].DateValue).Where(vp => date >= vp[TzVATPeriodFilter.DateStart].DateValue && date <= vp[TzVATPeriodFrnFilter.DateEnd].DateValue).FirstOrDefault();
          if (vatPeriod != null) vpID = vatPeriod.ID;
          var dbm = sqlHelper.DBM;
          dbm.Table = TzTable.IsDefault;
          // Reads IRD from the client's IsDefault rows and uses the first row; if there are none,
          // the error is logged and the insert is refused.
          dbm.SelFlt = dbm.SelFlt.Empty | TzIsDefaultFilter.IRD;
          dbm.Criteria.Add(TzIsDefaultFilter.ClientID, TzSQLOperator.Equal, clientID);
          TzDataTable dtExt = null;
          err = dbm.dbSelect(out dtExt);
          if ((ushort)err != 0) { return err; }
          if (dtExt.Rows.Count == 0)
          {
            TzServer.LogMessage(null, $"IsDefault not exist in database '{dbID}'", 1);
            return TzCommandError.dbeInternal;
          }
          isDefaultID = dtExt.Rows[0][TzIsDefaultFilter.IRD].IntValue;

          dbm.Table = TzTable.UserClient;
          dbm.AutoSetDBID = true;
          dbm.DataRow[TzUserClientFilter.UserID].Value = user.userID;
          dbm.DataRow[TzUserClientFilter.ClientID].Value = clientID;
          dbm.DataRow[TzUserClientFilter.DefaultFiscalYearID].Value = fyID;
          dbm.DataRow[TzUserClientFilter.DefaultVATPeriodID].Value = vpID;
          dbm.DataRow[TzUserClientFilter.DefaultIsDefaultID].Value = isDefaultID;
          // The smallest SQL Server datetime, so this row sorts last under the descending
          // DefaultViewDateTime order used above.
          dbm.DataRow[TzUserClientFilter.DefaultViewDateTime].Value = SqlDateTime.MinValue.Value;

          dbm.SelFlt = dbm.SelFlt.All;
          dbm.FrnFlt = dbm.FrnFlt.All;
          TzDataTable dt_save = null;
          err = dbm.dbInsert(out dt_save);
          if ((ushort)err != 0) { return err; }
          // The cache is refreshed with the saved row; the second argument is false after this
          // insert and true after the delete above.
          sqlHelper.UserClientCache.Refresh(dt_save.Rows[0], false);
          // fys is enumerated again here, so every fiscal year of the client gets UserFiscalYear
          // rows for the client's users; the returned ID is not used.
          foreach (var fyRow in fys)
          {
            err = CreateUserFiscalYear_by_FiscalYear(fyRow.ID, out userFiscalYearID);
            if ((ushort)err != 0) { return err; }
          }
        }
        // A failing feature check is only logged and never stops the loop.
        err = CheckClientFeatures(user.licenseName, sqlHelper, clientGUID);
        if ((ushort)err != 0)
        {
          TzServer.LogMessage(null, $"CheckClientFeatures err: {err}", 1);
          err = TzCommandError.dbeNoError;
        }
      }
      foreach (var login in dicFilterLogin.Keys)
      {
        Guid guid = dicFilterLogin[login];
        // SetDefaultClient failures are logged and not returned.
        err = SetDefaultClient(ref guid, login);
        if ((ushort)err != 0)
        {
          TzServer.LogMessage(null, $"SetDefaultClient err: {err}", 1);
          err = TzCommandError.dbeNoError;
        }
        // Every connected client with this login either goes to netClients or is sent the global
        // client list directly.
        foreach (var client in Server.FindAllClientsByUserID(login))
        {
          if (netClients != null) { netClients.Add(client); }
          else
          {
            client.SendGlobalClients(this);
          }
        }
      }
      // Each distinct database touched above is refreshed once through GetDBInfo with true.
      foreach (var dbID in hsUsedDbID)
      {
        var db = sqlHelper.GetDB(dbID);
        GetDBInfo(ref db, true);
      }
      return TzCommandError.dbeNoError;
    }

    /// <summary>
    /// Expects one UserAccount row with a string login. It refuses a missing user, the last admin,
    /// or a user who is online. It then deletes the account in each of the user's databases,
    /// refreshing each one's info, removes the master record, and returns that row without the
    /// Password, Config, userAccountToken and Token columns.
    /// </summary>
    internal TzCommandError bllDeleteUserAccount()
    {
      TzCommandError err;
      if ((err = CheckOnInputValues(ds_in, "UserAccount", 1, new object[] { "login", "System.String", -1 })) != 0) { return err; }
      var dt = ds_in.Tables["UserAccount"];
      var login = (string)dt.Rows[0]["login"];
      var user = sqlHelper.UserService.GetUser(login);
      if (user == null) { return TzCommandError.dbeRowNotFound; }
      // An admin is the last one when no other account is an admin that is active and not on a
      // group license. Example: two admins, the other inactive, gives count 0 and the delete is
      // refused.
      if (user.IsAdmin && sqlHelper.UserAccounts.FindAll(x => !x.IsLogin(login) && x.IsAdmin && !x.isInactive && !x.useGroupLicense).Count == 0)
        return TzCommandError.dbeUserAccountLastAdmin;
      if (Server.CheckIsLogined(login)) { return TzCommandError.dbeUserIsOnline; }

      var userDBs = sqlHelper.GetDBUsersByLogin(login, true);
      foreach (var userDB in userDBs)
      {
        err = DeleteUserAccount(userDB);
        if ((ushort)err != 0) { return err; }
        var db = sqlHelper.GetDB(userDB.dbID);
        GetDBInfo(ref db, true);
      }
      user = sqlHelper.DeleteUser(login, null, userDBs, true);
      // XOR toggles the four sensitive column bits off the full primary filter, so the exported
      // row leaves them out.
      AddOutTable(user.Row.ExportToDataTable(user.Row.TableInfo.FilterPrimary.All ^
        TzUserAccountFilter.Password ^
        TzUserAccountFilter.Config ^
        TzUserAccountFilter.userAccountToken ^
        TzUserAccountFilter.Token));
      return TzCommandError.dbeNoError;
    }


    /// <summary>
    /// Expects one UserGroup row naming the group. System groups and groups that still have member
    /// accounts are refused. For each database holding the group, it switches the SQL context,
    /// deletes the row by its ID, runs TzRemover into ds_out and drops that database's cache entry.
    /// Finally it removes the master entry and returns the group's row.
    /// </summary>
    internal TzCommandError bllDeleteUserGroup()
    {
      TzCommandError err = TzCommandError.dbeNoError;
      var userTable = TzTable.UserGroup;
      err = TzDataManager.CheckInputValues(this, userTable, 1, TzFilter.EmptyFilter | TzUserGroupFilter.UserGroup);
      if ((ushort)err != 0) { return err; }
      var dtIn = GetDataTableIn(userTable);
      var dr = new TzDataRow(dtIn.Rows[0]);

      var userGroupName = dr[TzUserGroupFilter.UserGroup].StringTrimValue;

      var userGroup = sqlHelper.UserGroupService.GetUserGroup(userGroupName);
      if (userGroup == null) { return TzCommandError.dbeRowNotFound; }
      if (userGroup.isSystem) { return TzCommandError.dbeAccessDenied; }
      // Membership is tested against every user account's userGroupName with
      // TzIxtaVikHelper.EqualNoCase.
      if (sqlHelper.UserAccounts.Where(x => TzIxtaVikHelper.EqualNoCase(x.userGroupName, userGroupName, false)).ToList().Count > 0) { return TzCommandError.dbeUserGroupNotEmpty; }
      foreach (var userGroupDB in sqlHelper.GetDBUserGroupsByName(userGroupName))
      {
        var db = InstanceSettings.DBSettings[userGroupDB.dbID];
        err = sqlHelper.InitSQL(db: db);
        if ((ushort)err != 0) return err;
        var dbm = sqlHelper.DBM;
        dbm.Table = userTable;
        dbm.Criteria.Add(TzUserGroupFilter.UserGroupID, TzSQLOperator.Equal, userGroupDB.userGroupID);
        err = dbm.dbDelete();
        if ((ushort)err != 0) { return err; }
        TzRemover remover = new TzRemover(userGroupDB.Row.ExportToDataTable());
        err = remover.Remove(this, ds_out);
        if ((ushort)err != 0) { return err; }
        // The per-database cache entry is removed with database ID and false; the master entry
        // below uses a null database and true.
        sqlHelper.DeleteUserGroup(userGroupDB.name, userGroupDB.dbID, null, false);
      }
      sqlHelper.DeleteUserGroup(userGroup.name, null, null, true);
      AddOutTable(userGroup.Row.ExportToDataTable());
      return TzCommandError.dbeNoError;
    }


    /// <summary>
    /// Runs SaveUserConfig and then SaveUserClientConfig; the second is skipped when the first
    /// fails.
    /// </summary>
    internal TzCommandError bllSaveUserConfig()
    {
      var err = SaveUserConfig();
      if ((ushort)err != 0) { return err; }

      err = SaveUserClientConfig();

      return err;
    }

    /// <summary>
    /// Optional step: if the User input table does not hold one valid userConfigString, nothing is
    /// saved and success is returned. Otherwise the string is compressed with TzUtils.Zip, and only
    /// the Config column of the current login's account is saved.
    /// </summary>
    internal TzCommandError SaveUserConfig()
    {
      var err = TzCommandError.dbeNoError;
      DataSet ds = ds_in;
      DataSet ds_out_lcl = ds_out;
      if ((ushort)(CheckOnInputValues(ds, TzTable.User.ToString(), 1, new object[] { "userConfigString", typeof(string).FullName, -1 })) == 0)
      {

        var config = (string)ds.Tables[TzTable.User.ToString()].Rows[0]["userConfigString"];
        var user = sqlHelper.UserService.GetUser(this.Login);
        if (user == null) return TzCommandError.dbeUserAccountNotFound;
        user.config = TzUtils.Zip(config);
        err = sqlHelper.UserService.SaveUser(user, TzFilter.EmptyFilter | TzUserAccountFilter.Config, false);
        if ((ushort)err != 0) return err;
      }

      return err;
    }

    /// <summary>
    /// Runs only when a client is selected. The userClientConfigString is compressed, written into
    /// the cached UserClient row if one exists, and then written to the Config column of the
    /// database row matched by UserID and ClientID, with a 30 second timeout. A missing input value
    /// returns success without changes.
    /// </summary>
    internal TzCommandError SaveUserClientConfig()
    {
      var err = TzCommandError.dbeNoError;
      if (ClientGUID == Guid.Empty) { return err; }
      TzDBManager dbm = new TzDBManager(this);

      DataSet ds = ds_in;
      DataSet ds_out_lcl = ds_out;
      if ((ushort)(CheckOnInputValues(ds, TzTable.User.ToString(), 1, new object[] { "userClientConfigString", typeof(string).FullName, -1 })) == 0)
      {
        var config = (string)ds.Tables[TzTable.User.ToString()].Rows[0]["userClientConfigString"];
        var config64 = TzUtils.Zip(config);
        var row = sqlHelper.FindUserClient(Login, ClientGUID);
        if (row != null)
        {
          row[TzUserClientFilter.Config].Value=config64;
        }
        DataTable dt = null;
        dbm.Table = TzTable.UserClient;
        dbm.CommandTimeout = 30;
        dbm.DataRow[TzUserClientFilter.Config].Value = config64;
        dbm.UpdFlt = dbm.UpdFlt.Empty | TzUserClientFilter.Config;
        dbm.Criteria.Add(TzUserClientFilter.UserID, TzSQLOperator.Equal, UserID);
        dbm.Criteria.Add(TzUserClientFilter.ClientID, TzSQLOperator.Equal, ClientID);
        err = dbm.dbUpdate(out dt);
        return err;
      }

      return err;
    }


    /// <summary>
    /// Reads YearStart and ClientID of the fiscal year. For each user linked to that client, it
    /// inserts a UserFiscalYear row if none exists, setting every CurrentView field to YearStart.
    /// The out value is the row ID for the current UserID, or -1 if that user is not linked. The
    /// fiscal year row must exist, since Rows[0] is read without a check.
    /// </summary>
    internal TzCommandError CreateUserFiscalYear_by_FiscalYear(int fiscalYearID, out int userFiscalYearID)
    {
      var err = TzCommandError.dbeNoError;
      TzDBManager dbm = new TzDBManager(this);
      userFiscalYearID = -1;

      TzDataTable dt_out = null;
      dbm.Table = TzTable.FiscalYear;
      dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.YearStart | TzFiscalYearFilter.ClientID;
      dbm.Criteria.Add(TzFiscalYearFilter.ID, TzSQLOperator.Equal, fiscalYearID);
      err = dbm.dbSelect(out dt_out);
      if ((ushort)err != 0) { return err; }
      var yearStart_Value = dt_out.Rows[0][TzFiscalYearFilter.YearStart].IntValue;

      TzDataTable dt_userClient = null;
      dbm.Table = TzTable.UserClient;
      dbm.SelFlt = dbm.SelFlt.Empty | TzUserClientFilter.UserID;
      dbm.Criteria.Add(TzUserClientFilter.ClientID, TzSQLOperator.Equal, dt_out.Rows[0][TzFiscalYearFilter.ClientID].IntValue);
      err = dbm.dbSelect(out dt_userClient);
      if ((ushort)err != 0) { return err; }

      foreach (TzDataRow userClient_row in dt_userClient.Rows)
      {
        var userID = userClient_row[TzUserClientFilter.UserID].IntValue;

        dbm.Table = TzTable.UserFiscalYear;
        dbm.SelFlt = dbm.SelFlt.Empty | TzUserFiscalYearFilter.ID;
        dbm.Criteria.Add(TzUserFiscalYearFilter.UserID, TzSQLOperator.Equal, userID);
        dbm.Criteria.Add(TzUserFiscalYearFilter.FiscalYearID, TzSQLOperator.Equal, fiscalYearID);
        TzDataTable dt_save = null;
        err = dbm.dbSelect(out dt_save);
        if ((ushort)err != 0) { return err; }

        if (dt_save.Rows.Count == 0)
        {
          dt_save = null;
          dbm.Table = TzTable.UserFiscalYear;
          dbm.SelFlt = dbm.SelFlt.Empty | TzUserFiscalYearFilter.ID;
          dbm.DataRow[TzUserFiscalYearFilter.FiscalYearID].Value = fiscalYearID;
          dbm.DataRow[TzUserFiscalYearFilter.UserID].Value = userID;
          dbm.DataRow[TzUserFiscalYearFilter.CurrentViewDateDataEmployee].Value = yearStart_Value;
          dbm.DataRow[TzUserFiscalYearFilter.CurrentViewDataAccounting].Value = yearStart_Value;
          dbm.DataRow[TzUserFiscalYearFilter.CurrentViewDataCarrier].Value = yearStart_Value;
          dbm.DataRow[TzUserFiscalYearFilter.CurrentViewDataCountry].Value = yearStart_Value;
          dbm.DataRow[TzUserFiscalYearFilter.CurrentViewDataCreditor].Value = yearStart_Value;
          dbm.DataRow[TzUserFiscalYearFilter.CurrentViewDataCustomer].Value = yearStart_Value;
          dbm.DataRow[TzUserFiscalYearFilter.CurrentViewDataForwarder].Value = yearStart_Value;
          dbm.DataRow[TzUserFiscalYearFilter.CurrentViewDataWarehouse].Value = yearStart_Value;
          dbm.DataRow[TzUserFiscalYearFilter.CurrentViewDateDataPrice].Value = yearStart_Value;
          err = dbm.dbInsert(out dt_save);
          if ((ushort)err != 0) { return err; }
        }
        // dt_save holds either the row just found or the one just inserted, so the ID is set in
        // both cases.
        if (userID == UserID) { userFiscalYearID = dt_save.Rows[0].ID; }
      }
      return err;
    }

    /// <summary>
    /// Requires Login, CertData and SysCertFl. Empty CertData gives an empty thumbprint, which
    /// clears the stored value. With SysCertFl the thumbprint goes into the instance settings;
    /// otherwise it goes on the user account, and a certificate already used by another login is
    /// refused. A given certificate is then added to the LocalMachine My store.
    /// </summary>
    internal TzCommandError bllSetUserCertificate()
    {
      err = TzDataManager.CheckInputValues(this, TzTable.User, 1, TzFilter.EmptyFilter | TzUserAccountFilter.Login | TzUserAccountFrnFilter.CertData | TzUserAccountFrnFilter.SysCertFl);
      if ((ushort)err != 0) return err;
      var dt = new TzDataTable(TzTable.User, ds_in);
      var strLogin = dt.Rows[0][TzUserAccountFilter.Login].StringTrimValue;
      var sysCertFl = dt.Rows[0][TzUserAccountFrnFilter.SysCertFl].BooleanValue;
      var bCert = dt.Rows[0][TzUserAccountFrnFilter.CertData].BytesValue;
      X509Certificate2 cert = null;
      string certThumbprint = string.Empty;
      if (bCert != null && bCert.Length > 0)
      {
        cert = new X509Certificate2(bCert);
        certThumbprint = cert.Thumbprint;
      }

      if (sysCertFl)
      {
        var settings = Server.Settings.Current;
        settings.SysCertThumbprint = certThumbprint;
        ServiceLocator.SettingsProvider.SaveInstanceSettings(settings, OnServerSettingsChanged);
      }
      else
      {
        var user = sqlHelper.UserService.GetUser(strLogin);
        if (user == null) return TzCommandError.dbeUserLoginNotFound;
        if (cert != null && sqlHelper.UserAccounts.Any(x => !x.IsLogin(strLogin) && x.certThumbprint == certThumbprint)) { return TzCommandError.dbeUserCertificateDuplicated; }
        user.certThumbprint = certThumbprint;
        err = sqlHelper.UserService.SaveUser(user, TzFilter.EmptyFilter | TzUserAccountFilter.CertThumbprint, true);
        if ((ushort)err != 0) return err;
      }
      if (cert != null)
      {
        var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
        store.Open(OpenFlags.ReadWrite);
        // The search counts only certificates that pass validation, because validOnly is true; Add
        // runs when none are found.
        if (store.Certificates.Find(X509FindType.FindByThumbprint, certThumbprint, true).Count == 0)
          store.Add(cert);
        store.Close();
      }
      return err;
    }

    /// <summary>
    /// Gets the thumbprint from the instance settings or from the login's account. It then looks in
    /// the LocalMachine My store without validation and writes the first match's raw bytes into the
    /// input row's CertData, returning that table. An empty thumbprint or no match returns
    /// dbeCertificateNotFound.
    /// </summary>
    internal TzCommandError bllGetUserCertificate()
    {
      TzCommandError err = TzCommandError.dbeInternal;
      err = TzDataManager.CheckInputValues(this, TzTable.User, 1, TzFilter.EmptyFilter);
      if ((ushort)err != 0) return err;
      var dt = new TzDataTable(TzTable.User, ds_in);
      var dr = dt.Rows[0];
      var strLogin = dr[TzUserAccountFilter.Login].StringTrimValue;
      var sysCertFl = dr[TzUserAccountFrnFilter.SysCertFl].BooleanValue;
      string certThumbprint = null;
      MasterDB.UserAccount user = null;
      if (sysCertFl)
      {
        certThumbprint = Server.Settings.Current.SysCertThumbprint;
      }
      else
      {
        user = sqlHelper.FindUser(strLogin);
        certThumbprint = user == null ? string.Empty : user.certThumbprint;
      }
      if (string.IsNullOrEmpty(certThumbprint)) return TzCommandError.dbeCertificateNotFound;
      X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
      store.Open(OpenFlags.ReadOnly);
      var certCollection = store.Certificates.Find(X509FindType.FindByThumbprint, certThumbprint, false);
      if (certCollection.Count == 0) return TzCommandError.dbeCertificateNotFound;
      dr[TzUserAccountFrnFilter.CertData].Value = certCollection[0].RawData;
      store.Close();
      AddOutTable(dt);
      return TzCommandError.dbeNoError;
    }

    /// <summary>
    /// Reads the UserGroup column of the User row with userID. Anything other than exactly one row
    /// returns success with userGroupFID left at -1.
    /// </summary>
    internal TzCommandError GetUserGroup(int userID, out int userGroupFID)
    {
      userGroupFID = -1;
      var err = TzCommandError.dbeNoError;
      TzDBManager dbm = new TzDBManager(this);
      dbm.Table = TzTable.User;
      dbm.SelFlt = dbm.SelFlt.Empty | TzUserAccountFilter.UserGroup;
      dbm.Criteria.Add(TzUserAccountFilter.UserID, TzSQLOperator.Equal, userID);
      TzDataTable dt_out = null;
      err = dbm.dbSelect(out dt_out);
      if ((ushort)err != 0) { return err; }
      if (dt_out.Rows.Count != 1) { return TzCommandError.dbeNoError; }
      userGroupFID = dt_out.Rows[0][TzUserAccountFilter.UserGroup].IntValue;
      return err;
    }
  }
}
