namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
	/// Wraps one thumbnail as a byte array under one field.
	/// </summary>
	public class DownloadThumbnailBytesResultInternal
	{
	
		public byte[] DownloadThumbnailBytesResult;
	}
}
