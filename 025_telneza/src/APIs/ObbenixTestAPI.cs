/*
 * Declares two COM-visible, dispatch-only interfaces: IManager, a broad session object, and
 * INumRange, a small editable record. IManager pairs get-only IList properties with int-returning
 * Load methods of matching names, offers lookups by string key in both object and int forms, and
 * takes record interfaces such as IParty, IInvoice or IAccount for load, save and delete calls.
 * GetErrorMessage maps an int to a string, and GetLastError hands back three strings through out
 * parameters. Each member's fixed DispId and each interface's fixed Guid together form the binary
 * contract COM clients depend on.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace TelneZa
{
    /// <summary>
    /// ComVisible exposes the interface to COM and the Guid becomes its interface ID.
    /// InterfaceIsIDispatch makes it dispatch-only, so clients reach members by DispId through
    /// IDispatch.Invoke rather than through a vtable. Changing the Guid makes COM treat this as a
    /// different interface.
    /// </summary>
    [ComVisible(true)]
    [Guid("8DFDDA4C-B897-4528-B73F-24FFDB73DC94")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IManager : IDisposable
    {
        /// <summary>
        /// DispId 0 is DISPID_VALUE, so a late-bound client that uses the object as a value without
        /// naming a member gets IsLogined.
        /// </summary>
        [DispId(0)] bool IsLogined { get; }
        [DispId(1)] bool UseDefaults { get; set; }

        /// <summary>
        /// These list properties have no setters, so callers can only read them. Each shares a name
        /// with a Load method declared further down, such as Accounts with LoadAccounts, but the
        /// interface does not say when a list is filled or what that method's int means.
        /// </summary>
        [DispId(2)] IList Clients { get; }
        [DispId(3)] IList Accounts { get; }
        [DispId(4)] IList CostCenters { get; }
        [DispId(5)] IList Currencies { get; }
        [DispId(6)] IList Countries { get; }
        [DispId(7)] IList Languages { get; }
        [DispId(8)] IList Banks { get; }
        [DispId(9)] IList BankAccounts { get; }
        [DispId(10)] IList NumRanges { get; }
        [DispId(11)] IList PayTerms { get; }
        [DispId(12)] IList PayTypes { get; }
        [DispId(13)] IList VATCodes { get; }
        [DispId(14)] IList Parties { get; }
        [DispId(15)] IList Transactions { get; }
        [DispId(16)] IList Invoices { get; }

        /// <summary>
        /// These three are read-only here. IManager declares SetGlobalClient, SetGlobalFiscalYear
        /// and SetGlobalVATPeriod, which take the same interface types.
        /// </summary>
        [DispId(17)] IClient Client { get; }
        [DispId(18)] IFiscalYear FiscalYear { get; }
        [DispId(19)] IVATPeriod VatPeriod { get; }

        /// <summary>
        /// Takes a bare int and returns text. Nothing in the interface ties it to a particular
        /// method's return value, so the caller decides which code to pass.
        /// </summary>
        [DispId(20)]
        string GetErrorMessage([In] int errorCode);

        /// <summary>
        /// Unlike the many int-returning calls here, it returns a bool and hands back a string
        /// through msg. Over IDispatch that out parameter travels as a by-reference VARIANT, so a
        /// caller needs a variable in that position to see the text.
        /// </summary>
        [DispId(21)]
        bool Login([In] string ip, [In] string userName, [In] string password, out string msg);

        [DispId(22)]
        int Logout();

        [DispId(23)] int LoadGlobalClients();

        [DispId(24)]
        int SetGlobalClient([In, MarshalAs(UnmanagedType.SafeArray)] IClient client);

        [DispId(25)]
        int SetGlobalFiscalYear([In, MarshalAs(UnmanagedType.SafeArray)] IFiscalYear fiscalYear);

        [DispId(26)]
        int SetGlobalVATPeriod([In, MarshalAs(UnmanagedType.SafeArray)] IVATPeriod vatPeriod);

        [DispId(27)] int LoadAccounts();
        [DispId(28)] int LoadCostCenters();
        [DispId(29)] int LoadCurrencies();
        [DispId(30)] int LoadCountries();
        [DispId(31)] int LoadLanguages();
        [DispId(32)] int LoadBanks();
        [DispId(33)] int LoadBankAccounts();
        [DispId(34)] int LoadNumRanges();
        [DispId(35)] int LoadPayTerms();
        [DispId(36)] int LoadPayTypes();
        [DispId(37)] int LoadVATCodes();
        [DispId(38)] int LoadParties();

        [DispId(39)]
        int LoadParty([Out, MarshalAs(UnmanagedType.SafeArray)] IParty party);

        [DispId(40)]
        int SaveParty([In, MarshalAs(UnmanagedType.SafeArray)] IParty party);

        [DispId(41)]
        int DeleteParty([In, MarshalAs(UnmanagedType.SafeArray)] IParty party);

        /// <summary>
        /// Looks up by a numeric number and returns the object through out, keeping the int return
        /// for the call's own result. FindFreeParty further down has the same shape but takes a
        /// string number.
        /// </summary>
        [DispId(42)]
        int FindParty([In] int partyNum, [MarshalAs(UnmanagedType.SafeArray)] out IParty party);

        [DispId(43)]
        int SaveDebtor([In, MarshalAs(UnmanagedType.SafeArray)] IDebtor debtor);

        [DispId(44)]
        int DeleteDebtor([In, MarshalAs(UnmanagedType.SafeArray)] IDebtor debtor);

        [DispId(45)]
        int SaveCreditor([In, MarshalAs(UnmanagedType.SafeArray)] ICreditor creditor);

        [DispId(46)]
        int DeleteCreditor([In, MarshalAs(UnmanagedType.SafeArray)] ICreditor creditor);

        [DispId(47)] int LoadTransactions();

        [DispId(48)]
        int LoadTransaction([Out, MarshalAs(UnmanagedType.SafeArray)] ITransaction transaction);

        [DispId(49)]
        int SaveTransaction([In, MarshalAs(UnmanagedType.SafeArray)] ITransaction transaction);

        [DispId(50)]
        int DeleteTransaction([In, MarshalAs(UnmanagedType.SafeArray)] ITransaction transaction);

        [DispId(51)]
        int FindTransaction([In] int docNum, [MarshalAs(UnmanagedType.SafeArray)] out ITransaction transaction);

        [DispId(52)] int LoadInvoices();

        [DispId(53)]
        int LoadInvoice([Out, MarshalAs(UnmanagedType.SafeArray)] IInvoice invoice);

        [DispId(54)]
        int SaveInvoice([In, MarshalAs(UnmanagedType.SafeArray)] IInvoice invoice);

        [DispId(55)]
        int DeleteInvoice([In, MarshalAs(UnmanagedType.SafeArray)] IInvoice invoice);

        /// <summary>
        /// The same bool flag also appears in FindFreeInvoice and LoadInvoicesByValueDate. Its
        /// meaning is fixed by the implementation, so a caller should pass it consistently across
        /// those calls.
        /// </summary>
        [DispId(56)]
        int FindInvoice([In] int invoiceNum, [In] bool debtorOrCreditor,
            [MarshalAs(UnmanagedType.SafeArray)] out IInvoice invoice);

        [DispId(57)] void Close();

        [DispId(58)] bool IsDropUser { get; set; }

        /// <summary>
        /// Takes no input, so the three strings and the int it returns come from state the
        /// implementation keeps, unlike GetErrorMessage, which is given a code.
        /// </summary>
        [DispId(59)]
        int GetLastError(out string caption, out string message, out string description);

        /// <summary>
        /// Each lookup comes in two forms taking the same string key: one returns the interface
        /// object and one returns an int, for example FindAccount and FindAccountID. What either
        /// returns when nothing matches is up to the implementation.
        /// </summary>
        [DispId(60)] IAccount FindAccount([In] string accountCode);
        [DispId(61)] int FindAccountID([In] string accountCode);
        [DispId(62)] ICostCenter FindCostCenter([In] string ccCode);
        [DispId(63)] int FindCostCenterID([In] string ccCode);
        [DispId(64)] ICurrency FindCurrency([In] string isoCode);
        [DispId(65)] int FindCurrencyID([In] string isoCode);
        [DispId(66)] ICountry FindCountry([In] string countryCode);
        [DispId(67)] int FindCountryID([In] string countryCode);
        [DispId(68)] ILanguage FindLanguage([In] string languageCode);
        [DispId(69)] int FindLanguageID([In] string languageCode);
        [DispId(70)] IBank FindBank([In] string bankCode);
        [DispId(71)] int FindBankID([In] string bankCode);
        [DispId(72)] IBankAccount FindBankAccount([In] string bankAccountName);
        [DispId(73)] int FindBankAccountID([In] string bankAccountName);
        [DispId(74)] INumRange FindNumRange([In] string numRangeCode);
        [DispId(75)] int FindNumRangeID([In] string numRangeCode);
        [DispId(76)] IVAT FindVAT([In] string vatCode);
        [DispId(77)] int FindVATID([In] string vatCode);
        [DispId(78)] IPayType FindPayType([In] string payTypeName);
        [DispId(79)] int FindPayTypeID([In] string payTypeName);
        [DispId(80)] IPayTerm FindPayTerm([In] string payTermCode);
        [DispId(81)] int FindPayTermID([In] string payTermCode);

        [DispId(82)]
        bool FillVATPosting([In, MarshalAs(UnmanagedType.SafeArray)] IPosting posting,
            [In, MarshalAs(UnmanagedType.SafeArray)] IVAT vat);

        [DispId(83)]
        bool FillVATPostingByCode([In, MarshalAs(UnmanagedType.SafeArray)] IPosting posting, [In] string vatCode);

        /// <summary>
        /// DispIds here are not contiguous; 83 is followed by 86. IDispatch only needs each DispId
        /// to be unique within the interface, and renumbering one breaks clients bound to the old
        /// number.
        /// </summary>
        [DispId(86)] bool AutoSetContraAccount { get; set; }

        /// <summary>
        /// MarshalAs Currency sends each decimal as a COM CURRENCY, a 64-bit integer scaled by
        /// 10,000, so values keep four decimal places. A balance of 1234.5 travels as 12,345,000.
        /// Amounts beyond roughly plus or minus 922 trillion cannot be represented and fail to
        /// convert.
        /// </summary>
        [DispId(87)]
        int GetAccountBalance([In, MarshalAs(UnmanagedType.SafeArray)] IAccount account,
            [MarshalAs(UnmanagedType.Currency)] out decimal balance,
            [MarshalAs(UnmanagedType.Currency)] out decimal balanceFC);

        /// <summary>
        /// DateTime parameters are marshaled as an OLE Automation DATE, a double whose integer part
        /// counts days and whose fraction is the time of day; noon adds 0.5 to the day number.
        /// </summary>
        [DispId(88)]
        int GetAccountBalanceByDate([In, MarshalAs(UnmanagedType.SafeArray)] IAccount account, [In] DateTime date,
            [MarshalAs(UnmanagedType.Currency)] out decimal balance, [MarshalAs(UnmanagedType.Currency)] out decimal balanceFC);

        [DispId(89)]
        int GetAccountBalanceByCode([In] string code, [MarshalAs(UnmanagedType.Currency)] out decimal balance,
            [MarshalAs(UnmanagedType.Currency)] out decimal balanceFC);

        [DispId(90)]
        int GetAccountBalanceByCodeAndDate([In] string code, [In] DateTime date, [MarshalAs(UnmanagedType.Currency)] out decimal balance,
            [MarshalAs(UnmanagedType.Currency)] out decimal balanceFC);

        /// <summary>
        /// The dateFrom and dateUntil pair bounds the range here, as in LoadCOATreeByDates,
        /// GetCOABalanceByCodeAndDates and GetAccountPostings. Whether the end is inclusive is
        /// decided by the implementation.
        /// </summary>
        [DispId(91)]
        int LoadAccountsByDates([In] DateTime dateFrom, [In] DateTime dateUntil);

        [DispId(92)]
        int LoadConsolidatedClients([Out, MarshalAs(UnmanagedType.SafeArray)] IClient client);

        //'***** COA.
        [DispId(93)] IList COAs { get; }
        [DispId(94)] IList AccountAreas { get; }
        [DispId(95)] int LoadCOATree();
        [DispId(96)] bool UseSSL { get; set; }
        [DispId(97)] bool IsSSL { get; }
        [DispId(98)] bool UseCertificateValidation { get; set; }

        /// <summary>
        /// Both the name and the value are strings and the result is a bool, so any typed setting
        /// has to be passed in text form.
        /// </summary>
        [DispId(99)]
        bool SetParam([In] string paramName, [In] string paramValue);

        //'***** Manual Payments.
        [DispId(100)] int LoadManualPayments();

        [DispId(101)]
        int LoadManualPayment([Out, MarshalAs(UnmanagedType.SafeArray)] IPayment payment);

        [DispId(102)]
        int SaveManualPayment([In, MarshalAs(UnmanagedType.SafeArray)] IPayment payment);

        [DispId(103)]
        int DeleteManualPayment([In, MarshalAs(UnmanagedType.SafeArray)] IPayment payment);

        [DispId(104)] IList ManualPayments { get; }

        [DispId(105)]
        int FindFreeInvoice([In] string freeInvoiceNum, [In] bool debtorOrCreditor,
            [MarshalAs(UnmanagedType.SafeArray)] out IInvoice invoice);

        [DispId(106)]
        int FindFreeParty([In] string freePartyNum, [MarshalAs(UnmanagedType.SafeArray)] out IParty party);

        [DispId(107)]
        int SaveBankAccount([In, MarshalAs(UnmanagedType.SafeArray)] IBankAccount bankAccount);

        [DispId(108)]
        int DeleteBankAccount([In, MarshalAs(UnmanagedType.SafeArray)] IBankAccount bankAccount);

        [DispId(109)]
        int LoadInvoicesByValueDate([In] DateTime valueDate, [In] bool debtorOrCreditor, [In] bool onlyOpen);

        [DispId(110)]
        int SaveCostCenter([In, MarshalAs(UnmanagedType.SafeArray)] ICostCenter costCenter);

        [DispId(111)]
        int NewAccount([In, MarshalAs(UnmanagedType.SafeArray)] IAccount account, [In] string parentCode);

        /// <summary>
        /// Unlike FillVATPosting and FillVATPostingByCode, which return a bool, this returns void,
        /// so a caller has no result to check. Its gross amounts use the same four-place Currency
        /// marshaling as the balances.
        /// </summary>
        [DispId(112)]
        void FillVATPostingAmount([In, MarshalAs(UnmanagedType.SafeArray)] IPosting posting,
            [In, MarshalAs(UnmanagedType.SafeArray)] IVAT vat,
            [In, MarshalAs(UnmanagedType.Currency)] decimal grossAmount,
            [In, MarshalAs(UnmanagedType.Currency)] decimal grossFCAmount);

        [DispId(113)]
        int LoadTransactionByPosting([In, MarshalAs(UnmanagedType.SafeArray)] IPosting posting,
            [MarshalAs(UnmanagedType.SafeArray)] out ITransaction transaction);

        [DispId(114)]
        int LoadInvoiceByPosting([In, MarshalAs(UnmanagedType.SafeArray)] IPosting posting,
            [MarshalAs(UnmanagedType.SafeArray)] out IInvoice invoice);

        [DispId(115)]
        int LoadManualPaymentByPosting([In, MarshalAs(UnmanagedType.SafeArray)] IPosting posting,
            [MarshalAs(UnmanagedType.SafeArray)] out IPayment payment);

        /// <summary>
        /// These two decimals have no MarshalAs, so default interop marshaling sends them as a COM
        /// DECIMAL. That type keeps more than the four decimal places the Currency-marshaled
        /// members allow.
        /// </summary>
        [DispId(116)]
        int SetAccountStartingBalance([In, MarshalAs(UnmanagedType.SafeArray)] IAccount account,
            [In] decimal startingBalance, [In] decimal startingBalanceFC);

        [DispId(117)] string CertThumbprint { get; set; }

        [DispId(119)] bool IsAutoLogin { get; set; }

        [DispId(121)]
        int GetCOABalanceByCodeAndDates([In] string code, [In] DateTime dateFrom, [In] DateTime dateUntil,
            [MarshalAs(UnmanagedType.Currency)] out decimal balance, [MarshalAs(UnmanagedType.Currency)] out decimal balanceFC);

        [DispId(122)]
        int LoadCOATreeByDates([In] DateTime dateFrom, [In] DateTime dateUntil);

        [DispId(123)] IList Reports { get; }
        [DispId(124)] IList ReportJobs { get; }
        [DispId(125)] int LoadReports();
        [DispId(126)] int LoadReportJobs();

        [DispId(127)]
        int PrintReport([In, MarshalAs(UnmanagedType.SafeArray)] IReport report,
            [In] int fileType, [In] string filePath);

        [DispId(128)]
        int PrintReportJob([In, MarshalAs(UnmanagedType.SafeArray)] IReportJob reportJob,
            [In] int fileType, [In] string filePath);

        [DispId(134)] int LoadUserProfile();
        [DispId(135)] int SaveUserProfile();
        [DispId(136)]
        int ChangeUserPassword(string oldPassword, string newPassword);

        [DispId(138)]
        int SetDefaultNumRange([In, MarshalAs(UnmanagedType.SafeArray)] INumRange numRange);

        [DispId(141)]
        int SaveClient([In, MarshalAs(UnmanagedType.SafeArray)] IClient client);

        [DispId(143)]
        int LoadFiscalYears([In, MarshalAs(UnmanagedType.SafeArray)] IClient client);

        /// <summary>
        /// Three by-value parameters follow the record with no In attribute; by-value bool and int
        /// are input-only under COM marshaling anyway. copyBudgetType is a raw int with no enum
        /// constraining it.
        /// </summary>
        [DispId(144)]
        int NewFiscalYear(
            [In, MarshalAs(UnmanagedType.SafeArray)] IFiscalYear fy,
            bool isCopyNumRanges,
            bool isResetNumRanges,
            int copyBudgetType);

        [DispId(145)]
        int SaveFiscalYear([In, MarshalAs(UnmanagedType.SafeArray)] IFiscalYear fy);

        [DispId(146)]
        int DeleteFiscalYear([In, MarshalAs(UnmanagedType.SafeArray)] IFiscalYear fy);

        [DispId(147)] IDefaults Defaults { get; }

        [DispId(148)] IUserAccount UserAccount { get; }

        /// <summary>
        /// Both this method and GetUserCustomSettings carry the settings as one string keyed by
        /// applicationID, so any structure inside it is the caller's to encode and parse.
        /// </summary>
        [DispId(149)]
        int SaveUserCustomSettings(string applicationID, string settings);

        [DispId(150)]
        int GetUserCustomSettings(string applicationID, out string settings);

        /// <summary>
        /// Unlike the list properties, this returns its list through an out IList for one account
        /// ID and date range. The caller gets the list directly instead of reading a property after
        /// a Load call.
        /// </summary>
        [DispId(151)]
        int GetAccountPostings(int accountID, DateTime dateFrom, DateTime dateUntil, out IList AccountPostings);

        [DispId(152)]
        int SaveCOATreeView(ICOATreeView coaTreeView);

        [DispId(153)] int LoadInterests();
        [DispId(154)] int LoadPartners();
        [DispId(155)] int LoadDepreciations();

        [DispId(156)] IList Interests { get; }
        [DispId(157)] IList Partners { get; }
        [DispId(158)] IList Depreciations { get; }

        [DispId(159)] IPartner FindPartner([In] string partnerName);
        [DispId(160)] int FindPartnerID([In] string partnerName);
        [DispId(161)] IInterest FindInterest([In] string interestName);
        [DispId(162)] int FindInterestID([In] string interestName);
        [DispId(163)] IDepreciation FindDepreciation([In] string depreciationName);
        [DispId(164)] int FindDepreciationID([In] string depreciationName);

        [DispId(166)] bool UseAutoReconnect { get; set; }

        /// <summary>
        /// fileType is a raw int here, as in PrintReport and PrintReportJob, with no enum
        /// constraining it, and filePath is a plain string.
        /// </summary>
        [DispId(167)]
        int PrintReportFilter([In, MarshalAs(UnmanagedType.SafeArray)] IReport report,
            [In, MarshalAs(UnmanagedType.SafeArray)] IReportFilter reportFilter,
            [In] int fileType,
            [In] string filePath);

        [DispId(168)] void ResetBalancesCache();
        [DispId(169)] bool AutoResetBalanceCache { get; set; }

        [DispId(170)] IList RepLanguages { get; }
        [DispId(171)] int SetRepLanguage([In] IRepLanguage repLanguage);
        [DispId(172)] IRepLanguage RepLanguage { get; }

        [DispId(173)]
        int SaveBank([In, MarshalAs(UnmanagedType.SafeArray)] IBank bank);

        [DispId(174)]
        int DeleteBank([In, MarshalAs(UnmanagedType.SafeArray)] IBank bank);

        [DispId(175)]
        int SavePayTerm([In, MarshalAs(UnmanagedType.SafeArray)] IPayTerm payTerm);

        [DispId(176)]
        int DeletePayTerm([In, MarshalAs(UnmanagedType.SafeArray)] IPayTerm payTerm);
    }

    /// <summary>
    /// This second dispatch-only interface has its own Guid. Its DispIds start again at 0 because
    /// each IDispatch interface numbers its members independently.
    /// </summary>
    [ComVisible(true)]
    [Guid("8A51E632-348A-402E-A67A-280EB923CB21")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INumRange
    {
        /// <summary>
        /// DispId 0 makes ID the default value of an INumRange for late-bound clients.
        /// </summary>
        [DispId(0)] int ID { get; set; }
        [DispId(1)] string Code { get; set; }
        [DispId(2)] string Name { get; set; }

        [DispId(3)] int FiscalYearFID { get; set; }
        [DispId(4)] int StartNum { get; set; }
        [DispId(5)] int CurrNum { get; set; }

        /// <summary>
        /// IsDefault has no setter. IManager declares SetDefaultNumRange, which takes an INumRange.
        /// </summary>
        [DispId(6)] bool IsDefault { get; }
        /// <summary>
        /// Reset sits at DispId 100, apart from the properties at 0 to 6. Any new member needs a
        /// number not already used by either group.
        /// </summary>
        [DispId(100)] void Reset();
    }
}
