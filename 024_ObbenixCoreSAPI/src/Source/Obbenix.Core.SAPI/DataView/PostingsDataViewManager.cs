using System;
using System.Runtime.InteropServices;
using IxtaVik;

namespace DradaVel.DataView
{
    /// <summary>
    /// Base class for getting an posting dataview
    /// </summary>
    /// <typeparam name="TClass">Structure of result for accessing the DataView</typeparam>
    [ComVisible(false)]
    public class PostingsDataViewManagerBase<TClass> :
        VirtualDataViewManager<TzDataViewPosting, TClass> where TClass : new()
    {
        /// <summary>
        /// Obbenix command
        /// </summary>
        internal override TzCommand Command
        {
            get { return TzCommand.CMD_TRANSACTIONS_GET; }
        }
    }

    /// <summary>
    /// Dataview for accessing postings
    /// </summary>
    [ComVisible(false)]
    public class PostingsDataViewManager : PostingsDataViewManagerBase<PostingDataView>
    {
    }

    /// <summary>
    /// Structure for retrieving posting dataview
    /// </summary>
    [ComVisible(false)]
    public class PostingDataView
    {
        //From TzDataViewPosting

        public Guid postingID { get; set; }
        public Guid transactionFID { get; set; }
        public Guid invoiceFID { get; set; }

        /// <summary>
        /// The vat personrole id
        /// </summary>
        public int vatFID { get; set; } //can be null

        public int costCenterFID { get; set; }
        public int currencyFID { get; set; }
        public decimal amount { get; set; }
        public decimal fcAmount { get; set; }
        public decimal vatFcAmount { get; set; }

        /// <summary>
        /// True if this posting is a debit posting, false otherwise.
        /// </summary>
        public bool isDebit { get; set; }

        /// <summary>
        /// The Gross amount on this posting in the company currency. This is the debit amount of the posting if the posting is a debit, otherwise it is the credit amount
        /// </summary>
        public decimal grossAmount { get; set; }

        /// <summary>
        /// The personrole account id
        /// </summary>
        public int personRoleFID { get; set; } //can be null when no transaction is

        /// <summary>
        /// Transaction posting index
        /// </summary>
        public int postingIndex { get; set; }

        /// <summary>
        /// The number (ID code) of the corresponding transaction, if the posting belongs to a transaction
        /// </summary>
        public int docNum { get; set; }

        /// <summary>
        /// Posting date (Date of corresponding transaction)
        /// </summary>
        public DateTime docDate { get; set; }

        /// <summary>
        /// Document type code of corresponding transaction
        /// </summary>
        public string docType { get; set; }

        /// <summary>
        /// Account ledger code of the account that is used for this posting
        /// </summary>
        public string accountCode { get; set; } //can be null when no transaction is

        /// <summary>
        /// Contra account ledger code of corresponding transaction
        /// </summary>
        public string contraAccount { get; set; } //can be null when no transaction is

        /// <summary>
        /// Cost center used for this posting
        /// </summary>
        public string costCenterCode { get; set; }

        /// <summary>
        /// The number (ID code) of the corresponding party, if the posting has an attached invoice, which belongs to a party
        /// </summary>
        public int partyNum { get; set; }

        /// <summary>
        /// The number (ID code) of the corresponding invoice the posting belongs to
        /// </summary>
        public int invoiceNum { get; set; }

        /// <summary>
        /// The account title (Search key) to the surrounding transaction
        /// </summary>
        public string text { get; set; }
        public decimal debitGrossAmount { get; set; }
        public decimal creditGrossAmount { get; set; }

        /// <summary>
        /// Amount of VAT booked on this corresponding transaction posting
        /// </summary>
        public decimal vatAmount { get; set; }

        /// <summary>
        /// Vat code of VAT account
        /// </summary>
        public string vatCode { get; set; }

        /// <summary>
        /// Foreign currency in the case of a foreign currency posting
        /// </summary>
        public string currencyCode { get; set; }
        public decimal grossFcAmount { get; set; }

        /// <summary>
        /// Exchange rate in the case of a foreign currency posting
        /// </summary>
        public decimal exchangeRate { get; set; }

        /// <summary>
        /// Free code (for custom external system identifiers)
        /// </summary>
        public string freeCode { get; set; }

        /// <summary>
        /// User name of last person who modified the transaction of this posting
        /// </summary>
        public string userName { get; set; }

        /// <summary>
        /// Last modification date of the transaction of this posting
        /// </summary>
        public DateTime modifyDate { get; set; }

        /// <summary>
        /// True if this transaction posting is confirmed, false otherwise
        /// </summary>
        public bool isConfirmed { get; set; }

        /// <summary>
        /// True if transaction is set to be invisible
        /// </summary>
        public bool isInvisible { get; set; }

        /// <summary>
        /// Percentage of VAT of VAT account, belongs to a corresponding transaction posting
        /// </summary>
        public decimal vatPercent { get; set; }

        /// <summary>
        /// Invoice date
        /// </summary>
        public DateTime invoiceDate { get; set; }

        /// <summary>
        /// Name of party
        /// </summary>
        public string partyName { get; set; }
        public int transactionTypeFID { get; set; }

        /// <summary>
        /// Free invoice number
        /// </summary>
        public string freeInvoiceNum { get; set; }

        /// <summary>
        /// Free party number
        /// </summary>
        public string freePartyNum { get; set; }
        public decimal debitFcAmount { get; set; }
        public decimal creditFcAmount { get; set; }
        public int accountFID { get; set; }
        public int vatAccountFID { get; set; }
        public int userFID { get; set; }
        public int postingTypeFID { get; set; }

        /// <summary>
        /// Is posting deleted
        /// </summary>
        public bool isDeleted { get; set; }

        /// <summary>
        /// True if transaction related to this posting has documents attached (that are accessible for current user), false otherwise
        /// </summary>
        public bool hasAnyDocument { get; set; }
    }
}
