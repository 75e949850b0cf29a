/*
 * Condition operand made of a property type id or custom key, with either a plain value or
 * localized values.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class TaskSearchConditionItemContract
	{
		public string PropertyTypeId;
		public string CustomPropertyKey;
		public string Value;
		public StringGlobalContract[] GlobalValues;
	}
}
