/*
 * Groups default settings as nine pairs, each a NumRangeFID and a CurrNum for one kind: simple,
 * compound, purchase and sales invoice, purchase and sales manual, purchase and sales payment run,
 * and ESR payment.
 */
namespace NorteNix.Models
{
    public class Defaults
    {
        /// <summary>
        /// No constructor sets these, so every value starts at 0, not at -1 as in the other models.
        /// </summary>
        public int defSimpleNumRangeFID { get; set; }
        public int defCompoundNumRangeFID { get; set; }
        public int defPurchaseInvoiceNumRangeFID { get; set; }
        public int defSalesInvoiceNumRangeFID { get; set; }
        public int defPurchaseManualNumRangeFID { get; set; }
        public int defSalesManualNumRangeFID { get; set; }
        public int defPurchasePaymentRunNumRangeFID { get; set; }
        public int defSalesPaymentRunNumRangeFID { get; set; }
        public int defESRPaymentNumRangeFID { get; set; }
        public int defSimpleCurrNum { get; set; }
        public int defCompoundCurrNum { get; set; }
        public int defPurchaseInvoiceCurrNum { get; set; }
        public int defSalesInvoiceCurrNum { get; set; }
        public int defPurchaseManualCurrNum { get; set; }
        public int defSalesManualCurrNum { get; set; }
        public int defPurchasePaymentRunCurrNum { get; set; }
        public int defSalesPaymentRunCurrNum { get; set; }
        public int defESRPaymentCurrNum { get; set; }
    }
}
