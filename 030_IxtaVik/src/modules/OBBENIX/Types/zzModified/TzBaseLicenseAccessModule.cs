
/*
 * License check for no license group: it counts as licensed whenever the license status is not
 * NOT_VALID, without any per-type check.
 */
namespace IxtaVik
{
    public class TzBaseLicenseAccessModule : TzLicenseAccessModule
    {
        public TzBaseLicenseAccessModule() : base(TzLicenseGroupType.NONE)
        {
        }

        protected override bool OnGetIsLicensed()
        {
            return TzLicenseManager.LicenseInstance.Status != TzLicenseStatus.NOT_VALID;
        }
    }
}
