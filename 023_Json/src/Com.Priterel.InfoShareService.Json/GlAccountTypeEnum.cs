/*
 * GlAccount kinds; FixedAsset (0) is what an unset field holds.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum GlAccountTypeEnum
	{
		FixedAsset = 0,
		Stock = 1,
		Expense = 2,
		Revenue = 3,
		ProfitAndLoss = 4,
		Private = 5,
	}
}
