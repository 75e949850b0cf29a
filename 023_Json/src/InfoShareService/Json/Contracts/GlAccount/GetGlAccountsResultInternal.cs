/*
 * Wraps one GlAccountsResultContract as GetGlAccountsResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetGlAccountsResultInternal
    {
         public  GlAccountsResultContract GetGlAccountsResult = default(GlAccountsResultContract);
    }
}
