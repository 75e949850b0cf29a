namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
	/// Wraps several thumbnails as an array of Streams, one per thumbnail.
	/// </summary>
	public class DownloadThumbnailsResultInternal
	{
	
		public System.IO.Stream[] DownloadThumbnailsResult;
	}
}
