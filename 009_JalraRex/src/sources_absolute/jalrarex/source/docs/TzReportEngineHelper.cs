/*
 * Builds lists of the report groups and report types that the given client may not read, by
 * walking every value of each enum and checking read access for each one.
 */
namespace JalraRex
{
    using System;
    using System.Collections.Generic;

    using IxtaVik;

    internal static class TzReportHelper
    {
        public static List<TzReportGroup> GetNotAllowedGroups(TzNetClient TZ_CI)
        {
            List<TzReportGroup> ret = new List<TzReportGroup>();
            foreach (TzReportGroup reportGroup in Enum.GetValues(typeof(TzReportGroup)))
            {
                // If the lookup yields no TzLicenseEnumAttribute, the group counts as allowed;
                // otherwise it is excluded only when the client lacks read access to the
                // attribute's area.
                var lic = TzAttributProvider.GetAttribute(reportGroup, typeof(TzLicenseEnumAttribute)) as TzLicenseEnumAttribute;
                if (lic != null && !TZ_CI.Access(lic.area, TzAccessMethod.read))
                {
                    ret.Add(reportGroup);
                }
            }
            return ret;
        }

        public static List<TzReportType> GetNotAllowedTypes(TzNetClient TZ_CI)
        {
            List<TzReportType> ret = new List<TzReportType>();
            foreach (TzReportType reportType in Enum.GetValues(typeof(TzReportType)))
            {
                // These two pre-calculation types are always excluded, whatever the client's
                // access, and the continue skips the access check for them.
                if (reportType == TzReportType.PreCalculation_ADM || reportType == TzReportType.PreCalculation_ADM_Zone)
                {
                    ret.Add(reportType);
                    continue;
                }
                // None and Last are never checked or added here, so they never appear in the
                // returned list.
                if (reportType != TzReportType.None && reportType != TzReportType.Last && !TZ_CI.Access(reportType, TzAccessMethod.read))
                {
                    ret.Add(reportType);
                }
            }
            return ret;
        }
    }
}
