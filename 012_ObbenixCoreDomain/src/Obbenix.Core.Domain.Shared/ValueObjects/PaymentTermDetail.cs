/*
 * Immutable pair of a day limit and a discount percent, as held in a PaymentTerm's detail list;
 * neither value is validated.
 */
namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    public class PaymentTermDetail
    {
        public PaymentTermDetail(int withinDays, decimal discountPercent)
        {
            WithinDays = withinDays;
            DiscountPercent = discountPercent;
        }

        public int WithinDays { get; }

        public decimal DiscountPercent { get; }
    }
}
