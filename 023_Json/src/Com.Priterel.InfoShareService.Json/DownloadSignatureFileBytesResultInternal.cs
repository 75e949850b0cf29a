namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
	/// Wraps the signature file as a byte array under one field.
	/// </summary>
	public class DownloadSignatureFileBytesResultInternal
	{
	
		public byte[] DownloadSignatureFileBytesResult;
	}
}
