/*
 * Declares an asynchronous, cancellable way to read an account's BalanceValue, either over a
 * from/until date range or at a single point in time.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.Accounting.Balance;

namespace Obbenix.Core.Server.Accounting.Balance
{
    public interface IBalanceProvider
    {
        Task<BalanceValue> GetBalance(int accountId, DateTime dateFrom, DateTime dateUntil, CancellationToken cancellationToken);
        Task<BalanceValue> GetBalanceCf(int accountId, DateTime dateTime, CancellationToken cancellationToken);
    }
}
