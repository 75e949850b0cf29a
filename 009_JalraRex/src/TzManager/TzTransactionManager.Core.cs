using System;
using System.Data;
using System.Collections;
using IxtaVik;
using System.Collections.Generic;

namespace JalraRex
{
    internal partial class TzTransactionManager : TzBaseManager
    {
        #region Entity ctor/dtor

        internal override TzTable TableEnum
        {
            get
            {
                return TzTable.Transactions;
            }
        }

        private const string transactionPoint = "transactionPoint";

        internal DataTable dt_Transactions
        {
            get
            {
                return (null != DS_IN) ? DS_IN.Tables[transactionTableName] : null;
            }
        }
        internal DataTable dt_Postings
        {
            get
            {
                return (null != DS_IN) ? DS_IN.Tables[postingTableName] : null;
            }
        }
        internal DataTable dt_Invoices
        {
            get
            {
                return (null != DS_IN) ? DS_IN.Tables[invoiceTableName] : null;
            }
        }
        internal DataTable dt_Payments
        {
            get
            {
                return (null != DS_IN) ? DS_IN.Tables[paymentTableName] : null;
            }
        }
        internal DataTable dt_PaymentRuns
        {
            get
            {
                return (null != DS_IN) ? DS_IN.Tables[paymentRunTableName] : null;
            }
        }

        internal Guid lastTransactionID;
        internal Guid lastInvoiceID;
        internal bool isLastInsert;

        internal Hashtable hashTransactions;
        internal Hashtable hashInvoices;
        internal Hashtable hashPayments;
        internal Hashtable hashPaymentRuns;
        
        internal TzDataTable lastCurrencyRate;

        #endregion Entity ctor/dtor

        private bool allowBookClosedFY = false;
        private bool vatSimplefied = false;
        private DataTable dtJoker;

        private DataTable dt_FiscalYears = null;
        private DataTable dt_VATRates;

        private Dictionary<int, int> dict_CostCenterAccounts;
        private bool addMissingCCPosting = false;
        private DataTable dt_CostCenterMethods = null;
        private HashSet<int> hashCCM = null;
        private Dictionary<int, List<DataRow>> dictCCM = null;

        #region Client methods

        #region error protocols

        private TzErrorProtocol transactionErrors;
        private TzErrorProtocol postingErrors;
        private TzErrorProtocol invoiceErrors;
        private TzErrorProtocol paymentErrors;
        private TzErrorProtocol paymentRunErrors;
        private Dictionary<int, TzTransactionNumberArray> dictNumbers;
        private Dictionary<int, List<TzTransactionNumberArray>> fyNumbers;
        private TzNumberArray salesInvoiceNumbers;
        private TzNumberArray purchaseInvoiceNumbers;

        private HashSet<Guid> linkedTransactionIDs;
        private HashSet<Guid> originTransactionIDs;
        private HashSet<Guid> bankLinkTransactionIDs;

        private HashSet<Guid> recurrentInvoiceIDs;

        private DataRelation relTransactionInvoice;

        internal override List<TzTable> GetTables()
        {
            List<TzTable> list = base.GetTables();
            list.Add(TzTable.Transactions);
            list.Add(TzTable.Postings);
            list.Add(TzTable.Invoices);
            list.Add(TzTable.Payments);
            list.Add(TzTable.PaymentRuns);

            return list;
        }

        internal override void StartManager()
        {
            StartManagerProtocol(TzTable.Transactions, dt_Transactions);
            StartManagerProtocol(TzTable.Postings, dt_Postings);
            StartManagerProtocol(TzTable.Invoices, dt_Invoices);
            StartManagerProtocol(TzTable.Payments, dt_Payments);
            StartManagerProtocol(TzTable.PaymentRuns, dt_PaymentRuns);

            base.StartManager();
        }

        private int transactionNewCount;
        private int transactionChangedCount;
        private int invoiceNewCount;
        private int invoiceChangedCount;

        private int transactionErrorsCount;
        private int transactionRowsCount;
        private int postingErrorsCount;
        private int postingRowsCount;
        private int invoiceErrorsCount;
        private int invoiceRowsCount;
        private int paymentErrorsCount;
        private int paymentRowsCount;
        private int paymentRunErrorsCount;
        private int paymentRunRowsCount;

