/*
 * Switches a logged-in session to a client and reports the result back. ApplyUserClient finds the
 * user and picks a fiscal year and VAT period. It stores the client logon in the user-client row
 * and saves timestamps on the user account. It then runs the license restriction check and, when a
 * DataSet is given, fills it with user, client, fiscal-year, VAT, template, number-range, rights,
 * license and "Current" tables. GetSAR loads user groups and parses each group's rights string,
 * and SetDefaultSAR resets the three built-in groups and writes every group back. All methods
 * report through the shared err field, and ApplyUserClient also updates the session's
 * FiscalYearID, VatPeriodID and RepLanguageID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TelbeNix;
using IxtaVik;

namespace JalraRex
{
    public partial class TzNetClient : IxtaVik.INetClient
    {
        /// <summary>
        /// The isClientChanged flag picks the path. When it is null, the user's access and sync
        /// times are stamped. When it is false, the session's own FiscalYearID is kept and the
        /// user-client row is only read. Otherwise the row is written. resetCurrFY skips the stored
        /// fiscal year and falls back to the date-based choice. When ds is null, only session state
        /// and the database change.
        /// </summary>
        internal TzCommandError ApplyUserClient(DataSet ds, bool resetCurrFY = false, bool? isClientChanged = null)
        {
            // This DBM instance is shared: its table, filters and criteria are set here for
            // UserClient and set again later for NumRange on the same object.
            TzDBManager dbm = sqlHelper.DBM;
            MasterDB.UserAccount user = null;
            TzDataRow userClient = null;
            // An empty Login skips all user and user-client work, but client data init,
            // previous-year setup and the license check still run.
            if (!String.IsNullOrEmpty(this.Login))
            {
                user = sqlHelper.UserService.GetUser(this.Login, false, true);
                // An unknown login returns before any session ID or database row changes.
                if (user == null)
                    return TzCommandError.UserClientCannotInitialize;
                // The cache is queried with Guid.Empty for this login, and a count of zero marks
                // the user as having no user-client rows. In that case, or when user-clients are
                // hidden, the session IDs are reset.
                this.m_noUserClients = sqlHelper.UserClientCache.FindUserClients(Login, Guid.Empty).Count == 0;
                if (m_noUserClients || m_hideUserClients)
                    ResetIDs();
                // Collects which user-account columns SaveUser writes. If it stays empty, the save
                // further down is skipped.
                TzFilter uachFilter1 = TzFilter.EmptyFilter;
                if (!isClientChanged.HasValue)
                {
                    uachFilter1 |= TzUserAccountFilter.AccessTime | TzUserAccountFilter.SyncTime;
                    user.loginTime = this.LoginTime;
                    user.syncTime = TzIxtaVikHelper.SqlDateTime(DateTime.Now);
                }
                if (this.ClientID != -1)
                {
                    // Newest cached user-client row for this login and client, ordered by
                    // ClientLogOnTime. It is null when the pair has never logged on, which later
                    // decides how the update row is found.
                    TzDataRow lastUserClientForLogin = sqlHelper.UserClientCache.FindUserClients(this.Login, this.ClientGUID).OrderByDescending(fy => fy[TzUserClientFilter.ClientLogOnTime].DateTimeValue)?.FirstOrDefault();
                    if (lastUserClientForLogin != null)
                    {
                        // Starts from the fiscal year stored on that row. It is replaced by the
                        // in-memory FiscalYearID only when isClientChanged is explicitly false.
                        var cfyFID = lastUserClientForLogin[TzUserClientFilter.CurrentFiscalYearFID].IntValue;
                        if (isClientChanged != null && !isClientChanged.Value)
                        {
                            cfyFID = this.FiscalYearID;
                        }
                        // Fiscal years of the current client, ordered by FromDate ascending, so
                        // the fallbacks below depend on this order.
                        var fyList = sqlHelper.ClientCache.FiscalYears.Where(fy => fy[TzFiscalYearFrnFilter.FKClientGUID].GuidValue == this.ClientGUID).OrderBy(fy => fy[TzFiscalYearFilter.FromDate].DateValue);
                        TzDataRow cfy = null;
                        // Fallback chain: first the stored or kept ID (unless resetCurrFY), then
                        // the earliest-starting year whose ToDate is after today, then the
                        // latest-starting year. For example, with years A, B, C all ended before
                        // today, C is chosen. If the client has no years, FiscalYearID is left
                        // unchanged.
                        if (!resetCurrFY)
                            cfy = fyList.Where(fy => fy.ID == cfyFID).FirstOrDefault();
                        if (cfy == null)
                            cfy = fyList.Where(fy => fy[TzFiscalYearFilter.ToDate].DateValue > DateTime.Today).FirstOrDefault();
                        if (cfy == null)
                            cfy = fyList.LastOrDefault();
                        if (cfy != null)
                        {
                        FiscalYearID = cfy.ID;
                        TzServer.LogMessage("ApplyUserClient", $"FiscalYear: '{cfy?[TzFiscalYearFilter.FiscalYear].StringTrimValue}'", 1);
                        // Today is clamped into the chosen year's range. If today is before
                        // fromDate, fromDate is used; if after toDate, toDate is used. So a past
                        // year resolves to the VAT period holding its last day.
                        DateTime checkDate = DateTime.Today;
                        DateTime fromDate = cfy[TzFiscalYearFilter.FromDate].DateValue;
                        DateTime toDate = cfy[TzFiscalYearFilter.ToDate].DateValue;
                        if (DateTime.Today <= fromDate)
                            checkDate = fromDate;
                        else if (DateTime.Today >= toDate)
                            checkDate = toDate;
                        // First VAT period, by Date, whose Date..ToDate range contains checkDate,
                        // with both ends inclusive. If none matches, VatPeriodID keeps its earlier
                        // value.
                        TzDataRow cvp = sqlHelper.ClientCache.VATPeriods.Where(vp => vp[TzVATPeriodFrnFilter.FKClientGUID].GuidValue == this.ClientGUID).OrderBy(vp => vp[TzVATPeriodFilter.Date].DateValue).
                            Where(vp => checkDate >= vp[TzVATPeriodFilter.Date].DateValue && checkDate <= vp[TzVATPeriodFrnFilter.ToDate].DateValue).FirstOrDefault();
                        if (cvp != null)
                        {
                            VatPeriodID = cvp.ID;
                            TzServer.LogMessage("ApplyUserClient", $"VatPeriod: '{cvp?[TzVATPeriodFilter.Date].DateValue.ToShortDateString()}'", 1);
                        }
                        }
                    }
                    // On the branch chosen by HasFalse, the existing user-client row is only read
                    // for its config. The else branch writes logon time and the chosen fiscal year
                    // and VAT period to the database.
                    if (TzIxtaVikHelper.HasFalse(isClientChanged))
                    {
                        userClient = this.sqlHelper.FindUserClient(this.Login, this.ClientGUID);
                    }
                    else
                    {
                        dbm.Table = TzTable.UserClient;
                        dbm.AutoSetDBID = true;
                        dbm.SelFlt = dbm.SelFlt.All;
                        dbm.FrnFlt = dbm.FrnFlt.All;
                        // Only logon time, current fiscal year and current VAT period are updated.
                        // The other user-client columns come back in the result but are not
                        // written.
                        dbm.UpdFlt = dbm.UpdFlt.Empty | TzUserClientFilter.ClientLogOnTime | TzUserClientFilter.CurrentFiscalYearFID | TzUserClientFilter.CurrentVATPeriodFID;
                        dbm.DataRow[TzUserClientFilter.ClientLogOnTime].Value = TzIxtaVikHelper.SqlDateTime(DateTime.Now);
                        dbm.DataRow[TzUserClientFilter.CurrentFiscalYearFID].Value = this.FiscalYearID;
                        dbm.DataRow[TzUserClientFilter.CurrentVATPeriodFID].Value = this.VatPeriodID;
                        // Without a cached row, the target is found by user and client IDs, newest
                        // logon first, then ID, so the returned row 0 is the most recent one. With
                        // a cached row, its ID is matched directly.
                        if (lastUserClientForLogin == null)
                        {
                            dbm.Criteria.Add(TzUserClientFilter.FKUserFID, TzSQLOperator.Equal, this.UserID, true);
                            dbm.Criteria.Add(TzUserClientFilter.FKUserClientFID, TzSQLOperator.Equal, this.ClientID, true);
                            dbm.Order.Add(TzUserClientFilter.ClientLogOnTime, SortOrder.Descending);
                            dbm.Order.Add(TzUserClientFilter.ID);
                        }
                        else
                        {
                            dbm.Criteria.Add(TzUserClientFilter.ID, TzSQLOperator.Equal, lastUserClientForLogin.ID, true);
                        }
                        TzDataTable userClients = null;
                        dbm.CheckLicense = false;
                        this.err = dbm.dbUpdate(out userClients);
                        if (err != TzCommandError.NoError)
                            return err;
                        // No matching row resets the session IDs. Otherwise the stored row is read
                        // back, and its fiscal year, VAT period and language override the values
                        // chosen above, so the database values win.
                        if (userClients.Rows.Count == 0)
                            this.ResetIDs();
                        else
                        {
                            userClient = userClients.Rows[0];
                            sqlHelper.UserClientCache.Refresh(userClient, false);
                            this.FiscalYearID = userClient[TzUserClientFilter.CurrentFiscalYearFID].IntValue;
                            this.VatPeriodID = userClient[TzUserClientFilter.CurrentVATPeriodFID].IntValue;
                            this.RepLanguageID = userClient[TzUserClientFilter.CurrentLanguageFID].IntValue;
                            // Records this client as the user's current one and adds
                            // CurUseClientTime to the set of user-account columns to save.
                            user.currClientGUID = this.ClientGUID;
                            user.useClientTime = TzIxtaVikHelper.SqlDateTime(DateTime.Now);
                            uachFilter1 |= TzUserAccountFrnFilter.CurUseClientTime;
                        }
                    }
                }
                // Saves the user account only when some column was flagged, which happens on the
                // login path or after a successful user-client update.
                if (uachFilter1.Count > 0)
                {
                    this.err = sqlHelper.UserService.SaveUser(user, uachFilter1, false);
                    if (err != TzCommandError.NoError)
                        return err;
                }
            }
            this.InitClientData();
            // Any error from here on returns before the DataSet is filled.
            this.err = this.SetPreviousFiscalYear();
            if (this.err != TzCommandError.NoError)
                return this.err;
            if (ClientID != -1)
            {
                // The license restriction check runs only when a client is selected, using the
                // cached user-clients, user accounts and clients.
                this.err = LicenseRestrictionService.CheckCustomClientRestriction(this, TzTypesSettings.GetCommonAppDirectories(),
                    Login, ClientID, sqlHelper.UserClientCache.UserClients, sqlHelper.UserAccounts.Select(u => u.Row), sqlHelper.ClientCache.Clients);
                if (this.err != TzCommandError.NoError)
                    return this.err;
            }
            // Everything below only fills the output DataSet. Each error return leaves ds holding
            // only the tables added so far.
            if (ds != null)
            {
                string clientConfigXml = string.Empty;
                string userConfigXml = string.Empty;
                string userClntConfigXml = string.Empty;
                if (user != null)
                {
                    // Prefers the user record from FindUser for this DBID and falls back to the
                    // already loaded user when none is found. Only the listed columns are
                    // exported.
                    var userAccount = this.sqlHelper.FindUser(this.Login, this.sqlHelper.DBID, user);
                    if (userAccount == null)
                        userAccount = user;
                    var tblUser = userAccount.Row.ExportToDataTable(new TzFilter(typeof(TzUserAccountFilter)).Empty | TzUserAccountFilter.ID |
                        TzUserAccountFilter.Name | TzUserAccountFilter.FullName | TzUserAccountFilter.Password | TzUserAccountFilter.Code |
                        TzUserAccountFilter.EMail | TzUserAccountFilter.Phone | TzUserAccountFilter.FKSAuthyCountryFID | TzUserAccountFilter.FKSLanguageFID |
                        TzUserAccountFilter.PublicKey | TzUserAccountFilter.LogIPNo |
                        TzUserAccountFilter.Licenses | TzUserAccountFilter.Enabled | TzUserAccountFilter.Description | TzUserAccountFilter.CreaterName |
                        TzUserAccountFilter.CreateTime | TzUserAccountFilter.LastModifierName | TzUserAccountFilter.LastModifyTime | TzUserAccountFilter.DelTime |
                        TzUserAccountFilter.AppVersion | TzUserAccountFrnFilter.CurClientGUID);
                    ds.Tables.Add(tblUser);
                }
                // With no or hidden user-clients, empty Folder, ClientAttribute and OrderGroup
                // tables are added, plus a two-column UserClient table. No client data is sent.
                if (m_noUserClients || m_hideUserClients)
                {
                    var dtFolders = new TzDataTable(TzTable.Folder).ExportToDataSet(ds);
                    var dtClAttribute = new TzDataTable(TzTable.ClientAttribute).ExportToDataSet(ds);
                    var dtOrderGroups = new TzDataTable(TzTable.OrderGroup).ExportToDataSet(ds);
                    DataTable dt_UserClients = new TzDataTable(TzTable.UserClient).Export(TzFilter.EmptyFilter | TzUserClientFilter.FKUserClientFID | TzUserClientFrnFilter.FrnCurrYearFiscalYear);
                    ds.Tables.Add(dt_UserClients);
                }
                else
                {
                    var loginClients = sqlHelper.UserClientCache.FindUserClients(this.Login, Guid.Empty);
                    var dt_foldersForLogin = new TzDataTable(TzTable.Folder);
                    List<Guid> clientGUIDs = new List<Guid>();
                    TzDataRow activeClient = null;
                    DateTime activeDateTime = DateTime.MinValue;
                    // Builds one client row per user-client entry that has a non-empty client GUID
                    // present in ClientCache. Each row is a copy of the cached client row, with
                    // per-user values layered on.
                    foreach (TzDataRow ucRow in loginClients)
                    {
                        if (ucRow[TzUserClientFrnFilter.FKClientGUID].GuidValue != Guid.Empty)
                        {
                            TzDataRow cRow = sqlHelper.ClientCache[ucRow[TzUserClientFrnFilter.FKClientGUID].GuidValue];
                            if (cRow != null)
                            {
                                TzDataRow newRow = new TzDataRow(cRow, false);
                                // The active client is the entry with the latest logon. The
                                // comparison is strict, so on equal times the first one seen
                                // stays. For example, logon times T1 < T2 make the T2 row active.
                                if (activeClient == null || activeDateTime < ucRow[TzUserClientFilter.ClientLogOnTime].DateTimeValue)
                                {
                                    activeDateTime = ucRow[TzUserClientFilter.ClientLogOnTime].DateTimeValue;
                                    activeClient = newRow;
                                }
                                // Every row starts inactive. activeClient refers to the same row
                                // object that was added to the table, so setting it true
                                // afterwards marks that row in the table.
                                newRow[TzClientFrnFilter.ActiveClient].Value = false;
                                if (newRow != null)
                                {
                                    newRow[TzClientFrnFilter.CurClient_CurrYearFiscalYear].Value = ucRow[TzUserClientFilter.CurrYearFiscalYear].Value;
                                    newRow[TzClientFrnFilter.CurClient_CurrVATPeriod].Value = ucRow[TzUserClientFilter.CurrVATPeriod].Value;
                                    newRow[TzClientFrnFilter.FolderCommonFIDPeriod].Value = ucRow[TzUserClientFilter.FolderCommonFIDPeriod].Value;
                                    newRow[TzClientFrnFilter.FolderCommonFIDStructure].Value = ucRow[TzUserClientFilter.FolderCommonFIDStructure].Value;
                                    newRow[TzClientFrnFilter.CurClient_CurrLanguage].Value = ucRow[TzUserClientFilter.CurrLanguage].Value;
                                    // HasData is true when the client's common folder FID is
                                    // non-zero or either the period or structure folder flag is
                                    // set.
                                    newRow[TzClientFrnFilter.HasData].Value = newRow[TzClientFilter.FolderCommonFID].IntValue != 0 || 
                                        newRow[TzClientFrnFilter.FolderCommonFIDStructure].BooleanValue || newRow[TzClientFrnFilter.FolderCommonFIDPeriod].BooleanValue;
                                    clientGUIDs.Add(newRow[TzClientFilter.ClientGUID].GuidValue);
                                    dt_foldersForLogin.Rows.Add(newRow);
                                }
                            }
                        }
                    }
                    if (activeClient != null)
                        activeClient[TzClientFrnFilter.ActiveClient].Value = true;
                    var cyclientsdt = dt_foldersForLogin.Export();
                    // Sorting by column names means the exported table must contain "name" and
                    // "code" columns.
                    cyclientsdt.DefaultView.Sort = "name, code";
                    cyclientsdt = cyclientsdt.DefaultView.ToTable();
                    ds.Tables.Add(cyclientsdt);
                    // Recent clients are this login's user-client rows, with a case-insensitive
                    // match on the trimmed login code. They are ordered newest logon first, capped
                    // at MaxRecentClients, and sent as table "RecentClient".
                    var cyfyList = sqlHelper.UserClientCache.UserClients.Where(x =>
                                  TzIxtaVikHelper.EqualNoCase(x[TzUserClientFrnFilter.UserLoginCode].StringTrimValue, Login, false)).OrderByDescending(y =>
                                  y[TzUserClientFilter.ClientLogOnTime].DateTimeValue).Take(Server.Settings.MaxRecentClients).ToList();
                    var cyfydt = new TzDataTable(TzTable.UserClient);
                    cyfyList.ForEach(x => cyfydt.Rows.Add(x));
                    var cyfydtEXP = cyfydt.Export(TzFilter.EmptyFilter | TzUserClientFrnFilter.FrnCurrYearFiscalYear | TzUserClientFrnFilter.FKClientGUID);
                    cyfydtEXP.TableName = "RecentClient";
                    ds.Tables.Add(cyfydtEXP);
                    // Fiscal years and VAT periods are limited to the listed clients. When nothing
                    // matches, a schema-only table is added, so these tables are always present.
                    var fyList = sqlHelper.ClientCache.FiscalYears.Where(item => clientGUIDs.Contains(item[TzFiscalYearFrnFilter.FKClientGUID].GuidValue)).ToList();
                    var cyfyFYList = fyList.Count > 0 ? TzDataTable.FromList(fyList).Export() : new TzFiscalYearDataRow().CreateTableSchema();
                    ds.Tables.Add(cyfyFYList);
                    var vapList = sqlHelper.ClientCache.VATPeriods.Where(item => clientGUIDs.Contains(item[TzVATPeriodFrnFilter.FKClientGUID].GuidValue)).ToList();
                    var cyvapVAPList = vapList.Count > 0 ? TzDataTable.FromList(vapList).Export() : new TzVATPeriodDataRow().CreateTableSchema();
                    ds.Tables.Add(cyvapVAPList);
                    // Client-specific defaults, template settings, templates, report languages,
                    // number ranges and client config are added only when a client is selected.
                    if (ClientID != -1)
                    {
                        err = OnAT.GetFiscalYearDefaults(this, ds);
                        if (err != TzCommandError.NoError)
                            return err;
                        TzDataTable dtbl_TemplateSettings = null;
                        err = GetTemplateSettings(TzTemplateSettingsType.None, ref dtbl_TemplateSettings);
                        if (err != TzCommandError.NoError)
                            return err;
                        dtbl_TemplateSettings.ExportToDataSet(ds);
                        err = GetTemplates(ds);
                        if (err != TzCommandError.NoError)
                            return err;
                        err = TzReportsManager.GetReportLanguages(this, ds);
                        if (err != TzCommandError.NoError)
                            return err;
                        // Reuses the shared DBM, now for number ranges of the current fiscal year,
                        // ordered by RangeFrom.
                        dbm.Table = TzTable.NumRange;
                        dbm.SelFlt = dbm.SelFlt.All;
                        dbm.FrnFlt = dbm.FrnFlt.Empty | TzNumRangeFrnFilter.FlatNumRange;
                        dbm.Criteria.Add(TzNumRangeFilter.FKFiscalYearFID, TzSQLOperator.Equal, (object)this.FiscalYearID, true);
                        dbm.Order.Add(TzNumRangeFilter.RangeFrom);
                        DataTable numRange;
                        this.err = dbm.dbSelect(out numRange);
                        if (this.err != TzCommandError.NoError)
                            return this.err;
                        ds.Tables.Add(numRange);
                        // clientConfigXml is only filled here, so without a selected client it
                        // stays empty in the "Current" table.
                        this.err = JalraRex.Utils.ConfigHelper.GetConfig(this, out clientConfigXml);
                        if (this.err != TzCommandError.NoError)
                            return this.err;
                    }
                }
                // A single-row "SAR" table carries the session's rights serialized as a string.
                DataTable dtSAR = ds.Tables.Add("SAR");
                dtSAR.Columns.Add("SAR", typeof(string));
                DataRow drSAR = dtSAR.NewRow();
                drSAR["SAR"] = this.SAR.SarToString();
                dtSAR.Rows.Add(drSAR);
                DataTable dtUserLicense = ds.Tables.Add("UserLicense");
                dtUserLicense.Columns.Add("licenseString", typeof(string));
                dtUserLicense.Rows.Add(dtUserLicense.NewRow());
                dtUserLicense.Rows[0]["licenseString"] = TzLicenseManager.GetLicenseString(this.Login);
                // The license error table goes into ds_out, not into the ds passed in.
                TzLicenseManager.AddErrorTable(this.ds_out, this.Login);
                // User and user-client configs are stored zipped and unzipped here. Each stays
                // empty when its source is null.
                if (user != null)
                    userConfigXml = TzUtils.UnZip(user.config, true);
                if (userClient != null)
                    userClntConfigXml = TzUtils.UnZip(userClient[TzUserClientFilter.CurrentClientConfig].BytesValue, true);
                // A single-row "Current" table reports the session IDs as they stand after all of
                // the resolution above, together with the three config strings.
                DataTable dtCurrent = new DataTable("Current");
                dtCurrent.Columns.Add("currUserFID", typeof(Int32));
                dtCurrent.Columns.Add("currClientGUID", typeof(System.Guid));
                dtCurrent.Columns.Add("currClientFID", typeof(Int32));
                dtCurrent.Columns.Add("currFiscalYearFID", typeof(Int32));
                dtCurrent.Columns.Add("currVatPeriodFID", typeof(Int32));
                dtCurrent.Columns.Add("currRepLanguageFID", typeof(Int32));
                dtCurrent.Columns.Add("clientConfigString", typeof(System.String));
                dtCurrent.Columns.Add("userConfigString", typeof(System.String));
                dtCurrent.Columns.Add("userClientConfigString", typeof(System.String));
                DataRow drCurrent = dtCurrent.NewRow();
                drCurrent["currUserFID"] = this.UserID;
                drCurrent["currClientGUID"] = this.ClientGUID;
                drCurrent["currClientFID"] = this.ClientID;
                drCurrent["currFiscalYearFID"] = this.FiscalYearID;
                drCurrent["currVatPeriodFID"] = this.VatPeriodID;
                drCurrent["currRepLanguageFID"] = this.RepLanguageID;
                drCurrent["clientConfigString"] = clientConfigXml;
                drCurrent["userConfigString"] = userConfigXml;
                drCurrent["userClientConfigString"] = userClntConfigXml;
                dtCurrent.Rows.Add(drCurrent);
                ds.Tables.Add(dtCurrent);
            }
            // Every earlier failure has already returned, so err holds the result of the last
            // checked step.
            return this.err;
        }

        /// <summary>
        /// Loads all user groups and resets the rights of groups named "Administrator", "Power
        /// User" and "Guest". Other groups are written back unchanged. It stops at the first SetSAR
        /// failure, so earlier groups may already be saved.
        /// </summary>
        internal TzCommandError SetDefaultSAR()
        {
            List<SaR> sarList;
            err = this.GetSAR(0, out sarList);
            if (err != TzCommandError.NoError)
                return err;
            foreach (SaR sar in sarList)
            {
                if (sar.UserGroupName == "Administrator")
                    sar.SetAdminRights();
                else if (sar.UserGroupName == "Power User")
                    sar.SetPowerUserRights();
                else if (sar.UserGroupName == "Guest")
                    sar.SetGuestRights();
                this.err = this.SetSAR(sar);
                if (err != TzCommandError.NoError)
                    return err;
            }
            return this.err;
        }

        /// <summary>
        /// A userGroupID above zero selects that one group; zero or less selects all groups ordered
        /// by ID. It uses its own DBM instance, and the local err shadows the field, so the shared
        /// err is not changed here.
        /// </summary>
        internal TzCommandError GetSAR(Int32 userGroupID, out List<SaR> sarList)
        {
            TzCommandError err = TzCommandError.NoError;
            TzDBManager dbm = new TzDBManager(this, false);
            sarList = new List<SaR>();
            DataTable dt = null;
            dbm.Table = TzTable.UserGroup;
            dbm.SelFlt = dbm.SelFlt.Empty | TzUserGroupFilter.ID | TzUserGroupFilter.Name | TzUserGroupFilter.SAR;
            if (userGroupID > 0)
                dbm.Criteria.Add(TzUserGroupFilter.ID, TzSQLOperator.Equal, userGroupID, true);
            else
                dbm.Order.Add(TzUserGroupFilter.ID);
            err = dbm.dbSelect(out dt);
            if (err != TzCommandError.NoError)
                return err;
            foreach (DataRow dr in dt.Rows)
            {
                SaR sar = new SaR();
                // Columns are read by the names "userGroupID", "name" and "sar". The first two are
                // cast directly, so a null ID or name in a row would throw.
                sar.UserGroupID = (int)dr["userGroupID"];
                sar.UserGroupName = (string)dr["name"];
                // The object is added before its rights are parsed. Because the list holds the
                // same reference, the parsed rights still end up in the list.
                sarList.Add(sar);
                string sarString = dr["sar"].ToString();
                sar.StringToSar(sarString);
            }
            return err;
        }
    }
}
