using System;

namespace IxtaVik
{
    /// <summary>
    /// Database table filter for TzReportFilterTable.
    /// </summary>
    [TzSetupTable(TzTable.ReportFilter)]
    public enum TzReportFilterFilter
    {
        /// <summary>
        /// Reference to different filter definitions.
        /// </summary>
        [TzField("reportFilterID", TzFieldType.Integer1m), TzJoin(TzReportFilterBodyFilter.reportFilterFID), TzValidationSettings(false)]
        reportFilterID,

        /// <summary>
        /// Foreign key, linked to TzReportTable.reportID.
        /// </summary>
        [TzField("reportFID", TzFieldType.Guid), TzJoin(TzReportFilter.reportID, TzRemoveConstraint.Auto), TzXmlReportIDReplaceField(TzReportFilterFilter.reportFID)]
        reportFID,

        /// <summary>
        /// Foreign key, linked to TzClientTable.clientID.
        /// </summary>
        [TzField("clientFID", TzFieldType.Integer1m), TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
        clientFID,

        /// <summary>
        /// Filter name.
        /// </summary>
        [TzField("name", TzFieldType.String, 0, 255)]
        name,

        /// <summary>
        /// Default settings. If true, this filter will be automatically set when a new report is created.
        /// </summary>
        [TzField("isDefault", TzFieldType.False)]
        isDefault,

		/// <summary>
		/// If true, report filter will be displayed immediately when pressing report menu.
		/// </summary>
		[TzField("isShowProperties", TzFieldType.False)]
        isShowProperties,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ReportFID = reportFID,
        ReportFilterID = reportFilterID,
        ClientFID = clientFID,
        IsDefault = isDefault,
        FilterName = name,
        Name = name,
        ClientID = clientFID,
        ReportFilterFID = reportFilterID,
        ReportGuid = reportFID,
        CompanyID = clientFID,
        CustomFilter = reportFilterID,
        FilterClientFID = clientFID,
        #endregion
        // Name, unter dem die Berichtsverknüpfung des Clients (015 TzReportLink) den Namen des Filters liest
        Designation = name,
        // Berichtsliste (015 TzReportListView): Filter eines Berichts und sein Bericht
        ParentID = reportFilterID,
        FRNGuid = reportFID,
        // Berichtssammlung (015 TzReportTotalControl): Bericht eines Filters
        reportID = reportFID,
        // Filter gleich beim Aufruf zeigen (009 TzReportsManager.GetReportAttributes)
        IsClientDependentFilter = isShowProperties,
    }

    /// <summary>
    /// Database table filter for TzReportFilterFrnTable.
    /// </summary>
    [TzSetupTable(TzTable.ReportFilter, true)]
    public enum TzReportFilterFrnFilter
	{
		/// <summary>
		/// The linked fiscal year
		/// </summary>
		[TzReference("fiscalYearFID", TzReportFilterFilter.reportFilterID, TzReportFilterBodyFilter.fiscalYearFID), TzValidationField, TzValidationSettings(false)]
        fiscalYearFID,

        /// <summary>
        /// Filter definition in XML format.
        /// </summary>
        [TzReference("filterBody", TzReportFilterFilter.reportFilterID, TzReportFilterBodyFilter.filterBody), TzValidationField, TzValidationSettings(false)]
        filterBody,

        /// <summary>
        /// ReportFID will be uniquely assigned when report type is chosen.
        /// Every client and reporting language must have its unique report filter definition.
        /// In this way it should be possible to clone any report by changing Client and ReportLanguage.
        /// </summary>
        [TzReference("reportType", TzReportFilterFilter.reportFID, TzReportFilter.reportType)]
        reportType,

        /// <summary>
        /// Identifies the link to the report language.
        /// </summary>
        [TzReference("repLanguageFID", TzReportFilterFilter.reportFID, TzReportFrnFilter.repLanguageFID)]
        repLanguageFID,


        /// <summary>
        /// The linked fiscal year
        /// </summary>
        [TzReference("fiscalYearDateFrom", TzReportFilterFilter.reportFilterID, TzReportFilterBodyFrnFilter.fiscalYearDateFrom)]
        fiscalYearDateFrom,

        /// <summary>
        /// The linked fiscal year
        /// </summary>
        [TzReference("fiscalYearDateUntil", TzReportFilterFilter.reportFilterID, TzReportFilterBodyFrnFilter.fiscalYearDateUntil)]
        fiscalYearDateUntil,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        // TzReportBase.GetFilter liest mit FiscalYear den gespeicherten Filter des Geschäftsjahres (filterBody)
        FiscalYear = filterBody,
        FiscalYearID = fiscalYearFID,
        FilterBody = filterBody,
        FiscalYearFID = fiscalYearFID,
        BodyRepLanguageFID = repLanguageFID,
        FiscalYearFilterFID = fiscalYearFID,
        FiscalYearTypeID = reportType,
        RepLanguageFID = repLanguageFID,
        FY_ID = fiscalYearFID,
        FilterType = reportType,
        REPORT_ID = reportType,
        RF_FILTER_BODY = filterBody,
        iReportCode = reportType,
        // TzReportsManager.GetVatReportXml: die gespeicherten MWST-Abrechnungen über den Berichtstyp (59) der Filter
        ClientFID = reportType,
        // TzReportBase.GetFilter: ohne Filter des Jahres der jüngste Filter eines früheren Jahres (nach dem Beginn seines Geschäftsjahres)
        ModDate = fiscalYearDateFrom,
        #endregion
        // Berichtsliste (015 TzReportListView): Art des Berichts eines Filters
        FRNType = reportType,
    }
}
