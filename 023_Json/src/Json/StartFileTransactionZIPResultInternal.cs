/*
 * Envelope whose one field carries the FileTransactionResultContract for a ZIP transaction.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class StartFileTransactionZIPResultInternal
	{
		public FileTransactionResultContract StartFileTransactionZIPResult;
	}
}
