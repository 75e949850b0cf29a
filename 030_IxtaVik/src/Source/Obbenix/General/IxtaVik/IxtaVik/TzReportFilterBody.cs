using System;

namespace IxtaVik
{
    /// <summary>
    /// Database table filter for TzReportFilterBodyTable.
    /// </summary>
    [TzSetupTable(TzTable.ReportFilterBody)]
    public enum TzReportFilterBodyFilter
    {
        /// <summary>
        /// Reference to different filter definitions.
        /// </summary>
        [TzField("reportFilterBodyID", TzFieldType.Integer1m)]
        reportFilterBodyID,

        /// <summary>
        /// Identifies the filter.
        /// </summary>
        [TzField("reportFilterFID", TzFieldType.Integer1m), TzJoin(TzReportFilterFilter.reportFilterID, TzRemoveConstraint.Auto)]
        reportFilterFID,

        /// <summary>
        /// Linked fiscal year.
        /// </summary>
        [TzField("fiscalYearFID", TzFieldType.Integer1m), TzJoin(TzFiscalYearFilter.fiscalYearID, TzRemoveConstraint.Auto)]
        fiscalYearFID,

        /// <summary>
        /// Filter definition in XML format.
        /// </summary>
        [TzField("filterBody", TzFieldType.Array)]
        filterBody,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ReportFilterFID = reportFilterFID,
        FiscalYearID = fiscalYearFID,
        FilterGuid = reportFilterFID,
        FiscalYearFilterFID = fiscalYearFID,
        Body = filterBody,
        FilterBody = filterBody,
        FiscalYearFID = fiscalYearFID,
        #endregion
    }

    /// <summary>
    /// Database table filter for TzReportFilterBodyFrnTable.
    /// </summary>
    [TzSetupTable(TzTable.ReportFilterBody, true)]
    public enum TzReportFilterBodyFrnFilter
    {
        /// <summary>
        /// Foreign key, linked to TzClientTable.clientID.
        /// </summary>
        [TzReference("clientFID", TzReportFilterBodyFilter.fiscalYearFID, TzFiscalYearFilter.clientFID)]
        clientFID,
        [TzReference("fiscalYearDateFrom", TzReportFilterBodyFilter.fiscalYearFID, TzFiscalYearFilter.dateFrom)]
        fiscalYearDateFrom,
        [TzReference("fiscalYearDateUntil", TzReportFilterBodyFilter.fiscalYearFID, TzFiscalYearFilter.dateUntil)]
        fiscalYearDateUntil,
        [TzReference("reportFID", TzReportFilterBodyFilter.reportFilterFID, TzReportFilterFilter.reportFID)]
        reportFID,
        [TzReference("reportType", TzReportFilterBodyFilter.reportFilterFID, TzReportFilterFrnFilter.reportType)]
        reportType,
        [TzReference("repLanguageFID", TzReportFilterBodyFilter.reportFilterFID, TzReportFilterFrnFilter.repLanguageFID)]
        repLanguageFID,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ClientID = clientFID,
        FiscalYearTypeID = reportType,
        RepLanguageFID = repLanguageFID,
        ReportFID = reportFID,
        #endregion
    }
}
