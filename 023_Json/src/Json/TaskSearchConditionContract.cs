/*
 * Binary search condition in which comparison and relation strings join a left and a right
 * TaskSearchConditionItemContract operand.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class TaskSearchConditionContract
	{
		public string ComparisonEnum;
		public string RelationEnum;
		public TaskSearchConditionItemContract LeftTaskSearchConditionItem;
		public TaskSearchConditionItemContract RightTaskSearchConditionItem;
	}
}
