/*
 * Holds admin access rights as a string array, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetUserAdminAccessRightsResultInternal
    {
         public  string[] GetUserAdminAccessRightsResult = default(string[]);
    }
}
