/*
 * Models one posting line of a transaction, with account, contra account, VAT, cost center and
 * amount cells accessed through TzPostingFilter, plus get-only invoice and party values read
 * through TzPostingFrnFilter. CalcAmounts fills Amount and VatAmount from a given amount using the
 * row's VatFID, VatPercent, VatQuote and IsInclusive. It then derives FcAmount and VatFcAmount
 * from those results with ExchangeRate. The Transaction field is not filled by this class.
 */
using System;
using System.Runtime.InteropServices;

using IxtaVik;

namespace DradaVel
{
    [Guid("6DBC6B31-7E6F-433f-BE53-B7BD6C023B4C")]
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class Posting : TzDataRow, IPosting
    {
        /// <summary>
        /// Plain public field with no initializer, so it stays null until some caller assigns it.
        /// </summary>
        public  Transaction Transaction;
        public TzPostingType PostingType
        {
            // Same postingTypeFID cell as PostingTypeFID, cast to the enum without a range check.
            get { return (TzPostingType)this[TzPostingFilter.postingTypeFID].IntValue; }
            set { this[TzPostingFilter.postingTypeFID].Value = (int)value; }
        }

        public Posting() : base(TzTable.Posting)
        {
        }

        public override string ToString()
        {
            return this.Text;
        }

        #region IPosting members

        /// <summary>
        /// Alias for the row's Guid; TransactionFID and InvoiceFID are separate Guid cells that
        /// link the posting to its transaction and invoice.
        /// </summary>
        public Guid ID
        {
            get { return Guid; }
            set { Guid = value; }
        }

        public Guid TransactionFID
        {
            get { return this[TzPostingFilter.transactionFID].GuidValue; }
            set { this[TzPostingFilter.transactionFID].Value =  value; }
        }

        public Guid InvoiceFID
        {
            get { return this[TzPostingFilter.invoiceFID].GuidValue; }
            set { this[TzPostingFilter.invoiceFID].Value = value; }
        }

        public int AccountFID
        {
            get { return this[TzPostingFilter.accountFID].IntValue; }
            set { this[TzPostingFilter.accountFID].Value = value; }
        }

        public int ContraAccountFID
        {
            get { return this[TzPostingFilter.contraAccountFID].IntValue; }
            set { this[TzPostingFilter.contraAccountFID].Value = value; }
        }

        public int VatFID
        {
            get { return this[TzPostingFilter.vatFID].IntValue; }
            set { this[TzPostingFilter.vatFID].Value = value; }
        }

        public int VatAccountFID
        {
            get { return this[TzPostingFilter.vatAccountFID].IntValue; }
            set { this[TzPostingFilter.vatAccountFID].Value = value; }
        }

        public int CostCenterFID
        {
            get { return this[TzPostingFilter.costCenterFID].IntValue; }
            set { this[TzPostingFilter.costCenterFID].Value = value; }
        }

        public int PostingTypeFID
        {
            get { return this[TzPostingFilter.postingTypeFID].IntValue; }
            set { this[TzPostingFilter.postingTypeFID].Value = value; }
        }

        /// <summary>
        /// CalcAmounts overwrites whatever is set here, and does the same to VatAmount, FcAmount
        /// and VatFcAmount.
        /// </summary>
        public decimal Amount
        {
            get { return this[TzPostingFilter.amount].DecimalValue; }
            set { this[TzPostingFilter.amount].Value = value; }
        }

        public decimal FcAmount
        {
            get { return this[TzPostingFilter.fcAmount].DecimalValue; }
            set { this[TzPostingFilter.fcAmount].Value = value; }
        }

        /// <summary>
        /// Read by CalcAmounts, so set it before calling that method or the foreign-currency
        /// amounts use the old rate.
        /// </summary>
        public decimal ExchangeRate
        {
            get { return this[TzPostingFilter.exchangeRate].DecimalValue; }
            set { this[TzPostingFilter.exchangeRate].Value = value; }
        }

        public decimal VatAmount
        {
            get { return this[TzPostingFilter.vatAmount].DecimalValue; }
            set { this[TzPostingFilter.vatAmount].Value = value; }
        }

        public decimal VatFcAmount
        {
            get { return this[TzPostingFilter.vatFcAmount].DecimalValue; }
            set { this[TzPostingFilter.vatFcAmount].Value = value; }
        }

        public decimal VatPercent
        {
            get { return this[TzPostingFilter.vatPercent].DecimalValue; }
            set { this[TzPostingFilter.vatPercent].Value = value; }
        }

        public decimal VatQuote
        {
            get { return this[TzPostingFilter.vatQuote].DecimalValue; }
            set { this[TzPostingFilter.vatQuote].Value = value; }
        }

        public string Text
        {
            get { return this[TzPostingFilter.text].StringValue; }
            set { this[TzPostingFilter.text].Value = value; }
        }

        public string FreeCode
        {
            get { return this[TzPostingFilter.freeCode].StringValue; }
            set { this[TzPostingFilter.freeCode].Value = value; }
        }

        public bool IsDebit
        {
            get { return this[TzPostingFilter.isDebit].BooleanValue; }
            set { this[TzPostingFilter.isDebit].Value = value; }
        }

        public bool IsInclusive
        {
            get { return this[TzPostingFilter.isInclusive].BooleanValue; }
            set { this[TzPostingFilter.isInclusive].Value = value; }
        }

        public bool IsInvisible
        {
            get { return this[TzPostingFilter.isInvisible].BooleanValue; }
            set { this[TzPostingFilter.isInvisible].Value = value; }
        }

        public int PostingIndex
        {
            get { return this[TzPostingFilter.postingIndex].IntValue; }
            set { this[TzPostingFilter.postingIndex].Value = value; }
        }

        public int PartyNum
        {
            get { return this[TzPostingFrnFilter.partyNum].IntValue; }
        }

        public string  FreePartyNum
        {
            // These strings are read with StringTrimValue rather than the StringValue used by the
            // editable text cells.
            get { return this[TzPostingFrnFilter.freePartyNum].StringTrimValue; }
        }

        public string PartyName
        {
            get { return this[TzPostingFrnFilter.partyName].StringTrimValue; }
        }

        public int InvoiceNum
        {
            get { return this[TzPostingFrnFilter.invoiceNum].IntValue; }
        }

        public string FreeInvoiceNum
        {
            get { return this[TzPostingFrnFilter.freeInvoiceNum].StringTrimValue; }
        }

        public DateTime InvoiceDate
        {
            // Read with DateTimeValue, where PayMethod reads its date with DateValue.
            get { return this[TzPostingFrnFilter.invoiceDate].DateTimeValue; }
        }
        #endregion

        #region public functions

        //Posting amount and VatAmount AND also FcAmount and FcVatAmount
        public void CalcAmounts(decimal amount, bool isRounding)
        {
            // A VatFID of -1 takes the no-VAT branch: the whole amount becomes Amount and
            // VatAmount is zero, so an amount of 100 gives Amount 100 and VatAmount 0.
            if (VatFID != -1)
            {
                decimal postingSummary = 0;
                decimal postingVat = 0; 
                // With a VAT rate set, TzFormat.CalcVATAmount splits the amount using VatPercent,
                // VatQuote, IsInclusive and isRounding, returning the posting amount and the VAT
                // through the two ref locals, which start at zero.
                TzFormat.CalcVATAmount( amount, VatPercent, VatQuote, IsInclusive, isRounding, ref postingSummary, ref postingVat);
                Amount = postingSummary;
                VatAmount = postingVat;
            }
            else
            {
                Amount = amount;
                VatAmount = 0;
            }
            // Runs after both branches, so the foreign-currency amounts follow the Amount and
            // VatAmount just written; each is derived with the row's ExchangeRate and a fixed 1.0
            // passed as the third argument.
            FcAmount = TzFormat.CalcFCAmount(Amount, ExchangeRate, 1.0M);
            VatFcAmount = TzFormat.CalcFCAmount(VatAmount, ExchangeRate, 1.0M);
        }

        #endregion
    }
}
