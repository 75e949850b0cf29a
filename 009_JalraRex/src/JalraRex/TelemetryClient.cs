/*
 * Adds an extension that records a ReportUsage telemetry event carrying the report's ID, name and
 * type as string properties.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace IxtaVik.Telemetry
{
    public static partial class TelemetryExtensions
    {
        public static void TrackReportUsage(this IObbenixTelemetryClient telemetryClient, Guid reportID, string reportName, TzReportType reportType)
        {
            telemetryClient.TrackEvent("ReportUsage", new Dictionary<string, string>()
            {
                {"ReportID", reportID.ToString()},
                {"ReportName", reportName},
                {"ReportType", reportType.ToString() },
            });
        }
    }
}
