/*
 * Declares the budget period table: each row holds an amount against an account, a cost center, a
 * budget and a period end date. TzBudgetPeriodFrnFilter reads the client and fiscal year through
 * the budget, and account and cost center values through their own links. Some of these values
 * cross two tables.
 */
using System.Windows.Forms;

namespace IxtaVik
{
    #region TzBudgetPeriodFilter
    /// <summary>
    /// accountFID, costCenterFID, budgetFID and periodDate are all marked TzCoincedenceField, and
    /// the three links are all joined with TzRemoveConstraint.Auto.
    /// </summary>
    [TzSetupTable(TzTable.BudgetPeriod)]
    public enum TzBudgetPeriodFilter
    {
        /// <summary>
        /// The key is marked TzRequieredState.optional here, whereas TzBudgetFilter and
        /// TzBankAccountFilter mark their keys requiered.
        /// </summary>
        [TzDescription("Budget period unique identifier", TzRequieredState.optional)]
        [TzField("budgetPeriodID", TzFieldType.Integer1m)]
        budgetPeriodID,
        [TzDescription("Link to account", TzRequieredState.requiered)]        
        [TzField("accountFID", TzFieldType.Integer1m)]
        [TzJoin(TzAccountFilter.accountID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField]
        accountFID,
        [TzDescription("Link to Cost Center", TzRequieredState.requiered)]
        [TzField("costCenterFID", TzFieldType.Integer1m)]
        [TzJoin(TzCostCenterFilter.costcenterID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField]
        costCenterFID,
        [TzDescription("Link to budget which contains this period", TzRequieredState.requiered)]
        [TzField("budgetFID", TzFieldType.Integer1m)]
        [TzJoin(TzBudgetFilter.budgetID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField]
        [TzExportField(TzExportFieldKind.AlwaysExportable)]
        budgetFID,
        /// <summary>
        /// Described as the end date of a one-month period. It carries a TzXmlDateReplaceField
        /// attribute that names this same member.
        /// </summary>
        [TzDescription("Period end date (one month)", TzRequieredState.requiered)]
        [TzField("periodDate", TzFieldType.Date)]
        [TzCoincedenceField]
        [TzXmlDateReplaceField(TzBudgetPeriodFilter.periodDate)]
        periodDate,
        [TzDescription("Period amount", TzRequieredState.requiered)]
        [TzField("amount", TzFieldType.Decimal0)]
        amount,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        Budget = budgetFID,
        CostCenter = costCenterFID,
        Account = accountFID,
        PeriodDate = periodDate,
        Amount = amount,
        BudgetFID = budgetFID,
        flPERIOD_DATE = periodDate,
        CostCenterFID = costCenterFID,
        flGL_ACCCOUNT_ID = accountFID,
        AccountFID = accountFID,
        /// <summary>
        /// DocDate, RowDate, tzDate and flPERIOD_DATE all equal periodDate.
        /// </summary>
        DocDate = periodDate,
        flCOST_CENTER_ID = costCenterFID,
        tintAccountID = accountFID,
        tzAccount_ID = accountFID,
        tzBGRKostenstelle_ID = costCenterFID,
        tzDate = periodDate,
        AccountID = accountFID,
        RowDate = periodDate,
        flAMOUNT = amount,
        flBUDGET_ID = budgetFID,
        tmemsmlOCURAmount = amount,
        tzAmount = amount,
        /// <summary>
        /// In this enum, budgetID and BudgetID are the link budgetFID, while tzID is the period's
        /// own key budgetPeriodID. In TzBudgetFilter, BudgetID is the budget's key.
        /// </summary>
        budgetID = budgetFID,
        tzID = budgetPeriodID,
        #endregion
        // Spaltennamen der Sage-Migration (015 Target-Mapper)
        CostCenterID = costCenterFID,
        BudgetID = budgetFID,
    }
    #endregion

    #region TzBudgetPeriodFrnFilter
    [TzSetupTable(TzTable.BudgetPeriod, true)]
    public enum TzBudgetPeriodFrnFilter
    {
        /// <summary>
        /// Takes two hops: budgetFID leads to the budget, then TzBudgetFrnFilter.clientFID follows
        /// the budget's fiscalYearFID to TzFiscalYearFilter.clientFID.
        /// </summary>
        [TzReference("clientFID", TzBudgetPeriodFilter.budgetFID, TzBudgetFrnFilter.clientFID)]
        clientFID,
        [TzReference("fiscalYearFID", TzBudgetPeriodFilter.budgetFID, TzBudgetFilter.fiscalYearFID)]
        fiscalYearFID,
        [TzReference("budgetName", TzBudgetPeriodFilter.budgetFID, TzBudgetFilter.name)]
        [TzDescription("Name of budget", TzRequieredState.optional)]
        [TzValidationField]
        budgetName,
        /// <summary>
        /// Also chained through the budget: it reads TzBudgetFrnFilter.fiscalYearName rather than a
        /// fiscal year column directly.
        /// </summary>
        [TzReference("fiscalYearName", TzBudgetPeriodFilter.budgetFID, TzBudgetFrnFilter.fiscalYearName)]
        [TzDescription("Name of fiscal year in which budget period presents", TzRequieredState.optional)]
        [TzValidationField]
        fiscalYearName,
        [TzReference("accountCode", TzBudgetPeriodFilter.accountFID, TzAccountFrnFilter.code)]
        [TzDescription("Code of linked account", TzRequieredState.optional)]
        [TzValidationField]
        accountCode,
        [TzReference("accountName", TzBudgetPeriodFilter.accountFID, TzAccountFrnFilter.name)]
        accountName,
        [TzReference("accTypeFID", TzBudgetPeriodFilter.accountFID, TzAccountFilter.accTypeFID)]
        accTypeFID,
        /// <summary>
        /// isCredit and accountName come from TzAccountFrnFilter, and accTypeFID from
        /// TzAccountFilter.
        /// </summary>
        [TzReference("isCredit", TzBudgetPeriodFilter.accountFID, TzAccountFrnFilter.isCredit)]
        isCredit,
        [TzReference("costCenterCode", TzBudgetPeriodFilter.costCenterFID, TzCostCenterFilter.code)]
        [TzDescription("Code of linked costCenter", TzRequieredState.optional)]
        [TzValidationField]
        costCenterCode,
        [TzReference("costCenterName", TzBudgetPeriodFilter.costCenterFID, TzCostCenterFilter.name)]
        costCenterName,
        /// <summary>
        /// Reads the derived TzBudgetFrnFilter.isDefault, whose value comes from
        /// TzCriteriaFilter.isDefaultBudget.
        /// </summary>
        [TzReference("isDefaultBudget", TzBudgetPeriodFilter.budgetFID, TzBudgetFrnFilter.isDefault)]
        isDefaultBudget,
        [TzReference("fiscalYearDateFrom", TzBudgetPeriodFilter.budgetFID, TzBudgetFrnFilter.fiscalYearDateFrom)]
        fiscalYearDateFrom,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ClientFID = clientFID,
        FiscalYear = fiscalYearFID,
        YearFID = clientFID,
        tintFiscalYearId = fiscalYearFID,
        #endregion
        // Namen, unter denen der Client (015: Datenansichten, Navigationsseiten) die Werte verwendet
        AccountCode = accountCode,
        AccountName = accountName,
    }
    #endregion
}
