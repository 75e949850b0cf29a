/*
 * Holds an array of RemoteFolderSystemContract, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetRemoteFolderSystemsResultInternal
    {
         public  RemoteFolderSystemContract[] GetRemoteFolderSystemsResult = default(RemoteFolderSystemContract[]);
    }
}
