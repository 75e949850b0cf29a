/*
 * Holds one string array field, null until an array is assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetAllRemoteFoldersResultInternal
    {
        public string[] GetAllRemoteFoldersResult;

    }
}
