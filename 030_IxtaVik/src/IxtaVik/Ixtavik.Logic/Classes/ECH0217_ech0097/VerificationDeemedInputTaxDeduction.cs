/*
 * Pairs a turnover-and-rate with a margin-and-rate for one deduction.
 */
namespace IxtaVik.E_VAT.Classes
{
    public class VerificationDeemedInputTaxDeduction
    {
        public TurnoverTaxRate TurnoverAndTaxRate { get; set; }

        public TurnoverTaxRate MarginAndTaxRate { get; set; }
    }
}
