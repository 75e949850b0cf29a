/*
 * Keeps the client-side state of a session: the client list with each client's fiscal years and
 * VAT periods, the current client, fiscal year, VAT period and report language, the signed-in user
 * account, and lists, case-insensitive lookups and caches of master data. After a login or
 * relogin, OnLoadGlobalClientsCore reads the response's data set. It clears the per-client lists,
 * rebuilds the client dictionaries and picks the current selections from the "Current" table.
 * Logout resets the current client, the client list and the user account. OnSystemQuery handles
 * client-list refresh and client password requests before passing every command to the base class.
 * Account balances and cost-center amounts are fetched through ProcessQuery and stored in caches
 * keyed by client and date range.
 */
using System;
using System.Collections.Generic;
using System.Data;

using IxtaVik;
using DradaVel;
using DradaVel.DataCache;

namespace JalveTo {
    /// <summary>
    /// Called by OnClientPassVerify with the client name taken from the request. Returning true
    /// sends the out password back as "passKey" with NoError; returning false answers UserCanceled
    /// and sends no password.
    /// </summary>
    public delegate bool ClientPasswordVerifyHandler(string client, out string password);

    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Runtime.InteropServices.Guid("23C18C2F-F346-4491-AD8E-E77731ABB409")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public partial class TzClientManager : TzBaseClientManager, IClientQueryManager, IQueryManager {

        ParamManager pm = new ParamManager();

        /// <summary>
        /// Readonly, so the same object is always the one exposed by the UserAccount property. The
        /// first "UserAccount" row of the login data is imported into it, and logout resets it in
        /// place.
        /// </summary>
        readonly UserAccount userAccount = new UserAccount();

        /// <summary>
        /// Readonly and cleared in place on each client load; OnLoadGlobalClientsCore fills it from
        /// the "RepLanguage" table.
        /// </summary>
        readonly DataRowList<RepLanguage> repLanguageList = new DataRowList<RepLanguage>();
        DataRowList<Client> clientList = new DataRowList<Client>();
        DataRowList<CostCenter> costCenterList = new DataRowList<CostCenter>();
        DataRowList<Currency> currencyList = new DataRowList<Currency>();
        DataRowList<Country> countryList = new DataRowList<Country>();
        DataRowList<Interest> interestList = new DataRowList<Interest>();
        DataRowList<Partner> partnerList = new DataRowList<Partner>();
        DataRowList<Depreciation> depreciationList = new DataRowList<Depreciation>();
        DataRowList<Language> languageList = new DataRowList<Language>();
        DataRowList<Bank> bankList = new DataRowList<Bank>();
        DataRowList<BankAccount> bankAccountList = new DataRowList<BankAccount>();
        DataRowList<Budget> budgetList = new DataRowList<Budget>();
        DataRowList<NumRange> numRangeList = new DataRowList<NumRange>();
        DataRowList<VAT> vatList = new DataRowList<VAT>();
        DataRowList<PayType> payTypeList = new DataRowList<PayType>();
        DataRowList<PayTerm> payTermList = new DataRowList<PayTerm>();
        DataRowList<Party> partyList = new DataRowList<Party>();
        DataRowList<Transaction> transactionList = new DataRowList<Transaction>();
        DataRowList<Invoice> invoiceList = new DataRowList<Invoice>();
        DataRowList<Payment> manualPaymentList = new DataRowList<Payment>();
        DataRowList<COA> coaList = new DataRowList<COA>();
        DataRowList<AccountArea> accAreaList = new DataRowList<AccountArea>();
        DataRowList<Report> reportList = new DataRowList<Report>();
        DataRowList<ReportJob> reportJobList = new DataRowList<ReportJob>();
        DataRowList<UserAccount> userList = new DataRowList<UserAccount>();
        DataRowList<UserGroup> userGroupList = new DataRowList<UserGroup>();
        DataRowList<FrTree> frTreeList = new DataRowList<FrTree>();

        /// <summary>
        /// Holds Account rows per client key and balance key; LoadAccountsCore resets and refills
        /// one such slot.
        /// </summary>
        private DradaVel.DataCache.ICache accCache = new DradaVel.DataCache.Cache();
        /// <summary>
        /// Holds CCDataAmount rows per client, cost-center code and balance key; LoadCCAmounts
        /// resets and refills one such slot.
        /// </summary>
        private DradaVel.DataCache.ICache ccAmountCache = new DradaVel.DataCache.Cache();
        /// <summary>
        /// Reset for the current client's key by ClearListAndHash.
        /// </summary>
        private DradaVel.DataCache.ICache ctvCache = new DradaVel.DataCache.Cache();
        private DradaVel.DataCache.ICache frCache = new DradaVel.DataCache.Cache();
        private DradaVel.DataCache.ICache frDataCache = new DradaVel.DataCache.Cache();

        /// <summary>
        /// These lookups use ordinal case-insensitive keys, so "EUR" and "eur" resolve to the same
        /// entry. Here they are only cleared, together with their lists, in ClearListAndHash.
        /// </summary>
        private Dictionary<string, CostCenter> hashCostCenters = new Dictionary<string, CostCenter>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, Currency> hashCurrencies = new Dictionary<string, Currency>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, Country> hashCountries = new Dictionary<string, Country>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, Interest> hashInterests = new Dictionary<string, Interest>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, Partner> hashPartners = new Dictionary<string, Partner>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, Depreciation> hashDepreciation = new Dictionary<string, Depreciation>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, Language> hashLanguages = new Dictionary<string, Language>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, Bank> hashBanks = new Dictionary<string, Bank>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, BankAccount> hashBankAccounts = new Dictionary<string, BankAccount>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, NumRange> hashNumRanges = new Dictionary<string, NumRange>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, VAT> hashVATs = new Dictionary<string, VAT>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, PayType> hashPayTypes = new Dictionary<string, PayType>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, PayTerm> hashPayTerms = new Dictionary<string, PayTerm>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, UserAccount> hashUsers = new Dictionary<string, UserAccount>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Keyed by integer ID, unlike the string-keyed lookups above; cleared alongside them.
        /// </summary>
        private Dictionary<int, COA> dictCOAs = new Dictionary<int, COA>();
        private Dictionary<int, AccountArea> dictAccAreas = new Dictionary<int, AccountArea>();

        private DradaVel.Defaults defaults = new DradaVel.Defaults();

        /// <summary>
        /// Default flags for loading chart-of-accounts balances; this code only stores them and
        /// exposes them through the public properties below.
        /// </summary>
        bool defLoadCOAPlainBalance = false;
        bool defLoadCOAMirrorsBalance = true;
        bool defLoadCOAMonthsBalance = false;
        bool autoResetBalanceCache = false;

        DradaVel.DataCache.ObbenixCache.BalanceKey lastAccountKey;

        /// <summary>
        /// Both dictionaries are rebuilt on every client load. dictIdClients is keyed by the
        /// client's ID as it stands after import, which is the virtual ID when the login data
        /// carries client GUIDs. dictGuidClients is filled only in that GUID mode.
        /// </summary>
        Dictionary<int, Client> dictIdClients = new Dictionary<int, Client>();
        Dictionary<Guid, Client> dictGuidClients = new Dictionary<Guid, Client>();
        /// <summary>
        /// Counter for virtual client IDs; reset to 0 before each load, so the first client gets 1,
        /// the next 2, and so on.
        /// </summary>
        int lastVirtClientID = 0;

        public TzClientManager() {
        }

        public TzClientManager(bool autoInit) : base(autoInit) {
        }

        #region IQueryManager & IClientQueryManager

        /// <summary>
        /// Returns this instance, so interface users reach the base manager through the same
        /// object.
        /// </summary>
        public TzBaseClientManager BaseManager { get { return this; } }

        public event ClientPasswordVerifyHandler ClientPassVerify;

        /// <summary>
        /// Used as the fallback password in OnClientPassVerify; a null value is replaced by an
        /// empty string there before use.
        /// </summary>
        public string ClientPassword { get; set; }

        public DataRowList<Client> Clients {
            get { return clientList; }
        }

        public DataRowList<RepLanguage> RepLanguages {
            get { return repLanguageList; }
        }

        /// <summary>
        /// Unlike the other list properties, this is not a stored list: each read calls
        /// GetAccounts(-1) again.
        /// </summary>
        public DataRowList<Account> Accounts {
            get { return GetAccounts(-1); }
        }

        public DataRowList<CostCenter> CostCenters {
            get { return costCenterList; }
        }

        public DataRowList<Currency> Currencies {
            get { return currencyList; }
        }

        public DataRowList<Country> Countries {
            get { return countryList; }
        }

        public DataRowList<Interest> Interests {
            get { return interestList; }
        }

        public DataRowList<Partner> Partners {
            get { return partnerList; }
        }

        public DataRowList<Depreciation> Depreciations {
            get { return depreciationList; }
        }

        public DataRowList<Language> Languages {
            get { return languageList; }
        }

        public DataRowList<Bank> Banks {
            get { return bankList; }
        }

        public DataRowList<Budget> Budgets {
            get { return budgetList; }
        }

        public DataRowList<BankAccount> BankAccounts {
            get { return bankAccountList; }
        }

        public DataRowList<NumRange> NumRanges {
            get { return numRangeList; }
        }

        public DataRowList<PayTerm> PayTerms {
            get { return payTermList; }
        }

        public DataRowList<PayType> PayTypes {
            get { return payTypeList; }
        }

        public DataRowList<VAT> VATCodes {
            get { return vatList; }
        }

        public DataRowList<Party> Parties {
            get { return partyList; }
        }

        public DataRowList<Transaction> Transactions {
            get { return transactionList; }
        }

        public DataRowList<Invoice> Invoices {
            get { return invoiceList; }
        }

        public DataRowList<Payment> ManualPayments {
            get { return manualPaymentList; }
        }

        public DataRowList<COA> COAs {
            get { return coaList; }
        }

        public DataRowList<AccountArea> AccountAreas {
            get { return accAreaList; }
        }

        public DataRowList<Report> Reports {
            get { return reportList; }
        }

        public DataRowList<ReportJob> ReportJobs {
            get { return reportJobList; }
        }

        public DataRowList<UserAccount> UserAccounts {
            get { return userList; }
        }

        public DataRowList<UserGroup> UserGroups {
            get { return userGroupList; }
        }

        public DataRowList<DradaVel.FrTree> FrTrees {
            get { return frTreeList; }
        }

        public DradaVel.Defaults Defaults {
            get { return defaults; }
        }

        /// <summary>
        /// The current client chosen during the last client load; when no row matches the stored
        /// selection, it is the empty Client created at the start of that load.
        /// </summary>
        public DradaVel.Client Client {
            get { return client; }
        }

        public DradaVel.FiscalYear FiscalYear {
            get { return fiscalYear; }
        }

        public DradaVel.VATPeriod VatPeriod {
            get { return vatPeriod; }
        }

        public DradaVel.UserAccount UserAccount {
            get { return userAccount; }
        }

        public DradaVel.RepLanguage RepLanguage {
            get { return repLanguage; }
        }

        /// <summary>
        /// Reads the current client's ID; in GUID mode this is the virtual ID assigned during load,
        /// while the imported value is kept in originalID.
        /// </summary>
        int IClientQueryManager.ClientID {
            get { return Client.ID; }
        }

        Guid IClientQueryManager.ClientGUID {
            get { return Client.GUID; }
        }

        #endregion

        #region Public

        public bool DefLoadCOAPlainBalance {
            get { return defLoadCOAPlainBalance; }
            set { defLoadCOAPlainBalance = value; }
        }

        public bool DefLoadCOAMirrorsBalance {
            get { return defLoadCOAMirrorsBalance; }
            set { defLoadCOAMirrorsBalance = value; }
        }

        public bool DefLoadCOAMonthsBalance {
            get { return defLoadCOAMonthsBalance; }
            set { defLoadCOAMonthsBalance = value; }
        }

        public bool AutoResetBalanceCache {
            get { return autoResetBalanceCache; }
            set { autoResetBalanceCache = value; }
        }

        #endregion

        #region Virtuals

        protected override void Init() {
            base.Init();
        }

        protected override bool Done() {
            return base.Done();
        }

        /// <summary>
        /// The base class runs first, then the client data is read from the same login query's data
        /// set.
        /// </summary>
        protected override void OnLogined(TzQuery query) {
            base.OnLogined(query);
            OnLoadGlobalClients(query);
        }

        protected override void OnRelogined(TzQuery query) {
            base.OnRelogined(query);
            OnLoadGlobalClients(query);
        }

        /// <summary>
        /// After the base logout handling, the current client, the client list and the user account
        /// are reset. The other master-data lists are not cleared here; they are cleared on the
        /// next client load.
        /// </summary>
        protected override void OnLogouted2(TzQuery query) {
            base.OnLogouted2(query);
            Client.Reset();
            Clients.Clear();
            userAccount.Reset();
        }

        /// <summary>
        /// Overridable hook between login handling and the core parser.
        /// </summary>
        protected virtual void OnLoadGlobalClients(TzQuery query) {
            OnLoadGlobalClientsCore(query);
        }

        /// <summary>
        /// Reloads through LoadClients instead of parsing the notifying query's data set.
        /// </summary>
        protected virtual void OnGlobalClientsUpdateNeeded(TzQuery query) {
            LoadClients();
        }

        protected virtual void OnUserProfileChanged() {
        }

        /// <summary>
        /// The two commands handled here are acted on first. Every command, handled or not, is then
        /// passed to the base implementation.
        /// </summary>
        protected override void OnSystemQuery(TzQuery query) {
            switch(query.Cmd) {
                case TzCommand.SYS_GLOBAL_CLIENTLIST:
                    OnGlobalClientsUpdateNeeded(query);
                    break;
                case TzCommand.CL_PASSWORD_VERIFY:
                    OnClientPassVerify(query);
                    break;
            }
            base.OnSystemQuery(query);
        }

        #endregion

        #region Global

        /// <summary>
        /// Rebuilds all client-related state from a login response. The tables must be processed in
        /// this order. Clients come first, because fiscal years and VAT periods are attached to
        /// their owning client through the client dictionaries, and in ID mode they are matched
        /// against the client just selected. Any exception, such as a duplicate client key, a
        /// missing owner or a DBNull cast, is logged and leaves the state partly rebuilt.
        /// </summary>
        private void OnLoadGlobalClientsCore(TzQuery query) {
            try {

                // On an error result nothing is cleared, so the previously loaded clients and
                // selections stay in place.
                if(query.Result != TzCommandError.NoError) {
                    return;
                }

                FillDefaultsFromUserFiscalYear(query.DS);

                // Called before the current client is replaced below, so the ctvCache reset inside
                // it uses the previous client's ID.
                ClearListAndHash();

                DataTable dataTableUserAccount = query.DS.Tables["UserAccount"];
                DataTable dataTableCurrent = query.DS.Tables["Current"];
                DataTable dataTableClient = query.DS.Tables["Client"];
                DataTable dataTableFiscalYear = query.DS.Tables["FiscalYear"];
                DataTable dataTableVATPeriod = query.DS.Tables["VATPeriod"];
                DataTable dataTableRepLanguage = query.DS.Tables["RepLanguage"];
                DataTable dataTableNumRange = query.DS.Tables["NumRange"];

                if(dataTableUserAccount != null && dataTableUserAccount.Rows.Count > 0) {
                    userAccount.Import(dataTableUserAccount.Rows[0]);
                }

                // Set to true when the "Current" table has a currClientGUID column. In that GUID
                // mode clients get virtual IDs, and child rows are linked by GUID instead of by
                // client ID.
                bool guid = false;
                int currClientFID = -1;
                Guid currClientGUID = Guid.Empty;
                int currFiscalYearFID = -1;
                int currVatPeriodFID = -1;
                int currRepLanguageFID = -1;

                lastVirtClientID = 0;
                dictGuidClients.Clear();
                dictIdClients.Clear();
                clientList.Clear();
                // A fresh empty client is the current client until a matching row is found. When
                // nothing matches, Client, FiscalYear and VatPeriod stay as these empty objects.
                client = new Client();
                client.FiscalYears.Clear();
                client.VatPeriods.Clear();
                fiscalYear = new FiscalYear();
                vatPeriod = new VATPeriod();
                repLanguageList.Clear();
                // repLanguage is reset in place rather than replaced; a matching row is imported
                // into it further down.
                repLanguage.Reset();

                if(dataTableCurrent != null && dataTableCurrent.Rows.Count > 0) {
                    if(dataTableCurrent.Columns.Contains("currClientFID")) {
                        // The cast requires a non-null integer; a DBNull value throws and ends the
                        // load through the catch block.
                        currClientFID = (int)dataTableCurrent.Rows[0]["currClientFID"];
                    }
                    if(dataTableCurrent.Columns.Contains("currClientGUID")) {
                        guid = true;
                        currClientGUID = (Guid)dataTableCurrent.Rows[0]["currClientGUID"];
                    }
                    // These three columns are read without a Columns.Contains check, so the
                    // "Current" table must always carry them.
                    currFiscalYearFID = (int)dataTableCurrent.Rows[0]["currFiscalYearFID"];
                    currVatPeriodFID = (int)dataTableCurrent.Rows[0]["currVatPeriodFID"];
                    currRepLanguageFID = (int)dataTableCurrent.Rows[0]["currRepLanguageFID"];
                }

                if(dataTableClient != null && dataTableClient.Rows.Count > 0) {
                    foreach(DataRow dataRow in dataTableClient.Rows) {
                        Client c = new Client();
                        c.Import(dataRow);
                        // The imported ID is saved in originalID before it may be overwritten by a
                        // virtual one.
                        c.originalID = c.ID;

                        if(guid) {
                            // Pre-increment gives IDs starting at 1. For example, imported clients
                            // with IDs 17, 42 and 5 become 1, 2 and 3, with originalID keeping 17,
                            // 42 and 5.
                            c.ID = ++lastVirtClientID;
                            dictGuidClients.Add(c.GUID, c);
                        }

                        // Dictionary.Add throws on a duplicate key, so two clients with the same
                        // ID in ID mode, or the same GUID in GUID mode, abort the load.
                        dictIdClients.Add(c.ID, c);

                        clientList.Add(c);

                        // A non-empty current GUID takes precedence; the integer ID is only used
                        // when no GUID is given. When neither is given, no client becomes current.
                        if(currClientGUID != Guid.Empty) {
                            if(c.GUID == currClientGUID) {
                                client = c;
                            }
                        } else if(currClientFID != -1) {
                            if(c.ID == currClientFID) {
                                client = c;
                            }
                        }
                    }
                }

                if(dataTableFiscalYear != null && dataTableFiscalYear.Rows.Count > 0) {
                    foreach(DataRow dataRow in dataTableFiscalYear.Rows) {
                        FiscalYear x = new FiscalYear();
                        x.Import(dataRow);

                        if(guid) {
                            // The indexer throws KeyNotFoundException if the fiscal year's owner
                            // GUID or ID is not among the loaded clients, which aborts the rest of
                            // the load.
                            dictGuidClients[x[TzFiscalYearFrnFilter.ClientGUID].GuidValue].FiscalYears.Add(x);
                        } else {
                            dictIdClients[x[TzFiscalYearFilter.ClientID].IntValue].FiscalYears.Add(x);
                        }

                        if(currClientGUID != Guid.Empty) {
                            // The current fiscal year must belong to the current client and match
                            // currFiscalYearFID. Its ID is also written into the current client's
                            // FiscalYearID field.
                            if(x[TzFiscalYearFrnFilter.ClientGUID].GuidValue == currClientGUID && x.ID == currFiscalYearFID) {
                                client[(Enum)TzClientFrnFilter.FiscalYearID].Value = currFiscalYearFID;
                                fiscalYear = x;
                            }
                        } else if(currClientFID != -1) {
                            // Compared with client.ID, the client picked in the loop above, which
                            // is why clients are processed before fiscal years.
                            if(x[TzFiscalYearFilter.ClientID].IntValue == client.ID && x.ID == currFiscalYearFID) {
                                client[(Enum)TzClientFrnFilter.FiscalYearID].Value = currFiscalYearFID;
                                fiscalYear = x;
                            }
                        }
                    }
                }

                if(dataTableVATPeriod != null && dataTableVATPeriod.Rows.Count > 0) {
                    foreach(DataRow dataRow in dataTableVATPeriod.Rows) {
                        VATPeriod x = new VATPeriod();
                        x.Import(dataRow);

                        if(guid) {
                            // VAT periods are linked to their owning client the same way as fiscal
                            // years, with the same KeyNotFoundException when the owner is unknown.
                            dictGuidClients[x[TzVATPeriodFrnFilter.ClientGUID].GuidValue].VatPeriods.Add(x);
                        } else {
                            dictIdClients[x[TzVATPeriodFilter.ClientID].IntValue].VatPeriods.Add(x);
                        }

                        if(currClientGUID != Guid.Empty) {
                            if(x[TzVATPeriodFrnFilter.ClientGUID].GuidValue == currClientGUID && x.ID == currVatPeriodFID) {
                                vatPeriod = x;
                            }
                        } else if(currClientFID != -1) {
                            if(x[TzVATPeriodFilter.ClientID].IntValue == client.ID && x.ID == currVatPeriodFID) {
                                vatPeriod = x;
                            }
                        }
                    }
                }

                if(dataTableNumRange != null && dataTableNumRange.Rows.Count > 0) {
                    foreach(DataRow dataRow in dataTableNumRange.Rows) {
                        NumRange x = new NumRange();
                        x.Import(dataRow);
                        // Added through the NumRanges property to numRangeList, which
                        // ClearListAndHash emptied at the start of this load.
                        NumRanges.Add(x);
                    }
                }

                if(dataTableRepLanguage != null && dataTableRepLanguage.Rows.Count > 0) {
                    foreach(DataRow dataRow in dataTableRepLanguage.Rows) {
                        RepLanguage x = new RepLanguage();
                        x.Import(dataRow);
                        RepLanguages.Add(x);

                        // When several rows share currRepLanguageFID, each match is imported into
                        // repLanguage, so the last one wins.
                        if(x.ID == currRepLanguageFID) {
                            repLanguage.Import(x);
                        }
                    }
                }

                // Called only after all tables have been applied without an exception.
                ResetBalancesCache();

            } catch(Exception ex) {
                OnLogException("TzClientManager.OnLoadGlobalClientsCore", ex);
            }
        }

        /// <summary>
        /// Answers the server's password request for a client. The request's "Data" table is used
        /// only if it has exactly one row; otherwise the current client's name, error = false and
        /// timeout = 0 are kept. A set error flag always answers UserCanceled. Without an error, a
        /// registered ClientPassVerify handler decides the result and supplies the password.
        /// Without a handler, the stored ClientPassword is sent with NoError.
        /// </summary>
        private void OnClientPassVerify(TzQuery query) {
            IxtaVik.TzCommandError err = TzCommandError.NoError;
            DataTable dt = query.DS.Tables["Data"];

            string client = Client.Name;
            bool error = false;
            int timeout = 0;

            if (dt != null) {
                if (dt.Rows.Count == 1) {
                    client = (string)dt.Rows[0]["client"];
                    error = (bool)dt.Rows[0]["error"];
                    timeout = (int)dt.Rows[0]["timeout"];
                }
            }

            if(ClientPassword == null) {
                ClientPassword = string.Empty;
            }
            // p starts as the stored password, so it is sent unchanged when no handler is
            // registered.
            string p = ClientPassword;

            if(ClientPassVerify != null) {
                if(error) {
                    err = TzCommandError.UserCanceled;
                } else {
                    err = ClientPassVerify(client, out p) ? TzCommandError.NoError : TzCommandError.UserCanceled;
                }
            } else {
                if(error) {
                    err = TzCommandError.UserCanceled;
                }
            }

            // The reply reuses the CL_PASSWORD_VERIFY command marked as a Response. The "Data"
            // table with a single "passKey" row is added only on NoError, so a cancel carries no
            // password.
            using (TzQuery q = new TzQuery(TzCommand.CL_PASSWORD_VERIFY)) {
                q.QueryType = TzQueryType.Response;
                q.Result = err;
                if (err == TzCommandError.NoError) {
                    dt = q.DS.Tables.Add("Data");
                    dt.Columns.Add("passKey", typeof(string));
                    DataRow dr = dt.NewRow();
                    dr["passKey"] = p;
                    dt.Rows.Add(dr);
                }
                SendQuery(q);
            }
        }

        #endregion

        #region Core

        /// <summary>
        /// Empties the master-data lists and their lookup dictionaries so that a new client load
        /// starts from nothing. clientList, repLanguageList, reportList, reportJobList and
        /// frTreeList are not touched here.
        /// </summary>
        private void ClearListAndHash() {
            costCenterList.Clear();
            currencyList.Clear();
            countryList.Clear();
            partnerList.Clear();
            interestList.Clear();
            depreciationList.Clear();
            languageList.Clear();
            bankList.Clear();
            budgetList.Clear();
            bankAccountList.Clear();
            numRangeList.Clear();
            vatList.Clear();
            payTypeList.Clear();
            payTermList.Clear();
            partyList.Clear();
            transactionList.Clear();
            invoiceList.Clear();
            manualPaymentList.Clear();
            coaList.Clear();
            accAreaList.Clear();
            userList.Clear();
            userGroupList.Clear();

            hashCostCenters.Clear();
            hashCurrencies.Clear();
            hashCountries.Clear();
            hashInterests.Clear();
            hashDepreciation.Clear();
            hashPartners.Clear();
            hashLanguages.Clear();
            hashBanks.Clear();
            hashBankAccounts.Clear();
            hashNumRanges.Clear();
            hashVATs.Clear();
            hashPayTypes.Clear();
            hashPayTerms.Clear();
            hashUsers.Clear();
            dictCOAs.Clear();
            dictAccAreas.Clear();

            //clear ctvCache
            IKey removeClientCacheIKey = new DradaVel.DataCache.ObbenixCache.ClientKey(client.ID);
            ctvCache.ResetCache(removeClientCacheIKey);
        }

        /// <summary>
        /// Asks for account balances of one client and date range and stores them in accCache under
        /// that client key and balance key. The cache slot is reset only after a successful
        /// response, so a failed query leaves earlier entries in place. Exceptions are reported
        /// through OnExceptionCatched and mapped to InternalError.
        /// </summary>
        private TzCommandError LoadAccountsCore(DradaVel.DataCache.ObbenixCache.ClientKey clientKey, DradaVel.DataCache.ObbenixCache.BalanceKey balanceKey) {
            TzCommandError err = TzCommandError.NoError;
            try {
                using (TzQuery q = new TzQuery(this, TzCommand.AM_LISTBALANCE)) {
                    DataTable table = q.DS.Tables.Add("Account");
                    table.Columns.Add("clientFID", typeof(int));
                    table.Columns.Add("clientGUID", typeof(Guid));
                    table.Columns.Add("dateFrom", typeof(DateTime));
                    table.Columns.Add("dateUntil", typeof(DateTime));

                    // The request carries exactly one row holding the client's ID, its GUID and
                    // the date range taken from balanceKey.
                    table.Rows.Add(table.NewRow());
                    table.Rows[0]["clientFID"] = clientKey.clientID;
                    // The GUID is looked up from the loaded clients by the key's ID, which is the
                    // virtual ID in GUID mode. An ID that is not loaded throws
                    // KeyNotFoundException and returns InternalError.
                    table.Rows[0]["clientGUID"] = dictIdClients[clientKey.clientID].GUID;
                    table.Rows[0]["dateFrom"] = balanceKey.dateFrom;
                    table.Rows[0]["dateUntil"] = balanceKey.dateUntil;

                    using (TzQuery r = this.ProcessQuery(q)) {
                        err = r.Result;

                        if (err == TzCommandError.NoError) {
                            DataTable tableData = r.DS.Tables["Account"];

                            accCache.ResetCache(clientKey, balanceKey);

                            foreach (DataRow dr in tableData.Rows) {
                                Account x = new Account();
                                x.Import(dr);
                                // Each account is stored under a row key built from the imported
                                // Account, inside the slot for clientKey and balanceKey.
                                accCache.AddData(x, clientKey, balanceKey, new DradaVel.DataCache.ObbenixCache.TzDataRowKey(x));
                            }
                        }
                    }
                }
                return err;
            } catch(Exception ex) {
                OnExceptionCatched("TzClientManager.LoadAccountsCore", ex);
                return TzCommandError.InternalError;
            }
        }

        /// <summary>
        /// Asks for cost-center amounts of one client, one cost-center code and one date range, and
        /// stores them in ccAmountCache. The request goes in a "CC" table, while the response is
        /// read from a "CCAmounts" table. Unlike LoadAccountsCore, an exception is not reported; it
        /// is only turned into InternalError.
        /// </summary>
        private TzCommandError LoadCCAmounts(DradaVel.DataCache.ObbenixCache.ClientKey clientKey, DradaVel.DataCache.ObbenixCache.CodeKey ccKey, DradaVel.DataCache.ObbenixCache.BalKey balKey) {
            TzCommandError err = TzCommandError.NoError;
            try {
                using (TzQuery q = new TzQuery(this, TzCommand.AM_CC_LISTBALANCE)) {
                    DataTable table = q.DS.Tables.Add("CC");
                    table.Columns.Add("clientFID", typeof(int));
                    table.Columns.Add("clientGUID", typeof(Guid));
                    table.Columns.Add("ccCode", typeof(string));
                    table.Columns.Add("dateFrom", typeof(DateTime));
                    table.Columns.Add("dateUntil", typeof(DateTime));

                    table.Rows.Add(table.NewRow());
                    table.Rows[0]["clientFID"] = clientKey.clientID;
                    table.Rows[0]["clientGUID"] = dictIdClients[clientKey.clientID].GUID;
                    table.Rows[0]["ccCode"] = ccKey.ccCode;
                    table.Rows[0]["dateFrom"] = balKey.dateFrom;
                    table.Rows[0]["dateUntil"] = balKey.dateUntil;

                    using (TzQuery r = this.ProcessQuery(q)) {
                        err = r.Result;

                        if (err == TzCommandError.NoError) {
                            DataTable tableData = r.DS.Tables["CCAmounts"];

                            // The slot is cleared only after a successful response, so on failure
                            // the cached amounts for this key triple stay as they were.
                            ccAmountCache.ResetCache(clientKey, ccKey, balKey);

                            foreach (DataRow dr in tableData.Rows) {
                                // DBNull amounts become 0. For example, a row with balAmount null,
                                // balFcAmount 12.50 and budgetAmount 100 is stored as 0, 12.50 and
                                // 100.
                                CCDataAmount x = new CCDataAmount {
                                    accountFID = (int)dr["accountFID"],
                                    code = (string)dr["code"],
                                    balAmount = dr.IsNull("balAmount") ? 0 : (decimal)dr["balAmount"],
                                    balFcAmount = dr.IsNull("balFcAmount") ? 0 : (decimal)dr["balFcAmount"],
                                    budgetAmount = dr.IsNull("budgetAmount") ? 0 : (decimal)dr["budgetAmount"]
                                };
                                // Each amount is keyed by its own "code" value inside the slot for
                                // clientKey, ccKey and balKey.
                                ccAmountCache.AddData(x, clientKey, ccKey, balKey, new DradaVel.DataCache.ObbenixCache.CodeKey(x.code));
                            }
                        }
                    }
                }
                return err;
            } catch(Exception) {
                return TzCommandError.InternalError;
            }
        }

        #endregion

    }

}
