/*
 * Holds an array of LicenceContract entries, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetNamedLicencesResultInternal
    {
         public  LicenceContract[] GetNamedLicencesResult = default(LicenceContract[]);
    }
}
