/*
 * Holds an array of UserAccessRightsContract, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetUserAccessRightsResultInternal
    {
         public  UserAccessRightsContract[] GetUserAccessRightsResult = default(UserAccessRightsContract[]);
    }
}
