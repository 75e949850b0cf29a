/*
 * Stores balance slices in a SeamedList and serves them as a lazily enumerated range from a start
 * date.
 */
using System.Collections.Generic;
using Obbenix.Core.Common.Helpers;

namespace Obbenix.Core.Common.Accounting.Balance
{
    public class BalanceHistory : IBalanceHistory
    {
        private SeamedList<BalanceSlice> _slices = new SeamedList<BalanceSlice>();
        
        public void AddSlice(BalanceSlice slice)
        {
            _slices.Add(slice);
        }

        public IEnumerable<BalanceSlice> GetSlices(System.DateTime dateFrom, System.DateTime dateUntil)
        {
            foreach (BalanceSlice balanceSlice in this._slices.GetStartingFrom(new BalanceSlice(dateFrom)))
            {
                // Stops at the first slice past dateUntil, so slices dated exactly dateUntil are
                // included and the range depends on the list yielding slices in date order.
                if (balanceSlice.Date > dateUntil)
                {
                    break;
                }

                yield return balanceSlice;
            }
        }
    }
}
