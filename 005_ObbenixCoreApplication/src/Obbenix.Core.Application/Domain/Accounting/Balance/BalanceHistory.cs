/*
 * Stores balance slices in a SeamedList and serves them by date range.
 */
using System.Collections.Generic;
using Obbenix.Core.Common.Helpers;

namespace Obbenix.Core.Server.Domain.Accounting.Balance
{
    public class BalanceHistory:IBalanceHistory
    {
        private SeamedList<BalanceSlice> _slices = new SeamedList<BalanceSlice>();
        public void AddSlice(BalanceSlice slice)
        {
            _slices.Add(slice);
        }

        public IEnumerable<BalanceSlice> GetSlices(System.DateTime dateFrom, System.DateTime dateUntil)
        {
            // A probe slice built from dateFrom is the lookup key, since slices compare only by
            // Date. Enumeration is lazy and ends at the first slice dated after dateUntil.
            foreach(var slice in _slices.GetStartingFrom(new BalanceSlice(dateFrom)))
            {
                if (slice.Date > dateUntil)
                {
                    yield break;
                }
                yield return slice;
            }
        }
    }
}
