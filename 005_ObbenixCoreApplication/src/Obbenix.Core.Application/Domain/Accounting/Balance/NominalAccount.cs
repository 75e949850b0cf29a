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
            return new BalanceValue(right.Balance.DebitAmount - left.BalanceCF.DebitAmount,
                right.Balance.CreditAmount - left.BalanceCF.CreditAmount,
                right.Balance.DebitAmountFc - left.BalanceCF.DebitAmountFc,
                right.Balance.CreditAmountFc - left.BalanceCF.CreditAmountFc
                );
        }
    }
}
