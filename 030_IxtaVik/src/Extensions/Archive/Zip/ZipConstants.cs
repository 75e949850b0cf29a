namespace IxtaVik.Archive.Zip {
	/// <summary>
	/// Identifies the compression method used for an entry
	/// </summary>
	public enum CompressionMethod {
		/// <summary>
		/// The file is stored using no compression
		/// </summary>
		Stored = 0,
		/// <summary>
		/// The file is Deflated  
		/// </summary>
		Deflated = 8,
		/// <summary>
		/// The file is Deflated using the Deflate64 algorithm 
		/// </summary>
		Deflate64 = 9,
		/// <summary>
		/// The file is BZip2 compressed
		/// </summary>
		BZip2 = 12,
		/// <summary>
		/// The file is encrypted using AES
		/// </summary>
		WinZipAES = 99,
	}
}
