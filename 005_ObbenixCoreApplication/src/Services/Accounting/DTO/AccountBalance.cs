/*
 * Plain data holder for one account's balance in one fiscal year. It has debit and credit amounts,
 * carried-forward result amounts, and FC counterparts, and no logic.
 */
namespace Obbenix.Core.Application.Services.Accounting.DTO
{
	public class AccountBalance
	{
		public int FiscalYearId { get; set; }
		public int AccountId { get; set; }
		public decimal AmountDebit { get; set; }
		public decimal AmountCredit { get; set; }
		public decimal ResultCFDebitAmount { get; set; }
		public decimal ResultCFCreditAmount { get; set; }
		public decimal AmountDebitFC { get; set; }
		public decimal AmountCreditFC { get; set; }
	}
}
