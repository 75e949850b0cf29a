namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
	/// Wraps the converted download as a byte array, the counterpart of the Stream form.
	/// </summary>
	public class DownloadFileConvertedBytesResultInternal
	{
	
		public byte[] DownloadFileConvertedBytesResult;
	}
}
