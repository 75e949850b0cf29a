/*
 * Describes one mail message: sender, To, Cc and Bcc address arrays, subject, sent and received
 * dates as strings, attachments and a signed flag.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class MailInfoContract{
        public string MessageId;
        public MailAddressContract From;
        public MailAddressContract[] To;
        public MailAddressContract[] Cc;
        public MailAddressContract[] Bcc;
        public string Subject;
        public string SentDate;
        public string ReceivedDate;
        public AttachmentInfoContract[] Attachments;
        public bool IsSigned;
    }
}
