/*
 * Describes the report collection tables: a collection row linked to a client and a report
 * language, item rows that point at a report and a report filter with an order and a file path,
 * and a foreign view that reads client, fiscal year, language, name and filter settings through
 * those links. TzJoin ties a key to another table's key, and TzReference reads a column of a
 * joined table through a local key. Alias members reuse the numbers of the real columns.
 */
namespace IxtaVik
{
    /// <summary>
    /// Database table filter for TzReportCollectionTable
    /// </summary>
    [TzSetupTable(TzTable.ReportCollection)]
    public enum TzReportCollectionFilter
    {
        [TzField("reportCollectionID", TzFieldType.Integer1m)]
        reportCollectionID,

        [TzField("clientFID", TzFieldType.Integer1m), TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
        clientFID,

        [TzField("reportLanguageFID", TzFieldType.Integer1m), TzJoin(TzRepLanguageFilter.repLanguageID, TzRemoveConstraint.Auto)]
        reportLanguageFID,

        [TzField("name", TzFieldType.String, 1, 50), TzLocalization(94505, "name", TzSortCategory.NoCategory)]
        name,

        [TzField("description", TzFieldType.String, 0, 256)]
        description,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ID = reportCollectionID,
        /// <summary>
        /// An alias takes the value of an existing member, so parsing "ClientFID" gives 1, the same
        /// as clientFID. Converting 1 back to a name may return either spelling, so code should
        /// compare values, not names.
        /// </summary>
        ClientFID = clientFID,
        RepLanguageCodeFID = reportLanguageFID,
        ReportCollectionFID = reportCollectionID,
        ViewName = name,
        #endregion
        // Titel einer Berichtssammlung (015 TzReportTotalControl)
        title = name,
        // Namen der Druckaufgabe der Automatisierung (026 RenvaVex.PrintReportSetup)
        Name = name,
        Description = description,
        /// <summary>
        /// A new column must be declared above the alias block. A member added after this line
        /// without a value would get reportCollectionID + 1 = 1 and collide with clientFID.
        /// </summary>
        ReportCollectionID = reportCollectionID,
    }

    /// <summary>
    /// Database table filter for TzReportCollectionItemTable
    /// </summary>
    [TzSetupTable(TzTable.ReportCollectionItem)]
    public enum TzReportCollectionItemFilter
    {
        [TzField("reportCollectionItemID", TzFieldType.Integer1m)]
        reportCollectionItemID,

        [TzField("reportCollectionFID", TzFieldType.Integer1m), TzJoin(TzReportCollectionFilter.reportCollectionID, TzRemoveConstraint.Auto)]
        reportCollectionFID,

        [TzField("reportFID", TzFieldType.Guid), TzJoin(TzReportFilter.reportID, "RepColectionReport", TzRemoveConstraint.Auto)]
        reportFID,

        [TzField("reportFilterFID", TzFieldType.Integer1m), TzJoin(TzReportFilterFilter.reportFilterID, TzRemoveConstraint.Auto)]
        reportFilterFID,

        [TzField("reportOrder", TzFieldType.Integer1m)]
        reportOrder,

        [TzField("filePath", TzFieldType.String)]
        filePath,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ReportFID = reportFID,
        ReportCollectionFID = reportCollectionFID,
        OrderNumber = reportOrder,
        /// <summary>
        /// The same rule applies here. This last alias equals reportFilterFID (3), so a member
        /// added after it without a value would become 4 and duplicate reportOrder.
        /// </summary>
        ReportFilterFID = reportFilterFID,
        #endregion
    }

    /// <summary>
    /// Database table filter for TzReportCollectionItemFrnTable
    /// </summary>
    [TzSetupTable(TzTable.ReportCollectionItem, true)]
    public enum TzReportCollectionItemFrnFilter
    {
        /// <summary>
        /// clientFID is reached through the collection, reportClientFID through the report and
        /// reportFilterClientFID through the filter. These three paths are independent and can
        /// yield different clients for one item.
        /// </summary>
        [TzReference("clientFID", TzReportCollectionItemFilter.reportCollectionFID, TzReportCollectionFilter.clientFID)]
        clientFID,

        /// <summary>
        /// fiscalYearFID and reportFiscalYearFID follow the same path, reportFID to
        /// TzReportFilter.fiscalYearFID, under two column names.
        /// </summary>
        [TzReference("fiscalYearFID", TzReportCollectionItemFilter.reportFID, TzReportFilter.fiscalYearFID)]
        fiscalYearFID,

        [TzReference("reportLanguageFID", TzReportCollectionItemFilter.reportCollectionFID, TzReportCollectionFilter.reportLanguageFID)]
        reportLanguageFID,

        /// <summary>
        /// This takes two hops: reportFID leads to the report's foreign view, whose repLanguageFID
        /// is itself read from the report body. The column string here differs from the member name
        /// reportBodyLanguageFID.
        /// </summary>
        [TzReference("reportBodyReportLanguageFID", TzReportCollectionItemFilter.reportFID, TzReportFrnFilter.repLanguageFID)]
        reportBodyLanguageFID,

        [TzReference("reportName", TzReportCollectionItemFilter.reportFID, TzReportFrnFilter.name)]
        reportName,

        [TzReference("reportFilterName", TzReportCollectionItemFilter.reportFilterFID, TzReportFilterFilter.name)]
        reportFilterName,

        [TzReference("reportType", TzReportCollectionItemFilter.reportFID, TzReportFilter.reportType)]
        reportType,

        /// <summary>
        /// This also takes two hops, since the filter's foreign fiscalYearFID is read from
        /// TzReportFilterBodyFilter.
        /// </summary>
        [TzReference("reportFilterFiscalYearFID", TzReportCollectionItemFilter.reportFilterFID, TzReportFilterFrnFilter.fiscalYearFID)]
        reportFilterFiscalYearFID,

        [TzReference("reportFilterClientFID", TzReportCollectionItemFilter.reportFilterFID, TzReportFilterFilter.clientFID)]
        reportFilterClientFID,

        [TzReference("reportClientFID", TzReportCollectionItemFilter.reportFID, TzReportFilter.clientFID)]
        reportClientFID,

        [TzReference("reportFiscalYearFID", TzReportCollectionItemFilter.reportFID, TzReportFilter.fiscalYearFID)]
        reportFiscalYearFID,

        [TzReference("reportFilterIsShowProperties", TzReportCollectionItemFilter.reportFilterFID, TzReportFilterFilter.isShowProperties)]
        reportFilterIsShowProperties,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ClientFID = clientFID,
        FiscalYearFID = fiscalYearFID,
        RepLanguageCodeFID = reportLanguageFID,
        /// <summary>
        /// RepLanguageCodeFID and ReportLanguageFID both resolve to reportLanguageFID (2).
        /// </summary>
        ReportLanguageFID = reportLanguageFID,
        #endregion
    }
}
