/*
 * Makes an accounting client manager available to COM callers through IManager by passing each
 * call on to the inherited TzClientManager. Creation runs from the public constructor to the
 * protected one with withGUI true, then to base(false, withGUI). After that, LocalizationID is set
 * to the product language and Init runs; its override turns UseDefaults off after the base Init.
 * Wrappers narrow COM interface arguments to the concrete classes the base expects, and cast base
 * status results to int so COM sees plain numeric codes. Collections and current selections are
 * re-exposed as read-only properties that return the inherited values unchanged.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using IxtaVik;
using PelvaTor;

namespace DradaVel
{
	/// <summary>
	/// OBBENIX Server Manager
	/// </summary>
	[Guid("C57A442A-5703-4561-AAFF-C285CE3A99AC")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
    [ComDefaultInterface(typeof(IManager))]
	public class Manager : TzClientManager, IManager, IDisposable
	{
		/// <summary>
		/// Public parameterless constructor, which COM activation of a creatable class needs. It
		/// chains to the protected constructor with withGUI set to true.
		/// </summary>
		public Manager() : this(true)
		{
		}
		
		/// <summary>
		/// Passes false as the first base argument and forwards withGUI as the second.
		/// LocalizationID is assigned before Init, so Init and anything it calls see the product
		/// language. Init is virtual, so this call runs the most derived override, even before a
		/// subclass constructor body has executed.
		/// </summary>
		protected Manager(bool withGUI) : base(false, withGUI)
		{
			this.LocalizationID = TzTypesSettings.ProductLanguage;
			Init();
		}

		#region Load Properties
		/// <summary>
		/// Each IData property below returns the inherited member of the same name unchanged. They
		/// let callers that hold this object through IManager reach the collections. Nothing is
		/// loaded or copied here.
		/// </summary>
		public IData RepLanguages
		{
			get
			{
				return base.RepLanguages;
			}
		}
        public IData Clients
        {
            get
            {
                return base.Clients;
            }
        }

        public IData Accounts
        {
            get
            {
                return base.Accounts;
            }
        }

        public IData CostCenters
        {
            get
            {
                return base.CostCenters;
            }
        }

        public IData Currencies
        {
            get
            {
                return base.Currencies;
            }
        }

        public IData Countries
        {
            get
            {
                return base.Countries;
            }
        }

        public IData Languages
        {
            get
            {
                return base.Languages;
            }
        }

        public IData Banks
        {
            get
            {
                return base.Banks;
            }
        }

        public IData Budgets
        {
            get
            {
                return base.Budgets;
            }
        }

        public IData BankAccounts
        {
            get
            {
                return base.BankAccounts;
            }
        }

        public IData NumRanges
        {
            get
            {
                return base.NumRanges;
            }
        }

        public IData PayTerms
        {
            get
            {
                return base.PayTerms;
            }
        }

        public IData PayTypes
        {
            get
            {
                return base.PayTypes;
            }
        }

        public IData VATCodes
        {
            get
            {
                return base.VATCodes;
            }
        }

        public IData Interests
        {
            get
            {
                return base.Interests;
            }
        }

        public IData Partners
        {
            get
            {
                return base.Partners;
            }
        }

        public IData Depreciations
        {
            get
            {
                return base.Depreciations;
            }
        }

        public IData Parties
        {
            get
            {
                return base.Parties;
            }
        }

        public IData Transactions
        {
            get
            {
                return base.Transactions;
            }
        }

        public IData Invoices
        {
            get
            {
                return base.Invoices;
            }
        }

        public IData ManualPayments
        {
            get
            {
                return base.ManualPayments;
            }
        }

        public IData COAs
        {
            get
            {
                return base.COAs;
            }
        }

        public IData AccountAreas
        {
            get
            {
                return base.AccountAreas;
            }
        }

        public IData UserAccounts
        {
            get
            {
                return base.UserAccounts;
            }
        }

        public IData UserGroups
        {
            get
            {
                return base.UserGroups;
            }
        }


        public IData Reports
        {
            get
            {
                return base.Reports;
            }
        }

        public IData ReportJobs
        {
            get
            {
                return base.ReportJobs;
            }
        }

        public IData FrTrees
        {
            get
            {
                return base.FrTrees;
            }
        }

        #endregion

        #region Local Properties
        /// <summary>
        /// Current-selection properties. Each returns the inherited value as is, and this class
        /// keeps no state of its own behind them.
        /// </summary>
        public IClient Client
		{
			get
			{
                return base.Client;
			}
        }

        public IFiscalYear FiscalYear
        {
            get
            {
                return base.FiscalYear;
            }
        }

        public IVATPeriod VatPeriod
        {
            get
            {
                return base.VatPeriod;
            }
        }

        public IDefaults Defaults
		{
			get
			{
				return base.Defaults;
			}
		}

		public IUserAccount UserAccount
		{
			get
			{
				return base.UserAccount;
			}
		}

		public IRepLanguage RepLanguage
		{
			get
			{
				return base.RepLanguage;
			}
        }
        #endregion

        #region Core Functions

        /// <summary>
        /// Forwards to the base Login2, not to a method named Login. The bool result and the msg
        /// out string both come straight from that call.
        /// </summary>
        public bool Login(string ip, string userName, string password, out string msg)
        {
            return base.Login2(ip, userName, password, out msg);
        }

        /// <summary>
        /// Casts the base result to int, the pattern this class uses for every status it returns,
        /// so COM callers get the numeric code.
        /// </summary>
        public int Logout()
        {
            return (int)base.Logout2();
        }

        #endregion

        #region Global Loading
        /// <summary>
        /// Makes the same base.LoadClients() call as LoadClients further down. Both names exist so
        /// either can be called through the COM surface.
        /// </summary>
        public int LoadGlobalClients()
        {
            return (int)base.LoadClients();
        }

        #endregion

        #region Messages
        /// <summary>
        /// Casts any int straight to TzCommandError. C# does not check that the value is a defined
        /// member, so unknown codes reach the base lookup unchanged. A code returned by a wrapper
        /// such as SaveInvoice can be passed back here to get its text.
        /// </summary>
        public string GetErrorMessage(int errorCode)
        {
            TzCommandError errCode = (TzCommandError)errorCode;
            return base.GetErrorMessage(errCode);
        }

        /// <summary>
        /// Returns the last error code as int and fills caption, message and description from the
        /// same base call.
        /// </summary>
        public int GetLastError(out string caption, out string message, out string description)
        {
            return (int)base.GetLastError(out caption, out message, out description);
        }

        #endregion

        #region Global Setups

        /// <summary>
        /// The as cast turns the COM-facing IClient into the concrete Client the base expects. An
        /// IClient implemented by any other class becomes null here instead of throwing, and the
        /// base then receives null. The other wrappers that narrow with as follow the same rule.
        /// </summary>
        public int SetGlobalClient(IClient client)
        {
            Client iClient = client as Client;
            return (int)base.SetGlobalClient(iClient);
        }

        /// <summary>
        /// Same conversion as SetGlobalClient. The password goes to the base's protected variant
        /// unchanged.
        /// </summary>
        public int SetProtectedGlobalClient(IClient client, string password)
        {
            Client iClient = client as Client;
            return (int)base.SetProtectedGlobalClient(iClient, password);
        }

        /// <summary>
        /// FiscalYear here names the concrete class, not the property of the same name. The as cast
        /// yields null for any other IFiscalYear implementation.
        /// </summary>
        public int SetGlobalFiscalYear(IFiscalYear fiscalYear)
        {
            FiscalYear fy = fiscalYear as FiscalYear;
            return (int)base.SetGlobalFiscalYear(fy);
        }

        public int SetGlobalVATPeriod(IVATPeriod vatPeriod)
        {
            VATPeriod period = vatPeriod as VATPeriod;
            return (int)base.SetGlobalVATPeriod(period);
        }


        #endregion

        #region Loading

        /// <summary>
        /// Calls the three-argument overload, not itself. The extra -1 makes overload resolution
        /// pick the other signature, so there is no recursion, and that result is cast to int.
        /// </summary>
        public int LoadAccountsByDates(DateTime dateFrom, DateTime dateUntil)
        {
            return (int)this.LoadAccountsByDates(dateFrom, dateUntil, -1);
        }

        /// <summary>
        /// Same pattern: the trailing -1 selects the one-argument LoadAccounts overload instead of
        /// this parameterless one.
        /// </summary>
        public int LoadAccounts()
        {
            return (int)this.LoadAccounts(-1);
        }

        /// <summary>
        /// Uses a direct cast instead of as, unlike most wrappers here. An IAccount of another
        /// class throws InvalidCastException, while null still passes through as null.
        /// </summary>
        public int NewAccount(IAccount account, string parentCode)
        {
            return (int)base.NewAccount((Account)account, parentCode);
        }

        /// <summary>
        /// Direct (Account) cast with the same rule as NewAccount. Both decimal amounts go to the
        /// base unchanged.
        /// </summary>
        public int SetAccountStartingBalance([In, MarshalAs(UnmanagedType.SafeArray)] IAccount account, [In] decimal startingBalance, [In] decimal startingBalanceFC)
        {
            return (int)base.SetAccountStartingBalance((Account)account, startingBalance, startingBalanceFC);
        }

        public int LoadCostCenters()
        {
            return (int)base.LoadCostCenters();
        }

        /// <summary>
        /// Narrowed with as, so an ICostCenter that is not a CostCenter reaches the base as null.
        /// </summary>
        public int SaveCostCenter(ICostCenter costCenter)
        {
            return (int)base.SaveCostCenter(costCenter as CostCenter);
        }

        /// <summary>
        /// This Load wrapper and the parameterless ones that follow take no arguments and only
        /// return the base status as int.
        /// </summary>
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

        public int LoadBudgets()
        {
            return (int)base.LoadBudgets();
        }

        public int LoadBankAccounts()
        {
            return (int)base.LoadBankAccounts();
        }

        public int LoadNumRanges()
        {
            return (int)base.LoadNumRanges();
        }

        public int LoadPartners()
        {
            return (int)base.LoadPartners();
        }

        public int LoadDepreciations()
        {
            return (int)base.LoadDepreciations();
        }

        public int LoadPayTerms()
        {
            return (int)base.LoadPayTerms();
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

        #endregion

        #region CRUD

        /// <summary>
        /// Bank and bank-account wrappers narrow the interface to its concrete class with as, then
        /// return the base status as int.
        /// </summary>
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
            Bank iBank1 = iBank as Bank;
            return (int)base.SaveBank(iBank1);
        }

        public int DeleteBank(IBank iBank)
        {
            Bank iBank1 = iBank as Bank;
            return (int)base.DeleteBank(iBank1);
        }

        #endregion

        #region Find

        /// <summary>
        /// Find methods return the base result directly with no status code, so the returned object
        /// is the caller's only signal. No conversion is needed because the base result is
        /// assignable to the interface type.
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

        /// <summary>
        /// Like FindVAT, but the transaction date also goes to the base lookup.
        /// </summary>
        public IVAT FindVATByDate(string vatCode, DateTime transactionDate)
        {
            return base.FindVATByDate(vatCode, transactionDate);
        }

        public IPayType FindPayType(string payTypeName)
        {
            return base.FindPayType(payTypeName);
        }

        public IPayTerm FindPayTerm(string payTermCode)
        {
            return base.FindPayTerm(payTermCode);
        }

        #endregion 

        #region VAT Posting

        /// <summary>
        /// Both arguments are narrowed with as, so either one of another implementing class becomes
        /// null before the base call. Returns the base bool rather than a status code.
        /// </summary>
        public bool FillVATPosting(IPosting posting, IVAT vat)
        {
            Posting iPosting = posting as Posting;
            VAT iVAT = vat as VAT;
            return base.FillVATPosting(iPosting, iVAT);
        }

        /// <summary>
        /// Variant that hands the VAT code string to the base instead of a VAT object. Only the
        /// posting is converted.
        /// </summary>
        public bool FillVATPostingByCode(IPosting posting, string vatCode)
        {
            Posting iPosting = posting as Posting;
            return base.FillVATPostingByCode(iPosting, vatCode);
        }

        /// <summary>
        /// isInclusive is optional and nullable. An explicit true or false, or null, goes to the
        /// base as given.
        /// </summary>
        public void FillVATPostingAmount(IPosting posting, IVAT vat, decimal grossAmount, decimal grossFСAmount, bool? isInclusive = null)
        {
            base.FillVATPostingAmount(posting as Posting, vat as VAT, grossAmount, grossFСAmount, isInclusive);
        }

        /// <summary>
        /// A four-argument call binds to this overload, because C# prefers a candidate without
        /// omitted optional parameters. It passes null for isInclusive, which matches the default
        /// of the overload above.
        /// </summary>
        public void FillVATPostingAmount(IPosting posting, IVAT vat, decimal grossAmount, decimal grossFСAmount)
        {
            base.FillVATPostingAmount(posting as Posting, vat as VAT, grossAmount, grossFСAmount, null);
        }


        #endregion

        #region Account Balance

        /// <summary>
        /// The int is the status, and the two balances come back through the out decimals. The
        /// account is narrowed with as, so another IAccount implementation reaches the base as
        /// null.
        /// </summary>
        public int GetAccountBalance(IAccount account, out decimal balance, out decimal balanceFC)
        {
            Account iAccount = account as Account;
            return (int)base.GetAccountBalance(iAccount, out balance, out balanceFC);
        }

        public int GetAccountBalanceByDate(IAccount account, DateTime date, out decimal balance, out decimal balanceFC)
        {
            Account iAccount = account as Account;
            return (int)base.GetAccountBalanceByDate(iAccount, date, out balance, out balanceFC);
        }

        /// <summary>
        /// The code-based variants skip object conversion and pass the code string straight to the
        /// base.
        /// </summary>
        public int GetAccountBalanceByCode(string code, out decimal balance, out decimal balanceFC)
        {
            return (int)base.GetAccountBalanceByCode(code, out balance, out balanceFC);
        }

        public int GetAccountBalanceByCodeAndDate(string code, DateTime date, out decimal balance, out decimal balanceFC)
        {
            return (int)base.GetAccountBalanceByCodeAndDate(code, date, out balance, out balanceFC);
        }

        /// <summary>
        /// Takes a dateFrom and dateUntil range for the COA code instead of a single date, and
        /// returns both decimals through out parameters.
        /// </summary>
        public int GetCOABalanceByCodeAndDates(string code, DateTime dateFrom, DateTime dateUntil, out decimal balance, out decimal balanceFC)
        {
            return (int)base.GetCOABalanceByCodeAndDates(code, dateFrom, dateUntil, out balance, out balanceFC);
        }

        #endregion

        #region Debtors

        public int LoadParties()
        {
            return (int)base.LoadParties();
        }

        /// <summary>
        /// Party wrappers narrow IParty with as, so an object that is not a Party goes to the base
        /// as null.
        /// </summary>
        public int LoadParty(IParty party)
        {
            Party iParty = party as Party;
            return (int)base.LoadParty(iParty);
        }

        public int SaveParty(IParty party)
        {
            Party iParty = party as Party;
            return (int)base.SaveParty(iParty);
        }

        public int DeleteParty(IParty party)
        {
            Party iParty = party as Party;
            return (int)base.DeleteParty(iParty);
        }

        /// <summary>
        /// The local Party exists because an out argument must match the parameter type exactly.
        /// The base declares out Party, so it cannot take the caller's out IParty. The result is
        /// copied to the interface out after the call, and retVal holds the status until it is
        /// returned.
        /// </summary>
        public int FindParty(int partyNum, out IParty party)
        {
            Party iParty;
            TzCommandError retVal = base.FindParty(partyNum, out iParty);
            party =  iParty;

            return (int)retVal;
        }
        /// <summary>
        /// Same temporary-and-copy pattern as FindParty, with a string number instead of an int.
        /// </summary>
        public int FindFreeParty(string freePartyNum, out IParty party)
        {
            Party iParty;
            TzCommandError retVal = base.FindFreeParty(freePartyNum, out iParty);
            party = iParty;

            return (int)retVal;
        }
        /// <summary>
        /// Debtor narrowed with as, with the same null rule as the other wrappers.
        /// </summary>
        public int SaveDebtor(IDebtor debtor)
        {
            Debtor iDebtor = debtor as Debtor;
            return (int)base.SaveDebtor(iDebtor);
        }


        /// <summary>
        /// Calls the three-argument LoadCOATreeByDates overload with -1. The extra argument keeps
        /// this method from calling itself.
        /// </summary>
        public int LoadCOATreeByDates(DateTime dateFrom, DateTime dateUntil)
        {
            return (int)LoadCOATreeByDates(dateFrom, dateUntil, -1);
        }



        public int DeleteDebtor(IDebtor debtor)
        {
            Debtor iDebtor = debtor as Debtor;
            return (int)base.DeleteDebtor(iDebtor);
        }

        #endregion

        #region Creditors

        /// <summary>
        /// Creditor wrappers use the same as conversion as the debtor ones.
        /// </summary>
        public int SaveCreditor(ICreditor creditor)
        {
            Creditor iCreditor = creditor as Creditor;
            return (int)base.SaveCreditor(iCreditor);
        }

        public int DeleteCreditor(ICreditor creditor)
        {
            Creditor iCreditor = creditor as Creditor;
            return (int)base.DeleteCreditor(iCreditor);
        }

        #endregion

        #region Transactions

        public int LoadTransactions()
        {
            return (int)base.LoadTransactions();
        }

        /// <summary>
        /// Transaction narrowed with as. An ITransaction of another class reaches the base as null.
        /// </summary>
        public int LoadTransaction(ITransaction transaction)
        {
            Transaction iTransaction = transaction as Transaction;
            return (int)base.LoadTransaction(iTransaction);
        }

        /// <summary>
        /// Unlike LoadTransaction, the posting and the out transaction go to the base as interface
        /// types, with no conversion or temporary.
        /// </summary>
        public int LoadTransactionByPosting(IPosting posting, out ITransaction transaction)
        {
            return (int)base.LoadTransactionByPosting(posting, out transaction);
        }

        public int SaveTransaction(ITransaction transaction)
        {
            Transaction iTransaction = transaction as Transaction;
            return (int)base.SaveTransaction(iTransaction);
        }

        public int DeleteTransaction(ITransaction transaction)
        {
            Transaction iTransaction = transaction as Transaction;
            return (int)base.DeleteTransaction(iTransaction);
        }

        /// <summary>
        /// Uses a Transaction temporary, for the same out-parameter type rule described at
        /// FindParty.
        /// </summary>
        public int FindTransaction(int docNum, out ITransaction transaction)
        {
            Transaction iTransaction;
            TzCommandError retVal = base.FindTransaction(docNum, out iTransaction);
            transaction = iTransaction;

            return (int)retVal;
        }

        #endregion

        #region Invoices

        public int LoadInvoices()
		{
			return (int)base.LoadInvoices();
		}

        /// <summary>
        /// Binds to the base LoadInvoicesBy with nullable dates. The two nulls cannot convert to
        /// the DateTime parameters of this class's own LoadInvoicesBy, so that overload is not a
        /// candidate. No date range is sent, only valueDate.
        /// </summary>
        public int LoadInvoicesByValueDate(DateTime valueDate, bool debtorOrCreditor, bool onlyOpen)
        {
            return (int)this.LoadInvoicesBy(debtorOrCreditor, onlyOpen, null, null, valueDate);
        }

        /// <summary>
        /// Takes non-nullable dates and casts each to DateTime? for the base call, so all three
        /// dates are always supplied. A caller cannot leave the range open through this overload.
        /// </summary>
        public int LoadInvoicesBy(bool debtorOrCreditor, bool onlyOpen, DateTime dateFrom, DateTime dateUntil, DateTime valueDate)
        {
            return (int)base.LoadInvoicesBy(debtorOrCreditor, onlyOpen, (DateTime?)dateFrom, (DateTime?)dateUntil, (DateTime?)valueDate);
        }

        public int LoadInvoice(IInvoice invoice)
		{
			Invoice iInvoice = invoice as Invoice;
			return (int)base.LoadInvoice(iInvoice);
        }

        /// <summary>
        /// Like LoadTransactionByPosting: the interface types go to the base unconverted, and the
        /// base fills the out invoice directly.
        /// </summary>
        public int LoadInvoiceByPosting(IPosting posting, out IInvoice invoice)
        {
            return (int)base.LoadInvoiceByPosting(posting, out invoice);
        }

        public int SaveInvoice(IInvoice invoice)
		{
			Invoice iInvoice = invoice as Invoice;
			return (int)base.SaveInvoice(iInvoice);
		}

		public int DeleteInvoice(IInvoice invoice)
		{
			Invoice iInvoice = invoice as Invoice;
			return (int)base.DeleteInvoice(iInvoice);
		}

		/// <summary>
		/// debtorOrCreditor goes to the base unchanged. The Invoice temporary exists for the
		/// out-parameter type rule described at FindParty.
		/// </summary>
		public int FindInvoice(int invoiceNum, bool debtorOrCreditor, out IInvoice invoice)
		{
            Invoice iInvoice;
            TzCommandError retVal = base.FindInvoice(invoiceNum, debtorOrCreditor, out iInvoice);
            invoice = iInvoice;
            
            return (int)retVal;
		}

        /// <summary>
        /// String-number variant of FindInvoice with the same temporary-and-copy steps.
        /// </summary>
        public int FindFreeInvoice(string freeInvoiceNum, bool debtorOrCreditor, out IInvoice invoice)
        {
            Invoice iInvoice;
            TzCommandError retVal = base.FindFreeInvoice(freeInvoiceNum, debtorOrCreditor, out iInvoice);
            invoice = iInvoice;
            
            return (int)retVal;
        }
        #endregion

        #region Manual Payments

        public int LoadManualPayments()
        {
            return (int)base.LoadManualPayments();
        }

        /// <summary>
        /// Casts PersonRole to TzPersonRole by underlying numeric value, not by name, so the two
        /// enums must keep matching values for each role. PersonRole.Party is used when the caller
        /// omits the role.
        /// </summary>
        public int LoadManualPaymentsByDatesAndRole(DateTime dateFrom, DateTime dateUntil, PersonRole personRole = PersonRole.Party)
        { 
            return (int)this.LoadManualPayments(dateFrom, dateUntil, (TzPersonRole)personRole);
        }

        /// <summary>
        /// Takes its range from the current FiscalYear's DateFrom and DateUntil, so a null
        /// FiscalYear throws NullReferenceException here. For example, false calls the
        /// three-argument overload with the fiscal year's two dates and TzPersonRole.Creditor; true
        /// uses TzPersonRole.Debtor.
        /// </summary>
        public int LoadManualPayments(bool debtorOrCreditor)
        {
            return (int)this.LoadManualPayments(this.FiscalYear.DateFrom, this.FiscalYear.DateUntil, (debtorOrCreditor) ? TzPersonRole.Debtor : TzPersonRole.Creditor);
        }

        public int LoadManualPayment(IPayment payment)
        {
            Payment iPayment = payment as Payment;
            return (int)base.LoadManualPayment(iPayment);
        }

        /// <summary>
        /// Posting and out payment go to the base as interface types, like the other ByPosting
        /// wrappers.
        /// </summary>
        public int LoadManualPaymentByPosting(IPosting posting, out IPayment payment)
        {
            return (int)base.LoadManualPaymentByPosting(posting, out payment);
        }

        public int SaveManualPayment(IPayment payment)
        {
            Payment iPayment = payment as Payment;
            return (int)base.SaveManualPayment(iPayment);
        }

        public int DeleteManualPayment(IPayment payment)
        {
            Payment iPayment = payment as Payment;
            return (int)base.DeleteManualPayment(iPayment);
        }

        #endregion

        #region Consolidation
        /// <summary>
        /// Client narrowed with as, so an IClient of another class becomes null.
        /// </summary>
        public int LoadConsolidatedClients(IClient client)
        {
            Client iClient = client as Client;
            return (int)base.LoadConsolidatedClients(iClient);
        }
        #endregion

        #region COA
        public int LoadCOATree()
        {
            return (int)base.LoadCOATree();
        }
        #endregion

        #region Reports
        public int LoadReports()
        {
            return (int)base.LoadReports();
        }

        public int LoadReportJobs()
        {
            return (int)base.LoadReportJobs();
        }

        /// <summary>
        /// Calls the base PrintReportFilter with a null filter, so PrintReport and
        /// PrintReportFilter share one base path. fileType is passed as a raw int with no check
        /// here.
        /// </summary>
        public int PrintReport(IReport report, int fileType, string filePath)
		{
			return (int) base.PrintReportFilter(report, null, fileType, filePath);
        }

		public int PrintReportFilter(IReport report, IReportFilter reportFilter, int fileType, string filePath)
		{
			return (int)base.PrintReportFilter(report, reportFilter, fileType, filePath);
        }

		/// <summary>
		/// Calls base.PrintSavedReportFilter, a different base method from the one
		/// PrintReportFilter uses, with the same four arguments.
		/// </summary>
		public int PrintSavedReportFilter(IReport report, IReportFilter reportFilter, int fileType, string filePath)
		{
			return (int)base.PrintSavedReportFilter(report, reportFilter, fileType, filePath);
        }

		/// <summary>
		/// [Out] marks reportFilter as output-only for interop marshalling, and the base call fills
		/// it.
		/// </summary>
		public int GetReportFilter(IReport report, [Out]out IReportFilter reportFilter)
		{
			return (int)base.GetReportFilter(report, out reportFilter);
        }

		public int SaveReportFilter(IReport report, IReportFilter reportFilter)
		{
			return (int)base.SaveReportFilter(report, reportFilter);
        }

		public int PrintReportJob(IReportJob reportJob, int fileType, string filePath)
		{
			return (int)base.PrintReportJob(reportJob, fileType, filePath);
		}

        #endregion

        #region UserAccounts
        public int LoadUserAccounts()
        {
            return (int)base.LoadUserAccounts();
        }

        /// <summary>
        /// User-account wrappers pass the interface object to the base as is, with no as
        /// conversion, unlike the Party or Invoice wrappers.
        /// </summary>
        public int SaveUserAccount(IUserAccount user)
        {
            return (int)base.SaveUserAccount(user);
        }

        public int DeleteUserAccount(IUserAccount user)
        {
            return (int)base.DeleteUserAccount(user);
        }

        public IUserAccount FindUserAccount(string login)
        {
            return base.FindUserAccount(login);
        }

        /// <summary>
        /// Calls the one-argument LoadUserProfile overload with null. SaveUserProfile below does
        /// the same with its own overload.
        /// </summary>
        public int LoadUserProfile()
        {
            return (int)this.LoadUserProfile(null);
        }

        public int SaveUserProfile()
        {
            return (int)this.SaveUserProfile(null);
        }
                
        public int ChangeUserPassword(string oldPassword, string newPassword)
        {
            return (int)base.ChangeUserPassword(oldPassword, newPassword);
        }

        /// <summary>
        /// The INumRange goes to the base without conversion.
        /// </summary>
        public int SetDefaultNumRange(INumRange numRange)
        {
            return (int)base.SetDefaultNumRange(numRange);
        }
        
        #endregion

        #region Clients
        public int LoadClients()
        {
            return (int)base.LoadClients();
        }

        /// <summary>
        /// Client wrappers in this region pass IClient to the base unconverted, unlike
        /// SetGlobalClient, which narrows to Client first.
        /// </summary>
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

        /// <summary>
        /// copyBudgetType is cast from int to CopyBudgetType without a range check, so any int
        /// reaches the base. The two bool flags go through unchanged.
        /// </summary>
        public int NewFiscalYear(IFiscalYear fy, bool isCopyNumRanges, bool isResetNumRanges, int copyBudgetType)
        {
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

        #endregion

        #region Settings
        /// <summary>
        /// Each settings wrapper calls an overload with an extra trailing null argument.
        /// </summary>
        public int SaveUserCustomSettings(string applicationID, string settings)
        {
            return (int)this.SaveUserCustomSettings(applicationID, settings, null);
        }

        public int GetUserCustomSettings(string applicationID, out string settings)
        {
            return (int)this.GetUserCustomSettings(applicationID, out settings, null);
        }

        public int GetUserCustomSettingsList(out string[] settingsNames)
        {
            return (int)this.GetUserCustomSettingsList(out settingsNames, null);
        }
        #endregion

        #region Journal
        /// <summary>
        /// Takes the account by numeric ID rather than by object or code. The postings come back
        /// through the out IData.
        /// </summary>
        public int GetAccountPostings(int accountID, DateTime dateFrom, DateTime dateUntil, out IData AccountPostings)
        {
            return (int)base.GetAccountPostings(accountID, dateFrom, dateUntil, out AccountPostings);
        }
        #endregion

        #region COATreeView

        /// <summary>
        /// The tree-view, COA, COA-view and account-area wrappers below forward interface objects
        /// to the base without conversion.
        /// </summary>
        public int SaveCOATreeView(ICOATreeView coaTreeView)
        {
            return (int)base.SaveCOATreeView(coaTreeView);
        }

        public int DeleteCOATreeView(ICOATreeView coaTreeView)
        {
            return (int)base.DeleteCOATreeView(coaTreeView);
        }

        #endregion

        #region COA

        public int SaveCOA(ICOA coa)
        {
            return (int)base.SaveCOA(coa);
        }

        public int DeleteCOA(ICOA coa)
        {
            return (int)base.DeleteCOA(coa);
        }

        #endregion

        #region COAView

        public int SaveCOAView(ICOAView coaView)
        {
            return (int)base.SaveCOAView(coaView);
        }

        public int DeleteCOAView(ICOAView coaView)
        {
            return (int)base.DeleteCOAView(coaView);
        }

        #endregion

        #region AccountArea

        public int SaveAccountArea(IAccountArea accountArea)
        {
            return (int)base.SaveAccountArea(accountArea);
        }

        public int DeleteAccountArea(IAccountArea accountArea)
        {
            return (int)base.DeleteAccountArea(accountArea);
        }

        #endregion

        #region Reporting

        /// <summary>
        /// RepLanguage narrowed with as, with the same null rule as the other narrowing wrappers.
        /// </summary>
        public int SetRepLanguage(IRepLanguage repLanguage)
        {
            RepLanguage iRepLanguage = repLanguage as RepLanguage;
            return (int)base.SetRepLanguage(iRepLanguage);
        }

        public int LoadFrTrees()
        {
            return (int)base.LoadFrTrees();
        }

        #endregion

        #region Payterm
        /// <summary>
        /// Narrowed with as, so an IPayTerm that is not a PayTerm reaches the base as null.
        /// </summary>
        public int SavePayTerm([In, MarshalAs(UnmanagedType.SafeArray)] IPayTerm payterm)
        {
            return (int)base.SavePayTerm(payterm as PayTerm);
        }

        public int DeletePayTerm([In, MarshalAs(UnmanagedType.SafeArray)] IPayTerm payterm)
        {
            return (int)base.DeletePayTerm(payterm as PayTerm);
        }
        #endregion

        #region Country
        /// <summary>
        /// Same as narrowing as the PayTerm wrappers. A non-Country ICountry becomes null.
        /// </summary>
        public int SaveCountry([In, MarshalAs(UnmanagedType.SafeArray)] ICountry country)
        {
            return (int)base.SaveCountry(country as Country);
        }

        public int DeleteCountry([In, MarshalAs(UnmanagedType.SafeArray)] ICountry country)
        {
            return (int)base.DeleteCountry(country as Country);
        }
        #endregion

        /// <summary>
        /// Called from the constructor. base.Init runs first and UseDefaults is set after it, so
        /// any value the base Init leaves there is replaced with false. Swapping the two lines
        /// would let base.Init overwrite it.
        /// </summary>
        protected override void Init()
		{
			base.Init();
			this.UseDefaults = false;
		}

    }
}
