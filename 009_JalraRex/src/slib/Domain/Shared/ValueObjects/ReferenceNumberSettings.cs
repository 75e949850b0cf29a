namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    /// <summary>
    /// Configuration values for automated data entry on purchase invoice based on doc number found by OCR.
    /// </summary>
    public class ReferenceNumberSettings
    {
        /// <summary>
        /// True - use doc number to search and fill data
        /// </summary>
        public bool UseReferenceNumber { get; set; }
        /// <summary>
        /// Invoice doc number start index position
        /// </summary>
        public int InvoiceNumIndex { get; set; }
        /// <summary>
        /// Invoice doc number length
        /// </summary>
        public int InvoiceNumLength { get; set; }
        /// <summary>
        /// Party doc number start index position
        /// </summary>
        public int PartyNumIndex { get; set; }
        /// <summary>
        /// Party number length
        /// </summary>
        public int PartyNumLength { get; set; }
        /// <summary>
        /// True - Search if invoice with custom num exists and select document in grid. 
        /// </summary>
        public bool UsePartyFreeNumber { get; set; }
        /// <summary>
        /// True - Search if invoice with custom num exists and select document in grid.
        /// </summary>
        public bool UseInvoiceFreeNumber { get; set; }
        /// <summary>
        /// True - Trim out spaces from custom invoice number
        /// </summary>
        public bool TrimInvoiceFreeNumber { get; set; }
        /// <summary>
        /// True - Trim out spaces from custom party number. False - preserve spaces from custom party numbers.
        /// </summary>
        public bool TrimPartyFreeNumber { get; set; }
        /// <summary>
        /// If OCR found document doc number with search mask/template we can nevertheless make data fill-in more pricise.
        /// Input how many days set date may differ for document found
        /// </summary>
        public int ToleranceDays { get; set; }
        /// <summary>
        /// If OCR found document doc number with search mask/template we can nevertheless make data fill-in more pricise.
        /// Input how many difrement on discount amount is ok
        /// </summary>
        public decimal ToleranceDiscount { get; set; }
        /// <summary>
        /// If OCR found document doc number with search mask/template we can nevertheless make data fill-in more pricise.
        /// Input how many difrement on write off amount is ok
        /// </summary>
        public decimal ToleranceWriteOff { get; set; }
    }
}
