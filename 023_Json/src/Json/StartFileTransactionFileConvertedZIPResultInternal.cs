/*
 * Envelope whose one field carries the FileTransactionResultContract for a converted file ZIP.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class StartFileTransactionFileConvertedZIPResultInternal
	{
		public FileTransactionResultContract StartFileTransactionFileConvertedZIPResult;
	}
}
