/*
 * Wraps one MailInfoContract, the same type that GetMailInfosResultInternal holds, and it is null
 * until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetFileMailInfosResultInternal
    {
         public  MailInfoContract GetFileMailInfosResult = default(MailInfoContract);
    }
}
