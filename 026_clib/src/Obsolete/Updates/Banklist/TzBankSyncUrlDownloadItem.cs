/*
 * A configuration record that pairs a URL with an active flag, and an array type built on that
 * record.
 */
namespace IxtaVik
{
	[TzConfigClass]
	public class TzBankSyncUrlDownloadItem
	{
		public bool			IsActive;		
		public string		Url;
	}

	public class TzBankSyncUrlDownloadItems : TzConfigArray
	{
		private TzBankSyncUrlDownloadItems() : base(typeof(TzBankSyncUrlDownloadItem))
		{
		}
	}
}
