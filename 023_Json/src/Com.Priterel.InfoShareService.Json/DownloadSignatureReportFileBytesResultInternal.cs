namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
	/// Wraps the signature report file as a byte array under one field.
	/// </summary>
	public class DownloadSignatureReportFileBytesResultInternal
	{
	
		public byte[] DownloadSignatureReportFileBytesResult;
	}
}
