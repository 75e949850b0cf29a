/*
 * Logical joining operators; And (0) is the default value.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum LogicalOperatorEnum
	{
		And = 0,
		Or = 1,
	}
}
