/*
 * Turns the login reply into client state. The reply's DataSet becomes a list of clients, each
 * carrying its fiscal years and VAT periods, and the current client, fiscal year, VAT period and
 * report language are picked out. Per-client lists, code dictionaries and caches are cleared on
 * the same load. Login and relogin both run this load after the base handling, and logout resets
 * the client, the client list and the user. System queries either reload the clients or answer a
 * client-password check with a second system query. Account and cost-center amount loads send a
 * one-row request table through ProcessQuery and refill a keyed cache for that client and period.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using IxtaVik;
using DradaVel;
using DradaVel.DataCache;
using DradaVel.DataCache.ObbenixCache;
using PelvaTor.Forms;

namespace PelvaTor
{
    [Guid("23C18C2F-F346-4491-AD8E-E77731ABB409"), ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class TzClientManager : TzBaseClientManager, DradaVel.IClientQueryManager
    {
        /// <summary>
        /// Caches addressed by key tuples. accCache holds accounts per client and balance key
        /// (filled in LoadAccountsCore). ccAmountCache holds cost-center amounts per client,
        /// cost-center code and period (filled in LoadCCAmounts). ctvCache is reset for the current
        /// client each time ClearListAndHash runs.
        /// </summary>
        private readonly ICache accCache = new Cache();
        private readonly ICache ccAmountCache = new Cache();
        private readonly ICache ctvCache = new Cache();
        private readonly ICache frCache = new Cache();
        private readonly ICache frDataCache = new Cache();

        public TzClientManager() { }

        public TzClientManager(bool autoInit, bool withGUI) : base(autoInit, withGUI) { }

        /// <summary>
        /// Returns this same object typed as the base manager, so callers holding the interface can
        /// reach base members without a cast.
        /// </summary>
        public TzBaseClientManager BaseManager { get { return (this); } }

        private readonly ParamManager pm = new ParamManager();
        private readonly UserAccount userAccount = new UserAccount();
        /// <summary>
        /// The lists below are exposed directly by the properties further down and are cleared and
        /// refilled in place. Code that holds a reference to one sees later reloads rather than a
        /// snapshot.
        /// </summary>
        private readonly DataRowList<RepLanguage> repLanguageList = new DataRowList<RepLanguage>();
        private readonly DataRowList<Client> clientList = new DataRowList<Client>();
        private readonly DataRowList<CostCenter> costCenterList = new DataRowList<CostCenter>();
        private readonly DataRowList<Currency> currencyList = new DataRowList<Currency>();
        private readonly DataRowList<Country> countryList = new DataRowList<Country>();
        private readonly DataRowList<Interest> interestList = new DataRowList<Interest>();
        private readonly DataRowList<Partner> partnerList = new DataRowList<Partner>();
        private readonly DataRowList<Depreciation> depreciationList = new DataRowList<Depreciation>();
        private readonly DataRowList<Language> languageList = new DataRowList<Language>();
        private readonly DataRowList<Bank> bankList = new DataRowList<Bank>();
        private readonly DataRowList<BankAccount> bankAccountList = new DataRowList<BankAccount>();
        private readonly DataRowList<Budget> budgetList = new DataRowList<Budget>();
        private readonly DataRowList<NumRange> numRangeList = new DataRowList<NumRange>();
        private readonly DataRowList<VAT> vatList = new DataRowList<VAT>();
        private readonly DataRowList<PayType> payTypeList = new DataRowList<PayType>();
        private readonly DataRowList<PayTerm> payTermList = new DataRowList<PayTerm>();
        private readonly DataRowList<Party> partyList = new DataRowList<Party>();
        private readonly DataRowList<Transaction> transactionList = new DataRowList<Transaction>();
        private readonly DataRowList<Invoice> invoiceList = new DataRowList<Invoice>();
        private readonly DataRowList<Payment> manualPaymentList = new DataRowList<Payment>();
        private readonly DataRowList<COA> coaList = new DataRowList<COA>();
        private readonly DataRowList<AccountArea> accAreaList = new DataRowList<AccountArea>();
        private readonly DataRowList<Report> reportList = new DataRowList<Report>();
        private readonly DataRowList<ReportJob> reportJobList = new DataRowList<ReportJob>();
        private readonly DataRowList<UserAccount> userList = new DataRowList<UserAccount>();
        private readonly DataRowList<UserGroup> userGroupList = new DataRowList<UserGroup>();
        private readonly DataRowList<FrTree> frTreeList = new DataRowList<FrTree>();
        /// <summary>
        /// Code-keyed lookups use OrdinalIgnoreCase, so "chf" and "CHF" resolve to the same entry,
        /// and adding both would throw a duplicate-key exception.
        /// </summary>
        private readonly Dictionary<string, CostCenter> hashCostCenters = new Dictionary<string, CostCenter>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Currency> hashCurrencies = new Dictionary<string, Currency>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Country> hashCountries = new Dictionary<string, Country>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Interest> hashInterests = new Dictionary<string, Interest>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Partner> hashPartners = new Dictionary<string, Partner>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Depreciation> hashDepreciation = new Dictionary<string, Depreciation>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Language> hashLanguages = new Dictionary<string, Language>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Bank> hashBanks = new Dictionary<string, Bank>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, BankAccount> hashBankAccounts = new Dictionary<string, BankAccount>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, NumRange> hashNumRanges = new Dictionary<string, NumRange>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, VAT> hashVATs = new Dictionary<string, VAT>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, PayType> hashPayTypes = new Dictionary<string, PayType>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, PayTerm> hashPayTerms = new Dictionary<string, PayTerm>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, UserAccount> hashUsers = new Dictionary<string, UserAccount>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// COAs and account areas are keyed by integer ID instead of by code.
        /// </summary>
        private readonly Dictionary<int, COA> dictCOAs = new Dictionary<int, COA>();
        private readonly Dictionary<int, AccountArea> dictAccAreas = new Dictionary<int, AccountArea>();
        private readonly Defaults defaults = new Defaults();

        /// <summary>
        /// Default switches read and written through the DefLoad… and AutoResetBalanceCache
        /// properties below; this file only stores them.
        /// </summary>
        private bool autoResetBalanceCache = false;
        private bool defLoadCOAPlainBalance = false;
        private bool defLoadCOAMirrorsBalance = true;
        private bool defLoadCOAMonthsBalance = false;

        /// <summary>
        /// dictIdClients is keyed by Client.ID as it stands after loading, which in GUID mode is
        /// the renumbered virtual ID. dictGuidClients is filled only in GUID mode.
        /// </summary>
        private readonly Dictionary<int, Client> dictIdClients = new Dictionary<int, Client>();
        private readonly Dictionary<Guid, Client> dictGuidClients = new Dictionary<Guid, Client>();

        private BalanceKey lastAccountKey = null;
        /// <summary>
        /// Counter for virtual client IDs in GUID mode. It is reset to 0 on each load, so the first
        /// client gets 1.
        /// </summary>
        private int lastVirtClientID = 0;

        #region IClientQueryManager Members

        public DataRowList<Client> Clients { get { return (clientList); } }
        public DataRowList<RepLanguage> RepLanguages { get { return (repLanguageList); } }
        public DataRowList<Account> Accounts
        {
            get
            {
                // Unlike the other list properties, this builds a new list on every get by calling
                // GetAccounts. Each access repeats the fill, and changes to the returned list do
                // not reach the manager.
                DataRowList<Account> accountList = new DataRowList<Account>();
                GetAccounts(accountList, -1, false);
                return accountList;
            }
        }
        public DataRowList<CostCenter> CostCenters { get { return (costCenterList); } }
        public DataRowList<Currency> Currencies { get { return (currencyList); } }
        public DataRowList<Country> Countries { get { return (countryList); } }
        public DataRowList<Interest> Interests { get { return (interestList); } }
        public DataRowList<Partner> Partners { get { return (partnerList); } }
        public DataRowList<Depreciation> Depreciations { get { return (depreciationList); } }
        public DataRowList<Language> Languages { get { return (languageList); } }
        public DataRowList<Bank> Banks { get { return (bankList); } }
        public DataRowList<Budget> Budgets { get { return (budgetList); } }
        public DataRowList<BankAccount> BankAccounts { get { return (bankAccountList); } }
        public DataRowList<NumRange> NumRanges { get { return (numRangeList); } }
        public DataRowList<PayTerm> PayTerms { get { return (payTermList); } }
        public DataRowList<PayType> PayTypes { get { return (payTypeList); } }
        public DataRowList<VAT> VATCodes { get { return (vatList); } }
        public DataRowList<Party> Parties { get { return (partyList); } }
        public DataRowList<Transaction> Transactions { get { return (transactionList); } }
        public DataRowList<Invoice> Invoices { get { return (invoiceList); } }
        public DataRowList<Payment> ManualPayments { get { return (manualPaymentList); } }
        public DataRowList<COA> COAs { get { return (coaList); } }
        public DataRowList<AccountArea> AccountAreas { get { return (accAreaList); } }
        public DataRowList<Report> Reports { get { return (reportList); } }
        public DataRowList<ReportJob> ReportJobs { get { return (reportJobList); } }
        public DataRowList<UserAccount> UserAccounts { get { return (userList); } }
        public DataRowList<UserGroup> UserGroups { get { return (userGroupList); } }
        public DataRowList<FrTree> FrTrees { get { return (frTreeList); } }
        public Defaults Defaults { get { return (defaults); } }
        public Client Client { get { return (client); } }
        public FiscalYear FiscalYear { get { return (fiscalYear); } }
        public VATPeriod VatPeriod { get { return (vatPeriod); } }
        public UserAccount UserAccount { get { return (userAccount); } }
        /// <summary>
        /// In GUID mode this is the virtual ID assigned during loading, not the server's ID; the
        /// server value is kept in originalID.
        /// </summary>
        int DradaVel.IClientQueryManager.ClientID { get { return (Client.ID); } }
        Guid DradaVel.IClientQueryManager.ClientGUID { get { return (Client.GUID); } }

        // Formular für Rückfragen und das Umleiten von Aufrufen (wie in der Kopie von 020)
        System.Windows.Forms.Form activeForm;

        /// <summary>
        /// Aktives Formular des Clients; ohne Oberfläche immer null
        /// </summary>
        public System.Windows.Forms.Form ActiveForm
        {
            get
            {
                // Without a GUI the getter always yields null and the setter below ignores the
                // value, so SyncInvoke is null as well.
                if (!withGUI) return null;
                lock (syncActiveForm)
                {
                    // A form that was closed and disposed is dropped here, so callers never get a
                    // disposed form as the invoke target.
                    if (activeForm != null && activeForm.IsDisposed) activeForm = null;
                    return activeForm;
                }
            }
            set
            {
                if (!withGUI) return;
                lock (syncActiveForm) activeForm = value;
            }
        }

        /// <summary>
        /// Ziel für das Umleiten von Aufrufen in den Thread der Oberfläche: das aktive Formular
        /// </summary>
        public System.ComponentModel.ISynchronizeInvoke SyncInvoke { get { return ActiveForm; } }
        /// <summary>
        /// Plain pass-through properties for the default switches declared above.
        /// </summary>
        public bool DefLoadCOAPlainBalance { get { return (defLoadCOAPlainBalance); } set { defLoadCOAPlainBalance = value; } }
        public bool DefLoadCOAMirrorsBalance { get { return (defLoadCOAMirrorsBalance); } set { defLoadCOAMirrorsBalance = value; } }
        public bool DefLoadCOAMonthsBalance { get { return (defLoadCOAMonthsBalance); } set { defLoadCOAMonthsBalance = value; } }
        public bool AutoResetBalanceCache { get { return (autoResetBalanceCache); } set { autoResetBalanceCache = value; } }
        public RepLanguage RepLanguage { get { return (repLanguage); } }

        /// <summary>
        /// Password used when no ClientPassVerify handler is attached. OnClientPassVerify turns
        /// null into an empty string before sending it.
        /// </summary>
        public string ClientPassword { get; set; }
        /// <summary>
        /// Called with the client name; it returns true to accept and hands back the password
        /// through its out parameter. With several subscribers only the last one's return value and
        /// password count, as with any multicast delegate.
        /// </summary>
        public event ClientPasswordVerifyHandler ClientPassVerify;

        #endregion IClientQueryManager Members

        protected override void Init()
        {
            base.Init();
        }

        protected override bool Done()
        {
            return (base.Done());
        }

        

        /// <summary>
        /// The base handling runs first, then the client data is read from the same reply query.
        /// </summary>
        protected override void OnLogined(TzQuery query)
        {
            base.OnLogined(query);
            OnLoadGlobalClients(query);
        }

        /// <summary>
        /// A relogin rebuilds all client state exactly as a first login does.
        /// </summary>
        protected override void OnRelogined(TzQuery query)
        {
            base.OnRelogined(query);
            OnLoadGlobalClients(query);
        }

        /// <summary>
        /// Only the current client, the client list and the user account are reset here. The ID and
        /// GUID dictionaries, the other lists and the caches keep their contents until the next
        /// load.
        /// </summary>
        protected override void OnLogouted2(TzQuery query)
        {
            base.OnLogouted2(query);
            client.Reset();
            clientList.Clear();
            userAccount.Reset();
        }

        /// <summary>
        /// Virtual hook so derived managers can wrap or replace the client load after login and
        /// relogin.
        /// </summary>
        protected virtual void OnLoadGlobalClients(TzQuery query)
        {
            OnLoadGlobalClientsCore(query);
        }

        /// <summary>
        /// Runs when the server reports CMD_SYSTEM_GLOBAL_CLIENTS_UPDATED, reloading clients
        /// through LoadClients.
        /// </summary>
        protected virtual void OnGlobalClientsUpdateNeeded(TzQuery query)
        {
            LoadClients();
        }

        protected virtual void OnUserProfileChanged()
        {
        }

        /// <summary>
        /// The two known commands are handled first. The base handler then runs for every system
        /// query, including these two.
        /// </summary>
        protected override void OnSystemQuery(TzQuery query)
        {
            switch (query.Cmd)
            {
                case TzCommand.CMD_SYSTEM_GLOBAL_CLIENTS_UPDATED:
                    OnGlobalClientsUpdateNeeded(query);
                    break;
                case TzCommand.CMD_VERIFY_CLIENT_PASS:
                    OnClientPassVerify(query);
                    break;
                default:
                    break;
            }
            base.OnSystemQuery(query);
        }

        /// <summary>
        /// Step order matters: the user, clients, fiscal years and VAT periods must be read in this
        /// sequence, because the fiscal years and VAT periods are attached to clients looked up in
        /// the dictionaries filled by the client loop.
        /// </summary>
        private void OnLoadGlobalClientsCore(TzQuery query)
        {
            try
            {
                // A failed reply returns before anything is cleared, so the previous client state
                // stays intact.
                if (query.Result != TzCommandError.OK) { return; }
                FillDefaultsFromUserFiscalYear(query.DS);
                // ClearListAndHash resets ctvCache for client.ID, and this runs before client is
                // replaced below, so it is the previous client's cache entry that is dropped.
                ClearListAndHash();
                DataTable dtUserAccount = query.DS.Tables["UserAccount"];
                DataTable dtCurrent = query.DS.Tables["Current"];
                DataTable dtClient = query.DS.Tables["Client"];
                DataTable dtFiscalYear = query.DS.Tables["FiscalYear"];
                DataTable dtVATPeriod = query.DS.Tables["VATPeriod"];
                DataTable dtRepLanguage = query.DS.Tables["RepLanguage"];
                DataTable dtNumRange = query.DS.Tables["NumRange"];
                // Only the first UserAccount row is imported; any further rows are ignored.
                if (dtUserAccount != null && dtUserAccount.Rows.Count > 0) { userAccount.Import(dtUserAccount.Rows[0], false); }

                // GUID mode is switched on only by the presence of a currClientGUID column in the
                // Current table, not by its value.
                bool useGUID = false;
                int currClientID = -1;
                Guid currClientGUID = Guid.Empty;
                int currFYearID = -1;
                int currVATPeriodID = -1;
                int currRepLangID = -1;
                lastVirtClientID = 0;
                dictGuidClients.Clear();
                dictIdClients.Clear();
                clientList.Clear();
                // A fresh Client object replaces the current one. If no client row matches below,
                // client stays this empty object and every loaded client keeps isCurrent false.
                client = new Client();
                client.FiscalYears.Clear();
                client.VatPeriods.Clear();
                fiscalYear = new FiscalYear();
                vatPeriod = new VATPeriod();
                repLanguageList.Clear();
                repLanguage.Reset();
                // The fiscal year, VAT period and report language IDs are read with direct casts,
                // so these columns must exist and be non-null. Otherwise the exception ends the
                // load in the catch below, with the lists already cleared.
                if (dtCurrent != null && dtCurrent.Rows.Count > 0)
                {
                    if (dtCurrent.Columns.Contains("currClientFID")) { currClientID = (int)dtCurrent.Rows[0]["currClientFID"]; }
                    if (dtCurrent.Columns.Contains("currClientGUID"))
                    {
                        useGUID = true;
                        currClientGUID = (Guid)dtCurrent.Rows[0]["currClientGUID"];
                    }
                    currFYearID = (int)dtCurrent.Rows[0]["currFiscalYearFID"];
                    currVATPeriodID = (int)dtCurrent.Rows[0]["currVatPeriodFID"];
                    currRepLangID = (int)dtCurrent.Rows[0]["currRepLanguageFID"];
                }
                if (dtClient != null && dtClient.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtClient.Rows)
                    {
                        Client cli = new Client();
                        cli.Import(dr, false);
                        cli.originalID = cli.ID;
                        cli.isCurrent = false;
                        // In GUID mode clients are renumbered in row order while originalID keeps
                        // the server ID. For example, rows with IDs 17, 4 and 9 become 1, 2 and 3.
                        if (useGUID) { cli.ID = ++lastVirtClientID; }

                        // Dictionary.Add throws on a repeated GUID or ID, which aborts the whole
                        // load through the catch.
                        if (useGUID) { dictGuidClients.Add(cli.GUID, cli); }
                        dictIdClients.Add(cli.ID, cli);
                        clientList.Add(cli);

                        // A non-empty current GUID selects by GUID. Otherwise the ID from
                        // currClientFID is compared with cli.ID, which in GUID mode is already the
                        // virtual number.
                        if (currClientGUID != Guid.Empty)
                        {
                            if (cli.GUID == currClientGUID) { client = cli; client.isCurrent = true; }
                        }
                        else
                        {
                            if (currClientID != -1 && cli.ID == currClientID) { client = cli; client.isCurrent = true; }
                        }
                    }
                }
                // Each fiscal year is attached to its owning client through the dictionary
                // indexer, so a row naming a client that is not in the client table throws
                // KeyNotFoundException and ends the load.
                if (dtFiscalYear != null && dtFiscalYear.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtFiscalYear.Rows)
                    {
                        FiscalYear fyear = new FiscalYear();
                        fyear.Import(dr, false);
                        if (useGUID)
                        {
                            dictGuidClients[fyear[TzFiscalYearFrnFilter.clientGUID].GuidValue].FiscalYears.Add(fyear);
                        }
                        else
                        {
                            dictIdClients[fyear[TzFiscalYearFilter.clientFID].IntValue].FiscalYears.Add(fyear);
                        }
                        if (currClientGUID != Guid.Empty)
                        {
                            if (fyear[TzFiscalYearFrnFilter.clientGUID].GuidValue == currClientGUID && fyear.ID == currFYearID)
                            {
                                // Besides picking the current fiscal year, its ID is written into
                                // the current client's fiscalYearFID field.
                                client[TzClientFrnFilter.fiscalYearFID].Value = currFYearID;
                                fiscalYear = fyear;
                            }
                        }
                        else
                        {
                            // This compares against client.ID, the current client chosen in the
                            // client loop, so fiscal years must be processed after clients. A
                            // currClientFID of -1 matches nothing.
                            if (currClientID != -1 && fyear[TzFiscalYearFilter.clientFID].IntValue == client.ID && fyear.ID == currFYearID)
                            {
                                client[TzClientFrnFilter.fiscalYearFID].Value = currFYearID;
                                fiscalYear = fyear;
                            }
                        }
                    }
                }
                // VAT periods follow the same attach-and-select rules as fiscal years, but only
                // the vatPeriod field is set; nothing is written into the client.
                if (dtVATPeriod != null && dtVATPeriod.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtVATPeriod.Rows)
                    {
                        VATPeriod vatPered = new VATPeriod();
                        vatPered.Import(dr, false);
                        if (useGUID)
                        {
                            dictGuidClients[vatPered[TzVATPeriodFrnFilter.clientGUID].GuidValue].VatPeriods.Add(vatPered);
                        }
                        else
                        {
                            dictIdClients[vatPered[TzVATPeriodFilter.clientFID].IntValue].VatPeriods.Add(vatPered);
                        }
                        if (currClientGUID != Guid.Empty)
                        {
                            if (vatPered[TzVATPeriodFrnFilter.clientGUID].GuidValue == currClientGUID && vatPered.ID == currVATPeriodID)
                            {
                                vatPeriod = vatPered;
                            }
                        }
                        else
                        {
                            if (currClientID != -1 && vatPered[TzVATPeriodFilter.clientFID].IntValue == client.ID && vatPered.ID == currVATPeriodID)
                            {
                                vatPeriod = vatPered;
                            }
                        }
                    }
                }
                // Number ranges go into numRangeList, which ClearListAndHash emptied, but
                // hashNumRanges is not filled here.
                if (dtNumRange != null && dtNumRange.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtNumRange.Rows)
                    {
                        NumRange numRange = new NumRange();
                        numRange.Import(dr, false);
                        NumRanges.Add(numRange);
                    }
                }
                // The matching report language is imported into the existing repLanguage object
                // instead of replacing it, so references already held to that object receive the
                // new values.
                if (dtRepLanguage != null && dtRepLanguage.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtRepLanguage.Rows)
                    {
                        RepLanguage newRepLang = new RepLanguage();
                        newRepLang.Import(dr, false);
                        RepLanguages.Add(newRepLang);
                        if (newRepLang.ID == currRepLangID) { repLanguage.Import(newRepLang); }
                    }
                }
                // Runs last, after the new current client is set, so balance data cached for the
                // earlier state is not reused.
                ResetBalancesCache();
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so a login succeeds even when this
                // load stopped partway, leaving whatever was filled before the failure.
                OnLogException("TzClientManager.OnLoadGlobalClientsCore", e);
            }
        }

        /// <summary>
        /// Answers a server request for a client password. An error flag always yields CANCEL.
        /// Otherwise an attached handler decides, and without a handler the stored ClientPassword
        /// is sent with OK.
        /// </summary>
        private void OnClientPassVerify(TzQuery query)
        {
            TzCommandError err = TzCommandError.OK;
            DataTable dt = query.DS.Tables["Data"];
            // Inside this method the local string client shadows the client field and holds only a
            // name. It defaults to the current client's name when the Data table does not have
            // exactly one row.
            string client = Client.Name;
            bool error = false;
            if (dt != null && dt.Rows.Count == 1)
            {
                client = (string)dt.Rows[0]["client"];
                error = (bool)dt.Rows[0]["error"];
                int timeout = (int)dt.Rows[0]["timeout"];
            }
            // Normalizes a null password to an empty string, so a non-null passKey value is sent
            // when the result is OK.
            if (ClientPassword == null) { ClientPassword = string.Empty; }
            string pass = ClientPassword;
            if (ClientPassVerify != null)
            {
                if (error) { err = TzCommandError.CANCEL; }
                else
                {
                    err = ClientPassVerify(client, out pass) ? TzCommandError.OK : TzCommandError.CANCEL;
                }
            }
            else
            {
                if (error) { err = TzCommandError.CANCEL; }
            }

            // The reply is a separate CMD_VERIFY_CLIENT_PASS2 system query. A Data table with
            // passKey is added only on OK; a cancel sends just the result code.
            using (TzQuery verifyQuery = new TzQuery(TzCommand.CMD_VERIFY_CLIENT_PASS2))
            {
                verifyQuery.QueryType = TzQueryType.System;
                verifyQuery.Result = err;
                if (err == TzCommandError.OK)
                {
                    dt = verifyQuery.DS.Tables.Add("Data");
                    dt.Columns.Add("passKey", typeof(string));
                    DataRow dr = dt.NewRow();
                    dr["passKey"] = pass;
                    dt.Rows.Add(dr);
                }
                SendQuery(verifyQuery);
            }
        }

        /// <summary>
        /// Empties the per-client lists and lookups before a new load. clientList and
        /// repLanguageList are cleared by the caller instead, and reportList, reportJobList and
        /// frTreeList are not touched here.
        /// </summary>
        private void ClearListAndHash()
        {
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

            // Uses the client current at call time; OnLoadGlobalClientsCore calls this before
            // replacing client.
            IKey clientKey = new ClientKey(client.ID);
            ctvCache.ResetCache(clientKey);
        }

        /// <summary>
        /// Fetches the accounts of one client for the date range in balanceKey and stores each one
        /// in accCache under the client key, the balance key and the row's own key. It returns the
        /// server's result code, or INTERNAL_API_EXCEPTION when anything throws.
        /// </summary>
        private TzCommandError LoadAccountsCore(ClientKey clientKey, BalanceKey balanceKey)
        {
            TzCommandError err = TzCommandError.OK;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.CMD_LOAD_ACCOUNTLIST))
                {
                    DataTable queryTbl = query.DS.Tables.Add("Account");
                    queryTbl.Columns.Add("clientFID", typeof(int));
                    queryTbl.Columns.Add("clientGUID", typeof(Guid));
                    queryTbl.Columns.Add("dateFrom", typeof(DateTime));
                    queryTbl.Columns.Add("dateUntil", typeof(DateTime));
                    queryTbl.Rows.Add(queryTbl.NewRow());
                    queryTbl.Rows[0]["clientFID"] = clientKey.clientID;
                    // clientKey.clientID must be a key of dictIdClients, so in GUID mode it has to
                    // be the virtual ID. An unknown ID throws and ends in the catch.
                    queryTbl.Rows[0]["clientGUID"] = dictIdClients[clientKey.clientID].GUID;
                    queryTbl.Rows[0]["dateFrom"] = balanceKey.dateFrom;
                    queryTbl.Rows[0]["dateUntil"] = balanceKey.dateUntil;
                    // ProcessQuery returns the reply as its own query object, disposed by this
                    // using block together with the request.
                    using (TzQuery replyQuery = ProcessQuery(query))
                    {
                        err = replyQuery.Result;
                        if (err == TzCommandError.OK)
                        {
                            // The reply must contain an Account table; a missing table throws, and
                            // the catch turns that into INTERNAL_API_EXCEPTION.
                            DataTable dt = replyQuery.DS.Tables["Account"];
                            // The cache slot for this client and period is cleared only on an OK
                            // reply, so a failed request keeps the previously cached accounts.
                            accCache.ResetCache(clientKey, balanceKey);
                            foreach (DataRow dr in dt.Rows)
                            {
                                Account a = new Account();
                                a.Import(dr, false);
                                accCache.AddData(a, clientKey, balanceKey, new TzDataRowKey(a));
                            }
                        }
                    }
                }
                return (err);
            }
            catch (Exception e)
            {
                // Logged through OnExceptionCatched before returning the error code.
                OnExceptionCatched("TzClientManager.LoadAccountsCore", e);
                return (TzCommandError.INTERNAL_API_EXCEPTION);
            }
        }

        /// <summary>
        /// Same request pattern as LoadAccountsCore, with the cost-center code added. The returned
        /// amounts are stored in ccAmountCache under client, cost-center key and period, each keyed
        /// by its own code.
        /// </summary>
        private TzCommandError LoadCCAmounts(ClientKey clientKey, CodeKey ccKey, BalKey balKey)
        {
            TzCommandError err = TzCommandError.OK;
            try
            {
                using (TzQuery query = new TzQuery(this, TzCommand.CMD_CC_DATA_LIST))
                {
                    DataTable queryTbl = query.DS.Tables.Add("CC");
                    queryTbl.Columns.Add("clientFID", typeof(int));
                    queryTbl.Columns.Add("clientGUID", typeof(Guid));
                    queryTbl.Columns.Add("ccCode", typeof(string));
                    queryTbl.Columns.Add("dateFrom", typeof(DateTime));
                    queryTbl.Columns.Add("dateUntil", typeof(DateTime));
                    queryTbl.Rows.Add(queryTbl.NewRow());
                    queryTbl.Rows[0]["clientFID"] = clientKey.clientID;
                    queryTbl.Rows[0]["clientGUID"] = dictIdClients[clientKey.clientID].GUID;
                    queryTbl.Rows[0]["ccCode"] = ccKey.ccCode;
                    queryTbl.Rows[0]["dateFrom"] = balKey.dateFrom;
                    queryTbl.Rows[0]["dateUntil"] = balKey.dateUntil;
                    using (TzQuery replyQuery = ProcessQuery(query))
                    {
                        err = replyQuery.Result;
                        if (err == TzCommandError.OK)
                        {
                            // The reply must contain a CCAmounts table with accountFID and code
                            // set on every row, since those columns are cast without a null check.
                            DataTable dt = replyQuery.DS.Tables["CCAmounts"];
                            ccAmountCache.ResetCache(clientKey, ccKey, balKey);
                            foreach (DataRow dr in dt.Rows)
                            {
                                // Null amount columns become 0. For example, a row whose
                                // budgetAmount is DBNull is cached with budgetAmount 0m while its
                                // other values are kept.
                                CCDataAmount ccAmount = new CCDataAmount()
                                {
                                    accountFID = (int)dr["accountFID"],
                                    code = (string)dr["code"],
                                    balAmount = dr.IsNull("balAmount") ? 0m : (decimal)dr["balAmount"],
                                    balFcAmount = dr.IsNull("balFcAmount") ? 0m : (decimal)dr["balFcAmount"],
                                    budgetAmount = dr.IsNull("budgetAmount") ? 0m : (decimal)dr["budgetAmount"]
                                };
                                ccAmountCache.AddData(ccAmount, clientKey, ccKey, balKey, new CodeKey(ccAmount.code));
                            }
                        }
                    }
                }
                return (err);
            }
            catch (Exception)
            {
                // Unlike LoadAccountsCore, the exception is not logged here; only the
                // INTERNAL_API_EXCEPTION code reaches the caller.
                return (TzCommandError.INTERNAL_API_EXCEPTION);
            }
        }
    }
}
