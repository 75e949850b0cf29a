/*
 * Envelope whose one field carries the FileTransactionResultContract for an info transaction.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class StartFileTransactionInfoResultInternal
	{
		public FileTransactionResultContract StartFileTransactionInfoResult;
	}
}
