/*
 * Declares posting into an account and reading its period balance and its carried-forward balance
 * at a date.
 */
using System;


namespace Obbenix.Core.Server.Domain.Accounting.Balance
{
    public interface IAccount
    {
        BalanceValue GetBalance(DateTime dateFrom, DateTime dateUntil);
        BalanceValue GetBalanceCF(DateTime date);
        void AddPosting(Posting posting);
    }
}
