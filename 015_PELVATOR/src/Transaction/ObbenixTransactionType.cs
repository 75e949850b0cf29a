/*
 * Defines the transaction kinds the program offers and the data caches that transaction editors
 * use. TzTransactionTypeItems builds a fixed list of thirteen TzTransactionTypeItem entries. Each
 * entry pairs a localized caption and id with a license enum and an access area, plus the editor
 * and transaction type to open. Callers enumerate the list and read Accessed, which asks
 * TzAccessManager about the item on every read. TzTransactionCache holds a DataSet that Clear
 * rebuilds, and subclasses choose which tables a cache wants by overriding tableFilter.
 */
using System;
using System.Collections.Generic;
using IxtaVik;
using System.Collections;
using System.Windows.Forms;
using System.Data;

namespace PelvaTor
{
    public class TzTransactionCache : IDisposable
    {
        /// <summary>
        /// The field has no initializer, so it is null until Clear is first called, and Dispose
        /// sets it back to null; readers must check for null.
        /// </summary>
        public DataSet DS;

        /// <summary>
        /// Starts true, and Init sets it back to true on every Clear, so a cleared cache again
        /// reports that it must be filled.
        /// </summary>
        public bool isNeedData = true;

        /// <summary>
        /// The base cache asks for no tables; subclasses widen the request by OR-ing TzTable values
        /// onto EmptyFilter.
        /// </summary>
        public virtual TzFilter tableFilter { get { return TzFilter.EmptyFilter; } }

        /// <summary>
        /// Done runs before Init so the old DataSet is disposed before Init replaces the reference;
        /// in the reverse order the old set would be lost without Dispose.
        /// </summary>
        public void Clear()
        {
            Done();
            Init();
        }

        void Init()
        {
            isNeedData = true;
            DS = new DataSet();
        }

        void Done()
        {
            // The null check lets Done run any number of times, for example Dispose before any
            // Clear or Dispose twice.
            if (DS != null)
            {
                DS.Dispose();
                DS = null;
            }
        }

        public void Dispose()
        {
            Done();
        }
    }

    public class TzInvoiceCache : TzTransactionCache
    {
        /// <summary>
        /// Invoice editing requests three tables: customers, suppliers and transaction prototypes.
        /// </summary>
        public override TzFilter tableFilter { get { return TzFilter.EmptyFilter | TzTable.Customers | TzTable.Suppliers | TzTable.TransactionPrototypes; } }
    }

    public class TzManualPaymentCache : TzTransactionCache
    {
        /// <summary>
        /// Manual payment editing requests only the customer table.
        /// </summary>
        public override TzFilter tableFilter { get { return TzFilter.EmptyFilter | TzTable.Customers; } }
    }


    public class TzTransactionTypeItems : IEnumerable<TzTransactionTypeItem>, IDisposable
    {
        /// <summary>
        /// Filled once by the constructor; only Dispose changes it afterwards, by emptying it.
        /// </summary>
        readonly List<TzTransactionTypeItem> items = new List<TzTransactionTypeItem>();

