/*
 * Holds the amount and free-text description of a miscellaneous turnover deduction.
 */
namespace IxtaVik.E_VAT.Classes
{
    public class VariousDeduction
    {
        public decimal AmountVariousDeduction { get; set; }

        public string DescriptionVariousDeduction { get; set; }
    }
}
