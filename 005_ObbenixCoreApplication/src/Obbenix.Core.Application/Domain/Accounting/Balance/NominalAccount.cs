/*
 * Computes a nominal account's balance over a period as the change between two balance history
 * slices, and returns null when no slice is found at the end date.
 */
using System;
using System.Linq;

namespace Obbenix.Core.Server.Domain.Accounting.Balance
{
    public class NominalAccount: Account
    {
        public NominalAccount(IBalanceHistory balanceHistory): base(balanceHistory)
        {
        }
        protected override BalanceValue OnGetBalance(IBalanceHistory balanceHistory, DateTime dateFrom, DateTime dateUntil)
        {
            var left = balanceHistory.GetSlices(dateFrom, dateUntil).FirstOrDefault();
            var right = balanceHistory.GetSlices(dateUntil, dateUntil).FirstOrDefault();

            if (left == null)
            {
                left = right;
            }
            if (right == null)
            {
                return null;
            }
            // A slice dated before dateFrom counts with its Balance, otherwise with its BalanceCF;
            // for example, a right debit of 300 minus a left debit of 100 gives 200.
            var leftBalance = left.Date < dateFrom ? left.Balance : left.BalanceCF;
            return new BalanceValue(right.Balance.DebitAmount - leftBalance.DebitAmount,
                right.Balance.CreditAmount - leftBalance.CreditAmount,
                right.Balance.DebitAmountFc - leftBalance.DebitAmountFc,
                right.Balance.CreditAmountFc - leftBalance.CreditAmountFc
                );
        }
    }
}
