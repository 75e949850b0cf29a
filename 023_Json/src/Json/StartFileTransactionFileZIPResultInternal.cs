/*
 * Envelope whose one field carries the FileTransactionResultContract for a file ZIP transaction.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class StartFileTransactionFileZIPResultInternal
	{
		public FileTransactionResultContract StartFileTransactionFileZIPResult;
	}
}
