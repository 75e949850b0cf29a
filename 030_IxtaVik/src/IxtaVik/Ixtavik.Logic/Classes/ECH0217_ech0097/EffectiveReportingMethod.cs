/*
 * Figures for the effective reporting method: supplies and acquisition tax per rate, plus separate
 * input-tax amounts.
 */
namespace IxtaVik.E_VAT.Classes
{
    public class EffectiveReportingMethod
    {
        public EffectiveReportingMethod()
        {
            // Every new instance starts with GrossOrNet at 1, so callers that need another value
            // must overwrite it after construction.
            GrossOrNet = 1;
        }

        public int GrossOrNet { get; set; }

        public decimal Opted { get; set; }

        public TurnoverTaxRate[] SuppliesPerTaxRate { get; set; }
        public TurnoverTaxRate[] AcquisitionTax { get; set; }

        public decimal InputTaxMaterialAndServices { get; set; }
        public decimal InputTaxInvestments { get; set; }
        public decimal SubsequentInputTaxDeduction { get; set; }
        public decimal InputTaxCorrections { get; set; }
        public decimal InputTaxReductions { get; set; }
    }
}