        /// <summary>
        /// The order of the Add calls is the enumeration order. Simple, Compound, Money and
        /// Recurrent Transaction are licensed by TzLicenseGroupType.Administrative; the others each
        /// use a TzLicenseItemType value.
        /// </summary>
        public TzTransactionTypeItems()
        {
            items.Add(new TzTransactionTypeItem(100001, "Simple", TzLicenseGroupType.Administrative, TzAccessArea.BankTransaction, TzTransactionEditorType.gridTransaction, TzTransactionType.Simple));
            items.Add(new TzTransactionTypeItem(100002, "Compound", TzLicenseGroupType.Administrative, TzAccessArea.BankTransaction, TzTransactionEditorType.gridMultidimensional, TzTransactionType.Compound));
            items.Add(new TzTransactionTypeItem(100003, "Money", TzLicenseGroupType.Administrative, TzAccessArea.MoneyTransaction, TzTransactionEditorType.moneyTransaction, TzTransactionType.Compound));

            items.Add(new TzTransactionTypeItem(100004, "Sales Invoice", TzLicenseItemType.EnableInvoice, TzAccessArea.InvoiceTransaction, TzTransactionEditorType.invoice, TzTransactionType.SalesInvoice));
            items.Add(new TzTransactionTypeItem(100078, "Sales Prepayment", TzLicenseItemType.EnableInvoice, TzAccessArea.InvoiceTransaction, TzTransactionEditorType.invoice_sales_prepayment, TzTransactionType.SalesInvoice));
            items.Add(new TzTransactionTypeItem(100006, "Sales Payment", TzLicenseItemType.EnableInvoicePayment, TzAccessArea.InvoiceOneToOne, TzTransactionEditorType.manualPaymentOneToOne, TzTransactionType.SalesPayment));
            items.Add(new TzTransactionTypeItem(100008, "Sales Payment Run", TzLicenseItemType.EnableInvoicePaymentRun, TzAccessArea.InvoicePaymentRun, TzTransactionEditorType.eBankingOtherPaymentRun, TzTransactionType.SalesPayment));
            items.Add(new TzTransactionTypeItem(100010, "Payment Run ESR", TzLicenseItemType.EnableInvoicePaymentRunEsr, TzAccessArea.CreditCardPay, TzTransactionEditorType.creditCardPayment, TzTransactionType.SalesPayment));

            items.Add(new TzTransactionTypeItem(100005, "Purchase Invoice", TzLicenseItemType.EnableBill, TzAccessArea.BillTransaction, TzTransactionEditorType.bill, TzTransactionType.SalesInvoice));
            items.Add(new TzTransactionTypeItem(100077, "Purchase Prepayment", TzLicenseItemType.EnableBill, TzAccessArea.BillTransaction, TzTransactionEditorType.bill_purchase_prepayment, TzTransactionType.SalesInvoice));
            items.Add(new TzTransactionTypeItem(100007, "Purchase Payment", TzLicenseItemType.EnableBillPayment, TzAccessArea.BillOneToOne, TzTransactionEditorType.manualBillPaymentOneToOne, TzTransactionType.SalesPayment));
            items.Add(new TzTransactionTypeItem(100009, "Purchase Payment Run", TzLicenseItemType.EnableBillPaymentRun, TzAccessArea.BillPaymentRun, TzTransactionEditorType.eBankingBillPaymentRun, TzTransactionType.SalesPayment));

            items.Add(new TzTransactionTypeItem(35800, "Recurrent Transaction", TzLicenseGroupType.Administrative, TzAccessArea.RecurrentTransactions, TzTransactionEditorType.recurrentTransaction, TzTransactionType.Compound));
        }

        public void Dispose()
        {
            // Once Dispose has run the list is empty, so enumeration yields nothing and a second
            // Dispose does nothing.
            if (items.Count > 0)
            {
                foreach (TzTransactionTypeItem item in items)
                {
                    item.Dispose();
                }
                items.Clear();
            }
        }

        public IEnumerator<TzTransactionTypeItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class TzTransactionTypeItem : TzLocalizationString, ITzAccessItem
    {
        readonly Enum[] m_enums;
        TzTransactionEditorType m_transactionEditorType;
        TzTransactionType m_transactionType;

        public TzTransactionTypeItem(int id, string text, Enum licenseType, Enum accessArea, TzTransactionEditorType transactionEditorType, TzTransactionType transactionType) : base(id, text, null)
        {
            this.Text = text;
            this.LocalizationID = id;
            // The license enum is stored first and the access area second; ItemEnums hands out
            // this same array, not a copy.
            this.m_enums = new Enum[] { licenseType, accessArea };
            this.m_transactionType = transactionType;
            this.m_transactionEditorType = transactionEditorType;
        }

        public TzTransactionEditorType TransactionEditorType
        {
            get { return m_transactionEditorType; }
            set { m_transactionEditorType = value; }
        }

        public TzTransactionType TransactionType
        {
            get { return m_transactionType; }
            set { m_transactionType = value; }
        }

        public Enum[] ItemEnums
        {
            get { return m_enums; }
        }

        /// <summary>
        /// Not cached: every read calls TzAccessManager.Accessed with this item.
        /// </summary>
        public bool Accessed
        {
            get { return TzAccessManager.Accessed(this); }
        }
    }
}
