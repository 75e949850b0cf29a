/*
 * Envelope whose one field carries the FileTransactionResultContract for a converted ZIP.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class StartFileTransactionConvertedZIPResultInternal
	{
		public FileTransactionResultContract StartFileTransactionConvertedZIPResult;
	}
}
