/*
 * Envelope whose one field carries the FileTransactionResultContract for a file attachment.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class StartFileTransactionFileAttachmentResultInternal
	{
		public FileTransactionResultContract StartFileTransactionFileAttachmentResult;
	}
}
