/*
 * Business rule that fails when a start date lies outside the given range. It relies on
 * DateRange.Contains, so whether the range ends count as inside depends on that method.
 */
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.StandingOrders.Rules
{
    public class StartDateMustBeWithinRangeRule : IBusinessRule
    {
        private Date _startDate;
        private DateRange _range;

        public StartDateMustBeWithinRangeRule(Date startDate, DateRange range)
        {
            _startDate = startDate;
            _range = range;
        }

        public string Message
        {
            get { return "Starting date must be within fiscal year range"; }
        }

        public bool IsBroken()
        {
            return !_range.Contains(_startDate);
        }
    }
}
