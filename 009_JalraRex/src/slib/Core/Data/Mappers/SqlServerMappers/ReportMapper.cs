using IxtaVik;
using Obbenix.Core.Common.DTO.Reports;

namespace JalraRex.Core.Data.Mappers
{
    /// <summary>
    /// A mapper for reports.
    /// </summary>
    public class ReportMapper
    {
        /// <summary>
        /// Maps from the data row of the database to the report.
        /// </summary>
        /// <returns>The report.</returns>
        /// <param name="dr">the data row.</param>
        public static Report Map(TzDataRow dr)
        {
            return new Report
            {
                Id                     = dr[TzReportFilter.TZ_REP_GUID].GuidValue,
                ReportType             = dr[TzReportFilter.TZ_REP_ID].IntValue,
                ClientDependent        = dr[TzReportFilter.TZ_CLIENT_ID].IntValue != -1,
                FiscalYearDependent    = dr[TzReportFilter.TZ_FISCALYEAR_ID].IntValue != -1,
                Name                   = dr[TzReportFrnFilter.TZ_REPFRN_NAME].StringTrimValue,
                WithoutFrame           = dr[TzReportFrnFilter.TZ_REPFRN_WITH_FRAME].BooleanValue,
                ShowProperties         = dr[TzReportFrnFilter.TZ_REPFRN_PROPERTIES].BooleanValue
            };
        }

        /// <summary>
        /// Maps from the report to the data row of the database.
        /// </summary>
        /// <returns>The data row.</returns>
        /// <param name="TZ_CI">the client information.</param>
        /// <param name="report">The report.</param>
        public static TzDataRow Map(TzNetClient TZ_CI, Report report)
        {
            TzDataRow dr = new TzDataRow(TzTable.TZ_REPFRN);

            dr[TzReportFilter.TZ_REP_GUID].Value        = report.Id;
            dr[TzReportFilter.TZ_REP_ID].Value          = report.ReportType;
            dr[TzReportFilter.TZ_CLIENT_ID].Value       = report.ClientDependent ? TZ_CI.ClientID : -1;
            dr[TzReportFilter.TZ_FISCALYEAR_ID].Value   = report.FiscalYearDependent ? TZ_CI.FiscalYearID : -1;

            dr[TzReportFrnFilter.TZ_REPFRN_NAME].Value        = report.Name;
            dr[TzReportFrnFilter.TZ_REPFRN_LANG_ID].Value     = TZ_CI.RepLanguageID;
            dr[TzReportFrnFilter.TZ_REPFRN_WITH_FRAME].Value  = report.WithoutFrame;
            dr[TzReportFrnFilter.TZ_REPFRN_PROPERTIES].Value  = report.ShowProperties;

            return dr;
        }

        /// <summary>
        /// Maps from the reports to the table of the database.
        /// </summary>
        /// <returns>The table.</returns>
        /// <param name="TZ_CI">the client information.</param>
        /// <param name="reports">The reports.</param>
        public static TzDataTable Map(TzNetClient TZ_CI, System.Collections.Generic.IEnumerable<Report> reports)
        {
            TzDataTable rt = new TzDataTable(TzTable.TZ_REPFRN);

            foreach (Report report in reports)
            {
                rt.Rows.Add(Map(TZ_CI, report));
            }

            return rt;
        }
    }
}//ns
