/*
 * One posting line of a Transaction: accounts, VAT code, local and foreign amounts, rate and text,
 * each tagged with its Map column name and exposed to COM only through IPosting. CalcAmounts fills
 * the four amount fields from one entered amount using CalcHelper. The party and invoice fields
 * have internal setters, so outside code can only read them.
 */
using System;
using System.Runtime.InteropServices;
using static TelneZa.Types;

using IxtaVik;

namespace TelneZa
{
    [ComVisible(true), Guid("234556BC-1830-4C7C-911D-F56093E22FF1"), ClassInterface(ClassInterfaceType.None)]
    [Map("Posting")]
    public class Posting : TzDataRow<Guid>, IPosting
    {
        [Map("postingID")]
        public override Guid ID { get => base.ID; set => base.ID = value; }
        [Map("transactionFID")]
        public Guid TransactionFID { get; set; }
        [Map("invoiceFID")]
        public Guid InvoiceFID { get; set; }
        [Map("accountFID")]
        public Int32 AccountFID { get; set; }
        [Map("contraAccountFID")]
        public Int32 ContraAccountFID { get; set; }
        [Map("vatFID")]
        public Int32 VatFID { get; set; }
        [Map("vatAccountFID")]
        public Int32 VatAccountFID { get; set; }
        [Map("costCenterFID")]
        public Int32 CostCenterFID { get; set; }
        [Map("postingTypeFID")]
        public Int32 PostingTypeFID { get; set; }
        [Map("amount")]
        public Decimal Amount { get; set; }
        [Map("fcAmount")]
        public Decimal FcAmount { get; set; }
        [Map("exchangeRate")]
        public Decimal ExchangeRate { get; set; }
        [Map("vatAmount")]
        public Decimal VatAmount { get; set; }
        [Map("vatFcAmount")]
        public Decimal VatFcAmount { get; set; }
        [Map("vatPercent")]
        public Decimal VatPercent { get; set; }
        [Map("vatQuote")]
        public Decimal VatQuote { get; set; }
        [Map("text")]
        public String Text { get; set; }
        [Map("freeCode")]
        public String FreeCode { get; set; }
        [Map("isDebit")]
        public Boolean IsDebit { get; set; }
        [Map("isInclusive")]
        public Boolean IsInclusive { get; set; }
        [Map("isInvisible")]
        public Boolean IsInvisible { get; set; }
        [Map("postingIndex")]
        public Int32 PostingIndex { get; set; }
        [Map("partyNum")]
        public Int32 PartyNum { get; internal set; }
        [Map("freePartyNum")]
        public String FreePartyNum { get; internal set; }
        [Map("partyName")]
        public String PartyName { get; internal set; }
        [Map("invoiceNum")]
        public Int32 InvoiceNum { get; internal set; }
        [Map("freeInvoiceNum")]
        public String FreeInvoiceNum { get; internal set; }
        [Map("invoiceDate")]
        public DateTime InvoiceDate { get; internal set; }
        
        public Transaction Transaction;

        /// <summary>
        /// A VatFID of -1 skips VAT: the amount is kept and VatAmount is 0. Otherwise VatPercent
        /// and VatQuote are read as percentages, and isRounding selects 0.05 rounding for the VAT.
        /// </summary>
        public void CalcAmounts(decimal amount, bool isRounding)
        {
            if (VatFID != -1)
            {
                decimal locAmount = 0, vatAmount = 0;
                // Example: 107.70 inclusive at 7.7% with quote 100 gives Amount 100.00 and
                // VatAmount 7.70. Exclusive, Amount stays 107.70 and the VAT is 8.29.
                CalcHelper.CalcVATAmount(amount, VatPercent, VatQuote, IsInclusive, isRounding, ref locAmount, ref vatAmount);
                Amount = locAmount;
                VatAmount = vatAmount;
            }
            else
            {
                Amount = amount;
                VatAmount = 0;
            }
            // Foreign amounts come from the rounded local ones at unit 1 and 2 decimals. With
            // ExchangeRate 1.0753, an Amount of 107.55 becomes 100.02. An ExchangeRate of 0 throws
            // DivideByZeroException, so the rate must be set before this call.
            FcAmount = CalcHelper.CalcFCAmount(Amount, ExchangeRate);
            VatFcAmount = CalcHelper.CalcFCAmount(VatAmount, ExchangeRate);
        }

        [MapHide]
        public TzPostingType PostingType
        {
            // Enum view over PostingTypeFID; both properties read and write the same integer.
            get { return (TzPostingType)PostingTypeFID; }
            set { PostingTypeFID = (int)value; }
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
