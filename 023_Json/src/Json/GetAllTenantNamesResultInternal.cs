/*
 * Single string array field; it is null until a value is stored.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetAllTenantNamesResultInternal
    {
        public string[] GetAllTenantNamesResult;

    }
}
