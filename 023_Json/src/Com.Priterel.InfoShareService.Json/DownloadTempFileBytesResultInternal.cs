namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
	/// Wraps a temp file download as a byte array under one field.
	/// </summary>
	public class DownloadTempFileBytesResultInternal
	{
	
		public byte[] DownloadTempFileBytesResult;
	}
}
