/*
 * Builds the chart-of-accounts grid for a client. The public GetCOAGrid checks the three IDs in
 * the incoming COATreeView table and calls its overload. It then appends fiscal years, budgets and
 * the accounting report list to the output. The overload loads accounts for the current and
 * previous fiscal year and turns each configured grid column into a decimal column, filled per
 * account from balances or budget-period turnover. It passes the tables to FillCOABalance, which
 * builds the sorted tree view through a COAItemManager and AddItem, and then evaluates calculation
 * columns row by row. AddPosting separately merges a sum of report group values into a postings
 * table, keeping one row per account.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /******************************* OnAT *******************************/
    // nová třída pro potřeby logiky OnAT
    internal partial class OnAT : SQLTransaction
    {
        // Kvůli různému přístupu k datatabulkám v SLIB a websocket (PellaRex) aplikaci
        // byla metoda AddPosting kompletně přepsána na standard datatabulek
        private static TzCommandError AddPosting(System.Collections.Generic.List<DataRow> groups, TzReportBase report, ref decimal? totalAmount, DataTable dtPostings)
        {
            // AddPosting first checks that every group row names the same account. It then sums
            // the report's first-row values for each distinct groupCode and folds that sum into
            // the account's row in dtPostings, creating the row when none exists. -1 means no
            // account seen yet, and it stays -1 only when groups is empty.
            int iAccountID = -1; // account ID in which posting should be stored
            int iCurrencyID = -1;
            String sAccountCode = String.Empty;

            foreach (DataRow drGroup in groups)
            {
                if (iAccountID != -1)
                {
                    // If two rows name different accounts, this error is returned before
                    // totalAmount or dtPostings is touched. Example: accountFID values 10, 10, 12
                    // fail at the third row.
                    if (iAccountID != (int)drGroup["accountFID"])
                    {
                        return TzCommandError._cErr_WhtCAF_NotFoundROWithWhtCAF_fromCalc;
                    }
                }

                // The last row's account code and currency are kept. The account is checked to be
                // equal across rows, but code and currency are not compared.
                iAccountID = (int)drGroup["accountFID"];
                sAccountCode = (string)drGroup["accountCode"];
                iCurrencyID = (int)drGroup["currencyFID"];
            }

            // With empty groups there is nothing to post, so the method returns success with no
            // side effects.
            if (iAccountID == -1)
            {
                return TzCommandError._cErr_OK;
            }

            // kontrola na typ sloupce + test, jestli daný sloupec v reportu existuje
            decimal sum = decimal.Zero;
            // Records group codes already summed, so a code listed more than once contributes only
            // once.
            List<string> lsTestCalledOnce = new List<string>();
            foreach (DataRow dr in groups)
            {
                // protoze muze byt pouzito v ruznych znaminkach, je nutne, aby se pouzile kazde pole pouze jednou
                if (!lsTestCalledOnce.Contains(dr["groupCode"].ToString()))
                {
                    lsTestCalledOnce.Add(dr["groupCode"].ToString());
                    // A missing column aborts with _cErr_OA_TST_BadGroup. totalAmount changes only
                    // after this loop, so an abort leaves it and dtPostings as they were. The cast
                    // assumes report.DataMember has at least one row and the cell holds a decimal.
                    if (report.DataMember.Columns.Contains(dr["groupCode"].ToString()))
                    {
                        sum += (decimal)report.DataMember.Rows[0][dr["groupCode"].ToString()];
                    }
                    else
                    {
                        return TzCommandError._cErr_OA_TST_BadGroup;
                    }
                }
            }

            // A zero sum posts nothing and leaves totalAmount unchanged, including when it is
            // still null.
            if (sum != decimal.Zero)
            {
                // A null totalAmount lets callers tell "nothing posted" from a zero total: the
                // first nonzero sum sets it and later sums add to it. It receives only this call's
                // group sum, taken before the merge with an existing posting below.
                if (!totalAmount.HasValue)
                {
                    totalAmount = sum;
                }
                else
                {
                    totalAmount += sum;
                }

                // Only the first posting found for the account is merged.
                DataRow[] dtRows = dtPostings.Select("accountFID = " + iAccountID.ToString());
                DataRow newPosting = null;
                if (dtRows.Length > 0)
                {
                    // pokud byl posting pro daný účet přidán, upravím současný součet, ziská se tak odkazovaná hodnota
                    newPosting = dtRows[0];
                    // The existing posting's signed value is added, debit as positive and credit
                    // as negative. Example: an existing credit of 50 plus a new sum of 30 gives 30
                    // + (-50) = -20, so the row becomes amount 20, credit.
                    sum += (bool)newPosting["isDebit"] ? 1 * (decimal)newPosting["amount"] : -1 * (decimal)newPosting["amount"];
                }
                else
                {
                    newPosting = dtPostings.NewRow();
                    // The row is added before its fields are set, and the Select above finds it on
                    // a later call for the same account.
                    dtPostings.Rows.Add(newPosting);

                    newPosting["accountFID"] = iAccountID;
                    newPosting["accountCode"] = sAccountCode;
                    newPosting["currencyFID"] = iCurrencyID;
                }
                // amount and fcAmount both get the absolute value and isDebit carries the sign. A
                // merged result of exactly zero is stored as a debit of 0.
                newPosting["amount"] = Math.Abs(sum);
                newPosting["fcAmount"] = Math.Abs(sum);
                newPosting["isDebit"] = (sum >= 0) ? true : false;
            }

            return TzCommandError._cErr_OK;
        }

        /******************************* COA (Chart of accounts) *******************************/
        public static TzCommandError GetCOAGrid(TzNetClient TZ_CI)
        {
            // The input COATreeView table must carry coaFID, coaViewFID and accAreaFID as Int32.
            // Any failure code from the check is returned unchanged.
            TzCommandError iError = CheckOnInputValues(TZ_CI.ds_in, "COATreeView", 1, new object[] { "coaFID", "System.Int32", "coaViewFID", "System.Int32", "accAreaFID", "System.Int32" });
            if (iError != TzCommandError._cErr_OK)
            {
                return iError;
            }

            int coaFID = (int)TZ_CI.GetDataTableIn(TzTable.COATreeView).Rows[0]["coaFID"];
            int coaViewFID = (int)TZ_CI.GetDataTableIn(TzTable.COATreeView).Rows[0]["coaViewFID"];
            int accAreaFID = (int)TZ_CI.GetDataTableIn(TzTable.COATreeView).Rows[0]["accAreaFID"];

            // -1 in any ID is rejected here, so the overload's standard-chart branch for coaFID -1
            // is not reached from this entry point.
            if (coaFID == -1 || coaViewFID == -1 || accAreaFID == -1)
            {
                return TzCommandError._cErr_COA_BadArgs;
            }

            DataTable dtOut1 = null;
            DataTable dtOut2 = null;
            // The overload fills dtOut1 with the tree view rows and dtOut2 with the grid column
            // schema.
            iError = GetCOAGrid(TZ_CI, coaFID, coaViewFID, accAreaFID, ref dtOut1, ref dtOut2);
            if (iError != TzCommandError._cErr_OK)
            {
                return iError;
            }

            // Přidání FiscalYears (od ReportsService.xml)
            TzDBManager dbMan = new TzDBManager(TZ_CI, false);
            DataTable dtFiscalYear = null;

            dbMan.Table = TzTable.FiscalYear;
            dbMan.SelFlt = dbMan.SelFlt.All;
            dbMan.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
            // Fiscal years are ordered by start date, earliest first.
            dbMan.Order.Add(TzFiscalYearFilter.DateFrom);
            iError = dbMan.dbSelect(out dtFiscalYear);
            if (iError != TzCommandError._cErr_OK)
            {
                return iError;
            }
            // The fixed names AllFiscalYears and AllBudgets identify these tables in the output
            // set.
            dtFiscalYear.TableName = "AllFiscalYears";

            // Přidání Budgetů (od ReportsService.xml)
            DataTable dtBudgets = null;

            dbMan.Table = TzTable.Budget;
            dbMan.SelFlt = dbMan.SelFlt.All;
            dbMan.Criteria.Add(TzBudgetFrnFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
            iError = dbMan.dbSelect(out dtBudgets);
            if (iError != TzCommandError._cErr_OK)
            {
                return iError;
            }
            dtBudgets.TableName = "AllBudgets";

            // Přidání reportů (jen na kontrolu)
            DataTable dtReports = null;
            dbMan.Reset();

            // Requests only free-type accounting reports for the client's current fiscal year, VAT
            // period and report language. Groups and types that TzReportHelper marks as not
            // allowed are excluded.
            iError = TzReportsManager.SelectReportList
            (
                TZ_CI
                , true
                , dbMan
                , TzReportGroup.Accounting
                , new TzReportType[] { TzReportType.Free }
                , TZ_CI.ClientID
                , TZ_CI.FiscalYearID
                , TZ_CI.VatPeriodID
                , TZ_CI.RepLanguageID
                , TzReportHelper.GetNotAllowedGroups(TZ_CI)
                , TzReportHelper.GetNotAllowedTypes(TZ_CI)
                , ref dtReports
                , false
                , null
            );
            if (iError != TzCommandError._cErr_OK)
            {
                return iError;
            }

            // Output tables are added only after every step has succeeded, so an error return adds
            // nothing here. The order is fiscal years, budgets, tree view, schema, reports.
            TZ_CI.AddOutTable(dtFiscalYear);
            TZ_CI.AddOutTable(dtBudgets);

            TZ_CI.AddOutTable(dtOut1);
            TZ_CI.AddOutTable(dtOut2);
            TZ_CI.AddOutTable(dtReports);

            return TzCommandError._cErr_OK;
        }

        /// <summary>
        /// Returns the tree view and schema through ref parameters and adds nothing to the client
        /// output itself.
        /// </summary>
        public static TzCommandError GetCOAGrid(TzNetClient TZ_CI, int coaFID, int coaViewFID, int accAreaFID, ref DataTable dtCOATreeView, ref DataTable dtGridSchema)
        {
            TzCommandError iError = TzCommandError._cErr_OK;

            TzDBManager dbMan = new TzDBManager(TZ_CI, false);
            TzDataTable dtCOA;

            dbMan.Table = TzTable.COA;
            dbMan.SelFlt = dbMan.SelFlt.All;
            dbMan.Criteria.Add(TzCOAFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
            // coaFID -1 selects the client's standard chart, and any other value selects that
            // chart by ID.
            if (coaFID == -1)
            {
                dbMan.Criteria.Add(TzCOAFilter.Standard, TzSQLOperator.Equal, true);
            }
            else
            {
                dbMan.Criteria.Add(TzCOAFilter.COAID, TzSQLOperator.Equal, coaFID);
            }
            iError = dbMan.dbSelect(out dtCOA);
            if (iError != TzCommandError._cErr_OK)
            {
                return iError;
            }

            TzDataTable dtAccountArea;

            dbMan.Table = TzTable.AccountArea;
            dbMan.SelFlt = dbMan.SelFlt.All;
            dbMan.Criteria.Add(TzAccountAreaFilter.AccountAreaID, TzSQLOperator.Equal, accAreaFID);
            iError = dbMan.dbSelect(out dtAccountArea);
            if (iError != TzCommandError._cErr_OK)
            {
                return iError;
            }

            // The empty-chart check comes after the account area select, so a failing area query
            // is reported first.
            if (dtCOA.Rows.Count == 0)
            {
                return TzCommandError._cErr_COA_BadArgs;
            }

            DataTable dtAccount = null;

            dbMan.Table = TzTable.Account;
            dbMan.SelFlt = dbMan.SelFlt.All;
            // Selects accounts for the current fiscal year. The year is chosen by the
            // FiscalYearFID parameter, not by a criterion.
            dbMan.FrnFlt = dbMan.FrnFlt.Empty | TzAccountFrnFilter.AddedByUser | TzAccountFrnFilter.ModifiedByUser;
            dbMan.Criteria.Add(TzAccountFrnFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
            dbMan.SetParam(TzFieldParam.FiscalYearFID, TZ_CI.FiscalYearID);
            iError = dbMan.dbSelect(out dtAccount);
            if (iError != TzCommandError._cErr_OK)
            {
                return iError;
            }

            DataTable dtPrevAccount = null;

            dbMan.Table = TzTable.Account;
            dbMan.SelFlt = dbMan.SelFlt.All;
            dbMan.FrnFlt = dbMan.FrnFlt.Empty | TzAccountFrnFilter.AddedByUser | TzAccountFrnFilter.ModifiedByUser;
            dbMan.Criteria.Add(TzAccountFrnFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
            // Runs the same account query for the previous fiscal year. These rows reach
            // FillCOABalance as previous-year data.
            dbMan.SetParam(TzFieldParam.FiscalYearFID, TZ_CI.PreviousFiscalYearID);
            iError = dbMan.dbSelect(out dtPrevAccount);
            if (iError != TzCommandError._cErr_OK)
            {
                return iError;
            }

            TzDataTable dtFiscalYear;

            dbMan.Table = TzTable.FiscalYear;
            dbMan.SelFlt = dbMan.SelFlt.Empty | TzFiscalYearFilter.DateFrom | TzFiscalYearFilter.DateUntil;
            dbMan.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
            dbMan.Order.Add(TzFiscalYearFilter.DateFrom);
            iError = dbMan.dbSelect(out dtFiscalYear);
            if (iError != TzCommandError._cErr_OK)
            {
                return iError;
            }

            // Each entry is {DateFrom, DateUntil}, ordered by start date, and is used to correct
            // column date ranges in the loop below.
            System.Collections.Generic.List<DateTime[]> lsFiscalYearDates = new System.Collections.Generic.List<DateTime[]>();
            foreach (TzDataRow dr in dtFiscalYear)
            {
                lsFiscalYearDates.Add(new DateTime[] { dr[TzFiscalYearFilter.DateFrom].DateValue, dr[TzFiscalYearFilter.DateUntil].DateValue });
            }

            DateTime RealFiscalDateFrom = DateTime.Now;
            DateTime RealFiscalDateUntil = DateTime.Now;
            // Gets the real boundaries of the current and previous fiscal years. They serve as
            // default turnover dates and for choosing default balance captions.
            iError = SQLTransaction.GetDates(TZ_CI, ref RealFiscalDateFrom, ref RealFiscalDateUntil, TZ_CI.FiscalYearID);
            if (iError != TzCommandError._cErr_OK)
            {
                return iError;
            }

            DateTime RealPrevFiscalDateFrom = DateTime.Now;
            DateTime RealPrevFiscalDateUntil = DateTime.Now;
            iError = SQLTransaction.GetDates(TZ_CI, ref RealPrevFiscalDateFrom, ref RealPrevFiscalDateUntil, TZ_CI.PreviousFiscalYearID);
            if (iError != TzCommandError._cErr_OK)
            {
                return iError;
            }

            TzDataTable dtCOAGridColumn;

            dbMan.Table = TzTable.COAGridColumn;
            dbMan.SelFlt = dbMan.SelFlt.All;
            dbMan.Criteria.Add(TzCOAGridColumnFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
            dbMan.Order.Add(TzCOAGridColumnFilter.OrderIndex);
            iError = dbMan.dbSelect(out dtCOAGridColumn);
            if (iError != TzCommandError._cErr_OK)
            {
                return iError;
            }

            // Receives the current fiscal year's boundaries and runs before the per-column date
            // correction inside the loop.
            FillCOAColumnDateByJoker(dtCOAGridColumn, RealFiscalDateFrom, RealFiscalDateUntil);


            // Current-year account IDs, passed to the balance calculation for every Balance
            // column.
            System.Collections.IList lsAccounts = SQLTransaction.TableColumnToArray(dtAccount, TzAccountFilter.AccountID);
            

            System.Collections.Generic.List<string> lsColumns = new System.Collections.Generic.List<string>();
            // Maps each column ID to its source data: a balances table, budget periods, or null
            // for Calculation and unknown types.
            System.Collections.Generic.Dictionary<int, DataTable> dicCOAGridColumn = new System.Collections.Generic.Dictionary<int, DataTable>();
            // Maps column ID to formula text, for Calculation columns only. Dictionary.Add throws
            // on a repeated ID.
            System.Collections.Generic.Dictionary<int, String> dicGridCalc = new System.Collections.Generic.Dictionary<int, string>();
            TzScriptManagerPolish_CoaAmount coaAmount = new TzScriptManagerPolish_CoaAmount();

            dtGridSchema = new DataTable("COAGridSchema");
            dtGridSchema.Columns.Add("columnName", typeof(string));
            dtGridSchema.Columns.Add("columnText", typeof(string));
            dtGridSchema.Columns.Add("value", typeof(string));
            dtGridSchema.Columns.Add("columnID", typeof(int));
            dtGridSchema.Columns.Add("columnType", typeof(int));
            TzDSStringBuilder stringBuilder;
            iError = GetCOAStringBuilder(TZ_CI, dtCOAGridColumn, out stringBuilder);
            if (iError != TzCommandError._cErr_OK)
            {
                return iError;
            }
            // Captions used below when a column has no configured text.
            String sActualUnit = TZ_CI.LocalizeString(36203, null);
            String sPreviousUnit = TZ_CI.LocalizeString(36204, null);
            String sPreviousEndUnit = TZ_CI.LocalizeString(36206, null);
            String sActualBudgetName = TZ_CI.LocalizeString(520091, null);
            String sPreviousBudgetName = TZ_CI.LocalizeString(520092, null);

            // Budgets are ordered by name descending and the first row is taken, so the budget
            // whose name sorts last wins. The ID stays -1 when the current year has no budget.
            int iCurrentBudgetFID = -1;
            TzDataTable dtCurBudget;
            dbMan.Table = TzTable.Budget;
            dbMan.SelFlt = dbMan.SelFlt.Empty | TzBudgetFilter.BudgetID;
            dbMan.FrnFlt = dbMan.FrnFlt.Empty | TzBudgetFrnFilter.Name;
            dbMan.Criteria.Add(TzBudgetFilter.FiscalYearFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);
            dbMan.Order.Add(TzBudgetFrnFilter.Name, SortOrder.Descending);
            iError = dbMan.dbSelect(out dtCurBudget);
            if (iError != TzCommandError._cErr_OK)
            {
                return iError;
            }
            if (dtCurBudget.Rows.Count > 0)
            {
                iCurrentBudgetFID = dtCurBudget.Rows[0].ID;
            }

            // Same choice for the previous fiscal year, -1 when it has no budget.
            int iPrevBudgetFID = -1;
            TzDataTable dtPrevBudget;
            dbMan.Table = TzTable.Budget;
            dbMan.SelFlt = dbMan.SelFlt.Empty | TzBudgetFilter.BudgetID;
            dbMan.FrnFlt = dbMan.FrnFlt.Empty | TzBudgetFrnFilter.Name;
            dbMan.Criteria.Add(TzBudgetFilter.FiscalYearFID, TzSQLOperator.Equal, TZ_CI.PreviousFiscalYearID);
            dbMan.Order.Add(TzBudgetFrnFilter.Name, SortOrder.Descending);
            iError = dbMan.dbSelect(out dtPrevBudget);
            if (iError != TzCommandError._cErr_OK)
            {
                return iError;
            }
            if (dtPrevBudget.Rows.Count > 0)
            {
                iPrevBudgetFID = dtPrevBudget.Rows[0].ID;
            }

            // First pass: adds one decimal column per grid column to both account tables, one
            // schema row, and the column's source data. GetColumnName must give distinct names,
            // because DataColumnCollection.Add rejects duplicates.
            foreach (TzDataRow dr in dtCOAGridColumn.Rows)
            {
                string sColumnName = GetColumnName(dtCOAGridColumn, dr);
                lsColumns.Add(sColumnName);
                dtAccount.Columns.Add(sColumnName, typeof(decimal));
                dtPrevAccount.Columns.Add(sColumnName, typeof(decimal));

                // Vyplnění schématu
                DataRow newSchema = dtGridSchema.NewRow();
                dtGridSchema.Rows.Add(newSchema);
                newSchema["columnName"] = sColumnName;
                // The caption comes from the balance text or the income/expense text, depending on
                // the account area's IsBalance flag. If the area was not found, no caption is set
                // here.
                if (dtAccountArea.Rows.Count > 0)
                {
                    if (dtAccountArea.Rows[0][TzAccountAreaFilter.IsBalance].BooleanValue == true)
                    {
                        newSchema["columnText"] = stringBuilder.ParseLocalizedText(dr[TzCOAGridColumnFilter.BalanceColumnText].StringTrimValue);
                    }
                    else
                    {
                        newSchema["columnText"] = stringBuilder.ParseLocalizedText(dr[TzCOAGridColumnFilter.IncomeExpenseColumnText].StringTrimValue);
                    }
                }

                // An empty caption, including one never set, falls back to the column description.
                if (newSchema["columnText"].ToString().Trim() == String.Empty)
                {
                    newSchema["columnText"] = dr[TzCOAGridColumnFilter.Description].StringTrimValue;
                }

                newSchema["columnID"] = dr.ID;
                newSchema["value"] = dr[TzCOAGridColumnFilter.CalcFormulaAmount].StringTrimValue;
                newSchema["columnType"] = dr[TzCOAGridColumnFilter.Type].IntValue;

                // Rozhodnu s jakymi daty začnu pracovat
                DateTime dtDateFrom, dtDateUntil;
                // Column dates are corrected against the fiscal year list and written back into
                // the grid row, so later passes see the corrected range.
                TzUtils.GetCorrectedDates(lsFiscalYearDates, dr[TzCOAGridColumnFilter.DateFrom].DateValue, dr[TzCOAGridColumnFilter.DateUntil].DateValue,
                    out dtDateFrom, out dtDateUntil);
                dr[TzCOAGridColumnFilter.DateFrom].Value = dtDateFrom;
                dr[TzCOAGridColumnFilter.DateUntil].Value = dtDateUntil;

                DataTable dtBalances = null;
                switch ((TzAmountReportColumnType)dr[TzCOAGridColumnFilter.Type].IntValue)
                {
                    // Computes balances of all current-year accounts over the corrected range.
                    case TzAmountReportColumnType.Balance:
                        // Vypočítám si dané zůstatky
                        iError = TzReportCalculator.GetAccountsBalancesWithDataView
                        (
                            TZ_CI
                            , true
                            , lsAccounts
                            , dtDateFrom
                            , dtDateUntil
                            , ref dtBalances
                        );
                        if (iError != TzCommandError._cErr_OK)
                        {
                            return iError;
                        }
                        // Vyplnění názvu podle data
                        if (newSchema["columnText"].ToString().Trim() == String.Empty)
                        {
                            // Used only when the caption is still empty. The current-year range
                            // gives the actual-period text. The previous-year range gives the
                            // previous-period text, as does a range wholly before the previous
                            // year when the current and previous year IDs are equal. Otherwise the
                            // text is built from placeholders numbered by 1-based column position,
                            // so the third column gives [dateFrom3] - [dateUntil3].
                            if (dtDateFrom == RealFiscalDateFrom && dtDateUntil == RealFiscalDateUntil)
                            {
                                newSchema["columnText"] = sActualUnit;
                            }
                            else if (dtDateFrom == RealPrevFiscalDateFrom && dtDateUntil == RealPrevFiscalDateUntil ||
                                (dtDateFrom < RealPrevFiscalDateFrom && dtDateUntil < RealPrevFiscalDateUntil && TZ_CI.FiscalYearID == TZ_CI.PreviousFiscalYearID))
                            {
                                newSchema["columnText"] = sPreviousUnit;
                            }
                            else
                            {
                                newSchema["columnText"] = stringBuilder.ParseLocalizedText(String.Format("[dateFrom{0}] - [dateUntil{0}]", dtCOAGridColumn.Rows.IndexOf(dr) + 1));
                            }
                        }
                        break;

                    case TzAmountReportColumnType.Turnover:
                        // Vypočítám si dané sumy
                        int iFiscalYearFID = dr[TzCOAGridColumnFilter.FiscalYearFID].IntValue;
                        DateTime d1 = dtDateFrom;
                        DateTime d2 = dtDateUntil;
                        // The column's FiscalYearFID is used as the budget ID in the BudgetPeriod
                        // query. When it is -1, OverdueInPreviousFiscalYear picks the current or
                        // previous budget and that year's real dates, replacing the corrected
                        // column dates.
                        if (iFiscalYearFID == -1)
                        {
                            if (dr[TzCOAGridColumnFilter.OverdueInPreviousFiscalYear].BooleanValue == false)
                            {
                                iFiscalYearFID = iCurrentBudgetFID;
                                d1 = RealFiscalDateFrom;
                                d2 = RealFiscalDateUntil;
                                if (newSchema["columnText"].ToString().Trim() == String.Empty)
                                {
                                    newSchema["columnText"] = sActualBudgetName;
                                }
                            }
                            else
                            {
                                iFiscalYearFID = iPrevBudgetFID;
                                d1 = RealPrevFiscalDateFrom;
                                d2 = RealPrevFiscalDateUntil;
                                if (newSchema["columnText"].ToString().Trim() == String.Empty)
                                {
                                    newSchema["columnText"] = sPreviousBudgetName;
                                }
                            }
                        }
                        // Selects budget-period rows of the chosen budget with RowDate in [d1,
                        // d2], both ends inclusive.
                        dbMan.Table = TzTable.BudgetPeriod;
                        dbMan.SelFlt = dbMan.SelFlt.All;
                        dbMan.Criteria.Add(TzBudgetPeriodFilter.BudgetFID, TzSQLOperator.Equal, iFiscalYearFID);
                        dbMan.Criteria.Add(TzBudgetPeriodFilter.RowDate, TzSQLOperator.MoreOrEqual, d1);
                        dbMan.Criteria.Add(TzBudgetPeriodFilter.RowDate, TzSQLOperator.LessOrEqual, d2);
                        iError = dbMan.dbSelect(out dtBalances);
                        if (iError != TzCommandError._cErr_OK)
                        {
                            return iError;
                        }
                        break;

                    case TzAmountReportColumnType.Calculation:
                        if (newSchema["columnText"].ToString().Trim() == String.Empty)
                        {
                            newSchema["columnText"] = sPreviousEndUnit;
                        }
                        // Calculation columns fetch no data here. Their formula is evaluated after
                        // the tree view is built.
                        dicGridCalc.Add(dr.ID, dr[TzCOAGridColumnFilter.CalcFormulaAmount].StringTrimValue);
                        break;

                    default:
                        dtBalances = null;
                        break;
                }
                // Every column gets an entry, so the second pass can look up any column ID.
                dicCOAGridColumn.Add(dr.ID, dtBalances);
            }

            // Second pass: fills each current-year account's cell for every column. Only dtAccount
            // is filled here.
            foreach (TzDataRow dr in dtCOAGridColumn.Rows)
            {
                string sColumnName = GetColumnName(dtCOAGridColumn, dr);

                foreach (DataRow newAccount in dtAccount.Rows)
                {
                    // Starts each cell at 0, so Turnover can accumulate and Calculation or no-data
                    // columns read as 0.
                    newAccount[sColumnName] = 0;
                    DataTable dtBalances = dicCOAGridColumn[dr.ID];
                    int _AccountID = (int)newAccount["accountID"];
                    switch ((TzAmountReportColumnType)dr[TzCOAGridColumnFilter.Type].IntValue)
                    {
                        case TzAmountReportColumnType.Balance:
                            if (dtBalances != null)
                            {
                                if (dr[TzCOAGridColumnFilter.TotalIncludeLastMonth].BooleanValue == true)
                                {
                                    // Expects a balance row for each account.
                                    // TotalIncludeLastMonth selects balanceCF instead of balance.
                                    newAccount[sColumnName] = dtBalances.Select("accountID = " + _AccountID.ToString())[0]["balanceCF"];
                                }
                                else
                                {
                                    newAccount[sColumnName] = dtBalances.Select("accountID = " + _AccountID.ToString())[0]["balance"];
                                }
                            }
                            break;

                        case TzAmountReportColumnType.Turnover:
                            if (dtBalances != null)
                            {
                                // Turnover sums all budget-period amounts of the account. Example:
                                // amounts 100 and -40 give 60.
                                foreach (DataRow r in dtBalances.Select("accountFID = " + _AccountID.ToString()))
                                {
                                    newAccount[sColumnName] = (decimal)newAccount[sColumnName] + (decimal)r["amount"];
                                }
                            }
                            break;

                        case TzAmountReportColumnType.Calculation:
                            break;
                    }
                }
            }

            // Builds the tree view from the filled account tables, with one extra column per name
            // in lsColumns.
            iError = FillCOABalance(TZ_CI, false, false, coaViewFID, accAreaFID, new int[] { coaFID }, dtAccount, dtPrevAccount, lsColumns, ref dtCOATreeView);
            if (iError != TzCommandError._cErr_OK)
            {
                return iError;
            }

            // Third pass: evaluates Calculation columns for each tree row, walking columns in
            // OrderIndex order. d1 collects the other columns since the last empty-formula
            // calculation: the first value is taken as is and each later one is subtracted.
            foreach (DataRow dr in dtCOATreeView.Rows)
            {
                decimal? d1 = null;

                // find column position in dtCOAGridColumn
                // because calc must compute column by column
                foreach (TzDataRow tzRow in dtCOAGridColumn.Rows)
                {
                    // Columns are walked in order because an empty-formula calculation column uses
                    // the values to its left.
                    string sName = GetColumnName(dtCOAGridColumn, tzRow);

                    if (tzRow[TzCOAGridColumnFilter.Type].IntValue == (int)TzAmountReportColumnType.Calculation)
                    {
                        dr[sName] = 0;
                        if (tzRow[TzCOAGridColumnFilter.CalcFormulaAmount].StringTrimValue != String.Empty)
                        {
                            String sError;
                            // The formula is evaluated against the whole tree row, and any error
                            // message yields 0 instead of failing the grid. This branch does not
                            // reset d1.
                            decimal d = coaAmount.GetAmount(dr, dicGridCalc[tzRow.ID], out sError);
                            if (sError == String.Empty)
                            {
                                dr[sName] = d;
                            }
                            else
                            {
                                dr[sName] = 0;
                            }
                        }
                        else
                        {
                            if (tzRow[TzCOAGridColumnFilter.CalcFormulaAmount].StringTrimValue == String.Empty)
                            {
                                // An empty formula shows the running difference. Example: A = 500,
                                // B = 120, then an empty calculation column gives 380. d1 is then
                                // cleared so the next group starts fresh, and with no preceding
                                // columns the result is 0.
                                dr[sName] = d1 ?? decimal.Zero;
                            }
                            d1 = null;
                        }
                    }
                    else
                    {
                        if (d1 == null)
                        {
                            // A null cell counts as 0.
                            d1 = (dr.IsNull(sName)) ? 0 : (decimal)dr[sName];
                        }
                        else
                        {
                            d1 -= (dr.IsNull(sName)) ? 0 : (decimal)dr[sName];
                        }
                    }
                }
            }

            return TzCommandError._cErr_OK;
        }

        /// <summary>
        /// Builds the sorted tree view for the given charts and fills it from the account tables
        /// through the item manager. setPlainAmount and the shared indicies dictionary are passed
        /// on to AddItem.
        /// </summary>
        internal static TzCommandError FillCOABalance(TzNetClient TZ_CI, bool setPlainAmount, bool withoutMirrors, int coaViewFID, int accAreaFID, int[] coaIds
            , DataTable dtAccount, DataTable dtPrevAccount, System.Collections.Generic.List<string> columns, ref DataTable dtCOATreeView)
        {
            TzNetClient.COAItemManager itemMan = new TzNetClient.COAItemManager(TZ_CI, columns.ToArray(), withoutMirrors);
            // BuildCOA must succeed before the tree rows are read, because its items are written
            // into those rows below.
            TzCommandError iError = itemMan.BuildCOA(coaIds, dtAccount, dtPrevAccount);
            if (iError != TzCommandError._cErr_OK)
            {
                return iError;
            }

            TzDBManager dbMan = new TzDBManager(TZ_CI, false);
            dbMan.Table = TzTable.COATreeView;
            dbMan.SelFlt = dbMan.SelFlt.All;
            dbMan.FrnFlt = dbMan.FrnFlt.Empty | TzCOATreeViewFrnFilter.Code | TzCOATreeViewFrnFilter.Description | TzCOATreeViewFrnFilter.RowType | TzCOATreeViewFrnFilter.AccountVOSF |
                TzCOATreeViewFrnFilter.AccountsVOSF | TzCOATreeViewFrnFilter.Turnover | TzCOATreeViewFrnFilter.TurnoverVOSF | TzCOATreeViewFrnFilter.TurnoverDebitVOSF;
            // Selects tree rows for all given charts, where accAreaFID -1 means every account
            // area. Rows are ordered by area and row order, then reordered by CoaTreeBuilder.Sort.
            dbMan.Criteria.Add(TzCOATreeViewFilter.CoaFID, TzSQLOperator.In, coaIds);
            if (accAreaFID != -1)
            {
                dbMan.Criteria.Add(TzCOATreeViewFilter.AccountAreaFID, TzSQLOperator.Equal, accAreaFID);
            }
            dbMan.Order.Add(TzCOATreeViewFilter.AccountAreaFID);
            dbMan.Order.Add(TzCOATreeViewFilter.RowOrder);
            dbMan.SetParam(TzFieldParam.FiscalYearFID, TZ_CI.FiscalYearID);
            iError = dbMan.dbSelect(out dtCOATreeView);
            if (iError != TzCommandError._cErr_OK)
            {
                return iError;
            }

            bool nameDependenciesSaved;
            TzDataTable tmp = CoaTreeBuilder.Sort(dtCOATreeView, null, out nameDependenciesSaved);

            // The sorted table is exported to a plain DataTable, which replaces the ref argument.
            dtCOATreeView = tmp.Export();

            DataTable dtCOATreeViewState = null;

            // Loads the saved row states of the view, which are passed to AddItem.
            dbMan.Table = TzTable.COATreeViewState;
            dbMan.SelFlt = dbMan.SelFlt.All;
            dbMan.Criteria.Add(TzCOATreeViewStateFilter.COAViewFID, TzSQLOperator.Equal, coaViewFID);
            dbMan.Criteria.Add(TzCOATreeViewStateFrnFilter.COAFID, TzSQLOperator.In, coaIds);
            dbMan.Criteria.Add(TzCOATreeViewStateFrnFilter.AccountAreaFID, TzSQLOperator.Equal, accAreaFID);
            iError = dbMan.dbSelect(out dtCOATreeViewState);
            if (iError != TzCommandError._cErr_OK)
            {
                return iError;
            }

            // balance is added only when missing, but prevBalance, accessed and state are added
            // unchecked, so the exported table must not already contain them.
            if (!dtCOATreeView.Columns.Contains("balance"))
            {
                dtCOATreeView.Columns.Add("balance", typeof(decimal));
            }
            dtCOATreeView.Columns.Add("prevBalance", typeof(decimal));
            dtCOATreeView.Columns.Add("accessed", typeof(bool));
            dtCOATreeView.Columns.Add("state", typeof(bool));

            System.Collections.Generic.Dictionary<int, int> indicies = new System.Collections.Generic.Dictionary<int, int>();

            foreach (string column in columns)
            {
                if (!dtCOATreeView.Columns.Contains(column))
                {
                    dtCOATreeView.Columns.Add(column, typeof(decimal));
                }
            }

            // Every row starts with zero balances, unaccessed, with state true. unsignedBalance
            // and unsignedPrevBalance must already exist in the selected table.
            foreach (DataRow dr in dtCOATreeView.Rows)
            {
                dr["balance"] = 0;
                dr["prevBalance"] = 0;
                dr["unsignedBalance"] = 0;
                dr["unsignedPrevBalance"] = 0;
                dr["accessed"] = false;
                dr["state"] = true;
            }

            // Top-level items are written first, and all AddItem calls share indicies.
            foreach (TzNetClient.COAItem item in itemMan.TopLevelItems)
            {
                AddItem(item, dtCOATreeView, dtCOATreeViewState, indicies, columns, setPlainAmount);
            }

            #region Start all Root Items

            // A Root row whose accessed flag is still false afterwards is built as its own root
            // item and written the same way. A failing SetRootItem stops the method.
            foreach (DataRow dr in dtCOATreeView.Rows)
            {
                if ((bool)dr["accessed"] == false)
                {
                    TzDataRow tzROW = new TzDataRow(dr);
                    if (tzROW[TzCOATreeViewFilter.RowType].IntValue == (int)TzCOARowType.Root)
                    {
                        iError = itemMan.SetRootItem(tzROW.ID);
                        if (iError != TzCommandError._cErr_OK)
                        {
                            return iError;
                        }
                        AddItem(itemMan.RootItem, dtCOATreeView, dtCOATreeViewState, indicies, columns, setPlainAmount);
                    }
                }
            }

            #endregion Start all Root Items

            // Example: a stored true becomes false when the user has the NoBalance right on the
            // balance area, and stays true otherwise. A stored false stays false, and the cast
            // needs a non-null value.
            foreach (DataRow dr in dtCOATreeView.Rows)
            {
                // noAccBalance se povolí pouze autorizovaným uživatelům
                dr["noAccBalance"] = (bool)dr["noAccBalance"] && !TZ_CI.Access(TzAccessArea.ChartOfAccountsBalance, TzAccessMethod.NoBalance);
            }

            return TzCommandError._cErr_OK;
        }
        /******************************* End COA (Chart of accounts) *******************************/
    }
}
