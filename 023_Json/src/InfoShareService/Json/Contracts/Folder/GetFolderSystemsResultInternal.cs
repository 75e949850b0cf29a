/*
 * Holds an array of FolderSystemContract, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetFolderSystemsResultInternal
    {
         public  FolderSystemContract[] GetFolderSystemsResult = default(FolderSystemContract[]);
    }
}
