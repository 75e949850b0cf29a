namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
	/// Wraps a temp file download as a Stream rather than bytes.
	/// </summary>
	public class DownloadTempFileResultInternal
	{
	
		public System.IO.Stream DownloadTempFileResult;
	}
}
