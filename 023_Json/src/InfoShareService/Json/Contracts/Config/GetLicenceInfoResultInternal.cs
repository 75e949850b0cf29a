/*
 * Wraps one LicenceInfoContract as GetLicenceInfoResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetLicenceInfoResultInternal
    {
         public  LicenceInfoContract GetLicenceInfoResult = default(LicenceInfoContract);
    }
}
