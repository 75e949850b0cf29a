namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
	/// Wraps the signature file as a Stream, the counterpart of the byte array form.
	/// </summary>
	public class DownloadSignatureFileResultInternal
	{
	
		public System.IO.Stream DownloadSignatureFileResult;
	}
}
