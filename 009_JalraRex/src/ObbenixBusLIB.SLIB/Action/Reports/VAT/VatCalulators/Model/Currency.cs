/*
 * Currency value with a numeric id, a code and a unit; AccountVatAmount passes the unit into its
 * rate calculation.
 */
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace JalraRex.Action.Reports.VAT.VatCalulators.Model
{
    public class Currency : ValueObject
    {
        public Currency(int id, string code, decimal unit)
        {
            Id = id;
            Unit = unit;
            Code = code;
        }

        public int Id { get; }

        public decimal Unit { get; }

        public string Code { get; }

        /// <summary>
        /// Placeholder with id -1, an empty code and unit 1.
        /// </summary>
        public static Currency Empty => new Currency(-1, string.Empty, decimal.One);
    }
}
