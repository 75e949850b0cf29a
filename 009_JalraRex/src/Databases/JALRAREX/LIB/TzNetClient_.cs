/*
 * Builds the detail view of one chart-of-accounts tree item for the current client: it reads the
 * item by ID from the input table, checks it against the database, and fills the output data set
 * with its balances and the lookup tables the view needs. Control runs in three stages: load and
 * validate the item row, branch on its tree item type to compute balance figures and fetch
 * type-specific tables, then add the shared Compare, Settings, item, Balance and report tables. A
 * single TzDBManager is reused for every query, each time getting a new table and select filter.
 * Any step that does not return OK ends the method with that error, and tables already added to
 * ds_out stay there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography;
using System.ServiceModel;
using JalraRex.API;
using JalraRex.API.MemberData;
using JalraRex.API.MemberData.ProductNode;
using JalraRex.API.MemberData.SalesReturn;
using JalraRex.API.Total;
using JalraRex.CommandManagement;
using JalraRex.DataAccessExtensions;
using JalraRex.SetCommandCustomTasks;
using JalraRex.SLIB_Extensions;
using JalraRex.SqlQueries.Posting;
using JalraRex.SqlQueries.TransactionCommon;
using JalraRex.ObbenixESB;
using IxtaVik;
using static MiscExtensions.RecordExtender;
using static SLIB.SLIB_Common;
using static JalraRex.CommonFunctions;
using static JalraRex.TzIntegrationCommon;
using static JalraRex.WebAppManagement;
using TConfirmChangeProjectSetup = JalraRex.SetCommandCustomTasks.TConfirmChangeProjectSetup;
using TAktuelleErfassung = JalraRex.SetCommandCustomTasks.TAktuelleErfassung;

namespace JalraRex
{
    public partial class TzNetClient
    {
        /// <summary>
        /// Input table: [COATreeViewTableName] (INT coaTreeViewID, BIT withElements)
        /// 
        /// Output tables: [COATreeViewTableName], COATreeView2, MasterAccount, Compare, Settings, Balance and the report list
        /// </summary>
        /// <returns>TzCommandError</returns>
        internal TzCommandError bllGetCOATreeItem()
        {
            // Holds the result of each database or validation step; any value other than OK is
            // returned at once unchanged.
            TzCommandError CmdErr = TzCommandError.OK;

            TzTable ecTable = TzTable.COATreeView;
            string parTableName = TzTableProvider.Instance.GetTableName(ecTable);

            // The input must carry the COA tree view table with a coaTreeViewID int column and a
            // withElements bool column; the count 1 goes with those pairs, and only Rows[0] is
            // read below.
            if ((CmdErr = CheckOnInputValues(ds_in, parTableName, 1, new object[] { "coaTreeViewID", typeof(int), "withElements", typeof(bool) })) != TzCommandError.OK)
                return CmdErr;

            DataTable dtInputTable = ds_in.Tables[parTableName];
            // Wraps the first input row so it serves both as the search key and, after Import
            // below, as the holder of the item's database values.
            TzDataRow parSearchCOATreeViewRow = new TzDataRow(dtInputTable.Rows[0]);

            // Unboxing with a direct cast means a DBNull in withElements throws instead of being
            // read as false.
            bool bolWithElements = (bool)dtInputTable.Rows[0]["withElements"];

            // One manager serves every query in this method; each later query sets its Table and
            // select filter again before adding its own criteria.
            TzDBManager dbmCOATreeView = new TzDBManager(this, ecTable);
            dbmCOATreeView.SelFlt = dbmCOATreeView.SelFlt.All;
            // These joined columns are needed later: ClientID feeds the ownership check and
            // IsCostCenterType decides whether the AccountType branch adds a MasterAccount table.
            dbmCOATreeView.FrnFlt = dbmCOATreeView.FrnFlt.Empty | TzCOATreeViewFrnFilter.AccountName | TzCOATreeViewFrnFilter.IsCostCenterType
                | TzCOATreeViewFrnFilter.ClientID | TzCOATreeViewFrnFilter.TreeItemTypeName;

            dbmCOATreeView.Criteria.Add(TzCOATreeViewFilter.COATreeItemID, TzSQLOperator.EqualTo, parSearchCOATreeViewRow[
                TzCOATreeViewFilter.COATreeItemID].IntValue);


            if ((CmdErr = dbmCOATreeView.dbSelect(out DataTable coaViewTable)) != TzCommandError.OK)
                return CmdErr;

            // Exactly one matching row is required; no match or several matches both give
            // UnknownError.
            if (coaViewTable == null || coaViewTable.Rows.Count != 1)
                return TzCommandError.UnknownError;

            // Merges the selected database row into the search row, so the compare IDs, account ID
            // and tree item type read from here on come from the database, not from the caller's
            // input.
            parSearchCOATreeViewRow.Import(coaViewTable.Rows[0], bolImportAllFields: false);


            // With withElements set, every tree row that shares the item's CompareAccountID and
            // CompareCostCenterLicID is returned too, sorted by OrderBy.
            if (bolWithElements)
            {
                dbmCOATreeView.Table = ecTable;
                dbmCOATreeView.SelFlt = dbmCOATreeView.SelFlt.All;
                dbmCOATreeView.Criteria.Add(TzCOATreeViewFilter.CompareAccountID, TzSQLOperator.EqualTo, parSearchCOATreeViewRow[
                    TzCOATreeViewFilter.CompareAccountID].IntValue);
                dbmCOATreeView.Criteria.Add(TzCOATreeViewFilter.CompareCostCenterLicID, TzSQLOperator.EqualTo, parSearchCOATreeViewRow[
                    TzCOATreeViewFilter.CompareCostCenterLicID].IntValue);

                dbmCOATreeView.Order.Add(TzCOATreeViewFilter.OrderBy);

                if ((CmdErr = dbmCOATreeView.dbSelect(out DataTable coaViewTable2)) != TzCommandError.OK)
                    return CmdErr;

                // Renamed so it does not clash with the main COA tree view table, which is also
                // added to the output later.
                coaViewTable2.TableName = "COATreeView2";

                AddOutTable(coaViewTable2);
            }


            // The item must belong to the session's client and both compare IDs must be positive;
            // a CompareAccountID of 0, for example, gives UnknownError.
            if (parSearchCOATreeViewRow[TzCOATreeViewFrnFilter.ClientID].IntValue != ClientID ||
                parSearchCOATreeViewRow[TzCOATreeViewFilter.CompareAccountID].IntValue <= 0 ||
                parSearchCOATreeViewRow[TzCOATreeViewFilter.CompareCostCenterLicID].IntValue <= 0)
                return TzCommandError.UnknownError;


            // The stored item type picks the branch below; a value that matches no case falls to
            // default and gives UnknownError.
            TzTreeItemType itemType = (TzTreeItemType)parSearchCOATreeViewRow[TzCOATreeViewFilter.CompareTreeItemType].IntValue;

            // coatbl collects the figures exported at the end as the Balance table; settings is
            // exported as Settings, and only the AccountType branch sets a value on it.
            TzCOABalanceTable coatbl = new TzCOABalanceTable();
            TzCOATreeViewSettingsConfig settings = new TzCOATreeViewSettingsConfig();
            switch (itemType)
            {
                case TzTreeItemType.AccountType:
                    // Each branch first checks select rights on its own access area and returns
                    // AccessNotPermitted if they are missing.
                    if (!Access(TzAccessArea.ch_AccountType, TzAccessMethod.mtSelect))
                        return TzCommandError.AccessNotPermitted;

                    dbmCOATreeView.Table = TzTable.Account;
                    dbmCOATreeView.SelFlt = dbmCOATreeView.SelFlt.All;
                    dbmCOATreeView.FrnFlt = dbmCOATreeView.FrnFlt.Empty | TzAccountFrnFilter.AccountGroupName
                        | TzAccountFrnFilter.CostCenterLicName | TzAccountFrnFilter.AccountTypeName;

                    dbmCOATreeView.Criteria.Add(TzAccountFilter.AccountID, TzSQLOperator.EqualTo, parSearchCOATreeViewRow[
                        TzCOATreeViewFilter.AccountID].IntValue);
                    // The current fiscal year goes to the account query as a parameter; the
                    // balance and balanceFC columns are read from this result.
                    dbmCOATreeView.SetParam(TzFieldParam.FiscalYearID, FiscalYearID);


                    if ((CmdErr = dbmCOATreeView.dbSelect(out DataTable accountViewTable)) != TzCommandError.OK)
                        return CmdErr;

                    if (accountViewTable == null || accountViewTable.Rows.Count != 1)
                        return TzCommandError.UnknownError;

                    // Accounts flagged noAccBalance need the additional account-balance select
                    // right before their figures are returned.
                    if ((bool)accountViewTable.Rows[0]["noAccBalance"] && !Access(TzAccessArea.ch_AccountBalance, TzAccessMethod.mtSelect))
                        return TzCommandError.AccessNotPermitted;

                    coatbl.Balance = Convert.ToDecimal(accountViewTable.Rows[0]["balance"]);
                    coatbl.BalanceFC = Convert.ToDecimal(accountViewTable.Rows[0]["balanceFC"]);

                    dbmCOATreeView.Table = TzTable.Balance;
                    // Fetches the account's per-year balance row for the current fiscal year,
                    // including the result carry-forward amounts used further down.
                    dbmCOATreeView.SelFlt = dbmCOATreeView.SelFlt.Empty | TzBalanceFilter.amountDebit | TzBalanceFilter.amountCredit |
                        TzBalanceFilter.amountDebitFC | TzBalanceFilter.amountCreditFC | TzBalanceFilter.numDebit | TzBalanceFilter.numCredit | TzBalanceFilter.costCenterIdLICFID | TzBalanceFilter.costCenterLICFID |
                        TzBalanceFilter.resultCFDebitAmount | TzBalanceFilter.resultCFCreditAmount;

                    dbmCOATreeView.Criteria.Add(TzBalanceFilter.FiscalYearID, TzSQLOperator.EqualTo, FiscalYearID);
                    dbmCOATreeView.Criteria.Add(TzBalanceFilter.AccountFID, TzSQLOperator.EqualTo,
                        parSearchCOATreeViewRow[TzCOATreeViewFilter.AccountID].IntValue);


                    if ((CmdErr = dbmCOATreeView.dbSelect(out DataTable accountBalanceTable)) != TzCommandError.OK)
                        return CmdErr;

                    // pyBalanceRow keeps the first current-year balance row and boyBalanceRow the
                    // first previous-year row; either stays null when its query finds nothing,
                    // which skips the carry-forward calculation below.
                    DataRow pyBalanceRow = null;
                    DataRow boyBalanceRow = null;

                    // With no current-year balance row, the debit, credit and count fields and
                    // StartingBalance keep their default values.
                    if (accountBalanceTable.Rows.Count != 0)
                    {
                        pyBalanceRow = accountBalanceTable.Rows[0];

                        coatbl.AmountDebit = Convert.ToDecimal(accountBalanceTable.Rows[0]["amountDebit"]);
                        coatbl.AmountCredit = Convert.ToDecimal(accountBalanceTable.Rows[0]["amountCredit"]);
                        coatbl.NumDebit = (int)accountBalanceTable.Rows[0]["numDebit"];
                        coatbl.NumCredit = (int)accountBalanceTable.Rows[0]["numCredit"];
                        // NumBalance is the total of both current-year counts and is set before
                        // the previous-year subtraction below, so it is never reduced by it; 12
                        // debit and 5 credit postings give 17.
                        coatbl.NumBalance = ((int)accountBalanceTable.Rows[0]["numDebit"] + (int)accountBalanceTable.Rows[0]["numCredit"]);



                        coatbl.StartingBalance = Convert.ToDecimal(accountViewTable.Rows[0]["startingBalance"]);

                        TzAccountTypeEnum parAccTypeFID = (TzAccountTypeEnum)(int)accountViewTable.Rows[0]["accTypeFID"];
                        // For OBA and PBA accounts with a separate previous year, previous-year
                        // totals are subtracted: 1,000 current debit minus 400 previous debit
                        // leaves AmountDebit at 600.
                        if (parAccTypeFID == TzAccountTypeEnum.OBA || parAccTypeFID == TzAccountTypeEnum.PBA)
                        {
                            // When the previous fiscal year ID equals the current one there is no
                            // separate prior year, and no subtraction is made.
                            if (PreviousFiscalYearID != FiscalYearID)
                            {
                                dbmCOATreeView.Table = TzTable.Balance;
                                dbmCOATreeView.SelFlt = dbmCOATreeView.SelFlt.Empty | TzBalanceFilter.amountDebit | TzBalanceFilter.amountCredit |
                                    TzBalanceFilter.amountDebitFC | TzBalanceFilter.amountCreditFC | TzBalanceFilter.numDebit | TzBalanceFilter.numCredit | TzBalanceFilter.costCenterIdLICFID | TzBalanceFilter.costCenterLICFID;

                                dbmCOATreeView.Criteria.Add(TzBalanceFilter.FiscalYearID, TzSQLOperator.EqualTo, PreviousFiscalYearID);
                                dbmCOATreeView.Criteria.Add(TzBalanceFilter.AccountFID, TzSQLOperator.EqualTo,
                                    parSearchCOATreeViewRow[TzCOATreeViewFilter.AccountID].IntValue);

                                // Reuses the variable for the previous-year result; pyBalanceRow
                                // still refers to the row from the earlier table, so it stays
                                // valid.
                                if ((CmdErr = dbmCOATreeView.dbSelect(out accountBalanceTable)) != TzCommandError.OK)
                                    return CmdErr;

                                if (accountBalanceTable.Rows.Count != 0)
                                {
                                    boyBalanceRow = accountBalanceTable.Rows[0];

                                    coatbl.AmountDebit -= Convert.ToDecimal(accountBalanceTable.Rows[0]["amountDebit"]);
                                    coatbl.AmountCredit -= Convert.ToDecimal(accountBalanceTable.Rows[0]["amountCredit"]);
                                    // Counts are converted with Convert.ToInt32 here, while the
                                    // current-year counts above are unboxed with a direct int
                                    // cast.
                                    coatbl.NumDebit -= Convert.ToInt32(accountBalanceTable.Rows[0]["numDebit"]);
                                    coatbl.NumCredit -= Convert.ToInt32(accountBalanceTable.Rows[0]["numCredit"]);
                                }
                            }
                        }
                    }

                    // Get BOY
                    dbmCOATreeView.Table = TzTable.Account;
                    // Reads the account's starting balances with the fiscal year parameter set to
                    // the previous year, for the prior-year figures.
                    dbmCOATreeView.SelFlt = dbmCOATreeView.SelFlt.Empty | TzAccountFilter.STARTINGBALANCE | TzAccountFilter.STARTINGBALANCEFC;
                    dbmCOATreeView.FrnFlt = dbmCOATreeView.FrnFlt.Empty | TzAccountFrnFilter.AccountGroupName | TzAccountFrnFilter.CostCenterLicName;

                    dbmCOATreeView.Criteria.Add(TzAccountFilter.AccountID, TzSQLOperator.EqualTo, parSearchCOATreeViewRow[
                        TzCOATreeViewFilter.AccountID].IntValue);
                    dbmCOATreeView.SetParam(TzFieldParam.FiscalYearID, PreviousFiscalYearID);


                    if ((CmdErr = dbmCOATreeView.dbSelect(out DataTable accountBOYTable)) != TzCommandError.OK)
                        return CmdErr;

                    // A missing or ambiguous account here gives ItemNotFound rather than the
                    // UnknownError used by the other row checks.
                    if (accountBOYTable == null || accountBOYTable.Rows.Count != 1)
                        return TzCommandError.ItemNotFound;

                    // With a separate previous year, BalancePY is that year's balance, and a
                    // carry-forward is computed only for account types other than RTA and NTA when
                    // both balance rows were found.
                    if (PreviousFiscalYearID != FiscalYearID)
                    {
                        TzAccountTypeEnum parAccTypeFID = (TzAccountTypeEnum)(int)accountViewTable.Rows[0]["accTypeFID"];
                        coatbl.BalancePY = (decimal)accountBOYTable.Rows[0]["balance"];
                        if (parAccTypeFID != TzAccountTypeEnum.RTA && parAccTypeFID != TzAccountTypeEnum.NTA && boyBalanceRow != null && pyBalanceRow != null)
                        {
                            // Each side adds the previous-year amount to the current row's result
                            // carry-forward amount; previous debit 700 plus carry-forward debit
                            // 200 gives deb 900.
                            decimal deb = (decimal)boyBalanceRow["amountDebit"] + (decimal)pyBalanceRow["resultCFDebitAmount"];
                            decimal crd = (decimal)boyBalanceRow["amountCredit"] + (decimal)pyBalanceRow["resultCFCreditAmount"];
                            decimal debFC = (decimal)boyBalanceRow["amountDebitFC"] + (decimal)pyBalanceRow["resultCFDebitAmount"];
                            decimal crdFC = (decimal)boyBalanceRow["amountCreditFC"] + (decimal)pyBalanceRow["resultCFCreditAmount"];

                            // OBA accounts take debit minus credit plus starting balance, the
                            // others credit minus debit plus starting balance; deb 900, crd 300
                            // and starting balance 100 give 700 for OBA and -500 otherwise.
                            if (parAccTypeFID == TzAccountTypeEnum.OBA)
                            {
                                coatbl.BalanceCF = deb - crd + (decimal)accountViewTable.Rows[0]["startingBalance"];
                                coatbl.BalanceCFFC = debFC - crdFC + (decimal)accountViewTable.Rows[0]["startingBalanceFC"];
                            }
                            else
                            {
                                coatbl.BalanceCF = crd - deb + (decimal)accountViewTable.Rows[0]["startingBalance"];
                                coatbl.BalanceCFFC = crdFC - debFC + (decimal)accountViewTable.Rows[0]["startingBalanceFC"];
                            }
                        }
                    }
                    else
                        coatbl.BalancePY = (decimal)accountBOYTable.Rows[0]["startingBalance"];

                    bool ismodifiable_account = false;

                    DataTable foo = null;
                    // Checks posting use for this single account; the flag comes back by reference
                    // and is stored negated as settings.isModifiable.
                    ArrayList foo2 = new ArrayList() { parSearchCOATreeViewRow[TzCOATreeViewFilter.AccountID].IntValue };
                    if ((CmdErr = JalraRex.SqlQueries.TransactionCommon.Posting.dbIsAccountsUsedInPostings(this, ref foo, ref ismodifiable_account, foo2, string.Empty)) != TzCommandError.OK)
                        return CmdErr;

                    settings.isModifiable = !ismodifiable_account;


                    // Get Budget
                    dbmCOATreeView.Table = TzTable.Budget;
                    // Reads the budget headers of the current fiscal year sorted by budget name;
                    // only the first header found is used.
                    dbmCOATreeView.SelFlt = dbmCOATreeView.SelFlt.Empty | TzBudgetFilter.budgetID;
                    dbmCOATreeView.Criteria.Add(TzBudgetFilter.FiscalYearID, TzSQLOperator.EqualTo, FiscalYearID);

                    dbmCOATreeView.Order.Add(TzBudgetFrnFilter.budgetName);


                    if ((CmdErr = dbmCOATreeView.dbSelect(out DataTable budgetHeaderTable)) != TzCommandError.OK)
                        return CmdErr;

                    // With no budget in the current year, coatbl.Budget keeps its default value.
                    if (budgetHeaderTable.Rows.Count > 0)
                    {
                        dbmCOATreeView.Table = TzTable.BudgetPeriod;
                        dbmCOATreeView.SelFlt = dbmCOATreeView.SelFlt.Empty | TzBudgetPeriodFilter.amount;

                        dbmCOATreeView.Criteria.Add(TzBudgetPeriodFilter.budgetID, TzSQLOperator.EqualTo, (int)budgetHeaderTable.Rows[0]["budgetID"]);
                        dbmCOATreeView.Criteria.Add(TzBudgetPeriodFilter.AccountID, TzSQLOperator.EqualTo,
                            parSearchCOATreeViewRow[TzCOATreeViewFilter.AccountID].IntValue);


                        if ((CmdErr = dbmCOATreeView.dbSelect(out DataTable budgetPeriodTable)) != TzCommandError.OK)
                            return CmdErr;

                        // Adds every period amount of this account in that budget to
                        // coatbl.Budget; periods of 100, 250 and 50 add 400.
                        foreach (DataRow row in budgetPeriodTable.Rows)
                            coatbl.Budget += (decimal)row["amount"];
                    }


                    // Only items that are not of cost-center type get a MasterAccount table here;
                    // dbSelectAAA gets false, while the TreeGroupAcc branch passes true.
                    if (!parSearchCOATreeViewRow[TzCOATreeViewFrnFilter.IsCostCenterType].BooleanValue)
                    {
                        DataTable masterRow = null;
                        // Get Master
                        if ((CmdErr = dbSelectAAA(ref masterRow, false, parSearchCOATreeViewRow[TzCOATreeViewFilter.CompareCostCenterLicID].IntValue, parSearchCOATreeViewRow[
                            TzCOATreeViewFilter.CompareAccountID].IntValue, parSearchCOATreeViewRow[TzCOATreeViewFilter.AccountID].IntValue)) != TzCommandError.OK)
                            return CmdErr;

                        masterRow.TableName = "MasterAccount";
                        // Added straight to ds_out under the fixed name MasterAccount instead of
                        // through AddOutTable.
                        ds_out.Tables.Add(masterRow);
                    }

                    dbmCOATreeView.Table = TzTable.Currency;
                    dbmCOATreeView.SelFlt = dbmCOATreeView.SelFlt.Empty | TzCurrencyFilter.currencyID | TzCurrencyFilter.currencyCode | TzCurrencyFilter.currencyName;
                    dbmCOATreeView.Criteria.Add(TzCurrencyFilter.ClientID, TzSQLOperator.EqualTo, ClientID);
                    dbmCOATreeView.Order.Add(TzCurrencyFilter.currencyCode);


                    if ((CmdErr = dbmCOATreeView.dbSelect(out DataTable clientCurrencyTable)) != TzCommandError.OK)
                        return CmdErr;

                    DataTable costCenterTable = null;
                    // Cost centers are fetched for the single cost center of the account; the int
                    // cast needs a non-null costCenterFID.
                    if ((CmdErr = GetCostCenterTable(true, new List<int>() { (int)accountViewTable.Rows[0]["costCenterFID"] }, null, false, true,
                        ref costCenterTable)) != TzCommandError.OK)
                        return CmdErr;

                    dbmCOATreeView.Table = TzTable.VAT;
                    dbmCOATreeView.SelFlt = dbmCOATreeView.SelFlt.Empty | TzVATFilter.VATID | TzVATFilter.vatCode;

                    dbmCOATreeView.Criteria.Add(TzVATFilter.ClientID, TzSQLOperator.EqualTo, ClientID);
                    dbmCOATreeView.Order.Add(TzVATFilter.vatCode);


                    if ((CmdErr = dbmCOATreeView.dbSelect(out DataTable vatTable)) != TzCommandError.OK)
                        return CmdErr;


                    // The account area is looked up with CompareCostCenterLicID as its ID and must
                    // match exactly one row.
                    dbmCOATreeView.Table = TzTable.AccArea;
                    dbmCOATreeView.SelFlt = dbmCOATreeView.SelFlt.Empty | TzAccountAreaFilter.balanceOrNominal;
                    dbmCOATreeView.Criteria.Add(TzAccountAreaFilter.AccAreaID, TzSQLOperator.EqualTo, parSearchCOATreeViewRow[
                        TzCOATreeViewFilter.CompareCostCenterLicID].IntValue);

                    if ((CmdErr = dbmCOATreeView.dbSelect(out DataTable accAreaTable)) != TzCommandError.OK)
                        return CmdErr;

                    if (accAreaTable == null || accAreaTable.Rows.Count != 1)
                        return TzCommandError.UnknownError;

                    ArrayList parAccountType = new ArrayList();
                    // balanceOrNominal decides which account types are offered: true gives OBA and
                    // PBA, false gives RTA and NTA.
                    if ((bool)accAreaTable.Rows[0]["balanceOrNominal"])
                    {
                        parAccountType.Add((int)TzAccountTypeEnum.OBA);
                        parAccountType.Add((int)TzAccountTypeEnum.PBA);
                    }
                    else
                    {
                        parAccountType.Add((int)TzAccountTypeEnum.RTA);
                        parAccountType.Add((int)TzAccountTypeEnum.NTA);
                    }

                    dbmCOATreeView.Table = TzTable.AccountType;
                    dbmCOATreeView.SelFlt = dbmCOATreeView.SelFlt.All;
                    dbmCOATreeView.FrnFlt = dbmCOATreeView.FrnFlt.Empty | TzAccountTypeFrnFilter.FLD_NAME;

                    dbmCOATreeView.Criteria.Add(TzAccountTypeFilter.AccTypeID, TzSQLOperator.InList, parAccountType);

                    if ((CmdErr = dbmCOATreeView.dbSelect(out DataTable accAccTypeTable)) != TzCommandError.OK)
                        return CmdErr;

                    // These names are what the output tables are called; the account view and
                    // currency tables keep the names the query gave them.
                    costCenterTable.TableName = "Costcenter";
                    vatTable.TableName = "VATCode";
                    accAccTypeTable.TableName = "AccountType";

                    // A null currency table stops the branch with UnknownError before any of the
                    // five tables below is added.
                    if (clientCurrencyTable == null)
                        return TzCommandError.UnknownError;

                    AddOutTable(clientCurrencyTable);
                    AddOutTable(costCenterTable);
                    AddOutTable(vatTable);
                    AddOutTable(accAccTypeTable);
                    AddOutTable(accountViewTable);
                    break;


                // COACategory, TreeGroup and Explosion items let COAItemManager, rooted at the
                // item's ID, supply only Balance and BalancePY.
                case TzTreeItemType.COACategory:
                    if (!Access(TzAccessArea.ch_COACategory, TzAccessMethod.mtSelect))
                        return TzCommandError.AccessNotPermitted;

                    COAItemManager parManager = new COAItemManager(this);
                    if ((CmdErr = parManager.SetRootItem(parSearchCOATreeViewRow.ID)) != TzCommandError.OK)
                        return CmdErr;

                    coatbl.Balance = parManager.Balance;
                    coatbl.BalancePY = parManager.BalancePY;

                    break;


                case TzTreeItemType.TreeGroup:
                    if (!Access(TzAccessArea.ch_TreeGroup, TzAccessMethod.mtSelect))
                        return TzCommandError.AccessNotPermitted;

                    parManager = new COAItemManager(this);
                    if ((CmdErr = parManager.SetRootItem(parSearchCOATreeViewRow.ID)) != TzCommandError.OK)
                        return CmdErr;

                    coatbl.Balance = parManager.Balance;
                    coatbl.BalancePY = parManager.BalancePY;

                    break;


                // Braces give this case its own scope for the local tables it declares.
                case TzTreeItemType.TreeGroupAcc:
                    {
                        if (!Access(TzAccessArea.ch_TreeGroupAcc, TzAccessMethod.mtSelect))
                            return TzCommandError.AccessNotPermitted;

                        dbmCOATreeView.Table = TzTable.Account;
                        dbmCOATreeView.SelFlt = dbmCOATreeView.SelFlt.Empty;
                        dbmCOATreeView.FrnFlt = dbmCOATreeView.FrnFlt.Empty | TzAccountFrnFilter.AccountGroupName
                            | TzAccountFrnFilter.CostCenterLicName | TzAccountFrnFilter.AccountTypeName;

                        dbmCOATreeView.Criteria.Add(TzAccountFilter.AccountID, TzSQLOperator.EqualTo, parSearchCOATreeViewRow[
                            TzCOATreeViewFilter.AccountID].IntValue);
                        dbmCOATreeView.SetParam(TzFieldParam.FiscalYearID, FiscalYearID);


                        if ((CmdErr = dbmCOATreeView.dbSelect(out DataTable groupAccountTable)) != TzCommandError.OK)
                            return CmdErr;

                        if (groupAccountTable == null || groupAccountTable.Rows.Count != 1)
                            return TzCommandError.UnknownError;

                        if ((bool)groupAccountTable.Rows[0]["noAccBalance"] && !Access(TzAccessArea.ch_AccountBalance, TzAccessMethod.mtSelect))
                            return TzCommandError.AccessNotPermitted;

                        // The group account's balances are returned with the sign flipped: a
                        // stored balance of 250 becomes -250.
                        coatbl.Balance = (decimal)(-1.0) * Convert.ToDecimal(groupAccountTable.Rows[0]["balance"]);
                        coatbl.BalanceFC = (decimal)(-1.0) * Convert.ToDecimal(groupAccountTable.Rows[0]["balanceFC"]);

                        DataTable groupMasterTable = null;
                        // Get Master
                        if ((CmdErr = dbSelectAAA(ref groupMasterTable, true, parSearchCOATreeViewRow[TzCOATreeViewFilter.CompareCostCenterLicID].IntValue, parSearchCOATreeViewRow[
                            TzCOATreeViewFilter.CompareAccountID].IntValue, parSearchCOATreeViewRow[TzCOATreeViewFilter.AccountID].IntValue)) != TzCommandError.OK)
                            return CmdErr;

                        groupMasterTable.TableName = "MasterAccount";
                        ds_out.Tables.Add(groupMasterTable);

                        break;
                    }


                // Chamber items need only the access check; they get no balances and later skip
                // the Compare table and the report list.
                case TzTreeItemType.Chamber:
                    if (!Access(TzAccessArea.ch_Chamber, TzAccessMethod.mtSelect))
                        return TzCommandError.AccessNotPermitted;

                    break;


                case TzTreeItemType.Explosion:
                    if (!Access(TzAccessArea.ch_Explosion, TzAccessMethod.mtSelect))
                        return TzCommandError.AccessNotPermitted;

                    parManager = new COAItemManager(this);
                    if ((CmdErr = parManager.SetRootItem(parSearchCOATreeViewRow.ID)) != TzCommandError.OK)
                        return CmdErr;

                    coatbl.Balance = parManager.Balance;
                    coatbl.BalancePY = parManager.BalancePY;

                    break;

                // Relation items report the account balance without a sign change.
                case TzTreeItemType.Relation:
                    {
                        if (!Access(TzAccessArea.ch_Relation, TzAccessMethod.mtSelect))
                            return TzCommandError.AccessNotPermitted;

                        dbmCOATreeView.Table = TzTable.Account;
                        dbmCOATreeView.SelFlt = dbmCOATreeView.SelFlt.Empty;
                        dbmCOATreeView.FrnFlt = dbmCOATreeView.FrnFlt.Empty | TzAccountFrnFilter.AccountGroupName
                            | TzAccountFrnFilter.CostCenterLicName | TzAccountFrnFilter.AccountTypeName;

                        dbmCOATreeView.Criteria.Add(TzAccountFilter.AccountID, TzSQLOperator.EqualTo, parSearchCOATreeViewRow[
                            TzCOATreeViewFilter.AccountID].IntValue);
                        dbmCOATreeView.SetParam(TzFieldParam.FiscalYearID, FiscalYearID);

                        if ((CmdErr = dbmCOATreeView.dbSelect(out DataTable relationAccountTable)) != TzCommandError.OK)
                            return CmdErr;

                        if (relationAccountTable == null || relationAccountTable.Rows.Count != 1)
                            return TzCommandError.UnknownError;

                        if ((bool)relationAccountTable.Rows[0]["noAccBalance"] && !Access(TzAccessArea.ch_AccountBalance, TzAccessMethod.mtSelect))
                            return TzCommandError.AccessNotPermitted;

                        coatbl.Balance = Convert.ToDecimal(relationAccountTable.Rows[0]["balance"]);
                        coatbl.BalanceFC = Convert.ToDecimal(relationAccountTable.Rows[0]["balanceFC"]);

                        // The Relation branch builds MasterAccount from the tree rows of type
                        // AccountType under the same compare IDs, not from dbSelectAAA.
                        dbmCOATreeView.Table = ecTable;
                        dbmCOATreeView.SelFlt = dbmCOATreeView.SelFlt.Empty | TzCOATreeViewFilter.AccountID | TzCOATreeViewFilter.OrderBy | TzCOATreeViewFilter.TreeItemName;
                        dbmCOATreeView.Criteria.Add(TzCOATreeViewFilter.CompareAccountID, TzSQLOperator.EqualTo, parSearchCOATreeViewRow[
                            TzCOATreeViewFilter.CompareAccountID].IntValue);
                        dbmCOATreeView.Criteria.Add(TzCOATreeViewFilter.CompareCostCenterLicID, TzSQLOperator.EqualTo, parSearchCOATreeViewRow[
                            TzCOATreeViewFilter.CompareCostCenterLicID].IntValue);
                        dbmCOATreeView.Criteria.Add(TzCOATreeViewFilter.CompareTreeItemType, TzSQLOperator.EqualTo, (byte)TzTreeItemType.AccountType);

                        if ((CmdErr = dbmCOATreeView.dbSelect(out DataTable relationMasterTable)) != TzCommandError.OK)
                            return CmdErr;

                        relationMasterTable.TableName = "MasterAccount";
                        ds_out.Tables.Add(relationMasterTable);

                        break;
                    }

                default:
                    return TzCommandError.UnknownError;
            } // switch


            // Compare lists the sibling tree items under the same compare account and cost center,
            // excluding Chamber rows, sorted by OrderBy descending.
            if (itemType != TzTreeItemType.Chamber)
            {
                dbmCOATreeView.Table = ecTable;
                dbmCOATreeView.SelFlt = dbmCOATreeView.SelFlt.Empty | TzCOATreeViewFilter.COATreeItemID | TzCOATreeViewFilter.OrderBy | TzCOATreeViewFilter.TreeItemName;
                dbmCOATreeView.Criteria.Add(TzCOATreeViewFilter.CompareAccountID, TzSQLOperator.EqualTo, parSearchCOATreeViewRow[
                    TzCOATreeViewFilter.CompareAccountID].IntValue);
                dbmCOATreeView.Criteria.Add(TzCOATreeViewFilter.CompareCostCenterLicID, TzSQLOperator.EqualTo, parSearchCOATreeViewRow[
                    TzCOATreeViewFilter.CompareCostCenterLicID].IntValue);
                dbmCOATreeView.Criteria.Add(TzCOATreeViewFilter.CompareTreeItemType, TzSQLOperator.NotEqualTo, (byte)TzTreeItemType.Chamber);
                dbmCOATreeView.Order.Add(TzCOATreeViewFilter.OrderBy, IxtaVik.SortOrder.Descending);


                if ((CmdErr = dbmCOATreeView.dbSelect(out DataTable compareTable)) != TzCommandError.OK)
                    return CmdErr;

                compareTable.TableName = "Compare";
                ds_out.Tables.Add(compareTable);
            }


            // For every type except AccountType, isModifiable keeps the default of a new settings
            // object.
            DataTable settingsTable = TzConfigManager.Serialize(settings, "Settings");
            ds_out.Tables.Add(settingsTable);

            // Exports the search row, which since Import holds the item's database values rather
            // than only the input ID.
            ds_out.Tables.Add(parSearchCOATreeViewRow.ExportToDataTable());

            DataTable balanceTable = coatbl.Export();
            balanceTable.TableName = "Balance";
            ds_out.Tables.Add(balanceTable);

            // The report list offers only COAView reports of the Views group for the current
            // client, fiscal year, VAT period and report language, excluding groups and types the
            // session may not use.
            if (itemType != TzTreeItemType.Chamber)
            {
                DataTable reportTable = null;
                if ((CmdErr = TzReportsManager.SelectReportList(this, true, dbmCOATreeView, TzReportGroup.Views,
                    new TzReportType[] { TzReportType.COAView }, ClientID, FiscalYearID, VatPeriodID, RepLanguageID,
                    TzReportHelper.GetNotAllowedGroups(this), TzReportHelper.GetNotAllowedTypes(this), ref reportTable, false, null)) != TzCommandError.OK)
                    return CmdErr;


                AddOutTable(reportTable);
            }

            // These five item types also get the assignment fields and the client lookup tables;
            // Chamber and Relation do not.
            if (itemType == TzTreeItemType.AccountType || itemType == TzTreeItemType.COACategory || itemType == TzTreeItemType.Explosion
                || itemType == TzTreeItemType.TreeGroup || itemType == TzTreeItemType.TreeGroupAcc)
            {
                DataTable viewFieldsTable = null;
                dbmCOATreeView.Table = TzTable.Assignment;
                dbmCOATreeView.SelFlt = dbmCOATreeView.SelFlt.Empty | TzAssignmentFilter.COAViewTitle |
                    TzAssignmentFilter.COAViewField | TzAssignmentFilter.FiscalYearID | TzAssignmentFilter.ClientID | TzAssignmentFilter.LocationID;

                // Assignments are selected by the item's primary key, which PKey.Value must
                // supply.
                dbmCOATreeView.Criteria.Add(TzAssignmentFilter.COATreeItemID, TzSQLOperator.EqualTo, parSearchCOATreeViewRow.PKey.Value);

                if ((CmdErr = dbmCOATreeView.dbSelect(out viewFieldsTable)) != TzCommandError.OK)
                    return CmdErr;

                DataTable partnerTable = null;
                dbmCOATreeView.Table = TzTable.Partner;
                dbmCOATreeView.SelFlt = dbmCOATreeView.SelFlt.Empty | TzPartnerFilter.dicNr | TzPartnerFilter.debtorNr | TzPartnerFilter.creditorNr | TzPartnerFilter.partnerID;
                dbmCOATreeView.Criteria.Add(TzPartnerFilter.ClientID, TzSQLOperator.EqualTo, ClientID);
                if ((CmdErr = dbmCOATreeView.dbSelect(out partnerTable)) != TzCommandError.OK)
                    return CmdErr;

                DataTable depreciationTable = null;
                dbmCOATreeView.Table = TzTable.Depreciation;
                dbmCOATreeView.SelFlt = dbmCOATreeView.SelFlt.Empty | TzDepreciationFilter.depreciationCode | TzDepreciationFilter.depreciationName | TzDepreciationFilter.depreciationID;
                dbmCOATreeView.Criteria.Add(TzDepreciationFilter.ClientID, TzSQLOperator.EqualTo, ClientID);
                if ((CmdErr = dbmCOATreeView.dbSelect(out depreciationTable)) != TzCommandError.OK)
                    return CmdErr;

                DataTable interestTable = null;
                dbmCOATreeView.Table = TzTable.Interest;
                dbmCOATreeView.SelFlt = dbmCOATreeView.SelFlt.Empty | TzInterestFilter.interestroundingTXT | TzInterestFilter.interestroundingID;
                dbmCOATreeView.Criteria.Add(TzInterestFilter.ClientID, TzSQLOperator.EqualTo, ClientID);
                if ((CmdErr = dbmCOATreeView.dbSelect(out interestTable)) != TzCommandError.OK)
                    return CmdErr;

                DataTable liquidityGroupTable = null;
                // No client criterion is added to this query, unlike the partner, depreciation and
                // interest queries above.
                dbmCOATreeView.Table = TzTable.LiquidityGroupType;
                dbmCOATreeView.SelFlt = dbmCOATreeView.SelFlt.Empty | TzLiquidityGroupTypeFilter.liquiditTypeID;
                dbmCOATreeView.FrnFlt = dbmCOATreeView.FrnFlt.Empty | TzLiquidityGroupTypeFrnFilter.liquidityTypeName;
                if ((CmdErr = dbmCOATreeView.dbSelect(out liquidityGroupTable)) != TzCommandError.OK)
                    return CmdErr;

                AddOutTable(viewFieldsTable);
                AddOutTable(partnerTable);
                AddOutTable(depreciationTable);
                AddOutTable(interestTable);
                AddOutTable(liquidityGroupTable);
            }

            // Reaching this point means every query for the chosen item type succeeded and all of
            // its tables are in ds_out.
            return TzCommandError.OK;
        }
    }
}
