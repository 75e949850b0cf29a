/*
 * Base for reports that show a fixed number of amount columns per account, each configured through
 * its own set of numbered filter fields. CreateFilter adds ColumnCount copies of every setting
 * with default values. GetFilter turns date jokers into concrete dates against the current fiscal
 * year and names the fiscal year each column starts in. GetDataMember loads one source table per
 * column into m_amountTables by position and records script formulas. OnFillAmountFields then
 * fills amount1..amountN from those tables, and SetDifferenceAmounts fills the net-amount columns
 * from the balance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.ServiceModel;

using IxtaVik;
using DradeRia;

namespace JalraRex
{
    internal abstract class TzMultiAmountReport : TzGLCOABaseReport
    {
        /// <summary>
        /// One table per report column, stored at index column - 1. GetDataMember appends an entry
        /// for every column, null where nothing was loaded, so OnFillAmountFields can index the
        /// list directly.
        /// </summary>
        private readonly List<DataTable> m_amountTables = new List<DataTable>();
        /// <summary>
        /// Maps a column number to its script formula for NetAmountScript columns. It is filled in
        /// GetDataMember and read in SetDifferenceAmounts, so that lookup needs GetDataMember to
        /// have run first.
        /// </summary>
        private readonly Dictionary<int, string> ht_index_coaAmountScript = new Dictionary<int, string>();
        private readonly TzScriptManagerPolish_CoaAmount scriptManager = new TzScriptManagerPolish_CoaAmount();

        /// <summary>
        /// All fiscal years of the client ordered by start date; loaded in GetFilter and also sent
        /// to the output filter tables.
        /// </summary>
        protected DataTable dtFiscalYear;

        /// <summary>
        /// Number of amount columns; every numbered filter field and amount field runs from 1 up to
        /// this value.
        /// </summary>
        protected virtual int ColumnCount { get { return 12; } }

        protected override string[] AmountFields
        {
            // Produces amount1 through amountN; with the default of 12 columns that is amount1 to
            // amount12.
            get
            {
                List<string> fieldNames = new List<string>();

                for (int i = 1; i <= ColumnCount; i++)
                    fieldNames.Add("amount" + i);

                return fieldNames.ToArray();
            }
        }

        /// <summary>
        /// Adds columnType1 through columnTypeN to the base list of automatically copied filter
        /// columns.
        /// </summary>
        protected override List<string> GetAutoCopiedCoumns()
        {
            List<string> columns = base.GetAutoCopiedCoumns();
            for (int i = 1; i <= ColumnCount; i++)
                columns.Add("columnType" + i);

            return columns;
        }

        protected override Dictionary<string, string> GetAutoCopyFYDictionary()
        {
            return base.GetAutoCopyFYDictionary();
        }

        protected override bool RespectToBalance { get { return false; } } // multi reports dont need to contain all accounts.

        /// <summary>
        /// Returns false; the fiscal year IDs and dates for this filter are held per column
        /// instead.
        /// </summary>
        public override bool IsFiscalYearDependentFilter { get { return false; } }

        /// <summary>
        /// Needs the base to have created m_reportFilter with a row at index 0, since every default
        /// is written into Rows[0]. Each setting has its own loop, so the columns come grouped by
        /// setting: columnType1..N, then fiscalYearFID1..N, and so on.
        /// </summary>
        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            TzCommandError err = base.CreateFilter(TZ_CI);
            if (err != TzCommandError.OK) return err;

            for (int id = 1; id <= ColumnCount; id++)
            {
                // type of column
                m_reportFilter.Columns.Add("columnType" + id.ToString(), typeof(Int32));
                // Undefined columns stay at zero in OnFillAmountFields.
                m_reportFilter.Rows[0]["columnType" + id.ToString()] = (int)TzAmountReportColumnType.Undefined;
            }

            for (int id = 1; id <= ColumnCount; id++)
            {
                // fiscal year ID
                m_reportFilter.Columns.Add("fiscalYearFID" + id.ToString(), typeof(Int32));
                // -1 marks a column with no fiscal year; GetFilter then gives it fixed joker
                // strings instead of its stored dates.
                m_reportFilter.Rows[0]["fiscalYearFID" + id.ToString()] = -1;
            }

            for (int id = 1; id <= ColumnCount; id++)
            {
                // fiscal Year Name
                m_reportFilter.Columns.Add("FY" + id.ToString(), typeof(string));
                m_reportFilter.Rows[0]["FY" + id.ToString()] = string.Empty;
            }

            for (int id = 1; id <= ColumnCount; id++)
            {
                // date from
                m_reportFilter.Columns.Add("dateFrom" + id.ToString(), typeof(DateTime));
                m_reportFilter.Rows[0]["dateFrom" + id.ToString()] = DateTime.MinValue;
            }

            for (int id = 1; id <= ColumnCount; id++)
            {
                // date until
                m_reportFilter.Columns.Add("dateUntil" + id.ToString(), typeof(DateTime));
                m_reportFilter.Rows[0]["dateUntil" + id.ToString()] = DateTime.MinValue;
            }

            for (int id = 1; id <= ColumnCount; id++)
            {
                // joker for date from
                m_reportFilter.Columns.Add("dateFromJoker" + id.ToString(), typeof(string));
                m_reportFilter.Rows[0]["dateFromJoker" + id.ToString()] = string.Empty;
            }

            for (int id = 1; id <= ColumnCount; id++)
            {
                // joker for date until
                m_reportFilter.Columns.Add("dateUntilJoker" + id.ToString(), typeof(string));
                m_reportFilter.Rows[0]["dateUntilJoker" + id.ToString()] = string.Empty;
            }

            for (int id = 1; id <= ColumnCount; id++)
            {
                // column title
                m_reportFilter.Columns.Add("columnBalanceTitle" + id.ToString(), typeof(string));
                m_reportFilter.Rows[0]["columnBalanceTitle" + id.ToString()] = string.Empty;
            }

            for (int id = 1; id <= ColumnCount; id++)
            {
                // column title
                m_reportFilter.Columns.Add("columnPLTitle" + id.ToString(), typeof(string));
                m_reportFilter.Rows[0]["columnPLTitle" + id.ToString()] = string.Empty;
            }

            for (int id = 1; id <= ColumnCount; id++)
            {
                // column formula
                m_reportFilter.Columns.Add("columnFormula" + id.ToString(), typeof(string));
                m_reportFilter.Rows[0]["columnFormula" + id.ToString()] = string.Empty;
            }

            for (int id = 1; id <= ColumnCount; id++)
            {
                // percentage flag
                m_reportFilter.Columns.Add("columnIsPercentage" + id.ToString(), typeof(bool));
                m_reportFilter.Rows[0]["columnIsPercentage" + id.ToString()] = false;
            }


            for (int id = 1; id <= ColumnCount; id++)
            {
                // include compare flag
                m_reportFilter.Columns.Add("columnInclCompare" + id.ToString(), typeof(bool));
                m_reportFilter.Rows[0]["columnInclCompare" + id.ToString()] = false;
            }

            // budget - additional parameter
            for (int id = 1; id <= ColumnCount; id++)
            {
                // budget ID
                m_reportFilter.Columns.Add("columnItemFID" + id.ToString(), typeof(Int32));
                // -1 means no item is chosen; for a Budget column, GetDataMember then loads no
                // table and the column stays at zero.
                m_reportFilter.Rows[0]["columnItemFID" + id.ToString()] = (int)-1;
            }

            return TzCommandError.OK;
        }

        internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
        {
            TzCommandError err = base.GetFilter(TZ_CI, dtFilter);
            if (err != TzCommandError.OK) return err;

            DataRow[] drFiscalYears;
            TzDateTimeJockerManager jokerManager;

            // A column whose from or until joker is empty gets both jokers rebuilt. It gets fixed
            // joker strings when no fiscal year is set, and otherwise its stored dates written as
            // day/month/four-digit year in the invariant culture.
            for (int id = 1; id <= ColumnCount; id++)
            {
                if (m_reportFilter.Rows[0]["dateFromJoker" + id.ToString()].ToString().Trim() == string.Empty ||
                    m_reportFilter.Rows[0]["dateUntilJoker" + id.ToString()].ToString().Trim() == string.Empty)
                {
                    if (((int)m_reportFilter.Rows[0]["fiscalYearFID" + id.ToString()]) == -1)
                    {
                        m_reportFilter.Rows[0]["dateFromJoker" + id.ToString()] = "</</<";
                        m_reportFilter.Rows[0]["dateUntilJoker" + id.ToString()] = ">/>/>";
                    }
                    else
                    {
                        m_reportFilter.Rows[0]["dateFromJoker" + id.ToString()] = ((DateTime)m_reportFilter.Rows[0]["dateFrom" + id.ToString()]).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                        m_reportFilter.Rows[0]["dateUntilJoker" + id.ToString()] = ((DateTime)m_reportFilter.Rows[0]["dateUntil" + id.ToString()]).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                    }
                }
            }

            // Loads every fiscal year of the client ordered by start date. Joker resolution below
            // needs the current year's row, and the per-column fiscal year lookup needs all of
            // them.
            TzDBManager dbManager = new TzDBManager(TZ_CI, false, null);
            dbManager.Table = TzTable.FiscalYear;
            dbManager.SelFlt = dbManager.SelFlt.All;
            dbManager.Criteria.Add(TzFiscalYearFilter.ClientFID, TzSQLOperator.Equal,
                TZ_CI.ClientID, true);
            dbManager.Order.Add(TzFiscalYearFilter.DateFrom);

            err = dbManager.dbSelect(out dtFiscalYear);
            if (err != TzCommandError.OK) return err;

            dtFiscalYear.TableName = "AllFiscalYears";
            DataRow[] fiscalYearRow = dtFiscalYear.Select("fiscalYearID = " + TZ_CI.FiscalYearID.ToString());
            // Jokers are resolved against the start and end of the current fiscal year, whose row
            // is expected among those loaded.
            jokerManager = new TzDateTimeJockerManager((DateTime)fiscalYearRow[0]["dateFrom"],
                (DateTime)fiscalYearRow[0]["dateUntil"]);

            for (int id = 1; id <= ColumnCount; id++)
            {
                DateTime date;

                // A joker that GetDate cannot resolve sets the date to today rather than keeping
                // the old value.
                if (jokerManager.GetDate(m_reportFilter.Rows[0]["dateFromJoker" + id.ToString()].ToString().Trim(), out date))
                    m_reportFilter.Rows[0]["dateFrom" + id.ToString()] = date;
                else
                    m_reportFilter.Rows[0]["dateFrom" + id.ToString()] = DateTime.Today;

                if (jokerManager.GetDate(m_reportFilter.Rows[0]["dateUntilJoker" + id.ToString()].ToString().Trim(), out date))
                    m_reportFilter.Rows[0]["dateUntil" + id.ToString()] = date;
                else
                    m_reportFilter.Rows[0]["dateUntil" + id.ToString()] = DateTime.Today;

                // The "d" pattern in the invariant culture writes month/day/year, the form the
                // #...# date literal in DataTable.Select reads. Only the column's start date is
                // matched, so a range spanning two years gets the name of the year it starts in.
                // With no match, the FY field keeps its previous value.
                drFiscalYears = dtFiscalYear.Select(
                    string.Format("dateFrom <= #{0}# AND dateUntil >= #{0}#",
                    ((DateTime)m_reportFilter.Rows[0]["dateFrom" + id.ToString()]).ToString("d", CultureInfo.InvariantCulture))
                    );
                if (drFiscalYears.Length != 0)
                    m_reportFilter.Rows[0]["FY" + id.ToString()] = drFiscalYears[0]["name"];
            }

            TzReportBase.AddOutReportFilterTable(TZ_CI, dtFiscalYear);

            return err;
        }

        /// <summary>
        /// Collects every account ID of the client, then loads one source table per column by
        /// column type before calling the base. OnFillAmountFields later reads these tables by
        /// position.
        /// </summary>
        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            TzCommandError err = TzCommandError.OK;
            DataTable dt_amounts = null;

            TzDBManager dbManager = new TzDBManager(TZ_CI, false, null);

            dbManager.Table = TzTable.Account;
            dbManager.SelFlt = dbManager.SelFlt.Empty | TzAccountFilter.AccountID;
            dbManager.Criteria.Add(TzAccountFrnFilter.ClientFID, TzSQLOperator.Equal,
                TZ_CI.ClientID, true);

            err = dbManager.dbSelect(out dt_amounts);
            if (err != TzCommandError.OK) return err;

            // The same account ID list goes to every calculator, so all columns cover the same
            // accounts.
            IList accountFIDs = SQLTransaction.TableColumnToArray(dt_amounts, TzAccountFilter.AccountID);

            for (int column = 1; column <= ColumnCount; column++)
            {
                DataTable dtColumn = null;

                switch ((TzAmountReportColumnType)(int)FilterRow["columnType" + column.ToString()])
                {
                    case TzAmountReportColumnType.Balance:
                        err = TzReportCalculator.GetAccountsBalancesWithDataView(TZ_CI, accountFIDs,
                            (DateTime)FilterRow["dateFrom" + column.ToString()],
                            (DateTime)FilterRow["dateUntil" + column.ToString()],
                            ref dtColumn);

                        if (err != TzCommandError.OK) return err;
                        break;

                    case TzAmountReportColumnType.Budget:
                        // Budget periods are loaded only when a budget is chosen. dbManager is
                        // reused from the account query, with its table and field selection
                        // switched.
                        if ((int)FilterRow["columnItemFID" + column.ToString()] != -1)
                        {
                            dbManager.Table = TzTable.BudgetPeriod;
                            dbManager.SelFlt = dbManager.SelFlt.All;
                            dbManager.Criteria.Add(TzBudgetPeriodFilter.BudgetFID, TzSQLOperator.Equal,
                                (int)FilterRow["columnItemFID" + column.ToString()], true);

                            err = dbManager.dbSelect(out dtColumn);
                            if (err != TzCommandError.OK) return err;
                        }
                        break;

                    case TzAmountReportColumnType.CostCenter:
                        err = TzReportCalculator.GetCostCenterAmount(TZ_CI, accountFIDs,
                            (string)FilterRow["columnFrom" + column.ToString()],
                            (string)FilterRow["columnTo" + column.ToString()],
                            (DateTime)FilterRow["dateFrom" + column.ToString()],
                            (DateTime)FilterRow["dateUntil" + column.ToString()],
                            TZ_CI.ClientID, ref dtColumn);

                        if (err != TzCommandError.OK) return err;
                        break;

                    case TzAmountReportColumnType.CostCenterBudget:
                        err = TzReportCalculator.GetCostCenterBudget(TZ_CI, accountFIDs,
                            (string)FilterRow["columnFrom" + column.ToString()],
                            (string)FilterRow["columnTo" + column.ToString()],
                            (int)FilterRow["columnItemFID" + column.ToString()],
                            (DateTime)FilterRow["dateFrom" + column.ToString()],
                            (DateTime)FilterRow["dateUntil" + column.ToString()],
                            TZ_CI.ClientID, ref dtColumn);

                        if (err != TzCommandError.OK) return err;
                        break;

                    case TzAmountReportColumnType.NetAmountScript:
                        //value is calculated in SetDifferenceAmounts
                        ht_index_coaAmountScript.Add(column, (string)FilterRow["columnFormula" + column.ToString()]);
                        break;
                    default:
                        break;
                }

                // Added for every column, including null for script, undefined and unloaded budget
                // columns, so the list position always matches column - 1.
                m_amountTables.Add(dtColumn);
            }

            return base.GetDataMember(TZ_CI);
        }

        /// <summary>
        /// Replaces columnBalanceTitle and columnPLTitle of each column with text parsed by the
        /// report's string builder, which is bound to the output data set, before the base
        /// finalizes.
        /// </summary>
        internal override TzCommandError FinalyzeDataSet(TzNetClient TZ_CI)
        {
            TzDSStringBuilder dsBuilder = TzReportUtils.GetReportStringBuilder(Type);
            dsBuilder.DS = TZ_CI.ds_out;

            // parse texts for columns
            for (int k = 1; k <= ColumnCount; k++)
            {
                FilterRow["columnBalanceTitle" + k.ToString()] = dsBuilder.ParseLocalizedText(FilterRow["columnBalanceTitle" + k.ToString()].ToString());
                FilterRow["columnPLTitle" + k.ToString()] = dsBuilder.ParseLocalizedText(FilterRow["columnPLTitle" + k.ToString()].ToString());
            }


            return base.FinalyzeDataSet(TZ_CI);
        }

        /// <summary>
        /// Every amount field is first set to zero, so a column with no table or no matching type
        /// stays zero. The column type picks the source; net-amount columns are left for
        /// SetDifferenceAmounts.
        /// </summary>
        protected override TzCommandError OnFillAmountFields(int accountFID, DataRow drAccount)
        {
            for (int i = 1; i <= ColumnCount; i++)
            {
                drAccount["amount" + i] = 0;

                DataTable dt = m_amountTables[i - 1];

                switch ((TzAmountReportColumnType)(int)FilterRow["columnType" + i.ToString()])
                {
                    case TzAmountReportColumnType.Undefined:
                    case TzAmountReportColumnType.NetAmountScript:
                        continue;
                    case TzAmountReportColumnType.Balance:
                        if (dt == null) continue;
                        // columnIsCF selects the balanceCF field instead of balance. The account
                        // needs a row in the table, because the first match is read directly.
                        if ((bool)FilterRow["columnIsCF" + i.ToString()])
                            drAccount["amount" + i] = dt.Select("accountID = " + accountFID.ToString())[0]["balanceCF"];
                        else
                            drAccount["amount" + i] = dt.Select("accountID = " + accountFID.ToString())[0]["balance"];
                        continue;
                    case TzAmountReportColumnType.Budget:
                        if (dt == null) continue;
                        // Sums the budget periods of this account within the column's date range
                        // through GetBudget.
                        drAccount["amount" + i] = GetBudget(dt, drAccount, accountFID,
                            (DateTime)FilterRow["dateFrom" + i.ToString()],
                            (DateTime)FilterRow["dateUntil" + i.ToString()]);
                        continue;
                    case TzAmountReportColumnType.CostCenter:
                        if (dt == null) continue;
                        drAccount["amount" + i] = dt.Select("accountFID = " + accountFID.ToString())[0]["amount"];
                        continue;
                    case TzAmountReportColumnType.CostCenterBudget:
                        // Only cost center budget columns break out to the code after the switch;
                        // every other case moves on to the next column.
                        break;
                    default: continue;
                }

                if (dt != null)
                {
                    drAccount["amount" + i] = dt.Select("accountFID = " + accountFID.ToString())[0]["amount"];
                    // For credit accounts the sign is flipped: 150 becomes -150 and -80 becomes
                    // 80, while zero stays zero.
                    if ((bool)drAccount["isCredit"])
                    {
                        if ((decimal)drAccount["amount" + i] > Decimal.Zero)
                            drAccount["amount" + i] = - Math.Abs((decimal)drAccount["amount" + i]);
                        else
                            drAccount["amount" + i] = Math.Abs((decimal)drAccount["amount" + i]);
                    }
                }
            }

            return base.OnFillAmountFields(accountFID, drAccount);
        }

        /// <summary>
        /// Fills the net-amount columns once the row's amounts are in place.
        /// </summary>
        protected override void PostAmountCalculation(DataRow targetRow)
        {
            SetDifferenceAmounts(targetRow);
        }

        /// <summary>
        /// Takes the balance minus the sum of all amount fields, including the net-amount columns
        /// themselves, and writes it into each NetAmountScript column. Example: balance 1000,
        /// amount1 600, amount2 300 and the rest zero gives 100.
        /// </summary>
        private void SetDifferenceAmounts(DataRow drAccount)
        {
            decimal differenceAmount = (decimal)drAccount["balance"];

            for (int i = 1; i <= ColumnCount; i++)
                differenceAmount = differenceAmount - (decimal)drAccount["amount" + i];

            for (int i = 1; i <= ColumnCount; i++)
            {
                if ((int)FilterRow["columnType" + i.ToString()] == (int)TzAmountReportColumnType.NetAmountScript)
                {
                    drAccount["amount" + i] = differenceAmount;

                    //Apply the script
                    if (FilterRow["columnFormula" + i.ToString()].ToString().Trim() != string.Empty)
                    {
                        string errorMsg;
                        decimal amount =
                        scriptManager.GetAmount(drAccount, ht_index_coaAmountScript[i], out errorMsg);
                        // The script result replaces the difference only when the script reports
                        // no error; otherwise the difference stays.
                        if (errorMsg == string.Empty)
                            drAccount["amount" + i] = amount;
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes net amounts on both the account row and its mirror after the base step has
        /// run on them.
        /// </summary>
        protected override void OnSetAmountsMirror(DataRow drAccountRow, DataRow drMirrorRow)
        {
            base.OnSetAmountsMirror(drAccountRow, drMirrorRow);

            SetDifferenceAmounts(drAccountRow);
            SetDifferenceAmounts(drMirrorRow);
        }

        /// <summary>
        /// Sums an account's budget periods whose month lies between the months of dateFrom and
        /// dateUntil. Only year and month are compared, so days are ignored. Example: a range from
        /// mid-March to early May of one year counts the March, April and May periods.
        /// </summary>
        private static decimal GetBudget(DataTable dtBudgetPeriod, DataRow drAccount, int accountFID,
            DateTime dateFrom, DateTime dateUntil)
        {
            Decimal amount = 0;

            foreach (DataRow drBudgetPeriod in dtBudgetPeriod.Select("accountFID = " + accountFID.ToString()))
            {
                if ((((DateTime)drBudgetPeriod["periodDate"]).Year == dateFrom.Year &&
                    ((DateTime)drBudgetPeriod["periodDate"]).Month >= dateFrom.Month) ||
                    ((DateTime)drBudgetPeriod["periodDate"]).Year > dateFrom.Year)
                {
                    if ((((DateTime)drBudgetPeriod["periodDate"]).Year == dateUntil.Year &&
                        ((DateTime)drBudgetPeriod["periodDate"]).Month <= dateUntil.Month) ||
                        ((DateTime)drBudgetPeriod["periodDate"]).Year < dateUntil.Year)
                        amount += (decimal)drBudgetPeriod["amount"];
                }
            }
            // Accounts of type 2 or 3 get the sum negated.
            if ((int)drAccount["accountType"] == 2 || (int)drAccount["accountType"] == 3)
                amount = -amount;

            // Decimal.Round without a mode rounds midpoints to even, so 10.125 becomes 10.12 and
            // 10.135 becomes 10.14.
            return Decimal.Round(amount, 2);
        }

        /// <summary>
        /// Maps amountN to compareAmountN, for example amount3 to compareAmount3. Matching is by
        /// whole name, so amount1 does not match amount10. Other names go to the base.
        /// </summary>
        protected override string OnGetCompareField(string fieldName)
        {
            for (int i = 1; i <= ColumnCount; i++)
            {
                if (fieldName == ("amount" + i.ToString()))
                {
                    return "compareAmount" + i.ToString();
                }
            }

            return base.OnGetCompareField(fieldName);
        }

        /// <summary>
        /// Adds FID1 through FIDN to the base's list of columns to remove.
        /// </summary>
        protected override void OnGetColumnsForRemove(List<string> colmns)
        {
            base.OnGetColumnsForRemove(colmns);

            for (int column = 1; column <= ColumnCount; column++)
                colmns.Add("FID" + column.ToString());

        }
    }
}
