/*
 * Wraps one UserContract as GetOwnUserResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetOwnUserResultInternal
    {
         public  UserContract GetOwnUserResult = default(UserContract);
    }
}
