/*
 * License item in the ReportingSystem group; Licensed also requires that group to be licensed.
 */
namespace IxtaVik
{
    public class TzReportingSystemLicenseItem : TzLicenseItem
    {
        protected override TzLicenseGroupType GroupType => TzLicenseGroupType.ReportingSystem;

        public TzReportingSystemLicenseItem(TzLicenseItemType type)
            : base(type)
        {
        }
    }
}
