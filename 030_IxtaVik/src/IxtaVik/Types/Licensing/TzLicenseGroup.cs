/*
 * License flag for one group type; items read its Licensed value through their Group property.
 */
namespace IxtaVik
{
    [TzCustomConfigClass]
    public class TzLicenseGroup : TzLicenseItemBase
    {
        public TzLicenseGroup(bool isLicensed, TzLicenseGroupType type)
            : base(isLicensed, type)
        {
        }

        public TzLicenseGroup(string code, TzLicenseGroupType type)
            : base(code, type)
        {
        }
    }
}
