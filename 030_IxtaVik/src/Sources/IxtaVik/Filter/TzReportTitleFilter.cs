/*
 * Describes the ReportTitle table as enums whose members carry column attributes. The first enum
 * lists the table's own columns with their names and types, and a join to the language table. The
 * second enum, marked with the extra setup flag, adds a client column that is reached through that
 * join.
 */
using System;

namespace IxtaVik
{
  /// <summary>
  /// Enumeration for ReportTitle columm table
  /// </summary>
  [TzSetupTable(TzTable.ReportTitle)]
  public enum TzReportTitleFilter
  {
    /// <summary>
    /// Members take implicit values from their position, starting at 0 for reportTitleID, so
    /// invoiceTitle is 2; inserting a member shifts the value of every later one.
    /// </summary>
    [TzField("reportTitleID", TzFieldType.Integer1m)]
    reportTitleID,
    /// <summary>
    /// languageFID is the join column that the substitute-mode clientFID reference below passes
    /// through to reach the language table.
    /// </summary>
    [TzJoin(TzLanguageFilter.languageID, TzRemoveConstraint.Auto)]
    [TzField("languageFID", TzFieldType.Integer1m)]
    [TzCoincedenceField]
    languageFID,
    [TzField("invoiceTitle", TzFieldType.String, 0, 64)]
    invoiceTitle,
    [TzField("creditNoteTitle", TzFieldType.String, 0, 64)]
    creditNoteTitle,
    [TzField("body", TzFieldType.String)]
    body,
    [TzField("footer", TzFieldType.String)]
    footer,
    [TzField("bankInfo", TzFieldType.String, 0, 64)]
    bankInfo,
    [TzField("remarks", TzFieldType.String)]
    remarks,
    [TzField("description", TzFieldType.String, 0, 64)]
    description,
    [TzField("amount", TzFieldType.String, 0, 64)]
    amount,
    [TzField("customerNum", TzFieldType.String, 0, 64)]
    customerNum,
    [TzField("vatNum", TzFieldType.String, 0, 64)]
    vatNum,
    [TzField("subtotal", TzFieldType.String, 0, 64)]
    subtotal,
    [TzField("vatAmount", TzFieldType.String, 0, 64)]
    vatAmount,
    [TzField("totalRow1", TzFieldType.String, 0, 64)]
    totalRow1,
    [TzField("totalRow2", TzFieldType.String, 0, 64)]
    totalRow2,
    [TzField("paymentConditionRow", TzFieldType.String, 0, 64)]
    paymentConditionRow,
  }
  /// <summary>
  /// Enumeration to set specific fields for work in substitute mode
  /// </summary>
  [TzSetupTable(TzTable.ReportTitle, true)]
  public enum TzReportTitleFrnFilter
  {
    /// <summary>
    /// The reference pairs the local join column languageFID with the language filter's clientFID,
    /// tying this column to the language row matched by that key.
    /// </summary>
    [TzReference("clientFID", TzReportTitleFilter.languageFID, TzLanguageFilter.clientFID)]
    clientFID,

    #region Aliasnamen (009_JalraRex)
    // Namen, unter denen 009_JalraRex die Spalten anspricht
    reportFID = clientFID,
    /// <summary>
    /// Each alias shares clientFID's value and has no attributes of its own, so code that works by
    /// value treats all three names as one column, and Enum.ToString returns only one of them.
    /// </summary>
    ClientFID = clientFID,
    #endregion
  }
}
