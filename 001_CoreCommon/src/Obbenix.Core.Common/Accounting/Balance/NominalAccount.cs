/*
 * Computes a nominal account's movement over a period from two slices of the balance history. The
 * closing slice at dateUntil has an opening figure subtracted from it. That figure comes from the
 * first slice in the range. The base class supplies the history through the constructor and this
 * override.
 */
using System.Linq;

namespace Obbenix.Core.Common.Accounting.Balance
{
    public class NominalAccount : Account
    {
        public NominalAccount(IBalanceHistory balanceHistory) : base(balanceHistory)
        {
        }

        public override BalanceValue OnGetBalance(IBalanceHistory balanceHistory, System.DateTime dateFrom, System.DateTime dateUntil)
        {
            var openSlice = balanceHistory.GetSlices(dateFrom, dateUntil).FirstOrDefault();
            var closeSlice = balanceHistory.GetSlices(dateUntil, dateUntil).FirstOrDefault();

            if (openSlice == null)
            {
                // With no slice in the range, the closing slice also serves as the opening one.
                openSlice = closeSlice;
            }

            if (closeSlice == null)
            {
                // No slice at dateUntil gives null, not a zero value.
                return null;
            }

            // A slice dated before dateFrom gives its Balance as the opening figure; otherwise its
            // BalanceCF is used.
            var openBalance = openSlice.Date < dateFrom ? openSlice.Balance : openSlice.BalanceCF;

            // Each amount is closing minus opening. For example, a closing debit of 500 and an
            // opening debit of 200 give 300.
            return new BalanceValue(closeSlice.Balance.DebitAmount - openBalance.DebitAmount,
                closeSlice.Balance.CreditAmount - openBalance.CreditAmount,
                closeSlice.Balance.DebitAmountFc - openBalance.DebitAmountFc,
                closeSlice.Balance.CreditAmountFc - openBalance.CreditAmountFc);
        }
    }
}
