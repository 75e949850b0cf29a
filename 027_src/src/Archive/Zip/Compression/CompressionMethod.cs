namespace SelviRel.Archive.Zip
{
	/// <summary>
	/// Defines the compression method used for an archive entry.
	/// </summary>
	public enum CompressionMethod
	{
		/// <summary>
		/// The file is stored (no compression)
		/// </summary>
		Stored = 0,

		/// <summary>
		/// The file is Deflated
		/// </summary>
		Deflated = 8,

		/// <summary>
		/// The file is Deflated using Deflate64.
		/// </summary>
		Deflate64 = 9,

		/// <summary>
		/// The file is BZip2 compressed
		/// </summary>
		BZip2 = 12,

		/// <summary>
		/// An AES encrypted file
		/// </summary>
		WinZipAES = 99
	}
}
