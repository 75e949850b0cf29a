/*
 * Declares an asynchronous lookup of an account's period balance and carried-forward balance by
 * account code, both cancellable through the passed token.
 */
using System;
using System.Threading.Tasks;
using System.Threading;

namespace Obbenix.Core.Server.Domain.Accounting.Balance
{
    public interface IBalanceProvider
    {
        Task<BalanceValue> GetBalance(string accountCode, DateTime dateFrom, DateTime dateUntil, CancellationToken cancellationToken);
        Task<BalanceValue> GetBalanceCf(string accountCode, DateTime dateTime, CancellationToken cancellationToken);
    }
}
