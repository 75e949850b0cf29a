/*
 * Settings for matching incoming payments. ReferenceNumberParser uses the flags and index/length
 * pairs to cut party and invoice numbers out of a reference number. The tolerance and rounding
 * fields mirror the parameters of PreferredInvoiceFinder's constructor.
 */
namespace Obbenix.Core.Application.Services.Invoices.Dto
{
    public class InvoicePaymentSettings
    {
        public bool UseReferenceNumber { get; set; }
        /// <summary>
        /// Each Index/Length pair is a Substring start and length within the normalized reference
        /// number.
        /// </summary>
        public int InvoiceNumIndex { get; set; }
        public int InvoiceNumLength { get; set; }
        public int PartyNumIndex { get; set; }
        public int PartyNumLength { get; set; }
        public bool UsePartyFreeNumber { get; set; }
        public bool UseInvoiceFreeNumber { get; set; }
        public bool TrimInvoiceFreeNumber { get; set; }
        public bool TrimPartyFreeNumber { get; set; }
        public int ToleranceDays { get; set; }
        public decimal ToleranceDiscount { get; set; }
        public decimal ToleranceWriteOff { get; set; }
        public bool DiscountSwissRounded { get; set; }
    }
}
