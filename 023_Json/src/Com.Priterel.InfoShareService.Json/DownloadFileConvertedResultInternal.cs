namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
	/// Wraps the converted download as a Stream rather than a byte array.
	/// </summary>
	public class DownloadFileConvertedResultInternal
	{
	
		public System.IO.Stream DownloadFileConvertedResult;
	}
}
