/*
 * Defines Transaction, a document header that owns a list of Posting lines, Posting with its
 * computed gross and display amounts, and three flat shapes for listings: PostingDataView,
 * BalancePosting and AccountSummary. Invoice builds a Transaction in its constructor and then
 * changes its type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace NorteNix.Models
{
    public class Transaction
    {
        /// <summary>
        /// Starts the type at 2, which Invoice replaces with 3; the other ids and docNum start at
        /// -1, and isConfirmed starts true.
        /// </summary>
        public Transaction()
        {
            fiscalYearFID = -1;
            userFID = -1;
            transactionTypeFID = 2;
            numRangeFID = -1;
            // Created empty, so postings can be added right after construction.
            postings = new List<Posting>();
            isConfirmed = true;
            docNum = -1;
        }

        public Guid id { get; set; }
        public int fiscalYearFID { get; set; }
        public int userFID { get; set; }
        public int transactionTypeFID { get; set; }
        public string docType { get; set; }
        [Required]
        public int docNum { get; set; }
        public DateTime docDate { get; set; }
        public DateTime modifyDate { get; set; }
        public bool isConfirmed { get; set; }
        public int numRangeFID { get; set; }
        public bool hasDocument { get; set; }
        public string barCode { get; set; }
        /// <summary>
        /// Each Posting has its own transactionFID, and adding a posting to this list does not set
        /// it.
        /// </summary>
        public List<Posting> postings { get; set; }
    }

    public class Posting
    {
        /// <summary>
        /// Sets the ids to -1, postingTypeFID to 1 and exchangeRate to 1, while the amounts and VAT
        /// values start at 0.
        /// </summary>
        public Posting()
        {
            accountFID = -1;
            vatFID = -1;
            vatAccountFID = -1;
            postingTypeFID = 1;
            costCenterFID = -1;
            contraAccountFID = -1;
            // A new posting has exchangeRate 1 instead of 0; nothing here recomputes amount from
            // fcAmount with it.
            exchangeRate = 1;
        }

        public Guid id { get; set; }
        public Guid transactionFID { get; set; }
        public Guid invoiceFID { get; set; }
        [Required]
        public int accountFID { get; set; }
        public int contraAccountFID { get; set; }
        public int vatFID { get; set; }
        public int vatAccountFID { get; set; }
        public int costCenterFID { get; set; }
        public int postingTypeFID { get; set; }
        [Required]
        public decimal amount { get; set; }
        public decimal fcAmount { get; set; }
        public decimal exchangeRate { get; set; }
        public decimal vatAmount { get; set; }
        public decimal vatFcAmount { get; set; }
        public decimal vatPercent { get; set; }
        public decimal vatQuote { get; set; }
        public string text { get; set; }
        public string freeCode { get; set; }
        public bool isDebit { get; set; }
        public bool isInclusive { get; set; }
        public bool isInvisible { get; set; }
        public int postingIndex { get; set; }
        public int partyNum { get; set; }
        public string freepartyNum { get; set; }
        public string partyName { get; set; }
        public int invoiceNum { get; set; }
        public string freeInvoiceNum { get; set; }
        public DateTime invoiceDate { get; set; }

        /// <summary>
        /// Adds the VAT to the net amount regardless of isInclusive: amount 100 and vatAmount 7.7
        /// give 107.7.
        /// </summary>
        public decimal grossAmount { get { return amount + vatAmount; } }
        /// <summary>
        /// The same sum on the fc side: fcAmount 50 and vatFcAmount 3.85 give 53.85.
        /// </summary>
        public decimal grossFcAmount { get { return fcAmount + vatFcAmount; } }


        /// <summary>
        /// Depends on isInclusive: with amount 100 and vatAmount 7.7 it returns 107.7 when true and
        /// 100 when false, recomputed on every read and never stored.
        /// </summary>
        public decimal displayAmount { get { return isInclusive ? amount + vatAmount : amount; } }
        /// <summary>
        /// The same choice on the fc side, made from fcAmount and vatFcAmount.
        /// </summary>
        public decimal displayFcAmount { get { return isInclusive ? fcAmount + vatFcAmount : fcAmount; } }
    }

    /// <summary>
    /// Every value-type member is nullable, so a row can leave any of them null; separate debit and
    /// credit pairs sit next to amount and isDebit, and nothing here derives one from the other.
    /// </summary>
    public class PostingDataView
    {
        public Guid? postingID { get; set; }
        public Guid? transactionFID { get; set; }
        public Guid? invoiceFID { get; set; }
        public int? vatFID { get; set; }
        public int? costCenterFID { get; set; }
        public int? currencyFID { get; set; }
        public decimal? amount { get; set; }
        public decimal? fcAmount { get; set; }
        public decimal? vatFcAmount { get; set; }
        public bool? isDebit { get; set; }

        /// <summary>
        /// A plain stored value, unlike Posting.grossAmount, which is computed.
        /// </summary>
        public decimal? grossAmount { get; set; }
        public int? personRoleFID { get; set; }
        public int? postingIndex { get; set; }
        public int? docNum { get; set; }
        public DateTime? docDate { get; set; }
        public string docType { get; set; }
        public string accountCode { get; set; }
        public string contraAccount { get; set; }
        public string costCenterCode { get; set; }
        public int? partyNum { get; set; }
        public int? invoiceNum { get; set; }
        public string text { get; set; }
        public decimal? debitGrossAmount { get; set; }
        public decimal? creditGrossAmount { get; set; }
        public decimal? debitDisplayAmount { get; set; }
        public decimal? creditDisplayAmount { get; set; }
        public decimal? vatAmount { get; set; }
        public string vatCode { get; set; }
        public string currencyCode { get; set; }
        public decimal? grossFcAmount { get; set; }
        public decimal? exchangeRate { get; set; }
        public string freeCode { get; set; }
        public string userName { get; set; }

        public DateTime? modifyDate { get; set; }
        public bool? isConfirmed { get; set; }
        public bool? isInvisible { get; set; }
        public decimal? vatPercent { get; set; }
        public DateTime? invoiceDate { get; set; }

        public string partyName { get; set; }
        public int? transactionTypeFID { get; set; }
        public string freeInvoiceNum { get; set; }
        public string freePartyNum { get; set; }
        public decimal? debitFcAmount { get; set; }
        public decimal? creditFcAmount { get; set; }
        public int? accountFID { get; set; }
        public int? vatAccountFID { get; set; }
        public int? userFID { get; set; }
        public int? postingTypeFID { get; set; }
        public bool? isDeleted { get; set; }
        public bool? hasAnyDocument { get; set; }
        public bool? isInCostCenterTransaction { get; set; }
    }

    /// <summary>
    /// A flat row of a balance listing with no constructor, so ids and amounts start at 0 and
    /// strings at null.
    /// </summary>
    public class BalancePosting
    {
        public Guid transactionFID { get; set; }
        public int docNum { get; set; }
        public string docType { get; set; }
        public DateTime docDate { get; set; }
        public string text { get; set; }
        public string contraAccountCode { get; set; }
        public string accountCode { get; set; }
        public decimal debitAmount { get; set; }
        public decimal creditAmount { get; set; }
        public decimal vatAmount { get; set; }
        public string vatCode { get; set; }
        public decimal vatPercent { get; set; }
        /// <summary>
        /// balance and balanceFC are stored values and are not summed here from the debit and
        /// credit columns.
        /// </summary>
        public decimal balance { get; set; }
        public string currencyCode { get; set; }
        public decimal fcAmount { get; set; }
        public decimal exchangeRate { get; set; }
        public decimal debitFcAmount { get; set; }
        public decimal creditFcAmount { get; set; }
        public decimal balanceFC { get; set; }
        public int partyNum { get; set; }
        public string partyName { get; set; }
        /// <summary>
        /// Spelled InvoiceNum with a capital I, unlike invoiceNum on Posting and PostingDataView.
        /// </summary>
        public int InvoiceNum { get; set; }
        public string freeInvoiceNum { get; set; }
        public string costCenterCode { get; set; }
        public string userName { get; set; }
        public DateTime modifyDate { get; set; }
        public bool isCFPosting { get; set; }
        public int vatFID { get; set; }
        public int currencyFID { get; set; }
        public int postingTypeFID { get; set; }
        public bool hasAnyDocument { get; set; }
        public int postingIndex { get; set; }
        /// <summary>
        /// The only nullable member of this class, so this flag can be left null instead of false.
        /// </summary>
        public bool? isInCostCenterTransaction { get; set; }
        /// <summary>
        /// Rows can nest contra postings of the same type; the array starts null.
        /// </summary>
        public BalancePosting[] contraPostings { get; set; }
    }

    /// <summary>
    /// Holds the sums for one account, with balanceCF and balance side by side and a matching fc
    /// set; no field here is derived from another.
    /// </summary>
    public class AccountSummary
    {
        public decimal balanceCF { get; set; }
        public decimal balance { get; set; }
        public decimal debitAmount { get; set; }
        public decimal creditAmount { get; set; }
        public decimal balanceCFFC { get; set; }
        public decimal balanceFC { get; set; }
        public decimal debitFcAmount { get; set; }
        public decimal creditFcAmount { get; set; }
    }
}
