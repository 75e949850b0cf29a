/*
 * Envelope whose one field carries the FileTransactionResultContract for a converted attachment.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class StartFileTransactionConvertedAttachmentResultInternal
	{
		public FileTransactionResultContract StartFileTransactionConvertedAttachmentResult;
	}
}
