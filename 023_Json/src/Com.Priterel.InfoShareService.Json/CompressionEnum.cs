/*
 * Compression choices; NoCompression (0) is what an unset field holds.
 */
namespace Com.Priterel.InfoShareService.Json {
	public enum CompressionEnum
	{
		NoCompression = 0,
		Deflate = 1,
		Gzip = 2,
	}
}
