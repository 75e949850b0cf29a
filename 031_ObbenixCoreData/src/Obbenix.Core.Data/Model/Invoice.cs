/*
 * Holds one invoice: integer fields for party, terms, payment method, VAT and authorizer,
 * numbering and text, dates, totals in two forms, flags and audit fields, plus Party, PayTerm,
 * Paymethod and Transaction objects.
 */
using System;
using System.Security.Cryptography;

namespace Obbenix.Core.Data.Model
{
    public class Invoice
    {
        #region Properties

        public Guid InvoiceID { get; set; }
        public int ClientFID { get; set; }
        public int PartyFID { get; set; }
        public int PersonRoleFID { get; set; }
        public int PayTermFID { get; set; }
        public int PayMethodFID { get; set; }
        public int VatFID { get; set; }
        public int AuthorizerFID { get; set; }
        public int InvoiceNum { get; set; }
        /// <summary>
        /// A string held beside the integer InvoiceNum; this class does not keep the two
        /// consistent.
        /// </summary>
        public string FreeInvoiceNum { get; set; }
        public int ReminderLevel { get; set; }
        public string PayslipCode { get; set; }
        public string Text { get; set; }
        public DateTime InvoiceDate { get; set; }
        public DateTime DueDate { get; set; }
        /// <summary>
        /// TotalAmount and TotalAmountFC are stored separately, and ExchangeRate is not applied
        /// between them here; all three start at 0.
        /// </summary>
        public decimal TotalAmount { get; set; }
        public decimal TotalAmountFC { get; set; }
        public decimal ExchangeRate { get; set; }
        public bool NoReminders { get; set; }
        public bool IsAuthorized { get; set; }
        public DateTime ModifyDate { get; set; }
        public DateTime CreationDate { get; set; }
        public int UserFID { get; set; }
        public int CreatorFID { get; set; }
        public string BarCode { get; set; }
        public int PaymentAccountFID { get; set; }
        public bool IsDeleted { get; set; }
        public bool HasDocument { get; set; }
        public string Remarks { get; set; }

        #endregion Properties

        #region Navigation Properties

        /// <summary>
        /// These navigation objects start null, and this class does not keep them in step with
        /// PartyFID, PayTermFID or PayMethodFID.
        /// </summary>
        public Party Party { get; set; }

        public PayTerm PayTerm { get; set; }

        public Paymethod Paymethod { get; set; }

        public Transaction Transaction { get; set; }

        #endregion Navigation Properties
    }
}
