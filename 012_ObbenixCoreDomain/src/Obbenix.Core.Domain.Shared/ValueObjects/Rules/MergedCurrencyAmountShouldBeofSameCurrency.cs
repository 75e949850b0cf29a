/*
 * Rule for combining two currency amounts. IsBroken is true only when both values are non-zero and
 * their currencies differ, so a zero on either side passes: 0 EUR with 10 CHF is allowed, but 5
 * EUR with 10 CHF is not.
 */
namespace Obbenix.Core.Domain.Shared.ValueObjects.Rules
{
    public class MergedCurrencyAmountShouldBeofSameCurrency : IBusinessRule
    {
        private CurrencyAmount _left;
        private CurrencyAmount _right;

        public MergedCurrencyAmountShouldBeofSameCurrency(CurrencyAmount left, CurrencyAmount right)
        {
            _left = left;
            _right = right;
        }

        public string Message => $"Merged amounts have different currencies  {_left.Currency} and {_right.Currency}";

        
        public bool IsBroken()
        {
            return _left.Value != decimal.Zero &&
                   _right.Value != decimal.Zero &&
                   _left.Currency != _right.Currency;
        }
    }
}
