/*
 * Pairs a turnover amount with the tax rate it falls under.
 */
namespace IxtaVik.E_VAT.Classes
{
    public class TurnoverTaxRate
    {
        public decimal TaxRate { get; set; }
        public decimal Turnover { get; set; }
    }
}
