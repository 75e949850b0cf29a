/*
 * Holds four decimal amounts: debit and credit, plus their Fc counterparts. The values are
 * immutable, so every balance change in Account and BalanceAccount builds a new BalanceValue
 * instead of changing one in place.
 */
namespace Obbenix.Core.Application.Services.Accounting.Balance
{
	public class BalanceValue
	{
		public BalanceValue(decimal debitAmount, decimal creditAmount, decimal debitAmountFc, decimal creditAmountFc)
		{
			DebitAmount = debitAmount;
			CreditAmount = creditAmount;
			DebitAmountFc = debitAmountFc;
			CreditAmountFc = creditAmountFc;
		}

		public decimal DebitAmount { get; }
		public decimal CreditAmount { get; }
		public decimal DebitAmountFc { get; }
		public decimal CreditAmountFc { get; }
	}
}
