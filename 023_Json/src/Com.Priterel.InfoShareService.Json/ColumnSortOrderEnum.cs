/*
 * Column sort directions, with None (0) being the value of an unset field.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum ColumnSortOrderEnum
	{
		None = 0,
		ASC = 1,
		DESC = 2,
	}
}
