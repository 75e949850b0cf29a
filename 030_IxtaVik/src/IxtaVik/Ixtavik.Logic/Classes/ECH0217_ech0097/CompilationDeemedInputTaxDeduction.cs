/*
 * Groups the deemed-input-tax-deduction verification entries into one array.
 */
namespace IxtaVik.E_VAT.Classes
{
    public class CompilationDeemedInputTaxDeduction
    {
        public VerificationDeemedInputTaxDeduction[] VerificationDeemedInputTaxDeduction { get; set; }
    }
}
