/*
 * Conditional template step with a localized name and description, a next-template id, a separate
 * id for the false branch, and its search conditions.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class TaskTemplateConditionContract
	{
		public string Id;
		public StringGlobalContract Name;
		public StringGlobalContract Description;
		public string NextTemplateId;
		public string NextTemplateIdOnFalse;
		public TaskSearchConditionContract[] SearchConditions;
	}
}
