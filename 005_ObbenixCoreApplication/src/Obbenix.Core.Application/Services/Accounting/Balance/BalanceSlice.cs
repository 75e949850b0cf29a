/*
 * One dated point in an account's history, holding its running Balance and its carried-forward
 * BalanceCF. Both start at zero, and slices are ordered by date alone.
 */
using System;

namespace Obbenix.Core.Application.Services.Accounting.Balance
{
	public class BalanceSlice : IComparable<BalanceSlice>
	{
		public BalanceSlice(DateTime date)
		{
			Balance = new BalanceValue(0M, 0M, 0M, 0M);
			BalanceCF = new BalanceValue(0M, 0M, 0M, 0M);

			Date = date;
		}

		public DateTime Date { get; }
		public BalanceValue Balance { get; set; }
		public BalanceValue BalanceCF { get; set; }

		/// <summary>
		/// Two slices with the same Date compare as equal. A null other throws, because other.Date
		/// is read without a check.
		/// </summary>
		public int CompareTo(BalanceSlice other)
		{
			return this.Date.CompareTo(other.Date);
		}
	}
}
