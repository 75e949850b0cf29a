using System;
using System.Linq;

namespace IxtaVik
{
    /// <summary>
    /// Database table filter for TzReportTable.
    /// </summary>
    [TzSetupTable(TzTable.Report)]
    public enum TzReportFilter
    {
        [TzField("reportID", TzFieldType.Guid), TzJoin(TzReportBodyFilter.reportFID, TzReportTransactionFilter.reportFID), TzXmlReportIDReplaceField(TzReportFilter.reportID)]
        reportID,
        /// <summary>
        /// Foreign key, linked to TzClientTable.clientID.
        /// </summary>
        [TzField("clientFID", TzFieldType.Integer1m), TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
        clientFID,
        /// <summary>
        /// Foreign key, linked to TzFiscalYearTable.fiscalYearID.
        /// </summary>
        [TzField("fiscalYearFID", TzFieldType.Integer1m), TzJoin(TzFiscalYearFilter.fiscalYearID, TzRemoveConstraint.Auto)]
        fiscalYearFID,
        /// <summary>
        /// Foreign key, linked to TzReportTypeTable.reportTypeID.
        /// </summary>
        [TzField("reportType", TzFieldType.Integer1m), TzJoin(TzReportTypeFilter.reportTypeID, TzRemoveConstraint.Ignore)]
        reportType,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ReportFID = reportID,
        ReportType = reportType,
        ClientFID = clientFID,
        ID = reportID,
        FiscalYearID = fiscalYearFID,
        ClientID = clientFID,
        ReportTypeFID = reportType,
        FiscalYearFID = fiscalYearFID,
        ReportID = reportID,
        TZ_CLIENT_ID = clientFID,
        TZ_FISCALYEAR_ID = fiscalYearFID,
        TZ_REP_GUID = reportID,
        TZ_REP_ID = reportType,
        // Name, unter dem der Client (015 TzDataViewToolBar) den Berichtstyp liest
        TypeID = reportType,
        #endregion
    }

    /// <summary>
    /// Database table filter for TzReportFrnTable.
    /// </summary>
    [TzSetupTable(TzTable.Report, true)]
    public enum TzReportFrnFilter
    {
        /// <summary>
        /// ReportBody name.
        /// </summary>
        [TzReference("name", TzReportFilter.reportID, TzReportBodyFilter.name)]
        name,

        /// <summary>
        /// The linked language.
        /// </summary>
        [TzReference("repLanguageFID", TzReportFilter.reportID, TzReportBodyFilter.repLanguageFID)]
        repLanguageFID,

        /// <summary>
        /// The linked report body.
        /// </summary>
        [TzReference("reportBodyFID", TzReportFilter.reportID, TzReportBodyFilter.reportBodyID)]
        reportBodyFID,

        /// <summary>
        /// The report body of linked table
        /// </summary>
        [TzReference("reportBody", TzReportFilter.reportID, TzReportBodyFilter.reportBody)]
        reportBody,

        /// <summary>
        /// Determines if the full database contents of the report shall be copied into the report, requiring that all objects have 
        /// been defined absolutely. Normally no export will be done and all information is retrieved from the client station's OBBENIX
        /// database. This will be the reason for missing data if the wrong OBBENIX client station is used to export reports. If 
        /// true, the database will be exported for specified TzTable values in the report.
        /// </summary>
        [TzReference("isWithoutFrames", TzReportFilter.reportID, TzReportBodyFilter.isWithoutFrames)]
        isWithoutFrames,
		
		/// <summary>
		/// If true, report filter will be displayed immediately when pressing report menu.
		/// </summary>
		[TzReference("isShowProperties", TzReportFilter.reportID, TzReportBodyFilter.isShowProperties)]
        isShowProperties,

		/// <summary>
		/// The date of the fiscal year until date as string.
		/// </summary>
		[TzReference("fiscalYearDateUntil", TzReportFilter.fiscalYearFID, TzFiscalYearFilter.dateUntil)]
        fiscalYearDateUntil,

		/// <summary>
		/// The date of the fiscal year from date as string.
		/// </summary>
		[TzReference("fiscalYearDateFrom", TzReportFilter.fiscalYearFID, TzFiscalYearFilter.dateFrom)]
        fiscalYearDateFrom,

		[TzReference("reportTransactionFID", TzReportFilter.reportID, TzReportTransactionFilter.transactionFID)]
        reportTransactionFID,

        /// <summary>
        /// The referenced MD5 hash of the reportBody. To recalculate and check a report, it can be identified by the hash defined
        /// here. Those reports are quarantined too, showing its hash in the quarantine screen.
        /// </summary>
        [TzReference("bodyHash", TzReportFilter.reportID, TzReportBodyFilter.bodyHash)]
        bodyHash,

        /// <summary>
        /// Die MWST-Periode, deren Abrechnung dieser Bericht ist (-1: keine).
        /// </summary>
        [TzField("vatPeriodFID", TzFieldType.Integer1m, TzCriteriaFilter.report_vatPeriodFID)]
        vatPeriodFID,

        /// <summary>
        /// Der Eintrag des Berichtstyps (Tabelle ReportType).
        /// </summary>
        [TzReference("reportTypeFID", TzReportFilter.reportType, TzReportTypeFilter.reportTypeID)]
        reportTypeFID,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        RepLanguageFID = repLanguageFID,
        Name = name,
        RepLanguage = repLanguageFID,
        ReportBody = reportBody,
        Body = reportBody,
        ReportBodyFID = reportBodyFID,
        DisplayName = name,
        TZ_REPFRN_NAME = name,
        TZ_REPFRN_PROPERTIES = isShowProperties,
        TZ_REPFRN_WITH_FRAME = isWithoutFrames,
        ReportLanguageGUID = repLanguageFID,
        TZ_REPFRN_LANG_ID = repLanguageFID,
        WithoutFrames = isWithoutFrames,
        languageID = repLanguageFID,
        VatPeriodFID = vatPeriodFID,
        ReportTypeFID = reportTypeFID,
        // Filter gleich beim Aufruf zeigen (TzReportsManager setzt den Wert aus isShowProperties)
        IsClientDependentFilter = isShowProperties,
        // Namen, unter denen der Client (015 TzDataViewManager, TzFormDataView) den zu druckenden Berichtskörper liest
        CommonBody = reportBodyFID,
        Report = reportBodyFID,
        #endregion

        // Listen-Symbolleiste (015): Bericht mit Kopf (ohne Rahmen)
        Header = isWithoutFrames,
        // Name, unter dem der MWST-Assistent (015 tzFormVATWizard) einen Bericht in der Berichtsliste zeigt
        code = name,
    }
}
