/*
 * Computes a nominal account's movement over a period by taking the first balance slice for the
 * period and the one for the end date, then subtracting the starting amounts from the ending
 * Balance across all four amount fields.
 */
using System.Linq;

namespace Obbenix.Core.Application.Services.Accounting.Balance
{
    public class NominalAccount : Account
    {
        public NominalAccount(IBalanceHistory balanceHistory) : base(balanceHistory) { }

        protected override BalanceValue OnGetBalance(
            IBalanceHistory balanceHistory,
            System.DateTime dateFrom,
            System.DateTime dateUntil)
        {
            BalanceSlice sliceFrom = balanceHistory
                .GetSlices(dateFrom, dateUntil)
                .FirstOrDefault();

            BalanceSlice sliceUntil = balanceHistory
                .GetSlices(dateUntil, dateUntil)
                .FirstOrDefault();

            // Without a slice for the period start, the end slice becomes the baseline too.
            if (sliceFrom == null)
            {
                sliceFrom = sliceUntil;
            }

            // With no end slice there is nothing to measure, so the result is null.
            if (sliceUntil == null)
            {
                return null;
            }

            // A slice dated before dateFrom gives its Balance as the baseline; otherwise BalanceCF
            // is used.
            BalanceValue balanceFrom = sliceFrom.Date < dateFrom ? sliceFrom.Balance : sliceFrom.BalanceCF;

            return new BalanceValue(
                sliceUntil.Balance.DebitAmount - balanceFrom.DebitAmount,
                sliceUntil.Balance.CreditAmount - balanceFrom.CreditAmount,
                sliceUntil.Balance.DebitAmountFc - balanceFrom.DebitAmountFc,
                sliceUntil.Balance.CreditAmountFc - balanceFrom.CreditAmountFc);
        }
    }
}
