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

            if (sliceFrom == null)
            {
                sliceFrom = sliceUntil;
            }

            if (sliceUntil == null)
            {
                return null;
            }

            return new BalanceValue(
                sliceUntil.Balance.DebitAmount - sliceFrom.BalanceCF.DebitAmount,
                sliceUntil.Balance.CreditAmount - sliceFrom.BalanceCF.CreditAmount,
                sliceUntil.Balance.DebitAmountFc - sliceFrom.BalanceCF.DebitAmountFc,
                sliceUntil.Balance.CreditAmountFc - sliceFrom.BalanceCF.CreditAmountFc);
        }
    }
}
