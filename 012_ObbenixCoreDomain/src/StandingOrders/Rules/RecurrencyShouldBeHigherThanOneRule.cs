/*
 * Business rule that fails when the given recurrency count is below 1; a count of exactly 1
 * passes.
 */
namespace Obbenix.Core.Domain.StandingOrders.Rules
{
    public class RecurrencyShouldBeHigherThanOneRule : IBusinessRule
    {
        private int _recurrency;

        public RecurrencyShouldBeHigherThanOneRule(int recurrency)
        {
            _recurrency = recurrency;
        }

        public string Message
        {
            get { return "Recurrency should be higher than one"; }
        }

        public bool IsBroken()
        {
            return _recurrency < 1;
        }
    }
}
