namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
	/// Wraps the signature report file as a Stream rather than bytes.
	/// </summary>
	public class DownloadSignatureReportFileResultInternal
	{
	
		public System.IO.Stream DownloadSignatureReportFileResult;
	}
}
