/*
 * Selects Debit, Credit, Both or Empty; Empty (0) is the default.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum DebCredEnum
	{
		Empty = 0,
		Both = 1,
		Debit = 2,
		Credit = 3,
	}
}
