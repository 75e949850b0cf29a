/*
 * Declares the budget table, budget values read through its fiscal year link, and TzBudgetPeriods,
 * the bit values that name how a budget is split into periods.
 */
using System;
using System.Windows.Forms;

namespace IxtaVik
{
    #region TzBudgetFilter
    [TzSetupTable(TzTable.Budget)]
    public enum TzBudgetFilter
    {
        [TzDescription("Budget unique identifier", TzRequieredState.requiered)]
        [TzField("budgetID", TzFieldType.Integer1m)]
        budgetID,
        /// <summary>
        /// A required join to TzFiscalYearFilter.fiscalYearID with TzRemoveConstraint.Auto. It is
        /// marked AutoExportable, while TzBudgetPeriodFilter.budgetFID is marked AlwaysExportable.
        /// </summary>
        [TzDescription("Link to fiscal year", TzRequieredState.requiered)]        
        [TzField("fiscalYearFID", TzFieldType.Integer1m)]
        [TzJoin(TzFiscalYearFilter.fiscalYearID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField]
        [TzExportField(TzExportFieldKind.AutoExportable)]
        fiscalYearFID,
        [TzDescription("Name of budget", TzRequieredState.optional)]
        [TzField("name", TzFieldType.String, 1, 24)]
        [TzCoincedenceField]
        name,
        [TzDescription("Commentary to budget", TzRequieredState.optional)]
        [TzField("comment", TzFieldType.String, 0, 64)]
        comment,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        FiscalYearID = fiscalYearFID,
        /// <summary>
        /// Id and ID differ only in case, and both equal budgetID, as do BudgetID, flREC_ID and
        /// tzID.
        /// </summary>
        Id = budgetID,
        Name = name,
        Comment = comment,
        BudgetID = budgetID,
        FiscalYearFID = fiscalYearFID,
        tzYear_ID = fiscalYearFID,
        flFIS_ID = fiscalYearFID,
        flREC_ID = budgetID,
        tzID = budgetID,
        BudgetName = name,
        FiscalYear = fiscalYearFID,
        ID = budgetID,
        Year = fiscalYearFID,
        flNAME = name,
        #endregion
        // Name der Budgetauswahl im Client (015 TzFormReportMultiAmountEdit): der Name steht für das Budget
        Code = name,
    }
    #endregion

    #region TzBudgetFrnFilter
    [TzSetupTable(TzTable.Budget, true)]
    public enum TzBudgetFrnFilter
    {
        /// <summary>
        /// A budget has no client column of its own; its client is read from the fiscal year
        /// through fiscalYearFID.
        /// </summary>
        [TzReference("clientFID", TzBudgetFilter.fiscalYearFID, TzFiscalYearFilter.clientFID)]
        clientFID,
        [TzField("isDefault", TzFieldType.False, TzCriteriaFilter.isDefaultBudget)]
        isDefault,
        [TzReference("fiscalYearName", TzBudgetFilter.fiscalYearFID, TzFiscalYearFilter.name)]
        [TzDescription("Name of fiscal year in which budget presents", TzRequieredState.optional)]
        [TzValidationField]
        fiscalYearName,
        [TzReference("fiscalYearDateFrom", TzBudgetFilter.fiscalYearFID, TzFiscalYearFilter.dateFrom)]
        fiscalYearDateFrom,
        [TzReference("fiscalYearDateUntil", TzBudgetFilter.fiscalYearFID, TzFiscalYearFilter.dateUntil)]
        fiscalYearDateUntil,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        IsDefault = isDefault,
        ClientFID = clientFID,
        Client = clientFID,
        ClientID = clientFID,
        DateFrom = fiscalYearDateFrom,
        DateUntil = fiscalYearDateUntil,
        #endregion
    }
    #endregion

    /// <summary>
    /// Year, Quarters and Monthes are the bits 1, 2 and 4, so All = 1 | 2 | 4 = 7, and values
    /// combine by bitwise OR. Without a Flags attribute, ToString on a combination such as 3
    /// returns "3" rather than a list of names.
    /// </summary>
    public enum TzBudgetPeriods : uint
    {
        Nothing = 0,

        Year = 1,
        Quarters = 2,
        Monthes = 4,

        All = Year | Quarters | Monthes,
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        Total = Year,
        /// <summary>
        /// Quarter and Quart both equal Quarters (2), Total equals Year (1) and None equals Nothing
        /// (0).
        /// </summary>
        Quarter = Quarters,
        Month = Monthes,
        // Namen, unter denen die Budgetseite (015) die Periodenteilung angibt
        None = Nothing,
        Quart = Quarters,
    }
}
