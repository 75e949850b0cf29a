using System;
using System.Runtime.InteropServices;
using IxtaVik;

namespace DradaVel.DataView
{
    /// <summary>
    /// Base class for getting an invoice dataview
    /// </summary>
    /// <typeparam name="TDataView">DataView structure</typeparam>
    /// <typeparam name="TClass">Structure of result for accessing the DataView</typeparam>
    [ComVisible(false)]
    public class InvoiceDataViewManagerBase<TDataView, TClass> : DataViewManager<TDataView, TClass>
        where TDataView : TzDataView, new() where TClass : new()
    {
        /// <summary>
        /// Obbenix command
        /// </summary>
        internal override TzCommand Command
        {
            // Receivables and payables managers share this command. Only the TDataView type
            // argument tells them apart.
            get { return TzCommand.CMD_INVOICES_GET; }
        }
    }

    /// <summary>
    /// Base class for getting a receivables invoice dataview
    /// </summary>
    /// <typeparam name="TClass">Structure of result for accessing the DataView</typeparam>
    [ComVisible(false)]
    public class ReceivablesDataViewManagerBase<TClass> :
        InvoiceDataViewManagerBase<TzDataViewReceivablesInvoice, TClass> where TClass : new()
    {
    }

    /// <summary>
    /// Base class for getting a payables invoice dataview
    /// </summary>
    /// <typeparam name="TClass">Structure of result for accessing the DataView</typeparam>
    [ComVisible(false)]
    public class PayablesDataViewManagerBase<TClass> :
        InvoiceDataViewManagerBase<TzDataViewPayablesInvoice, TClass> where TClass : new()
    {
    }

    /// <summary>
    /// Dataview for accessing receivables invoices
    /// </summary>
    [ComVisible(false)]
    public class ReceivablesDataViewManager : ReceivablesDataViewManagerBase<ReceivablesInvoiceDataView>
    {
    }

    /// <summary>
    /// Dataview for accessing payables invoices
    /// </summary>
    [ComVisible(false)]
    public class PayablesDataViewManager : PayablesDataViewManagerBase<PayablesInvoiceDataView>
    {
    }

    /// <summary>
    /// Structure for retrieving receivables invoice dataview
    /// </summary>
    [ComVisible(false)]
    public class ReceivablesInvoiceDataView
    {
        // From TzDataViewReceivablesInvoice

        /// <summary>
        /// The Unique Obbenix ID of the invoice
        /// </summary>
        public Guid invoiceID { get; set; }

        /// <summary>
        /// Personrole foreignkey
        /// </summary>
        public int personRoleFID { get; set; }

        /// <summary>
        /// set a value for which payment run the invoice was included in
        /// </summary>
        public int inPaymentRunNum { get; set; }

        /// <summary>
        /// The current Reminder level of reminder flags = 0: not set yet (default), 1 = lower level-reminder recommended, 2 = high level-reminder recommended
        /// </summary>
        public int reminderLevel { get; set; }

        /// <summary>
        /// Identifies the payslip type. If more than one slip will print for one invoice or reminder, this is used to identify
        /// which slip can print on which slip type object. Normal invoice = 0 or 102, Normal reminder = 103;
        /// </summary>
        public string payslipCode { get; set; }

        /// <summary>
        /// True if no rmaindered may be sent for this invoice false otherwise. This flag is 0 when an invoice is created, the user must explicitly set it to 1.
        /// If this invoice is a credit, this flag will be set to 1 by default. 
        /// </summary>
        public bool noReminders { get; set; }

        /// <summary>
        /// Set to True if the invoice is authorized 
        /// </summary>
        public bool isAuthorized { get; set; }
        /// <summary>
        /// Names in this class are matched ignoring case, both against dataview item names when
        /// selecting and against DataTable columns in MapData. Renaming a property breaks both.
        /// </summary>
        public int currencyFID { get; set; }
        /// <summary>
        /// A null decimal maps to 0, so a missing value cannot be told apart from a real zero.
        /// </summary>
        public decimal notConfirmedBalance { get; set; }
        public decimal notConfirmedBalanceFC { get; set; }

        /// <summary>
        /// The current reminder (if the it was sent - in reminderSent is true). 
        /// If the value = the client calls set 103 as the payslip type
        /// </summary>
        public int currentReminder { get; set; }

        /// <summary>
        /// The name of the cash account attached to this invoice 
        /// </summary>
        public string bankName { get; set; }

        /// <summary>
        /// The name of the bank account - if it is a bank account attached to this invoice
        /// </summary>
        public string bankAccountName { get; set; }

        /// <summary>
        /// True if the invoice is Open (less than current balance), Fale if the invoice is closed
        /// </summary>
        public bool isOpen { get; set; }

        /// <summary>
        /// The number (ID code) of the invoice in the company's numbering system
        /// </summary>
        public int invoiceNum { get; set; }

        /// <summary>
        /// Free code for invoice (for custom external system identifiers)
        /// </summary>
        public string freeInvoiceNum { get; set; }

