/*
 * Holds one balance record tying an invoice, by its Guid invoiceFID, to a fiscal year and a
 * transaction, with debit and credit amounts in plain and NotConfirmed forms, each also as FC.
 */
using System;
using System.Security.Cryptography;

namespace Obbenix.Core.Data.Model
{
    public class InvoiceBalance
    {
        #region Properties

        public Guid InvoiceBalanceID { get; set; }
        public Guid invoiceFID { get; set; }
        public int FiscalYearFID { get; set; }
        /// <summary>
        /// All eight amounts start at 0, and no net balance is derived here.
        /// </summary>
        public decimal DebitAmount { get; set; }
        public decimal CreditAmount { get; set; }
        public decimal NotConfirmedDebitAmount { get; set; }
        public decimal NotConfirmedCreditAmount { get; set; }
        public decimal DebitAmountFC { get; set; }
        public decimal CreditAmountFC { get; set; }
        public decimal NotConfirmedDebitAmountFC { get; set; }
        public decimal NotConfirmedCreditAmountFC { get; set; }
        public Guid TransactionFID { get; set; }

        #endregion Properties
    }
}
