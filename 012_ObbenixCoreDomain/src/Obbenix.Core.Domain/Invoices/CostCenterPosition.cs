/*
 * Immutable value object assigning an accounting amount and a text to a cost center code; none of
 * the three is checked.
 */
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.Invoices
{
    public class CostCenterPosition : ValueObject
    {
        public CostCenterPosition(string costCenterCode, AccountingAmount amount, string text)
        {
            CostCenterCode = costCenterCode;
            Amount = amount;
            Text = text;
        }

        public string CostCenterCode { get; }

        public AccountingAmount Amount { get; }

        public string Text { get; }
    }
}
