/*
 * Sort directions; None (0) is the default value.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum SortOrderEnum
	{
		None = 0,
		Ascending = 1,
		Descending = 2,
	}
}
