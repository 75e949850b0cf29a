/*
 * Values are sequential, not bits: Creditor|Debitor (1|2) yields GlAccount (3).
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum DocumentTypeFlagEnum
	{
		Empty = 0,
		Creditor = 1,
		Debitor = 2,
		GlAccount = 3,
	}
}
