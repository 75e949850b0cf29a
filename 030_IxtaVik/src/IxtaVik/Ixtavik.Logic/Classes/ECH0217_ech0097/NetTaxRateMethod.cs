namespace IxtaVik.E_VAT.Classes
{
    public class NetTaxRateMethod
    {
        public TurnoverTaxRate[] SuppliesPerTaxRate { get; set; }

        public TurnoverTaxRate[] AcquisitionTax { get; set; }

        public decimal CompensationExport { get; set; }

        public CompilationCompensationExport CompilationCompensationExport { get; set; }

        public decimal DeemedInputTaxDeduction { get; set; }

        public CompilationDeemedInputTaxDeduction CompilationDeemedInputTaxDeduction { get; set; }

        public decimal MarginTaxation { get; set; }

        public CompilationMarginTaxation CompilationMarginTaxation { get; set; }
    }
}
