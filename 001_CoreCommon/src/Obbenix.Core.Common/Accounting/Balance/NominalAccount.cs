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
                openSlice = closeSlice;
            }

            if (closeSlice == null)
            {
                return null;
            }

            return new BalanceValue(closeSlice.Balance.DebitAmount - openSlice.BalanceCF.DebitAmount,
                closeSlice.Balance.CreditAmount - openSlice.BalanceCF.CreditAmount,
                closeSlice.Balance.DebitAmountFc - openSlice.BalanceCF.DebitAmountFc,
                closeSlice.Balance.CreditAmountFc - openSlice.BalanceCF.CreditAmountFc);
        }
    }
}
