/*
 * Exposes the client manager to COM callers through IManager. Each method forwards to the
 * TzClientManager base and returns the base's result converted to int. Arguments typed as
 * interfaces are turned into the concrete classes the base expects, mostly with as and a few with
 * a direct cast. The base's collections and current objects are republished as non-generic IList
 * values and as interface types. Methods whose base counterpart takes an extra argument fill it
 * with a fixed value: -1 for the date-ranged loads and null for the user profile and settings
 * calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TelneZa
{
    /// <summary>
    /// The fixed Guid keeps the COM class identity stable. ClassInterfaceType.None generates no
    /// class interface, so COM clients reach the object only through IManager, which is named as
    /// the default interface.
    /// </summary>
    [Guid("89ECD115-B972-4B0D-999A-4129B6241F4D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IManager))]
    public class Manager : TzClientManager, IManager, IDisposable
    {
        /// <summary>
        /// COM activation creates objects through a public parameterless constructor, so this one
        /// has to stay even though it is empty.
        /// </summary>
        public Manager()
        { }

        /// <summary>
        /// These explicit IManager implementations hand the base collections to COM as non-generic
        /// IList. The conversion to an interface is a reference conversion, so callers get the
        /// base's own collection objects, not copies, and see later changes made by the base.
        /// </summary>
        IList IManager.Clients { get { return Clients; } }
        IList IManager.Accounts { get { return Accounts; } }
        IList IManager.CostCenters { get { return CostCenters; } }
        IList IManager.Currencies { get { return Currencies; } }
        IList IManager.Countries { get { return Countries; } }
        IList IManager.Languages { get { return Languages; } }
        IList IManager.Banks { get { return Banks; } }
        IList IManager.BankAccounts { get { return BankAccounts; } }
        IList IManager.NumRanges { get { return NumRanges; } }
        IList IManager.PayTerms { get { return PayTerms; } }
        IList IManager.PayTypes { get { return PayTypes; } }
        IList IManager.VATCodes { get { return VATCodes; } }
        IList IManager.Parties { get { return Parties; } }
        IList IManager.Transactions { get { return Transactions; } }
        IList IManager.Invoices { get { return Invoices; } }
        IList IManager.COAs { get { return COAs; } }
        IList IManager.AccountAreas { get { return AccountAreas; } }
        IList IManager.ManualPayments { get { return ManualPayments; } }
        IList IManager.Reports { get { return Reports; } }
        IList IManager.ReportJobs { get { return ReportJobs; } }
        IList IManager.Interests { get { return Interests; } }
        IList IManager.Partners { get { return Partners; } }
        IList IManager.Depreciations { get { return Depreciations; } }
        IList IManager.RepLanguages { get { return RepLanguages; } }

        /// <summary>
        /// These are the current objects typed as interfaces for COM. Each returns the base member
        /// of the same name.
        /// </summary>
        IClient IManager.Client { get { return Client; } }
        IFiscalYear IManager.FiscalYear { get { return FiscalYear; } }
        IVATPeriod IManager.VatPeriod { get { return VatPeriod; } }
        IDefaults IManager.Defaults { get { return Defaults; } }
        IUserAccount IManager.UserAccount { get { return UserAccount; } }
        IRepLanguage IManager.RepLanguage { get { return RepLanguage; } }

        /// <summary>
        /// The out strings pass straight through from the base, and only the return value is
        /// converted to int.
        /// </summary>
        public int GetLastError(out string caption, out string message, out string description)
        {
            return (int)base.GetLastError(out caption, out message, out description);
        }
        /// <summary>
        /// The base. prefix matters in these pass-through methods. Where the base method has the
        /// same parameters, an unqualified call would bind to this class's own method and recurse
        /// until the stack overflows.
        /// </summary>
        public int Logout()
        {
            return (int)base.Logout();
        }
        /// <summary>
        /// This runs the same base.LoadClients as LoadClients further down, so the two methods are
        /// interchangeable.
        /// </summary>
        public int LoadGlobalClients()
        {
            return (int)base.LoadClients();
        }
        public string GetErrorMessage(int errorCode)
        {
            // Casting an int to an enum never fails in C#. A code with no named TzCommandError
            // member still reaches the base as that numeric value.
            TzCommandError tzCommandError = (TzCommandError)errorCode;
            return base.GetErrorMessage(tzCommandError);
        }
        public int SetGlobalClient(IClient client)
        {
            // The as operator yields null when the IClient comes from another class, and that null
            // is what the base receives. The other as conversions in this class behave the same
            // way.
            Client c = client as Client;
            return (int)base.SetGlobalClient(c);
        }
        public int SetGlobalFiscalYear(IFiscalYear fiscalYear)
        {
            FiscalYear fy = fiscalYear as FiscalYear;
            return (int)base.SetGlobalFiscalYear(fy);
        }
        public int SetGlobalVATPeriod(IVATPeriod vatPeriod)
        {
            VATPeriod vp = vatPeriod as VATPeriod;
            return (int)base.SetGlobalVATPeriod(vp);
        }
        public int LoadAccountsByDates(DateTime dateFrom, DateTime dateUntil)
        {
            // This delegates to the three-argument overload with -1 as its last argument. The
            // unqualified call binds to the base overload because this class declares no
            // three-argument version, so there is no recursion.
            return (int)LoadAccountsByDates(dateFrom, dateUntil, -1);
        }
        public int LoadAccounts()
        {
            // Same pattern as above: -1 is passed to the one-argument base overload.
            return (int)LoadAccounts(-1);
        }
        public int NewAccount(IAccount account, string parentCode)
        {
            // This is a direct cast, unlike the as conversions elsewhere. An IAccount of another
            // class throws InvalidCastException here instead of reaching the base as null, while
            // null itself casts to null.
            return (int)base.NewAccount((Account)account, parentCode);
        }
        public int SetAccountStartingBalance([In, MarshalAs(UnmanagedType.SafeArray)]IAccount account, [In]decimal startingBalance, [In]decimal startingBalanceFC)
        {
            // Same direct cast to Account as in NewAccount. Both starting balances are forwarded
            // unchanged.
            return (int)base.SetAccountStartingBalance((Account)account, startingBalance, startingBalanceFC);
        }
        public int LoadCostCenters()
        {
            return (int)base.LoadCostCenters();
        }
        public int SaveCostCenter(ICostCenter costCenter)
        {
            return (int)base.SaveCostCenter(costCenter as CostCenter);
        }
        public int LoadCurrencies()
        {
            return (int)base.LoadCurrencies();
        }
        public int LoadCountries()
        {
            return (int)base.LoadCountries();
        }
        public int LoadLanguages()
        {
            return (int)base.LoadLanguages();
        }
        public int LoadBanks()
        {
            return (int)base.LoadBanks();
        }
        public int LoadBankAccounts()
        {
            return (int)base.LoadBankAccounts();
        }
        public int LoadNumRanges()
		{
            return (int)base.LoadNumRanges();
        }
        public int LoadPayTerms()
        {
            return (int)base.LoadPayTerms();
        }
        public int SavePayTerm(IPayTerm iPayTerm)
        {
            PayTerm payTerm = iPayTerm as PayTerm;
            return (int)base.SavePayTerm(payTerm);
        }
        public int DeletePayTerm(IPayTerm iPayTerm)
        {
            PayTerm payTerm = iPayTerm as PayTerm;
            return (int)base.DeletePayTerm(payTerm);
        }
        public int LoadPayTypes()
        {
            return (int)base.LoadPayTypes();
        }
        public int LoadVATCodes()
        {
            return (int)base.LoadVATCodes();
        }
        public int LoadInterests()
        {
            return (int)base.LoadInterests();
        }
        public int LoadPartners()
        {
            return (int)base.LoadPartners();
        }
        public int LoadDepreciations()
        {
            return (int)base.LoadDepreciations();
        }
        public int SaveBankAccount(IBankAccount iBankAccount)
        {
            BankAccount bankAccount = iBankAccount as BankAccount;
            return (int)base.SaveBankAccount(bankAccount);
        }
        public int DeleteBankAccount(IBankAccount iBankAccount)
        {
            BankAccount bankAccount = iBankAccount as BankAccount;
            return (int)base.DeleteBankAccount(bankAccount);
        }
        public int SaveBank(IBank iBank)
        {
            Bank bank = iBank as Bank;
            return (int)base.SaveBank(bank);
        }
        public int DeleteBank(IBank iBank)
        {
            Bank bank = iBank as Bank;
            return (int)base.DeleteBank(bank);
        }
        public IAccount FindAccount(string accountCode)
		{
            // The Find methods convert the base result with as. A null result stays null, and a
            // result that does not implement the requested interface also comes back to COM as
            // null.
            return base.FindAccount(accountCode) as IAccount;
        }
        public ICostCenter FindCostCenter(string ccCode)
        {
            return base.FindCostCenter(ccCode) as ICostCenter;
        }
        public ICurrency FindCurrency(string isoCode)
        {
            return base.FindCurrency(isoCode) as ICurrency;
        }
        public ICountry FindCountry(string countryCode)
        {
            return base.FindCountry(countryCode) as ICountry;
        }
        public IPartner FindPartner(string partnerName)
        {
            return base.FindPartner(partnerName) as IPartner;
        }
        public IInterest FindInterest(string interestName)
        {
            return base.FindInterest(interestName) as IInterest;
        }
        public IDepreciation FindDepreciation(string depreciationName)
        {
            return base.FindDepreciation(depreciationName) as IDepreciation;
        }
        public ILanguage FindLanguage(string languageCode)
        {
            return base.FindLanguage(languageCode) as ILanguage;
        }
        public IBank FindBank(string bankCode)
        {
            return base.FindBank(bankCode) as IBank;
        }
        public IBankAccount FindBankAccount(string bankAccountName)
        {
            return base.FindBankAccount(bankAccountName) as IBankAccount;
        }
        public INumRange FindNumRange(string numRangeCode)
        {
            return base.FindNumRange(numRangeCode) as INumRange;
        }
        public IVAT FindVAT(string vatCode)
        {
            return base.FindVAT(vatCode) as IVAT;
        }
        public IPayType FindPayType(string payTypeName)
        {
            return base.FindPayType(payTypeName) as IPayType;
        }
        public IPayTerm FindPayTerm(string payTermCode)
        {
            return base.FindPayTerm(payTermCode) as IPayTerm;
        }
        public bool FillVATPosting(IPosting posting, IVAT vat)
        {
            // The base's bool is returned directly, since there is no error code to convert here.
            Posting p = posting as Posting;
            VAT v = vat as VAT;
            return base.FillVATPosting(p, v);
        }
        public bool FillVATPostingByCode(IPosting posting, string vatCode)
        {
            Posting p = posting as Posting;
            return base.FillVATPostingByCode(p, vatCode);
        }
        public void FillVATPostingAmount(IPosting posting, IVAT vat, decimal grossAmount, decimal grossАСAmount)
        {
            // Nothing is returned, so a COM caller gets no error code from this call.
            base.FillVATPostingAmount(posting as Posting, vat as VAT, grossAmount, grossАСAmount);
        }
        public int GetAccountBalance(IAccount account, out decimal balance, out decimal balanceFC)
        {
            Account a = account as Account;
            // The balance out values flow straight through because the base declares them with the
            // same decimal type.
            return (int)base.GetAccountBalance(a, out  balance, out balanceFC);
        }
        public int GetAccountBalanceByDate(IAccount account, DateTime date, out decimal balance, out decimal balanceFC)
        {
            Account a = account as Account;
            return (int)base.GetAccountBalanceByDate(a, date, out balance, out balanceFC);
        }
        public int GetAccountBalanceByCode(string code, out decimal balance, out decimal balanceFC)
        {
            return (int)base.GetAccountBalanceByCode(code, out balance, out balanceFC);
        }
        public int GetAccountBalanceByCodeAndDate(string code, DateTime date, out  decimal balance, out decimal balanceFC)
        {
            return (int)base.GetAccountBalanceByCodeAndDate(code, date, out balance, out balanceFC);
        }
        public int LoadParties()
        {
            return (int)base.LoadParties();
        }
        public int LoadParty(IParty party)
        {
            Party p = party as Party;
            return (int)base.LoadParty(p);
        }
        public int SaveParty(IParty party)
        {
            Party p = party as Party;
            return (int)base.SaveParty(p);
        }
        public int DeleteParty(IParty party)
        {
            Party p = party as Party;
            return (int)base.DeleteParty(p);
        }
        public int FindParty(int partyNum, out IParty party)
        {
            // The base fills an out Party. C# requires an out argument of exactly the parameter's
            // type, so a local Party receives it first and is then assigned to the IParty out
            // value.
            Party p;
            TzCommandError tzCommandError = base.FindParty(partyNum, out p);
            party = p;
            return (int)tzCommandError;
        }
        public int FindFreeParty(string freePartyNum, out IParty party)
        {
            Party p;
            // Same local-variable step as FindParty, here keyed by the free party number string.
            TzCommandError tzCommandError = base.FindFreeParty(freePartyNum, out p);
            party = p;
            return (int)tzCommandError;
        }
        public int SaveDebtor(IDebtor debtor)
        {
            Debtor d = debtor as Debtor;
            return (int)base.SaveDebtor(d);
        }
        public int GetCOABalanceByCodeAndDates(string code, DateTime dateFrom, DateTime dateUntil, out decimal balance, out decimal balanceFC)
        {
            return (int)base.GetCOABalanceByCodeAndDates(code, dateFrom, dateUntil, out balance, out balanceFC);
        }
        public int LoadCOATreeByDates(DateTime dateFrom, DateTime dateUntil)
        {
            // Same -1 delegation as LoadAccountsByDates, here for the COA tree.
            return (int)LoadCOATreeByDates(dateFrom, dateUntil, -1);
        }
        public int DeleteDebtor(IDebtor debtor)
        {
            Debtor d = debtor as Debtor;
            return (int)base.DeleteDebtor(d);
        }
        public int SaveCreditor(ICreditor creditor)
        {
            Creditor c = creditor as Creditor;
            return (int)base.SaveCreditor(c);
        }
        public int DeleteCreditor(ICreditor creditor)
        {
            Creditor c = creditor as Creditor;
            return (int)base.DeleteCreditor(c);
        }
        public int LoadTransactions()
        {
            return (int)base.LoadTransactions();
        }
        public int LoadTransaction(ITransaction transaction)
        {
            Transaction t = transaction as Transaction;
            return (int)base.LoadTransaction(t);
        }
        public int LoadTransactionByPosting(IPosting posting, out ITransaction transaction)
        {
            // Unlike FindTransaction, the base method takes the IPosting and an out ITransaction
            // itself, so no local variable or conversion is needed.
            return (int)base.LoadTransactionByPosting(posting, out transaction);
        }
        public int SaveTransaction(ITransaction transaction)
        {
            Transaction t = transaction as Transaction;
            return (int)base.SaveTransaction(t);
        }
        public int DeleteTransaction(ITransaction transaction)
        {
            Transaction t = transaction as Transaction;
            return (int)base.DeleteTransaction(t);
        }
        public int FindTransaction(int docNum, out ITransaction transaction)
        {
            Transaction t;
            // Same local-variable step as FindParty: the base's out Transaction is moved into the
            // ITransaction out value.
            TzCommandError tzCommandError = base.FindTransaction(docNum, out t);
            transaction = t;
            return (int)tzCommandError;
        }
        public int LoadInvoices()
        {
            return (int)base.LoadInvoices();
        }
        public int LoadInvoicesByValueDate(DateTime valueDate, bool debtorOrCreditor, bool onlyOpen)
        {
            // All three filter values go to the base unchanged.
            return (int)base.LoadInvoicesByValueDate(valueDate, debtorOrCreditor, onlyOpen);
        }
        public int LoadInvoice(IInvoice invoice)
        {
            Invoice i = invoice as Invoice;
            return (int)base.LoadInvoice(i);
        }
        public int LoadInvoiceByPosting(IPosting posting, out IInvoice invoice)
        {
            return (int)base.LoadInvoiceByPosting(posting, out invoice);
        }
        public int SaveInvoice(IInvoice invoice)
        {
            Invoice i = invoice as Invoice;
            return (int)base.SaveInvoice(i);
        }
        public int DeleteInvoice(IInvoice invoice)
        {
            Invoice i = invoice as Invoice;
            return (int)base.DeleteInvoice(i);
        }
        public int FindInvoice(int invoiceNum, bool debtorOrCreditor, out IInvoice invoice)
        {
            Invoice i;
            // Same pattern again, with debtorOrCreditor forwarded unchanged next to the invoice
            // number.
            TzCommandError tzCommandError = base.FindInvoice(invoiceNum, debtorOrCreditor, out i);
            invoice = i;
            return (int)tzCommandError;
        }
        public int FindFreeInvoice(string freeInvoiceNum, bool debtorOrCreditor, out IInvoice invoice)
        {
            Invoice i;
            TzCommandError tzCommandError = base.FindFreeInvoice(freeInvoiceNum, debtorOrCreditor, out i);
            invoice = i;
            return (int)tzCommandError;
        }
        public int LoadManualPayments()
        {
            return (int)base.LoadManualPayments();
        }
        public int LoadManualPayment(IPayment payment)
        {
            Payment p = payment as Payment;
            return (int)base.LoadManualPayment(p);
        }
        public int LoadManualPaymentByPosting(IPosting posting, out IPayment payment)
        {
            return (int)base.LoadManualPaymentByPosting(posting, out payment);
        }
        public int SaveManualPayment(IPayment payment)
        {
            Payment p = payment as Payment;
            return (int)base.SaveManualPayment(p);
        }
        public int DeleteManualPayment(IPayment payment)
        {
            Payment p = payment as Payment;
            return (int)base.DeleteManualPayment(p);
        }
        public int LoadConsolidatedClients(IClient client)
        {
            Client c = client as Client;
            return (int)base.LoadConsolidatedClients(c);
        }
        public int LoadCOATree()
        {
            return (int)base.LoadCOATree();
        }
        public int LoadReports()
        {
            return (int)base.LoadReports();
        }
        public int LoadReportJobs()
        {
            return (int)base.LoadReportJobs();
        }
        public int PrintReport(IReport report, int fileType, string filePath)
        {
            // PrintReport is PrintReportFilter with a null filter. The file type and path are
            // forwarded as given.
            return (int)base.PrintReportFilter(report, null, fileType, filePath);
        }
        public int PrintReportFilter(IReport report, IReportFilter reportFilter, int fileType, string filePath)
        {
            return (int)base.PrintReportFilter(report, reportFilter, fileType, filePath);
        }
        public int PrintReportJob(IReportJob reportJob, int fileType, string filePath)
        {
            return (int)base.PrintReportJob(reportJob, fileType, filePath);
        }
        public int LoadUserAccounts()
        {
            return (int)base.LoadUserAccounts();
        }
        /// <summary>
        /// This takes the concrete UserAccount, not IUserAccount, so no conversion happens and
        /// callers must supply that class.
        /// </summary>
        public int SaveUserAccount(UserAccount user)
        {
            return (int)base.SaveUserAccount(user);
        }
        public int DeleteUserAccount(IUserAccount user)
        {
            return (int)base.DeleteUserAccount(user);
        }
        public IUserAccount FindUserAccount(string login)
        {
            // The base result is returned as IUserAccount without an as conversion.
            return base.FindUserAccount(login);
        }
        public int LoadUserProfile()
        {
            // The base overload takes one extra argument, and this method and SaveUserProfile pass
            // null for it.
            return (int)LoadUserProfile(null);
        }
        public int SaveUserProfile()
        {
            return (int)SaveUserProfile(null);
        }
        public int ChangeUserPassword(string oldPassword, string newPassword)
        {
            return (int)base.ChangeUserPassword(oldPassword, newPassword);
        }
        public int SetDefaultNumRange(INumRange numRange)
        {
            // From here on, several methods pass the interface straight to the base. So the base
            // accepts INumRange, IClient and IFiscalYear themselves, unlike the methods above that
            // convert to a concrete class first.
            return (int)base.SetDefaultNumRange(numRange);
        }
        public int LoadClients()
        {
            return (int)base.LoadClients();
        }
        public int NewClient(IClient client)
        {
            return (int)base.NewClient(client);
        }
        public int SaveClient(IClient client)
        {
            return (int)base.SaveClient(client);
        }
        public int DeleteClient(IClient client)
        {
            return (int)base.DeleteClient(client);
        }
        public int LoadFiscalYears(IClient client)
        {
            return (int)base.LoadFiscalYears(client);
        }
        public int NewFiscalYear(IFiscalYear fy, bool isCopyNumRanges, bool isResetNumRanges, int copyBudgetType)
        {
            // The int from COM is cast to CopyBudgetType without a range check, so any number
            // reaches the base.
            return (int)base.NewFiscalYear(fy, isCopyNumRanges, isResetNumRanges, (CopyBudgetType)copyBudgetType);
        }
        public int SaveFiscalYear(IFiscalYear fy)
		{
            return (int)base.SaveFiscalYear(fy);
        }
        public int DeleteFiscalYear(IFiscalYear fy)
        {
            return (int)base.DeleteFiscalYear(fy);
        }

        public int SaveUserCustomSettings(string applicationID, string settings)
        {
            // The settings calls pass null as the base overload's extra last argument.
            return (int)SaveUserCustomSettings(applicationID, settings, null);
        }
        public int GetUserCustomSettings(string applicationID, out string settings)
        {
            return (int)GetUserCustomSettings(applicationID, out settings, null);
        }

        /// <summary>
        /// This overload returns the generic list, and the IList overload below wraps it for COM.
        /// </summary>
        public int GetAccountPostings(int accountID, DateTime dateFrom, DateTime dateUntil, out List<BalancePosting> AccountPostings)
        {
           return (int)base.GetAccountPostings(accountID, dateFrom, dateUntil, out AccountPostings);
        }
        public int SaveCOATreeView(ICOATreeView coaTreeView)
        {
            return (int)base.SaveCOATreeView(coaTreeView);
        }
        public int SetRepLanguage(IRepLanguage repLanguage)
        {
            RepLanguage rl = repLanguage as RepLanguage;
            return (int)base.SetRepLanguage(rl);
        }

        public int GetAccountPostings(int accountID, DateTime dateFrom, DateTime dateUntil, out IList AccountPostings)
        {
            List<BalancePosting> postings;
            // Because postings is a List<BalancePosting> local, this call binds to the generic
            // overload above rather than back to this one. Its result code and list are then
            // passed on unchanged.
            int result = this.GetAccountPostings(accountID, dateFrom, dateUntil, out postings);
            AccountPostings = postings;
            return result;
        }
        protected override void Init()
        {
            // base.Init runs first and UseDefaults is set afterwards, so false is the value left
            // in place whatever base.Init assigns.
            base.Init();
            UseDefaults = false;
        }
    }
}
