namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
	/// Wraps the downloaded file as a Stream, the counterpart of the byte array form.
	/// </summary>
	public class DownloadFileResultInternal
	{
	
		public System.IO.Stream DownloadFileResult;
	}
}
