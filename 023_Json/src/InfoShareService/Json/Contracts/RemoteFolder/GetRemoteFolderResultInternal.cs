/*
 * Wraps one RemoteFolderContract as GetRemoteFolderResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetRemoteFolderResultInternal
    {
         public  RemoteFolderContract GetRemoteFolderResult = default(RemoteFolderContract);
    }
}
