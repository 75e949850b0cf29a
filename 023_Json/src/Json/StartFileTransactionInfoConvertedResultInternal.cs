/*
 * Envelope whose one field carries the FileTransactionResultContract for converted info.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class StartFileTransactionInfoConvertedResultInternal
	{
		public FileTransactionResultContract StartFileTransactionInfoConvertedResult;
	}
}
