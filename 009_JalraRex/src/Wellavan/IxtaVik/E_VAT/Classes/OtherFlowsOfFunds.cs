/*
 * Holds the subsidy and donation totals that the builder takes from VAT groups 900 and 910.
 */
namespace IxtaVik.E_VAT.Classes
{
    public class OtherFlowsOfFunds
    {
        public decimal Subsidies { get; set; }
        public decimal Donations { get; set; }
    }
}
