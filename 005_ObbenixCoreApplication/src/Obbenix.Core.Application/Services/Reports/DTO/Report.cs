/*
 * Carries a report's id, name, numeric type and scoping and display flags between the report
 * manager and its repositories. The constructor sets every value, and all of them stay settable
 * afterwards.
 */
using System;

namespace Obbenix.Core.Application.Services.Reports.DTO
{
    public class Report
    {
        public Report(Guid id, string name, int reportType, bool clientDependent, bool fiscalYearDependent, bool withoutFrame, bool showProperties)
        {
            Id = id;
            Name = name;
            ReportType = reportType;
            ClientDependent = clientDependent;
            FiscalYearDependent = fiscalYearDependent;
            WithoutFrame = withoutFrame;
            ShowProperties = showProperties;
        }

        public Guid Id { get; set; }
        public string Name { get; set; }
        public int ReportType { get; set; }
        /// <summary>
        /// SaveReport forces ClientDependent to true whenever this flag is set.
        /// </summary>
        public bool FiscalYearDependent { get; set; }
        public bool ClientDependent { get; set; }
        public bool WithoutFrame { get; set; }
        public bool ShowProperties { get; set; }
    }
}
