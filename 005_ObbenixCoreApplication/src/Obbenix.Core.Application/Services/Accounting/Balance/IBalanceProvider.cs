/*
 * Declares an asynchronous balance lookup by account code, either for a date range or as a single
 * value at one DateTime through GetBalanceCf.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Application.Services.Accounting.Balance
{
    public interface IBalanceProvider
    {
        Task<BalanceValue> GetBalance(string accountCode, DateTime dateFrom, DateTime dateUntil, CancellationToken cancellationToken);
        Task<BalanceValue> GetBalanceCf(string accountCode, DateTime dateTime, CancellationToken cancellationToken);
    }
}
