/*
 * Two untyped strings: a blob path and a CreateFile value.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class TempFileInfoContract
	{
		public string BlobPath;
		public string CreateFile;
	}
}
