/*
 * Contract for storing dated balance slices and reading those within a date range.
 */
using System.Collections.Generic;

namespace Obbenix.Core.Common.Accounting.Balance
{
    public interface IBalanceHistory
    {
        IEnumerable<BalanceSlice> GetSlices(System.DateTime dateFrom, System.DateTime dateUntil);

        void AddSlice(BalanceSlice slice);
    }
}
