/*
 * Envelope whose one field carries the FileTransactionResultContract for starting an attachment
 * transaction.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class StartFileTransactionAttachmentResultInternal
	{
		public FileTransactionResultContract StartFileTransactionAttachmentResult;
	}
}
