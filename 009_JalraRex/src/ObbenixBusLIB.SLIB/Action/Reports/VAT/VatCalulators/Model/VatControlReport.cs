/*
 * Control report result: the VAT postings found and the per-VAT account details, with both arrays
 * stored as passed.
 */
namespace JalraRex.Action.Reports.VAT.VatCalulators.Model
{
    public class VatControlReport
    {
        public VatControlReport(Posting[] vatPostings, VatAmountDetails[] vatAmountDetails)
        {
            VatPostings = vatPostings;
            VatAmountDetails = vatAmountDetails;
        }

        public Posting[] VatPostings { get; }

        public VatAmountDetails[] VatAmountDetails { get; }
    }
}