        /// <summary>
        /// The short name code of the party related to this invoice
        /// </summary>
        public string partyShortName { get; set; }
        /// <summary>
        /// A null int column maps to -1, not 0, so -1 here can mean the value was absent.
        /// </summary>
        public int partyNum { get; set; }

        /// <summary>
        /// The date the invoice is issued
        /// </summary>
        public DateTime invoiceDate { get; set; }

        /// <summary>
        /// The final date for payment accodring to the invoice 
        /// </summary>
        public DateTime dueDate { get; set; }

        /// <summary>
        /// The code of the "pay-term" if used for this particular invoice. This code can limit the invoicepostings to a specific subset
        /// of the companies glalpha. Pay-Terms are created from the OBBENIX Explorer Standard tables - and they need not have an actual meaning
        /// </summary>
        public string payTermCode { get; set; }

        /// <summary>
        /// If a specific ledger account type is required on line for this invoice
        /// </summary>
        public string accountCode { get; set; }

        /// <summary>
        /// A free text note used to describe invoices
        /// </summary>
        public string text { get; set; }

        /// <summary>
        /// The gross amount of the invoice that will be posted to the company
        /// </summary>
        public decimal totalAmount { get; set; }

        /// <summary>
        /// The balance on the invoice. The amount that is not yet recorded into the system as payement. 
        /// This should never surpass amountAmount or amountFC
        /// </summary>
        public decimal balance { get; set; }

        /// <summary>
        /// Foreign amount on the invoices - only set if this invoice is a foreign currency invoice
        /// </summary>
        public string currencyCode { get; set; }

        /// <summary>
        /// Foreign amount on the invoices - only set if this invoice is a foreign currency invoice
        /// </summary>
        public decimal totalAmountFC { get; set; }

        /// <summary>
        /// Foreign balance on the invoices - only set if this invoice is a foreign currency invoice
        /// </summary>
        public decimal balanceFC { get; set; }

        /// <summary>
        /// The exchange rate at which the invoice was posted
        /// </summary>
        public decimal exchangeRate { get; set; }

        /// <summary>
        /// The date the invoice was last modified in date and time
        /// </summary>
        public DateTime modifyDate { get; set; }

        /// <summary>
        /// the user name of the person who last modified the invoice
        /// </summary>
        public string userName { get; set; }
        /// <summary>
        /// Same int rule: a null value arrives as -1.
        /// </summary>
        public int docNum { get; set; }
        /// <summary>
        /// Same int rule: a null value arrives as -1.
        /// </summary>
        public int partyFID { get; set; }

        /// <summary>
        /// Free code for party (for custom external system identification)
        /// </summary>
        public string freePartyNum { get; set; }
        /// <summary>
        /// A null string column maps to an empty string, never null.
        /// </summary>
        public string barCode { get; set; }
        /// <summary>
        /// Same string rule: null arrives as an empty string.
        /// </summary>
        public string partyName { get; set; }

        /// <summary>
        /// The date when the last reminder was sent
        /// </summary>
        public DateTime lastReminderDate { get; set; }

        /// <summary>
        /// Indicates whether invoice is deleted
        /// </summary>
        public bool isDeleted { get; set; }

        /// <summary>
        /// The city of the party  this invoice related to 
        /// </summary>
        public string partyCity { get; set; }

        /// <summary>
        /// The date the invoice was entered into a payment run (as defined in InPaymentRunNum)
        /// </summary>
        public DateTime inPaymentDate { get; set; }

        /// <summary>
        /// True if this invoice has a document attached to it, False if there’s no document
        /// </summary>
        public bool hasDocument { get; set; }
    }

    /// <summary>
    /// Structure for retrieving payables invoice dataview
    /// </summary>
    [ComVisible(false)]
    public class PayablesInvoiceDataView
    {
        //From TzDataViewInvoice

        /// <summary>
        /// The unique Obbenix ID of the invoice
        /// </summary>
        public Guid invoiceID { get; set; }

        /// <summary>
        /// The personrole foreignkey
        /// </summary>
        public int personRoleFID { get; set; }

        /// <summary>
        /// Set a valie for which payment run the invoice was included in
        /// </summary>
        public int inPaymentRunNum { get; set; }

        /// <summary>
        /// The current Reminder level of reminder flags = 0: not set yet (default), 1 = lower level-reminder recommended, 2 = high level-reminder recommended
        /// </summary>
        public int reminderLevel { get; set; }

        /// <summary>
        /// Identifies the payslip type. If more than one slip will print for one invoice or reminder, this is used to identify
        /// which slip can print on which slip type object. Normal invoice = 0 or 102, Normal reminder = 103;
        /// </summary>
        public string payslipCode { get; set; }

        /// <summary>
        /// True if no rmaindered may be sent for this invoice false otherwise. This flag is 0 when an invoice is created, the user must explicitly set it to 1.
        /// If this invoice is a credit, this flag will be set to 1 by default. 
        /// </summary>
        public bool noReminders { get; set; }

