/*
 * Net-tax-rate method: the turnover-per-rate data from its generic base plus three verification
 * compilations.
 */
namespace IxtaVik.E_VAT.Classes
{
    public class NetTaxRateMethod : TaxRateMethod<TurnoverTaxRate>
    {
        public CompilationCompensationExport CompilationCompensationExport { get; set; }

        public CompilationDeemedInputTaxDeduction CompilationDeemedInputTaxDeduction { get; set; }

        public CompilationMarginTaxation CompilationMarginTaxation { get; set; }
    }
}
