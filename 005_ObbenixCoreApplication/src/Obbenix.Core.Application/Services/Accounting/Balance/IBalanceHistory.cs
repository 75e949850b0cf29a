/*
 * Declares a history of BalanceSlice entries that can be appended to and read back for a date
 * range.
 */
using System;
using System.Collections.Generic;

namespace Obbenix.Core.Application.Services.Accounting.Balance
{
    public interface IBalanceHistory
    {
        IEnumerable<BalanceSlice> GetSlices(DateTime dateFrom, DateTime dateUntil);
        void AddSlice(BalanceSlice slice);
    }
}
