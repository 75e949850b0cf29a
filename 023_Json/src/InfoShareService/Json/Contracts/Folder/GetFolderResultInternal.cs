/*
 * Wraps one FolderContract as GetFolderResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetFolderResultInternal
    {
         public  FolderContract GetFolderResult = default(FolderContract);
    }
}
