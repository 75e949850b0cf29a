/*
 * Describes the ReportTransaction table, which links a transaction to a report through two joined
 * Guid keys. The substitute-mode enum adds client, fiscal year and document date columns through
 * the transaction join, and the report language through the report join.
 */
using System;

namespace IxtaVik
{
  /// <summary>
  /// Enumeration for ReportTransaction columm table
  /// </summary>
  [TzSetupTable(TzTable.ReportTransaction)]
  public enum TzReportTransactionFilter
  {
    /// <summary>
    /// Each column carries a required-state description alongside its field mapping, and every
    /// column here is marked required.
    /// </summary>
    [TzDescription("Report transaction unique identifier", TzRequieredState.requiered)]
    [TzField("reportTransactionID", TzFieldType.Guid)]
    reportTransactionID,
    [TzDescription("Link to  transaction", TzRequieredState.requiered)]
    [TzField("transactionFID", TzFieldType.Guid)]
    [TzJoin(TzTransactionFilter.transactionID, TzRemoveConstraint.Auto)]
    transactionFID,
    /// <summary>
    /// reportFID is the only member here marked as a coincidence field, and it is the join that
    /// repLanguageFID depends on.
    /// </summary>
    [TzDescription("Link to linked transaction", TzRequieredState.requiered)]
    [TzField("reportFID", TzFieldType.Guid)]
    [TzJoin(TzReportFilter.reportID, TzRemoveConstraint.Auto)]
    [TzCoincedenceField]
    reportFID,

    #region Aliasnamen (009_JalraRex)
    // Namen, unter denen 009_JalraRex die Spalten anspricht
    TransactionFID = transactionFID,
    ReportFID = reportFID,
    #endregion
  }
  /// <summary>
  /// Enumeration to set specific fields for work in substitute mode
  /// </summary>
  [TzSetupTable(TzTable.ReportTransaction, true)]
  public enum TzReportTransactionFrnFilter
  {
    /// <summary>
    /// clientFID targets the transaction's substitute-mode filter, while fiscalYearFID and docDate
    /// target the plain transaction filter, all through transactionFID.
    /// </summary>
    [TzReference("clientFID", TzReportTransactionFilter.transactionFID, TzTransactionFrnFilter.clientFID)]
    clientFID,
    [TzReference("fiscalYearFID", TzReportTransactionFilter.transactionFID, TzTransactionFilter.fiscalYearFID)]
    fiscalYearFID,
    [TzReference("docDate", TzReportTransactionFilter.transactionFID, TzTransactionFilter.docDate)]
    docDate,
    /// <summary>
    /// repLanguageFID goes through reportFID to the report's substitute-mode language field rather
    /// than through the transaction.
    /// </summary>
    [TzReference("repLanguageFID", TzReportTransactionFilter.reportFID, TzReportFrnFilter.repLanguageFID)]
    repLanguageFID,

    #region Aliasnamen (009_JalraRex)
    // Namen, unter denen 009_JalraRex die Spalten anspricht
    ClientFID = clientFID,
    FiscalYearFID = fiscalYearFID,
    /// <summary>
    /// LanguageID differs from its target's name, but it shares repLanguageFID's value, so code
    /// that resolves members by value finds repLanguageFID's reference.
    /// </summary>
    LanguageID = repLanguageFID,
    #endregion
  }
}
