/*
 * Holds the array of margin-taxation verification entries for one compilation.
 */
namespace IxtaVik.E_VAT.Classes
{
    public class CompilationMarginTaxation
    {
        public VerificationMarginTaxation[] VerificationMarginTaxation { get; set; }
    }
}
