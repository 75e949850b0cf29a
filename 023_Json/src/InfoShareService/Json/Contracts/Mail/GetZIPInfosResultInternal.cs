/*
 * Wraps one ZipInfoContract as GetZIPInfosResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetZIPInfosResultInternal
    {
         public  ZipInfoContract GetZIPInfosResult = default(ZipInfoContract);
    }
}
