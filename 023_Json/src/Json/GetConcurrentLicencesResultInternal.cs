/*
 * Holds one LicenceContract array, null until it is assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetConcurrentLicencesResultInternal
    {
        public LicenceContract[] GetConcurrentLicencesResult;

    }
}
