/*
 * Pairs turnover and margin, each with its tax rate.
 */
namespace IxtaVik.E_VAT.Classes
{
    public class VerificationMarginTaxation
    {
        public TurnoverTaxRate TurnoverAndTaxRate { get; set; }
        public TurnoverTaxRate MarginAndTaxRate { get; set; }
    }
}
