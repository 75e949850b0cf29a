/*
 * Wraps one MailInfoContract as GetMailInfosResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetMailInfosResultInternal
    {
         public  MailInfoContract GetMailInfosResult = default(MailInfoContract);
    }
}
