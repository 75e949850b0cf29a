/*
 * Identifies a mail attachment by file id and file name.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class MailAttachmentParameterContract{
        public string FileId;
        public string FileName;
    }
}
