/*
 * Builds one date range covering every fiscal year from the provider, from the earliest start to
 * the latest end. Gaps between fiscal years fall inside the range.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Providers.FiscalYears;
using Obbenix.Core.Domain.StandingOrders;

namespace Obbenix.Core.Application.Services.StandingOrders
{
    public static class DateRangeProvider
    {
        public static async Task<DateRange> GetDataRange(IFiscalYearsProvider fiscalYearsProvider, CancellationToken cancellationToken)
        {
            var fiscalYears = await fiscalYearsProvider.GetAll(cancellationToken);
            var dateFrom = fiscalYears.Select(f => f.DateFrom).Min();
            var dateUntil = fiscalYears.Select(f => f.DateUntil).Max();
            return DateRange.Of(dateFrom, dateUntil);
        }
    }
}
