/*
 * Defines Invoice, which wraps its own Transaction and a list of payment postings, and
 * ReceivablesInvoiceDataView, a flat row of invoice, party and reminder fields with no logic.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace NorteNix.Models
{
    public class Invoice
    {
        public Invoice()
        {
            // Both references are built here, so a new invoice starts with a transaction and an
            // empty payment list.
            paymentPostings = new List<Posting>();
            transaction = new Transaction();
            // Overrides the default of 2 that the Transaction constructor has already set by this
            // point.
            transaction.transactionTypeFID = 3;

            authorizerFID = -1;
            partyFID = -1;
            payMethodFID = -1;
            vatFID = -1;
            // Starts at 2, inside the [Range(1, 3)] on personRoleFID, so a new invoice passes that
            // check.
            personRoleFID = 2;
            invoiceNum = -1;
            // The invoice starts authorized, while authorizerFID stays at -1.
            IsAuthorized = true;
        }

        /// <summary>
        /// Typed Guid, while the FID links on this class are int ids.
        /// </summary>
        public Guid id { get; set; }
        public int authorizerFID { get; set; }
        [Required]
        public int partyFID { get; set; }
        [Required]
        public int payMethodFID { get; set; }
        [Required]
        public int payTermFID { get; set; }
        public int vatFID { get; set; }
        /// <summary>
        /// The range is inclusive: 1, 2 and 3 pass, and 0 or 4 fail when DataAnnotations validation
        /// runs.
        /// </summary>
        [Required]
        [Range(1, 3)]
        public int personRoleFID { get; set; }
        [Required]
        public DateTime invoiceDate { get; set; }
        [Required]
        public DateTime dueDate { get; set; }
        public DateTime modifyDate { get; set; }
        [Required]
        public int invoiceNum { get; set; }
        public int reminderLevel { get; set; }
        public string freeInvoiceNum { get; set; }
        public string text { get; set; }
        public string PayslipCode { get; set; }
        [Required]
        public decimal totalAmount { get; set; }
        [Required]
        public decimal totalAmountFC { get; set; }
        /// <summary>
        /// Stays 0 unless set, unlike Posting, whose constructor sets exchangeRate to 1.
        /// </summary>
        public decimal exchangeRate { get; set; }
        public bool IsAuthorized { get; set; }
        public bool noReminders { get; set; }
        public string Remarks { get; set; }
        public int partyNum { get; set; }
        public string partyName { get; set; }
        public string partyShortName { get; set; }
        public string payTermCode { get; set; }
        public string accountCode { get; set; }
        public string currencyCode { get; set; }
        public decimal balance { get; set; }
        public decimal balanceFC { get; set; }
        public string barCode { get; set; }

        //Current Reminder
        public int currentReminderLevel { get; set; }
        /// <summary>
        /// An int here, while ReceivablesInvoiceDataView and Transaction declare hasDocument as
        /// bool.
        /// </summary>
        public int hasDocument { get; set; }
        public DateTime currentReminderDate { get; set; }

        /// <summary>
        /// Separate from transaction.postings; nothing here links the two lists.
        /// </summary>
        public List<Posting> paymentPostings { get; set; }
        public Transaction transaction { get; set; }
    }

    /// <summary>
    /// A flat row with no constructor: ints start at 0, the Guid at Guid.Empty, DateTime values at
    /// DateTime.MinValue and strings at null.
    /// </summary>
    public class ReceivablesInvoiceDataView
    {
        public Guid invoiceID { get; set; }
        public int personRoleFID { get; set; }
        public int inPaymentRunNum { get; set; }
        public int reminderLevel { get; set; }
        public string payslipCode { get; set; }
        public bool noReminders { get; set; }
        public bool isAuthorized { get; set; }
        public int currencyFID { get; set; }
        /// <summary>
        /// Stored beside balance and balanceFC as separate values; nothing here derives one from
        /// the other.
        /// </summary>
        public decimal notConfirmedBalance { get; set; }
        public decimal notConfirmedBalanceFC { get; set; }
        public int currentReminder { get; set; }
        public string bankName { get; set; }
        public string bankAccountName { get; set; }
        /// <summary>
        /// Stored as given; it is not computed from balance here.
        /// </summary>
        public bool isOpen { get; set; }

        public int invoiceNum { get; set; }
        public string freeInvoiceNum { get; set; }
        public string partyShortName { get; set; }
        public int partyNum { get; set; }
        public DateTime invoiceDate { get; set; }
        public DateTime dueDate { get; set; }
        public string payTermCode { get; set; }
        public string accountCode { get; set; }
        public string text { get; set; }
        public decimal totalAmount { get; set; }
        public decimal balance { get; set; }
        public string currencyCode { get; set; }

        public decimal totalAmountFC { get; set; }
        public decimal balanceFC { get; set; }
        public decimal exchangeRate { get; set; }
        public DateTime modifyDate { get; set; }
        public string userName { get; set; }
        public int docNum { get; set; }
        public int partyFID { get; set; }
        public string freePartyNum { get; set; }
        public string barCode { get; set; }
        public string partyName { get; set; }
        public DateTime lastReminderDate { get; set; }
        public bool isDeleted { get; set; }
        public string partyCity { get; set; }
        public DateTime inPaymentDate { get; set; }
        public bool hasDocument { get; set; }
    }
}
