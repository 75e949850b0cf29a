/*
 * Holds one LicenceContract array; the field is null before assignment.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetApplicationLicencesResultInternal
    {
        public LicenceContract[] GetApplicationLicencesResult;

    }
}
