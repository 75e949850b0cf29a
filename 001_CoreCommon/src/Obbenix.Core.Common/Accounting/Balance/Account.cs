/*
 * Keeps a running balance as a dated sequence of slices in an injected history. AddPosting makes
 * sure a slice exists at the posting date, then adds the posting to that slice and every later
 * one, re-linking each slice's carried-forward value to its predecessor's balance. GetBalanceCF
 * reads the value carried into a date, and GetBalance hands the range query to the subclass
 * through OnGetBalance. Subclasses share the same history object and may change its slices too.
 */
using System.Linq;

namespace Obbenix.Core.Common.Accounting.Balance
{
    public abstract class Account : IAccount
    {
        protected IBalanceHistory BalanceHistory { get; set; }

        public Account(IBalanceHistory balanceHistory)
        {
            // A null history is rejected at construction, so later methods never check it.
            BalanceHistory = balanceHistory ?? throw new System.ArgumentNullException(nameof(balanceHistory));
        }

        public void AddPosting(Posting posting)
        {
            var slice = BalanceHistory.GetSlices(posting.Date, System.DateTime.MaxValue).FirstOrDefault();

            // A new slice is needed when none is found from the posting date on, or when the one
            // returned starts earlier; it opens with that earlier slice's balance as both its
            // balance and carried-forward value.
            if (slice == null || slice.Date < posting.Date)
            {
                BalanceSlice newSlice = new BalanceSlice(posting.Date);
                if (slice != null)
                {
                    newSlice.Balance = slice.Balance;
                    newSlice.BalanceCF = slice.Balance;
                }

                BalanceHistory.AddSlice(newSlice);
            }

            BalanceSlice prevSlice = null;
            // Rereads the history after any insert so the new slice is included; for example, a
            // debit of 50 with AmountFc 40 adds 50 to DebitAmount and 40 to DebitAmountFc of each
            // slice, leaving credit sides unchanged.
            foreach (var entry in BalanceHistory.GetSlices(posting.Date, System.DateTime.MaxValue))
            {
                if (posting.IsDebit)
                {
                    entry.Balance = new BalanceValue(entry.Balance.DebitAmount + posting.Amount, entry.Balance.CreditAmount, entry.Balance.DebitAmountFc + posting.AmountFc, entry.Balance.CreditAmountFc);
                }
                else
                {
                    entry.Balance = new BalanceValue(entry.Balance.DebitAmount, entry.Balance.CreditAmount + posting.Amount, entry.Balance.DebitAmountFc, entry.Balance.CreditAmountFc + posting.AmountFc);
                }

                // Each later slice carries forward its predecessor's updated balance; the first
                // slice keeps its existing carried-forward value.
                if (prevSlice != null)
                {
                    entry.BalanceCF = prevSlice.Balance;
                }


                prevSlice = entry;
            }
        }

        public BalanceValue GetBalance(System.DateTime dateFrom, System.DateTime dateUntil)
        {
            return OnGetBalance(BalanceHistory, dateFrom, dateUntil);
        }

        /// <summary>
        /// Gets the balance carried forward into a given date (eg. the previous month).
        /// May return null if there is no data available.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public BalanceValue GetBalanceCF(System.DateTime date)
        {
            var balanceEntry = BalanceHistory.GetSlices(date, date).FirstOrDefault();
            if (balanceEntry == null)
            {
                return null;
            }
            
            // A slice dated before the requested date already covers it, so its whole balance is
            // what is carried in; a slice starting exactly on the date holds that in BalanceCF.
            if (balanceEntry.Date < date)
            {
                return balanceEntry.Balance;
            }

            return balanceEntry.BalanceCF;
        }

        public abstract BalanceValue OnGetBalance(IBalanceHistory balanceHistory, System.DateTime dateFrom, System.DateTime dateUntil);
    }
}
