/*
 * Figures for the flat-tax-rate method: supplies per activity and rate, acquisition tax per rate,
 * and three single totals.
 */
namespace IxtaVik.E_VAT.Classes
{
    public class FlatTaxRateMethod
    {
        public ActivityTurnoverTaxRate[] SuppliesPerTaxRate { get; set; }

        public TurnoverTaxRate[] AcquisitionTax { get; set; }

        public decimal CompensationExport { get; set; }

        public decimal DeemedInputTaxDeduction { get; set; }

        public decimal MarginTaxation { get; set; }
    }
}
