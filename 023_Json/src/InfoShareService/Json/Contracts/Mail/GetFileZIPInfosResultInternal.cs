/*
 * Wraps one ZipInfoContract, the same type that GetZIPInfosResultInternal holds, and it is null
 * until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetFileZIPInfosResultInternal
    {
         public  ZipInfoContract GetFileZIPInfosResult = default(ZipInfoContract);
    }
}
