/*
 * Sort instruction made of a property type id and a sort order string.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class SortColumnContract
	{
		public string PropertyTypeId;
		public string SortOrderEnum;
	}
}
