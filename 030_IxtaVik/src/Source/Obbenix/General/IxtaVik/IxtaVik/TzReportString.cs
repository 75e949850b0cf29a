/*
 * Defines the report string aliases and a table of named string values per report, keyed by
 * client, report language, report and string name. A foreign view reads the linked report's
 * client.
 */
using System;

namespace IxtaVik
{
	/// <summary>
	/// Definitions for aliases and parameters defined for reports.
	/// </summary>
	public enum TzReportStringAliases
	{
		/// <summary>
		/// The values are explicit (3 and 4), so reordering members does not renumber them; the
		/// values 0 to 2 are not defined here.
		/// </summary>
		[TzAliasLocName(537102, "FiscalYearName")]
		[TzLocalization(537103, "Current fiscal year name", TzSortCategory.NoCategory)]
		[TzDSStringAlias(fiscalYearName, "Report", "fiscalYearName", "FiscalYearName")]
		fiscalYearName = 3,

		[TzAliasLocName(537350, "JobName")]
		[TzLocalization(537351, "Report Job Name", TzSortCategory.NoCategory)]
		[TzDSStringAlias(reportJobName, "Report", "jobName", "JobName")]
		reportJobName = 4,
	}

    /// <summary>
    /// Database table filter for TzReportStringTable.
    /// </summary>
    [TzSetupTable(TzTable.ReportString)]
    public enum TzReportStringFilter
    {
        [TzField("reportStringID", TzFieldType.Integer0)]
        reportStringID,

        /// <summary>
        /// Four columns, namely client, language, report and name, carry TzCoincedenceField;
        /// stringValue does not.
        /// </summary>
        [TzField("clientFID", TzFieldType.Integer1m), TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto), TzCoincedenceField]
        clientFID,

        [TzField("repLanguageID", TzFieldType.Integer1m), TzJoin(TzRepLanguageFilter.repLanguageID, TzRemoveConstraint.Auto), TzCoincedenceField]
        repLanguageID,

        [TzField("reportFID", TzFieldType.Guid), TzJoin(TzReportFilter.reportID, TzRemoveConstraint.Auto), TzCoincedenceField]
        reportFID,

        [TzField("stringName", TzFieldType.String, 1, 128), TzCoincedenceField]
        stringName,

        [TzField("stringValue", TzFieldType.String)]
        stringValue,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ReportFID = reportFID,
        ClientFID = clientFID,
        /// <summary>
        /// RepLanguageFID and LanguageID both map to repLanguageID (2), and StringValue and Text
        /// both map to stringValue (5).
        /// </summary>
        RepLanguageFID = repLanguageID,
        LanguageID = repLanguageID,
        ReportStringName = stringName,
        StringValue = stringValue,
        Text = stringValue,
        #endregion
    }

    /// <summary>
    /// Database table filter for TzReportStringFrnTable.
    /// </summary>
    [TzSetupTable(TzTable.ReportString, true)]
    public enum TzReportStringFrnFilter
    {
        /// <summary>
        /// This client comes from the linked report, not from the row's own clientFID. The alias
        /// ClientFID here therefore names a different column than TzReportStringFilter.ClientFID.
        /// </summary>
        [TzReference("reportClientFID", TzReportStringFilter.reportFID, TzReportFilter.clientFID)]
        reportClientFID,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ClientFID = reportClientFID,
        #endregion
    }
}
