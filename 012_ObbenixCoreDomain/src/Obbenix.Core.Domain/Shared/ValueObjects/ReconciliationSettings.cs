/*
 * Mutable pair of decimal tolerances, one for discounts and one for write-offs.
 */
namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    public class ReconciliationSettings
    {
        public decimal ToleranceDiscount { get; set; }

        public decimal ToleranceWriteOff { get; set; }
    }
}
