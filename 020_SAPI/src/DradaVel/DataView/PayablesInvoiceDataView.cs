/*
 * Holds a flat record of invoice, party, bank, reminder and amount values as public
 * auto-properties, with no logic, validation or links between them. Each value is simply whatever
 * the caller last assigned, and nothing here keeps related fields consistent, such as balance
 * against totalAmount.
 */
using System;
using System.Runtime.InteropServices;

namespace DradaVel.DataView
{
    /// <summary>
    /// Keeps this class out of COM exposure even when the assembly itself is marked COM-visible.
    /// </summary>
    [ComVisible(false)]
    public class PayablesInvoiceDataView
    {
        /// <summary>
        /// When unset this reads as Guid.Empty rather than null.
        /// </summary>
        public Guid invoiceID { get; set; } 
        public Int32 personRoleFID { get; set; } 
        public Int32 inPaymentRunNum { get; set; } 
        public Int32 reminderLevel { get; set; } 
        public string payslipCode { get; set; } 
        public Boolean noReminders { get; set; } 
        public Boolean isAuthorized { get; set; } 
        public Int32 currencyFID { get; set; } 
        public decimal notConfirmedBalance { get; set; } 
        /// <summary>
        /// The FC-suffixed decimals sit beside the same-named amounts with no conversion;
        /// exchangeRate is stored separately and is never applied here.
        /// </summary>
        public decimal notConfirmedBalanceFC { get; set; } 
        public Int32 currentReminder { get; set; } 
        public String bankName { get; set; } 
        public String bankAccountName { get; set; } 
        public Boolean isOpen { get; set; } 
        public Int32 invoiceNum { get; set; } 
        public String freeInvoiceNum { get; set; } 
        public String partyShortName { get; set; } 
        public Int32 partyNum { get; set; } 
        /// <summary>
        /// The DateTime fields are non-nullable, so an unassigned date reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime invoiceDate { get; set; } 
        public DateTime dueDate { get; set; } 
        public String payTermCode { get; set; } 
        public String accountCode { get; set; } 
        public String text { get; set; } 
        public decimal totalAmount { get; set; } 
        public decimal balance { get; set; } 
        public String currencyCode { get; set; } 
        public decimal totalAmountFC { get; set; } 
        public decimal balanceFC { get; set; } 
        public decimal exchangeRate { get; set; } 
        public DateTime modifyDate { get; set; } 
        public String userName { get; set; } 
        public Int32 docNum { get; set; } 
        public Int32 partyFID { get; set; } 
        public string authorizerName { get; set; } 
        public String freePartyNum { get; set; } 
        public String barCode { get; set; } 
        public String partyName { get; set; } 
        public Boolean isDeleted { get; set; } 
        public String partyCity { get; set; } 
        public DateTime inPaymentDate { get; set; } 
        /// <summary>
        /// When not assigned, string properties stay null and Boolean properties stay false.
        /// </summary>
        public Boolean hasDocument { get; set; }
    }
}
