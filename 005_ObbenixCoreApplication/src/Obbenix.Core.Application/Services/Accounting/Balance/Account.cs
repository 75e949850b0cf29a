/*
 * Keeps an account's running balance as a date-ordered series of slices in an IBalanceHistory,
 * each slice holding a Balance and a carried-forward BalanceCF. AddPosting makes sure a slice
 * exists at the posting date, then adds the posting to every slice from that date on, so later
 * slices keep running totals. GetBalanceCF reads one slice without changing anything. Subclasses
 * decide how a period balance is read through OnGetBalance, and GetBalance turns a null answer
 * into zeros.
 */
using System;
using System.Linq;

namespace Obbenix.Core.Application.Services.Accounting.Balance
{
	public abstract class Account : IAccount
	{
		/// <summary>
		/// A null history is rejected here, so every other member can use BalanceHistory without
		/// checking for null.
		/// </summary>
		public Account(IBalanceHistory balanceHistory)
		{
			BalanceHistory = balanceHistory ?? throw new ArgumentNullException(nameof(balanceHistory));
		}

		protected IBalanceHistory BalanceHistory { get; set; }

		/// <summary>
		/// May return null when no slice applies; GetBalance replaces null with an all-zero value.
		/// </summary>
		protected abstract BalanceValue OnGetBalance(IBalanceHistory balanceHistory, DateTime dateFrom, DateTime dateUntil);

		public void AddPosting(Posting posting)
		{
			// GetSlices is lazy, so FirstOrDefault pulls only the first slice GetStartingFrom
			// yields for the posting date.
			var balanceSlice = BalanceHistory.GetSlices(posting.Date, DateTime.MaxValue).FirstOrDefault();
			// A new slice is needed when none is found, or when the one found is dated before the
			// posting. The posting must then start its own slice instead of changing the earlier
			// one.
			if (balanceSlice == null || balanceSlice.Date < posting.Date)
			{
				var newSlice = new BalanceSlice(posting.Date);
				if(balanceSlice != null)
				{
					// The new slice starts from the earlier slice's Balance, both as its running
					// balance and as its carried-forward value.
					newSlice.Balance = balanceSlice.Balance;
					newSlice.BalanceCF = balanceSlice.Balance;
				}
				BalanceHistory.AddSlice(newSlice);
			}

			BalanceSlice previousSlice = null;
			// The posting amount goes into every slice from the posting date on, because each
			// slice holds a running total. Example: debit 100 on D, with slices at D (debit 50)
			// and D+5 (debit 80), gives 150 and 180.
			foreach (var slice in BalanceHistory.GetSlices(posting.Date, DateTime.MaxValue))
			{
				if (posting.IsDebit)
				{
					slice.Balance = new BalanceValue(
						slice.Balance.DebitAmount + posting.Amount,
						slice.Balance.CreditAmount,
						slice.Balance.DebitAmountFc + posting.AmountFc,
						slice.Balance.CreditAmountFc);
				}
				else
				{
					slice.Balance = new BalanceValue(
						slice.Balance.DebitAmount,
						slice.Balance.CreditAmount + posting.Amount,
						slice.Balance.DebitAmountFc,
						slice.Balance.CreditAmountFc + posting.AmountFc);
				}

				// The first slice yielded keeps its BalanceCF. Each later slice gets the already
				// updated Balance of the slice before it; in the example, D+5's BalanceCF becomes
				// 150.
				if(previousSlice != null)
				{
					slice.BalanceCF = previousSlice.Balance;
				}

				previousSlice = slice;
			}
		}

		public BalanceValue GetBalance(DateTime dateFrom, DateTime dateUntil)
		{
			return OnGetBalance(BalanceHistory, dateFrom, dateUntil) ?? new BalanceValue(0,0,0,0);
		}

		/// <summary>
		/// Returns the value carried into the given date, or zeros when GetSlices yields nothing
		/// for it.
		/// </summary>
		public BalanceValue GetBalanceCF(DateTime date)
		{
			var slice = BalanceHistory.GetSlices(date, date).FirstOrDefault();
			if (slice is null)
			{
				return new BalanceValue(0, 0, 0, 0);
			}
			else
			{
				// A slice dated before the asked date has closed by then, so its full Balance is
				// what carries in. A slice on the date itself already stores its BalanceCF.
				if (slice.Date < date)
				{
					return slice.Balance;
				}
				else
				{
					return slice.BalanceCF;
				}
			}
		}
	}
}
