/*
 * Account variant whose balance at a date is the cumulative balance of the slice returned for that
 * date, and which accepts an opening carried-forward amount added on top of every slice from a
 * given date.
 */
using System.Linq;

namespace Obbenix.Core.Common.Accounting.Balance
{
    public class BalanceAccount : Account
    {
        public BalanceAccount(IBalanceHistory balanceHistory) : base(balanceHistory)
        {
        }

        /// <summary>
        /// Ignores dateFrom; returns null when no slice is found for dateUntil.
        /// </summary>
        public override BalanceValue OnGetBalance(IBalanceHistory balanceHistory, System.DateTime dateFrom, System.DateTime dateUntil)
        {
            return balanceHistory.GetSlices(dateUntil, dateUntil).FirstOrDefault()?.Balance;
        }

        public void AddBalanceCF(System.DateTime date, BalanceValue balanceCF)
        {
            BalanceSlice currentSlice = BalanceHistory.GetSlices(date, date).FirstOrDefault();
            // An opening value may only be entered where a slice starts exactly on the date or
            // none exists yet; an earlier-dated slice means the date is not the first one, so it
            // is rejected.
            if (currentSlice != null && currentSlice.Date < date)
            {
                throw new System.ArgumentException("Balance FC should be enterd for the first date");
            }

            if (currentSlice == null)
            {
                BalanceHistory.AddSlice(new BalanceSlice(date));
            }

            // Adds the amount to both BalanceCF and Balance of this and every later slice, side by
            // side in both currencies.
            foreach (var slice in BalanceHistory.GetSlices(date, System.DateTime.MaxValue))
            {
                slice.BalanceCF = new BalanceValue(balanceCF.DebitAmount + slice.BalanceCF.DebitAmount, balanceCF.CreditAmount + slice.BalanceCF.CreditAmount,
                    balanceCF.DebitAmountFc + slice.BalanceCF.DebitAmountFc, balanceCF.CreditAmountFc + slice.BalanceCF.CreditAmountFc);
                slice.Balance = new BalanceValue(balanceCF.DebitAmount + slice.Balance.DebitAmount, balanceCF.CreditAmount + slice.Balance.CreditAmount,
                    balanceCF.DebitAmountFc + slice.Balance.DebitAmountFc, balanceCF.CreditAmountFc + slice.Balance.CreditAmountFc);
            }
        }
    }
}