        // im Progress wird bei Beenden des Imports das ErrorProtokoll auf dem Server erstellt
        // aus Performancegründen wird dies übersprungen wenn sich die Errors bzw. die Rows
        // des aktuellen Prozessierungsschrittes nicht geändert haben
        internal override void ProgressManager()
        {
            // alles was an Fehlermeldungen im (Validator-)Aspekt wartet, ins Protokoll hinüberholen
            if (null != parent.validator)
                parent.validator.MoveValidationErrors(transactionErrors);
            if ((((CollectionBase)transactionErrors).Count != transactionErrorsCount) || (transactionErrors.counter != transactionRowsCount))
            {
                transactionErrorsCount = ((CollectionBase)transactionErrors).Count;
                transactionRowsCount = transactionErrors.counter;
                ProgressManagerProtocol(transactionErrors);
            }

            if (null != parent.validator)
                parent.validator.MoveValidationErrors(postingErrors);
            if ((((CollectionBase)postingErrors).Count != postingErrorsCount) || (postingErrors.counter != postingRowsCount))
            {
                postingErrorsCount = ((CollectionBase)postingErrors).Count;
                postingRowsCount = postingErrors.counter;
                ProgressManagerProtocol(postingErrors);
            }

            if (null != parent.validator)
                parent.validator.MoveValidationErrors(invoiceErrors);
            if ((((CollectionBase)invoiceErrors).Count != invoiceErrorsCount) || (invoiceErrors.counter != invoiceRowsCount))
            {
                invoiceErrorsCount = ((CollectionBase)invoiceErrors).Count;
                invoiceRowsCount = invoiceErrors.counter;
                ProgressManagerProtocol(invoiceErrors);
            }

            if (null != parent.validator)
                parent.validator.MoveValidationErrors(paymentErrors);
            if ((((CollectionBase)paymentErrors).Count != paymentErrorsCount) || (paymentErrors.counter != paymentRowsCount))
            {
                paymentErrorsCount = ((CollectionBase)paymentErrors).Count;
                paymentRowsCount = paymentErrors.counter;
                ProgressManagerProtocol(paymentErrors);
            }

            if (null != parent.validator)
                parent.validator.MoveValidationErrors(paymentRunErrors);
            if ((((CollectionBase)paymentRunErrors).Count != paymentRunErrorsCount) || (paymentRunErrors.counter != paymentRunRowsCount))
            {
                paymentRunErrorsCount = ((CollectionBase)paymentRunErrors).Count;
                paymentRunRowsCount = paymentRunErrors.counter;
                ProgressManagerProtocol(paymentRunErrors);
            }

            base.ProgressManager();
        }

        internal override void StopManager(TzCommandError err)
        {
            base.StopManager(err);

            StopManagerProtocol(TzTable.Transactions, err);
            StopManagerProtocol(TzTable.Postings, err);
            StopManagerProtocol(TzTable.Invoices, err);
            StopManagerProtocol(TzTable.Payments, err);
            StopManagerProtocol(TzTable.PaymentRuns, err);

        }

        #endregion error protocols

        #endregion Client methods

        #region import

        private string transactionTableName;
        private string postingTableName;
        private string invoiceTableName;
        private string paymentTableName;
        private string paymentRunTableName;

        private string transactionID_name;
        private string transactionFID_name;
        private string transactionTypeFID_name;
        private string postingTypeFID_name;
        private string docDate_name;
        private string docDateUntil_name;
        private string postingIndex_name;

        private string invoiceID_name;
        private string invoiceFID_name;
        private string invoiceDate_name;

        private string paymentID_name;

        private string paymentRunID_name;

        private TzCharacterNumberArray salesInvoiceFreeNumbers;
        private TzCharacterNumberArray purchaseInvoiceFreeNumbers;
        private bool incSalesInvFreeNumber = false;
        private bool incPurchaseInvFreeNumber = false;
        private BalanceManager balanceManager;

        private string vatFID_name;
        private string vatPeriodFID_name;

        private string fyDateFrom_name;
        private string fyDateUntil_name;
        private string fiscalYearsBegin;

        private bool isMandalinkActive = false;
        private ArrayList mandalinkTransactionIDs;

        private PostingComparer postingComparer;

        private List<FY> allFiscalYears;
        private List<FY> listFiscalYears;

