/*
 * Invoice is a record row keyed by a Guid, and it owns a Transaction of type Invoice plus a list
 * of payment postings. Several setters write through to that Transaction: ID sets Transaction.ID,
 * and TotalAmount, TotalAmountFC and ExchangeRate update the first posting when one exists.
 * InvoiceDate seeds Transaction.DocDate while that date is still at the SqlDateTime minimum. Reset
 * must therefore run first, because it creates the Transaction that these setters use. Properties
 * with internal setters, such as Balance and PartyName, can only be filled inside the assembly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Runtime.InteropServices;

using IxtaVik;

namespace TelneZa
{
    [Guid("6965264A-F5A0-4A57-B421-B6DDA37E4130")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Map("Invoice")]
    public class Invoice : TzDataRow<Guid>, IInvoice
    {
        #region PROPERTIES invoice

        /// <summary>
        /// These fields back the properties whose setters also update the Transaction.
        /// </summary>
        private decimal totalAmount, totalAmountFC, exchangeRate;
        private DateTime invoiceDate;

        [Map("invoiceID")]
        public override Guid ID
        {
            get { return base.ID; }
            set {
                base.ID = value;
                // This keeps the invoice and its transaction under the same Guid, and it throws if
                // Transaction has not yet been created by Reset.
                Transaction.ID = value;
            }
        }

        [Map("authorizerFID")]
        public Int32 AuthorizerFID { get; set; }

        [Map("partyFID")]
        public Int32 PartyFID { get; set; }

        [Map("payMethodFID")]
        public Int32 PayMethodFID { get; set; }

        [Map("payTermFID")]
        public Int32 PayTermFID { get; set; }

        [Map("vatFID")]
        public Int32 VatFID { get; set; }

        [Map("personRoleFID")]
        public Int32 PersonRoleFID { get; set; }

        [Map("dueDate")]
        public DateTime DueDate { get; set; }

        [Map("modifyDate")]
        public DateTime ModifyDate { get; set; }

        [Map("invoiceNum")]
        public Int32 InvoiceNum { get; set; }

        [Map("reminderLevel")]
        public Int32 ReminderLevel { get; set; }

        [Map("freeInvoiceNum")]
        public String FreeInvoiceNum { get; set; }

        [Map("text")]
        public String Text { get; set; }

        [Map("payslipCode")]
        public String PayslipCode { get; set; }

        [Map("barCode")]
        public String BarCode { get; set; }

        [Map("isAuthorized")]
        public Boolean IsAuthorized { get; set; }

        [Map("noReminders")]
        public Boolean NoReminders { get; set; }

        [Map("remarks")]
        public String Remarks { get; set; }

        [Map("partyNum")]
        public Int32 PartyNum { get; internal set; }

        [Map("partyName")]
        public String PartyName { get; internal set; }

        [Map("partyShortName")]
        public String PartyShortName { get; internal set; }

        [Map("payTermCode")]
        public String PayTermCode { get; internal set; }

        [Map("accountCode")]
        public String AccountCode { get; internal set; }

        [Map("currencyCode")]
        public String CurrencyCode { get; internal set; }     

        [Map("balance")]
        public decimal Balance { get; internal set; }

        [Map("balanceFC")]
        public decimal BalanceFC { get; internal set; }

        [Map("currentReminder")]
        public Int32 CurrentReminderLevel { get; internal set; }

        [Map("lastReminderDate")]
        public DateTime CurrentReminderDate { get; internal set; }

        [Map("totalAmount")]
        public decimal TotalAmount { get { return totalAmount; }
            set
            {
                totalAmount = value;
                // Only posting 0 is updated, and only if it already exists. If you set the total
                // before any posting is added, the value stays in the field and is not copied to
                // postings added later.
                if (Transaction.Postings.Count > 0)
                    Transaction.Postings[0].Amount = value;
            }
        }

        [Map("totalAmountFC")]
        public decimal TotalAmountFC { get { return totalAmountFC; }
            set
            {
                totalAmountFC = value;
                // This follows the same rule as TotalAmount: it writes to posting 0's FcAmount
                // only when at least one posting exists.
                if (Transaction.Postings.Count > 0)
                    Transaction.Postings[0].FcAmount = value;
            }
        }

        [Map("exchangeRate")]
        public decimal ExchangeRate { get { return exchangeRate; }
            set
            {
                exchangeRate = value;
                // This follows the same rule: it writes to posting 0's ExchangeRate only when a
                // posting exists.
                if (Transaction.Postings.Count > 0)
                    Transaction.Postings[0].ExchangeRate = value;
            }
        }

        [Map("invoiceDate")]
        public DateTime InvoiceDate { get { return invoiceDate; }
            set
            {
                // The time part is dropped, so 14:30 on some day is stored as midnight of that
                // day.
                invoiceDate = value.Date;
                // The doc date is copied only while it equals the SqlDateTime minimum date. The
                // first InvoiceDate set then fills it, but later sets change only the invoice
                // date, and a doc date set elsewhere is kept.
                if (Transaction.DocDate == SqlDateTime.MinValue.Value.Date)
                    Transaction.DocDate = value.Date;
            }
        }

        #endregion

        #region PROPERTIES additional

        [MapHide]
        public List<Posting> PaymentPostings { get; internal set; }

        /// <summary>
        /// This exposes the same PaymentPostings list as non-generic IList for the COM interface.
        /// </summary>
        [MapHide]
        IList IInvoice.PaymentPostings { get { return PaymentPostings; } }

        [MapHide]
        public Transaction Transaction { get; internal set; }

        [MapHide]
        ITransaction IInvoice.Transaction { get { return Transaction; } }

        [MapHide]
        public TzPersonRole PersonRole
        {
            // This is a cast view of PersonRoleFID, so no separate state is kept, and an integer
            // with no named enum member still converts.
            get { return (TzPersonRole)PersonRoleFID; }
            set { PersonRoleFID = (Int32)value; }
        }

        #endregion

        /// <summary>
        /// checkDuplication is internal and has no Map attribute.
        /// </summary>
        internal bool checkDuplication { get; set; }

        public override void Reset()
        {
            PaymentPostings = new List<Posting>();
            // The Transaction is created before base.Reset, and TransactionType is assigned after
            // it, so Invoice is the last value Reset writes there.
            Transaction = new Transaction();
            base.Reset();
            Transaction.TransactionType = TzTransactionType.Invoice;
        }

        #region METHODS 

        public override string ToString()
        {
            // The text shows the number and text, for example "1005 - Rent"; a null Text gives
            // "1005 - ".
            return InvoiceNum.ToString() + " - " + Text;
        }

        #endregion
    }
}
