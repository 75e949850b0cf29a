namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
	/// Wraps one thumbnail as a Stream, the counterpart of the byte array form.
	/// </summary>
	public class DownloadThumbnailResultInternal
	{
	
		public System.IO.Stream DownloadThumbnailResult;
	}
}
