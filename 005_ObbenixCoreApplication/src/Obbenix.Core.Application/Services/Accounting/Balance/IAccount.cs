/*
 * Declares an account that collects postings and reports a BalanceValue over a date range or at
 * one date.
 */
using System;

namespace Obbenix.Core.Application.Services.Accounting.Balance
{
    public interface IAccount
    {
        void AddPosting(Posting posting);
        BalanceValue GetBalance(DateTime dateFrom, DateTime dateUntil);
        BalanceValue GetBalanceCF(DateTime date);
    }
}
