/*
 * Exposes the TzClientManager functionality to COM clients as IManager, mostly through thin
 * wrappers that convert between COM-facing interface types and the concrete row classes.
 * Collection and current-row properties hide the base members with new and hand them out typed as
 * IData or as a row interface. Most operations call the base method and cast its result to int, so
 * COM callers receive a plain status code; GetErrorMessage can later turn that code back into
 * text. Many arguments arrive as interfaces and are narrowed with as before the call, and out
 * results come back through locals of the concrete type. Construction sets the localization from
 * TzTypesSettings.ProductLanguage and then runs Init, which switches UseDefaults off.
 */
using System;
using System.Runtime.InteropServices;
using PelvaTor;
using IxtaVik;

namespace DradaVel
{
    /// <summary>
    /// COM registration rests on this GUID. ComDefaultInterface makes IManager the default
    /// interface, and ClassInterfaceType.None means no class interface is generated, so COM clients
    /// see only the members of the implemented interfaces.
    /// </summary>
    [GuidAttribute("C57A442A-5703-4561-AAFF-C285CE3A99AC")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IManager))]
    public class Manager : TzClientManager, IManager
    {
        /// <summary>
        /// COM activation needs a public parameterless constructor, and this one always builds a
        /// manager without GUI.
        /// </summary>
        public Manager()
            : this(false)
        {
        }

        /// <summary>
        /// Passes false as the base's first argument and forwards withGUI as the second.
        /// LocalizationID is set before Init runs, so Init and anything it triggers start with the
        /// product language already in place.
        /// </summary>
        protected Manager(bool withGUI)
            : base(false, withGUI)
        {
            LocalizationID = TzTypesSettings.ProductLanguage;
            Init();
        }

        #region Collections properties

        /// <summary>
        /// Each property returns the base member of the same name, hidden with new so that COM
        /// clients see it typed as IData rather than as the base class's type.
        /// </summary>
        public new IData RepLanguages => base.RepLanguages;
        public new IData Clients => base.Clients;
        public new IData Accounts => base.Accounts;
        public new IData CostCenters => base.CostCenters;
        public new IData Currencies => base.Currencies;
        public new IData Countries => base.Countries;
        public new IData Languages => base.Languages;
        public new IData Banks => base.Banks;
        public new IData Budgets => base.Budgets;
        public new IData BankAccounts => base.BankAccounts;
        public new IData NumRanges => base.NumRanges;
        public new IData PayTerms => base.PayTerms;
        public new IData PayTypes => base.PayTypes;
        public new IData VATCodes => base.VATCodes;
        public new IData Interests => base.Interests;
        public new IData Partners => base.Partners;
        public new IData Depreciations => base.Depreciations;
        public new IData Parties => base.Parties;
        public new IData Transactions => base.Transactions;
        public new IData Invoices => base.Invoices;
        public new IData ManualPayments => base.ManualPayments;
        public new IData COAs => base.COAs;
        public new IData AccountAreas => base.AccountAreas;

        #endregion Collections properties

        #region Current rows properties

        /// <summary>
        /// These return the base class's current client, fiscal year, VAT period, defaults, user
        /// and report language typed as their interfaces. Several report and user collections sit
        /// in this group too.
        /// </summary>
        public new IClient Client => base.Client;
        public new IFiscalYear FiscalYear => base.FiscalYear;
        public new IVATPeriod VatPeriod => base.VatPeriod;
        public new IData Reports => base.Reports;
        public new IData ReportJobs => base.ReportJobs;
        public new IData UserAccounts => base.UserAccounts;
        public new IData UserGroups => base.UserGroups;
        public new IDefaults Defaults => base.Defaults;
        public new IUserAccount UserAccount => base.UserAccount;
        public new IData FrTrees => base.FrTrees;
        public new IRepLanguage RepLanguage => base.RepLanguage;

        #endregion Current rows properties

        /// <summary>
        /// Login forwards to the base Login2 and returns its bool result together with the msg
        /// text. Logout forwards to Logout2 and returns its result as an int code.
        /// </summary>
        public bool Login(string ip, string userName, string password, out string msg)
        {
            return Login2(ip, userName, password, out msg);
        }

        public int Logout()
        {
            return (int) Logout2();
        }

        /// <summary>
        /// Calls the same base LoadClients as the LoadClients method further down, so both give the
        /// same result.
        /// </summary>
        public int LoadGlobalClients()
        {
            return (int) base.LoadClients();
        }

        /// <summary>
        /// Casts the code straight to TzCommandError without checking that it is a defined value,
        /// so the int codes returned by the other methods can be passed back here to get their
        /// text.
        /// </summary>
        public string GetErrorMessage(int errorCode)
        {
            var en = (TzCommandError) errorCode;
            return base.GetErrorMessage(en);
        }

        /// <summary>
        /// The caption, message and description come back through out parameters; only the status
        /// is converted to int.
        /// </summary>
        public int GetLastError(out string caption, out string message, out string description)
        {
            return (int) base.GetLastError(out caption, out message, out description);
        }

        /// <summary>
        /// When the argument is not a Client, the as cast yields null, and that null is what the
        /// base receives. The same holds for every as-cast wrapper below.
        /// </summary>
        public int SetGlobalClient(IClient client)
        {
            var cl = client as Client;
            return (int) base.SetGlobalClient(cl);
        }

        /// <summary>
        /// Works like SetGlobalClient but also hands the password to the base.
        /// </summary>
        public int SetProtectedGlobalClient(IClient client, string password)
        {
            var cl = client as Client;
            return (int) base.SetProtectedGlobalClient(cl, password);
        }

        public int SetGlobalFiscalYear(IFiscalYear fiscalYear)
        {
            var fy = fiscalYear as FiscalYear;
            return (int) base.SetGlobalFiscalYear(fy);
        }

        public int SetGlobalVATPeriod(IVATPeriod vatPeriod)
        {
            var fy = vatPeriod as VATPeriod;
            return (int) base.SetGlobalVATPeriod(fy);
        }

        /// <summary>
        /// Supplies -1 as the third argument of the three-parameter overload. LoadAccounts and
        /// LoadCOATreeByDates fill their extra argument with -1 in the same way.
        /// </summary>
        public int LoadAccountsByDates(DateTime dateFrom, DateTime dateUntil)
        {
            return (int) LoadAccountsByDates(dateFrom, dateUntil, -1);
        }

        public int LoadAccounts()
        {
            return (int) LoadAccounts(-1);
        }

        /// <summary>
        /// Unlike the as casts elsewhere, this direct cast throws InvalidCastException when the
        /// caller's IAccount is some other implementation, instead of passing null on.
        /// </summary>
        public int NewAccount(IAccount account, string parentCode)
        {
            return (int) base.NewAccount((Account) account, parentCode);
        }

        /// <summary>
        /// Uses the same direct cast as NewAccount, so it also throws for an IAccount that is not
        /// an Account.
        /// </summary>
        public int SetAccountStartingBalance([In] [MarshalAs(UnmanagedType.SafeArray)] IAccount account,
            [In] decimal startingBalance, [In] decimal startingBalanceFC)
        {
            return (int) base.SetAccountStartingBalance((Account) account, startingBalance, startingBalanceFC);
        }

        public int LoadCostCenters()
        {
            return (int) base.LoadCostCenters();
        }

        public int SaveCostCenter(ICostCenter costCenter)
        {
            return (int) base.SaveCostCenter(costCenter as CostCenter);
        }


        public int LoadCurrencies()
        {
            return (int) base.LoadCurrencies();
        }

        public int LoadCountries()
        {
            return (int) base.LoadCountries();
        }

        public int LoadLanguages()
        {
            return (int) base.LoadLanguages();
        }

        public int LoadBanks()
        {
            return (int) base.LoadBanks();
        }

        public int LoadBudgets()
        {
            return (int) base.LoadBudgets();
        }


        public int LoadBankAccounts()
        {
            return (int) base.LoadBankAccounts();
        }

        public int LoadNumRanges()
        {
            return (int) base.LoadNumRanges();
        }

        public int LoadPayTerms()
        {
            return (int) base.LoadPayTerms();
        }

        public int LoadPayTypes()
        {
            return (int) base.LoadPayTypes();
        }

        public int LoadVATCodes()
        {
            return (int) base.LoadVATCodes();
        }

        public int LoadInterests()
        {
            return (int) base.LoadInterests();
        }

        public int LoadPartners()
        {
            return (int) base.LoadPartners();
        }


        public int LoadDepreciations()
        {
            return (int) base.LoadDepreciations();
        }

        /// <summary>
        /// The bank and bank-account save and delete methods narrow the interface to the concrete
        /// class and return the base status as an int.
        /// </summary>
        public int SaveBankAccount(IBankAccount iBankAccount)
        {
            var bankAccount = iBankAccount as BankAccount;
            return (int) base.SaveBankAccount(bankAccount);
        }

        public int DeleteBankAccount(IBankAccount iBankAccount)
        {
            var bankAccount = iBankAccount as BankAccount;
            return (int) base.DeleteBankAccount(bankAccount);
        }

        public int SaveBank(IBank iBank)
        {
            var bank = iBank as Bank;
            return (int) base.SaveBank(bank);
        }

        public int DeleteBank(IBank iBank)
        {
            var bank = iBank as Bank;
            return (int) base.DeleteBank(bank);
        }


        /// <summary>
        /// Each Find method passes the lookup key through unchanged and returns the base result
        /// typed as the interface.
        /// </summary>
        public IAccount FindAccount(string accountCode)
        {
            return base.FindAccount(accountCode);
        }

        public ICostCenter FindCostCenter(string ccCode)
        {
            return base.FindCostCenter(ccCode);
        }

        public ICurrency FindCurrency(string isoCode)
        {
            return base.FindCurrency(isoCode);
        }

        public ICountry FindCountry(string countryCode)
        {
            return base.FindCountry(countryCode);
        }

        public IPartner FindPartner(string partnerName)
        {
            return base.FindPartner(partnerName);
        }

        public IInterest FindInterest(string interestName)
        {
            return base.FindInterest(interestName);
        }

        public IDepreciation FindDepreciation(string depreciationName)
        {
            return base.FindDepreciation(depreciationName);
        }

        public ILanguage FindLanguage(string languageCode)
        {
            return base.FindLanguage(languageCode);
        }

        public IBank FindBank(string bankCode)
        {
            return base.FindBank(bankCode);
        }

        public IBankAccount FindBankAccount(string bankAccountName)
        {
            return base.FindBankAccount(bankAccountName);
        }

        public INumRange FindNumRange(string numRangeCode)
        {
            return base.FindNumRange(numRangeCode);
        }

        public IVAT FindVAT(string vatCode)
        {
            return base.FindVAT(vatCode);
        }

        public IPayType FindPayType(string payTypeName)
        {
            return base.FindPayType(payTypeName);
        }

        public IPayTerm FindPayTerm(string payTermCode)
        {
            return base.FindPayTerm(payTermCode);
        }

        /// <summary>
        /// Both arguments are narrowed with as before the base fills the posting. The bool result
        /// comes back without conversion.
        /// </summary>
        public bool FillVATPosting(IPosting posting, IVAT vat)
        {
            var pst = posting as Posting;
            var iVAT = vat as VAT;
            return base.FillVATPosting(pst, iVAT);
        }

        public bool FillVATPostingByCode(IPosting posting, string vatCode)
        {
            var pst = posting as Posting;
            return base.FillVATPostingByCode(pst, vatCode);
        }

        /// <summary>
        /// The optional isInclusive defaults to null. A C# call with four arguments binds to the
        /// overload below, because overload resolution prefers a candidate with no omitted optional
        /// parameters; that overload also passes null.
        /// </summary>
        public void FillVATPostingAmount(IPosting posting, IVAT vat, decimal grossAmount, decimal grossFСAmount,
            bool? isInclusive = null)
        {
            base.FillVATPostingAmount(posting as Posting, vat as VAT, grossAmount, grossFСAmount, isInclusive);
        }

        public void FillVATPostingAmount(IPosting posting, IVAT vat, decimal grossAmount, decimal grossFСAmount)
        {
            base.FillVATPostingAmount(posting as Posting, vat as VAT, grossAmount, grossFСAmount, null);
        }

        /// <summary>
        /// Both balances come back through out parameters and only the status is converted. The
        /// ByDate, ByCode and ByCodeAndDate variants differ only in how the account and date are
        /// given.
        /// </summary>
        public int GetAccountBalance(IAccount account, out decimal balance, out decimal balanceFC)
        {
            var acc = account as Account;
            return (int) base.GetAccountBalance(acc, out balance, out balanceFC);
        }

        public int GetAccountBalanceByDate(IAccount account, DateTime date, out decimal balance, out decimal balanceFC)
        {
            var acc = account as Account;
            return (int) base.GetAccountBalanceByDate(acc, date, out balance, out balanceFC);
        }

        public int GetAccountBalanceByCode(string code, out decimal balance, out decimal balanceFC)
        {
            return (int) base.GetAccountBalanceByCode(code, out balance, out balanceFC);
        }

        public int GetAccountBalanceByCodeAndDate(string code, DateTime date, out decimal balance,
            out decimal balanceFC)
        {
            return (int) base.GetAccountBalanceByCodeAndDate(code, date, out balance, out balanceFC);
        }

        public int LoadParties()
        {
            return (int) base.LoadParties();
        }

        /// <summary>
        /// Load, save and delete for parties, debtors and creditors narrow the argument with as. A
        /// Party passed here carries its own Person, Debtor and Creditor objects.
        /// </summary>
        public int LoadParty(IParty party)
        {
            var pr = party as Party;
            return (int) base.LoadParty(pr);
        }

        public int SaveParty(IParty party)
        {
            var pr = party as Party;
            return (int) base.SaveParty(pr);
        }

        public int DeleteParty(IParty party)
        {
            var pr = party as Party;
            return (int) base.DeleteParty(pr);
        }

        /// <summary>
        /// The base returns the match through an out Party, and an out argument must have exactly
        /// the parameter's type. The result therefore goes through a concrete local and is then
        /// assigned to the interface-typed out parameter. FindFreeParty, FindTransaction,
        /// FindInvoice and FindFreeInvoice use the same pattern.
        /// </summary>
        public int FindParty(int partyNum, out IParty party)
        {
            Party pr;
            var ret = base.FindParty(partyNum, out pr);
            party = pr;
            return (int) ret;
        }

        public int FindFreeParty(string freePartyNum, out IParty party)
        {
            Party pr;
            var ret = base.FindFreeParty(freePartyNum, out pr);
            party = pr;
            return (int) ret;
        }


        public int SaveDebtor(IDebtor debtor)
        {
            var deb = debtor as Debtor;
            return (int) base.SaveDebtor(deb);
        }

        /// <summary>
        /// Takes a code and a date range instead of an object and returns both balances through out
        /// parameters.
        /// </summary>
        public int GetCOABalanceByCodeAndDates(string code, DateTime dateFrom, DateTime dateUntil, out decimal balance,
            out decimal balanceFC)
        {
            return (int) base.GetCOABalanceByCodeAndDates(code, dateFrom, dateUntil, out balance, out balanceFC);
        }

        /// <summary>
        /// Passes -1 as the third argument, like LoadAccountsByDates.
        /// </summary>
        public int LoadCOATreeByDates(DateTime dateFrom, DateTime dateUntil)
        {
            return (int) LoadCOATreeByDates(dateFrom, dateUntil, -1);
        }


        public int DeleteDebtor(IDebtor debtor)
        {
            var deb = debtor as Debtor;
            return (int) base.DeleteDebtor(deb);
        }

        public int SaveCreditor(ICreditor creditor)
        {
            var cred = creditor as Creditor;
            return (int) base.SaveCreditor(cred);
        }

        public int DeleteCreditor(ICreditor creditor)
        {
            var cred = creditor as Creditor;
            return (int) base.DeleteCreditor(cred);
        }

        public int LoadTransactions()
        {
            return (int) base.LoadTransactions();
        }

        public int LoadTransaction(ITransaction transaction)
        {
            var tr = transaction as Transaction;
            return (int) base.LoadTransaction(tr);
        }

        /// <summary>
        /// Here the base already takes the interface posting and returns an ITransaction, so no
        /// conversion is needed. The invoice and payment ByPosting methods work the same way.
        /// </summary>
        public int LoadTransactionByPosting(IPosting posting, out ITransaction transaction)
        {
            return (int) base.LoadTransactionByPosting(posting, out transaction);
        }

        public int SaveTransaction(ITransaction transaction)
        {
            var tr = transaction as Transaction;
            return (int) base.SaveTransaction(tr);
        }

        public int DeleteTransaction(ITransaction transaction)
        {
            var tr = transaction as Transaction;
            return (int) base.DeleteTransaction(tr);
        }

        public int FindTransaction(int docNum, out ITransaction transaction)
        {
            Transaction tr;
            var ret = base.FindTransaction(docNum, out tr);
            transaction = tr;
            return (int) ret;
        }

        /// <summary>
        /// LoadInvoices takes no arguments, while the two methods below pass role, open-state and
        /// date arguments to the base.
        /// </summary>
        public int LoadInvoices()
        {
            return (int) base.LoadInvoices();
        }

        /// <summary>
        /// Passes null for both date bounds, keeps only the value date, and calls the overload with
        /// nullable dates.
        /// </summary>
        public int LoadInvoicesByValueDate(DateTime valueDate, bool debtorOrCreditor, bool onlyOpen)
        {
            return (int) LoadInvoicesBy(debtorOrCreditor, onlyOpen, null, null, valueDate);
        }

        /// <summary>
        /// The explicit DateTime? casts make the call bind to the overload with nullable dates.
        /// With plain DateTime arguments the call would resolve to this same method and recurse
        /// without end.
        /// </summary>
        public int LoadInvoicesBy(bool debtorOrCreditor, bool onlyOpen, DateTime dateFrom, DateTime dateUntil,
            DateTime valueDate)
        {
            return (int) LoadInvoicesBy(debtorOrCreditor, onlyOpen, (DateTime?) dateFrom, (DateTime?) dateUntil,
                (DateTime?) valueDate);
        }

        public int LoadInvoice(IInvoice invoice)
        {
            var inv = invoice as Invoice;
            return (int) base.LoadInvoice(inv);
        }

        public int LoadInvoiceByPosting(IPosting posting, out IInvoice invoice)
        {
            return (int) base.LoadInvoiceByPosting(posting, out invoice);
        }

        public int SaveInvoice(IInvoice invoice)
        {
            var inv = invoice as Invoice;
            return (int) base.SaveInvoice(inv);
        }

        public int DeleteInvoice(IInvoice invoice)
        {
            var inv = invoice as Invoice;
            return (int) base.DeleteInvoice(inv);
        }

        public int FindInvoice(int invoiceNum, bool debtorOrCreditor, out IInvoice invoice)
        {
            Invoice inv;
            var ret = base.FindInvoice(invoiceNum, debtorOrCreditor, out inv);
            invoice = inv;
            return (int) ret;
        }

        public int FindFreeInvoice(string freeInvoiceNum, bool debtorOrCreditor, out IInvoice invoice)
        {
            Invoice inv;
            var ret = base.FindFreeInvoice(freeInvoiceNum, debtorOrCreditor, out inv);
            invoice = inv;
            return (int) ret;
        }

        /// <summary>
        /// LoadManualPayments has three forms: no arguments, a date range with a role, and a role
        /// flag resolved against the current fiscal year.
        /// </summary>
        public int LoadManualPayments()
        {
            return (int) base.LoadManualPayments();
        }

        /// <summary>
        /// PersonRole is converted to TzPersonRole by numeric value, so the two enums must keep
        /// matching values. The default role is PersonRole.Party.
        /// </summary>
        public int LoadManualPaymentsByDatesAndRole(DateTime dateFrom, DateTime dateUntil,
            PersonRole personRole = PersonRole.Party)
        {
            return (int) LoadManualPayments(dateFrom, dateUntil, (TzPersonRole) personRole);
        }

        /// <summary>
        /// Reads DateFrom and DateUntil from the FiscalYear property, so it needs a current fiscal
        /// year. True selects the Debtor role and false the Creditor role.
        /// </summary>
        public int LoadManualPayments(bool debtorOrCreditor)
        {
            return (int) LoadManualPayments(FiscalYear.DateFrom, FiscalYear.DateUntil,
                debtorOrCreditor ? TzPersonRole.Debtor : TzPersonRole.Creditor);
        }

        public int LoadManualPayment(IPayment payment)
        {
            var mp = payment as Payment;
            return (int) base.LoadManualPayment(mp);
        }

        public int LoadManualPaymentByPosting(IPosting posting, out IPayment payment)
        {
            return (int) base.LoadManualPaymentByPosting(posting, out payment);
        }

        public int SaveManualPayment(IPayment payment)
        {
            var mp = payment as Payment;
            return (int) base.SaveManualPayment(mp);
        }

        public int DeleteManualPayment(IPayment payment)
        {
            var mp = payment as Payment;
            return (int) base.DeleteManualPayment(mp);
        }

        public int LoadConsolidatedClients(IClient client)
        {
            var cl = client as Client;
            return (int) base.LoadConsolidatedClients(cl);
        }

        public int LoadCOATree()
        {
            return (int) base.LoadCOATree();
        }

        public int LoadReports()
        {
            return (int) base.LoadReports();
        }

        public int LoadReportJobs()
        {
            return (int) base.LoadReportJobs();
        }

        /// <summary>
        /// Prints without a filter by passing null to the base PrintReportFilter. fileType and
        /// filePath go through unchanged.
        /// </summary>
        public int PrintReport(IReport report, int fileType, string filePath)
        {
            return (int) base.PrintReportFilter(report, null, fileType, filePath);
        }

        public int PrintReportFilter(IReport report, IReportFilter reportFilter, int fileType, string filePath)
        {
            return (int) base.PrintReportFilter(report, reportFilter, fileType, filePath);
        }

        /// <summary>
        /// PrintSavedReportFilter, GetReportFilter and SaveReportFilter pass the interface objects
        /// straight to the base without conversion.
        /// </summary>
        public int PrintSavedReportFilter(IReport report, IReportFilter reportFilter, int fileType, string filePath)
        {
            return (int) base.PrintSavedReportFilter(report, reportFilter, fileType, filePath);
        }

        /// <summary>
        /// The filter comes back through the out parameter typed as IReportFilter, so it can be
        /// handed directly to SaveReportFilter or PrintSavedReportFilter.
        /// </summary>
        public int GetReportFilter(IReport report, out IReportFilter reportFilter)
        {
            return (int) base.GetReportFilter(report, out reportFilter);
        }

        public int SaveReportFilter(IReport report, IReportFilter reportFilter)
        {
            return (int) base.SaveReportFilter(report, reportFilter);
        }

        /// <summary>
        /// Report jobs print with the same fileType and filePath arguments as single reports.
        /// </summary>
        public int PrintReportJob(IReportJob reportJob, int fileType, string filePath)
        {
            return (int) base.PrintReportJob(reportJob, fileType, filePath);
        }

        public int LoadUserAccounts()
        {
            return (int) base.LoadUserAccounts();
        }

        /// <summary>
        /// The user-account and client wrappers pass the interface objects to the base unchanged,
        /// because those base methods accept the interface types directly.
        /// </summary>
        public int SaveUserAccount(IUserAccount user)
        {
            return (int) base.SaveUserAccount(user);
        }

        public int DeleteUserAccount(IUserAccount user)
        {
            return (int) base.DeleteUserAccount(user);
        }

        public IUserAccount FindUserAccount(string login)
        {
            return base.FindUserAccount(login);
        }

        /// <summary>
        /// Passes null as the single argument of the base overload; SaveUserProfile does the same.
        /// </summary>
        public int LoadUserProfile()
        {
            return (int) LoadUserProfile(null);
        }

        public int SaveUserProfile()
        {
            return (int) SaveUserProfile(null);
        }

        /// <summary>
        /// Both passwords go to the base as given, and the result comes back as the int status.
        /// </summary>
        public int ChangeUserPassword(string oldPassword, string newPassword)
        {
            return (int) base.ChangeUserPassword(oldPassword, newPassword);
        }

        public int SetDefaultNumRange(INumRange numRange)
        {
            return (int) base.SetDefaultNumRange(numRange);
        }

        public int LoadClients()
        {
            return (int) base.LoadClients();
        }

        public int NewClient(IClient client)
        {
            return (int) base.NewClient(client);
        }

        public int SaveClient(IClient client)
        {
            return (int) base.SaveClient(client);
        }

        public int DeleteClient(IClient client)
        {
            return (int) base.DeleteClient(client);
        }

        public int LoadFiscalYears(IClient client)
        {
            return (int) base.LoadFiscalYears(client);
        }

        /// <summary>
        /// copyBudgetType is cast to CopyBudgetType without any check, so any int reaches the base,
        /// including values with no named member.
        /// </summary>
        public int NewFiscalYear(IFiscalYear fy, bool isCopyNumRanges, bool isResetNumRanges, int copyBudgetType)
        {
            return (int) base.NewFiscalYear(fy, isCopyNumRanges, isResetNumRanges, (CopyBudgetType) copyBudgetType);
        }

        public int SaveFiscalYear(IFiscalYear fy)
        {
            return (int) base.SaveFiscalYear(fy);
        }

        public int DeleteFiscalYear(IFiscalYear fy)
        {
            return (int) base.DeleteFiscalYear(fy);
        }

        /// <summary>
        /// All three user-settings wrappers pass null as the final base argument.
        /// GetUserCustomSettingsList returns the names as a string array through its out parameter.
        /// </summary>
        public int SaveUserCustomSettings(string applicationID, string settings)
        {
            return (int) SaveUserCustomSettings(applicationID, settings, null);
        }

        public int GetUserCustomSettings(string applicationID, out string settings)
        {
            return (int) GetUserCustomSettings(applicationID, out settings, null);
        }

        public int GetUserCustomSettingsList(out string[] settingsNames)
        {
            return (int) GetUserCustomSettingsList(out settingsNames, null);
        }

        public int GetAccountPostings(int accountID, DateTime dateFrom, DateTime dateUntil, out IData AccountPostings)
        {
            return (int) base.GetAccountPostings(accountID, dateFrom, dateUntil, out AccountPostings);
        }

        /// <summary>
        /// The saves and deletes for COA tree views, COAs, COA views and account areas forward the
        /// interface objects unchanged.
        /// </summary>
        public int SaveCOATreeView(ICOATreeView coaTreeView)
        {
            return (int) base.SaveCOATreeView(coaTreeView);
        }

        public int DeleteCOATreeView(ICOATreeView coaTreeView)
        {
            return (int) base.DeleteCOATreeView(coaTreeView);
        }

        public int SaveCOA(ICOA coa)
        {
            return (int) base.SaveCOA(coa);
        }

        public int DeleteCOA(ICOA coa)
        {
            return (int) base.DeleteCOA(coa);
        }

        public int SaveCOAView(ICOAView coaView)
        {
            return (int) base.SaveCOAView(coaView);
        }

        public int DeleteCOAView(ICOAView coaView)
        {
            return (int) base.DeleteCOAView(coaView);
        }

        public int SaveAccountArea(IAccountArea accountArea)
        {
            return (int) base.SaveAccountArea(accountArea);
        }

        public int DeleteAccountArea(IAccountArea accountArea)
        {
            return (int) base.DeleteAccountArea(accountArea);
        }

        public int SetRepLanguage(IRepLanguage repLanguage)
        {
            var rl = repLanguage as RepLanguage;
            return (int) base.SetRepLanguage(rl);
        }

        public int LoadFrTrees()
        {
            return (int) base.LoadFrTrees();
        }

        #region Inner code

        /// <summary>
        /// UseDefaults is set after base.Init, so this manager's false is the value left in place
        /// whatever base.Init assigns. The constructor calls this only after LocalizationID is set.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            UseDefaults = false;
        }

        #endregion Inner code
    }
}
