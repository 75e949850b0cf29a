/*
 * Holds one row of the postings list. MapData creates an instance per DataTable row and sets each
 * writable property whose lowercased name is a column. The same property names serve as field
 * names for the lambda-based Select, Order and Filter calls of PostingsDataViewManager.
 */
using System;
using System.Runtime.InteropServices;

namespace DradaVel.DataView
{
    [ComVisible(false)]
    public class PostingDataView
    {
        /// <summary>
        /// Guid properties read as Guid.Empty when the column holds a database null.
        /// </summary>
        public Guid postingID { get; set; }
        public Guid transactionFID { get; set; }
        public Guid invoiceFID { get; set; }
        /// <summary>
        /// Int32 properties read as -1 for a database null, so -1 here means no value rather than a
        /// real key.
        /// </summary>
        public Int32 vatFID { get; set; }
        public Int32 costCenterFID { get; set; }
        public Int32 currencyFID { get; set; }
        /// <summary>
        /// Decimal properties read as 0 for a database null, which cannot be told apart from a
        /// stored zero.
        /// </summary>
        public decimal amount { get; set; }
        public decimal fcAmount { get; set; }
        public decimal vatFcAmount { get; set; }
        /// <summary>
        /// GetDBValue has no default for Boolean, so a database null reaches SetValue as null.
        /// </summary>
        public Boolean isDebit { get; set; }
        public decimal grossAmount { get; set; }
        public Int32 personRoleFID { get; set; }
        public Int32 postingIndex { get; set; }
        public Int32 docNum { get; set; }
        /// <summary>
        /// DateTime properties read as DateTime.MinValue for a database null.
        /// </summary>
        public DateTime docDate { get; set; }
        /// <summary>
        /// String properties read as an empty string for a database null.
        /// </summary>
        public string docType { get; set; }
        public String accountCode { get; set; }
        public String contraAccount { get; set; }
        public String costCenterCode { get; set; }
        public Int32 partyNum { get; set; }
        public Int32 invoiceNum { get; set; }
        public String text { get; set; }
        public decimal debitGrossAmount { get; set; }
        public decimal creditGrossAmount { get; set; }
        public decimal vatAmount { get; set; }
        public String vatCode { get; set; }
        public String currencyCode { get; set; }
        public decimal grossFcAmount { get; set; }
        public decimal exchangeRate { get; set; }
        public String freeCode { get; set; }
        public String userName { get; set; }
        public DateTime modifyDate { get; set; }
        public Boolean isConfirmed { get; set; }
        public Boolean isInvisible { get; set; }
        public decimal vatPercent { get; set; }
        public DateTime invoiceDate { get; set; }
        public String partyName { get; set; }
        public Int32 transactionTypeFID { get; set; }
        public String freeInvoiceNum { get; set; }
        public String freePartyNum { get; set; }
        public decimal debitFcAmount { get; set; }
        public decimal creditFcAmount { get; set; }
        public Int32 accountFID { get; set; }
        public Int32 vatAccountFID { get; set; }
        public Int32 userFID { get; set; }
        public Int32 postingTypeFID { get; set; }
        public Boolean isDeleted { get; set; }
        public Boolean hasAnyDocument { get; set; }
    }
}
