/*
 * One turnover at one tax rate, tagged with its activity.
 */
namespace IxtaVik.E_VAT.Classes
{
    public class ActivityTurnoverTaxRate
    {
        public string Activity { get; set; }

        public decimal TaxRate { get; set; }

        public decimal Turnover { get; set; }
    }
}
