/*
 * Holds one payable invoice row as plain settable properties. MapData in DataViewManager fills it
 * by matching each lower-cased property name to a DataTable column. The same property names serve
 * as field names in selector lambdas for PayablesDataViewManager, and their lookup against data
 * view items ignores case.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using System.Data;
using System.Xml.Serialization;
using Microsoft.SqlServer.Server;

namespace IxtaVik.DataView
{
    /// <summary>
    /// Class that represents attributes of any payable class
    /// </summary>
    public class PayablesInvoiceDataView
    {

        /// <summary>
        /// A DBNull in this column becomes Guid.Empty through GetDBValue.
        /// </summary>
        public Guid invoiceID { get; set; }
        /// <summary>
        /// Missing int values become -1 rather than 0.
        /// </summary>
        public int personRoleFID { get; set; }
        public int inPaymentRunNum { get; set; }
        public int reminderLevel { get; set; }
        public string payslipCode { get; set; }
        /// <summary>
        /// bool is not among the types GetDBValue gives a default, so a DBNull in this column
        /// reaches the setter as null.
        /// </summary>
        public bool noReminders { get; set; }
        public bool isAuthorized { get; set; }
        public int currencyFID { get; set; }
        public decimal notConfirmedBalance { get; set; }
        public decimal notConfirmedBalanceFC { get; set; }
        public int currentReminder { get; set; }
        public string bankName { get; set; }
        public string bankAccountName { get; set; }
        public bool isOpen { get; set; }
        public int invoiceNum { get; set; }
        public string freeInvoiceNum { get; set; }
        public string partyShortName { get; set; }
        public int partyNum { get; set; }
        /// <summary>
        /// DateTime columns that are DBNull come out as DateTime.MinValue.
        /// </summary>
        public System.DateTime invoiceDate { get; set; }
        public System.DateTime dueDate { get; set; }
        public string payTermCode { get; set; }
        public string accountCode { get; set; }
        public string text { get; set; }
        /// <summary>
        /// Missing decimal amounts become 0.
        /// </summary>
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
        public string authorizerName { get; set; }
        public string freePartyNum { get; set; }
        public string barCode { get; set; }
        public string partyName { get; set; }
        public bool isDeleted { get; set; }
        public string partyCity { get; set; }
        public System.DateTime inPaymentDate { get; set; }
        public bool hasDocument { get; set; }
    }
}