        internal override void Init()
        {
            base.Init();

            postingComparer = new PostingComparer();
            period = 10000;

            lastTransactionID = Guid.Empty;
            lastInvoiceID = Guid.Empty;
            isLastInsert = false;

            transactionErrors = errProtocol;
            postingErrors = new TzErrorProtocol(TzTable.Postings);
            invoiceErrors = new TzErrorProtocol(TzTable.Invoices);
            paymentErrors = new TzErrorProtocol(TzTable.Payments);
            paymentRunErrors = new TzErrorProtocol(TzTable.PaymentRuns);

            dt_VATRates = new TzDataRow(TzTable.VatRates).CreateTableSchema((TzFilter)null);

            dictNumbers = new Dictionary<int, TzTransactionNumberArray>();
            fyNumbers = new Dictionary<int, List<TzTransactionNumberArray>>();
            salesInvoiceNumbers = new TzNumberArray();
            purchaseInvoiceNumbers = new TzNumberArray();
            salesInvoiceFreeNumbers = new TzCharacterNumberArray();
            purchaseInvoiceFreeNumbers = new TzCharacterNumberArray();

            hashTransactions = new Hashtable();
            hashInvoices = new Hashtable();
            hashPayments = new Hashtable();
            hashPaymentRuns = new Hashtable();

            balanceManager = new BalanceManager();

            transactionTableName = TzTableProvider.Instance.GetTableName(TzTable.Transactions);
            postingTableName = TzTableProvider.Instance.GetTableName(TzTable.Postings);
            invoiceTableName = TzTableProvider.Instance.GetTableName(TzTable.Invoices);
            paymentTableName = TzTableProvider.Instance.GetTableName(TzTable.Payments);
            paymentRunTableName = TzTableProvider.Instance.GetTableName(TzTable.PaymentRuns);

            transactionID_name = TzAttributProvider.GetShortName(TzTransactionFilter.TransactionID);
            transactionFID_name = TzAttributProvider.GetShortName(TzPostingFilter.TransactionFID);
            transactionTypeFID_name = TzAttributProvider.GetShortName(TzTransactionFilter.TransactionTypeFID);
            postingTypeFID_name = TzAttributProvider.GetShortName(TzPostingFilter.PostingTypeFID);
            docDate_name = TzAttributProvider.GetShortName(TzTransactionFilter.DocDate);
            docDateUntil_name = TzAttributProvider.GetShortName(TzFiscalYearFilter.DocDateUntil);
            postingIndex_name = TzAttributProvider.GetShortName(TzPostingFilter.PostingIndex);

            invoiceID_name = TzAttributProvider.GetShortName(TzInvoiceFilter.InvoiceID);
            invoiceFID_name = TzAttributProvider.GetShortName(TzPostingFilter.InvoiceFID);
            invoiceDate_name = TzAttributProvider.GetShortName(TzInvoiceFilter.InvoiceDate);

            paymentID_name = TzAttributProvider.GetShortName(TzPaymentFilter.PaymentID);

            paymentRunID_name = TzAttributProvider.GetShortName(TzPaymentRunFilter.PaymentRunID);

            vatFID_name = TzAttributProvider.GetShortName(TzVATRateFilter.VatFID);
            vatPeriodFID_name = TzAttributProvider.GetShortName(TzVATRateFilter.VatPeriodFID);

            fyDateFrom_name = TzAttributProvider.GetShortName(TzFiscalYearFilter.DateFrom);
            fyDateUntil_name = TzAttributProvider.GetShortName(TzFiscalYearFilter.DateUntil);

            mandalinkTransactionIDs = new ArrayList();
        }

        #region PreImport

        internal override TzCommandError PreImport()
        {
            // die folgenden PrimaryKeys könnten zu dieser frühen Zeit noch nicht vergeben worden sein
            // daher durch die hierunter angeordneten Versuche noch ermöglichen, schon mit der Verarbeitung anzufangen
            // falls ein Fehler auftritt wird dieser bei der tatsächlichen Aufarbeitung (Prozessierung) erkannt
            // (ebenso bei der Dublettensuche in der Datenbank)
            try
            {
                if (null != dt_Transactions)
                    dt_Transactions.PrimaryKey = new DataColumn[] { dt_Transactions.Columns[transactionID_name] };
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception)
            {
            }

            try
            {
                if (null != dt_Invoices)
                    dt_Invoices.PrimaryKey = new DataColumn[] { dt_Invoices.Columns[invoiceID_name] };
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception)
            {
            }

            try
            {
                if (null != dt_Payments)
                    dt_Payments.PrimaryKey = new DataColumn[] { dt_Payments.Columns[paymentID_name] };
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception)
            {
            }

            try
            {
                if (null != dt_PaymentRuns)
                    dt_PaymentRuns.PrimaryKey = new DataColumn[] { dt_PaymentRuns.Columns[paymentRunID_name] };
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception)
            {
            }

            TzCommandError err = base.PreImport();
            if (err != TzCommandError.Nothing)
                return err;

            TzBaseManager manager = parent.GetManager(TzTable.FiscalYears);
            if (null != manager)
                ((TzFiscalYearManager)manager).GetData(ref dt_FiscalYears);
            if (null == dt_FiscalYears)
                return TzCommandError.DependentManagerMissing;

            manager = parent.GetManager(TzTable.Clients);
            if (null != manager)
            {
                TzClientManager clientManager = (TzClientManager)manager;
                DataTable dtClient = null;
                clientManager.GetData(ref dtClient);
                incSalesInvFreeNumber = (bool)dtClient.Rows[0]["incSalesInvFreeNum"];
                incPurchaseInvFreeNumber = (bool)dtClient.Rows[0]["incPurchaseInvFreeNum"];
                addMissingCCPosting = (bool)dtClient.Rows[0]["autoCreateCCPosting"];
            }
            else
                return TzCommandError.DependentManagerMissing;

            if (parent.addMissingCCPosting.HasValue)
                addMissingCCPosting = parent.addMissingCCPosting.Value;

            return err;
        }

        #endregion PreImport

        #endregion import

    }
}
