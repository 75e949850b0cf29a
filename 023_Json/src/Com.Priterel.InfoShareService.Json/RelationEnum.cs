/*
 * Relations between conditions; And (0) is the default value.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum RelationEnum
	{
		And = 0,
		Or = 1,
	}
}
