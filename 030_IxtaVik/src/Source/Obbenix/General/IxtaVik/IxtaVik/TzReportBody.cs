using System;
using System.Linq;

namespace IxtaVik
{
    /// <summary>
    /// Database table filter for TzReportBodyTable.
    /// </summary>
    [TzSetupTable(TzTable.ReportBody)]
    public enum TzReportBodyFilter
    {
        [TzField("reportBodyID", TzFieldType.Integer1m)]
        reportBodyID,

        /// <summary>
        /// ReportFID will be uniquely assigned when report filter is created.
        /// Every client and reporting language must have its unique report format definition.
        /// In this way it should be possible to clone any report by changing Client and ReportLanguage.
        /// The settings belong to the root element of each report, i.e. the label holding all reporting parts.
        /// </summary>
        [TzField("reportFID", TzFieldType.Guid), TzJoin(TzReportFilter.reportID, TzRemoveConstraint.Auto), TzXmlReportIDReplaceField(TzReportBodyFilter.reportFID)]
        reportFID,

        /// <summary>
        /// Identifies the link to the report language.
        /// </summary>
        [TzField("repLanguageFID", TzFieldType.Integer1m), TzJoin(TzRepLanguageFilter.repLanguageID, TzRemoveConstraint.Auto)]
        repLanguageFID,

        /// <summary>
        /// ReportBody name.
        /// </summary>
        [TzField("name", TzFieldType.String, 1, 255), TzLocalization(94505, "name", TzSortCategory.NoCategory)]
        name,


        /// <summary>
        /// Definition of FastReport XML. This base64 encoded XML string (source codes) is the whole report configuration including 
        /// templates. For each language there is exactly one report configuration. If the default configuration is chosen, it will
        /// be used to restore all missing reports and report settings one by one. This field is base64 encoded to avoid special 
        /// characters that cannot be handled by database, fastreport or obbenix communication.
        /// </summary>
        [TzField("reportBody", TzFieldType.Array)]
        reportBody,

        /// <summary>
        /// Determines if the full database contents of the report shall be copied into the report, requiring that all objects have 
        /// been defined absolutely. Normally no export will be done and all information is retrieved from the client station's OBBENIX
        /// database. This will be the reason for missing data if the wrong OBBENIX client station is used to export reports. If 
        /// true, the database will be exported for specified TzTable values in the report.
        /// </summary>
        [TzField("isWithoutFrames", TzFieldType.False)]
        isWithoutFrames,        	
		
		/// <summary>
		/// If true, report filter will be displayed immediately when pressing report menu.
		/// </summary>
		[TzField("isShowProperties", TzFieldType.True)]
        isShowProperties,

        /// <summary>
        /// The referenced MD5 hash of the reportBody. To recalculate and check a report, it can be identified by the hash defined
        /// here. Those reports are quarantined too, showing its hash in the quarantine screen.
        /// </summary>
        [TzField("bodyHash", TzFieldType.String, 1, 24)]
        bodyHash,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        RepLanguageFID = repLanguageFID,
        ReportFID = reportFID,
        Name = name,
        Body = reportBody,
        Hash = bodyHash,
        ReportBodyID = reportBodyID,
        ReportGuid = reportFID,
        IsWithoutFrames = isWithoutFrames,
        zipBytes = reportBody,
        zipBytesDigest = bodyHash,
        #endregion
    }

    /// <summary>
    /// Database table filter for TzReportBodyFrnTable.
    /// </summary>
    [TzSetupTable(TzTable.ReportBody, true)]
    public enum TzReportBodyFrnFilter
    {
        /// <summary>
        /// The linked report type. Only those report bodies that have been activated by the client's license can be opened.
        /// </summary>
        [TzReference("reportType", TzReportBodyFilter.reportFID, TzReportFilter.reportType)]
        reportType,

        /// <summary>
        /// The linked client.
        /// </summary>
        [TzReference("clientFID", TzReportBodyFilter.reportFID, TzReportFilter.clientFID)]
        clientFID,

        /// <summary>
        /// The linked fiscal year
        /// </summary>
        [TzReference("fiscalYearFID", TzReportBodyFilter.reportFID, TzReportFilter.fiscalYearFID)]
        fiscalYearFID,

        /// <summary>
        /// The date of the fiscal year until date as string.
        /// </summary>
        [TzReference("fiscalYearDateUntil", TzReportBodyFilter.reportFID, TzReportFrnFilter.fiscalYearDateUntil)]
        fiscalYearDateUntil,

        /// <summary>
        /// The date of the fiscal year from date as string.
        /// </summary>
        [TzReference("fiscalYearDateFrom", TzReportBodyFilter.reportFID, TzReportFrnFilter.fiscalYearDateFrom)]
        fiscalYearDateFrom,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ClientID = clientFID,
        FiscalYearID = fiscalYearFID,
        #endregion
    }

}
