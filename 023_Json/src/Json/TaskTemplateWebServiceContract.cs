/*
 * Template step that names a URL, with a localized name and description and a next-template id.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class TaskTemplateWebServiceContract
	{
		public string Id;
		public StringGlobalContract Name;
		public StringGlobalContract Description;
		public string NextTemplateId;
		public string URL;
	}
}
