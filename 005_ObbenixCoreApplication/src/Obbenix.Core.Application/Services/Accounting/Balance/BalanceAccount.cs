/*
 * Account that reads a balance as the running Balance of the slice for the end date. AddBalanceCF
 * lets an opening carry-forward amount be added, and that amount goes into every slice from its
 * date onward.
 */
using Obbenix.Core.Common.Helpers;
using System;
using System.Linq;

namespace Obbenix.Core.Application.Services.Accounting.Balance
{
	public class BalanceAccount : Account
	{
		public BalanceAccount(IBalanceHistory balanceHistory)
			:base(balanceHistory)
		{
			
		}

		/// <summary>
		/// dateFrom is ignored, because slices already hold running totals up to their date. When
		/// no slice is found this returns null, which GetBalance turns into zeros.
		/// </summary>
		protected override BalanceValue OnGetBalance(IBalanceHistory balanceHistory, DateTime dateFrom, DateTime dateUntil)
		{
			var slice = balanceHistory.GetSlices(dateUntil, dateUntil).FirstOrDefault();

			return slice?.Balance;
		}

		/// <summary>
		/// Calling this twice for the same date adds balanceCF twice, since every slice's values
		/// are summed rather than replaced.
		/// </summary>
		public void AddBalanceCF(DateTime date, BalanceValue balanceCF)
		{

			var slice = BalanceHistory.GetSlices(date, date).FirstOrDefault();

			// A carry-forward can only be entered where the slice found is on the date itself or
			// where no slice exists; a slice from an earlier date raises an exception.
			if(slice != null && slice.Date < date)
			{
				throw new ArgumentException("Balance FC should be enterd for the first date");
			}
			else if(slice == null)
			{
				BalanceHistory.AddSlice(new BalanceSlice(date));
			}

			// Adds balanceCF to both BalanceCF and Balance of each slice, so running totals
			// include the opening amount. Example: debit 1000 on a slice with Balance debit 200
			// gives 1200.
			foreach (var s in BalanceHistory.GetSlices(date, DateTime.MaxValue))
			{
				s.BalanceCF = new BalanceValue(
					balanceCF.DebitAmount + s.BalanceCF.DebitAmount,
					balanceCF.CreditAmount + s.BalanceCF.CreditAmount,
					balanceCF.DebitAmountFc + s.BalanceCF.DebitAmountFc,
					balanceCF.CreditAmountFc + s.BalanceCF.CreditAmountFc);

				s.Balance = new BalanceValue(
					balanceCF.DebitAmount + s.Balance.DebitAmount,
					balanceCF.CreditAmount + s.Balance.CreditAmount,
					balanceCF.DebitAmountFc + s.Balance.DebitAmountFc,
					balanceCF.CreditAmountFc + s.Balance.CreditAmountFc);
			}
		}
	}
}
