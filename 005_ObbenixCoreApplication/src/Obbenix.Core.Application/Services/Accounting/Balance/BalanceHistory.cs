/*
 * Stores balance slices in a SeamedList and yields the slices that fall in a date range. The
 * slices are yielded lazily, one at a time.
 */
using Obbenix.Core.Common.Helpers;
using System;
using System.Collections.Generic;

namespace Obbenix.Core.Application.Services.Accounting.Balance
{
	public class BalanceHistory : IBalanceHistory
	{
		private SeamedList<BalanceSlice> _slices = new SeamedList<BalanceSlice>();

		public void AddSlice(BalanceSlice slice)
		{
			_slices.Add(slice);
		}

		public IEnumerable<BalanceSlice> GetSlices(DateTime dateFrom, DateTime dateUntil)
		{
			// The probe slice carries only the start date; BalanceSlice.CompareTo compares dates
			// alone.
			foreach (var slice in _slices.GetStartingFrom(new BalanceSlice(dateFrom)))
			{
				if (slice.Date <= dateUntil)
				{
					yield return slice;
				}
				else
				{
					// Stopping at the first slice past dateUntil means later slices are never
					// reached, so the enumeration must come in ascending date order.
					break;
				}
			}
		}
	}
}
