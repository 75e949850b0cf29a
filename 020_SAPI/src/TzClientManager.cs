/*
 * Keeps the state of one logged-in session: the list of accounting clients, the current client
 * with its fiscal years and VAT periods, the number ranges, report languages and many per-client
 * lookup lists and caches. After a successful login or relogin, OnLoadGlobalClientsProcessing
 * rebuilds the clients and their children from the reply's DataSet and picks the current client.
 * OnSystemQuery handles pushed server commands: it refreshes clients, asks for a client password
 * and answers with a response query, clears caches on request, or hands device-code and
 * interactive-auth requests to their helpers. In GUI mode, Init and Done attach and detach a
 * shared form key handler that opens debug tools. FillVatCodes groups loaded VAT codes into
 * periods by start date.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelvaTor.ControlSource;
using PelriDor;
using DradaVel;
using DradaVel.DataCache;
using DradaVel.SAPI.Internal;
using IxtaVik;
using IxtaVik.Shared.Types.ClientCommands;


namespace PelvaTor
{
    [Guid("13C18C2F-F346-4491-AD8E-E77731ABB409")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    public partial class TzClientManager :
        TzBaseClientManager, IClientQueryManager
    {
        /// <summary>
        /// Gives callers the base-class view of this same instance.
        /// </summary>
        public TzBaseClientManager BaseManager { get { return this; } }

        // Clients within Admin Mode
        readonly DataRowList<RepLanguage> repLanguageList = new DataRowList<RepLanguage>();
        /// <summary>
        /// Filled only by OnLoadGlobalClientsProcessing and emptied on logout; it holds every
        /// client the user may see, with the current one flagged by isCurrent.
        /// </summary>
        readonly DataRowList<Client> clientList = new DataRowList<Client>();
        public DataRowList<Client> Clients { get { return clientList; } }

        public DataRowList<RepLanguage> RepLanguages { get { return repLanguageList; } }

        // Client Specified
        readonly DataRowList<CostCenter> costCenterCache = new DataRowList<CostCenter>();
        readonly DataRowList<Currency> currencyCache = new DataRowList<Currency>();
        readonly DataRowList<Country> countryList = new DataRowList<Country>();
        readonly DataRowList<Interest> interestList = new DataRowList<Interest>();
        readonly DataRowList<Partner> partnerList = new DataRowList<Partner>();
        readonly DataRowList<Depreciation> depreciationList = new DataRowList<Depreciation>();
        readonly DataRowList<Language> languageList = new DataRowList<Language>();
        readonly DataRowList<Bank> bankList = new DataRowList<Bank>();
        readonly DataRowList<BankAccount> bankAccountList = new DataRowList<BankAccount>();
        readonly DataRowList<Budget> budgetList = new DataRowList<Budget>();
        readonly DataRowList<NumRange> numRangeCache = new DataRowList<NumRange>();
        readonly DataRowList<PayType> payTypeList = new DataRowList<PayType>();
        readonly DataRowList<PayTerm> payTermList = new DataRowList<PayTerm>();
        readonly object vatPeriodSyncRoot = new object();
        readonly DataRowList<Party> partyList = new DataRowList<Party>();
        readonly DataRowList<Transaction> transactionList = new DataRowList<Transaction>();
        readonly DataRowList<Invoice> invoiceList = new DataRowList<Invoice>();
        readonly DataRowList<Payment> manualPaymentList = new DataRowList<Payment>();
        readonly DataRowList<COA> coaList = new DataRowList<COA>();
        readonly DataRowList<AccountArea> accAreaList = new DataRowList<AccountArea>();
        readonly DataRowList<Report> reportList = new DataRowList<Report>();
        readonly DataRowList<ReportJob> reportJobList = new DataRowList<ReportJob>();
        readonly DataRowList<UserAccount> userList = new DataRowList<UserAccount>();
        readonly DataRowList<UserGroup> userGroupList = new DataRowList<UserGroup>();
        readonly DataRowList<FrTree> frTreeList = new DataRowList<FrTree>();
        readonly ICache accCache = new Cache();
        readonly ICache ccAmountCache = new Cache();
        readonly ICache ctvCache = new Cache();
        readonly ICache frCache = new Cache();
        readonly ICache frDataCache = new Cache();
        /// <summary>
        /// These lookups compare string keys with OrdinalIgnoreCase, so keys that differ only in
        /// letter case map to the same entry.
        /// </summary>
        readonly Dictionary<string, Country> hashCountries = new Dictionary<string, Country>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Interest> hashInterests = new Dictionary<string, Interest>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Partner> hashPartners = new Dictionary<string, Partner>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Depreciation> hashDepreciation = new Dictionary<string, Depreciation>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Language> hashLanguages = new Dictionary<string, Language>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Bank> hashBanks = new Dictionary<string, Bank>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, BankAccount> hashBankAccounts = new Dictionary<string, BankAccount>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, PayType> hashPayTypes = new Dictionary<string, PayType>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, PayTerm> hashPayTerms = new Dictionary<string, PayTerm>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, UserAccount> hashUsers = new Dictionary<string, UserAccount>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<int, COA> dictCOAs = new Dictionary<int, COA>();
        readonly Dictionary<int, AccountArea> dictAccAreas = new Dictionary<int, AccountArea>();
        /// <summary>
        /// Set to null when an AskSettings query carries clearVat.
        /// </summary>
        private VatPeriodsCollection allVatPeriodsCollection;

        /// <summary>
        /// The lock is held only while the field is read; the caller gets the shared list and uses
        /// it outside the lock.
        /// </summary>
        public DataRowList<CostCenter> CostCenters { get { lock (costCenterCache) { return costCenterCache; } } }

        public DataRowList<Currency> Currencies { get { lock (currencyCache) { return currencyCache; } } }

        public DataRowList<Country> Countries { get { return countryList; } }

        public DataRowList<Interest> Interests { get { return interestList; } }

        public DataRowList<Partner> Partners { get { return partnerList; } }

        public DataRowList<Depreciation> Depreciations { get { return depreciationList; } }

        public DataRowList<Language> Languages { get { return languageList; } }

        public DataRowList<Bank> Banks { get { return bankList; } }

        public DataRowList<Budget> Budgets { get { return budgetList; } }

        public DataRowList<BankAccount> BankAccounts { get { return bankAccountList; } }

        public DataRowList<NumRange> NumRanges { get { lock (numRangeCache) { return numRangeCache; } } }

        public DataRowList<PayTerm> PayTerms { get { return payTermList; } }

        public DataRowList<PayType> PayTypes { get { return payTypeList; } }

        /// <summary>
        /// Recomputed on every read from the start date of the current VAT period, and the second
        /// result of GetVatCodesByDate is discarded.
        /// </summary>
        public DataRowList<VAT> VATCodes { get { return GetVatCodesByDate(VatPeriod.DateFrom, out _); } }

        /// <summary>
        /// Builds a new list on every read by calling GetAccounts with -1 and false.
        /// </summary>
        public DataRowList<Account> Accounts { get { var result = new DataRowList<DradaVel.Account>(); GetAccounts(result, -1, false); return result; } }

        public DataRowList<Party> Parties { get { return partyList; } }

        public DataRowList<Transaction> Transactions { get { return transactionList; } }

        public DataRowList<Invoice> Invoices { get { return invoiceList; } }

        public DataRowList<Payment> ManualPayments { get { return manualPaymentList; } }

        public DataRowList<COA> COAs { get { return coaList; } }

        public DataRowList<AccountArea> AccountAreas { get { return accAreaList; } }

        public DataRowList<Report> Reports { get { return reportList; } }

        public DataRowList<ReportJob> ReportJobs { get { return reportJobList; } }

        public DataRowList<UserAccount> UserAccounts { get { lock (userList) { return userList; } } }

        public DataRowList<UserGroup> UserGroups { get { lock (userGroupList) { return userGroupList; } } }
        public DataRowList<FrTree> FrTrees { get { return frTreeList; } }

        readonly UserAccount userAccount = new UserAccount();
        readonly Defaults defaults = new Defaults();

        readonly ParamManager pm = new ParamManager();

        public Defaults Defaults { get { return defaults; } }

        public Client Client { get { return client; } }

        public UserAccount UserAccount { get { return userAccount; } }

        /// <summary>
        /// These three flags select which balance kinds are loaded for the chart of accounts by
        /// default; only the mirrors flag starts as true.
        /// </summary>
        public bool DefLoadCOAPlainBalance { get { return defLoadCOAPlainBalance; } set { defLoadCOAPlainBalance = value; } }
        public bool DefLoadCOAMirrorsBalance { get { return defLoadCOAMirrorsBalance; } set { defLoadCOAMirrorsBalance = value; } }
        public bool DefLoadCOAMonthsBalance { get { return defLoadCOAMonthsBalance; } set { defLoadCOAMonthsBalance = value; } }

        bool autoResetBalanceCache;

        public bool AutoResetBalanceCache { get { return autoResetBalanceCache; } set { autoResetBalanceCache = value; } }

        bool defLoadCOAPlainBalance;
        bool defLoadCOAMirrorsBalance = true;
        bool defLoadCOAMonthsBalance;
        protected bool AllowGlobalAutoRefresh { get; set; }
        /// <summary>
        /// Remembers the balance key used last, as a DradaVel cache BalanceKey.
        /// </summary>
        DradaVel.DataCache.ObbenixCache.BalanceKey lastAccountKey;

        /// <summary>
        /// Counter for the sequential client IDs given out in virtual-ID mode; it is set back to 0
        /// at the start of each load, so the IDs start again at 1.
        /// </summary>
        int lastVirtClientID;
        /// <summary>
        /// True when the login reply names the current client by GUID; then clients are linked to
        /// their children by GUID, and their IDs are replaced by local sequence numbers.
        /// </summary>
        bool _isVirtualID;
        TzFormDeviceCodeRequest _form;


        public RepLanguage RepLanguage { get { return repLanguage; } }

        public Func<InteractiveRequest, CancellationToken, Task<byte[]>> AquireTokenInteractivelyFunc { get; set; }

        /// <summary>
        /// Returns Current Physical Fiscal Year.
        /// </summary>
        public FiscalYear FiscalYear
            => client.FiscalYear as FiscalYear ?? new FiscalYear();

        /// <summary>
        /// Returns Current Physical Vat Period.
        /// </summary>
        public VATPeriod VatPeriod
            => client.VATPeriod as VATPeriod ?? new VATPeriod();

        /// <summary>
        /// Maps the client ID in use (server ID, or local sequence number in virtual mode) to the
        /// client; the GUID map is filled only in virtual mode.
        /// </summary>
        private readonly Dictionary<int, Client> dictIdClients = new Dictionary<int, Client>();
        private readonly Dictionary<Guid, Client> dictGuidClients = new Dictionary<Guid, Client>();

        /// <summary>
        /// Used as the pass key in the password response when neither a ClientPassVerify handler
        /// nor a dialog supplies one; a null value is replaced by an empty string first.
        /// </summary>
        public string ClientPassword { get; set; }
        /// <summary>
        /// If any handler is attached, it decides client password checks and the built-in dialog is
        /// not shown.
        /// </summary>
        public event ClientPasswordVerifyHandler ClientPassVerify;

        public TzClientManager()
        {
        }

        public TzClientManager(bool autoInit, bool withGUI)
            : base(autoInit, withGUI)
        {
        }

        /// <summary>
        /// Explicit interface members forward to the current client, so they reflect whichever
        /// client the last load selected.
        /// </summary>
        int IClientQueryManager.ClientID { get { return Client.ID; } }

        Guid IClientQueryManager.ClientGUID { get { return Client.GUID; } }

        /// <summary>
        /// Returns the active form as the synchronizing object, or null when no form is active.
        /// </summary>
        public ISynchronizeInvoke SyncInvoke
        {
            get
            {
                if (ActiveForm != null)
                {
                    return ActiveForm;
                }

                return null;
            }
        }


        /// <summary>
        /// The shared key hook is attached only in GUI mode, and Done detaches it again under the
        /// same condition.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            if (withGUI)
            {
                TzForm.ProcessCmdKeyMethod += new KeyHandler(OnProcessCmdKey);
            }
        }

        protected override bool Done()
        {
            if (withGUI)
            {
                // Removing a new delegate works because delegates with the same target and method
                // compare equal, so this detaches the handler added in Init.
                TzForm.ProcessCmdKeyMethod -= new KeyHandler(OnProcessCmdKey);
            }
            return base.Done();
        }

        /// <summary>
        /// Clients are loaded only when the login reply reports success; a failed login leaves the
        /// lists as they were.
        /// </summary>
        protected override void OnLogined(TzQuery query)
        {
            base.OnLogined(query);

            if (query.Result == TzCommandError.Ok)
            {
                OnLoadGlobalClients(query);
            }
        }

        protected override void OnRelogined(TzQuery query)
        {
            base.OnRelogined(query);

            if (query.Result == TzCommandError.Ok)
            {
                OnLoadGlobalClients(query);
            }
        }

        /// <summary>
        /// Clears the current client, the client list and the user account after logout; the other
        /// lists and caches are not touched here.
        /// </summary>
        protected override void OnLogouted2(TzQuery query)
        {
            base.OnLogouted2(query);

            client.Reset();
            Clients.Clear();
            userAccount.Reset();
        }

        /// <summary>
        /// Every path returns false, so the key is never reported as handled. F5 opens a parameter
        /// dialog only in debug mode while disconnected, and Ctrl+Alt+Q toggles message output.
        /// </summary>
        protected virtual bool OnProcessCmdKey(Keys keyData)
        {
            if (!withGUI)
            {
                return false;
            }

            switch (keyData)
            {
                case Keys.F5:
                    {
                        if (TzTypesSettings.isDebugMode)
                        {
                            if (!IsConnected)
                            {
                                if (withGUI)
                                {
                                    using (TzFormManagerSetParam f = new TzFormManagerSetParam())
                                    {
                                        f.Name = "FormManagerSetParam";
                                        // The dialog calls back with each parameter and value; the
                                        // outcome of SetParam is shown in a message box owned by
                                        // that dialog.
                                        f.OnSetParam = delegate(string param, string value)
                                        {
                                            if (this.SetParam(param, value))
                                            {
                                                MessageBox.Show(f, "Successfully", "Set Param", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            }
                                            else
                                            {
                                                MessageBox.Show(f, "Failed", "Set Param", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            }
                                        };

                                        f.ShowDialog(ActiveForm);
                                    }
                                }
                            }
                            return false;
                        }
                    }
                    break;
                case Keys.Q | Keys.Control | Keys.Alt:
                    {
                        // Messages are shown only when the toggle turns them on; turning them off
                        // just flips the flag.
                        withMessages = !withMessages;
                        if (withMessages)
                        {
                            ShowMessages();
                        }
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// Used for aktualizing global the clients.
        /// </summary>
        protected virtual void OnLoadGlobalClients(TzQuery query)
        {
                // Extension point that by default passes the query straight to the processing
                // method below.
                OnLoadGlobalClientsProcessing(query);
        }

        /// <summary>
        /// Occurs when default handler gets info about changed clients after the start of client session.
        /// Us this method to handle this event instead of not implemented OnClientsUpdateNeeded method.
        /// </summary>
        protected virtual void OnGlobalClientsUpdateNeeded(TzQuery query)
        {
            // By default this reloads the whole client list.
            LoadClients();
        }

        protected virtual void OnUserProfileChanged()
        {
        }
        /// <summary>
        /// AskSettings returns early, so base.OnSystemQuery does not see it; every other command,
        /// handled here or not, falls through to the base handler after the switch.
        /// </summary>
        protected override void OnSystemQuery(TzQuery query)
        {
            switch (query.Cmd)
            {
                case TzCommand.AskUpdate:
                    {
                        // Pushed update notices cause a reload only when AllowGlobalAutoRefresh is
                        // set.
                        if (AllowGlobalAutoRefresh)
                        {
                            OnGlobalClientsUpdateNeeded(query);
                        }
                    }
                    break;
                case TzCommand.ClientPassVerify:
                    {
                        OnClientPassVerify(query);
                    }
                    break;
                case TzCommand.AskSettings:
                    {
                        DataTable data = query.DS.Tables["Settings"];

                        // Only the first row is read; a missing or false clearBalance or clearVat
                        // column leaves the matching cache as it is.
                        if (data.Rows.Count > 0)
                        {
                            if (DataRowHelper.GetSafeValue<bool>(data.Rows[0], "clearBalance", false))
                            {
                                this.ResetBalancesCache();
                            }
                            if (DataRowHelper.GetSafeValue<bool>(data.Rows[0], "clearVat", false))
                            {
                                allVatPeriodsCollection = null;
                            }
                        }
                        return;
                    }

                case TzCommand.DeviceCodeRequest:
                    ShowDeviceCodeRequest(query);
                    break;

                case TzCommand.DeviceCodeCompletedRequest:
                    ShowDeviceCodeCompletedRequest(query);
                    break;

                case TzCommand.InteractiveAuthRequest:
                    InteractiveAuthRequest(query);
                    break;

            }
            base.OnSystemQuery(query);
        }

        /// <summary>
        /// Rebuilds all client data from one reply. The order matters: clients must be in the
        /// dictionaries before fiscal years and VAT periods are linked to them, and the current
        /// client must be chosen before pending VAT periods and the current fiscal year and VAT
        /// period can be assigned.
        /// </summary>
        protected virtual void OnLoadGlobalClientsProcessing(TzQuery query)
        {
            try
            {
                FillDefaultsFromUserFiscalYear(query.DS);

                ClearListAndHash();

                _isVirtualID = false;

                // ID of current (active) client
                int clientFID = -1;
                Guid clientGUID = Guid.Empty;
                int fiscalYearFID = -1;
                int vatPeriodFID = -1;
                int repLanguageFID = -1;

                lastVirtClientID = 0;
                dictGuidClients.Clear();
                dictIdClients.Clear();
                clientList.Clear();

                repLanguageList.Clear();
                repLanguage.Reset();

                // Any of these tables may be missing from the reply; each one is checked for null
                // before use.
                var tableUserAccount = query.DS.Tables["UserAccount"];
                var tableCurrent = query.DS.Tables["Current"];
                var tableClient = query.DS.Tables["Client"];
                var tableFiscalYear = query.DS.Tables["FiscalYear"];
                var tableVatPeriod = query.DS.Tables["VATPeriod"];
                var tableRepLanguage = query.DS.Tables["RepLanguage"];
                var tableNumRange = query.DS.Tables["NumRange"];
                if (tableUserAccount != null && tableUserAccount.Rows.Count > 0)
                {
                    userAccount.Import(tableUserAccount.Rows[0], false);
                }
                if (tableCurrent != null && tableCurrent.Rows.Count > 0)
                {
                    // Each ID defaults to -1 or Guid.Empty when the Current table or its column is
                    // absent; the presence of currClientGUID alone switches on virtual-ID mode.
                    if (tableCurrent.Columns.Contains("currClientFID"))
                    {
                        clientFID = (int)tableCurrent.Rows[0]["currClientFID"];
                    }
                    if (tableCurrent.Columns.Contains("currClientGUID"))
                    {
                        _isVirtualID = true;
                        clientGUID = (Guid)tableCurrent.Rows[0]["currClientGUID"];
                    }
                    // These three columns are read without a presence check whenever the Current
                    // table has a row.
                    fiscalYearFID = (int)tableCurrent.Rows[0]["currFiscalYearFID"];
                    vatPeriodFID = (int)tableCurrent.Rows[0]["currVatPeriodFID"];
                    repLanguageFID = (int)tableCurrent.Rows[0]["currRepLanguageFID"];
                }

                if (tableClient != null)
                {
                    foreach (DataRow r in tableClient.Rows)
                    {
                        Client t = new Client();
                        t.Import(r, false);

                        // The server ID is kept in originalID before it may be overwritten by a
                        // virtual ID below.
                        t.originalID = t.ID;
                        t.isCurrent = false;
                        if (_isVirtualID)
                        {
                            // In virtual mode clients are numbered in row order, so three client
                            // rows get IDs 1, 2 and 3 whatever their server IDs were.
                            t.ID = (++lastVirtClientID);
                            dictGuidClients[t.GUID] = t;
                        }
                        dictIdClients[t.ID] = t;
                        clientList.Add(t);
                    }
                }
                if(tableFiscalYear != null)
                { 
                    // Each fiscal year is attached to its owner, found by GUID in virtual mode and
                    // by integer ID otherwise; an owner not in the dictionary throws, and the
                    // catch below ends the load.
                    foreach (DataRow r in tableFiscalYear?.Rows)
                    {
                        var fy = new FiscalYear();
                        fy.Import(r, false);

                        if (_isVirtualID)
                        {
                            var cl = dictGuidClients[fy[TzFiscalYearFrnFilter.Client].GuidValue];
                            cl.FiscalYears.Add(fy);
                        }
                        else
                        {
                            var cl = dictIdClients[fy[TzFiscalYearFilter.Client].IntValue];
                            cl.FiscalYears.Add(fy);
                        }
                    }
                }
                // VAT periods with client -1 belong to no client yet; outside virtual mode they
                // wait here and are attached to whichever client becomes current.
                var pendingVatPeriods = new List<VATPeriod>();
                if (tableVatPeriod != null)
                {
                    foreach (DataRow r in tableVatPeriod.Rows)
                    {
                        var vp = new VATPeriod();
                        vp.Import(r, false);

                        var g = vp[TzVATPeriodFrnFilter.Client].GuidValue;
                        var id = vp[TzVATPeriodFilter.Client].IntValue;
                        if (id == -1)
                        {
                            if (!_isVirtualID)
                            {
                                pendingVatPeriods.Add(vp);
                                continue;
                            }
                            // In virtual mode a -1 owner ID is replaced by the ID of the client
                            // that is current at this moment, before the selection below; the
                            // period is still attached through its GUID.
                            id = this.client.ID;
                            vp[TzVATPeriodFilter.Client].Value = id;
                        }

                        if (_isVirtualID)
                        {
                            var cl = dictGuidClients[g];
                            cl.VatPeriods.Add(vp);
                        }
                        else
                        {
                            var cl = dictIdClients[id];
                            cl.VatPeriods.Add(vp);
                        }
                    }
                }

                var row = (Client)null;

                // The current client is chosen by GUID first, then by ID, and only when neither
                // was given by the first client that is not password protected, provided
                // UseDefaults is set and appID is not one of the two values named.
                if (clientGUID != Guid.Empty)
                {
                    row = clientList.FirstOrDefault(c => c.GUID == clientGUID);
                }
                else if(clientFID != -1)
                {
                    row = clientList.FirstOrDefault(c => c.ID == clientFID);
                }
                else if(row == null && UseDefaults && appID != "obbenix-rest-api" && appID != "obbenix-web")
                {
                    row = clientList.FirstOrDefault(c => !c.IsPasswordProtected);
                }

                if (row == null)
                {
                    // When no client matches, the previous current client is reset rather than
                    // kept.
                    client.Reset();
                }
                else
                {
                    client = row;
                    client.isCurrent = true;

                    foreach (var vp in pendingVatPeriods)
                    {
                        vp[TzVATPeriodFilter.Client].Value = row.ID;
                        row.VatPeriods.Add(vp);
                    }

                    // The saved fiscal year is kept only if it belongs to this client. For
                    // example, fiscalYearFID 7 with client years 5 and 6 stores -1.
                    if (row.FiscalYears.Select(fy => fy.ID).ToHashSet().Contains(fiscalYearFID))
                    {
                        row[TzClientFrnFilter.FiscalYear].Value = fiscalYearFID;
                    }
                    else
                    {
                        row[TzClientFrnFilter.FiscalYear].Value = -1;
                    }

                    // The same membership rule applies to the VAT period: an ID that is not among
                    // this client's periods becomes -1.
                    if (row.VatPeriods.Select(vp => vp.ID).ToHashSet().Contains(vatPeriodFID))
                    {
                        row[TzClientFrnFilter.VATPeriod].Value = vatPeriodFID;
                    }
                    else
                    {
                        row[TzClientFrnFilter.VATPeriod].Value = -1;
                    }
                }

                if (tableNumRange != null && tableNumRange.Rows.Count > 0)
                {
                    foreach (DataRow r in tableNumRange.Rows)
                    {
                        NumRange t = new NumRange();
                        t.Import(r, false);

                        // Rows are appended to the NumRanges list.
                        NumRanges.Add(t);
                    }
                }


                if (tableRepLanguage != null && tableRepLanguage.Rows.Count > 0)
                {
                    foreach (DataRow r in tableRepLanguage.Rows)
                    {
                        var rl = new RepLanguage();
                        rl.Import(r, false);

                        repLanguageList.Add(rl);

                        // The report language whose ID matches the saved ID is copied into the
                        // current repLanguage; if none matches, it stays in its reset state.
                        if (rl.ID == repLanguageFID)
                        {
                            repLanguage.Import(rl);
                        }
                    }
                }
  
                // Balance caches are reset after every load, so balances are never read for a
                // client set that was replaced.
                ResetBalancesCache();
            }
            catch (Exception ex)
            {
                // An exception stops the load at the failing step, leaving what was filled so far,
                // and is logged instead of rethrown.
                OnLogException("TzClientManager.OnLoadGlobalClientsCore", ex);
            }
        }
        /// <summary>
        /// Loads all VAT codes and forms one VAT period per distinct VATDateFrom. For example,
        /// three codes starting at date A and two at date B give two periods with three and two
        /// codes. On a load error, the error is returned with an empty collection.
        /// </summary>
        TzCommandError FillVatCodes(out VatPeriodsCollection collection)
        {
            collection =  new VatPeriodsCollection();

            var result = this.LoadVATCodesCore(out List<VAT> vatCodeList);

            if(result != TzCommandError.Ok)
            {
                return result;
            }

            // Create Vat Periods
            var groupedCodes = new Dictionary<DateTime,List<VAT>>();

            foreach (var vatCode in vatCodeList)
            {
                var vatPeriodDateFrom = vatCode[TzVATFrnFilter.VATDateFrom].DateValue;

                // The first code with a given start date creates that date's list; later codes
                // with the same date join it.
                if (!groupedCodes.TryGetValue(vatPeriodDateFrom, out var vats))
                {
                    vats = new List<VAT>();
                    groupedCodes[vatPeriodDateFrom] = vats;
                }

                vats.Add(vatCode);
            }

            foreach (var vatCode in groupedCodes)
            {
                collection.AddPeriod(vatCode.Key, vatCode.Value);
            }

            return result;
        }

        /// <summary>
        /// Answers a server request for a client password. The client name defaults to the current
        /// client, the error flag to false and the timeout to 60, unless the Data table has exactly
        /// one row. A ClientPassVerify handler wins over the dialog; without either, the result is
        /// Ok unless the server flagged an error.
        /// </summary>
        private void OnClientPassVerify(TzQuery query)
        {
            TzCommandError res = TzCommandError.Ok;
            DataTable tableData = query.DS.Tables["Data"];

            string clientName = client.Name;
            bool error = false;
            int timeout = 60;

            if (tableData != null && tableData.Rows.Count == 1)
            {
                clientName = (string)tableData.Rows[0]["client"];
                error = (bool)tableData.Rows[0]["error"];
                timeout = (int)tableData.Rows[0]["timeout"];
            }

            if (ClientPassword == null)
            {
                ClientPassword = string.Empty;
            }
            string passKey = ClientPassword;

            if (ClientPassVerify != null)
            {
                // When the server reports that the last attempt failed, the handler is not asked
                // again and the answer is PasswordIncorrect.
                if (error)
                {
                    res = TzCommandError.PasswordIncorrect;
                }
                else
                {
                    // The handler returns whether to proceed and gives the pass key through its
                    // out parameter.
                    res = ClientPassVerify(clientName, out passKey) ? TzCommandError.Ok : TzCommandError.PasswordIncorrect;
                }
            }
            else
            {
                if (withGUI)
                {
                    using (TzFormClientPassVerify f = new TzFormClientPassVerify())
                    {
                        try
                        {
                            // AllowHandle and DeniedHandle are paired around the dialog, with
                            // DeniedHandle in finally, so the second call runs even if showing the
                            // dialog throws.
                            AllowHandle(f);
                            f.clientName = clientName;
                            f.lastError = error;
                            f.timeout = timeout;

                            DialogResult dr = f.ShowDialog(ActiveForm);
                            passKey = f.PassKey;

                            // Confirming the dialog counts only if it did not time out; a timeout
                            // or cancel gives PasswordIncorrect.
                            res = dr == DialogResult.OK && !f.IsTimeout ? TzCommandError.Ok : TzCommandError.PasswordIncorrect;
                        }
                        finally
                        {
                            DeniedHandle(f);
                        }
                    }
                }
                else if (error)
                {
                    res = TzCommandError.PasswordIncorrect;
                }
            }

            // A response is sent for every request, with the result set; the Data table with the
            // pass key is added only when the result is Ok.
            TzQuery newQuery = new TzQuery(TzCommand.ClientPassVerify);
            try
            {
                newQuery.QueryType = TzQueryType.Response;
                newQuery.Result = res;

                if (res == TzCommandError.Ok)
                {
                    tableData = newQuery.DS.Tables.Add("Data");
                    tableData.Columns.Add("passKey", typeof(string));

                    DataRow row = tableData.NewRow();
                    row["passKey"] = passKey;
                    tableData.Rows.Add(row);
                }

                this.SendQuery(newQuery);
            }
            finally
            {
                // The response query is disposed after sending, even if SendQuery throws.
                newQuery.Dispose();
            }
        }
    }
}
