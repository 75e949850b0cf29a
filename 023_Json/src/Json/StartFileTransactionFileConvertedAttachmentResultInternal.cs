/*
 * Envelope whose one field carries the FileTransactionResultContract for a converted file
 * attachment.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class StartFileTransactionFileConvertedAttachmentResultInternal
	{
		public FileTransactionResultContract StartFileTransactionFileConvertedAttachmentResult;
	}
}
