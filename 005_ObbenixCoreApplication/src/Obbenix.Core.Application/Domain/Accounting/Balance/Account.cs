/*
 * Keeps an account's running balance as a series of dated slices held in an injected balance
 * history. A posting is added to every slice from its date onward. Each later slice then takes the
 * previous slice's updated balance as its carried-forward value. Balance lookups read those slices
 * back, and subclasses decide how a period balance is chosen.
 */
using System;
using System.Linq;


namespace Obbenix.Core.Server.Domain.Accounting.Balance
{
    public abstract class Account : IAccount
    {
        protected IBalanceHistory BalanceHistory { get; set; }
        public Account(IBalanceHistory balanceHistory)
        {
            BalanceHistory = balanceHistory ?? throw new ArgumentNullException(nameof(balanceHistory));
        }

        public void AddPosting(Posting posting)
        {
            var left = BalanceHistory.GetSlices(posting.Date, DateTime.MaxValue).FirstOrDefault();
            // A new slice is opened at the posting date only when no slice is found or the found
            // one is dated earlier. It starts from that earlier slice's balance as both balance
            // and carry-forward, and from zero when there is none.
            if (left == null || left.Date < posting.Date)
            {
                var newSlice = new BalanceSlice(posting.Date);
                if (left != null)
                {
                    newSlice.Balance = left.Balance;
                    newSlice.BalanceCF = left.Balance;
                }
                BalanceHistory.AddSlice(newSlice);
            }
            BalanceSlice prev = null;
            // Adds the amount to the debit or credit side, in base and foreign currency, of every
            // slice from the posting date on. Example: two slices with debit 100 and 130 and a
            // debit posting of 20 end at 120 and 150, and the second slice's carry-forward becomes
            // 120.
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
                    slice.Balance.CreditAmountFc + posting.AmountFc
                    );
                }
                // The first slice keeps its own carry-forward; only the slices after it are
                // re-linked to their predecessor.
                if (prev != null)
                {
                    slice.BalanceCF = prev.Balance;
                }

                prev = slice;
            }
        }
        public BalanceValue GetBalance(DateTime dateFrom, DateTime dateUntil)
        {
            // A null from the subclass becomes an all-zero value, so callers never receive null.
            return OnGetBalance(BalanceHistory,dateFrom, dateUntil) ?? new BalanceValue(0, 0, 0, 0);
        }
        public BalanceValue GetBalanceCF(DateTime date)
        {
            var slice = BalanceHistory.GetSlices(date, date).FirstOrDefault();
            if (slice == null)
            {
                return new BalanceValue(0, 0, 0, 0);
            }
            // A slice dated before the requested date means nothing was posted in between, so its
            // closing balance is the opening one; a slice on that date gives its stored
            // carry-forward.
            return slice.Date < date ? slice.Balance : slice.BalanceCF;
        }
        protected abstract BalanceValue OnGetBalance(IBalanceHistory balanceHistory, DateTime dateFrom, DateTime dateUntil);

    }
}
