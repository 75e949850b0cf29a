namespace SelviRel.Archive.Zip
{
	/// <summary>
	/// This defines the encryption algorithm type to use for Zip AES encryption
	/// Only used internally by the library.
	/// </summary>
	public enum EncryptionAlgorithm
	{
		/// <summary>
		/// No encryption has been specified.
		/// </summary>
		None = 0,

		/// <summary>
		/// Encrypt using the ZIP std PkzipClassic method.
		/// </summary> 
		PkzipClassic = 1,

		/// <summary>
		/// Encrypt using the DES algorithm.
		/// </summary>
		Des = 0x6601,

		/// <summary>
		/// Encrypt using the RC2 algorithm.
		/// </summary>
		RC2 = 0x6602,

		/// <summary>
		/// Encrypt using the 3DES 168 bit algorithm.
		/// </summary>
		TripleDes168 = 0x6603,

		/// <summary>
		///  Encrypt using the 3Des (112) triple des algorithm.
		/// </summary>
		TripleDes112 = 0x6609,

		/// <summary>
		/// Encrypt using the AES 128 algorithm.
		/// </summary> 
		Aes128 = 0x660e,

		/// <summary>
		/// Encrypt using the AES 192 algorithm.
		/// </summary>
		Aes192 = 0x660f,

		/// <summary>
		/// Encrypt using AES 256 algorithm.
		/// </summary>
		Aes256 = 0x6610,

		/// <summary>
		/// Encrypt using the corrected RC2 algorithm.
		/// </summary>
		RC2Corrected = 0x6702,

		/// <summary>
		/// Encrypt using the Blowfish algorithm. See http://www.schneier.com/blowfish.html
		/// </summary>
		Blowfish = 0x6720,

		/// <summary>
		/// Encrypt using the twofish algorithm. See http://www.schneier.com/twofish.html
		/// </summary>
		Twofish = 0x6721,

		/// <summary>
		/// Encrypt using the RC4 algorithm.
		/// </summary>
		RC4 = 0x6801,

		/// <summary>
		/// Encrypt using an unknown algorithm
		/// </summary>
		Unknown = 0xffff
	}
}