        /// <summary>
        /// Set to True if the invoice is authorized 
        /// </summary>
        public bool isAuthorized { get; set; }
        /// <summary>
        /// Payables mirrors the receivables class, with the same case-insensitive name matching and
        /// the same null sentinels. A null int arrives as -1.
        /// </summary>
        public int currencyFID { get; set; }
        /// <summary>
        /// A null decimal arrives as 0.
        /// </summary>
        public decimal notConfirmedBalance { get; set; }
        /// <summary>
        /// A null decimal arrives as 0.
        /// </summary>
        public decimal notConfirmedBalanceFC { get; set; }

        /// <summary>
        /// The current reminder (if the it was sent - in reminderSent is true). 
        /// If the value = the client calls set 103 as the payslip type.
        /// </summary>
        public int currentReminder { get; set; }

        /// <summary>
        ///  The name of the cash account attached to this invoice
        /// </summary>
        public string bankName { get; set; }

        /// <summary>
        /// The name of the bank account - if it is a bank account attached to this invoice
        /// </summary>
        public string bankAccountName { get; set; }

        /// <summary>
        /// True if the invoice is Open (less than current balance)
        /// </summary>
        public bool isOpen { get; set; }

        /// <summary>
        /// The number (ID code) of the invoice in the company's numbering system
        /// </summary>
        public int invoiceNum { get; set; }

        /// <summary>
        /// Free code for invoice (for custom external system identifiers)
        /// </summary>
        public string freeInvoiceNum { get; set; }

        /// <summary>
        /// The short name code of the party related to this invoice
        /// </summary>
        public string partyShortName { get; set; }
        /// <summary>
        /// A null int arrives as -1.
        /// </summary>
        public int partyNum { get; set; }

        /// <summary>
        /// The date the invoice is issued
        /// </summary>
        public DateTime invoiceDate { get; set; }

        /// <summary>
        /// The final date for payment accodring to the invoice
        /// </summary>
        public DateTime dueDate { get; set; }

        /// <summary>
        /// The code of the "pay-term" if used for this particular invoice. This code can limit the invoicepostings to a specific subset
        /// of the companies glalpha. Pay-Terms are created from the OBBENIX Explorer Standard tables - and they need not have an actual meaning
        /// </summary>
        public string payTermCode { get; set; }

        /// <summary>
        /// If a specific ledger account type is required on line for this invoice
        /// </summary>
        public string accountCode { get; set; }

        /// <summary>
        /// A free text note used to describe invoices
        /// </summary>
        public string text { get; set; }

        /// <summary>
        /// The gross amount of the invoice that will be posted to the company
        /// </summary>
        public decimal totalAmount { get; set; }

        /// <summary>
        /// The balance on the invoice. The amount that is not yet recorded into the system as payement. This should never
        /// surpass amountAmount or amountFC
        /// </summary>
        public decimal balance { get; set; }

        /// <summary>
        /// Foreign amount on the invoices - only set if this invoice is a foreign currency invoice
        /// </summary>
        public string currencyCode { get; set; }

        /// <summary>
        /// Foreign amount on the invoices - only set if this invoice is a foreign currency invoice
        /// </summary>
        public decimal totalAmountFC { get; set; }

        /// <summary>
        /// Foreign balance on the invoices - only set if this invoice is a foreign currency invoice
        /// </summary>
        public decimal balanceFC { get; set; }

        /// <summary>
        /// The exchange rate at which the invoice was posted
        /// </summary>
        public decimal exchangeRate { get; set; }

        /// <summary>
        /// The date the invoice was last modified in date and time
        /// </summary>
        public DateTime modifyDate { get; set; }

        /// <summary>
        /// The user name of the person who last inserted or modified the invoice
        /// </summary>
        public string userName { get; set; }
        /// <summary>
        /// A null int arrives as -1.
        /// </summary>
        public int docNum { get; set; }
        /// <summary>
        /// A null int arrives as -1.
        /// </summary>
        public int partyFID { get; set; }

        /// <summary>
        /// The user name of the person who authorized the invoice
        /// </summary>
        public string authorizerName { get; set; }

        /// <summary>
        /// Free code for party (for custom external system identification)
        /// </summary>
        public string freePartyNum { get; set; }
        /// <summary>
        /// A null string arrives as an empty string.
        /// </summary>
        public string barCode { get; set; }
        /// <summary>
        /// A null string arrives as an empty string.
        /// </summary>
        public string partyName { get; set; }

        /// <summary>
        /// Indicates whether invoice is deleted
        /// </summary>
        public bool isDeleted { get; set; }

        /// <summary>
        /// The city of the party  this invoice related to
        /// </summary>
        public string partyCity { get; set; }

        /// <summary>
        /// The date the invoice was entered into a payment run (as defined in InPaymentRunNum)
        /// </summary>
        public DateTime inPaymentDate { get; set; }

        /// <summary>
        /// True if this invoice has a document attached to it, False if there’s no document
        /// </summary>
        public bool hasDocument { get; set; }
    }
}
