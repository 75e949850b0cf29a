/*
 * Declares the COM automation contract for a session object that late-bound clients drive entirely
 * through IDispatch. Callers log in, pick a global client, fiscal year and VAT period through the
 * SetGlobal methods, and then call Load methods that pair by name with read-only IData collection
 * properties. Single records are saved, deleted and found by passing or receiving interface
 * objects, and most of these calls return an int. Properties such as UseSSL, UseWaitCursor or
 * WithGUI are plain settable flags on the same object. Every member carries an explicit DispId,
 * and late-bound callers resolve members through those numbers.
 */
using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// The Guid is the interface identifier that registered COM clients and type libraries bind to,
    /// so changing it turns this into a different interface for existing callers. With
    /// InterfaceIsIDispatch the members are reached only by DispId at run time, not by vtable slot,
    /// so the order of declarations in this file carries no meaning, but changing or reusing a
    /// DispId breaks every caller bound to it.
    /// </summary>
    [Guid("674985CD-1102-445a-A0A0-F471C7E9E901")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IManager : IDisposable
    {
        /// <summary>
        /// DispId 0 is DISPID_VALUE, the default member, so a late-bound caller that reads the
        /// object itself as a value gets IsLogined.
        /// </summary>
        [DispId(0)]
        bool IsLogined { get; }
        
        [DispId(1)]
        bool UseDefaults { get; set; }

        /// <summary>
        /// Each IData property below has a Load method of matching name further down, and both are
        /// needed to work with that collection.
        /// </summary>
        [DispId(2)]
        IData Clients { get; }

        [DispId(3)]
        IData Accounts { get; }

        [DispId(4)]
        IData CostCenters { get; }

        [DispId(5)]
        IData Currencies { get; }

        [DispId(6)]
        IData Countries { get; }

        [DispId(7)]
        IData Languages { get; }

        [DispId(8)]
        IData Banks { get; }

        [DispId(9)]
        IData BankAccounts { get; }

        [DispId(10)]
        IData NumRanges { get; }

        [DispId(11)]
        IData PayTerms { get; }

        [DispId(12)]
        IData PayTypes { get; }

        [DispId(13)]
        IData VATCodes { get; }

        [DispId(14)]
        IData Parties { get; }

        [DispId(15)]
        IData Transactions { get; }

        [DispId(16)]
        IData Invoices { get; }

        /// <summary>
        /// These three are read-only here; the matching SetGlobalClient, SetGlobalFiscalYear and
        /// SetGlobalVATPeriod methods take the same interface types.
        /// </summary>
        [DispId(17)]
        IClient Client { get; }

        [DispId(18)]
        IFiscalYear FiscalYear { get; }

        [DispId(19)]
        IVATPeriod VatPeriod { get; }

        /// <summary>
        /// Takes an int code, which is the same type most Load, Save and Delete methods in this
        /// interface return.
        /// </summary>
        [DispId(20)]
        string GetErrorMessage(int errorCode);

        /// <summary>
        /// Reports success as a bool, which goes over IDispatch as VARIANT_BOOL (true is -1, false
        /// is 0), and hands back text through an out BSTR, so a script caller must pass a variable
        /// rather than a literal.
        /// </summary>
        [DispId(21)]
        bool Login(string ip, string userName, string password, out string msg);

        [DispId(22)]
        int Logout();

        [DispId(23)]
        int LoadGlobalClients();

        [DispId(24)]
        int SetGlobalClient([MarshalAs(UnmanagedType.SafeArray)]IClient client);

        [DispId(25)]
        int SetGlobalFiscalYear([MarshalAs(UnmanagedType.SafeArray)]IFiscalYear fiscalYear);

        [DispId(26)]
        int SetGlobalVATPeriod([MarshalAs(UnmanagedType.SafeArray)]IVATPeriod vatPeriod);

        [DispId(27)]
        int LoadAccounts();

        [DispId(28)]
        int LoadCostCenters();

        [DispId(29)]
        int LoadCurrencies();

        [DispId(30)]
        int LoadCountries();

        [DispId(31)]
        int LoadLanguages();

        [DispId(32)]
        int LoadBanks();

        [DispId(33)]
        int LoadBankAccounts();

        [DispId(34)]
        int LoadNumRanges();

        [DispId(35)]
        int LoadPayTerms();

        [DispId(36)]
        int LoadPayTypes();

        [DispId(37)]
        int LoadVATCodes();

        [DispId(38)]
        int LoadParties();

        /// <summary>
        /// The parameter is marked [Out] without the C# out keyword, so the caller must supply an
        /// existing instance and receives no new reference back; FindParty at DispId 42, by
        /// contrast, uses a true out parameter.
        /// </summary>
        [DispId(39)]
        int LoadParty([Out][MarshalAs(UnmanagedType.SafeArray)]IParty party);

        [DispId(40)]
        int SaveParty([MarshalAs(UnmanagedType.SafeArray)]IParty party);

        [DispId(41)]
        int DeleteParty([MarshalAs(UnmanagedType.SafeArray)]IParty party);

        /// <summary>
        /// The out parameter means the callee supplies the IParty reference, and the int is
        /// returned separately from it.
        /// </summary>
        [DispId(42)]
        int FindParty(int partyNum, [MarshalAs(UnmanagedType.SafeArray)]out IParty party);

        [DispId(43)]
        int SaveDebtor([MarshalAs(UnmanagedType.SafeArray)]IDebtor debtor);

        [DispId(44)]
        int DeleteDebtor([MarshalAs(UnmanagedType.SafeArray)]IDebtor debtor);

        [DispId(45)]
        int SaveCreditor([MarshalAs(UnmanagedType.SafeArray)]ICreditor creditor);

        [DispId(46)]
        int DeleteCreditor([MarshalAs(UnmanagedType.SafeArray)]ICreditor creditor);

        [DispId(47)]
        int LoadTransactions();

        [DispId(48)]
        int LoadTransaction([Out][MarshalAs(UnmanagedType.SafeArray)]ITransaction transaction);

        [DispId(49)]
        int SaveTransaction([MarshalAs(UnmanagedType.SafeArray)]ITransaction transaction);

        [DispId(50)]
        int DeleteTransaction([MarshalAs(UnmanagedType.SafeArray)]ITransaction transaction);

        [DispId(51)]
        int FindTransaction(int docNum, [MarshalAs(UnmanagedType.SafeArray)]out ITransaction transaction);

        [DispId(52)]
        int LoadInvoices();

        [DispId(53)]
        int LoadInvoice([Out][MarshalAs(UnmanagedType.SafeArray)]IInvoice invoice);

        [DispId(54)]
        int SaveInvoice([MarshalAs(UnmanagedType.SafeArray)]IInvoice invoice);

        [DispId(55)]
        int DeleteInvoice([MarshalAs(UnmanagedType.SafeArray)]IInvoice invoice);

        /// <summary>
        /// The bool selects between two variants of the lookup by its value alone, since no enum is
        /// used; over COM it arrives as -1 or 0.
        /// </summary>
        [DispId(56)]
        int FindInvoice(int invoiceNum, bool debtorOrCreditor, [MarshalAs(UnmanagedType.SafeArray)]out IInvoice invoice);

        [DispId(57)]
        void Close();

        [DispId(58)]
        bool IsDropUser { get; set; }
        
        /// <summary>
        /// Three separate out strings are filled in one call, and the int result is returned
        /// alongside them.
        /// </summary>
        [DispId(59)]
        int GetLastError(out string caption, out string message, out string description);

        /// <summary>
        /// Lookups come in pairs from here to DispId 81: one member returns the item interface for
        /// a code or name, and the next returns an int for the same string.
        /// </summary>
        [DispId(60)]
        IAccount FindAccount(string accountCode);
        [DispId(61)]
        int FindAccountID(string accountCode);
        [DispId(62)]
        ICostCenter FindCostCenter(string ccCode);
        [DispId(63)]
        int FindCostCenterID(string ccCode);
        [DispId(64)]
        ICurrency FindCurrency(string isoCode);
        [DispId(65)]
        int FindCurrencyID(string isoCode);
        [DispId(66)]
        ICountry FindCountry(string countryCode);
        [DispId(67)]
        int FindCountryID(string countryCode);
        [DispId(68)]
        ILanguage FindLanguage(string languageCode);
        [DispId(69)]
        int FindLanguageID(string languageCode);
        [DispId(70)]
        IBank FindBank(string bankCode);
        [DispId(71)]
        int FindBankID(string bankCode);
        [DispId(72)]
        IBankAccount FindBankAccount(string bankAccountName);
        [DispId(73)]
        int FindBankAccountID(string bankAccountName);
        [DispId(74)]
        INumRange FindNumRange(string numRangeCode);
        [DispId(75)]
        int FindNumRangeID(string numRangeCode);
        [DispId(76)]
        IVAT FindVAT(string vatCode);
        [DispId(77)]
        int FindVATID(string vatCode);
        [DispId(78)]
        IPayType FindPayType(string payTypeName);
        [DispId(79)]
        int FindPayTypeID(string payTypeName);
        [DispId(80)]
        IPayTerm FindPayTerm(string payTermCode);
        [DispId(81)]
        int FindPayTermID(string payTermCode);

        /// <summary>
        /// Both members fill the same IPosting; one takes an IVAT object and the other takes a code
        /// string, and each reports its outcome as a bool.
        /// </summary>
        [DispId(82)]
        bool FillVATPosting([MarshalAs(UnmanagedType.SafeArray)]IPosting posting, [MarshalAs(UnmanagedType.SafeArray)]IVAT vat);
        [DispId(83)]
        bool FillVATPostingByCode([MarshalAs(UnmanagedType.SafeArray)]IPosting posting, string vatCode);

        [DispId(84)]
        bool UseWaitCursor { get; set; }
        [DispId(85)]
        bool UseAppDoEvents { get; set; }
        [DispId(86)]
        bool AutoSetContraAccount { get; set; }

        /// <summary>
        /// Currency marshaling sends each decimal as a COM CURRENCY, a 64-bit integer scaled by
        /// 10,000, so at most four decimal places survive; for example, 1234.5 travels as 12345000.
        /// </summary>
        [DispId(87)]
        int GetAccountBalance([MarshalAs(UnmanagedType.SafeArray)]IAccount account, [MarshalAs(UnmanagedType.Currency)]out decimal balance, [MarshalAs(UnmanagedType.Currency)]out decimal balanceFC);
        /// <summary>
        /// DateTime crosses IDispatch as an OLE DATE, which is a double counting days with the time
        /// of day as the fraction, so 0.25 added to a whole day means six hours later.
        /// </summary>
        [DispId(88)]
        int GetAccountBalanceByDate([MarshalAs(UnmanagedType.SafeArray)]IAccount account, DateTime date, [MarshalAs(UnmanagedType.Currency)]out decimal balance, [MarshalAs(UnmanagedType.Currency)]out decimal balanceFC);

        [DispId(89)]
        int GetAccountBalanceByCode(string code, [MarshalAs(UnmanagedType.Currency)]out decimal balance, [MarshalAs(UnmanagedType.Currency)]out decimal balanceFC);
        [DispId(90)]
        int GetAccountBalanceByCodeAndDate(string code, DateTime date, [MarshalAs(UnmanagedType.Currency)]out decimal balance, [MarshalAs(UnmanagedType.Currency)]out decimal balanceFC);

        /// <summary>
        /// The two DateTime arguments bound a range, and each one is converted to an OLE DATE on
        /// the way in.
        /// </summary>
        [DispId(91)]
        int LoadAccountsByDates(DateTime dateFrom, DateTime dateUntil);
        /// <summary>
        /// As with LoadParty, [Out] without out means the caller passes an IClient instance it
        /// already holds.
        /// </summary>
        [DispId(92)]
        int LoadConsolidatedClients([Out][MarshalAs(UnmanagedType.SafeArray)]IClient client);

        [DispId(93)]
        IData COAs { get; }

        [DispId(94)]
        IData AccountAreas { get; }

        [DispId(95)]
        int LoadCOATree();

        /// <summary>
        /// UseSSL can be set, while IsSSL is read-only, so the two can differ.
        /// </summary>
        [DispId(96)]
        bool UseSSL { get; set; }
        [DispId(97)]
        bool IsSSL { get; }
        [DispId(98)]
        bool UseCertificateValidation { get; set; }

        /// <summary>
        /// Both the name and the value are free strings, and success comes back as a bool rather
        /// than the int code that most other methods return.
        /// </summary>
        [DispId(99)]
        bool SetParam(string paramName, string paramValue);

        [DispId(100)]
        int LoadManualPayments();
        [DispId(101)]
        int LoadManualPayment([Out][MarshalAs(UnmanagedType.SafeArray)]IPayment payment);
        [DispId(102)]
        int SaveManualPayment([MarshalAs(UnmanagedType.SafeArray)]IPayment payment);
        [DispId(103)]
        int DeleteManualPayment([MarshalAs(UnmanagedType.SafeArray)]IPayment payment);
        [DispId(104)]
        IData ManualPayments { get; }
        [DispId(105)]
        int FindFreeInvoice(string freeInvoiceNum, bool debtorOrCreditor, [MarshalAs(UnmanagedType.SafeArray)]out IInvoice invoice);
        [DispId(106)]
        int FindFreeParty(string freePartyNum, [MarshalAs(UnmanagedType.SafeArray)]out IParty party);

        [DispId(107)]
        int SaveBankAccount([MarshalAs(UnmanagedType.SafeArray)]IBankAccount bankAccount);
        [DispId(108)]
        int DeleteBankAccount([MarshalAs(UnmanagedType.SafeArray)]IBankAccount bankAccount);

        [DispId(109)]
        int LoadInvoicesByValueDate(DateTime valueDate, bool debtorOrCreditor, bool onlyOpen);

        [DispId(110)]
        int SaveCostCenter([MarshalAs(UnmanagedType.SafeArray)]ICostCenter costCenter);

        [DispId(111)]
        int NewAccount([MarshalAs(UnmanagedType.SafeArray)]IAccount account, string parentCode);

        /// <summary>
        /// Returns nothing, so this member gives no result value, unlike FillVATPosting; both
        /// amounts use the four-decimal CURRENCY format.
        /// </summary>
        [DispId(112)]
        void FillVATPostingAmount([MarshalAs(UnmanagedType.SafeArray)]IPosting posting, [MarshalAs(UnmanagedType.SafeArray)]IVAT vat,
            [MarshalAs(UnmanagedType.Currency)]decimal grossAmount, [MarshalAs(UnmanagedType.Currency)]decimal grossFCAmount);

        /// <summary>
        /// Here [Out] is combined with out, so the caller passes an uninitialized variable and
        /// receives a reference from the callee, while the int result is returned separately.
        /// </summary>
        [DispId(113)]
        int LoadTransactionByPosting([MarshalAs(UnmanagedType.SafeArray)]IPosting posting, [Out][MarshalAs(UnmanagedType.SafeArray)]out ITransaction transaction);
        [DispId(114)]
        int LoadInvoiceByPosting([MarshalAs(UnmanagedType.SafeArray)]IPosting posting, [Out][MarshalAs(UnmanagedType.SafeArray)]out IInvoice invoice);
        [DispId(115)]
        int LoadManualPaymentByPosting([MarshalAs(UnmanagedType.SafeArray)]IPosting posting, [Out][MarshalAs(UnmanagedType.SafeArray)]out IPayment payment);

        /// <summary>
        /// These decimals lack the Currency attribute, so they use the default COM DECIMAL format,
        /// which keeps more precision than the CURRENCY values used by the balance methods.
        /// </summary>
        [DispId(116)]
        int SetAccountStartingBalance([MarshalAs(UnmanagedType.SafeArray)]IAccount account, decimal startingBalance, decimal startingBalanceFC);
        
        [DispId(117)]
        string CertThumbprint { get; set; }

        [DispId(118)]
        bool ChooseSSLCertificate();

        [DispId(119)]
        bool IsAutoLogin { get; set; }
        [DispId(120)]
        bool LoginWindow();

        /// <summary>
        /// Uses CURRENCY for its outputs like GetAccountBalance, but takes a code and two DATE
        /// bounds as input.
        /// </summary>
        [DispId(121)]
        int GetCOABalanceByCodeAndDates(string code, DateTime dateFrom, DateTime dateUntil, [MarshalAs(UnmanagedType.Currency)]out decimal balance, [MarshalAs(UnmanagedType.Currency)]out decimal balanceFC);
        [DispId(122)]
        int LoadCOATreeByDates(DateTime dateFrom, DateTime dateUntil);

        [DispId(123)]
        IData Reports { get; }

        [DispId(124)]
        IData ReportJobs { get; }

        [DispId(125)]
        int LoadReports();

        [DispId(126)]
        int LoadReportJobs();

        /// <summary>
        /// fileType is a plain int and not an enum, so the set of accepted values is not expressed
        /// in this signature.
        /// </summary>
        [DispId(127)]
        int PrintReport([MarshalAs(UnmanagedType.SafeArray)]IReport report, int fileType, string filePath);

        [DispId(128)]
        int PrintReportJob([MarshalAs(UnmanagedType.SafeArray)]IReportJob reportJob, int fileType, string filePath);

        #region USER
        /// <summary>
        /// DispIds skip from 128 to 134 here, and again at 138, 141 and 143, so a new member must
        /// take an id that is not already in use instead of simply taking the next number.
        /// </summary>
        [DispId(134)]
        int LoadUserProfile();

        [DispId(135)]
        int SaveUserProfile();

        [DispId(136)]
        int ChangeUserPassword(string oldPassword, string newPassword);
        #endregion USER

        [DispId(138)]
        int SetDefaultNumRange([MarshalAs(UnmanagedType.SafeArray)]INumRange numRange);

        #region CLIENT & FISCARL YEAR
        [DispId(141)]
        int SaveClient([MarshalAs(UnmanagedType.SafeArray)]IClient client);

        [DispId(143)]
        int LoadFiscalYears([MarshalAs(UnmanagedType.SafeArray)] IClient client);

        [DispId(144)]
        int NewFiscalYear([MarshalAs(UnmanagedType.SafeArray)]IFiscalYear fy, bool isCopyNumRanges, bool isResetNumRanges, int copyBudgetType);

        [DispId(145)]
        int SaveFiscalYear([MarshalAs(UnmanagedType.SafeArray)]IFiscalYear fy);

        [DispId(146)]
        int DeleteFiscalYear([MarshalAs(UnmanagedType.SafeArray)]IFiscalYear fy);

        #endregion CLIENT & FISCARL YEAR

        [DispId(147)]
        IDefaults Defaults { get; }

        [DispId(148)]
        IUserAccount UserAccount { get; }

        [DispId(149)]
        int SaveUserCustomSettings(string applicationID, string settings);

        [DispId(150)]
        int GetUserCustomSettings(string applicationID, out string settings);

        /// <summary>
        /// The out IData has no MarshalAs attribute, so default interface marshaling applies and
        /// the callee supplies the reference.
        /// </summary>
        [DispId(151)]
        int GetAccountPostings(int accountID, DateTime dateFrom, DateTime dateUntil, out IData AccountPostings);

        [DispId(152)]
        int SaveCOATreeView(ICOATreeView coaTreeView);

        [DispId(153)]
        int LoadInterests();

        [DispId(154)]
        int LoadPartners();


        [DispId(155)]
        int LoadDepreciations();

        [DispId(156)]
        IData Interests { get; }

        [DispId(157)]
        IData Partners { get; }

        [DispId(158)]
        IData Depreciations { get; }

        /// <summary>
        /// The explicit BStr attribute matches the default string marshaling for COM, so these
        /// strings travel the same way as the unmarked ones elsewhere.
        /// </summary>
        [DispId(159)]
        IPartner FindPartner([MarshalAs(UnmanagedType.BStr)]string partnerName);
        [DispId(160)]
        int FindPartnerID([MarshalAs(UnmanagedType.BStr)]string partnerName);

        [DispId(161)]
        IInterest FindInterest([MarshalAs(UnmanagedType.BStr)]string interestName);
        [DispId(162)]
        int FindInterestID([MarshalAs(UnmanagedType.BStr)]string interestName);

        [DispId(163)]
        IDepreciation FindDepreciation([MarshalAs(UnmanagedType.BStr)]string depreciationName);
        [DispId(164)]
        int FindDepreciationID([MarshalAs(UnmanagedType.BStr)]string depreciationName);

        [DispId(165)]
        bool WithGUI { get; set; }

        [DispId(166)]
        bool UseAutoReconnect { get; set; }

        [DispId(167)]
        int PrintReportFilter([MarshalAs(UnmanagedType.SafeArray)]IReport report, [MarshalAs(UnmanagedType.SafeArray)]IReportFilter reportFilter, int fileType, string filePath);

        [DispId(168)]
        void ResetBalancesCache();

        [DispId(169)]
        bool AutoResetBalanceCache { get; set; }

        [DispId(170)]
        IData RepLanguages { get; }

        /// <summary>
        /// [In] is already the default for a by-value parameter, so changes the callee makes are
        /// not sent back.
        /// </summary>
        [DispId(171)]
        int SetRepLanguage([In]IRepLanguage repLanguage);

        [DispId(172)]
        IRepLanguage RepLanguage { get; }

        [DispId(173)]
        int SaveBank([MarshalAs(UnmanagedType.SafeArray)]IBank bank);

        [DispId(174)]
        int DeleteBank([MarshalAs(UnmanagedType.SafeArray)]IBank bank);

        /// <summary>
        /// A plain int property, with no validation visible in this contract.
        /// </summary>
        [DispId(175)]
        int LocalizationID { get; set; }

        [DispId(176)]
        string LogFilePath { get; set; }

        [DispId(177)]
        IData Budgets { get; }

        [DispId(178)]
        int LoadBudgets();

        /// <summary>
        /// The report goes in with [In], and the filter comes back through a true out parameter.
        /// </summary>
        [DispId(179)]
        int GetReportFilter([In] IReport report, [Out, MarshalAs(UnmanagedType.SafeArray)] out IReportFilter reportFilter);
        [DispId(180)]
        int PrintSavedReportFilter([MarshalAs(UnmanagedType.SafeArray)]IReport report, [MarshalAs(UnmanagedType.SafeArray)]IReportFilter reportFilter, int fileType, string filePath);
        [DispId(181)]
        IData FrTrees { get; }
        [DispId(182)]
        int LoadFrTrees();
        /// <summary>
        /// PersonRole is an enum and crosses COM as its underlying integer value.
        /// </summary>
        [DispId(183)]
        int LoadManualPaymentsByDatesAndRole(DateTime dateFrom, DateTime dateUntil, PersonRole personRole);
        [DispId(184)]
        int SetProtectedGlobalClient([MarshalAs(UnmanagedType.SafeArray)]IClient client, string password);
        /// <summary>
        /// Takes two bools and three DateTimes in this fixed positional order, and late-bound
        /// callers must pass them in exactly that order.
        /// </summary>
        [DispId(185)]
        int LoadInvoicesBy(bool debtorOrCreditor, bool onlyOpen, DateTime dateFrom, DateTime dateUntil, DateTime valueDate);

        [DispId(186)]
        int DeleteCOATreeView([MarshalAs(UnmanagedType.SafeArray)]ICOATreeView coaTreeView);
        [DispId(187)]
        int DeletePayTerm([MarshalAs(UnmanagedType.SafeArray)]IPayTerm payterm);
        [DispId(188)]
        int SavePayTerm([MarshalAs(UnmanagedType.SafeArray)]IPayTerm payterm);
        [DispId(189)]
        int SaveCountry([MarshalAs(UnmanagedType.SafeArray)]ICountry country);
        [DispId(190)]
        int DeleteCountry([MarshalAs(UnmanagedType.SafeArray)]ICountry country);
        /// <summary>
        /// Like FindVAT, but it also takes a DateTime, which crosses COM as an OLE DATE.
        /// </summary>
        [DispId(191)]
        IVAT FindVATByDate([MarshalAs(UnmanagedType.BStr)]string vatCode, DateTime transactionDate);


    }
}
