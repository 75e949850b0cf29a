/*
 * Holds a single FolderContract, not an array, although the name is plural.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetSubFoldersResultInternal
    {
         public  FolderContract GetSubFoldersResult = default(FolderContract);
    }
}
