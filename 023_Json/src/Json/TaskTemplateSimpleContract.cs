/*
 * Minimal template reference that holds only an id and a localized name.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class TaskTemplateSimpleContract
	{
		public string Id;
		public StringGlobalContract Name;
	}
}
