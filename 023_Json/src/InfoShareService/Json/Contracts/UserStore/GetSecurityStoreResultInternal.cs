/*
 * Wraps one SecurityStoreContract as GetSecurityStoreResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetSecurityStoreResultInternal
    {
         public  SecurityStoreContract GetSecurityStoreResult = default(SecurityStoreContract);
    }
}
