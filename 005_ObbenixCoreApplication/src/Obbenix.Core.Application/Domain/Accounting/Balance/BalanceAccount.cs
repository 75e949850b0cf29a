/*
 * An account variant whose period balance is the balance held at the period end. It also accepts
 * opening carry-forward amounts, which are added onto every slice from a given date forward.
 */
using System;
using System.Linq;
using Obbenix.Core.Common.Helpers;

namespace Obbenix.Core.Server.Domain.Accounting.Balance
{
    public class BalanceAccount : Account
    {
        public BalanceAccount(IBalanceHistory balanceHistory):base(balanceHistory)
        {
        }

        protected override BalanceValue OnGetBalance(IBalanceHistory balanceHistory, DateTime dateFrom, DateTime dateUntil)
        {
            // dateFrom is not used. The result is null when no slice is found for dateUntil, and
            // GetBalance turns that into zero.
            return balanceHistory.GetSlices(dateUntil, dateUntil).FirstOrDefault()?.Balance;
        }

        public void AddBalanceCF(DateTime date,BalanceValue balanceCF)
        {
            var left = BalanceHistory.GetSlices(date, date).FirstOrDefault();
            // The lookup never yields a slice dated after the date, so a found slice is either on
            // the date or earlier. An earlier one means the date falls inside existing history,
            // and it is rejected.
            if(left != null && left.Date < date)
            {
                throw new ArgumentException("Balance FC should be enterd for the first date");
            }
            if(left==null)
            {
                BalanceHistory.AddSlice(new BalanceSlice(date));
            }
            foreach(var slice in BalanceHistory.GetSlices(date, DateTime.MaxValue))
            {
                // Adds the opening amounts to both the carry-forward and the balance of every
                // slice from the date on. Example: a slice with balance debit 120 and
                // carry-forward 0 becomes 620 and 500 for an opening debit of 500.
                slice.BalanceCF = new BalanceValue(balanceCF.DebitAmount + slice.BalanceCF.DebitAmount,
                    balanceCF.CreditAmount + slice.BalanceCF.CreditAmount ,
                    balanceCF.DebitAmountFc + slice.BalanceCF.DebitAmountFc,
                    balanceCF.CreditAmountFc + slice.BalanceCF.CreditAmountFc
                    );
                slice.Balance = new BalanceValue(balanceCF.DebitAmount + slice.Balance.DebitAmount,
                   balanceCF.CreditAmount + slice.Balance.CreditAmount,
                   balanceCF.DebitAmountFc + slice.Balance.DebitAmountFc,
                   balanceCF.CreditAmountFc + slice.Balance.CreditAmountFc
                   );


            }
        }
    }
}
