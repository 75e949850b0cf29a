/*
 * One zip entry; IsFolder marks folders, and FileSize is a long.
 */
namespace Com.Priterel.InfoShareService.Json {
	public class ZipItemContract
	{
		public string Id;
		public string Name;
		public string FullFolderName;
		public bool IsFolder;
		public long FileSize;
	}
}
