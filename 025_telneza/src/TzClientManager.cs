/*
 * Wraps one connection to an accounting server and keeps local copies of what it returns. Almost
 * every public operation builds a Query whose DataSet carries named tables and sends it through
 * ProcessQuery. On an OK result it imports the reply tables into entity objects, lists,
 * case-insensitive lookup dictionaries or keyed caches. Login and client switches run
 * OnLoadGlobalClients, which rebuilds the client maps that later requests use to add each client's
 * GUID, so most calls expect a successful login first. Find methods load their data lazily, and
 * balance lookups fill accCache and ctvCache on a miss. Most exceptions become
 * INTERNAL_API_EXCEPTION after OnExceptionCatched.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using TelneZa.DataCache;
using TelneZa.DataCache.ObbenixCache;
using TelneZa.Queries;
using ObbenixEnums;
using IxtaVik;

namespace TelneZa
{
    /// <summary>
    /// Entry point of the API. Construction wires a fresh net client through the virtual Init, and
    /// Login or LoadClients then fill the client structure. Dispose or Close must run at the end so
    /// Done can detach the reconnect and connection-lost handlers and dispose the net client.
    /// Lists, dictionaries and caches are shared mutable fields. Only Done, the reconnect handler
    /// and the detailed FindAccount take a lock, so the other members have no protection when
    /// called from several threads at once.
    /// </summary>
    [ComVisible(false)]
    [Guid("9C3CBE7E-650F-4CFD-9BCF-EA30F8FE512E")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TzClientManager : IDisposable
    {
        #region Struct

        /// <summary>
        /// Класс параметров API-клиента.
        /// </summary>
        /// <remarks>Через параметры клиент оповещает сервер, что к нему подключается штатный программный клиент.</remarks>
        [ComVisible(false)]
        private class ParamManager
        {
            #region Constants

            /// <summary>
            /// The two parameter names that SetParam accepts. Each is also a key of values, and
            /// SetParam switches on these same constants, so a new name needs an entry in both
            /// places before it can toggle anything.
            /// </summary>
            internal const string cn_isAPILogin = "isAPILogin";
            internal const string cn_isWebSolution = "isWebSolution";

            #endregion

            #region Fields

            /// <summary>
            /// Hash provider shared by every Check call. It is a SHA-1 provider, so GetBytes
            /// returns a 20-byte digest and GetString turns that into a 28-character Base64 string,
            /// which is the form in which the expected values are stored below.
            /// </summary>
            private SHA1CryptoServiceProvider md5;

            #endregion

            #region Fields

            /// <summary>
            /// Maps each accepted parameter name to the Base64 digest that the parameter's value
            /// must hash to. Lookups use the default ordinal, case-sensitive comparer, so Check
            /// treats a name that differs only in case as unknown and returns false for it.
            /// </summary>
            internal Dictionary<string, string> values = new Dictionary<string, string>();

            #endregion

            #region Constructors

            internal ParamManager()
            {
                // The provider is created once per ParamManager and then reused, so each
                // TzClientManager hashes through its own instance. Initialize puts it into a clean
                // state before the first ComputeHash call.
                md5 = new SHA1CryptoServiceProvider();
                md5.Initialize();

                // Only digests are stored here. Check succeeds when the Base64 text of the SHA-1
                // hash of the supplied value's UTF-8 bytes equals this text exactly, character for
                // character.
                values.Add(cn_isAPILogin, "MF+clXIbzEnWBzWweOJztLMzero=");
                values.Add(cn_isWebSolution, "a8ZfBwTkd33tR1XVdqdhfsMKOJU=");
            }

            #endregion

            #region Internal Methods

            /// <summary>
            /// Two-step test: the name must be a key of values, and then the hashed value must
            /// match the stored digest. An unknown name returns false before any hashing takes
            /// place. A null value reaches Encoding.UTF8.GetBytes, which throws
            /// ArgumentNullException, and SetParam does not catch that exception.
            /// </summary>
            internal bool Check(string name, string value)
            {
                if (!values.ContainsKey(name)) return false;
                // string.Equals is ordinal and case-sensitive here. That suits Base64 text, where
                // upper-case and lower-case letters encode different bits.
                return GetString(value).Equals(values[name]);
            }

            #endregion

            #region Private Methods

            internal byte[] GetBytes(string value)
            {
                // Hashes the UTF-8 bytes of the text, so the same characters give the same 20
                // bytes on every machine, whatever its code page.
                return md5.ComputeHash(Encoding.UTF8.GetBytes(value));
            }

            internal string GetString(string value)
            {
                // Base64 of 20 bytes is 28 characters ending in one '=' pad, which matches the
                // length of the stored values.
                return Convert.ToBase64String(GetBytes(value));
            }

            #endregion
        }

        /// <summary>
        /// Holds one row of the CCAmounts reply to the cost-center account request. LoadCCAmounts
        /// stores each instance in ccAmountCache under the row's code, after turning nulls in the
        /// three amount columns into 0.
        /// </summary>
        [ComVisible(false)]
        private class CCDataAmount
        {
            /// <summary>
            /// The defaults of -1 and an empty code mark an instance that was not filled from a
            /// reply. LoadCCAmounts overwrites both from columns that must not be null.
            /// </summary>
            public int accountFID = -1;
            public string code = String.Empty;
            public decimal balAmount;
            public decimal balFcAmount;
            public decimal budgetAmount;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Lock shared by Done and NetClient_Reconnected. Each relogin attempt runs inside it, so
        /// disposal waits for an attempt in progress, and an attempt that starts after disposal
        /// finds a null net client and stops.
        /// </summary>
        private readonly object syncObj = new object();

        /// <summary>
        /// Created in Init and set to null by Done. IsSSL, ServerInstance, UserName, PassKey and
        /// UseAutoReconnect read it without a null check, so they throw NullReferenceException once
        /// the manager has been disposed.
        /// </summary>
        private ObbenixNetClient _netClient;
        /// <summary>
        /// Created once per manager together with its digest table, and used only by SetParam.
        /// </summary>
        private ParamManager pm = new ParamManager();

        /// <summary>
        /// Changed only by SetParam, which flips each flag when given its name and a matching
        /// value. Both start false, and they are protected so subclasses can read them.
        /// </summary>
        protected bool isAPILogin;
        protected bool isWebSolution;

        #endregion

        #region Client Lists

        /// <summary>
        /// The logged-in user. OnLoadGlobalClients imports the first UserAccount row into this same
        /// object, and OnLogouted resets it. The profile, settings and password methods fall back
        /// to it when no user is passed.
        /// </summary>
        private UserAccount userAccount = new UserAccount();

        /// <summary>
        /// The public list properties return these very instances. A reload that calls Clear and
        /// Add is therefore visible through any reference a caller holds, and callers can also
        /// change the lists that the Find methods and lookups rely on.
        /// </summary>
        private List<RepLanguage> repLanguageList = new List<RepLanguage>();
        private List<Client> clientList = new List<Client>();
        private List<CostCenter> costCenterList = new List<CostCenter>();
        private List<Currency> currencyList = new List<Currency>();
        private List<Country> countryList = new List<Country>();
        private List<Interest> interestList = new List<Interest>();
        private List<Partner> partnerList = new List<Partner>();
        private List<Depreciation> depreciationList = new List<Depreciation>();
        private List<Language> languageList = new List<Language>();
        private List<Bank> bankList = new List<Bank>();
        private List<BankAccount> bankAccountList = new List<BankAccount>();
        private List<NumRange> numRangeList = new List<NumRange>();
        private List<PayTerm> payTermList = new List<PayTerm>();
        private List<PayType> payTypeList = new List<PayType>();
        private List<VAT> vatList = new List<VAT>();
        private List<Party> partyList = new List<Party>();
        private List<Transaction> transactionList = new List<Transaction>();

        private List<Invoice> invoiceList = new List<Invoice>();
        private List<Payment> manualPaymentList = new List<Payment>();
        private List<COA> coaList = new List<COA>();
        private List<AccountArea> accAreaList = new List<AccountArea>();

        private List<Report> reportList = new List<Report>();
        private List<ReportJob> reportJobList = new List<ReportJob>();

        /// <summary>
        /// Filled by LoadUserAccounts. SaveUserAccount, LoadUserProfile and SaveUserProfile add to
        /// it when a login is new, and DeleteUserAccount removes from it, each time together with
        /// hashUsers.
        /// </summary>
        private List<UserAccount> userList = new List<UserAccount>();
        private List<UserGroup> userGroupList = new List<UserGroup>();

        /// <summary>
        /// Account objects keyed first by ClientKey, then by BalanceKey, then by the account's row
        /// key. LoadAccountsCore resets and refills one client and balance key at a time.
        /// GetAccounts, FindAccount and LoadCOATreeCore read it and trigger that load on a miss.
        /// </summary>
        private ICache accCache = new Cache();

        /// <summary>
        /// Cost-center amounts keyed by client, cost-center code key and BalKey, and then by each
        /// row's code. Only LoadCCAmounts fills it.
        /// </summary>
        private ICache ccAmountCache = new Cache();

        /// <summary>
        /// COATreeView items keyed by client and BalanceKey. When months are generated, the same
        /// tree is also stored once per month, under keys that share dateFrom and end at each
        /// month's closing date.
        /// </summary>
        private ICache ctvCache = new Cache();

        /// <summary>
        /// Formula report tree rows per client. LoadFrTree loads them once per client, and they
        /// stay until ResetBalancesCache clears them.
        /// </summary>
        private ICache frCache = new Cache();
        /// <summary>
        /// The COATreeView data table for one client and date range. LoadFrTreeData stores it
        /// whole, as a single entry, and GetFrValueByNameDatesAndClient reads it when a formula is
        /// evaluated.
        /// </summary>
        private ICache frDataCache = new Cache();

        /// <summary>
        /// Lookup dictionaries behind the Find methods, all case-insensitive. Codes or names that
        /// differ only in case count as the same key, so a reply containing both makes Add throw,
        /// and that load ends with INTERNAL_API_EXCEPTION and a partly filled list.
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
        /// <summary>
        /// Keyed by Login and kept in step with userList.
        /// </summary>
        private Dictionary<string, UserAccount> hashUsers = new Dictionary<string, UserAccount>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// COA by ID, rebuilt alongside coaList by LoadCOATreeCore. Tree rows, views and links find
        /// their COA here.
        /// </summary>
        private Dictionary<int, COA> dictCOAs = new Dictionary<int, COA>();

        /// <summary>
        /// AccountArea by ID, rebuilt by LoadCOATreeCore. Each tree row takes its BalanceOrNominal
        /// value from the area found here.
        /// </summary>
        private Dictionary<int, AccountArea> dictAccAreas = new Dictionary<int, AccountArea>();

        #endregion

        #region Queries

        /// <summary>
        /// Shared defaults object. FillDefaultsFromUserFiscalYear imports into it after login,
        /// client switch, fiscal-year switch and document saves, whenever the reply has a
        /// UserFiscalYear row.
        /// </summary>
        private Defaults defaults = new Defaults();
        /// <summary>
        /// These three flags enter every BalanceKey built for accounts and for the chart tree, with
        /// the mirrors flag negated into the withoutMirrors slot. With the initial values false,
        /// true and false, the key is built as (from, until, false, false, false). Changing a flag
        /// changes the key, so data loaded earlier is no longer found, and the next lookup loads it
        /// again.
        /// </summary>
        private bool defLoadCOAPlainBalance = false;
        private bool defLoadCOAMirrorsBalance = true;
        private bool defLoadCOAMonthsBalance = false;

        #endregion

        #region Client Data

        /// <summary>
        /// The current selection. OnLoadGlobalClients replaces client, fiscalYear and vatPeriod
        /// with new objects, so a reference taken before a reload keeps pointing at the old object.
        /// repLanguage, by contrast, is reset and refilled in place.
        /// </summary>
        protected Client client = new Client();
        protected FiscalYear fiscalYear = new FiscalYear();
        protected VATPeriod vatPeriod = new VATPeriod();
        protected RepLanguage repLanguage = new RepLanguage();

        #endregion

        /// <summary>
        /// Clients by ID; in GUID mode these are the local IDs handed out during loading. Every
        /// request that sends clientGUID finds the GUID through this dictionary, so an ID missing
        /// here throws KeyNotFoundException inside the caller's try block.
        /// </summary>
        private Dictionary<int, Client> dictIdClients = new Dictionary<int, Client>();
        /// <summary>
        /// Clients by GUID, filled only in GUID mode. Fiscal years and VAT periods are attached to
        /// their clients through it in that mode.
        /// </summary>
        private Dictionary<Guid, Client> dictGuidClients = new Dictionary<Guid, Client>();

        /// <summary>
        /// Balance key of the last LoadAccountsByDates call, kept even when that load fails. The
        /// parameterless FindAccount searches this period, and while the key is null it falls back
        /// to the current client's fiscal year.
        /// </summary>
        private BalanceKey lastAccountKey;

        #region Properties

        public bool IsAutoLogin { get; set; }

        /// <summary>
        /// Read by Login and copied into the login query settings. The reconnect handler ignores it
        /// and always sets true.
        /// </summary>
        public bool IsDropUser { get; set; }

        /// <summary>
        /// Copied into the net client configuration only by Login, so changing it after login has
        /// no effect until the next Login.
        /// </summary>
        public bool UseDefaults { get; set; }

        /// <summary>
        /// Copied into the configuration by Login. IsSSL reports what the net client actually uses.
        /// </summary>
        public bool UseSSL { get; set; }

        public bool UseCertificateValidation { get; set; }

        public bool AutoSetContraAccount { get; set; }

        public string CertThumbprint { get; set; }

        /// <summary>
        /// When true, successful saves and deletes of transactions, invoices and manual payments
        /// clear all balance caches. When false, those caches keep the balances from before the
        /// change until ResetBalancesCache is called.
        /// </summary>
        public bool AutoResetBalanceCache { get; set; }

        /// <summary>
        /// Read-through to the net client; throws after disposal because the field is then null.
        /// </summary>
        public bool IsSSL => _netClient.IsSSL;

        public string ServerInstance => _netClient.Configuration.ServerInstance;

        public string UserName => _netClient.Configuration.UserName;

        public string PassKey => _netClient.Configuration.PassKey;

        /// <summary>
        /// Stored in the net client configuration rather than here. NetClient_ConnectionLost reads
        /// it to decide whether to call Reconnect.
        /// </summary>
        public bool UseAutoReconnect
        {
            get { return _netClient.Configuration.AutoReconnect; }
            set { _netClient.Configuration.AutoReconnect = value; }
        }

        /// <summary>
        /// True after a successful Login or relogin. False after Logout, a lost connection or a
        /// failed Login.
        /// </summary>
        public bool IsLogined { get; private set; }

        public string ClientName => client.Name;

        public List<Client> Clients => clientList;

        public List<RepLanguage> RepLanguages => repLanguageList;

        /// <summary>
        /// Not a stored list. Each read calls GetAccounts(-1), which may send a request on a cache
        /// miss and returns a new List, so adding to the result does not change the cache.
        /// </summary>
        public List<Account> Accounts => GetAccounts(-1);

        public List<CostCenter> CostCenters => costCenterList;

        public List<Currency> Currencies => currencyList;

        public List<Country> Countries => countryList;

        public List<Interest> Interests => interestList;

        public List<Partner> Partners => partnerList;

        public List<Depreciation> Depreciations => depreciationList;

        public List<Language> Languages => languageList;

        public List<Bank> Banks => bankList;

        public List<BankAccount> BankAccounts => bankAccountList;

        public List<NumRange> NumRanges => numRangeList;

        public List<PayTerm> PayTerms => payTermList;

        public List<PayType> PayTypes => payTypeList;

        public List<VAT> VATCodes => vatList;

        public List<Party> Parties => partyList;

        public List<Transaction> Transactions => transactionList;

        public List<Invoice> Invoices => invoiceList;

        public List<Payment> ManualPayments => manualPaymentList;

        public List<COA> COAs => coaList;

        public List<AccountArea> AccountAreas => accAreaList;

        public List<Report> Reports => reportList;

        public List<ReportJob> ReportJobs => reportJobList;

        public List<UserAccount> UserAccounts => userList;

        public List<UserGroup> UserGroups => userGroupList;

        /// <summary>
        /// Same object on every read. Its content changes whenever a reply carries a UserFiscalYear
        /// table.
        /// </summary>
        public Defaults Defaults => defaults;

        public Client Client => client;

        public FiscalYear FiscalYear => fiscalYear;

        public VATPeriod VatPeriod => vatPeriod;

        public UserAccount UserAccount => userAccount;

        public RepLanguage RepLanguage => repLanguage;

        /// <summary>
        /// Setting any of these three flags only affects keys built afterwards; nothing is reloaded
        /// or cleared at the moment of the change.
        /// </summary>
        public bool DefLoadCOAPlainBalance
        {
            get { return defLoadCOAPlainBalance; }
            set { defLoadCOAPlainBalance = value; }
        }

        public bool DefLoadCOAMirrorsBalance
        {
            get { return defLoadCOAMirrorsBalance; }
            set { defLoadCOAMirrorsBalance = value; }
        }

        public bool DefLoadCOAMonthsBalance
        {
            get { return defLoadCOAMonthsBalance; }
            set { defLoadCOAMonthsBalance = value; }
        }

        #endregion


        #region Constructors

        /// <summary>
        /// Init is virtual and runs here. A subclass override therefore executes before the
        /// subclass's own constructor body and cannot rely on fields that body sets.
        /// </summary>
        public TzClientManager()
        {
            Init();
        }

        #endregion

        #region IDisposable

        protected virtual void Dispose(bool disposing)
        {
            // Done runs only on the disposing path. This class declares no finalizer, so this path
            // is reached through Dispose and Close.
            if (disposing) Done();
        }

        #endregion

        #region Virtual Methods

        protected virtual void Init()
        {
            // A manager owns exactly one net client for its whole life. Login reconfigures this
            // client instead of creating another.
            this._netClient = new ObbenixNetClient();
            // Both handlers are removed again in Done before the client is disposed.
            this._netClient.Reconnected += NetClient_Reconnected;
            this._netClient.ConnectionLost += NetClient_ConnectionLost;
        }

        protected virtual bool Done()
        {
            // Taking syncObj makes teardown wait until a relogin attempt in the reconnect handler
            // has finished.
            lock (this.syncObj)
            {
                // The null check makes a second Dispose or Close a no-op.
                if (this._netClient != null)
                {
                    this._netClient.Reconnected -= NetClient_Reconnected;
                    this._netClient.ConnectionLost -= NetClient_ConnectionLost;
                    this._netClient.Dispose();
                    this._netClient = null;
                }
            }
            // Always true; Dispose(bool) ignores the value.
            return true;
        }

        /// <summary>
        /// Метод обработки полученной структуры БД глобальных клиентов (полученных при входе в клиент-менеджер).
        /// Метод может быть переопределен наследниками для заполнения данных клиента в произвольной форме.
        /// </summary>
        /// <param name="ds">Датасет с полученной структурой БД.</param>
        protected virtual void OnLoadGlobalClients(DataSet ds)
        {
            // Defaults are imported first, from the same reply, before any list is cleared.
            FillDefaultsFromUserFiscalYear(ds);

            // Runs while client still refers to the previous selection, so the ctvCache reset
            // inside it uses the old client's key. The ResetBalancesCache call at the end clears
            // every cache anyway.
            ClearListAndHash();

            // Any of these tables may be missing from the reply. Each block below checks for null
            // before reading rows.
            DataTable dtUserAccount = ds.Tables["UserAccount"];
            DataTable dtCurr = ds.Tables["Current"];
            DataTable dtClient = ds.Tables["Client"];
            DataTable dtFiscalYear = ds.Tables["FiscalYear"];
            DataTable dtVATPeriod = ds.Tables["VATPeriod"];

            DataTable dtLanguage = ds.Tables["RepLanguage"];

            DataTable dtNumRange = ds.Tables["NumRange"];

            // Only the first row is used; any further rows are ignored.
            if (dtUserAccount != null && dtUserAccount.Rows.Count > 0)
            {
                userAccount.Import(dtUserAccount.Rows[0]);
            }

            // GUID mode is switched on when the Current table has a currClientGUID column. Clients
            // then get local sequential IDs, and fiscal years and VAT periods are matched to
            // clients by GUID instead of by client ID.
            bool isImportClientIdAsGuid = false;
            int lastClientID = -1;
            Guid lastClientGUID = Guid.Empty;
            int lastFiscalYearID = -1;
            int lastVAtPeriodID = -1;
            int lastLanguageID = -1;
            // Restarting at 0 means that, in GUID mode, the first client in row order gets ID 1.
            // Three client rows become IDs 1, 2 and 3 whatever their server IDs are, and each
            // server ID survives in originalID.
            lastVirtClientID = 0;

            // Both maps are rebuilt from scratch on every load, so IDs from an earlier load are
            // not valid keys afterwards.
            dictGuidClients.Clear();
            dictIdClients.Clear();

            clientList.Clear();
            // A blank client replaces the old one. It stays blank if no client row matches the
            // current selection read below.
            client = new Client();
            client.FiscalYears.Clear();
            client.VatPeriods.Clear();
            fiscalYear = new FiscalYear();
            vatPeriod = new VATPeriod();
            repLanguageList.Clear();
            repLanguage.Reset();

            // The current selection comes from the first row. The int and Guid casts throw
            // InvalidCastException on DBNull, so every column read must hold a value, and the
            // three columns read without a Contains check must exist.
            if (dtCurr != null && dtCurr.Rows.Count > 0)
            {
                if (dtCurr.Columns.Contains("currClientFID"))
                    lastClientID = (int)dtCurr.Rows[0]["currClientFID"];

                if (dtCurr.Columns.Contains("currClientGUID"))
                {
                    isImportClientIdAsGuid = true;
                    // A non-empty GUID also overrides the ID match below: the client is then
                    // chosen by GUID only.
                    lastClientGUID = (Guid)dtCurr.Rows[0]["currClientGUID"];
                }

                lastFiscalYearID = (int)dtCurr.Rows[0]["currFiscalYearFID"];
                lastVAtPeriodID = (int)dtCurr.Rows[0]["currVatPeriodFID"];
                lastLanguageID = (int)dtCurr.Rows[0]["currRepLanguageFID"];
            }

            if (dtClient != null && dtClient.Rows.Count > 0)
            {
                foreach (DataRow drClient in dtClient.Rows)
                {
                    Client newClient = new Client();
                    newClient.Import(drClient);
                    // Keeps the server ID before GUID mode overwrites ID with a local number.
                    newClient.originalID = newClient.ID;
                    // die GUID ist dem Mapper verborgen (MapHide): aus ihrer Spalte, über sie hängen Geschäftsjahre und MWST-Perioden am Mandanten
                    if (drClient.Table.Columns.Contains("GUID") && drClient["GUID"] is Guid clientGuid)
                        newClient.GUID = clientGuid;
                    // Pre-increment: with lastVirtClientID at 0, the first client gets ID 1.
                    if (isImportClientIdAsGuid)
                    {
                        newClient.ID = ++lastVirtClientID;
                        // Dictionary.Add throws on a duplicate GUID, and the Add below throws on a
                        // duplicate ID; either stops the load midway.
                        dictGuidClients.Add(newClient.GUID, newClient);
                    }
                    dictIdClients.Add(newClient.ID, newClient);
                    clientList.Add(newClient);
                    // The selected client is the one whose GUID, or without a GUID whose ID,
                    // equals the current selection. If several rows match, the last one wins.
                    if (lastClientGUID != Guid.Empty)
                    {
                        if (newClient.GUID == lastClientGUID)
                            client = newClient;
                    }
                    else if (lastClientID != -1)
                    {
                        if (newClient.ID == lastClientID)
                            client = newClient;
                    }
                }
            }

            // Fiscal years are read after clients because both attachment and selection need the
            // client maps and the chosen client. A year whose client is not in the maps throws
            // KeyNotFoundException, which propagates out of this method.
            if (dtFiscalYear != null && dtFiscalYear.Rows.Count > 0)
            {
                foreach (DataRow drFY in dtFiscalYear.Rows)
                {
                    FiscalYear newFY = new FiscalYear();
                    newFY.Import(drFY);
                    if (isImportClientIdAsGuid)
                    {
                        dictGuidClients[newFY.clientGUID].FiscalYears.Add(newFY);
                    }
                    else
                    {
                        dictIdClients[newFY.clientFID].FiscalYears.Add(newFY);
                    }

                    // In GUID mode the year must belong to the selected GUID and carry the
                    // selected year ID. Otherwise a selected client ID must exist, and the year
                    // must belong to the client chosen above. Without a matching row, fiscalYear
                    // stays a blank object.
                    if (lastClientGUID != Guid.Empty)
                    {
                        if ((newFY.clientGUID == lastClientGUID) && (newFY.ID == lastFiscalYearID))
                            fiscalYear = newFY;
                    }
                    else
                    {
                        if ((lastClientID != -1) && (newFY.clientFID == client.ID) && (newFY.ID == lastFiscalYearID))
                            fiscalYear = newFY;
                    }
                }
            }

            // VAT periods follow exactly the same attachment and selection rules as fiscal years.
            if (dtVATPeriod != null && dtVATPeriod.Rows.Count > 0)
            {
                foreach (DataRow drVATP in dtVATPeriod.Rows)
                {
                    VATPeriod newVP = new VATPeriod();
                    newVP.Import(drVATP);
                    if (isImportClientIdAsGuid)
                    {
                        dictGuidClients[newVP.clientGUID].VatPeriods.Add(newVP);
                    }
                    else
                    {
                        dictIdClients[newVP.clientFID].VatPeriods.Add(newVP);
                    }

                    if (lastClientGUID != Guid.Empty)
                    {
                        if ((newVP.clientGUID == lastClientGUID) && (newVP.ID == lastVAtPeriodID))
                            vatPeriod = newVP;
                    }
                    else
                    {
                        if ((lastClientID != -1) && (newVP.clientFID == client.ID) && (newVP.ID == lastVAtPeriodID))
                            vatPeriod = newVP;
                    }
                }
            }

            // Number ranges go into the list through the NumRanges property but not into
            // hashNumRanges, which ClearListAndHash emptied. The first FindNumRange therefore sees
            // an empty dictionary and reloads both through LoadNumRanges.
            if (dtNumRange != null && dtNumRange.Rows.Count > 0)
            {
                foreach (DataRow dr in dtNumRange.Rows)
                {
                    NumRange nr = new NumRange();
                    nr.Import(dr);
                    this.NumRanges.Add(nr);
                }
            }

            // The language whose ID equals the current selection is copied into the existing
            // repLanguage object. Without a Current row the selection stays -1, so only a language
            // with ID -1 would match.
            if (dtLanguage != null && dtLanguage.Rows.Count > 0)
            {
                foreach (DataRow drLg in dtLanguage.Rows)
                {
                    RepLanguage newLg = new RepLanguage();
                    newLg.Import(drLg);
                    RepLanguages.Add(newLg);
                    if (newLg.ID == lastLanguageID)
                        repLanguage.Import(drLg);
                }
            }

            // Cache keys contain client IDs, and in GUID mode those IDs are reassigned on every
            // load. All balance caches are therefore cleared here rather than kept.
            ResetBalancesCache();
        }

        /// <summary>
        /// Метод обработки соединения клиента с глобальным клиентом диспетчера.
        /// Функционал метода может быть переопределен наследниками.
        /// </summary>
        /// <remarks>
        /// Метод сбрасывает данные полученные из структуры глобального клиента диспетчера.
        /// </remarks>
        protected virtual void OnLogouted()
        {
            // Only login state is cleared: reference lists, caches, fiscalYear and vatPeriod
            // remain. Client.Reset changes the current client object in place before the list that
            // contains it is emptied.
            IsLogined = false;
            this.Client.Reset();
            this.Clients.Clear();
            userAccount.Reset();
        }

        /// <summary>
        /// Метод зарезервирован для обработки исключений в сценариях и может быть переопределен наследниками.
        /// Однако функционал TZC API не метод не использует.
        /// </summary>
        /// <param name="source">Источник исключения.</param>
        /// <param name="ex">Перехваченное исключение.</param>
        protected virtual void OnExceptionCatched(string source, Exception ex)
        {
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Every synchronous request passes through here, so failed replies are recorded for
        /// GetLastError. The returned reply is a separate Query that callers dispose in their own
        /// using block.
        /// </summary>
        internal Query ProcessQuery(Query sendQuery)
        {
            // The reply is returned without a null check, and callers read its Result immediately.
            Query readQuery = _netClient.SendQuery(sendQuery);
            RememberLastError(readQuery);
            return readQuery;
        }

        /// <summary>
        /// Merkt sich den Fehler der letzten Antwort des Servers (für GetLastError).
        /// </summary>
        private void RememberLastError(IQuery readQuery)
        {
            // A successful or missing reply leaves the stored error untouched. GetLastError
            // therefore reports the last failure, not the outcome of the last call.
            if (readQuery == null || readQuery.Result == TzCommandError.OK)
                return;

            lastError = readQuery.Result;
            // The caption is the command enum's name, which tells which request failed.
            lastErrorCaption = readQuery.Cmd.ToString();
            lastErrorMessage = readQuery.GetErrorMessage();
            lastErrorDescription = lastErrorMessage;
            // The description starts out equal to the message. It is replaced only when the reply
            // carries an ErrorMessage table with at least one row and a description column.
            if (readQuery.DS != null && readQuery.DS.Tables.Contains("ErrorMessage") && readQuery.DS.Tables["ErrorMessage"].Rows.Count > 0 &&
                readQuery.DS.Tables["ErrorMessage"].Columns.Contains("description"))
            {
                lastErrorDescription = readQuery.DS.Tables["ErrorMessage"].Rows[0]["description"].ToString();
            }
        }

        /// <summary>
        /// Fehler der letzten Antwort des Servers: Befehl, Meldung, Beschreibung.
        /// </summary>
        public TzCommandError GetLastError(out string caption, out string message, out string description)
        {
            // Never hands out null strings. Before any failure, all three texts are empty and the
            // result is OK.
            caption = lastErrorCaption ?? string.Empty;
            message = lastErrorMessage ?? string.Empty;
            description = lastErrorDescription ?? string.Empty;
            return lastError;
        }

        /// <summary>
        /// Written only by RememberLastError and read only by GetLastError; no lock protects these
        /// fields.
        /// </summary>
        private TzCommandError lastError = TzCommandError.OK;
        private string lastErrorCaption;
        private string lastErrorMessage;
        private string lastErrorDescription;

        internal Task<Query> ProcessQueryAsync(Query sendQuery)
        {
            // Unlike ProcessQuery, this does not record failures, so GetLastError does not see
            // errors from asynchronous requests.
            return _netClient.SendQueryAsync(sendQuery);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Empties the per-client reference data before a new client structure is loaded.
        /// clientList, repLanguageList, reportList and reportJobList are not touched here;
        /// OnLoadGlobalClients clears the first two itself.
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

            // Uses client.ID as it is at call time; when called from OnLoadGlobalClients, that is
            // the previous selection.
            var ccKey = new ClientKey(client.ID);
            this.ctvCache.ResetCache(ccKey);
        }

        /// <summary>
        /// Fetches all accounts of one client for one balance key and replaces that key's slot in
        /// accCache. Returns the server result, and a failed request leaves the previous entries
        /// for the key in place. Any exception, including KeyNotFoundException for a client missing
        /// from dictIdClients, becomes INTERNAL_API_EXCEPTION.
        /// </summary>
        private TzCommandError LoadAccountsCore(ClientKey clientKey, BalanceKey balanceKey)
        {
            TzCommandError res = TzCommandError.OK;

            try
            {
                using (Query q = new Query(TzCommand.CMD_ACCOUNT_GET))
                {
                    // The request is a single Account row holding the client ID, the client GUID
                    // and the key's date range. The key's other flags are not sent.
                    DataTable dt = q.DS.Tables.Add("Account");
                    dt.Columns.Add("clientFID", typeof(int));
                    dt.Columns.Add("clientGUID", typeof(Guid));
                    dt.Columns.Add("dateFrom", typeof(DateTime));
                    dt.Columns.Add("dateUntil", typeof(DateTime));
                    dt.Rows.Add(dt.NewRow());
                    dt.Rows[0]["clientFID"] = clientKey.clientID;
                    // The GUID comes from dictIdClients, so the ID must have been loaded by
                    // OnLoadGlobalClients.
                    dt.Rows[0]["clientGUID"] = dictIdClients[clientKey.clientID].GUID;
                    dt.Rows[0]["dateFrom"] = balanceKey.dateFrom;
                    dt.Rows[0]["dateUntil"] = balanceKey.dateUntil;
                    using (Query rq = ProcessQuery(q))
                    {
                        res = rq.Result;

                        if (res == TzCommandError.OK)
                        {
                            DataTable dtAccounts = rq.DS.Tables["Account"];
                            // The reset happens only after an OK reply, just before refilling, so
                            // a failed request cannot empty the slot.
                            accCache.ResetCache(clientKey, balanceKey);

                            foreach (DataRow drAccounts in dtAccounts.Rows)
                            {
                                var newAccount = new Account();
                                newAccount.Import(drAccounts);
                                // Each account is stored under its own row key. FindAccount later
                                // reaches it through a code filter, and LoadCOATreeCore through
                                // IDKey.
                                accCache.AddData(newAccount, clientKey, balanceKey, new TzDataRowKey<int>(newAccount));
                            }
                        }
                    }
                }

                return res;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadAccountsCore", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Fetches cost-center amounts for one client, one cost-center code and one period, and
        /// replaces that slot in ccAmountCache. Exceptions become INTERNAL_API_EXCEPTION without a
        /// call to OnExceptionCatched.
        /// </summary>
        private TzCommandError LoadCCAmounts(ClientKey clientKey, CodeKey ccKey, BalKey balKey)
        {
            TzCommandError res = TzCommandError.OK;

            try
            {
                using (Query q = new Query(TzCommand.CMD_ACCOUNT_GET_CC))
                {
                    // The request row holds the client ID and GUID, the cost-center code, and the
                    // date range from BalKey.
                    DataTable dt = q.DS.Tables.Add("CC");
                    dt.Columns.Add("clientFID", typeof(int));
                    dt.Columns.Add("clientGUID", typeof(Guid));
                    dt.Columns.Add("ccCode", typeof(string));
                    dt.Columns.Add("dateFrom", typeof(DateTime));
                    dt.Columns.Add("dateUntil", typeof(DateTime));
                    dt.Rows.Add(dt.NewRow());
                    dt.Rows[0]["clientFID"] = clientKey.clientID;
                    dt.Rows[0]["clientGUID"] = dictIdClients[clientKey.clientID].GUID;
                    dt.Rows[0]["ccCode"] = ccKey.ccCode;
                    dt.Rows[0]["dateFrom"] = balKey.dateFrom;
                    dt.Rows[0]["dateUntil"] = balKey.dateUntil;

                    using (Query rq = ProcessQuery(q))
                    {
                        res = rq.Result;

                        if (res == TzCommandError.OK)
                        {
                            // The reply table is named CCAmounts, not CC like the request table.
                            DataTable dtAccounts = rq.DS.Tables["CCAmounts"];
                            ccAmountCache.ResetCache(clientKey, ccKey, balKey);

                            foreach (DataRow drAccounts in dtAccounts.Rows)
                            {
                                // accountFID and code must be non-null, or the casts throw. The
                                // three amounts fall back to 0 when null: a row with balAmount
                                // null and budgetAmount 1200 becomes balAmount 0 and budgetAmount
                                // 1200.
                                CCDataAmount toAdd = new CCDataAmount
                                {
                                    accountFID = (int)drAccounts["accountFID"],
                                    code = (string)drAccounts["code"],
                                    balAmount = drAccounts.IsNull("balAmount") ? 0 : (decimal)drAccounts["balAmount"],
                                    balFcAmount = drAccounts.IsNull("balFcAmount") ? 0 : (decimal)drAccounts["balFcAmount"],
                                    budgetAmount = drAccounts.IsNull("budgetAmount") ? 0 : (decimal)drAccounts["budgetAmount"]
                                };
                                // Each entry is keyed again by the row's own code, so entries are
                                // found by code within the slot.
                                ccAmountCache.AddData(toAdd, clientKey, ccKey, balKey, new CodeKey(toAdd.code));
                            }
                        }
                    }
                }

                return res;
            }
            catch (Exception)
            {
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #region Party And Inv.

        /// <summary>
        /// Copies a party reply into an existing Party object: Party, PartyPerson, optional Debtor
        /// and Creditor with their persons, and PayMethod. Used by SaveParty and FindParty. The
        /// Party and PayMethod tables must be present, PartyPerson when a party row exists, and the
        /// Debtor or Creditor tables only when the party says it has that part.
        /// </summary>
        private void FillPartyData(Party party, DataSet ds)
        {
            DataTable dtParty = ds.Tables["Party"];
            DataTable dtPartyPerson = ds.Tables["PartyPerson"];
            DataTable dtDebtor = ds.Tables["Debtor"];
            DataTable dtDebtorPerson = ds.Tables["DebtorPerson"];
            DataTable dtCreditor = ds.Tables["Creditor"];
            DataTable dtCreditorPerson = ds.Tables["CreditorPerson"];
            DataTable dtPayMethod = ds.Tables["PayMethod"];

            // Reset first, so a reply without a party row leaves the object in its reset state.
            party.Reset();

            if (dtParty.Rows.Count > 0)
            {
                party.Import(dtParty.Rows[0]);
                // Whenever a party row exists, its person is read from the first PartyPerson row,
                // so that table must have a row too.
                party.Person.Import(dtPartyPerson.Rows[0]);
                // Debtor and creditor parts are imported only when the imported party reports
                // having them; otherwise they keep whatever Reset left.
                if (party.IsHaveDebtor)
                {
                    party.Debtor.Import(dtDebtor.Rows[0]);
                    party.Debtor.Person.Import(dtDebtorPerson.Rows[0]);
                }
                if (party.IsHaveCreditor)
                {
                    party.Creditor.Import(dtCreditor.Rows[0]);
                    party.Creditor.Person.Import(dtCreditorPerson.Rows[0]);
                }
                foreach (DataRow drPayMethod in dtPayMethod.Rows)
                {
                    PayMethod payMethod = new PayMethod();
                    payMethod.Import(drPayMethod);
                    // Pay methods are split by role, and methods with any other role are dropped.
                    switch (payMethod.PersonRole)
                    {
                        case TzPersonRole.DebtorPerson:
                            party.Debtor.PayMethods.Add(payMethod);
                            break;
                        case TzPersonRole.CreditorPerson:
                            party.Creditor.PayMethods.Add(payMethod);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Метод обновляет номер по дефолтному диапазону номеров документов.
        /// Предполагается, что он вызывается после сохранения документов.
        /// </summary>
        /// <param name="readQuery"></param>
        private void RefreshNumRange(Query readQuery)
        {
            // Refreshes the cached copy of the number range that a save just used. The reply must
            // contain a NumRange table; a missing one throws inside the calling save's try block,
            // after the document itself was saved and imported.
            DataTable dtNumRange = readQuery.DS.Tables["NumRange"];
            if (dtNumRange.Rows.Count > 0)
            {
                var numRange = new NumRange();
                numRange.Import(dtNumRange.Rows[0]);

                // FindNumRange may send a LoadNumRanges request when hashNumRanges is empty. In
                // that case the cached entry comes straight from the server, and the copy below
                // only repeats its values.
                NumRange nr = FindNumRange(numRange.Code);

                // The code lookup is case-insensitive, so the ID check guards against a different
                // range that shares the code. Only then are the start and current numbers copied.
                if (nr != null && nr.ID == numRange.ID)
                {
                    nr.StartNum = numRange.StartNum;
                    nr.CurrNum = numRange.CurrNum;
                }
            }
        }

        #endregion

        #region Balance

        /// <summary>
        /// Loads the whole chart-of-accounts tree for one client and period in one request and
        /// builds all in-memory links from it. That covers COAs, views, account areas, and tree
        /// items with parent, group, compare, account and counter links, plus an optional copy of
        /// the tree per month. Returns the server result, the first failing account load, or
        /// INTERNAL_API_EXCEPTION for any exception.
        /// </summary>
        private TzCommandError LoadCOATreeCore(DateTime dateFrom, DateTime dateUntil, bool generateMonths, bool plainBalance, bool withoutMirrors, int clientFID = -1)
        {
            TzCommandError res = TzCommandError.OK;

            try
            {
                // Zero or a negative value means the current client.
                if (clientFID <= 0)
                    clientFID = client.ID;
                using (Query q = new Query(TzCommand.CMD_ACCOUNT_GET_ALL))
                {
                    // A single COA request row carries the client, the period and the three
                    // balance flags exactly as given.
                    DataTable dt = q.DS.Tables.Add("COA");
                    dt.Columns.Add("clientFID", typeof(int));
                    dt.Columns.Add("clientGUID", typeof(Guid));
                    dt.Columns.Add("dateFrom", typeof(DateTime));
                    dt.Columns.Add("dateUntil", typeof(DateTime));
                    dt.Columns.Add("generateMonths", typeof(bool));
                    dt.Columns.Add("plainBalance", typeof(bool));
                    dt.Columns.Add("withoutMirrors", typeof(bool));
                    dt.Rows.Add(dt.NewRow());
                    dt.Rows[0]["clientFID"] = clientFID;
                    dt.Rows[0]["clientGUID"] = dictIdClients[clientFID].GUID;
                    dt.Rows[0]["dateFrom"] = dateFrom;
                    dt.Rows[0]["dateUntil"] = dateUntil;
                    dt.Rows[0]["generateMonths"] = generateMonths;
                    dt.Rows[0]["plainBalance"] = plainBalance;
                    dt.Rows[0]["withoutMirrors"] = withoutMirrors;
                    using (Query rq = ProcessQuery(q))
                    {
                        res = rq.Result;

                        if (res == TzCommandError.OK)
                        {
                            // coaList and the COA and area dictionaries are global, not per
                            // client. Loading another client's tree replaces them, while ctvCache
                            // keeps both trees under their own keys.
                            coaList.Clear();
                            dictCOAs.Clear();

                            foreach (DataRow dr in rq.DS.Tables["COA"].Rows)
                            {
                                var row = new COA();
                                row.Import(dr);
                                coaList.Add(row);
                                // Add throws on a duplicate COA ID, ending the load with
                                // INTERNAL_API_EXCEPTION.
                                dictCOAs.Add(row.ID, row);
                            }

                            // Each view is attached to its COA by CoaFID. A view whose COA is not
                            // in the reply throws KeyNotFoundException.
                            foreach (DataRow dr in rq.DS.Tables["COAView"].Rows)
                            {
                                var row = new COAView();
                                row.Import(dr);
                                dictCOAs[row.CoaFID].COAViews.Add(row);
                            }

                            DataTable dtAccAreas = rq.DS.Tables["AccountArea"];
                            accAreaList.Clear();
                            dictAccAreas.Clear();

                            foreach (DataRow dr in dtAccAreas.Rows)
                            {
                                var row = new AccountArea();
                                row.Import(dr);
                                accAreaList.Add(row);
                                dictAccAreas.Add(row.ID, row);
                            }

                            DataTable dtCoaTreeView = rq.DS.Tables["COATreeView"];
                            // Cache keys for this load: the client, and the full-period key built
                            // from the arguments.
                            var ccKey = new ClientKey(clientFID);
                            var balanceKey = new BalanceKey(dateFrom, dateUntil, generateMonths, plainBalance, withoutMirrors);

                            // Only the second element of each returned pair is used, as the end
                            // date of a key that always starts at dateFrom. If the pairs end on 31
                            // January and 28 February, the month keys are (dateFrom, 31 January)
                            // and (dateFrom, 28 February), each with the same three flags.
                            List<DateTime[]> dates = DateHelper.GetDateColumns(dateFrom, dateUntil);

                            // The full-period slot and every month slot are reset before any item
                            // is added, so items from a previous load do not mix with the new
                            // ones.
                            ctvCache.ResetCache(ccKey, balanceKey);

                            if (generateMonths)
                            {
                                foreach (DateTime[] date in dates)
                                {
                                    // After this loop, balanceKey holds the last month key. That
                                    // is why the row loop rebuilds the full-period key for every
                                    // row.
                                    balanceKey = new BalanceKey(dateFrom, date[1], generateMonths, plainBalance, withoutMirrors);
                                    ctvCache.ResetCache(ccKey, balanceKey);
                                }
                            }

                            foreach (DataRow dr in dtCoaTreeView.Rows)
                            {
                                COATreeView item = new COATreeView();
                                item.Import(dr);
                                // The area lookup must succeed: a row whose account area is not in
                                // the reply throws KeyNotFoundException.
                                item.BalanceOrNominal = dictAccAreas[item.AccAreaFID].BalanceOrNominal;

                                balanceKey = new BalanceKey(dateFrom, dateUntil, generateMonths, plainBalance, withoutMirrors);
                                ctvCache.AddData(item, ccKey, balanceKey, new TzDataRowKey<int>(item));

                                if (generateMonths)
                                {
                                    // Month columns are numbered from 1, in the same order as the
                                    // dates: the second pair's values come from balance2 and
                                    // budget2.
                                    int i = 1;
                                    foreach (DateTime[] date in dates)
                                    {
                                        var monthItem = new COATreeView();
                                        // Each month item starts as a copy of the full-period item
                                        // and then takes only that month's balance and budget.
                                        monthItem.Import(item);
                                        monthItem["balance"] = dr["balance" + i.ToString()];
                                        monthItem["budget"] = dr["budget" + i.ToString()];
                                        var monthKey = new BalanceKey(dateFrom, date[1], generateMonths, plainBalance, withoutMirrors);

                                        ctvCache.AddData(monthItem, ccKey, monthKey, new TzDataRowKey<int>(monthItem));

                                        i++;
                                    }
                                }

                                // Tree rows are collected per COA, and a row whose COA is missing
                                // throws.
                                COA coa = dictCOAs[item.CoaFID];

                                // DictNodes caches, per group ID, the child list that members of
                                // that group are added to, so the lookup below runs once per
                                // group.
                                Dictionary<int, List<COATreeView>> dictNodes = coa.DictNodes;

                                coa.TreeItems.Add(item);

                                List<COATreeView> items = null;
                                if (dictNodes.ContainsKey(item.GroupID))
                                {
                                    items = dictNodes[item.GroupID];
                                }
                                else
                                {
                                    // Group ID 0 means top level, so the item goes into the COA's
                                    // root Nodes.
                                    if (item.GroupID == 0)
                                    {
                                        items = coa.Nodes;
                                    }
                                    else
                                    {
                                        // Other groups resolve to the Nodes list of the group item
                                        // itself, fetched from the full-period slot. A group row
                                        // must therefore come earlier in the reply than its
                                        // members.
                                        var itemKey = new TzDataRowKey<int>(item.GroupID);
                                        items = ctvCache.GetData<COATreeView>(ccKey, balanceKey, itemKey).Nodes;
                                    }
                                    dictNodes.Add(item.GroupID, items);
                                }
                                items.Add(item);
                            }

                            // Second pass, after every item is in the cache, so references can
                            // point forward or backward in row order. balanceKey here holds the
                            // full-period key set during the row loop.
                            foreach (COA coa in coaList)
                            {
                                foreach (COATreeView item in coa.TreeItems)
                                {
                                    // An ID of 0 or less means no link, and the reference is set
                                    // to null.
                                    item.Parent = (item.ParentID > 0) ? ctvCache.GetData<COATreeView>(ccKey, balanceKey, new TzDataRowKey<int>(item.ParentID)) : null;
                                    item.Group = (item.GroupID > 0) ? ctvCache.GetData<COATreeView>(ccKey, balanceKey, new TzDataRowKey<int>(item.GroupID)) : null;
                                    item.Compare = (item.CompareFID > 0) ? ctvCache.GetData<COATreeView>(ccKey, balanceKey, new TzDataRowKey<int>(item.CompareFID)) : null;
                                    item.COA = (dictCOAs.ContainsKey(item.CoaFID)) ? dictCOAs[item.CoaFID] : null;
                                    item.AccountArea = (dictAccAreas.ContainsKey(item.AccAreaFID)) ? dictAccAreas[item.AccAreaFID] : null;

                                    // Account, Formula and VirtualAccount items get an Account
                                    // object from accCache for the same client and period key.
                                    if (item.Type == (int)COATreeViewType.Account ||
                                        item.Type == (int)COATreeViewType.Formula ||  // Formulas can also contain an account reference
                                        item.Type == (int)COATreeViewType.VirtualAccount)
                                    {
                                        balanceKey = new BalanceKey(dateFrom, dateUntil, generateMonths, plainBalance, withoutMirrors);
                                        var accKey = new IDKey(item.AccountFID);
                                        var acc = accCache.GetData(ccKey, balanceKey, accKey) as Account;
                                        if (acc == null)
                                        {
                                            // Accounts are loaded only when nothing at all is
                                            // cached for this key, so one missing account does not
                                            // cause a request per item. The second lookup can
                                            // still return null when the account is absent.
                                            if (accCache.GetData(ccKey, balanceKey) == null)
                                            {
                                                res = LoadAccountsCore(ccKey, balanceKey);

                                                // A failed account load ends the whole tree load
                                                // with that result, although the tree itself is
                                                // already cached by then.
                                                if (res != TzCommandError.OK)
                                                    return res;
                                            }
                                            acc = accCache.GetData<Account>(ccKey, balanceKey, accKey);
                                        }
                                        item.Account = acc;
                                    }
                                    if (item.Type == (int)COATreeViewType.Counter)
                                    {
                                        // DataTable.Select with a filter such as counterFID = 17
                                        // picks this counter's detail rows. Each detail is then
                                        // linked to the tree item it names.
                                        DataRow[] rows = rq.DS.Tables["CounterDetail"].Select("counterFID = " + item.ID);

                                        for (int j = 0; j < rows.Length; j++)
                                        {
                                            DataRow dr = rows[j];
                                            var ccRow = new CounterDetail();
                                            ccRow.Import(dr);
                                            ccRow.COAItem = ctvCache.GetData<COATreeView>(ccKey, balanceKey, new TzDataRowKey<int>(ccRow.CoaTreeViewID));
                                            item.CounterDetails.Add(ccRow);
                                        }
                                    }
                                }

                                // Each parent's Next ends up pointing at its last child in
                                // TreeItems order, because later children overwrite it: children A
                                // then B of parent P leave P.Next as B.
                                foreach (COATreeView item in coa.TreeItems)
                                {
                                    if (item.Parent != null) item.Parent.Next = item;
                                }
                            }

                            // The month copies are linked the same way, but every link and account
                            // lookup uses that month's own key, so each month may trigger its own
                            // LoadAccountsCore request.
                            if (generateMonths)
                            {
                                foreach (DateTime[] date in dates)
                                {
                                    var balanceKeyA = new BalanceKey(dateFrom, date[1], generateMonths, plainBalance, withoutMirrors);

                                    // FindData returns every item stored under the month key,
                                    // which are the copies added in the row loop.
                                    COATreeView[] items = ctvCache.FindData<COATreeView>(ccKey, balanceKeyA);

                                    foreach (COATreeView item in items)
                                    {
                                        item.Parent = (item.ParentID > 0) ? ctvCache.GetData<COATreeView>(ccKey, balanceKeyA, new TzDataRowKey<int>(item.ParentID)) : null;
                                        item.Group = (item.GroupID > 0) ? ctvCache.GetData<COATreeView>(ccKey, balanceKeyA, new TzDataRowKey<int>(item.GroupID)) : null;
                                        item.Compare = (item.CompareFID > 0) ? ctvCache.GetData<COATreeView>(ccKey, balanceKeyA, new TzDataRowKey<int>(item.CompareFID)) : null;
                                        item.COA = (dictCOAs.ContainsKey(item.CoaFID)) ? dictCOAs[item.CoaFID] : null;
                                        item.AccountArea = (dictAccAreas.ContainsKey(item.AccAreaFID)) ? dictAccAreas[item.AccAreaFID] : null;

                                        if (item.Type == (int)COATreeViewType.Account ||
                                            item.Type == (int)COATreeViewType.Formula ||  // Formulas can also contain an account reference
                                            item.Type == (int)COATreeViewType.VirtualAccount)
                                        {
                                            var accKey = new IDKey(item.AccountFID);
                                            var acc = accCache.GetData(ccKey, balanceKeyA, accKey) as Account;
                                            if (acc == null)
                                            {
                                                if (accCache.GetData(ccKey, balanceKeyA) == null)
                                                {
                                                    res = LoadAccountsCore(ccKey, balanceKeyA);

                                                    if (res != TzCommandError.OK)
                                                        return res;
                                                }
                                                acc = accCache.GetData<Account>(ccKey, balanceKeyA, accKey);
                                            }
                                            item.Account = acc;
                                        }
                                        if (item.Type == (int)COATreeViewType.Counter)
                                        {
                                            DataRow[] rows = rq.DS.Tables["CounterDetail"].Select("counterFID = " + item.ID);

                                            for (int j = 0; j < rows.Length; j++)
                                            {
                                                DataRow dr = rows[j];
                                                CounterDetail ccRow = new CounterDetail();
                                                ccRow.Import(dr);
                                                ccRow.COAItem = ctvCache.GetData<COATreeView>(ccKey, balanceKeyA, new TzDataRowKey<int>(ccRow.CoaTreeViewID));
                                                item.CounterDetails.Add(ccRow);
                                            }
                                        }
                                    }

                                    foreach (COATreeView item in items)
                                    {
                                        if (item.Parent != null) item.Parent.Next = item;
                                    }
                                }
                            }
                        }
                    }
                }

                return res;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadCOATreeCore", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion

        #region Report

        /// <summary>
        /// Sends a print request and moves the produced file to filePath. dtMain and dtFilter are
        /// added to the query's DataSet, so neither may already belong to another DataSet;
        /// otherwise Tables.Add throws and INTERNAL_API_EXCEPTION is returned.
        /// </summary>
        private TzCommandError PrintReport(DataTable dtMain, DataTable dtFilter, int fileType, string filePath)
        {
            TzCommandError res = TzCommandError.OK;

            try
            {
                using (Query q = new Query(TzCommand.CMD_REPORT_PRINT))
                {
                    q.DS.Tables.Add(dtMain);

                    DataTable dtSettings = q.DS.Tables.Add("ReportSettings");
                    dtSettings.Columns.Add("exportTarget", typeof(int));
                    // One settings row carrying the export target, passed in as fileType.
                    dtSettings.Rows.Add(fileType);

                    // The filter table is optional; report jobs and unfiltered reports send none.
                    if (dtFilter != null)
                    {
                        q.DS.Tables.Add(dtFilter);
                    }

                    using (Query rq = ProcessQuery(q))
                    {
                        res = rq.Result;

                        if (res == TzCommandError.OK)
                        {
                            // File.Move fails when the destination exists, so any existing file at
                            // filePath is deleted first. That old file is gone even if the move
                            // then fails.
                            if (File.Exists(filePath))
                                File.Delete(filePath);

                            // The reply must carry an attachment named report. Its file is moved,
                            // not copied, so it no longer exists at the attachment path
                            // afterwards.
                            File.Move(rq.Attachments["report"].filePath, filePath);
                        }
                    }
                }

                return res;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.PrintReport", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion

        #endregion

        #region Net Client Event Handlers

        /// <summary>
        /// Runs when the net client reports a lost connection. Local login state is cleared first,
        /// and then a reconnect is started if the configuration allows it. The login itself is
        /// repeated by NetClient_Reconnected.
        /// </summary>
        private void NetClient_ConnectionLost(object sender, NetConnectEventArgs args)
        {
            OnLogouted();

            if (UseAutoReconnect)
            {
                _netClient.Reconnect();
            }
        }
        /// <summary>
        /// Repeats the login after a reconnect until it succeeds, fails with a result that is not
        /// retryable, finds the manager disposed, or runs out of time. A successful attempt reloads
        /// the client structure just as Login does.
        /// </summary>
        private void NetClient_Reconnected(object sender, NetReconnectEventArgs args)
        {
            var sw = new Stopwatch();
            sw.Start();
            bool needRelogin;
            do
            {
                LoginQuery q = null;
                // Each attempt holds syncObj, so Done cannot dispose the net client halfway
                // through it.
                lock (this.syncObj)
                {
                    // If the manager was disposed in the meantime, the loop ends without another
                    // attempt.
                    if (this._netClient == null) break;
                    q = new LoginQuery(this._netClient);
                    // Defaults and dropping the user are forced on here, ignoring the UseDefaults
                    // and IsDropUser properties.
                    q.settings.useDefaults = true;
                    q.settings.isDropUser = true;
                    // Failures come back as a Result value instead of an exception, which the
                    // retry test below needs.
                    q.ThrowResultException = false;
                    q.GetResult();
                    if (q.Result == TzCommandError.OK)
                    {
                        IsLogined = true;
                        OnLoadGlobalClients(q.QueryResult.DS);
                    }
                }
                // Only these four results are retried. Any other failure leaves IsLogined as it
                // was and stops the loop.
                needRelogin = q.Result == TzCommandError.SERVER_NOT_INITED ||
                              q.Result == TzCommandError.SERVER_NOT_INITED_DB_UPDATE_NEEDED ||
                              q.Result == TzCommandError.GLOBAL_LOGIN_BLOCKED ||
                              q.Result == TzCommandError.GLOBAL_LOGIN_INSTANCE_NOT_RUNNING;
                if (needRelogin)
                {
                    // Elapsed time is checked after a failed attempt and before the pause. An
                    // attempt can therefore start just under the limit, so the total may exceed
                    // the limit by one pause plus one attempt.
                    if (sw.Elapsed.TotalMilliseconds > Types.NetReloginTime) return;
                    // Blocks the thread that raised the Reconnected event for the pause between
                    // attempts.
                    System.Threading.Thread.Sleep(Types.NetReloginTimeout);
                }
            } while (needRelogin);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Метод реализует вход в клиент-менеджер.
        /// </summary>
        /// <param name="serverAddress">Адрес сервера.</param>
        /// <param name="login">Логин пользователя.</param>
        /// <param name="password">Пароль пользователя.</param>
        /// <param name="msg">Выходной параметр, содержит текст ошибки при неудачной операции.</param>
        /// <returns>Метод возвращает результат операции.</returns>
        public bool Login(string serverAddress, string login, string password, out string msg) => Login(serverAddress, login, password, null, out msg);

        /// <summary>
        /// Метод реализует вход в клиент-менеджер.
        /// </summary>
        /// <param name="serverAddress">Адрес сервера.</param>
        /// <param name="passkey">Ключ для входа.</param>
        /// <param name="msg">Выходной параметр, содержит текст ошибки при неудачной операции.</param>
        /// <returns>Метод возвращает результат операции.</returns>
        public bool Login(string serverAddress, string passkey, out string msg) => Login(serverAddress, null, null, passkey, out msg);

        /// <summary>
        /// Метод реализует вход в клиент-менеджер.
        /// </summary>
        /// <param name="serverAddress">Адрес сервера.</param>
        /// <param name="login">Логин пользователя.</param>
        /// <param name="password">Пароль пользователя.</param>
        /// <param name="passKey">Ключ для входа.</param>
        /// <param name="msg">Выходной параметр, содержит текст ошибки при неудачной операции.</param>
        /// <returns>Метод возвращает результат операции.</returns>
        public bool Login(string serverAddress, string login, string password, string passKey, out string msg)
        {
            // Stays null on success; only a failure fills it.
            msg = null;

            // All connection settings are written into the one net client on every call. The
            // overloads pass null for the credentials they do not use.
            _netClient.Configuration.ServerAddress = serverAddress;
            _netClient.Configuration.UserName = login;
            _netClient.Configuration.Password = password;
            _netClient.Configuration.PassKey = passKey;
            // UseSSL and UseDefaults take effect only here, at login.
            _netClient.Configuration.UseSSL = this.UseSSL;
            _netClient.Configuration.UseDefaults = this.UseDefaults;

            // The login query talks to the net client directly rather than through ProcessQuery,
            // so its failure is recorded explicitly below.
            using (LoginQuery q = new LoginQuery(_netClient))
            {
                q.settings.isDropUser = this.IsDropUser;
                q.ThrowResultException = false;
                q.GetResult();
                if (q.Result == TzCommandError.OK)
                {
                    // OnLoadGlobalClients runs outside any try block. A malformed client structure
                    // therefore throws out of Login even though the server accepted the login.
                    IsLogined = true;

                    // Заполняем структуру клиента
                    if (IsLogined)
                        OnLoadGlobalClients(q.QueryResult.DS);
                }
                else
                {
                    IsLogined = false;
                    // The message comes from the reply, and GetLastError then returns the same
                    // failure.
                    msg = q.QueryResult.GetErrorMessage();
                    RememberLastError(q.QueryResult);
                }
            }

            // Returns the flag, not the server result; details are in msg and in GetLastError.
            return IsLogined;
        }

        /// <summary>
        /// Метод реализует выход из клиент-менеджера
        /// </summary>
        /// <returns>Метод возвращает результат операции.</returns>
        public TzCommandError Logout()
        {
            var res = TzCommandError.OK;
            using (Query q = new Query(TzCommand.CMD_LOGOUT))
            {
                // Goes through ProcessQuery, so a failed logout is recorded for GetLastError.
                res = ProcessQuery(q).Result;
            }

            // Local state is cleared only when the server confirms. After a failed logout, the
            // manager still counts as logged in.
            if (res == TzCommandError.OK)
                OnLogouted();

            return res;
        }

        /// <summary>
        /// Метод реализует выход из клиент-менеджера.
        /// </summary>
        /// <remarks>Реализация метода зарезервирована. Сам метод вызовет Dispose</remarks>
        public virtual void Close()
        {
            // Close is an alias for Dispose; it is virtual so subclasses can add their own steps.
            Dispose();
        }

        /// <summary>
        /// Метод реализует обязательное освобождение выделенных ресурсов.
        /// </summary>
        /// <remarks>Если работа с API окончена, то следует обязательно вызвать Dispose.</remarks>
        public void Dispose()
        {
            // Public entry into the dispose pattern, always with disposing true, so Done runs.
            Dispose(true);
        }

        /// <summary>
        /// Метод реализует установку значение параметра по его имени.
        /// </summary>
        /// <remarks>Исполняется со стороны сервера при старте API для регистрации клиента как штатного программного клиента</remarks>
        /// <param name="paramName">Имя параметра.</param>
        /// <param name="paramValue">Значение параметра.</param>
        /// <returns>Возвращает результат операции. (true - Успешно, false - Провал)</returns>
        public bool SetParam(string paramName, string paramValue)
        {
            // Both the name and the hash of the value must match before anything changes. A wrong
            // value or an unknown name returns false and leaves both flags as they were.
            if (pm.Check(paramName, paramValue))
            {
                switch (paramName)
                {
                    case ParamManager.cn_isAPILogin:
                        // Toggles rather than sets: the first matching call turns the flag on, a
                        // second identical call turns it off again, and each returns true.
                        isAPILogin = !isAPILogin;
                        return true;
                    case ParamManager.cn_isWebSolution:
                        isWebSolution = !isWebSolution;
                        return true;
                }
            }
            return false;
        }

        #region COA

        /// <summary>
        /// Counter for local client IDs in GUID mode. OnLoadGlobalClients sets it to 0 and
        /// pre-increments it for each client row.
        /// </summary>
        private int lastVirtClientID;

        /// <summary>
        /// Метод реализует извлечение всех счетов для всех глобальных клиентов с сервера за рамками фин. года.
        /// </summary>
        /// <remarks>
        /// В результате выполнения метода активный глобальный клиент <see cref="Client"/>, а также фин. год <see cref="FiscalYear"/> и периоды НДС <see cref="VatPeriod"/>.
        /// </remarks>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadGlobalClients()
        {
            // Behaves exactly like LoadClients.
            return LoadClients();
        }

        /// <summary>
        /// Метод реализует извлечение всех счетов для всех глобальных клиентов с сервера за рамками фин. года.
        /// </summary>
        /// <remarks>
        /// В результате выполнения метода активный глобальный клиент <see cref="Client"/>, а также фин. год <see cref="FiscalYear"/> и периоды НДС <see cref="VatPeriod"/>.
        /// </remarks>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadClients()
        {
            // Requests the client structure again and, on OK, rebuilds everything through
            // OnLoadGlobalClients as after login, including the current client, year, period and
            // language.
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_GET_CLIENTS))
                {
                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        // The local structure is rebuilt only for an OK reply; after a failure the
                        // old structure stays.
                        if (para == TzCommandError.OK)
                            OnLoadGlobalClients(readQuery.DS);
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadClients", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует установку нового глобального клиента по его имени.
        /// Аналогично методу <see cref="SetGlobalClient(Client)"/>
        /// </summary>
        /// <param name="clientName">Имя нового глобального клиента.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        /// <remarks>
        /// В результате выполнения метода активный глобальный клиент <see cref="Client"/>, а также фин. год <see cref="FiscalYear"/> и периоды НДС <see cref="VatPeriod"/>
        /// Соответствуют новому глобальному клиенту.
        /// </remarks>
        public TzCommandError SetGlobalClientByName(string clientName)
        {
            // Null or empty names are rejected up front with INVALID_INPUT_PARAMETR.
            if (String.IsNullOrEmpty(clientName)) return TzCommandError.INVALID_INPUT_PARAMETR;
            // A case-insensitive match with the current client's name returns OK without sending a
            // request.
            if (StringComparer.OrdinalIgnoreCase.Compare(this.Client.Name, clientName) == 0) return TzCommandError.OK;

            // Takes the first client in list order whose name matches case-insensitively. A match
            // with the same ID as the current client also returns OK without a request.
            foreach (Client item in this.Clients)
            {
                if (StringComparer.OrdinalIgnoreCase.Compare(item.Name, clientName) == 0)
                {
                    if (item.ID == this.Client.ID) return TzCommandError.OK;
                    return SetGlobalClient(item);
                }
            }
            // No client has that name.
            return TzCommandError.INVALID_INPUT_PARAMETR;
        }

        /// <summary>
        /// Метод реализует установку нового глобального клиента по его коду.
        /// Аналогично методу <see cref="TzClientManager.SetGlobalClient(Client)"/>
        /// </summary>
        /// <param name="clientCode">Код нового глобального клиента.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        /// <remarks>
        /// В результате выполнения метода активный глобальный клиент <see cref="Client"/>, а также фин. год <see cref="FiscalYear"/> и периоды НДС <see cref="VatPeriod"/>
        /// Соответствуют новому глобальному клиенту.
        /// </remarks>
        public TzCommandError SetGlobalClientByCode(string clientCode)
        {
            // There is no null check here. StringComparer treats two nulls as equal, so a null
            // code returns OK when the current client's code is also null.
            if (StringComparer.OrdinalIgnoreCase.Compare(this.Client.Code, clientCode) == 0) return TzCommandError.OK;

            // Same search and shortcut as SetGlobalClientByName, comparing codes instead of names.
            foreach (Client item in this.Clients)
            {
                if (StringComparer.OrdinalIgnoreCase.Compare(item.Code, clientCode) == 0)
                {
                    if (item.ID == this.Client.ID) return TzCommandError.OK;
                    return SetGlobalClient(item);
                }
            }
            return TzCommandError.INVALID_INPUT_PARAMETR;
        }

        /// <summary>
        /// Метод реализует установку нового глобального клиента.
        /// </summary>
        /// <param name="client">Глобальный клиент.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        /// <remarks>
        /// В результате выполнения метода активный глобальный клиент <see cref="Client"/>, а также фин. год <see cref="FiscalYear"/> и периоды НДС <see cref="VatPeriod"/>
        /// Соответствуют новому глобальному клиенту.
        /// </remarks>
        public TzCommandError SetGlobalClient(Client client)
        {
            // Asks the server to switch the current client, then reloads the whole structure from
            // the reply. That replaces the client, fiscalYear and vatPeriod fields with new
            // objects.
            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_GLOBAL_CLIENT_SET))
                {
                    DataTable dtcurrent = sendQuery.DS.Tables.Add("Current");
                    dtcurrent.Columns.Add("currClientFID", typeof(int));
                    dtcurrent.Columns.Add("currClientGUID", typeof(Guid));
                    DataRow dr = dtcurrent.NewRow();

                    dr["currClientFID"] = client.ID;
                    // The parameter client shadows the field here. Its ID must be a key of
                    // dictIdClients, or KeyNotFoundException becomes INTERNAL_API_EXCEPTION.
                    dr["currClientGUID"] = dictIdClients[client.ID].GUID;
                    dtcurrent.Rows.Add(dr);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        // The reply carries a client structure in the same shape as the login
                        // reply.
                        if (readQuery.Result == TzCommandError.OK)
                            OnLoadGlobalClients(readQuery.DS);
                        return readQuery.Result;
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SetGlobalClient", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует установку нового фин.года глобального клиента.
        /// </summary>
        /// <param name="fiscalYear">Фин. год глобального клиента.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        /// <remarks>
        /// В результате выполнения метода активный фин.год <see cref="FiscalYear"/> соответствует новому фин.году глобального клиента.
        /// </remarks>
        public virtual TzCommandError SetGlobalFiscalYear(FiscalYear fiscalYear)
        {
            // Switches the current fiscal year on the server and refreshes the year, VAT period,
            // number ranges and defaults from the reply. The parameter fiscalYear shadows the
            // field, so "this." marks the field throughout.
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_GLOBAL_FISCALYEAR_SET))
                {
                    DataTable dtcurrent = sendQuery.DS.Tables.Add("Current");
                    dtcurrent.Columns.Add("currFiscalYearFID", typeof(int));
                    DataRow dr = dtcurrent.NewRow();

                    dr["currFiscalYearFID"] = fiscalYear.ID;
                    dtcurrent.Rows.Add(dr);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para != TzCommandError.OK) return para;

                        FillDefaultsFromUserFiscalYear(readQuery.DS);

                        // The reply must contain Current, FiscalYear and VATPeriod tables with at
                        // least one row each; NumRange is optional.
                        DataTable cur = readQuery.DS.Tables["Current"];
                        DataTable fy = readQuery.DS.Tables["FiscalYear"];
                        DataTable vp = readQuery.DS.Tables["VATPeriod"];
                        DataTable nr = readQuery.DS.Tables["NumRange"];

                        int fisY = (int)cur.Rows[0]["currFiscalYearFID"];
                        int vatP = (int)cur.Rows[0]["currVatPeriodFID"];

                        // The field is pointed at the matching element of the current client's
                        // FiscalYears list and refreshed from the reply. If no element has that
                        // ID, Find returns null and Reset throws, so the method returns
                        // INTERNAL_API_EXCEPTION even though the server already switched.
                        this.fiscalYear = client.FiscalYears.Find(x => x.ID == fisY);
                        this.fiscalYear.Reset();
                        this.fiscalYear.Import(fy.Rows[0]);
                        // The reply may also carry a new VAT period, which is selected the same
                        // way.
                        this.vatPeriod = client.VatPeriods.Find(x => x.ID == vatP);
                        this.vatPeriod.Reset();
                        this.vatPeriod.Import(vp.Rows[0]);

                        if (nr != null)
                        {
                            // The list is refilled from the reply, but hashNumRanges stays empty,
                            // so the next FindNumRange reloads both through LoadNumRanges.
                            this.NumRanges.Clear();
                            hashNumRanges.Clear();
                            foreach (DataRow drNr in nr.Rows)
                            {
                                NumRange newNR = new NumRange();
                                newNR.Import(drNr);
                                this.NumRanges.Add(newNR);
                            }
                        }

                        // Balances depend on the period, so all caches are cleared.
                        ResetBalancesCache();

                        // If the caller passed a different object than the list element, that
                        // object is overwritten with the refreshed values so both agree.
                        if (!ReferenceEquals(this.fiscalYear, fiscalYear))
                        {
                            fiscalYear.Reset();
                            fiscalYear.Import(this.fiscalYear);
                        }

                        return para;
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SetGlobalFiscalYear", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует установку нового периода НДС глобального клиента.
        /// </summary>
        /// <param name="vatPeriod">Период.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        /// <remarks>
        /// В результате выполнения метода активный период НДС <see cref="VatPeriod"/> соответствует новому периоду глобального клиента.
        /// </remarks>
        public virtual TzCommandError SetGlobalVATPeriod(VATPeriod vatPeriod)
        {
            // Same pattern as SetGlobalFiscalYear, for the VAT period only: no defaults, no number
            // ranges and no cache reset.
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_GLOBAL_VATPERIOD_SET))
                {
                    DataTable dtcurrent = sendQuery.DS.Tables.Add("Current");
                    dtcurrent.Columns.Add("currVatPeriodFID", typeof(int));
                    DataRow dr = dtcurrent.NewRow();

                    dr["currVatPeriodFID"] = vatPeriod.ID;
                    dtcurrent.Rows.Add(dr);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para != TzCommandError.OK) return para;

                        DataTable cur = readQuery.DS.Tables["Current"];
                        DataTable vp = readQuery.DS.Tables["VATPeriod"];

                        int vatP = (int)cur.Rows[0]["currVatPeriodFID"];

                        // A period with the returned ID must exist in the current client's list,
                        // or Reset on null throws.
                        this.vatPeriod = client.VatPeriods.Find(x => x.ID == vatP);
                        this.vatPeriod.Reset();
                        this.vatPeriod.Import(vp.Rows[0]);

                        // Copies the refreshed values back into the caller's object when it is not
                        // the list element itself.
                        if (!ReferenceEquals(this.vatPeriod, vatPeriod))
                        {
                            vatPeriod.Reset();
                            vatPeriod.Import(this.vatPeriod);
                        }

                        return para;
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SetGlobalVATPeriod", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует очистку кэша балансов по всем глобальными клиентами.
        /// </summary>
        public void ResetBalancesCache()
        {
            // Clears every balance cache for all clients at once. lastAccountKey is kept, so the
            // next parameterless FindAccount reloads the same period.
            this.accCache.ResetCache();
            this.ccAmountCache.ResetCache();
            this.ctvCache.ResetCache();
            this.frCache.ResetCache();
            this.frDataCache.ResetCache();
        }

        /// <summary>
        /// Метод реализует получение списка счетов подразделения клиента
        /// </summary>
        /// <param name="clientFID">Глобальный ID клиента <see cref="Client"/> (clientID).</param>
        /// <returns>Метод возвращает список <see cref="Account"/> для клиента c <see cref="clientFID"/>.</returns>
        public List<Account> GetAccounts(int clientFID = -1)
        {
            // -1 means the current client. The cache key uses that client's fiscal-year dates and
            // the default flags.
            var ccKey = new ClientKey(clientFID == -1 ? client.ID : clientFID);

            // FindClient receives the real ID here, so the client must be in dictIdClients and in
            // Clients. This method has no try block, so otherwise the exception escapes to the
            // caller.
            var cli = FindClient(ccKey.clientID);

            var balanceKey = new BalanceKey(cli.FiscalYear.DateFrom, cli.FiscalYear.DateUntil, defLoadCOAMonthsBalance, defLoadCOAPlainBalance, !defLoadCOAMirrorsBalance);
            // Loads only on a miss and ignores the load's result; after a failed load, the method
            // still returns whatever the cache holds for the key.
            if (accCache.GetData(ccKey, balanceKey) == null)
            {
                LoadAccountsCore(ccKey, balanceKey);
            }

            List<Account> list = new List<Account>();
            // A new list is built from the cached array, so changes to the returned list do not
            // reach the cache.
            var arr = accCache.FindData<Account>(ccKey, balanceKey);
            list.AddRange(arr);
            return list;

        }

        /// <summary>
        /// Метод реализует загрузку счетов подразделения клиента за период для последующей работы через свойстов Accounts или методы FindAccount.
        /// </summary>
        /// <param name="dateFrom">Начало диапазона загружаемых данных.</param>
        /// <param name="dateUntil">Конец диапазона загружаемых данных.</param>
        /// <param name="clientFID">Глобальный ID клиента <see cref="Client"/> (clientID).</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadAccountsByDates(DateTime dateFrom, DateTime dateUntil, int clientFID = -1)
        {
            // -1 means the current client; other values are used as given.
            var ccKey = new ClientKey(clientFID == -1 ? client.ID : clientFID);

            var balanceKey = new BalanceKey(dateFrom, dateUntil, defLoadCOAMonthsBalance, defLoadCOAPlainBalance, !defLoadCOAMirrorsBalance);
            // Remembered before the load, even for one that then fails, so the parameterless
            // FindAccount searches this period from now on.
            lastAccountKey = balanceKey;
            // A cached slot counts as loaded: no request is sent and OK is returned.
            if (accCache.GetData(ccKey, balanceKey) == null)
            {
                return LoadAccountsCore(ccKey, balanceKey);
            }
            else
            {
                return TzCommandError.OK;
            }
        }

        /// <summary>
        /// Метод реализует загрузку счетов подразделения клиента за текущий фин. год для последующей работы через свойстов Accounts или методы FindAccount.
        /// </summary>
        /// <param name="clientFID">Глобальный ID клиента <see cref="Client"/> (clientID).</param>
        /// <returns>Возвращает результат операции метода.</returns>
        /// <remarks>
        /// Если параметры <see cref="defLoadCOAPlainBalance"/> = true, то счета будут загружены без учета зеркальных счетов.
        /// Если параметры <see cref="defLoadCOAMirrorsBalance"/> = true, то счета будут загружены с учетом зеркальных счетов.
        /// Если параметры defLoadCOAMonthsBalance = true, то счета будут загружены с разбивкой по месяцам.
        /// </remarks>
        public TzCommandError LoadAccounts(int clientFID = -1)
        {
            // FindClient(-1) returns the current client without a lookup; any other ID must exist
            // in both dictIdClients and Clients.
            var cli = FindClient(clientFID);
            // The chosen client's fiscal-year dates define the period.
            return LoadAccountsByDates(cli.FiscalYear.DateFrom, cli.FiscalYear.DateUntil, clientFID);
        }

        /// <summary>
        /// Метод реализует загрузку счетов клиента за текущий фин. год для последующей работы через свойстов Accounts или методы FindAccount.
        /// </summary>
        /// <param name="clientName">Имя глобального клиента.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        /// <remarks>
        /// Если параметры <see cref="defLoadCOAPlainBalance"/> = true, то счета будут загружены без учета зеркальных счетов.
        /// Если параметры <see cref="defLoadCOAMirrorsBalance"/> = true, то счета будут загружены с учетом зеркальных счетов.
        /// Если параметры defLoadCOAMonthsBalance = true, то счета будут загружены с разбивкой по месяцам.
        /// </remarks>
        public TzCommandError LoadAccountsByClient(string clientName)
        {
            // FindClientByName signals success only through msg; any text other than OK means no
            // match.
            string msg;

            var cli = FindClientByName(clientName, out msg);
            // A null name counts as the current client and passes this check.
            if (msg != "OK")
                return TzCommandError.INVALID_INPUT_PARAMETR;

            return LoadAccountsByDates(cli.FiscalYear.DateFrom, cli.FiscalYear.DateUntil, cli.ID);
        }

        /// <summary>
        /// Метод реализует создание нового счета клиента в плане счетов.
        /// </summary>
        /// <param name="account">Счет клиента</param>
        /// <param name="parentCode">Код счета клиента родителя</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError NewAccount(Account account, string parentCode)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                // The tree node takes the account's code and name before export, so the two tables
                // sent agree.
                account.COATreeView.Code = account.Code;
                account.COATreeView.Name = account.Name;

                using (Query sendQuery = new Query(TzCommand.CMD_COA_ACCOUNT_NEW))
                {
                    // Sends the Account and CoaTreeView tables plus a Settings row holding the
                    // parent code.
                    sendQuery.DS.Tables.Add(account.ExportToDataTable());
                    sendQuery.DS.Tables.Add(account.COATreeView.ExportToDataTable());

                    DataTable dtSettings = new DataTable("Settings");
                    dtSettings.Columns.Add("parentCode", typeof(string));
                    DataRow dr = dtSettings.NewRow();
                    dr["parentCode"] = parentCode;
                    dtSettings.Rows.Add(dr);
                    sendQuery.DS.Tables.Add(dtSettings);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;

                        if (para == TzCommandError.OK)
                        {
                            var dtAccount = readQuery.DS.Tables["Account"];
                            // The caller's account and its tree node are overwritten with the
                            // server's version, which carries the new IDs. No cache is reset, so
                            // cached account lists do not contain the new account until they are
                            // reloaded.
                            account.Import(dtAccount.Rows[0]);
                            var dtCoaTreeView = readQuery.DS.Tables["CoaTreeView"];
                            account.COATreeView.Import(dtCoaTreeView.Rows[0]);
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.NewAccount", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует установку сальдо счету клиента.
        /// </summary>
        /// <param name="account">Счет клиента.</param>
        /// <param name="startingBalance">Сальдо в учетной валюте клиента.</param>
        /// <param name="startingBalanceFC">Сальдо в иностранной валюте клиента.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError SetAccountStartingBalance(Account account, decimal startingBalance, decimal startingBalanceFC)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                // Copies code and name into the tree node as NewAccount does, although only the ID
                // and the two balances are sent.
                account.COATreeView.Code = account.Code;
                account.COATreeView.Name = account.Name;

                using (Query sendQuery = new Query(TzCommand.CMD_COA_ACCOUNT_INIT))
                {
                    DataTable dtAccount = sendQuery.DS.Tables.Add("Account");
                    dtAccount.Columns.Add("accountID", typeof(int));
                    dtAccount.Columns.Add("startingBalance", typeof(decimal));
                    dtAccount.Columns.Add("startingBalanceFC", typeof(decimal));
                    DataRow drAccount = dtAccount.NewRow();
                    drAccount["accountID"] = account.ID;
                    drAccount["startingBalance"] = startingBalance;
                    drAccount["startingBalanceFC"] = startingBalanceFC;
                    dtAccount.Rows.Add(drAccount);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;

                        if (para == TzCommandError.OK)
                        {
                            // Caches are cleared first, so FindAccount fetches balances that
                            // include the new starting values.
                            ResetBalancesCache();
                            // FindAccount uses the current client and lastAccountKey or the fiscal
                            // year. If the code is not found it returns null and the property
                            // reads throw, giving INTERNAL_API_EXCEPTION after the server has
                            // already saved.
                            Account result = FindAccount(account.Code);
                            // Only the four balance values are copied back; all other fields of
                            // the caller's account are left as they were.
                            account.Balance = result.Balance;
                            account.BalanceFC = result.BalanceFC;
                            account.StartingBalance = result.StartingBalance;
                            account.StartingBalanceFC = result.StartingBalanceFC;
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SetAccountStartingBalance", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion

        #region Universal Basic Data

        #region CostCenter

        /// <summary>
        /// Метод реализует загрузку всех действующих кост-центров для текущего глобального клиента из БД.
        /// </summary>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadCostCenters()
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                // Reloads all cost centers together with their methods; on any non-zero result,
                // the old list and dictionary are kept.
                using (Query sendQuery = new Query(TzCommand.CMD_CC_GET_ALL))
                {
                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        // The literal 0 converts to the enum, so any result with a non-zero
                        // underlying value returns here.
                        if (para != 0) return para;

                        DataTable dtCostCenters = readQuery.DS.Tables["CostCenter"];
                        DataTable dtCCMethods = readQuery.DS.Tables["CostCenterMethod"];

                        costCenterList.Clear();
                        hashCostCenters.Clear();

                        foreach (DataRow dr in dtCostCenters.Rows)
                        {
                            CostCenter cc = new CostCenter();
                            cc.Import(dr);
                            costCenterList.Add(cc);
                            // Keyed by code, case-insensitively. A duplicate code throws and
                            // leaves the list partly filled.
                            hashCostCenters.Add(cc.Code, cc);

                            // Every method row is imported for every cost center and kept only
                            // when MasterFID matches. 10 cost centers and 50 method rows therefore
                            // cost 500 imports.
                            foreach (DataRow drCC in dtCCMethods.Rows)
                            {
                                CostCenterMethod ccMethod = new CostCenterMethod();
                                ccMethod.Import(drCC);
                                if (ccMethod.MasterFID == cc.ID)
                                {
                                    cc.Methods.Add(ccMethod);
                                }
                            }
                        }
                    }
                }

                return TzCommandError.OK;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadCostCenters", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует сохранение кост-центра в БД.
        /// </summary>
        /// <param name="costCenter">Кост-центр</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError SaveCostCenter(CostCenter costCenter)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                // Projects use their own save command; other cost centers use the tree item save.
                using (Query sendQuery = new Query(costCenter.IsProject ? TzCommand.CMD_PROJECT_SET : TzCommand.CMD_CC_TREEITEM_SAVE))
                {
                    DataTable dtItem = costCenter.ExportToDataTable();
                    sendQuery.DS.Tables.Add(dtItem);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            dtItem = readQuery.DS.Tables["CostCenter"];
                            costCenter.Reset();
                            // The caller's object becomes the server version, including any ID
                            // assigned by the save.
                            costCenter.Import(dtItem.Rows[0]);

                            // An already cached cost center with that code is refreshed in place
                            // unless it equals the saved one. The caller's object itself enters
                            // the cache only for a new code.
                            if (hashCostCenters.ContainsKey(costCenter.Code))
                            {
                                CostCenter cc = hashCostCenters[costCenter.Code];
                                if (!costCenter.Equals(cc))
                                    cc.Import(costCenter);
                            }
                            else
                            {
                                costCenterList.Add(costCenter);
                                hashCostCenters.Add(costCenter.Code, costCenter);
                            }
                        }

                        return para;
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SaveCostCenter", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion

        #region Currency

        /// <summary>
        /// Метод реализует загрузку всех действующих валют из БД.
        /// </summary>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadCurrencies()
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_CURRENCY_GET))
                {
                    // Asks for daily rates as well; the reply then carries a CurrencyRate table
                    // that must be present.
                    DataTable dtSettings = new DataTable("Settings");
                    dtSettings.Columns.Add("withDailyRates", typeof(bool));
                    DataRow drSettings = dtSettings.NewRow();
                    drSettings["withDailyRates"] = true;
                    dtSettings.Rows.Add(drSettings);
                    sendQuery.DS.Tables.Add(dtSettings);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para != 0) return para;

                        DataTable dt = readQuery.DS.Tables["Currency"];
                        DataTable dtrate = readQuery.DS.Tables["CurrencyRate"];

                        currencyList.Clear();
                        hashCurrencies.Clear();

                        foreach (DataRow dr in dt.Rows)
                        {
                            Currency cur = new Currency();
                            cur.Import(dr);
                            currencyList.Add(cur);
                            // Currencies are keyed by ISO code, case-insensitively.
                            hashCurrencies.Add(cur.IsoCode, cur);

                            // Rates are matched per currency with a filter such as currencyFID = 5
                            // and attached as DailyRates.
                            DataRow[] rows = dtrate.Select("currencyFID = " + cur.ID);

                            for (int j = 0; j < rows.Length; j++)
                            {
                                DataRow drr = rows[j];
                                CurrencyRate curr = new CurrencyRate();
                                curr.Import(drr);
                                cur.DailyRates.Add(curr);
                            }
                        }
                    }
                }

                return TzCommandError.OK;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadCurrencies", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion

        #region Country

        /// <summary>
        /// Метод реализует загрузку всех стран из БД.
        /// </summary>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadCountries()
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_COUNTRY_GET_ALL))
                {
                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        // Countries follow the common load pattern: the list and dictionary are
                        // cleared only after an OK reply, and then each row is added under its
                        // code.
                        if (para != 0) return para;

                        DataTable dtCountries = readQuery.DS.Tables["Country"];

                        countryList.Clear();
                        hashCountries.Clear();

                        foreach (DataRow dr in dtCountries.Rows)
                        {
                            Country country = new Country();
                            country.Import(dr);
                            countryList.Add(country);
                            // Keyed by Code, the same key FindCountry looks up.
                            hashCountries.Add(country.Code, country);
                        }
                    }
                }

                return TzCommandError.OK;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadCountries", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion

        #region Interest

        /// <summary>
        /// Метод реализует загрузку всех условий учета процентов из БД.
        /// </summary>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadInterests()
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_INTEREST_GET_ALL))
                {
                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para != 0) return para;

                        DataTable dtInterests = readQuery.DS.Tables["Interest"];

                        interestList.Clear();
                        hashInterests.Clear();

                        foreach (DataRow dr in dtInterests.Rows)
                        {
                            Interest interest = new Interest();
                            interest.Import(dr);
                            interestList.Add(interest);
                            // Interests are keyed by Name, not by code, so FindInterest expects a
                            // name.
                            hashInterests.Add(interest.Name, interest);
                        }
                    }
                }

                return TzCommandError.OK;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadInterests", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion

        #region Partner

        /// <summary>
        /// Метод реализует загрузку всех партнеров из БД.
        /// </summary>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadPartners()
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_PARTNER_GET_ALL))
                {
                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para != 0) return para;

                        DataTable dtPartners = readQuery.DS.Tables["Partner"];

                        partnerList.Clear();
                        hashPartners.Clear();

                        foreach (DataRow dr in dtPartners.Rows)
                        {
                            Partner partner = new Partner();
                            partner.Import(dr);
                            partnerList.Add(partner);
                            // Partners are keyed by Name.
                            hashPartners.Add(partner.Name, partner);
                        }
                    }
                }

                return TzCommandError.OK;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadPartners", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion

        #region Depreciation

        /// <summary>
        /// Метод реализует загрузку всех условий амортизации из БД.
        /// </summary>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadDepreciations()
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_DEPRECIATION_GET_ALL))
                {
                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para != 0) return para;

                        DataTable dt = readQuery.DS.Tables["Depreciation"];

                        depreciationList.Clear();
                        hashDepreciation.Clear();

                        foreach (DataRow dr in dt.Rows)
                        {
                            Depreciation dtc = new Depreciation();
                            dtc.Import(dr);
                            depreciationList.Add(dtc);
                            // Depreciation conditions are keyed by Name.
                            hashDepreciation.Add(dtc.Name, dtc);
                        }
                    }
                }

                return TzCommandError.OK;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadDepreciations", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion

        #region Language

        /// <summary>
        /// Метод реализует загрузку всех действующих языков из БД.
        /// </summary>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadLanguages()
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_LANGUAGE_GET_ALL))
                {
                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para != 0) return para;

                        DataTable dtLanguages = readQuery.DS.Tables["Language"];

                        languageList.Clear();
                        hashLanguages.Clear();

                        foreach (DataRow dr in dtLanguages.Rows)
                        {
                            Language language = new Language();
                            language.Import(dr);
                            languageList.Add(language);
                            // Languages are keyed by Code.
                            hashLanguages.Add(language.Code, language);
                        }
                    }
                }

                return TzCommandError.OK;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadLanguages", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion

        #region Bank

        /// <summary>
        /// Метод реализует загрузку всех банков из БД.
        /// </summary>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadBanks()
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_BANK_GET_ALL))
                {
                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para != 0) return para;

                        DataTable dtBanks = readQuery.DS.Tables["Bank"];

                        bankList.Clear();
                        hashBanks.Clear();

                        foreach (DataRow dr in dtBanks.Rows)
                        {
                            Bank bank = new Bank();
                            bank.Import(dr);
                            bankList.Add(bank);
                            // Banks are keyed by Code.
                            hashBanks.Add(bank.Code, bank);
                        }
                    }
                }

                return TzCommandError.OK;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadBanks", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion

        #region Bank Account

        /// <summary>
        /// Метод реализует загрузку всех банковских счетов из БД.
        /// </summary>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadBankAccounts()
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_BANKACCOUNT_GET_ALL))
                {
                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para != 0) return para;

                        DataTable dtBankAccounts = readQuery.DS.Tables["BankAccount"];

                        bankAccountList.Clear();
                        hashBankAccounts.Clear();

                        foreach (DataRow dr in dtBankAccounts.Rows)
                        {
                            BankAccount bankAccount = new BankAccount();
                            bankAccount.Import(dr);
                            bankAccountList.Add(bankAccount);
                            // Bank accounts are keyed by Name, so two accounts whose names differ
                            // only in case cannot both be loaded.
                            hashBankAccounts.Add(bankAccount.Name, bankAccount);
                        }
                    }
                }

                return TzCommandError.OK;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadBankAccounts", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует  сохранение банковского счета клиента в БД.
        /// </summary>
        /// <param name="bankAccount">Банковский счет клиента.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError SaveBankAccount(BankAccount bankAccount)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_BANKACCOUNT_SAVE))
                {
                    DataTable dt = bankAccount.ExportToDataTable();
                    sendQuery.DS.Tables.Add(dt);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            // The reply's BankAccount table replaces the caller's data, including
                            // any newly assigned ID.
                            dt = readQuery.DS.Tables["BankAccount"];
                            bankAccount.Reset();
                            bankAccount.Import(dt.Rows[0]);

                            // The cache is matched by name. Saving a renamed account adds a second
                            // entry under the new name, while the entry under the old name
                            // remains.
                            if (hashBankAccounts.ContainsKey(bankAccount.Name))
                            {
                                BankAccount record = hashBankAccounts[bankAccount.Name];
                                if (!bankAccount.Equals(record))
                                    record.Import(bankAccount);
                            }
                            else
                            {
                                bankAccountList.Add(bankAccount);
                                hashBankAccounts.Add(bankAccount.Name, bankAccount);
                            }
                        }

                        return para;
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SaveBankAccount", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует удаление банковского счета клиента из БД.
        /// </summary>
        /// <param name="bankAccount">Банковский счет клиента.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError DeleteBankAccount(BankAccount bankAccount)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_BANKACCOUNT_DELETE))
                {
                    DataTable dt = bankAccount.ExportToDataTable("bankAccountID");
                    sendQuery.DS.Tables.Add(dt);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            // The cached instance is found by name and removed from both list and
                            // dictionary. The caller's object is reset afterwards even when
                            // nothing was cached.
                            if (hashBankAccounts.ContainsKey(bankAccount.Name))
                            {
                                BankAccount record = hashBankAccounts[bankAccount.Name];
                                if (bankAccountList.Contains(record))
                                    bankAccountList.Remove(record);
                                hashBankAccounts.Remove(bankAccount.Name);
                            }
                            bankAccount.Reset();
                        }

                        return para;
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.DeleteBankAccount", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion

        #region Bank

        /// <summary>
        /// Метод реализует сохранение банка в БД.
        /// </summary>
        /// <param name="bank">Банк</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError SaveBank(Bank bank)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_BANK_SAVE))
                {
                    DataTable dt = bank.ExportToDataTable();
                    sendQuery.DS.Tables.Add(dt);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            // Same pattern as SaveBankAccount, keyed by bank code.
                            dt = readQuery.DS.Tables["Bank"];
                            bank.Reset();
                            bank.Import(dt.Rows[0]);

                            if (hashBanks.ContainsKey(bank.Code))
                            {
                                Bank result = hashBanks[bank.Code];
                                if (!bank.Equals(result))
                                    result.Import(bank);
                            }
                            else
                            {
                                bankList.Add(bank);
                                hashBanks.Add(bank.Code, bank);
                            }
                        }

                        return para;
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SaveBank", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует удаление банка из БД.
        /// </summary>
        /// <param name="bank">Банк</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError DeleteBank(Bank bank)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_BANK_DELETE))
                {
                    DataTable dt = bank.ExportToDataTable("bankID");
                    sendQuery.DS.Tables.Add(dt);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            // Removes the cached bank with the same code, then resets the caller's
                            // object.
                            if (hashBanks.ContainsKey(bank.Code))
                            {
                                Bank result = hashBanks[bank.Code];
                                if (bankList.Contains(result))
                                    bankList.Remove(result);
                                hashBanks.Remove(bank.Code);
                            }
                            bank.Reset();
                        }

                        return para;
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.DeleteBank", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion

        #region NumRange

        /// <summary>
        /// Метод реализует загрузку всех диапазонов номеров документов из БД.
        /// </summary>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadNumRanges()
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_NUMRANGE_GET))
                {
                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        // Number ranges reloaded here fill both the list and the dictionary,
                        // unlike the list-only refills after login and fiscal-year switches.
                        if (para != 0) return para;

                        DataTable dtNumRanges = readQuery.DS.Tables["NumRange"];

                        numRangeList.Clear();
                        hashNumRanges.Clear();

                        foreach (DataRow dr in dtNumRanges.Rows)
                        {
                            NumRange numRange = new NumRange();
                            numRange.Import(dr);
                            numRangeList.Add(numRange);
                            hashNumRanges.Add(numRange.Code, numRange);
                        }
                    }
                }

                return TzCommandError.OK;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadNumRanges", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion

        #region PayTerm

        /// <summary>
        /// Метод реализует загрузку всех схем оплат из БД.
        /// </summary>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadPayTerms()
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                // Column name used in the detail filter, producing strings such as payTermFID = 3.
                string filter = "payTermFID";
                using (Query sendQuery = new Query(TzCommand.CMD_PAYTERM_GET))
                {
                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para != 0) return para;

                        DataTable dt = readQuery.DS.Tables["PayTerm"];
                        DataTable dtdetail = readQuery.DS.Tables["PayTermDetail"];

                        payTermList.Clear();
                        hashPayTerms.Clear();

                        foreach (DataRow dr in dt.Rows)
                        {
                            PayTerm pt = new PayTerm();
                            pt.Import(dr);
                            payTermList.Add(pt);
                            hashPayTerms.Add(pt.Code, pt);

                            // Details are attached to each pay term through DataTable.Select on
                            // the term's ID, with no sort applied.
                            DataRow[] rows = dtdetail.Select(filter + " = " + pt.ID, "");
                            for (int j = 0; j < rows.Length; j++)
                            {
                                DataRow drr = rows[j];
                                PayTermDetail ptd = new PayTermDetail();
                                ptd.Import(drr);
                                pt.Details.Add(ptd);
                            }
                        }
                    }
                }

                return TzCommandError.OK;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadPayTerms", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion

        #region PayType

        /// <summary>
        /// Метод реализует загрузку всех типов оплат из БД.
        /// </summary>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadPayTypes()
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_PAYTYPE_GET))
                {
                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para != 0) return para;

                        DataTable dtPayTypes = readQuery.DS.Tables["PayType"];

                        payTypeList.Clear();
                        hashPayTypes.Clear();

                        foreach (DataRow dr in dtPayTypes.Rows)
                        {
                            PayType pt = new PayType();
                            pt.Import(dr);
                            payTypeList.Add(pt);
                            // Pay types are keyed by Name.
                            hashPayTypes.Add(pt.Name, pt);
                        }
                    }
                }

                return TzCommandError.OK;               
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadPayTypes", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует сохранение схемы оплат в БД.
        /// </summary>
        /// <param name="payterm">Схема оплат.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError SavePayTerm(PayTerm payterm)
        {
            return TzCommandError.OK;
        }

        /// <summary>
        /// Метод реализует удаление схемы оплат из БД.
        /// </summary>
        /// <param name="payterm">Схема оплат.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError DeletePayTerm(PayTerm payterm)
        {
            return TzCommandError.OK;
        }

        #endregion

        #region VAT

        /// <summary>
        /// Метод реализует загрузку всех VAT из БД.
        /// </summary>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadVATCodes()
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_VAT_GET))
                {
                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para != 0) return para;

                        DataTable dtVATs = readQuery.DS.Tables["VAT"];

                        vatList.Clear();
                        hashVATs.Clear();

                        foreach (DataRow dr in dtVATs.Rows)
                        {
                            VAT vat = new VAT();
                            vat.Import(dr);
                            vatList.Add(vat);
                            // VAT codes are keyed by Code; FindVAT and FillVATPostingByCode use
                            // this key.
                            hashVATs.Add(vat.Code, vat);
                        }
                    }
                }

                return TzCommandError.OK;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadVATCodes", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion

        #region Find Universal Data

        /// <summary>
        /// Находит глобальный клиент по его ID.
        /// </summary>
        /// <param name="clientID">ID глобального клиента.</param>
        /// <returns>Метод возвращает экземпляр глобального класса Client <see cref="Client"/>.</returns>
        public Client FindClient(int clientID)
        {
            // -1 returns the current client without any lookup.
            if (clientID == -1) return client;

            // An ID missing from dictIdClients throws KeyNotFoundException here, before the list
            // is searched.
            var guid = dictIdClients[clientID].GUID;

            // Both ID and GUID must match. A client removed by DeleteClient gets ID -1 but stays
            // in dictIdClients, so looking up its old ID finds the GUID but no list entry, and the
            // Unknown client exception is thrown.
            Client result = Clients.Find(c => c.ID == clientID && c.GUID == guid);
            if (result == null) throw new Exception("Unknown client: " + clientID);
            return result;
        }

        /// <summary>
        /// Метод предназначен для поиска клиента по его имени.
        /// Метод возвращает ссылку на текущего переданного глобального клиента <see cref="Client"/>, если его имя равно null или совпадает с текущим активны глобальным клиентом <see cref="FindClient(int)"/>.
        /// Иначе ищет искомого клиента возвращает ссылку на найденного клиента в списке с помощью поиска по имени <see cref="Client.Name"/>;
        /// </summary>
        /// <param name="clientName">Имя искомого глобального клиента клиента.</param>
        /// <param name="msg">Выходной параметр, содержит текст ошибки при неудачной операции.</param>
        /// <returns>Метод возвращает экземпляр глобального класса Client <see cref="Client"/>.</returns>
        public Client FindClientByName(string clientName, out string msg)
        {
            // msg is OK on success; callers test for that exact text.
            msg = "OK";
            // A null name, or the current client's name, returns the current client object without
            // searching.
            if ((clientName == null) || StringComparer.OrdinalIgnoreCase.Compare(this.ClientName, clientName) == 0)
                return client;
            Client result = Clients.Find(c => StringComparer.OrdinalIgnoreCase.Compare(c.Name, clientName) == 0);
            // No match returns null, with an error text in msg.
            if (result == null) msg = "#error: Please enter valid Client";
            return result;
        }

        /// <summary>
        /// Метод реализует поиск счета клиента по коду счета в подразделении активного в данный момент клиента <see cref="FindClient(int)"/>.
        /// </summary>
        /// <param name="accountCode">Код карты счета.</param>
        /// <returns>Метод возвращает экземпляр класса Account <see cref="Account"/>.</returns>
        public Account FindAccount(string accountCode)
        {
            // FindClient with the current ID requires the current client to be in both client
            // maps, even though its fiscal year is used only when no period has been loaded yet.
            var cli = FindClient(client.ID);

            // The last period loaded by LoadAccountsByDates takes precedence over the fiscal year.
            if (lastAccountKey != null)
            {
                return FindAccount(accountCode, lastAccountKey.dateFrom, lastAccountKey.dateUntil, client.ID);
            }
            else
            {
                return FindAccount(accountCode, cli.FiscalYear.DateFrom, cli.FiscalYear.DateUntil, client.ID);
            }
        }

        /// <summary>
        /// Метод реализует поиск счета клиента в подразделении клиента. Если такого счета не найдено, то будет создан новый экземпляр класса Account с пустым кодом.
        /// </summary>
        /// <param name="accountCode">Код карты счета.</param>
        /// <param name="dateFrom">Дата начала диапазона для расчета баланса выбранного баланса.</param>
        /// <param name="dateUntil">Дата конца диапазона для расчета баланса выбранного баланса.</param>
        /// <param name="clientFID">ID глобального клиента <see cref="Client"/> (clientID).</param>
        /// <returns>Метод возвращает экземпляр класса Account <see cref="Account"/>.</returns>
        public Account FindAccount(string accountCode, DateTime dateFrom, DateTime dateUntil, int clientFID = -1)
        {
            // -1 means the current client. The key uses the default flags, like every other
            // account lookup.
            var ccKey = new ClientKey(clientFID == -1 ? client.ID : clientFID);

            var balanceKey = new BalanceKey(dateFrom, dateUntil, defLoadCOAMonthsBalance, defLoadCOAPlainBalance, !defLoadCOAMirrorsBalance);

            // The lock keeps two callers from loading the same slot at the same time through this
            // method; it does not cover the other cache users.
            lock (lockFindAccount)
            {
                // Takes the first match of the code filter in the cached slot.
                var ret = accCache.FindFilterData<Account>(new AccountCodeFilter(accountCode), ccKey, balanceKey).FirstOrDefault();
                if (ret != null)
                {
                    return ret;
                }
                else
                {
                    // On a miss the whole slot is reloaded, even when accounts are already cached
                    // and only this code is absent, so each unknown code costs one request. The
                    // load's result is ignored, and null is returned if the code is still not
                    // found.
                    LoadAccountsCore(ccKey, balanceKey);
                    return accCache.FindFilterData<Account>(new AccountCodeFilter(accountCode), ccKey, balanceKey).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Lock object used only by FindAccount.
        /// </summary>
        private object lockFindAccount = new object();

        /// <summary>
        /// Returns the first item with the code, or null.
        /// </summary>
        public COATreeView FindCOAItem(string coaCode, DateTime dateFrom, DateTime dateUntil, int clientFID = -1)
        {
            return FindCOAItems(coaCode, dateFrom, dateUntil, clientFID).FirstOrDefault();
        }

        /// <summary>
        /// Returns all tree items whose code matches, loading the tree for the client and period on
        /// a miss. Zero or a negative clientFID means the current client.
        /// </summary>
        public COATreeView[] FindCOAItems(string coaCode, DateTime dateFrom, DateTime dateUntil, int clientFID = -1)
        {
            if (clientFID <= 0)
                clientFID = client.ID;

            IKey ccKey = new ClientKey(clientFID);
            IKey balanceKey = new BalanceKey(dateFrom, dateUntil, defLoadCOAMonthsBalance, defLoadCOAPlainBalance, !defLoadCOAMirrorsBalance);

            // Uses the same key recipe as LoadCOATreeByDates, which checks the cache again before
            // it loads.
            if (ctvCache.GetData(ccKey, balanceKey) == null)
            {
                LoadCOATreeByDates(dateFrom, dateUntil, clientFID);
            }

            return ctvCache.FindFilterData<COATreeView>(new DataRowFilter("code", coaCode, false), ccKey, balanceKey);
        }

        /// <summary>
        /// Метод реализует поиск ID счета клиента по коду счета.
        /// </summary>
        /// <param name="accountCode">Код карты счета.</param>
        /// <returns>Метод вернет ID счета, если найдено соответствие по коду, иначе вернет -1.</returns>
        public int FindAccountID(string accountCode)
        {
            Account result = FindAccount(accountCode);
            // -1 marks a code that was not found.
            if (result != null) return result.ID;
            return -1;
        }

        /// <summary>
        /// Метод реализует поиск Кост-центра клиента по коду Кост-центра.
        /// </summary>
        /// <param name="ccCode">Код Кост-центра.</param>
        /// <returns>Метод возвращает найденный экземпляр класса CostCenter <see cref="CostCenter"/>. Либо вернет Null при отсутствии соответствия.</returns>
        public CostCenter FindCostCenter(string ccCode)
        {
            // An empty dictionary triggers a full load, so when the server has no cost centers,
            // every call sends the request again. A null code makes ContainsKey throw
            // ArgumentNullException.
            if (hashCostCenters.Count == 0) LoadCostCenters();
            if (hashCostCenters.ContainsKey(ccCode)) return hashCostCenters[ccCode];
            return null;
        }

        /// <summary>
        /// Метод реализует поиск ID Кост-центра клиента по коду Кост-центра.
        /// </summary>
        /// <param name="ccCode">Код Кост-центра.</param>
        /// <returns>Метод вернет ID Кост-центра, если найдено соответствие по коду, иначе вернет -1.</returns>
        public int FindCostCenterID(string ccCode)
        {
            CostCenter result = FindCostCenter(ccCode);
            if (result != null) return result.ID;
            return -1;
        }

        /// <summary>
        /// Метод реализует поиск глобальной валюты в БД по Isocode валюты.
        /// </summary>
        /// <param name="isoCode">Isocode валюты.</param>
        /// <returns>Метод возвращает найденный экземпляр класса Currency <see cref="Currency"/>. Либо вернет Null при отсутствии соответствия.</returns>
        public Currency FindCurrency(string isoCode)
        {
            // Currencies load on first use, and the lookup by ISO code ignores case.
            if (hashCurrencies.Count == 0) LoadCurrencies();
            if (hashCurrencies.ContainsKey(isoCode)) return hashCurrencies[isoCode];
            return null;
        }

        /// <summary>
        /// Метод реализует поиск ID глобальной валюты в БД по Isocode валюты.
        /// </summary>
        /// <param name="isoCode">Isocode валюты.</param>
        /// <returns>Метод вернет ID валюты, если найдено соответствие по коду, иначе вернет -1.</returns>
        public int FindCurrencyID(string isoCode)
        {
            Currency result = FindCurrency(isoCode);
            if (result != null) return result.ID;
            return -1;
        }

        /// <summary>
        /// Метод реализует поиск страны в БД по коду страны.
        /// </summary>
        /// <param name="countryCode">Код страны.</param>
        /// <returns>Метод возвращает найденный экземпляр класса Country <see cref="Country"/>. Либо вернет Null при отсутствии соответствия.</returns>
        public Country FindCountry(string countryCode)
        {
            // Same lazy pattern for countries, keyed by code.
            if (hashCountries.Count == 0) LoadCountries();
            if (hashCountries.ContainsKey(countryCode)) return hashCountries[countryCode];
            return null;
        }

        /// <summary>
        /// Метод реализует поиск ID страны в БД по коду страны.
        /// </summary>
        /// <param name="countryCode">Код страны.</param>
        /// <returns>Метод вернет ID страны, если найдено соответствие по коду, иначе вернет -1.</returns>
        public int FindCountryID(string countryCode)
        {
            Country result = FindCountry(countryCode);
            if (result != null) return result.ID;
            return -1;
        }

        /// <summary>
        /// Метод реализует поиск партнера в БД по имени партнера.
        /// </summary>
        /// <param name="partnerName">Имя партнера.</param>
        /// <returns>Метод возвращает найденный экземпляр класса Partner <see cref="Partner"/>. Либо вернет Null при отсутствии соответствия.</returns>
        public Partner FindPartner(string partnerName)
        {
            // Partners are looked up by name.
            if (hashPartners.Count == 0) LoadPartners();
            if (hashPartners.ContainsKey(partnerName)) return hashPartners[partnerName];
            return null;
        }

        /// <summary>
        /// Метод реализует поиск ID партнера в БД по имени партнера.
        /// </summary>
        /// <param name="partnerName">Имя партнера.</param>
        /// <returns>Метод вернет ID партнера, если найдено соответствие по коду, иначе вернет -1.</returns>
        public int FindPartnerID(string partnerName)
        {
            Partner result = FindPartner(partnerName);
            if (result != null) return result.ID;
            return -1;
        }

        /// <summary>
        /// Метод реализует поиск условий учета процентов в БД по имени условия учета процентов.
        /// </summary>
        /// <param name="interestName">Имя условия учета процентов.</param>
        /// <returns>Метод возвращает найденный экземпляр класса Interest <see cref="Interest"/>. Либо вернет Null при отсутствии соответствия.</returns>
        public Interest FindInterest(string interestName)
        {
            // Interests are looked up by name.
            if (hashInterests.Count == 0) LoadInterests();
            if (hashInterests.ContainsKey(interestName)) return hashInterests[interestName];
            return null;
        }

        /// <summary>
        /// Метод реализует поиск ID условия учета процентов в БД по имени условия учета процентов.
        /// </summary>
        /// <param name="interestName">Имя условия учета процентов.</param>
        /// <returns>Метод вернет ID условия учета процентов, если найдено соответствие по коду, иначе вернет -1.</returns>
        public int FindInterestID(string interestName)
        {
            Interest result = FindInterest(interestName);
            if (result != null) return result.ID;
            return -1;
        }

        /// <summary>
        /// Метод реализует поиск условия амортизации в БД по имени условия амортизации.
        /// </summary>
        /// <param name="depreciationName">Имя условия амортизации.</param>
        /// <returns>Метод возвращает найденный экземпляр класса Depreciation <see cref="Depreciation"/>. Либо вернет Null при отсутствии соответствия.</returns>
        public Depreciation FindDepreciation(string depreciationName)
        {
            // Depreciation conditions are looked up by name.
            if (hashDepreciation.Count == 0) LoadDepreciations();
            if (hashDepreciation.ContainsKey(depreciationName)) return hashDepreciation[depreciationName];
            return null;
        }

        /// <summary>
        /// Метод реализует поиск ID условия амортизации в БД по имени условия амортизации.
        /// </summary>
        /// <param name="depreciationName">Имя условия амортизации.</param>
        /// <returns>Метод вернет ID условия амортизации, если найдено соответствие по коду, иначе вернет -1.</returns>
        public int FindDepreciationID(string depreciationName)
        {
            Depreciation result = FindDepreciation(depreciationName);
            if (result != null) return result.ID;
            return -1;
        }

        /// <summary>
        /// Метод реализует поиск языка в БД по коду языка.
        /// </summary>
        /// <param name="languageCode">Код языка.</param>
        /// <returns>Метод возвращает найденный экземпляр класса Language <see cref="Language"/>. Либо вернет Null при отсутствии соответствия.</returns>
        public Language FindLanguage(string languageCode)
        {
            // Languages are looked up by code.
            if (hashLanguages.Count == 0) LoadLanguages();
            if (hashLanguages.ContainsKey(languageCode)) return hashLanguages[languageCode];
            return null;
        }

        /// <summary>
        /// Метод реализует поиск ID языка в БД по коду языка.
        /// </summary>
        /// <param name="languageCode">Код языка.</param>
        /// <returns>Метод вернет ID языка, если найдено соответствие по коду, иначе вернет -1.</returns>
        public int FindLanguageID(string languageCode)
        {
            Language result = FindLanguage(languageCode);
            if (result != null) return result.ID;
            return -1;
        }

        /// <summary>
        /// Метод реализует поиск банка в БД по коду банка.
        /// </summary>
        /// <param name="bankCode">Код банка.</param>
        /// <returns>Метод возвращает найденный экземпляр класса Bank <see cref="Bank"/>. Либо вернет Null при отсутствии соответствия.</returns>
        public Bank FindBank(string bankCode)
        {
            // Banks are looked up by code.
            if (hashBanks.Count == 0) LoadBanks();
            if (hashBanks.ContainsKey(bankCode)) return hashBanks[bankCode];
            return null;
        }

        /// <summary>
        /// Метод реализует поиск ID банка в БД по коду банка.
        /// </summary>
        /// <param name="bankCode">Код банка.</param>
        /// <returns>Метод вернет ID банка, если найдено соответствие по коду, иначе вернет -1.</returns>
        public int FindBankID(string bankCode)
        {
            Bank result = FindBank(bankCode);
            if (result != null) return result.ID;
            return -1;
        }

        /// <summary>
        /// Метод реализует поиск банковского счета клиента в БД по имени банковского счета клиента.
        /// </summary>
        /// <param name="bankAccountName">Имя банковского счета клиента.</param>
        /// <returns>Метод возвращает найденный экземпляр класса BankAccount <see cref="BankAccount"/>. Либо вернет Null при отсутствии соответствия.</returns>
        public BankAccount FindBankAccount(string bankAccountName)
        {
            // Bank accounts are looked up by name.
            if (hashBankAccounts.Count == 0) LoadBankAccounts();
            if (hashBankAccounts.ContainsKey(bankAccountName)) return hashBankAccounts[bankAccountName];
            return null;
        }

        /// <summary>
        /// Метод реализует поиск ID банковского счета клиента в БД по имени банковского счета клиента.
        /// </summary>
        /// <param name="bankAccountName">Имя банковского счета клиента.</param>
        /// <returns>Метод вернет ID банковского счета клиента, если найдено соответствие по коду, иначе вернет -1.</returns>
        public int FindBankAccountID(string bankAccountName)
        {
            BankAccount result = FindBankAccount(bankAccountName);
            if (result != null) return result.ID;
            return -1;
        }

        /// <summary>
        /// Метод реализует поиск диапазона номеров в БД по коду диапазона номеров.
        /// </summary>
        /// <param name="numRangeCode">Код диапазона номеров.</param>
        /// <returns>Метод возвращает найденный экземпляр класса NumRange <see cref="NumRange"/>. Либо вернет Null при отсутствии соответствия.</returns>
        public NumRange FindNumRange(string numRangeCode)
        {
            // Also reached from RefreshNumRange after saves. An empty dictionary, as left by login
            // or a fiscal-year switch, makes it reload.
            if (hashNumRanges.Count == 0) LoadNumRanges();
            if (hashNumRanges.ContainsKey(numRangeCode)) return hashNumRanges[numRangeCode];
            return null;
        }

        /// <summary>
        /// Метод реализует поиск ID диапазона номеров в БД по коду диапазона номеров.
        /// </summary>
        /// <param name="numRangeCode">Код диапазона номеров.</param>
        /// <returns>Метод вернет ID диапазона номеров, если найдено соответствие по коду, иначе вернет -1.</returns>
        public int FindNumRangeID(string numRangeCode)
        {
            NumRange result = FindNumRange(numRangeCode);
            if (result != null) return result.ID;
            return -1;
        }

        /// <summary>
        /// Метод реализует поиск VAT в БД по коду VAT.
        /// </summary>
        /// <param name="vatCode">Код VAT.</param>
        /// <returns>Метод возвращает найденный экземпляр класса VAT <see cref="VAT"/>. Либо вернет Null при отсутствии соответствия.</returns>
        public VAT FindVAT(string vatCode)
        {
            // VAT codes load on first use.
            if (hashVATs.Count == 0) LoadVATCodes();
            if (hashVATs.ContainsKey(vatCode)) return hashVATs[vatCode];
            return null;
        }

        /// <summary>
        /// Метод реализует поиск VAT в БД по коду VAT.
        /// </summary>
        /// <param name="vatCode">Код VAT.</param>
        /// <returns>Метод вернет ID VAT, если найдено соответствие по коду, иначе вернет -1.</returns>
        public int FindVATID(string vatCode)
        {
            VAT result = FindVAT(vatCode);
            if (result != null) return result.ID;
            return -1;
        }

        /// <summary>
        /// Метод реализует поиск типа оплаты в БД по имени типа оплаты.
        /// </summary>
        /// <param name="payTypeName">Имя типа оплаты.</param>
        /// <returns>Метод возвращает найденный экземпляр класса PayType <see cref="PayType"/>. Либо вернет Null при отсутствии соответствия.</returns>
        public PayType FindPayType(string payTypeName)
        {
            // Pay types are looked up by name.
            if (hashPayTypes.Count == 0) LoadPayTypes();
            if (hashPayTypes.ContainsKey(payTypeName)) return hashPayTypes[payTypeName];
            return null;
        }

        /// <summary>
        /// Метод реализует поиск типа оплаты в БД по имени типа оплаты.
        /// </summary>
        /// <param name="payTypeName">Имя типа оплаты.</param>
        /// <returns>Метод вернет ID типа оплаты, если найдено соответствие по коду, иначе вернет -1.</returns>
        public int FindPayTypeID(string payTypeName)
        {
            PayType result = FindPayType(payTypeName);
            if (result != null) return result.ID;
            return -1;
        }

        /// <summary>
        /// Метод реализует поиск схемы оплат в БД по коду схемы оплат.
        /// </summary>
        /// <param name="payTermCode">Код схемы оплаты.</param>
        /// <returns>Метод возвращает найденный экземпляр класса PayTerm <see cref="PayTerm"/>. Либо вернет Null при отсутствии соответствия.</returns>
        public PayTerm FindPayTerm(string payTermCode)
        {
            // Pay terms are looked up by code.
            if (hashPayTerms.Count == 0) LoadPayTerms();
            if (hashPayTerms.ContainsKey(payTermCode)) return hashPayTerms[payTermCode];
            return null;
        }

        /// <summary>
        /// Метод реализует поиск ID схемы оплат в БД по коду схемы оплат.
        /// </summary>
        /// <param name="payTermCode">Код схемы оплаты.</param>
        /// <returns>Метод вернет ID схемы оплат, если найдено соответствие по коду, иначе вернет -1.</returns>
        public int FindPayTermID(string payTermCode)
        {
            PayTerm result = FindPayTerm(payTermCode);
            if (result != null) return result.ID;
            return -1;
        }

        /// <summary>
        /// Метод реализует заполнение posting с параметрами VAT <see cref="VAT"/>
        /// </summary>
        /// <param name="posting">ТЗ проводка</param>
        /// <param name="vat">VAT для заполнения <see cref="VAT"/></param>
        /// <returns>В случае ошибки метод вернет False.</returns>
        public bool FillVATPosting(Posting posting, VAT vat)
        {
            // If either argument is null, the method returns false and leaves the posting
            // unchanged.
            if (posting == null || vat == null)
                return false;

            // Only the VAT identity, account and rate fields are set here; amounts are left to
            // FillVATPostingAmount.
            posting.VatFID = vat.ID;
            posting.VatAccountFID = vat.AccountFID;
            posting.VatPercent = vat.Rate;
            posting.VatQuote = vat.Quote;
            posting.IsInclusive = vat.IsInclusive;

            return true;
        }

        /// <summary>
        /// Метод реализует заполнение posting с параметрами по Коду VAT <see cref="VAT"/>
        /// </summary>
        /// <param name="posting">ТЗ проводка</param>
        /// <param name="vatCode">Код VAT для заполнения <see cref="VAT"/></param>
        /// <returns>В случае ошибки метод вернет False.</returns>
        public bool FillVATPostingByCode(Posting posting, string vatCode)
        {
            // FindVAT may load VAT codes first; an unknown code yields null and therefore false.
            return FillVATPosting(posting, FindVAT(vatCode));
        }

        /// <summary>
        /// Метод реализует заполнение posting с параметрами VAT <see cref="VAT"/> c разнесением сумм на нетто и ндс.
        /// </summary>
        /// <param name="posting">ТЗ проводка</param>
        /// <param name="vat">VAT для заполнения <see cref="VAT"/></param>
        /// <param name="grossAmount">Сумма к разнесению.</param>
        /// <param name="grossFCAmount">Сумма к разнесению в иностранной валюте.</param>
        public void FillVATPostingAmount(Posting posting, VAT vat, decimal grossAmount, decimal grossFCAmount)
        {
            // Gross amounts are stored first. Without a VAT code, or when the current client uses
            // simplified VAT, the posting keeps these gross amounts.
            posting.Amount = grossAmount;
            posting.FcAmount = grossFCAmount;
            if (vat != null)
            {
                FillVATPosting(posting, vat);
                // Uses the current client's VAT settings, whichever client the posting belongs to.
                if (!Client.VatSimplefied)
                {
                    decimal amountWithoutVAT = grossAmount;
                    decimal vatAmount = default(decimal);
                    // CalcHelper fills the net amount through the ref argument, and the return
                    // value is stored as the VAT amount. The same call splits the foreign-currency
                    // amount below.
                    vatAmount = CalcHelper.CalcVATAmount(grossAmount, vat.Rate, vat.Quote, true, Client.IsVATSwissRounded, ref amountWithoutVAT, ref vatAmount);

                    decimal amountfcWithoutVAT = grossFCAmount;
                    decimal vatfcAmount = default(decimal);
                    vatfcAmount = CalcHelper.CalcVATAmount(grossFCAmount, vat.Rate, vat.Quote, true, Client.IsVATSwissRounded, ref amountfcWithoutVAT, ref vatfcAmount);

                    // Net amounts replace the gross ones, and the VAT parts go into the VAT
                    // fields.
                    posting.Amount = amountWithoutVAT;
                    posting.FcAmount = amountfcWithoutVAT;
                    posting.VatAmount = vatAmount;
                    posting.VatFcAmount = vatfcAmount;
                }
            }
        }

        /// <summary>
        /// Метод реализует извлечение значения сальдо и сальдо в иностранной валюте для текущего счета на последний на рабочий день фин.года.
        /// </summary>
        /// <param name="account">Текущий счет.</param>
        /// <param name="balance">Сальдо в учетной валюте.</param>
        /// <param name="balanceFC">Сальдо в иностранной валюте.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError GetAccountBalance(Account account, out decimal balance, out decimal balanceFC)
        {
            // Uses the current fiscal year's end date.
            return GetAccountBalanceByDate(account, FiscalYear.DateUntil, out balance, out balanceFC);
        }

        /// <summary>
        /// Метод реализует извлечение значения сальдо и сальдо в иностранной валюте для текущего счета на последний на рабочий день фин.года.
        /// </summary>
        /// <param name="account">Текущий счет.</param>
        /// <param name="date">Дата на рабочий день фин.года.</param>
        /// <param name="balance">Сальдо в учетной валюте.</param>
        /// <param name="balanceFC">Сальдо в иностранной валюте.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError GetAccountBalanceByDate(Account account, DateTime date, out decimal balance, out decimal balanceFC)
        {
            // Both outputs stay 0 unless the reply is OK.
            balance = 0;
            balanceFC = 0;

            try
            {
                int accountID = -1;
                // A null account is sent as ID -1 rather than rejected locally.
                if (account != null) accountID = account.ID;

                using (Query sendQuery = new Query(TzCommand.CMD_TB_TREE_ITEM_GET_BALANCE))
                {
                    DataTable dt = new DataTable("Account");
                    dt.Columns.Add("accountID", typeof(int));
                    dt.Columns.Add("date", typeof(DateTime));

                    DataRow dr = dt.NewRow();
                    dr["accountID"] = accountID;
                    dr["date"] = date;
                    dt.Rows.Add(dr);
                    sendQuery.DS.Tables.Add(dt);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        if (readQuery.Result == TzCommandError.OK)
                        {
                            dt = readQuery.DS.Tables["Account"];
                            // The reply's balance columns must not be null, or the decimal casts
                            // throw.
                            balance = (decimal)dt.Rows[0]["balance"];
                            balanceFC = (decimal)dt.Rows[0]["balanceFC"];
                        }

                        return readQuery.Result;
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.GetAccountBalanceByDate", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует извлечение значения сальдо и сальдо в иностранной валюте для текущего счета за последний на рабочий день фин.года.
        /// </summary>
        /// <param name="code">Код текущего счета.</param>
        /// <param name="balance">Сальдо в учетной валюте.</param>
        /// <param name="balanceFC">Сальдо в иностранной валюте.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError GetAccountBalanceByCode(string code, out decimal balance, out decimal balanceFC)
        {
            // FindAccount may load accounts first; an unknown code passes null, which is then sent
            // as ID -1.
            return GetAccountBalanceByDate(FindAccount(code), FiscalYear.DateUntil, out balance, out balanceFC);
        }

        /// <summary>
        /// Метод реализует извлечение значения сальдо и сальдо в иностранной валюте для текущего счета за дату date.
        /// </summary>
        /// <param name="code">Код текущего счета.</param>
        /// <param name="date">Дата на рабочий день фин.года.</param>
        /// <param name="balance">Сальдо в учетной валюте.</param>
        /// <param name="balanceFC">Сальдо в иностранной валюте.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError GetAccountBalanceByCodeAndDate(string code, DateTime date, out decimal balance, out decimal balanceFC)
        {
            return GetAccountBalanceByDate(FindAccount(code), date, out balance, out balanceFC);
        }

        #endregion

        #region Party and Inc.
        #region Party

        /// <summary>
        /// Метод реализует загрузку всех Партнеров Изолиента по глобальному клиенту для текущего глобального клиента из БД.
        /// </summary>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadParties()
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                // Loads only party header rows; persons, debtors and creditors are filled by
                // LoadParty.
                using (Query sendQuery = new Query(TzCommand.CMD_PARTY_GET_ALL))
                {
                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            DataTable dtParties = readQuery.DS.Tables["Party"];

                            // Cleared only after an OK reply. Parties have no lookup dictionary.
                            partyList.Clear();

                            foreach (DataRow dr in dtParties.Rows)
                            {
                                Party party = new Party();
                                party.Import(dr);
                                partyList.Add(party);
                            }
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadParties", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует загрузку Партнера Изолиента по его ID из БД.
        /// </summary>
        /// <param name="party">Партнер Изолиента, в который должна происходить загрузка (остальные Партнеры не изменяются).</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadParty(Party party)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                // record is the same object as party; both names are used below.
                Party record = party;

                using (Query sendQuery = new Query(TzCommand.CMD_PARTY_GET))
                {
                    DataTable dt = sendQuery.DS.Tables.Add("Party");
                    dt.Columns.Add("partyID", typeof(int));
                    DataRow dr = dt.NewRow();
                    dr["partyID"] = party.ID;
                    dt.Rows.Add(dr);

                    DataTable dtsettings = sendQuery.DS.Tables.Add("Settings");
                    dtsettings.Columns.Add("withAdditionalData", typeof(bool));
                    dr = dtsettings.NewRow();
                    // Additional data is not requested.
                    dr["withAdditionalData"] = false;
                    dtsettings.Rows.Add(dr);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            DataTable dtParty = readQuery.DS.Tables["Party"];
                            DataTable dtPartyPerson = readQuery.DS.Tables["PartyPerson"];
                            DataTable dtDebtor = readQuery.DS.Tables["Debtor"];
                            DataTable dtDebtorPerson = readQuery.DS.Tables["DebtorPerson"];
                            DataTable dtCreditor = readQuery.DS.Tables["Creditor"];
                            DataTable dtCreditorPerson = readQuery.DS.Tables["CreditorPerson"];
                            DataTable dtPayMethod = readQuery.DS.Tables["PayMethod"];

                            record.Reset();

                            if (dtParty.Rows.Count > 0)
                            {
                                record.Import(dtParty.Rows[0]);

                                // A party row must come with a PartyPerson row.
                                record.Person.Import(dtPartyPerson.Rows[0]);
                                if (record.IsHaveDebtor)
                                {
                                    record.Debtor.Import(dtDebtor.Rows[0]);
                                    record.Debtor.Person.Import(dtDebtorPerson.Rows[0]);
                                }
                                else
                                {
                                    // Without a debtor, the part is reset and pointed at this
                                    // party, ready for SaveDebtor.
                                    record.Debtor.Reset();
                                    record.Debtor.PartyFID = record.ID;
                                }

                                if (record.IsHaveCreditor)
                                {
                                    record.Creditor.Import(dtCreditor.Rows[0]);
                                    record.Creditor.Person.Import(dtCreditorPerson.Rows[0]);
                                }
                                else
                                {
                                    // The same preparation is done for a missing creditor part.
                                    record.Creditor.Reset();
                                    record.Creditor.PartyFID = record.ID;
                                }

                                // Pay methods are split by role; other roles are dropped.
                                foreach (DataRow drPayMethod in dtPayMethod.Rows)
                                {
                                    PayMethod payMethod = new PayMethod();
                                    payMethod.Import(drPayMethod);
                                    switch (payMethod.PersonRole)
                                    {
                                        case TzPersonRole.DebtorPerson:
                                            party.Debtor.PayMethods.Add(payMethod);
                                            break;
                                        case TzPersonRole.CreditorPerson:
                                            party.Creditor.PayMethods.Add(payMethod);
                                            break;
                                    }
                                }
                            }
                        }

                        return para;
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadParty", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует сохранение Партнера Изолиента в БД.
        /// </summary>
        /// <param name="party">Партнер Изолиента.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError SaveParty(Party party)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_PARTY_SAVE))
                {
                    // Sends the party and its person. The reply is read back through FillPartyData
                    // into the same object.
                    DataTable dt = party.ExportToDataTable();
                    sendQuery.DS.Tables.Add(dt);
                    dt = party.Person.ExportToDataTable();
                    sendQuery.DS.Tables.Add(dt);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            FillPartyData(party, readQuery.DS);
                        }

                        return para;
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SaveParty", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует удаление Партнера Изолиента из БД.
        /// </summary>
        /// <param name="party">Партнер Изолиента.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError DeleteParty(Party party)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                Party record = party;

                using (Query sendQuery = new Query(TzCommand.CMD_PARTY_DELETE))
                {
                    DataTable dt = sendQuery.DS.Tables.Add("Party");
                    dt.Columns.Add("partyID", typeof(int));
                    DataRow dr = dt.NewRow();
                    dr["partyID"] = party.ID;
                    dt.Rows.Add(dr);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            // The caller's party is reset; partyList is not changed.
                            record.Reset();
                        }

                        return para;
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.DeleteParty", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует поиск Партнера Изолиента по его номеру.
        /// </summary>
        /// <param name="partyNum">Номер партнера Изолиента.</param>
        /// <param name="party">Экземпляр найденного Партнера Изолиента.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError FindParty(int partyNum, out Party party)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                // The out object exists from the start. On a non-OK result it stays a new empty
                // Party, and it is null only after an exception.
                party = new Party();
                using (Query sendQuery = new Query(TzCommand.CMD_PARTY_FIND))
                {
                    DataTable dt = sendQuery.DS.Tables.Add("Party");
                    dt.Columns.Add("partyNum", typeof(int));
                    DataRow dr = dt.NewRow();
                    dr["partyNum"] = partyNum;
                    dt.Rows.Add(dr);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            FillPartyData(party, readQuery.DS);
                        }

                        return para;
                    }
                }
            }
            catch (Exception ex)
            {
                party = null;
                OnExceptionCatched("TzClientManager.FindParty", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует поиск свободного Партнера Изолиента по его номеру.
        /// </summary>
        /// <param name="freePartyNum">Свободный номер партнера Изолиента.</param>
        /// <param name="party">Экземпляр найденного Партнера Изолиента.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError FindFreeParty(string freePartyNum, out Party party)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                // Same as FindParty, but searches by the free-text number and imports the reply
                // inline in the FillPartyData manner.
                party = new Party();
                using (Query sendQuery = new Query(TzCommand.CMD_PARTY_FINDFREE))
                {
                    DataTable dt = sendQuery.DS.Tables.Add("Party");
                    dt.Columns.Add("freePartyNum", typeof(string));
                    DataRow dr = dt.NewRow();
                    dr["freePartyNum"] = freePartyNum;
                    dt.Rows.Add(dr);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            DataTable dtParty = readQuery.DS.Tables["Party"];
                            DataTable dtPartyPerson = readQuery.DS.Tables["PartyPerson"];
                            DataTable dtDebtor = readQuery.DS.Tables["Debtor"];
                            DataTable dtDebtorPerson = readQuery.DS.Tables["DebtorPerson"];
                            DataTable dtCreditor = readQuery.DS.Tables["Creditor"];
                            DataTable dtCreditorPerson = readQuery.DS.Tables["CreditorPerson"];
                            DataTable dtPayMethod = readQuery.DS.Tables["PayMethod"];

                            party.Reset();

                            if (dtParty.Rows.Count > 0)
                            {
                                party.Import(dtParty.Rows[0]);

                                party.Person.Import(dtPartyPerson.Rows[0]);
                                if (party.IsHaveDebtor)
                                {
                                    party.Debtor.Import(dtDebtor.Rows[0]);
                                    party.Debtor.Person.Import(dtDebtorPerson.Rows[0]);
                                }

                                if (party.IsHaveCreditor)
                                {
                                    party.Creditor.Import(dtCreditor.Rows[0]);
                                    party.Creditor.Person.Import(dtCreditorPerson.Rows[0]);
                                }

                                foreach (DataRow drPayMethod in dtPayMethod.Rows)
                                {
                                    PayMethod payMethod = new PayMethod();
                                    payMethod.Import(drPayMethod);
                                    switch (payMethod.PersonRole)
                                    {
                                        case TzPersonRole.DebtorPerson:
                                            party.Debtor.PayMethods.Add(payMethod);
                                            break;
                                        case TzPersonRole.CreditorPerson:
                                            party.Creditor.PayMethods.Add(payMethod);
                                            break;
                                    }
                                }
                            }
                        }

                        return para;
                    }
                }
            }
            catch (Exception ex)
            {
                party = null;
                OnExceptionCatched("TzClientManager.FindFreeParty", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует сохранение Партнера Изолиента как должника в БД.
        /// </summary>
        /// <param name="debtor">Дебитор Партнера Изолиента.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError SaveDebtor(Debtor debtor)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_PARTY_DEBTOR_TO_PARTY))
                {
                    // Sends the debtor, its person, and one PayMethod row per method on a table
                    // built from the PayMethod schema.
                    DataTable dt = debtor.ExportToDataTable();
                    sendQuery.DS.Tables.Add(dt);
                    dt = debtor.Person.ExportToDataTable();
                    sendQuery.DS.Tables.Add(dt);
                    dt = new PayMethod().CreateTableSchema();
                    foreach (PayMethod payMethod in debtor.PayMethods)
                    {
                        payMethod.ExportToDataRow(dt);
                    }
                    sendQuery.DS.Tables.Add(dt);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            dt = readQuery.DS.Tables["Debtor"];
                            DataTable dtPerson = readQuery.DS.Tables["Person"];
                            DataTable dtPayMethod = readQuery.DS.Tables["PayMethod"];

                            // The reply's Debtor, Person and PayMethod tables are all required;
                            // the debtor is reset and refilled from them.
                            debtor.Reset();
                            debtor.Import(dt.Rows[0]);
                            debtor.Person.Import(dtPerson.Rows[0]);
                            foreach (DataRow drPayMethod in dtPayMethod.Rows)
                            {
                                PayMethod payMethod = new PayMethod();
                                payMethod.Import(drPayMethod);
                                debtor.PayMethods.Add(payMethod);
                            }

                        }

                        return para;
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SaveDebtor", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует удаление Партнера Изолиента из БД как должник.
        /// </summary>
        /// <param name="debtor">Дебитор Партнера Изолиента.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError DeleteDebtor(Debtor debtor)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_PARTY_DEBTOR_DELETE))
                {
                    DataTable dt = sendQuery.DS.Tables.Add("Debtor");
                    dt.Columns.Add("partyFID", typeof(int));
                    DataRow dr = dt.NewRow();
                    // The debtor is identified by its party ID.
                    dr["partyFID"] = debtor.PartyFID;
                    dt.Rows.Add(dr);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            debtor.Reset();
                        }

                        return para;
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.DeleteDebtor", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует сохранение Партнера Изолиента как кредитора в БД.
        /// </summary>
        /// <param name="creditor">Кредитор Партнера Изолиента.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError SaveCreditor(Creditor creditor)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_PARTY_CREDITOR_TO_PARTY))
                {
                    // Mirror of SaveDebtor for the creditor part.
                    DataTable dt = creditor.ExportToDataTable();
                    sendQuery.DS.Tables.Add(dt);
                    dt = creditor.Person.ExportToDataTable();
                    sendQuery.DS.Tables.Add(dt);
                    dt = new PayMethod().CreateTableSchema();
                    foreach (PayMethod payMethod in creditor.PayMethods)
                    {
                        payMethod.ExportToDataRow(dt);
                    }
                    sendQuery.DS.Tables.Add(dt);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            dt = readQuery.DS.Tables["Creditor"];
                            DataTable dtPerson = readQuery.DS.Tables["Person"];
                            DataTable dtPayMethod = readQuery.DS.Tables["PayMethod"];

                            creditor.Reset();
                            creditor.Import(dt.Rows[0]);
                            creditor.Person.Import(dtPerson.Rows[0]);
                            foreach (DataRow drPayMethod in dtPayMethod.Rows)
                            {
                                PayMethod payMethod = new PayMethod();
                                payMethod.Import(drPayMethod);
                                creditor.PayMethods.Add(payMethod);
                            }

                        }

                        return para;
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SaveCreditor", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует удаление Партнера Изолиента из БД как кредитора.
        /// </summary>
        /// <param name="creditor">Кредитор Партнера Изолиента.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError DeleteCreditor(Creditor creditor)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_PARTY_CREDITOR_DELETE))
                {
                    DataTable dt = sendQuery.DS.Tables.Add("Creditor");
                    dt.Columns.Add("partyFID", typeof(int));
                    DataRow dr = dt.NewRow();
                    // The creditor is identified by its party ID.
                    dr["partyFID"] = creditor.PartyFID;
                    dt.Rows.Add(dr);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            creditor.Reset();
                        }

                        return para;
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.DeleteCreditor", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion

        #region Transaction

        /// <summary>
        /// Метод реализует загрузку всех транзакций по глобальному клиенту текущего диапазона дат фин. года, и возможному экспорту их из БД.
        /// </summary>
        /// <returns>Метод возвращает результат операции метода.</returns>
        /// <remarks>Текущий диапазон дат фин.года характеризуется начальной <see cref="FiscalYear.DateFrom"/> и конечной <see cref="FiscalYear.DateUntil"/> датами текущего фин. года текущего глобального клиента.
        /// </remarks>
        public TzCommandError LoadTransactions()
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_TRANSACTION_GET_ALL))
                {
                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        // Compares against the literal 0 rather than against OK.
                        if (para == 0)
                        {
                            DataTable dtTransaction = readQuery.DS.Tables["Transaction"];
                            DataTable dtPosting = readQuery.DS.Tables["Posting"];

                            // Transactions are indexed by GUID so postings can be attached in one
                            // pass. A posting whose TransactionFID is unknown throws
                            // KeyNotFoundException.
                            Dictionary<Guid, Transaction> dict = new Dictionary<Guid, Transaction>();

                            transactionList.Clear();
                            foreach (DataRow dr in dtTransaction.Rows)
                            {
                                Transaction item = new Transaction();
                                item.Import(dr);
                                transactionList.Add(item);
                                dict.Add(item.ID, item);
                            }

                            // The Posting table is optional here, unlike in LoadTransaction.
                            if (dtPosting != null)
                            {
                                foreach (DataRow dr in dtPosting.Rows)
                                {
                                    Posting post = new Posting();
                                    post.Import(dr);
                                    dict[post.TransactionFID].Postings.Add(post);
                                }
                            }
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadTransactions", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует загрузку транзакции по ID транзакции.
        /// </summary>
        /// <param name="transaction">Экземпляр транзакции.</param>
        /// <returns>Метод возвращает результат операции метода.</returns>
        public TzCommandError LoadTransaction(Transaction transaction)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_TRANSACTION_GET))
                {
                    DataTable dt = new DataTable("Transaction");
                    dt.Columns.Add("transactionID", typeof(Guid));
                    dt.Columns.Add("transactionTypeFID", typeof(int));
                    DataRow dr = dt.NewRow();
                    // The transaction is identified by its GUID together with the Transaction
                    // type.
                    dr["transactionID"] = transaction.ID;
                    dr["transactionTypeFID"] = (int)TransType.Transaction;
                    dt.Rows.Add(dr);
                    sendQuery.DS.Tables.Add(dt);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            dt = readQuery.DS.Tables["Transaction"];
                            DataTable dtPosting = readQuery.DS.Tables["Posting"];

                            transaction.Reset();
                            // Reset, then import. The reply's Posting table must be present and
                            // supplies the postings.
                            transaction.Import(dt.Rows[0]);

                            foreach (DataRow drPosting in dtPosting.Rows)
                            {
                                Posting item = new Posting();
                                item.Import(drPosting);
                                transaction.Postings.Add(item);
                            }
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadTransaction", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует загрузку транзакции по ID деталей позиции проговдки <see cref="Posting"/>.
        /// </summary>
        /// <param name="posting">Детали позиций проводки транзакции.</param>
        /// <param name="transaction">Транзакция выбранной детали позиций проводки транзакции.</param>
        /// <returns>Метод возвращает результат операции метода.</returns>
        public TzCommandError LoadTransactionByPosting(IPosting posting, out ITransaction transaction)
        {
            // The out value is set before loading, so the caller gets the object even when the
            // load fails.
            Transaction trans = new Transaction();
            trans.ID = posting.TransactionFID;
            transaction = trans;
            return LoadTransaction(trans);
        }

        /// <summary>
        /// Метод реализует сохранение транзакции в БД.
        /// </summary>
        /// <param name="transaction">Транзакция.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError SaveTransaction(Transaction transaction)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_TRANSACTION_SAVE))
                {
                    DataTable dtMaster = transaction.ExportToDataTable();
                    sendQuery.DS.Tables.Add(dtMaster);

                    DataTable dtDetails = new Posting().CreateTableSchema();
                    // Postings are renumbered only when the first one has index 0: three postings
                    // starting at 0 become 1, 2 and 3. If the first already has an index, all
                    // indices are sent unchanged.
                    bool isWithPostingIndex = transaction.Postings.Count > 0 && transaction.Postings[0].PostingIndex == 0;
                    int posIndex = 0;
                    foreach (Posting details in transaction.Postings)
                    {
                        if (isWithPostingIndex)
                            details.PostingIndex = ++posIndex;

                        // Every posting is tied to this transaction's ID before export.
                        details.TransactionFID = transaction.ID;
                        details.ExportToDataRow(dtDetails);
                    }
                    sendQuery.DS.Tables.Add(dtDetails);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            // Caches are cleared before the reply is imported, and only when the
                            // property asks for it.
                            if (AutoResetBalanceCache)
                                ResetBalancesCache();
                            FillDefaultsFromUserFiscalYear(readQuery.DS);

                            dtMaster = readQuery.DS.Tables["Transaction"];
                            dtDetails = readQuery.DS.Tables["Posting"];

                            // The caller's transaction is reset and refilled from the reply,
                            // including its postings.
                            transaction.Reset();
                            transaction.Import(dtMaster.Rows[0]);

                            foreach (DataRow drDetails in dtDetails.Rows)
                            {
                                Posting details = new Posting();
                                details.Import(drDetails);
                                transaction.Postings.Add(details);
                            }

                            // Needs the reply's NumRange table; see RefreshNumRange.
                            RefreshNumRange(readQuery);
                        }

                        return para;
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SaveTransaction", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует удаление транзакции из БД.
        /// </summary>
        /// <param name="transaction">Транзакция для удаления.<se cref="Transaction"/></param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError DeleteTransaction(Transaction transaction)
        {
            // Single-item wrapper over the list overload, which resets the object on success.
            List<Transaction> list = new List<Transaction>();
            list.Add(transaction);
            return DeleteTransactions(list);
        }

        /// <summary>
        /// Метод реализует удаление группы транзакций из БД.
        /// </summary>
        /// <param name="transactionIDs">Список ID транзакций.</param>
        /// <param name="dt_Settings">Таблица с настройками.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError DeleteTransactions(List<Guid> transactionIDs, DataTable dt_Settings)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_TRANSACTION_DELETE))
                {
                    // One row per ID; an empty list sends an empty table.
                    DataTable dtMaster = new DataTable("Transaction");
                    dtMaster.Columns.Add("transactionID", typeof(Guid));
                    foreach (Guid id in transactionIDs)
                    {
                        DataRow dr = dtMaster.NewRow();
                        dr["transactionID"] = id;
                        dtMaster.Rows.Add(dr);
                    }
                    sendQuery.DS.Tables.Add(dtMaster);

                    // Without caller settings, a table with one empty row is created. With caller
                    // settings, row 0 must exist.
                    if (dt_Settings == null)
                    {
                        dt_Settings = new DataTable("Settings");
                        DataRow dr = dt_Settings.NewRow();
                        dt_Settings.Rows.Add(dr);
                    }

                    // The caller's table is added to the query's DataSet, so it must not belong to
                    // another DataSet. It is also changed in place: withWarning is added if
                    // missing, and row 0 is set to false.
                    sendQuery.DS.Tables.Add(dt_Settings);
                    if (!dt_Settings.Columns.Contains("withWarning"))
                    {
                        dt_Settings.Columns.Add("withWarning", typeof(bool));
                    }

                    dt_Settings.Rows[0]["withWarning"] = false;

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        // Balance caches are cleared only when the property asks for it.
                        if (para == TzCommandError.OK)
                            if (AutoResetBalanceCache)
                                ResetBalancesCache();
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.DeleteTransactions", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует удаление группы транзакций из БД.
        /// </summary>
        /// <param name="transactions">Список транзакций для удаления.<se cref="List<Transaction>"/></param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError DeleteTransactions(List<Transaction> transactions)
        {
            List<Guid> list = new List<Guid>();
            foreach (Transaction transaction in transactions)
            {
                list.Add(transaction.ID);
            }

            // The caller's objects are reset only when the server reports success.
            var para = DeleteTransactions(list, null);
            if (para == TzCommandError.OK)
            {
                foreach (Transaction transaction in transactions)
                {
                    transaction.Reset();
                }
            }

            return para;
        }

        /// <summary>
        /// Метод реализует поиск транзакции по номеру документа.
        /// </summary>
        /// <param name="docNum">Фактический номер документа транзакции клиента.</param>
        /// <param name="transaction">Найденная транзакция.</param>
        /// <returns>Метод возвращает результат операции.</returns>
        public TzCommandError FindTransaction(int docNum, out Transaction transaction)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                // On a non-OK result the out transaction stays a new empty object; it is null only
                // after an exception.
                transaction = new Transaction();
                using (Query sendQuery = new Query(TzCommand.CMD_TRANSACTION_FIND))
                {
                    DataTable dt = new DataTable("Transaction");
                    dt.Columns.Add("docNum", typeof(int));
                    DataRow dr = dt.NewRow();
                    dr["docNum"] = docNum;
                    dt.Rows.Add(dr);
                    sendQuery.DS.Tables.Add(dt);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            dt = readQuery.DS.Tables["Transaction"];
                            DataTable dtPosting = readQuery.DS.Tables["Posting"];

                            transaction.Reset();
                            transaction.Import(dt.Rows[0]);

                            foreach (DataRow drPosting in dtPosting.Rows)
                            {
                                Posting item = new Posting();
                                item.Import(drPosting);
                                transaction.Postings.Add(item);
                            }
                        }

                        return para;
                    }
                }
            }
            catch (Exception ex)
            {
                transaction = null;
                OnExceptionCatched("TzClientManager.FindTransaction", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion

        #region Invoice

        /// <summary>
        /// Метод реализует загрузку всех счетов по глобальному клиенту текущего диапазона дат фин. года, и возможному экспорту их из БД.
        /// </summary>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadInvoices()
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_INVOICE_GET_ALL))
                {
                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            DataTable dtInvoice = readQuery.DS.Tables["Invoice"];

                            // invoiceList is shared with LoadInvoicesByValueDate, so whichever ran
                            // last defines its content.
                            invoiceList.Clear();
                            foreach (DataRow dr in dtInvoice.Rows)
                            {
                                Invoice item = new Invoice();
                                item.Import(dr);
                                invoiceList.Add(item);
                            }
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadInvoices", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует загрузку ненулевых фактур по символу Дебитор или Кредитор и дате valueDate, и возможному экспорту их из БД.
        /// </summary>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadInvoicesByValueDate(DateTime valueDate, bool debtorOrCreditor, bool onlyOpen)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_INVOICE_GET_NOT_NULL))
                {
                    DataTable dt = sendQuery.DS.Tables.Add("InvoiceFilter");
                    dt.Columns.Add("openStatus", typeof(int));
                    dt.Columns.Add("personRoleFID", typeof(int));
                    dt.Columns.Add("DiscDate", typeof(DateTime));
                    dt.Rows.Add(dt.NewRow());

                    // Filter row: open-only or all invoices, debtor or creditor role, and the
                    // value date in DiscDate.
                    dt.Rows[0]["openStatus"] = (onlyOpen) ? (int)EInvoiceState.InvoiceOpen : (int)EInvoiceState.InvoiceAll;
                    dt.Rows[0]["personRoleFID"] = (debtorOrCreditor) ? (int)TzPersonRole.Debtor : (int)TzPersonRole.Creditor;
                    dt.Rows[0]["DiscDate"] = valueDate;
                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            DataTable dtInvoice = readQuery.DS.Tables["Invoice"];

                            invoiceList.Clear();
                            foreach (DataRow dr in dtInvoice.Rows)
                            {
                                Invoice item = new Invoice();
                                item.Import(dr);
                                invoiceList.Add(item);
                            }
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadInvoicesByValueDate", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует загрузку фактуры по ID фактуры.
        /// </summary>
        /// <param name="invoice">Экземпляр фактуры.</param>
        /// <returns>Метод возвращает результат операции метода.</returns>
        public TzCommandError LoadInvoice(Invoice invoice)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_INVOICE_GET))
                {
                    DataTable dtTransaction = new DataTable("Transaction");
                    dtTransaction.Columns.Add("transactionID", typeof(Guid));
                    dtTransaction.Columns.Add("transactionTypeFID", typeof(int));
                    DataRow dr = dtTransaction.NewRow();
                    // The request identifies the invoice through a Transaction row of type
                    // Invoice, plus an Invoice row with the role and a request for payment
                    // postings.
                    dr["transactionID"] = invoice.ID;
                    dr["transactionTypeFID"] = (int)TransType.Invoice;
                    dtTransaction.Rows.Add(dr);
                    sendQuery.DS.Tables.Add(dtTransaction);
                    DataTable dtInvoice = sendQuery.DS.Tables.Add("Invoice");
                    dtInvoice.Columns.Add("personRoleFID", typeof(int));
                    dtInvoice.Columns.Add("withPaymentPostings", typeof(bool));
                    dr = dtInvoice.NewRow();
                    dr["personRoleFID"] = invoice.PersonRoleFID;
                    dr["withPaymentPostings"] = true;
                    dtInvoice.Rows.Add(dr);

                    DataTable dtPaymentPosting = null;

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            // The reply must hold Invoice, Transaction, Posting and PaymentPosting
                            // tables; the invoice is reset first.
                            invoice.Reset();
                            dtInvoice = readQuery.DS.Tables["Invoice"];
                            dtTransaction = readQuery.DS.Tables["Transaction"];
                            DataTable dtPosting = readQuery.DS.Tables["Posting"];
                            dtPaymentPosting = readQuery.DS.Tables["PaymentPosting"];

                            invoice.Import(dtInvoice.Rows[0]);
                            invoice.Transaction.Import(dtTransaction.Rows[0]);

                            foreach (DataRow drPosting in dtPosting.Rows)
                            {
                                Posting post = new Posting();
                                post.Import(drPosting);
                                invoice.Transaction.Postings.Add(post);
                            }

                            foreach (DataRow drPosting in dtPaymentPosting.Rows)
                            {
                                Posting post = new Posting();
                                post.Import(drPosting);
                                invoice.PaymentPostings.Add(post);
                            }
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadInvoice", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует загрузку фактуры по ID деталей позиции проговдки <see cref="Posting"/>.
        /// </summary>
        /// <param name="posting">Детали позиций проводки в фактуре.</param>
        /// <param name="invoice">Фактура выбранной детали позиций проводки в фактуре.</param>
        /// <returns>Метод возвращает результат операции метода.</returns>
        public TzCommandError LoadInvoiceByPosting(IPosting posting, out IInvoice invoice)
        {
            Invoice invoic = new Invoice();
            // Uses the posting's InvoiceFID, and the out value is set before the load.
            invoic.ID = posting.InvoiceFID;
            invoice = invoic;
            return LoadInvoice(invoic);
        }

        /// <summary>
        /// Метод реализует сохранение фактуры в БД.
        /// </summary>
        /// <param name="invoice">Фактура.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError SaveInvoice(Invoice invoice)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_INVOICE_SAVE))
                {
                    // The flag is set on the caller's object and stays set after the call.
                    invoice.checkDuplication = true;
                    DataTable dtMaster = invoice.ExportToDataTable();
                    sendQuery.DS.Tables.Add(dtMaster);

                    DataTable dtTransaction = invoice.Transaction.ExportToDataTable();
                    sendQuery.DS.Tables.Add(dtTransaction);

                    DataTable dtDetails = null;
                    // Links the transaction object to the invoice ID.
                    invoice.Transaction.ID = invoice.ID;
                    // The Posting table is sent only when there are postings. Unlike
                    // SaveTransaction, postings here are always renumbered from 1 to n.
                    if (invoice.Transaction.Postings.Count > 0)
                    {
                        dtDetails = new Posting().CreateTableSchema();
                        int posIndex = 0;
                        foreach (Posting details in invoice.Transaction.Postings)
                        {
                            details.InvoiceFID = invoice.ID;
                            details.PostingIndex = ++posIndex;
                            details.ExportToDataRow(dtDetails);
                        }
                        sendQuery.DS.Tables.Add(dtDetails);
                    }

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            if (AutoResetBalanceCache)
                                ResetBalancesCache();
                            FillDefaultsFromUserFiscalYear(readQuery.DS);

                            invoice.Reset();
                            dtMaster = readQuery.DS.Tables["Invoice"];
                            dtTransaction = readQuery.DS.Tables["Transaction"];
                            dtDetails = readQuery.DS.Tables["Posting"];

                            invoice.Import(dtMaster.Rows[0]);
                            if (dtTransaction.Rows.Count == 1)//на случай если транзакция отсутствует
                            {
                                invoice.Transaction.Import(dtTransaction.Rows[0]);

                                foreach (DataRow drPosting in dtDetails.Rows)
                                {
                                    Posting post = new Posting();
                                    post.Import(drPosting);
                                    invoice.Transaction.Postings.Add(post);
                                }
                            }

                            // Number-range refresh, as in SaveTransaction.
                            RefreshNumRange(readQuery);
                        }

                        return para;
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SaveInvoice", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует удаление фактуры из БД.
        /// </summary>
        /// <param name="invoice">Фактура.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError DeleteInvoice(Invoice invoice)
        {
            List<Invoice> list = new List<Invoice>();
            list.Add(invoice);
            return DeleteInvoices(list);
        }

        /// <summary>
        /// Метод реализует удаление группы фактур из БД.
        /// </summary>
        /// <param name="invoiceIDs">Список ID фактур.</param>
        /// <param name="dt_Settings">Таблица с настройками.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError DeleteInvoices(List<Guid> invoiceIDs, DataTable dt_Settings)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_INVOICE_DELETE))
                {
                    DataTable dtMaster = new DataTable("Invoice");
                    dtMaster.Columns.Add("invoiceID", typeof(Guid));
                    foreach (Guid id in invoiceIDs)
                    {
                        DataRow dr = dtMaster.NewRow();
                        dr["invoiceID"] = id;
                        dtMaster.Rows.Add(dr);
                    }
                    sendQuery.DS.Tables.Add(dtMaster);

                    // Same settings handling as DeleteTransactions: the caller's table is changed
                    // in place and must have a row.
                    if (dt_Settings == null)
                    {
                        dt_Settings = new DataTable("Settings");
                        DataRow dr = dt_Settings.NewRow();
                        dt_Settings.Rows.Add(dr);
                    }

                    sendQuery.DS.Tables.Add(dt_Settings);
                    if (!dt_Settings.Columns.Contains("withWarning"))
                    {
                        dt_Settings.Columns.Add("withWarning", typeof(bool));
                    }

                    dt_Settings.Rows[0]["withWarning"] = false;

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                            if (AutoResetBalanceCache)
                                ResetBalancesCache();
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.DeleteInvoices", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует удаление группы транзакций из БД.
        /// </summary>
        /// <param name="transactions">Список фактур для удаления.<se cref="List<Transaction>"/></param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError DeleteInvoices(List<Invoice> invoices)
        {
            List<Guid> list = new List<Guid>();
            foreach (Invoice transaction in invoices)
            {
                list.Add(transaction.ID);
            }

            // Invoices are reset only after success.
            var para = DeleteInvoices(list, null);
            if (para == TzCommandError.OK)
            {
                foreach (Invoice transaction in invoices)
                {
                    transaction.Reset();
                }
            }

            return para;
        }

        /// <summary>
        /// Метод реализует поиск фактуры по номеру документа и символу Дебитор или Кредитор.
        /// </summary>
        /// <param name="docNum">Фактический номер документа.</param>
        /// <param name="debtorOrCreditor">Дебитор или Кредитор.</param>
        /// <param name="compTransaction">Найденная фактура.</param>
        /// <returns>Метод возвращает результат операции.</returns>
        public TzCommandError FindInvoice(int invoiceNum, bool debtorOrCreditor, out Invoice invoice)
        {
            TzCommandError para = TzCommandError.OK;
            try
            {
                invoice = new Invoice();
                using (Query sendQuery = new Query(TzCommand.CMD_INVOICE_FIND))
                {
                    DataTable dtInvoice = sendQuery.DS.Tables.Add("Invoice");
                    dtInvoice.Columns.Add("invoiceNum", typeof(int));
                    dtInvoice.Columns.Add("personRoleFID", typeof(int));
                    DataRow dr = dtInvoice.NewRow();
                    dr["invoiceNum"] = invoiceNum;
                    // The flag chooses the role: true for debtor, false for creditor.
                    dr["personRoleFID"] = (TzPersonRole)(debtorOrCreditor ? TzPersonRole.Debtor : TzPersonRole.Creditor);
                    dtInvoice.Rows.Add(dr);

                    DataTable dtTransaction = null;

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            // Invoice, Transaction and Posting tables must be present. On a non-OK
                            // result, the out invoice stays empty.
                            invoice.Reset();
                            dtInvoice = readQuery.DS.Tables["Invoice"];
                            dtTransaction = readQuery.DS.Tables["Transaction"];
                            DataTable dtPosting = readQuery.DS.Tables["Posting"];

                            invoice.Import(dtInvoice.Rows[0]);
                            invoice.Transaction.Import(dtTransaction.Rows[0]);

                            foreach (DataRow drPosting in dtPosting.Rows)
                            {
                                Posting post = new Posting();
                                post.Import(drPosting);
                                invoice.Transaction.Postings.Add(post);
                            }
                        }

                        return para;
                    }
                }
            }
            catch (Exception ex)
            {
                invoice = null;
                OnExceptionCatched("TzClientManager.FindInvoice", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует поиск фактуры по номеру документа и символу Дебитор или Кредитор.
        /// </summary>
        /// <param name="docNum">Фактический номер документа.</param>
        /// <param name="debtorOrCreditor">Дебитор или Кредитор.</param>
        /// <param name="compTransaction">Найденная фактура.</param>
        /// <returns>Метод возвращает результат операции.</returns>
        public TzCommandError FindFreeInvoice(string freeInvoiceNum, bool debtorOrCreditor, out Invoice invoice)
        {
            TzCommandError para = TzCommandError.OK;
            try
            {
                // Same as FindInvoice, using a free-text number.
                invoice = new Invoice();
                using (Query sendQuery = new Query(TzCommand.CMD_INVOICE_FIND_FREE))
                {
                    DataTable dtInvoice = sendQuery.DS.Tables.Add("Invoice");
                    dtInvoice.Columns.Add("freeInvoiceNum", typeof(string));
                    dtInvoice.Columns.Add("personRoleFID", typeof(int));
                    DataRow dr = dtInvoice.NewRow();
                    dr["freeInvoiceNum"] = freeInvoiceNum;
                    dr["personRoleFID"] = (TzPersonRole)(debtorOrCreditor ? TzPersonRole.Debtor : TzPersonRole.Creditor);
                    dtInvoice.Rows.Add(dr);

                    DataTable dtTransaction = null;

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            invoice.Reset();
                            dtInvoice = readQuery.DS.Tables["Invoice"];
                            dtTransaction = readQuery.DS.Tables["Transaction"];
                            DataTable dtPosting = readQuery.DS.Tables["Posting"];

                            invoice.Import(dtInvoice.Rows[0]);
                            invoice.Transaction.Import(dtTransaction.Rows[0]);

                            foreach (DataRow drPosting in dtPosting.Rows)
                            {
                                Posting post = new Posting();
                                post.Import(drPosting);
                                invoice.Transaction.Postings.Add(post);
                            }
                        }

                        return para;
                    }
                }
            }
            catch (Exception ex)
            {
                invoice = null;
                OnExceptionCatched("TzClientManager.FindFreeInvoice", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion

        #region Manual Payments

        /// <summary>
        /// Метод реализует загрузку всех ручных платежей по глобальному клиенту.
        /// </summary>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadManualPayments()
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_PAYMENT_GET_MANUAL))
                {
                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            DataTable dt = readQuery.DS.Tables["Payment"];

                            // Replaced only after an OK reply.
                            manualPaymentList.Clear();
                            foreach (DataRow dr in dt.Rows)
                            {
                                Payment payment = new Payment();
                                payment.Import(dr);
                                manualPaymentList.Add(payment);
                            }
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadManualPayments", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует загрузку ручного платежа по ID платежа.
        /// </summary>
        /// <param name="payment">Экземпляр ручного платежа.</param>
        /// <returns>Метод возвращает результат операции метода.</returns>
        public TzCommandError LoadManualPayment(Payment payment)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_PAYMENT_GET_MANUAL_TRANS))
                {
                    DataTable dtTransaction = new DataTable("Transaction");
                    dtTransaction.Columns.Add("transactionID", typeof(Guid));
                    DataRow dr = dtTransaction.NewRow();
                    // Identified by transaction ID, plus the role and payment transaction type.
                    dr["transactionID"] = payment.ID;
                    dtTransaction.Rows.Add(dr);
                    sendQuery.DS.Tables.Add(dtTransaction);
                    DataTable dtPayment = sendQuery.DS.Tables.Add("Payment");
                    dtPayment.Columns.Add("personRoleFID", typeof(int));
                    dtPayment.Columns.Add("paymentTransactionTypeFID", typeof(int));
                    dr = dtPayment.NewRow();
                    dr["personRoleFID"] = payment.PersonRoleFID;
                    dr["paymentTransactionTypeFID"] = payment.PaymentTransactionTypeFID;
                    dtPayment.Rows.Add(dr);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            payment.Reset();
                            DataTable dtMaster = readQuery.DS.Tables["Payment"];
                            payment.Import(dtMaster.Rows[0]);
                            DataTable dtInvoice = readQuery.DS.Tables["Invoice"];
                            // Invoices in the reply are indexed by ID so each payment detail can
                            // point to its invoice. A detail naming an invoice that is not in the
                            // reply throws.
                            var dictInvoices = new Dictionary<Guid, Invoice>();
                            if (dtInvoice != null)
                            {
                                foreach (DataRow dr1 in dtInvoice.Rows)
                                {
                                    Invoice invoice = new Invoice();
                                    invoice.Import(dr1);
                                    dictInvoices.Add(invoice.ID, invoice);
                                }
                            }

                            DataTable dtDetails = readQuery.DS.Tables["PaymentDetail"];
                            if (dtDetails != null)
                            {
                                foreach (DataRow dr1 in dtDetails.Rows)
                                {
                                    PaymentDetail details = new PaymentDetail();
                                    details.Import(dr1);
                                    details.Invoice = dictInvoices[details.InvoiceFID];
                                    payment.PaymentDetails.Add(details);
                                }
                            }

                            dtDetails = readQuery.DS.Tables["Transaction"];
                            // The transaction is reset even when the reply has no Transaction
                            // table.
                            payment.Transaction.Reset();
                            if (dtDetails != null)
                            {
                                payment.Transaction.Import(dtDetails.Rows[0]);
                            }


                            dtDetails = readQuery.DS.Tables["Posting"];
                            // Postings are rebuilt from the reply; without a Posting table the
                            // list stays empty.
                            payment.Transaction.Postings.Clear();
                            if (dtDetails != null)
                            {
                                foreach (DataRow dr1 in dtDetails.Rows)
                                {
                                    Posting posting = new Posting();
                                    posting.Import(dr1);
                                    payment.Transaction.Postings.Add(posting);
                                }
                            }
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadManualPayment", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует загрузку ручного платежа по ID деталей позиции проговдки <see cref="Posting"/>.
        /// </summary>
        /// <param name="posting">Детали позиций проводки в платеже.</param>
        /// <param name="invoice">Платеж выбранной детали позиций проводки в платеже.</param>
        /// <returns>Метод возвращает результат операции метода.</returns>
        public TzCommandError LoadManualPaymentByPosting(IPosting posting, out IPayment payment)
        {
            Payment payment1 = new Payment();
            // The posting's TransactionFID is used as the payment ID.
            payment1.ID = posting.TransactionFID;
            payment = payment1;
            return LoadManualPayment(payment1);
        }

        /// <summary>
        /// Метод реализует сохранение ручного платежа в БС.
        /// </summary>
        /// <param name="payment">Ручной платеж.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError SaveManualPayment(Payment payment)
        {
            TzCommandError para = TzCommandError.OK;
            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_PAYMENT_MANUAL_SAVE))
                {
                    DataTable dtMaster = payment.ExportToDataTable();
                    sendQuery.DS.Tables.Add(dtMaster);

                    DataTable dtTransaction = payment.Transaction.ExportToDataTable();
                    sendQuery.DS.Tables.Add(dtTransaction);

                    DataTable dtDetails = null;
                    // The detail table is sent only when details exist.
                    if (payment.PaymentDetails.Count > 0)
                    {
                        dtDetails = new PaymentDetail().CreateTableSchema();
                        foreach (PaymentDetail details in payment.PaymentDetails)
                        {
                            details.ExportToDataRow(dtDetails);
                        }
                        sendQuery.DS.Tables.Add(dtDetails);
                    }

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            if (AutoResetBalanceCache)
                                ResetBalancesCache();
                            FillDefaultsFromUserFiscalYear(readQuery.DS);

                            // Transaction, Payment and Posting tables must be present. Payment
                            // details are not reloaded from the reply.
                            dtTransaction = readQuery.DS.Tables["Transaction"];
                            payment.Transaction.Import(dtTransaction.Rows[0]);
                            dtMaster = readQuery.DS.Tables["Payment"];
                            payment.Import(dtMaster.Rows[0]);
                            DataTable dtPostings = readQuery.DS.Tables["Posting"];
                            payment.Transaction.Postings.Clear();
                            foreach (DataRow drPosting in dtPostings.Rows)
                            {
                                Posting posting = new Posting();
                                posting.Import(drPosting);
                                payment.Transaction.Postings.Add(posting);
                            }
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SaveManualPayment", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует удаление ручного платежа из БД.
        /// </summary>
        /// <param name="payment">Ручной платеж.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError DeleteManualPayment(Payment payment)
        {
            TzCommandError para = TzCommandError.OK;
            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_PAYMENT_MANUAL_DELETE))
                {
                    DataTable dtMaster = payment.ExportToDataTable("paymentID");
                    sendQuery.DS.Tables.Add(dtMaster);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        // Caches are cleared on success only when the property asks for it.
                        if (para == TzCommandError.OK)
                            if (AutoResetBalanceCache)
                                ResetBalancesCache();
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.DeleteManualPayment", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion
        #endregion

        #region Client Settings

        /// <summary>
        /// Метод реализует извлечение списка клиентов, консолидированных в текущем клиенте.
        /// </summary>
        /// <param name="client">Глобальный клиент.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadConsolidatedClients(Client client)
        {
            TzCommandError para = TzCommandError.OK;
            try
            {
                // The request carries no table naming a client. The reply's clients are stored on
                // the object passed in, whose list is cleared first.
                using (Query sendQuery = new Query(TzCommand.CMD_CLIENT_GET_CONSOLIDATED))
                {
                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            DataTable dt = readQuery.DS.Tables["Client"];
                            client.ConsolidatedClients.Clear();
                            foreach (DataRow dr in dt.Rows)
                            {
                                Client newClient = new Client();
                                newClient.Import(dr);
                                client.ConsolidatedClients.Add(newClient);
                            }
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadConsolidatedClients", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует загрузку всех счетов за рамками фин. года текущего глобального клиента.
        /// </summary>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadCOATree()
        {
            // Uses the current client and the current fiscal year's dates.
            return LoadCOATreeByDates(FiscalYear.DateFrom, FiscalYear.DateUntil);
        }

        /// <summary>
        /// Метод реализует загрузку всех счетов текущего фин. года глобального клиента <see cref="FindClientByName(string, out string)"/>
        /// </summary>
        /// <param name="clientName">Имя глобального клиента.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadCOATreeByClient(string clientName)
        {
            string msg;

            // A null name means the current client; an unknown name returns INVALID_INPUT_PARAMETR
            // without sending a request.
            var cli = FindClientByName(clientName, out msg);
            if (msg != "OK")
                return TzCommandError.INVALID_INPUT_PARAMETR;

            return LoadCOATreeByDates(cli.FiscalYear.DateFrom, cli.FiscalYear.DateUntil, cli.ID);
        }

        /// <summary>
        /// Метод реализует загрузку всех счетов клиента за период для последующей работы через свойстов ReportCOA/ReportCOAMonthly или метод CostCenterFilteredItems в COATreeView, или через метод FindCOAItems.
        /// </summary>
        /// <param name="dateFrom">Дата начала диапазона для расчета баланса баланса SGV для print report.</param>
        /// <param name="dateUntil">Дата конца диапазона для расчета баланса баланса SGV для print report.</param>
        /// <param name="clientFID">ID глобального клиента <see cref="Client"/> (clientID).</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadCOATreeByDates(DateTime dateFrom, DateTime dateUntil, int clientFID = -1)
        {
            if (clientFID <= 0)
                clientFID = client.ID;

            var ccKey = new ClientKey(clientFID);
            var balanceKey = new BalanceKey(dateFrom, dateUntil, defLoadCOAMonthsBalance, defLoadCOAPlainBalance, !defLoadCOAMirrorsBalance);

            // A cached slot for this key counts as loaded, and no request is sent. The default
            // flags decide the key and are passed unchanged to the load.
            if (ctvCache.GetData(ccKey, balanceKey) == null)
            {
                return LoadCOATreeCore(dateFrom, dateUntil, defLoadCOAMonthsBalance, defLoadCOAPlainBalance, !defLoadCOAMirrorsBalance, clientFID);
            }
            else
            {
                return TzCommandError.OK;
            }
        }

        /// <summary>
        /// Метод реализует извлечение сальдо позиции плана счетов по ее коду за период.
        /// </summary>
        /// <param name="code">Код позиции плана счетов.</param>
        /// <param name="dateFrom">Дата начала диапазона.</param>
        /// <param name="dateUntil">Дата конца диапазона.</param>
        /// <param name="balance">Сальдо в учетной валюте.</param>
        /// <param name="balanceFC">Сальдо в иностранной валюте.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError GetCOABalanceByCodeAndDates(string code, DateTime dateFrom, DateTime dateUntil, out decimal balance, out decimal balanceFC)
        {
            int clientFID = -1;
            balance = 0;
            balanceFC = 0;
            // The tree is loaded for the current client before searching, and a load failure is
            // returned as it is.
            TzCommandError res = LoadCOATreeByDates(dateFrom, dateUntil, clientFID);
            if (res != TzCommandError.OK)
                return res;

            var cti = FindCOAItem(code, dateFrom, dateUntil, clientFID);
            // The first item with the code supplies both balances; BalanceCF goes into balanceFC.
            if (cti != null)
            {
                balance = cti.Balance;
                balanceFC = cti.BalanceCF;
            }
            else
            {
                // An unknown code gives INVALID_INPUT_PARAMETR, with both outputs left at 0.
                return TzCommandError.INVALID_INPUT_PARAMETR;
            }
            return TzCommandError.OK;
        }

        #endregion

        #region Report and Report Job

        /// <summary>
        /// Метод реализует загрузку списка отчетов. <se cref="List<Report>"/>.
        /// </summary>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadReports()
        {
            TzCommandError para = TzCommandError.OK;
            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_REPORT_GET_LIST))
                {
                    DataTable dtReports = sendQuery.DS.Tables.Add("Report");
                    dtReports.Columns.Add("reportType", typeof(int));
                    dtReports.Columns.Add("reportGroup", typeof(int));

                    // Убираем отчеты, которые больше не доступны, захардкоженные на сервере
                    DataRow dr = dtReports.NewRow();
                    dr["reportGroup"] = (int)ReportGroup.None;
                    dr["reportType"] = Int32.MaxValue;
                    dtReports.Rows.Add(dr);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            DataTable dt = readQuery.DS.Tables["Report"];
                            // The list is replaced only on an OK reply.
                            reportList.Clear();

                            foreach (DataRow reportRow in dt.Rows)
                            {
                                Report report = new Report();
                                report.Import(reportRow);
                                reportList.Add(report);
                            }
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadReports", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует загрузку списка работ по отчетам. <se cref="List<ReportJop>"/>.
        /// </summary>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadReportJobs()
        {
            TzCommandError para = TzCommandError.OK;
            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_REPORT_COLLECTION_GET_LIST))
                {
                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            // Jobs come from the ReportCollection table.
                            DataTable dt = readQuery.DS.Tables["ReportCollection"];
                            reportJobList.Clear();

                            foreach (DataRow reportRow in dt.Rows)
                            {
                                ReportJob reportJob = new ReportJob();
                                reportJob.Import(reportRow);
                                reportJobList.Add(reportJob);
                            }
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadReportJobs", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует форматирование и вывод отчета в соотвествии с типом в файл.
        /// </summary>
        /// <param name="report">Экземпляр отчета.</param>
        /// <param name="fileType">Тип составного файла. Расширение файла определено при его создании.</param>
        /// <param name="filePath">Путь для экспорта.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError PrintReport(IReport report, int fileType, string filePath)
        {
            // No filter: only the report ID is sent.
            return this.PrintReportFilter(report, null, fileType, filePath);
        }

        /// <summary>
        /// Builds the Report table, converts an optional filter into its concrete filter table, and
        /// hands both to the private PrintReport. Interface checks run in the order written and the
        /// first match wins, so a filter implementing several interfaces gets the earliest listed
        /// type. A filter matching none gets the base filter.
        /// </summary>
        public TzCommandError PrintReportFilter(IReport report, IReportFilter reportFilter, int fileType, string filePath)
        {
            DataTable dtMain = new DataTable("Report");
            dtMain.Columns.Add("reportID", typeof(Guid));
            dtMain.Columns.Add("reportFilterFID", typeof(int));
            // The filter ID is always sent as -1; filter values travel in the separate filter
            // table.
            dtMain.Rows.Add(new object[] { report.ID, -1 });

            DataTable dtFilter = null;
            if (reportFilter != null)
            {
                TzReportFilter_Base filterConcrete = new TzReportFilter_Base(-1, string.Empty);
                if (reportFilter is ICOABasedReportFilter)
                {
                    filterConcrete = new TzReportFilter_Coa(-1, string.Empty);
                }
                else if (reportFilter is IVATControlReportFilter)
                {
                    filterConcrete = new TzReportFilter_VATControl(-1, string.Empty);
                }
                else if (reportFilter is IVATOfficialReportFilter)
                {
                    filterConcrete = new TzReportFilter_VATOfficial(-1, string.Empty);
                }
                else if (reportFilter is IAccountStatementReportFilter)
                {
                    filterConcrete = new TzReportFilter_AccountStatement(-1, string.Empty);
                }
                else if (reportFilter is IAccountStatementCostCenterReportFilter)
                {
                    filterConcrete = new TzReportFilter_AccountStatement_CostCenter(-1, string.Empty);
                }
                else if (reportFilter is IAccountStatementBudgetReportFilter)
                {
                    filterConcrete = new TzReportFilter_AccountStatement_Budget(-1, string.Empty);
                }
                else if (reportFilter is ITransactionListReportFilter)
                {
                    filterConcrete = new TzReportFilter_TransactionList(-1, string.Empty);
                }

                // The caller's filter properties are copied onto the concrete object, which then
                // produces the table sent with the request.
                TzIxtaVikHelper.CopyPropertiesTo(reportFilter, filterConcrete, false);
                dtFilter = filterConcrete.GetReportFilter();
            }

            return this.PrintReport(dtMain, dtFilter, fileType, filePath);
        }

        /// <summary>
        /// Метод реализует форматирование и вывод составного отчета в соотвествии с типом в файл.
        /// </summary>
        /// <param name="reportJop">Работа по составному отчету <see cref="ReportJop"/>.</param>
        /// <param name="fileType">Тип составного файла. Расширение файла определено при его создании.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError PrintReportJob(IReportJob reportJob, int fileType, string filePath)
        {
            DataTable dtMain = new DataTable("ReportCollection");
            dtMain.Columns.Add("reportCollectionID", typeof(int));
            // A report job is identified only by its ID, and no filter is sent.
            dtMain.Rows.Add(new object[] { reportJob.ID });

            return this.PrintReport(dtMain, null, fileType, filePath);
        }

        #endregion

        #region User Account

        /// <summary>
        /// Метод реализует загрузку всех пользователей.
        /// </summary>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadUserAccounts()
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_USER_GET_ALL))
                {
                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            // Users are keyed by login, case-insensitively. The reply must also
                            // carry a UserGroup table.
                            DataTable dtUsers = readQuery.DS.Tables["UserAccount"];
                            userList.Clear();
                            hashUsers.Clear();
                            foreach (DataRow dr in dtUsers.Rows)
                            {
                                UserAccount ua = new UserAccount();
                                ua.Import(dr);
                                userList.Add(ua);
                                hashUsers.Add(ua.Login, ua);
                            }

                            DataTable dtUserGroups = readQuery.DS.Tables["UserGroup"];
                            userGroupList.Clear();
                            foreach (DataRow dr in dtUserGroups.Rows)
                            {
                                UserGroup group = new UserGroup();
                                group.Import(dr);
                                userGroupList.Add(group);
                            }
                        }

                        return para;
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadUserAccounts", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует сохранение пользователя в БД.
        /// </summary>
        /// <param name="user">Пользователь.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError SaveUserAccount(UserAccount user)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_USER_SAVE))
                {
                    DataTable dt = user.ExportToDataTable();
                    sendQuery.DS.Tables.Add(dt);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            dt = readQuery.DS.Tables["UserAccount"];
                            user.Import(dt.Rows[0]);

                            // The saved object is added to the cache only for a login not yet
                            // cached; an existing cached instance is left as it was.
                            if (!hashUsers.ContainsKey(user.Login))
                            {
                                userList.Add(user);
                                hashUsers.Add(user.Login, user);
                            }
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SaveUserAccount", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует удаление пользователя из БД.
        /// </summary>
        /// <param name="user">Пользователь.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError DeleteUserAccount(IUserAccount user)
        {
            TzCommandError para = TzCommandError.OK;
            try
            {
                // The as cast yields null for other IUserAccount implementations. The export then
                // throws, giving INTERNAL_API_EXCEPTION.
                var ua = user as UserAccount;

                using (Query sendQuery = new Query(TzCommand.CMD_USER_DELETE))
                {
                    DataTable dt = ua.ExportToDataTable("userID");
                    sendQuery.DS.Tables.Add(dt);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            // On success the object gets ID -1 and is removed from both list and
                            // dictionary.
                            ua.ID = -1;
                            if (userList.Contains(ua))
                                userList.Remove(ua);

                            if (hashUsers.ContainsKey(user.Login))
                                hashUsers.Remove(user.Login);
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.DeleteUserAccount", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует поиск пользователя в БД по имени пользователя.
        /// </summary>
        /// <param name="login">Имя пользователя.</param>
        /// <returns>Метод возвращает найденный экземпляр класса UserAccount <see cref="UserAccount"/>. Либо вернет Null при отсутствии соответствия.</returns>
        public UserAccount FindUserAccount(string login)
        {
            // Lazy load, then a case-insensitive lookup by login.
            if (hashUsers.Count == 0) LoadUserAccounts();
            if (hashUsers.ContainsKey(login)) return hashUsers[login];
            return null;
        }

        /// <summary>
        /// Метод реализует загрузку данных вошедшего в диспетчер пользователя или другого пользователя.
        /// </summary>
        /// <param name="user">Пользователь <see cref="UserAccount"/></param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadUserProfile(IUserAccount user = null)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                // Without an argument, the logged-in user is refreshed.
                if (user == null) user = userAccount;

                using (Query sendQuery = new Query(TzCommand.CMD_USER_GET))
                {
                    DataTable dt = sendQuery.DS.Tables.Add("UserAccount");
                    dt.Columns.Add("userID", typeof(int));
                    DataRow dr = dt.NewRow();
                    dr["userID"] = user.ID;
                    dt.Rows.Add(dr);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            dt = readQuery.DS.Tables["UserAccount"];
                            var ua = user as UserAccount;
                            // Imports into the given object. A new login is added to the cache,
                            // which can put the logged-in user object into userList.
                            ua.Import(dt.Rows[0]);
                            if (!hashUsers.ContainsKey(user.Login))
                            {
                                userList.Add(ua);
                                hashUsers.Add(user.Login, ua);
                            }

                        }

                        return para;
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadUserProfile", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует сохранение данных пользователя Диспетчера.
        /// </summary>
        /// <param name="user">Пользователь <see cref="UserAccount"/></param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError SaveUserProfile(UserAccount user = null)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                // Defaults to the logged-in user.
                if (user == null) user = userAccount;

                using (Query sendQuery = new Query(TzCommand.CMD_USER_PROFILE_SAVE))
                {
                    DataTable dt = user.ExportToDataTable();
                    sendQuery.DS.Tables.Add(dt);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            dt = readQuery.DS.Tables["UserAccount"];
                            user.Import(dt.Rows[0]);

                            // When the saved user has the logged-in user's ID but is a different
                            // object, its data is also copied into userAccount.
                            if (this.UserAccount.ID == user.ID) this.UserAccount.Import(user);

                            if (!hashUsers.ContainsKey(user.Login))
                            {
                                userList.Add(user);
                                hashUsers.Add(user.Login, user);
                            }
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SaveUserProfile", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует сохранение пользовательских настроек приложения.
        /// </summary>
        /// <param name="applicationID">ID приложения.</param>
        /// <param name="settings">Настройка.</param>
        /// <param name="user">Пользователь <see cref="UserAccount"/></param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError SaveUserCustomSettings(string applicationID, string settings, IUserAccount user = null)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                // Defaults to the logged-in user. The user ID is sent together with the
                // application ID and the settings text.
                if (user == null) user = this.userAccount;
                UserAccount ua = (UserAccount)user;

                using (Query sendQuery = new Query(TzCommand.CMD_USER_SET_CS))
                {
                    DataTable dtUserAccount = new DataTable("UserAccount");
                    dtUserAccount.Columns.Add("userID", typeof(int));
                    dtUserAccount.Columns.Add("applicationID", typeof(string));
                    dtUserAccount.Columns.Add("settings", typeof(string));
                    sendQuery.DS.Tables.Add(dtUserAccount);

                    dtUserAccount.Rows.Add(new object[] { user.ID, applicationID, settings });

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SaveUserCustomSettings", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }

        }

        /// <summary>
        /// Метод реализует получение пользовательских настроек приложения.
        /// </summary>
        /// <param name="applicationID">ID приложения.</param>
        /// <param name="settings">Настройка.</param>
        /// <param name="user">Пользователь <see cref="UserAccount"/></param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError GetUserCustomSettings(string applicationID, out string settings, IUserAccount user = null)
        {
            TzCommandError para = TzCommandError.OK;
            // Empty unless the reply is OK. A null settings value becomes an empty string through
            // ToString.
            settings = string.Empty;

            try
            {
                if (user == null) user = this.userAccount;
                UserAccount ua = (UserAccount)user;

                using (Query sendQuery = new Query(TzCommand.CMD_USER_CS_GET))
                {
                    DataTable dtUserAccount = new DataTable("UserAccount");
                    dtUserAccount.Columns.Add("userID", typeof(int));
                    dtUserAccount.Columns.Add("applicationID", typeof(string));
                    sendQuery.DS.Tables.Add(dtUserAccount);

                    dtUserAccount.Rows.Add(new object[] { user.ID, applicationID });

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            dtUserAccount = readQuery.DS.Tables["UserAccount"];
                            settings = dtUserAccount.Rows[0]["settings"].ToString();
                        }
                    }
                }

                return para;               
            }
            catch(Exception ex)
            {
                OnExceptionCatched("TzClientManager.GetUserCustomSettings", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;                
            }
        }

        /// <summary>
        /// Метод реализует смену текущим пользователем своего только своего пароля.
        /// </summary>
        /// <param name="oldPassword">Старый пароль пользователя.</param>
        /// <param name="newPassword">Новый пароль пользователя.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError ChangeUserPassword(string oldPassword, string newPassword)
        {
            try
            {
                // The profile is reloaded first, so the saved object holds current server data
                // besides the password fields.
                TzCommandError para = LoadUserProfile(userAccount);
                if (para != TzCommandError.OK) return para;

                // The profile save carries the old password, the new password twice, and the
                // changePassword flag.
                userAccount.Password = oldPassword;
                userAccount["passwordNew"] = newPassword;
                userAccount["passwordConfirm"] = newPassword;
                userAccount["changePassword"] = true;

                return SaveUserProfile(userAccount);
            }
            catch (Exception)
            {
                // Exceptions become INTERNAL_API_EXCEPTION without a call to OnExceptionCatched.
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
            finally
            {
                // Runs after every outcome, so the password texts do not remain on userAccount.
                userAccount.Password = null;
                userAccount["passwordNew"] = null;
                userAccount["passwordConfirm"] = null;
                userAccount["changePassword"] = null;
            }
        }

        #endregion

        #region Client

        /// <summary>
        /// Метод реализует назначение диапазона номеров документов для enum NumRangeDefValue.SalesInvoice, NumRangeDefValue.PurchaseInvoice, NumRangeDefValue.Transaction, NumRangeDefValue.PaymentOrder.
        /// </summary>
        /// <param name="numRange">Диапазон номеров, который будет применен.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError SetDefaultNumRange(INumRange numRange)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_NUMRANGE_SET_DEF))
                {
                    DataTable dtIsDefault = sendQuery.DS.Tables.Add("IsDefault");
                    dtIsDefault.Columns.Add("defEnum", typeof(int));
                    dtIsDefault.Columns.Add("defTable", typeof(int));
                    dtIsDefault.Columns.Add("defValue", typeof(int));
                    DataRow newRecord = dtIsDefault.NewRow();

                    // The request always names the same default slot and type; only the range ID
                    // comes from the argument.
                    newRecord["defEnum"] = (int)NumRangeDefEnum.DefaultForCustTrans;
                    newRecord["defTable"] = (int)NumRangeDefType.Transaction;

                    newRecord["defValue"] = numRange.ID;
                    dtIsDefault.Rows.Add(newRecord);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            // Locally, only the chosen range keeps IsDefault true, and all others
                            // in the list are set to false.
                            foreach (NumRange item in this.NumRanges)
                            {
                                item.IsDefault = (item.ID == numRange.ID);
                            }
                        }
                    }
                }
                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SetDefaultNumRange", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует создание нового глобального клиента.
        /// </summary>
        /// <param name="client">Новый глобальный клиент.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError NewClient(IClient client)
        {
            TzCommandError para = TzCommandError.OK;
            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_CLIENT_NEW))
                {
                    // Must be a Client; otherwise the null from the as cast makes the export
                    // throw.
                    var cli = client as Client;

                    DataTable dtClient = cli.ExportToDataTable();
                    sendQuery.DS.Tables.Add(dtClient);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            dtClient = readQuery.DS.Tables[cli.TableName];
                            DataRow dr = dtClient.Rows[0];
                            cli.Import(dr);
                            // Added to clientList only. The client maps are not updated, so
                            // FindClient and requests that look up the GUID by this ID fail until
                            // the client structure is reloaded.
                            clientList.Add(cli);
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.NewClient", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует сохранение параметров глобального клиента в БД.
        /// </summary>
        /// <param name="client">Глобальный клиент.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError SaveClient(IClient client)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_CLIENT_SAVE))
                {
                    Client cli = client as Client;

                    DataTable dtClient = cli.ExportToDataTable();
                    sendQuery.DS.Tables.Add(dtClient);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            // The reply table is found under the entity's own table name.
                            dtClient = readQuery.DS.Tables[cli.TableName];
                            DataRow dr = dtClient.Rows[0];
                            cli.Import(dr);
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SaveClient", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует удаление клиента.
        /// </summary>
        /// <param name="client">Клиент КИ.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError DeleteClient(IClient client)
        {
            TzCommandError para = TzCommandError.OK;
            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_CLIENT_DELETE))
                {
                    var cli = client as Client;

                    // removeDMS is set on the caller's object and exported together with the ID.
                    cli.removeDMS = true;
                    DataTable dtClient = cli.ExportToDataTable("clientID", "removeDMS");
                    sendQuery.DS.Tables.Add(dtClient);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            // After success the object gets ID -1 and leaves clientList, while
                            // dictIdClients still holds it under its old ID.
                            cli.ID = -1;
                            clientList.Remove(cli);
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.DeleteClient", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion

        #region Fiscal Year

        /// <summary>
        /// Метод реализует загрузку списка всех фиск. лет клиента.
        /// <see cref="Client.FiscalYears"/>
        /// </summary>
        /// <param name="client">Клиент фиск. года.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError LoadFiscalYears(IClient client)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_FY_GET))
                {
                    // The client is identified by its clientID column.
                    DataTable dtClient = (client as Client).ExportToDataTable("clientID");
                    sendQuery.DS.Tables.Add(dtClient);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            // The list on the passed client is replaced after an OK reply.
                            client.FiscalYears.Clear();
                            DataTable dt = readQuery.DS.Tables["FiscalYear"];
                            foreach (DataRow dr in dt.Rows)
                            {
                                FiscalYear fy = new FiscalYear();
                                fy.Import(dr);
                                client.FiscalYears.Add(fy);
                            }
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadFiscalYears", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует создание нового фиск. года.
        /// </summary>
        /// <param name="fy">Фиск. год.</param>
        /// <param name="isCopyNumRanges">Копировать ли диапазоны номеров документов.</param>
        /// <param name="isResetNumRanges">Сбрасывать ли диапазоны номеров документов.</param>
        /// <param name="copyBudgetType">Копировать ли бюджет и каким образом.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError NewFiscalYear(IFiscalYear fy, bool isCopyNumRanges, bool isResetNumRanges, CopyBudgetType copyBudgetType)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_FY_NEW))
                {
                    FiscalYear newFY = fy as FiscalYear;

                    DataTable dtFY = newFY.ExportToDataTable();
                    sendQuery.DS.Tables.Add(dtFY);

                    DataTable dtWizardSettings = sendQuery.DS.Tables.Add("FiscalYearWizardSettings");
                    dtWizardSettings.Columns.Add("copyNumRange", typeof(bool));
                    dtWizardSettings.Columns.Add("resetNumRange", typeof(bool));
                    dtWizardSettings.Columns.Add("copyBudgetKind", typeof(int));
                    dtWizardSettings.Columns.Add("copyBudget", typeof(bool));
                    DataRow dr = dtWizardSettings.NewRow();
                    dr["copyNumRange"] = isCopyNumRanges;
                    dr["resetNumRange"] = isResetNumRanges;
                    dr["copyBudgetKind"] = (int)copyBudgetType;
                    // copyBudget is derived from the kind: NotCopy gives false, and any other kind
                    // gives true.
                    dr["copyBudget"] = copyBudgetType == CopyBudgetType.NotCopy ? false : true;
                    dtWizardSettings.Rows.Add(dr);


                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            dtFY = readQuery.DS.Tables[newFY.TableName];
                            DataRow row = dtFY.Rows[0];
                            newFY.Import(row);
                            // The new year is added to the current client's list, whichever client
                            // it belongs to.
                            this.client.FiscalYears.Add(newFY);
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.NewFiscalYear", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует сохранение параметров фиск. года.
        /// </summary>
        /// <param name="fy">Фиск. год.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError SaveFiscalYear(IFiscalYear fy)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_FY_SAVE))
                {
                    FiscalYear fyear = fy as FiscalYear;

                    DataTable dtFY = fyear.ExportToDataTable();
                    sendQuery.DS.Tables.Add(dtFY);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            dtFY = readQuery.DS.Tables[fyear.TableName];
                            DataRow row = dtFY.Rows[0];
                            // The caller's object takes on the server version.
                            fyear.Import(row);
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SaveFiscalYear", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует удаление фиск. года.
        /// </summary>
        /// <param name="fy">Фиск. год.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError DeleteFiscalYear(IFiscalYear fy)
        {
            TzCommandError para = TzCommandError.OK;
            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_FY_DELETE))
                {
                    FiscalYear fyear = fy as FiscalYear;

                    DataTable dtFY = fyear.ExportToDataTable("fiscalYearID");
                    sendQuery.DS.Tables.Add(dtFY);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            // On success the object gets ID -1 and is removed from the current
                            // client's list.
                            fyear.ID = -1;
                            client.FiscalYears.Remove(fyear);
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.DeleteFiscalYear", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion

        /// <summary>
        /// Метод реализует извлечение всех проводок по счету
        /// </summary>
        /// <param name="accountID">ID счета Изолиента.</param>
        /// <param name="dateFrom">Диапазон dateForm проводок.</param>
        /// <param name="dateUntil">Диапазон dateUntil проводок.</param>
        /// <param name="AccountPostings">Проводки.<se cref="List<BalancePosting>"/></param>
        public TzCommandError GetAccountPostings(int accountID, DateTime dateFrom, DateTime dateUntil, out List<BalancePosting> AccountPostings)
        {
            TzCommandError res = TzCommandError.OK;

            // Created before the request, so the out list is never null. After an exception it may
            // hold the rows read so far.
            AccountPostings = new List<BalancePosting>();

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_COA_ACCOUNT_SEARCH_POSTING))
                {
                    DataTable search = sendQuery.DS.Tables.Add("Search");
                    search.Columns.Add("accountID", typeof(int));
                    search.Columns.Add("dateFrom", typeof(DateTime));
                    search.Columns.Add("dateUntil", typeof(DateTime));
                    search.Columns.Add("setDefault", typeof(bool));
                    DataRow dr = search.NewRow();
                    dr["accountID"] = accountID;
                    dr["dateFrom"] = dateFrom;
                    dr["dateUntil"] = dateUntil;
                    // setDefault is always sent as false.
                    dr["setDefault"] = false;
                    search.Rows.Add(dr);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        res = readQuery.Result;
                        if (res == TzCommandError.OK)
                        {
                            DataTable dt = readQuery.DS.Tables["Posting"];
                            foreach (DataRow drr in dt.Rows)
                            {
                                BalancePosting posting = new BalancePosting();

                                // Each null column maps to a fixed fallback: -1 for numbers and
                                // IDs, an empty string for text, DateTime.MinValue for dates, 0
                                // for amounts, false for flags and Guid.Empty for the transaction.
                                posting.TransactionFID = drr.IsNull("TransactionFID") ? Guid.Empty : (Guid)drr["TransactionFID"];
                                posting.DocNum = drr.IsNull("docNum") ? -1 : (int)drr["docNum"];
                                posting.DocDate = drr.IsNull("docDate") ? DateTime.MinValue : (DateTime)drr["docDate"];
                                posting.Text = drr.IsNull("text") ? String.Empty : (string)drr["text"];
                                posting.ContraAccountCode = drr.IsNull("contraAccount") ? String.Empty : (string)drr["contraAccount"];
                                posting.DebitAmount = drr.IsNull("debitAmount") ? 0 : (decimal)drr["debitAmount"];
                                posting.CreditAmount = drr.IsNull("creditAmount") ? 0 : (decimal)drr["creditAmount"];
                                posting.VatAmount = drr.IsNull("vatAmount") ? 0 : (decimal)drr["vatAmount"];
                                posting.VatCode = drr.IsNull("vatCode") ? String.Empty : (string)drr["vatCode"];
                                posting.VatPercent = drr.IsNull("vatPercent") ? 0 : (decimal)drr["vatPercent"];
                                posting.Balance = drr.IsNull("balance") ? 0 : (decimal)drr["balance"];
                                posting.CurrencyCode = drr.IsNull("currencyCode") ? String.Empty : (string)drr["currencyCode"];
                                posting.FcAmount = drr.IsNull("fcAmount") ? 0 : (decimal)drr["fcAmount"];
                                posting.ExchangeRate = drr.IsNull("exchangeRate") ? 0 : (decimal)drr["exchangeRate"];
                                posting.DebitFcAmount = drr.IsNull("debitFcAmount") ? 0 : (decimal)drr["debitFcAmount"];
                                posting.CreditFcAmount = drr.IsNull("creditFcAmount") ? 0 : (decimal)drr["creditFcAmount"];
                                posting.BalanceFC = drr.IsNull("balanceFC") ? 0 : (decimal)drr["balanceFC"];
                                posting.PartyNum = drr.IsNull("partyNum") ? -1 : (int)drr["partyNum"];
                                posting.PartyName = drr.IsNull("partyName") ? string.Empty : (string)drr["partyName"];
                                posting.InvoiceNum = drr.IsNull("invoiceNum") ? -1 : (int)drr["invoiceNum"];
                                posting.FreeInvoiceNum = drr.IsNull("freeInvoiceNum") ? string.Empty : (string)drr["freeInvoiceNum"];
                                posting.CostCenterCode = drr.IsNull("costCenterCode") ? string.Empty : (string)drr["costCenterCode"];
                                posting.UserName = drr.IsNull("userName") ? String.Empty : (string)drr["userName"];
                                posting.ModifyDate = drr.IsNull("modifyDate") ? DateTime.MinValue : (DateTime)drr["modifyDate"];
                                posting.IsCFPosting = drr.IsNull("isCFPosting") ? false : (bool)drr["isCFPosting"];
                                posting.VatFID = drr.IsNull("vatFID") ? -1 : (int)drr["vatFID"];
                                posting.CurrencyFID = drr.IsNull("currencyFID") ? -1 : (int)drr["currencyFID"];
                                posting.PostingTypeFID = drr.IsNull("postingTypeFID") ? -1 : (int)drr["postingTypeFID"];
                                posting.IsInCostCenterTransaction = drr.IsNull("isInCostCenterTransaction") ? false : (bool)drr["isInCostCenterTransaction"];

                                AccountPostings.Add(posting);
                            }
                        }
                    }
                }
                return res;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.GetAccountPostings", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Метод реализует сохранение счета клиента в БС.
        /// </summary>
        /// <param name="coaTreeView">Счет клиента.</param>
        /// <returns>Возвращает результат операции метода.</returns>
        public TzCommandError SaveCOATreeView(ICOATreeView coaTreeView)
        {
            TzCommandError para = TzCommandError.OK;

            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_COA_TREEITEM_SAVE))
                {
                    // The exported table must already contain the columns coaTreeViewID_Src,
                    // coaTreeViewID_Dst and action; otherwise the assignments throw and
                    // INTERNAL_API_EXCEPTION is returned.
                    DataTable dtCoaTreeView = (coaTreeView as COATreeView).ExportToDataTable();
                    // The source is the item's own ID and the destination its parent, with action
                    // set to false.
                    dtCoaTreeView.Rows[0]["coaTreeViewID_Src"] = coaTreeView.ID;
                    dtCoaTreeView.Rows[0]["coaTreeViewID_Dst"] = coaTreeView.ParentID;
                    dtCoaTreeView.Rows[0]["action"] = false;
                    sendQuery.DS.Tables.Add(dtCoaTreeView);

                    // A separate Assignment row carries the five linked IDs.
                    DataTable dtAssignment = new DataTable("Assignment");
                    dtAssignment.Columns.Add("capitalPartnerFID", typeof(int));
                    dtAssignment.Columns.Add("privatePartnerFID", typeof(int));
                    dtAssignment.Columns.Add("liquidityGroupFID", typeof(int));
                    dtAssignment.Columns.Add("depreciationFID", typeof(int));
                    dtAssignment.Columns.Add("interestFID", typeof(int));
                    DataRow dr = dtAssignment.NewRow();
                    dr["capitalPartnerFID"] = coaTreeView.CapitalPartnerFID;
                    dr["privatePartnerFID"] = coaTreeView.PrivatePartnerFID;
                    dr["liquidityGroupFID"] = coaTreeView.LiquidityGroupFID;
                    dr["depreciationFID"] = coaTreeView.DepreciationFID;
                    dr["interestFID"] = coaTreeView.InterestFID;
                    dtAssignment.Rows.Add(dr);

                    sendQuery.DS.Tables.Add(dtAssignment);

                    // The account table is sent only when an account is attached.
                    if (coaTreeView.Account != null)
                    {
                        DataTable dtAccount = (coaTreeView.Account as Account).ExportToDataTable();
                        sendQuery.DS.Tables.Add(dtAccount);
                    }
                    
                    // The reply is not imported and no cache is reset, so cached trees keep the
                    // old item until they are reloaded.
                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            return para;
                        }
                        else
                        {
                            return para;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SaveCOATreeView", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #region ReportLanguage

        /// <summary>
        /// Метод реализует назначение языка интерфейса отчетов.
        /// </summary>
        /// <param name="repLanguage">Язык интерфейса отчетов.</param>
        /// <returns>Возвращает результат операции метода</returns>
        public TzCommandError SetRepLanguage(RepLanguage repLanguage)
        {
            TzCommandError para = TzCommandError.OK;
            try
            {
                using (Query sendQuery = new Query(TzCommand.CMD_G_SET_REP_LANG))
                {
                    DataTable dtCurrent = sendQuery.DS.Tables.Add("Global");
                    dtCurrent.Columns.Add("currRepLanguageFID", typeof(int));
                    DataRow dr = dtCurrent.NewRow();
                    // Only the language ID is sent, in a table named Global.
                    dr["currRepLanguageFID"] = repLanguage.ID;
                    dtCurrent.Rows.Add(dr);

                    using (Query readQuery = ProcessQuery(sendQuery))
                    {
                        para = readQuery.Result;
                        if (para == TzCommandError.OK)
                        {
                            // Copied into the existing repLanguage object, so references to it see
                            // the change.
                            this.repLanguage.Import(repLanguage);
                        }
                    }
                }

                return para;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.SetRepLanguage", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        #endregion

        #region FormulaReport

        /// <summary>
        /// Loads the formula report tree of one client and stores each row in frCache under its
        /// frTreeViewID. Zero or a negative clientFID means the current client.
        /// </summary>
        private TzCommandError LoadFrTree(int clientFID = -1)
        {
            TzCommandError res = TzCommandError.OK;

            try
            {
                if (clientFID <= 0)
                    clientFID = client.ID;

                using (Query q = new Query(TzCommand.CMD_FR_GET_TREE))
                {
                    DataTable dt = q.DS.Tables.Add("FrTreeView");
                    dt.Columns.Add("clientFID", typeof(int));
                    dt.Columns.Add("clientGUID", typeof(Guid));
                    dt.Rows.Add(dt.NewRow());
                    dt.Rows[0]["clientFID"] = clientFID;
                    dt.Rows[0]["clientGUID"] = dictIdClients[clientFID].GUID;
                    using (Query rq = ProcessQuery(q))
                    {
                        res = rq.Result;

                        if (res == TzCommandError.OK)
                        {
                            DataTable dtFrTreeView = rq.DS.Tables["FrTreeView"];

                            var ccKey = new ClientKey(clientFID);
                            // The client's slot is reset only after an OK reply.
                            frCache.ResetCache(ccKey);

                            foreach (DataRow dr in dtFrTreeView.Rows)
                            {
                                frCache.AddData(dr, ccKey, new DataRowKey("frTreeViewID", dr));
                            }
                        }
                    }
                }

                return res;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadFrTree", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Loads the data table that formulas read for one client and period, storing the whole
        /// table as one entry.
        /// </summary>
        private TzCommandError LoadFrTreeData(DateTime dateFrom, DateTime dateUntil, int clientFID = -1)
        {
            TzCommandError res = TzCommandError.OK;

            try
            {
                if (clientFID <= 0)
                    clientFID = client.ID;

                using (Query q = new Query(TzCommand.CMD_FR_GET))
                {
                    DataTable dt = q.DS.Tables.Add("FrTree");
                    // This request names the column clientID, unlike the clientFID used by the
                    // other requests.
                    dt.Columns.Add("clientID", typeof(int));
                    dt.Columns.Add("clientGUID", typeof(Guid));
                    dt.Columns.Add("dateFrom", typeof(DateTime));
                    dt.Columns.Add("dateUntil", typeof(DateTime));
                    dt.Rows.Add(dt.NewRow());
                    dt.Rows[0]["clientID"] = clientFID;
                    dt.Rows[0]["clientGUID"] = dictIdClients[clientFID].GUID;
                    dt.Rows[0]["dateFrom"] = dateFrom;
                    dt.Rows[0]["dateUntil"] = dateUntil;

                    using (Query rq = ProcessQuery(q))
                    {
                        res = rq.Result;

                        if (res == TzCommandError.OK)
                        {
                            DataTable dtData = rq.DS.Tables["COATreeView"];

                            var ccKey = new ClientKey(clientFID);
                            var datesKey = new DatesKey(dateFrom, dateUntil);

                            // The period's slot is reset, and then the whole table is stored under
                            // its own key.
                            frDataCache.ResetCache(ccKey, datesKey);
                            frDataCache.AddData(dtData, ccKey, datesKey, new DataTableKey(dtData));
                        }
                    }
                }

                return res;
            }
            catch (Exception ex)
            {
                OnExceptionCatched("TzClientManager.LoadFrTreeData", ex);
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        /// <summary>
        /// Evaluates the formula of the tree item whose tree name and item name match, over the
        /// data for the given period. The tree is loaded once per client, the data once per client
        /// and period. Returns INVALID_INPUT_PARAMETR when nothing matches and FCR_FOUND_MORE_ONE
        /// when several do, and value stays 0 on every failure.
        /// </summary>
        public TzCommandError GetFrValueByNameDatesAndClient(string treeName, string name, DateTime dateFrom, DateTime dateUntil, out decimal value, out string message, int clientFID = -1)
        {
            value = 0;
            message = String.Empty;

            try
            {
                if (clientFID <= 0)
                    clientFID = client.ID;

                TzCommandError res;

                IKey ccKey = new ClientKey(clientFID);
                IKey datesKey = new DatesKey(dateFrom, dateUntil);

                // The tree slot does not depend on dates, so a tree loaded once stays in use for
                // every period until the caches are cleared.
                if (frCache.GetData(ccKey) == null)
                {
                    res = LoadFrTree(clientFID);
                    if (res != TzCommandError.OK)
                        return res;
                }

                if (frDataCache.GetData(ccKey, datesKey) == null)
                {
                    res = LoadFrTreeData(dateFrom, dateUntil, clientFID);
                    if (res != TzCommandError.OK)
                        return res;
                }

                var ret = frCache.FindFilterData(new FRFilter(treeName, name), ccKey);
                // No match means the names do not identify an item.
                if (0 == ret.Length)
                    return TzCommandError.INVALID_INPUT_PARAMETR;

                // Several matches are rejected rather than picking one.
                if (ret.Length > 1)
                    return TzCommandError.FCR_FOUND_MORE_ONE;

                // The script manager reads values through a methods provider bound to the period's
                // data table, and message receives the script's own text.
                var sm = new TzScriptManagerPolish();
                sm.MethodsProvider = new MethodsProvider_FCR(frDataCache.GetData(ccKey, datesKey, new BaseKey("COATreeView")) as DataTable);
                value = sm.Execute(((DataRow)ret[0])["formulaString"].ToString(), out message);

                return TzCommandError.OK;
            }
            catch (Exception)
            {
                // Exceptions become INTERNAL_API_EXCEPTION without a call to OnExceptionCatched,
                // with value left at 0.
                return TzCommandError.INTERNAL_API_EXCEPTION;
            }
        }

        public string GetErrorMessage(TzCommandError err)
        {
            // Returns the enum name of the code; an undefined value prints as its number.
            return err.ToString();
        }

        #endregion

        #endregion

        #endregion

        /// <summary>
        /// Imports the first UserFiscalYear row into the shared defaults when the table is present;
        /// replies without that table leave the defaults unchanged.
        /// </summary>
        private void FillDefaultsFromUserFiscalYear(DataSet ds)
        {
            DataTable dtUserFiscalYear = ds.Tables["UserFiscalYear"];

            if (dtUserFiscalYear != null && dtUserFiscalYear.Rows.Count > 0)
            {
                defaults.Import(dtUserFiscalYear.Rows[0]);
            }
        }
    }
}
