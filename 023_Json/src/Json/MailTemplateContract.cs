/*
 * Defines a mail template; BodyIsHtml says how Body is to be read.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class MailTemplateContract{
        public string Id;
        public StringGlobalContract Name;
        public string Subject;
        public string Body;
        public bool BodyIsHtml;
        public bool AddLinkAsAttachment;
    }
}
