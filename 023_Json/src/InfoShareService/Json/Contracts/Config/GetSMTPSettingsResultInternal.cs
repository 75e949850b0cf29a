/*
 * Wraps one SMTPSettingsContract as GetSMTPSettingsResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetSMTPSettingsResultInternal
    {
         public  SMTPSettingsContract GetSMTPSettingsResult = default(SMTPSettingsContract);
    }
}
