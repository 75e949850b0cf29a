/*
 * Subfolder entry holding an id, a localized name, a folder path and an object type string.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class SubFolderContract
	{
		public string Id;
		public StringGlobalContract Name;
		public FolderPathContract Path;
		public string ObjectTypeEnum;
	}
}
