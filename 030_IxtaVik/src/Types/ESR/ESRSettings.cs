/*
 * Holds the settings for ESR import: where the party and invoice numbers sit in a record line,
 * whether to use and trim them, and tolerance amounts and days. ToDataTable and FromDataTable map
 * the same twelve properties to and from a single row of the ESRDetail table. A table produced by
 * one can therefore be read back by the other without loss.
 */
namespace IxtaVik.ESR
{
    /// <summary>
    /// ESR document import settings
    /// </summary>
    [TzConfigClass()]
    public class ESRSettings
    {
        /// <summary>
        /// The defaults place the party number at characters 15 to 20 and the invoice number right
        /// after it, at 21 to 26. The free-number flags, the tolerance amounts and ToleranceDays
        /// keep their type defaults of false or zero.
        /// </summary>
        public ESRSettings()
        {
            this.UseReferenceNumber = true;
            this.TrimInvoiceFreeNumber = true;
            this.TrimPartyFreeNumber = true;
        
            this.PartyNumIndex = 15;
            this.PartyNumLength = 6;
            this.InvoiceNumIndex = 21;
            this.InvoiceNumLength = 6;
        }

        public int InvoiceNumIndex { get; set; }

        public int InvoiceNumLength { get; set; }

        public int PartyNumIndex { get; set; }

        public int PartyNumLength { get; set; }

        public bool UseReferenceNumber { get; set; }

        public bool UsePartyFreeNumber { get; set; }

        public bool UseInvoiceFreeNumber { get; set; }

        public decimal DiscountToleranceAmount { get; set; }

        public decimal WriteOffToleranceAmount { get; set; }

        public bool TrimInvoiceFreeNumber { get; set; }

        public bool TrimPartyFreeNumber { get; set; }

        public int ToleranceDays { get; set; }

        /// <summary>
        /// Returns a new table that holds exactly one row, with one column set for each setting.
        /// </summary>
        public TzDataTable ToDataTable()
        {
            TzDataTable dt = new TzDataTable(TzTable.ESRDetail);
            TzDataRow row = dt.NewRow();
            dt.Rows.Add(row);

            row[TzESRDetailFilter.invoiceNumIndex].Value = this.InvoiceNumIndex;
            row[TzESRDetailFilter.invoiceNumLength].Value = this.InvoiceNumLength;
            row[TzESRDetailFilter.partyNumIndex].Value = this.PartyNumIndex;
            row[TzESRDetailFilter.partyNumLength].Value = this.PartyNumLength;
            row[TzESRDetailFilter.useReferenceNumber].Value = this.UseReferenceNumber;
            row[TzESRDetailFilter.usePartyFreeNumber].Value = this.UsePartyFreeNumber;
            row[TzESRDetailFilter.useInvoiceFreeNumber].Value = this.UseInvoiceFreeNumber;
            row[TzESRDetailFilter.discountToleranceAmount].Value = this.DiscountToleranceAmount;
            row[TzESRDetailFilter.writeOffToleranceAmount].Value = this.WriteOffToleranceAmount;
            row[TzESRDetailFilter.trimInvoiceFreeNumber].Value = this.TrimInvoiceFreeNumber;
            row[TzESRDetailFilter.trimPartyFreeNumber].Value = this.TrimPartyFreeNumber;
            row[TzESRDetailFilter.toleranceDays].Value = this.ToleranceDays;

            return dt;
        }

        public void FromDataTable(TzDataTable dt)
        {
            // Only the first row is read, and any further rows are ignored. Properties are
            // assigned one at a time, so a failure on a later column leaves the earlier properties
            // already overwritten.
            TzDataRow row = dt.Rows[0];
            this.InvoiceNumIndex = row[TzESRDetailFilter.invoiceNumIndex].IntValue;
            this.InvoiceNumLength = row[TzESRDetailFilter.invoiceNumLength].IntValue;
            this.PartyNumIndex = row[TzESRDetailFilter.partyNumIndex].IntValue;
            this.PartyNumLength = row[TzESRDetailFilter.partyNumLength].IntValue;
            this.UseReferenceNumber = row[TzESRDetailFilter.useReferenceNumber].BooleanValue;
            this.UsePartyFreeNumber = row[TzESRDetailFilter.usePartyFreeNumber].BooleanValue;
            this.UseInvoiceFreeNumber = row[TzESRDetailFilter.useInvoiceFreeNumber].BooleanValue;
            this.DiscountToleranceAmount = row[TzESRDetailFilter.discountToleranceAmount].DecimalValue;
            this.WriteOffToleranceAmount = row[TzESRDetailFilter.writeOffToleranceAmount].DecimalValue;
            this.TrimInvoiceFreeNumber = row[TzESRDetailFilter.trimInvoiceFreeNumber].BooleanValue;
            this.TrimPartyFreeNumber = row[TzESRDetailFilter.trimPartyFreeNumber].BooleanValue;
            this.ToleranceDays = row[TzESRDetailFilter.toleranceDays].IntValue;
        }
    }
}
