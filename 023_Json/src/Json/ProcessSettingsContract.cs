/*
 * Names the mail template ids for process mail and escalation, plus an escalation time string.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class ProcessSettingsContract{
        public string MailTemplateId;
        public string EscalationMailTemplateId;
        public string EscalationManagerTime;
    }
}
