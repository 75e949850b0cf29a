/*
 * Wraps one UserStoreContract as GetUserStoreResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetUserStoreResultInternal
    {
         public  UserStoreContract GetUserStoreResult = default(UserStoreContract);
    }
}
