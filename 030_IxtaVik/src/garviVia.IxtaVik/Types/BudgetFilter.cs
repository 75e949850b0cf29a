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
    }
    #endregion

    #region TzBudgetFrnFilter
    [TzSetupTable(TzTable.Budget, true)]
    public enum TzBudgetFrnFilter
    {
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
    }
    #endregion

    public enum TzBudgetPeriods : uint
    {
        Nothing = 0,

        Year = 1,
        Quarters = 2,
        Monthes = 4,

        All = 4,
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        Total = Year,
        Quarter = Quarters,
        Month = Monthes,
    }
}
