using System.Xml.Serialization;

namespace IxtaVik.E_VAT.Classes
{
    public class TurnoverComputation
    {
        public TurnoverComputation()
        {
            VariousDeduction = new VariousDeduction();
        }

        public decimal TotalConsideration { get; set; }

        public decimal SuppliesToForeignCountries { get; set; }

        public decimal SuppliesAbroad { get; set; }

        public decimal TransferNotificationProcedure { get; set; }

        public decimal SuppliesExemptFromTax { get; set; }

        public decimal ReductionOfConsideration { get; set; }

        public VariousDeduction VariousDeduction { get; set; }
    }
}
