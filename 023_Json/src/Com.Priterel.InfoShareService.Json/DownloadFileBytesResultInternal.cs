namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
	/// Wraps a single byte array under a field named after the download operation.
	/// </summary>
	public class DownloadFileBytesResultInternal
	{
	
		public byte[] DownloadFileBytesResult;
	}
}
