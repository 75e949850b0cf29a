/*
 * Zip listing made of all item entries plus a file size held in a long.
 */
namespace Com.Priterel.InfoShareService.Json {
	public class ZipInfoContract
	{
		public ZipItemContract[] AllItems;
		public long FileSize;
	}
}
