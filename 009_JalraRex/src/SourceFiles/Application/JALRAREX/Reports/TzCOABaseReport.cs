/*
 * Builds chart-of-accounts report rows from a one-row filter table and an account tree.
 * CreateFilter puts defaults into row 0 of m_reportFilter, and GetFilter publishes the lookup
 * tables a filter dialog chooses from. GetDataMember then reads that row and works through each
 * account area. It fills account rows from balance, posting, budget and cost-center queries,
 * derives mirror, copy, result, group and counter rows from them, and keeps the rows that pass
 * visibility and zero tests. Subclasses shape the output only through the virtual properties and
 * On… hooks, which every helper reads on each call. Column names are built from the "#" masks, so
 * filter rows, report rows and temporary accumulator rows all share the same names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using static JalraRex.SqlQueries.TransactionCommon;
using IxtaVik;

using SLB = JalraRex;

namespace JalraRex
{
	/// <summary>
	/// Every private helper below reads CostCenterFieldCount, MaxBudgetMonthCount, AmountFields and
	/// CostCenterWithPrevYear again on each call. A subclass must therefore return the same values
	/// throughout one report run, or rows will miss columns that other helpers expect.
	/// </summary>
	internal abstract class TzCOABaseReport : TzReportBase
	{
		#region --- Static Members ---

		/// <summary>
		/// Upper bound for the group-level columns. GetDataMember creates groupLevel1 to
		/// groupLevel5, because its loop stops below 6, and caps each row's level at 5, so any
		/// deeper tree level is folded into the fifth.
		/// </summary>
		private static readonly int intGroupCount = 6;
		/// <summary>
		/// Column-name masks whose "#" is replaced by a 1-based number. Cost-center slot 2, for
		/// example, yields costCenter2, costCenterBudget2 and prevCostCenter2, and the Add, Reset
		/// and Reverse helpers address those cells by these names in any table.
		/// </summary>
		private static readonly string costCenterFiledMask = "costCenter#";
		private static readonly string costCenterBudgetFiledMask = "costCenterBudget#";
		/// <summary>
		/// Month and quarter columns are numbered from a 0-based month index. Month index 4 gives
		/// budgetMonth5 and, by the integer division 4 / 3 + 1, budgetQuarter2.
		/// </summary>
		private static readonly string budgetMonthFieldMask = "budgetMonth#";
		private static readonly string budgetQuaterFieldMask = "budgetQuarter#";
		private static readonly string prevCostCenterFiledMask = "prevCostCenter#";
		private static readonly string filedMaskSymbol = "#";
		#endregion
		#region --- New Methods ---

		/// <summary>
		/// Column whose sign decides, in the final pass, whether result rows and rows flagged
		/// name2usage keep name or name2. The test reads the value after it has been put into
		/// report sign.
		/// </summary>
		protected virtual string Name2DependentFieldName
		{
			get
			{
				return "balance";
			}
		}

		/// <summary>
		/// Extra decimal columns a subclass adds to every report row. The base list is empty, which
		/// makes every amount helper a no-op, and each name is also passed to OnGetCompareField.
		/// </summary>
		protected virtual string[] AmountFields
		{
			get
			{
				return new string[0];
			}
		}

		/// <summary>
		/// Hook called once for each account item row, after its balances, budgets and isEmpty flag
		/// are set and before its cost-center values are added. Subclasses fill their AmountFields
		/// columns in drAccount here; the base version leaves them at the 0 written by
		/// ResetAmounts.
		/// </summary>
		protected virtual TzCommandError OnFillAmountFields(int accountFID, DataRow drAccount)
		{
			return TzCommandError.cmNone;
		}

		/// <summary>
		/// Maps an amount column to the column that receives its percentage of the compare row. The
		/// empty string returned here tells SetCompareAmount to skip that amount column.
		/// </summary>
		protected virtual string OnGetCompareField(string fieldName)
		{
			return string.Empty;
		}
		/// <summary>
		/// When false, GetDataMember reads only the tree and the account master data. No balance,
		/// budget or cost-center query runs, and no group or counter totals are formed. Every
		/// visible row is kept, with no zero filtering, sign conversion, name merging or compare
		/// percentages.
		/// </summary>
		protected virtual bool WithAmounts
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Number of monthly budget columns, budgetMonth1 to budgetMonthN, plus one quarter column
		/// for each started group of three months. A value of 12 yields 12 month and 4 quarter
		/// columns. A value of 0 switches off the monthly breakdown, the quarterBudget flag and the
		/// budgetMonthN_date filter columns.
		/// </summary>
		protected virtual int MaxBudgetMonthCount
		{
			get
			{
				return 0;
			}
		}
		/// <summary>
		/// For each amount column that has a compare column, writes this row's value as a
		/// percentage of the same column in compareRow, adding the compare column to the table on
		/// first use. With no compare row, or a zero denominator, the result is 0; 50 against 200
		/// gives 25.
		/// </summary>
		protected void SetCompareAmount(DataRow dr, DataRow compareRow)
		{
			foreach (string strAmountColumn in AmountFields)
			{
				string compareField = OnGetCompareField(strAmountColumn);
				if (compareField != string.Empty)
				{
					if (!dr.Table.Columns.Contains(compareField))
					{
						dr.Table.Columns.Add(compareField, typeof(decimal));
					}
					if (compareRow != null && (decimal)compareRow[strAmountColumn] != 0)
					{
						// Both cells are cast straight to decimal, so the amount column must hold
						// a number in both rows. In GetDataMember every row has passed
						// ResetAmounts and the sign pass before this point.
						dr[compareField] = ((decimal)dr[strAmountColumn] / (decimal)compareRow[strAmountColumn]) * 100;
					}
					else
					{
						dr[compareField] = 0;
					}
				}
			}
		}

		/// <summary>
		/// Amount columns get no DefaultValue. New rows therefore hold DBNull in them until
		/// AddAmountValues or ResetAmounts writes a number.
		/// </summary>
		private void CreateAmountSchema(DataTable dt)
		{
			foreach (string strAmountColumn in AmountFields)
			{
				dt.Columns.Add(strAmountColumn, typeof(decimal));
			}
		}

		/// <summary>
		/// Adds the source row's amount columns into the target row (or subtracts them when
		/// addValue is false) and rounds each result to two decimals with decimal.Round's default
		/// banker's rounding. DBNull in either row is first replaced by 0, which also writes into
		/// the source row. Example: target 1.25 plus source 0.375 is 1.625, stored as 1.62.
		/// </summary>
		protected void AddAmountValues(DataRow targetRow, DataRow sourceRow, bool addValue)
		{
			foreach (string strAmountColumn in AmountFields)
			{
				if (Convert.IsDBNull(targetRow[strAmountColumn])) targetRow[strAmountColumn] = 0;
				if (Convert.IsDBNull(sourceRow[strAmountColumn])) sourceRow[strAmountColumn] = 0;
				targetRow[strAmountColumn] = decimal.Round((decimal)targetRow[strAmountColumn] + (addValue ? (decimal)sourceRow[strAmountColumn] : -(decimal)sourceRow[strAmountColumn]), 2);
			}
		}

		/// <summary>
		/// Hook called for each non-comment row at the end of the final pass. It runs after signs
		/// are converted and name and name2 are merged, and before compare percentages are
		/// computed.
		/// </summary>
		protected virtual void PostAmountCalculation(System.Data.DataRow targetRow)
		{
		}

		/// <summary>
		/// Splits each amount column between an account row and its mirror row. For asset and loss
		/// accounts (AssetsAndCosts) negative values move to the mirror; for the other types
		/// positive values move. The account cell is zeroed when its value moves. The result is +1
		/// if every value stayed, -1 if every value moved, 0 if they differ, and null with no
		/// amount fields. For an asset, A = 5 stays and B = -3 moves, giving 0.
		/// </summary>
		private int? SetAmountsMirror(DataRow drAccountRow, DataRow drMirrorRow, bool AssetsAndCosts)
		{
			int? result = null;
			foreach (string amountField in AmountFields)
			{
				int currentDirection = 0;
				if (AssetsAndCosts)
				{
					// A zero value counts as staying with the account on both sides, so a row
					// whose amounts are all zero returns +1.
					if ((decimal)drAccountRow[amountField] >= 0)
					{
						currentDirection = +1;
						drMirrorRow[amountField] = 0;
					}
					else
					{
						drMirrorRow[amountField] = (decimal)drAccountRow[amountField];
						drAccountRow[amountField] = 0;
						currentDirection = -1;
					}
				}
				else if ((decimal)drAccountRow[amountField] <= 0)
				{
					drMirrorRow[amountField] = 0;
					currentDirection = +1;
				}
				else
				{
					drMirrorRow[amountField] = (decimal)drAccountRow[amountField];
					drAccountRow[amountField] = 0;
					currentDirection = -1;
				}
				// Once a mix of directions has been seen the result is pinned at 0. Until then the
				// first direction is kept and compared with each later one.
				if (!result.HasValue || result.Value != 0)
				{
					if (!result.HasValue) result = currentDirection;
					else if ((result.Value > 0 && currentDirection < 0) || (result.Value < 0 && currentDirection > 0)) result = 0;
				}
			}
			// The hook runs once, after every amount field has been split, with both rows already
			// updated.
			OnSetAmountsMirror(drAccountRow, drMirrorRow);
			return result;
		}

		protected virtual void OnSetAmountsMirror(DataRow drAccountRow, DataRow drMirrorRow)
		{

		}

		/// <summary>
		/// Applies the rule of GetSignInReportingAmount to every amount column in place: credit
		/// rows are negated and debit rows are left as they are. Credit 100 becomes -100, credit
		/// -40 becomes 40, and debit -40 stays -40.
		/// </summary>
		private void SetSignInReportingAmounts(DataRow dr, bool isCredit)
		{
			foreach (string strAmountColumn in AmountFields)
			{
				decimal value = (decimal)dr[strAmountColumn];
				if ((isCredit && value > 0) || (!isCredit && value < 0))
				{
					dr[strAmountColumn] = -Math.Abs(value);
				}
				else
				{
					dr[strAmountColumn] = Math.Abs(value);
				}
			}
		}

		/// <summary>
		/// Tells whether any extra amount in the row is non-zero: a cost-center value (current,
		/// previous-year or budget) or a monthly or quarterly budget. Only columns present in the
		/// row's table are examined. Returns true on the first non-zero value, false if every
		/// present column is 0, and null if none of these columns exists; callers treat null as "no
		/// extra amounts".
		/// </summary>
		private bool? IsAmountNotEmpty(DataRow dr)
		{
			bool? result = null;
			foreach (string strAmountColumn in GetAllRespectAmountFileds())
			{
				if (dr.Table.Columns.Contains(strAmountColumn))
				{
					result = false;
					if ((decimal)dr[strAmountColumn] != 0)
					{
						return true;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Collects every extra amount column name in a fixed order: the AmountFields, then for
		/// each cost-center slot its budget, current and previous-year column, then the quarter and
		/// month budget columns. Previous-year names are listed even when CostCenterWithPrevYear is
		/// false, which is why IsAmountNotEmpty checks that each column exists.
		/// </summary>
		private string[] GetAllRespectAmountFileds()
		{
			List<string> result = new List<string>();
			result.AddRange(AmountFields);
			for (int currentCostCenterField = 1; currentCostCenterField < CostCenterFieldCount + 1; currentCostCenterField++)
			{
				string strCostCenterColumn = GetCostCenterBudgetFieldName(currentCostCenterField);
				result.Add(strCostCenterColumn);
				strCostCenterColumn = GetCostCenterFieldName(currentCostCenterField);
				result.Add(strCostCenterColumn);
				strCostCenterColumn = GetCostCenterFieldName(currentCostCenterField, true);
				result.Add(strCostCenterColumn);
			}
			// Each quarter name is inserted before its first month. With MaxBudgetMonthCount 6 the
			// tail reads budgetQuarter1, budgetMonth1 to 3, budgetQuarter2, budgetMonth4 to 6.
			for (int currentMoth = 0; currentMoth < MaxBudgetMonthCount; currentMoth++)
			{
				if (currentMoth % 3 == 0) result.Add(BudgetQuaterColumnName(currentMoth));
				result.Add(BudgetMonthColumnName(currentMoth));
			}
			return result.ToArray();
		}

		/// <summary>
		/// Zeroes the extra amount columns so that an account row starts from 0 before
		/// OnFillAmountFields runs and before group and counter sums add into it.
		/// </summary>
		private void ResetAmounts(DataRow dr)
		{
			foreach (string strAmountColumn in AmountFields)
			{
				dr[strAmountColumn] = 0;
			}
		}

		/// <summary>
		/// Adds the total budget column and the month and quarter budget columns, all with
		/// DefaultValue 0 so that rows created afterwards start from zero. The budget helpers below
		/// expect these names to exist in every row they touch.
		/// </summary>
		private void CreateBudgetSchema(DataTable dt)
		{
			dt.Columns.Add("budget", typeof(decimal));
			dt.Columns["budget"].DefaultValue = 0;
			for (int currentMoth = 0; currentMoth < MaxBudgetMonthCount; currentMoth++)
			{
				if (currentMoth % 3 == 0)
				{
					dt.Columns.Add(BudgetQuaterColumnName(currentMoth), typeof(decimal));
					dt.Columns[BudgetQuaterColumnName(currentMoth)].DefaultValue = 0;
				}
				dt.Columns.Add(BudgetMonthColumnName(currentMoth), typeof(decimal));
				dt.Columns[BudgetMonthColumnName(currentMoth)].DefaultValue = 0;

			}
		}

		/// <summary>
		/// Adds the total, monthly and quarterly budgets of sourceRow into targetRow, or subtracts
		/// them when addValue is false, replacing DBNull with 0 in both rows first. Unlike
		/// AddAmountValues these sums are not rounded here; GetDataMember rounds the total budget
		/// later.
		/// </summary>
		private void AddBudgetValues(DataRow targetRow, DataRow sourceRow, bool addValue)
		{
			string columnName = "budget";
			if (Convert.IsDBNull(targetRow[columnName])) targetRow[columnName] = 0;
			if (Convert.IsDBNull(sourceRow[columnName])) sourceRow[columnName] = 0;
			targetRow[columnName] = (decimal)targetRow[columnName] + (addValue ? (decimal)sourceRow[columnName] : -(decimal)sourceRow[columnName]);
			for (int currentMoth = 0; currentMoth < MaxBudgetMonthCount; currentMoth++)
			{
				columnName = BudgetMonthColumnName(currentMoth);
				if (Convert.IsDBNull(targetRow[columnName])) targetRow[columnName] = 0;
				if (Convert.IsDBNull(sourceRow[columnName])) sourceRow[columnName] = 0;
				targetRow[columnName] = (decimal)targetRow[columnName] + (addValue ? (decimal)sourceRow[columnName] : -(decimal)sourceRow[columnName]);
				// Quarter columns are handled only at month indexes 0, 3, 6 and so on. Each
				// quarter column is therefore combined once per call, not once per month.
				if (currentMoth % 3 == 0)
				{
					columnName = BudgetQuaterColumnName(currentMoth);
					if (Convert.IsDBNull(sourceRow[columnName])) sourceRow[columnName] = 0;
					if (Convert.IsDBNull(targetRow[columnName])) targetRow[columnName] = 0;
					targetRow[columnName] = (decimal)targetRow[columnName] + (addValue ? (decimal)sourceRow[columnName] : -(decimal)sourceRow[columnName]);
				}
			}
		}

		/// <summary>
		/// Puts the total, monthly and quarterly budgets into report sign, negating them when
		/// isCredit is true and leaving them unchanged otherwise. DBNull is read as 0.
		/// </summary>
		private void ApplyBudgetSignInReporting(DataRow row, bool isCredit)
		{
			row["budget"] = GetSignInReportingAmount(row.IsNull("budget") ? 0 : (decimal)row["budget"], isCredit);
			for (int currentMoth = 0; currentMoth < MaxBudgetMonthCount; currentMoth++)
			{
				row[BudgetMonthColumnName(currentMoth)] = GetSignInReportingAmount(row.IsNull(BudgetMonthColumnName(currentMoth)) ? 0 : (decimal)row[BudgetMonthColumnName(currentMoth)], isCredit);
				if (currentMoth % 3 == 0) row[BudgetQuaterColumnName(currentMoth)] = GetSignInReportingAmount(row.IsNull(BudgetQuaterColumnName(currentMoth)) ? 0 : (decimal)row[BudgetQuaterColumnName(currentMoth)], isCredit);
			}
		}

		/// <summary>
		/// Negates the total, monthly and quarterly budgets of one row. The total is cast without a
		/// DBNull check, so it must already be set; GetDataMember writes 0 into it before filling
		/// budgets.
		/// </summary>
		private void ReverseBudgetValues(DataRow row)
		{
			string columnName = "budget";
			row[columnName] = -(decimal)row[columnName];
			for (int currentMoth = 0; currentMoth < MaxBudgetMonthCount; currentMoth++)
			{
				columnName = BudgetMonthColumnName(currentMoth);
				if (Convert.IsDBNull(row[columnName])) row[columnName] = 0;
				row[columnName] = -(decimal)row[columnName];
				if (currentMoth % 3 == 0)
				{
					columnName = BudgetQuaterColumnName(currentMoth);
					if (Convert.IsDBNull(row[columnName])) row[columnName] = 0;
					row[columnName] = -(decimal)row[columnName];
				}
			}
		}

		/// <summary>
		/// Adds one date column per budget month to filter row 0. Month index N gets dateFrom moved
		/// forward by N months, or dateUntil once that date is no longer earlier than dateUntil.
		/// For a range from the 15th of one month to the end of the second month after it, with six
		/// months, the first three columns hold the 15th of each month and the last three hold
		/// dateUntil.
		/// </summary>
		private void AssignBudgetDates(DataTable dt, DateTime dateFrom, DateTime dateUntil)
		{
			for (int currentMoth = 0; currentMoth < MaxBudgetMonthCount; currentMoth++)
			{
				dt.Columns.Add(BudgetMonthColumnName(currentMoth) + "_date", typeof(DateTime));
				if (dateFrom.AddMonths(currentMoth) < dateUntil)
					dt.Rows[0][BudgetMonthColumnName(currentMoth) + "_date"] = dateFrom.AddMonths(currentMoth);
				else
					dt.Rows[0][BudgetMonthColumnName(currentMoth) + "_date"] = dateUntil;

			}
		}

		/// <summary>
		/// Fills the total, monthly and quarterly budget columns of one account row from the
		/// budget-period table. The account's periods, restricted to the selected cost centers if
		/// any, are merged per periodDate, and each distinct period is assigned to the next month
		/// column in date order. Only periods inside the month-aligned budget range add to the
		/// sums.
		/// </summary>
		private void FillBudgetFields(DataRow dr, int accountFID, DateTime dateBudgetFrom, DateTime dateBudgetUntil, DataTable dtBudget)
		{
			// The range is widened to whole months. The start moves to the first day of its month.
			// The end moves to the first of the following month (January of the next year when the
			// month is 12) and then steps back one day.
			DateTime budgetFrom = new DateTime(dateBudgetFrom.Year, dateBudgetFrom.Month, 1);
			DateTime budgetUntil = new DateTime(dateBudgetUntil.Month == 12 ? dateBudgetUntil.Year + 1 : dateBudgetUntil.Year, dateBudgetUntil.Month == 12 ? 1 : dateBudgetUntil.Month + 1, 1);
			budgetUntil = budgetUntil.AddDays(-1);
			string ccFilter = string.Empty;
			// Builds an OR filter from the cost-center ids in the filter row, where -1 marks an
			// unused slot. Slots set to 7 and 9 give " AND (costCenterFID = 7 OR costCenterFID =
			// 9)"; with no selection, the account condition stands alone.
			for (int currentCostCenterField = 1; currentCostCenterField < CostCenterFieldCount + 1; currentCostCenterField++)
			{
				if ((int)m_reportFilter.Rows[0][GetCostCenterFieldName(currentCostCenterField)] != -1)
				{
					ccFilter += (ccFilter == string.Empty ? string.Empty : " OR ") + "costCenterFID = " + (int)m_reportFilter.Rows[0][GetCostCenterFieldName(currentCostCenterField)];
				}
			}
			if (ccFilter != string.Empty) ccFilter = " AND (" + ccFilter + ")";
			// Select returns the account's periods sorted by periodDate. The merge loop below
			// depends on that order, because it only combines adjacent rows with equal dates.
			DataRow[] drBudgets = dtBudget.Select("accountFID = " + accountFID + ccFilter, "periodDate");
			List<DataRow> lstBudgads = new List<DataRow>();
			DataRow drCurrentBudget = null;
			// Rows sharing a periodDate, one per cost center, are summed into the first row of
			// their run. That row's amount cell in dtBudget is overwritten with the sum.
			foreach (DataRow dRow in drBudgets)
			{
				if (drCurrentBudget == null || (DateTime)drCurrentBudget["periodDate"] != (DateTime)dRow["periodDate"])
				{
					drCurrentBudget = dRow;
					lstBudgads.Add(drCurrentBudget);
				}
				else
				{
					drCurrentBudget["amount"] = (decimal)drCurrentBudget["amount"] + (decimal)dRow["amount"];
				}
			}
			// currentMoth counts distinct periods, not calendar months: the n-th period in date
			// order goes to column n. Once the last column is reached, later periods keep adding
			// into it, so with 12 columns and 14 periods, periods 12 to 14 all land in
			// budgetMonth12.
			int currentMoth = 0;
			foreach (DataRow drPeriodBudget in lstBudgads)
			{
				if (MaxBudgetMonthCount > 0)
				{
					// Month and quarter cells are set to 0 only when they hold DBNull. Values
					// already added by earlier periods of the same quarter are kept.
					if (Convert.IsDBNull(dr[BudgetMonthColumnName(currentMoth)])) dr[BudgetMonthColumnName(currentMoth)] = (decimal)0;
					if (Convert.IsDBNull(dr[BudgetQuaterColumnName(currentMoth)])) dr[BudgetQuaterColumnName(currentMoth)] = (decimal)0;
				}
				// Periods outside the range still advance the column index below, so their column
				// stays at 0 instead of being given to a later period.
				if ((DateTime)drPeriodBudget["periodDate"] >= budgetFrom && (DateTime)drPeriodBudget["periodDate"] <= budgetUntil)
				{
					dr["budget"] = (decimal)dr["budget"] + (decimal)drPeriodBudget["amount"];
					if (MaxBudgetMonthCount > 0)
					{
						dr[BudgetMonthColumnName(currentMoth)] = (decimal)dr[BudgetMonthColumnName(currentMoth)] + (decimal)drPeriodBudget["amount"];
						dr[BudgetQuaterColumnName(currentMoth)] = (decimal)dr[BudgetQuaterColumnName(currentMoth)] + (decimal)drPeriodBudget["amount"];

					}
				}
				if (currentMoth + 1 < MaxBudgetMonthCount) currentMoth++;
			}
		}

		/// <summary>
		/// Month index 0 maps to budgetMonth1.
		/// </summary>
		private string BudgetMonthColumnName(int currentMoth)
		{
			return budgetMonthFieldMask.Replace(filedMaskSymbol, (currentMoth + 1).ToString());
		}

		/// <summary>
		/// Month indexes 0 to 2 map to budgetQuarter1, 3 to 5 to budgetQuarter2, and so on.
		/// </summary>
		private string BudgetQuaterColumnName(int currentMoth)
		{
			return budgetQuaterFieldMask.Replace(filedMaskSymbol, (currentMoth / 3 + 1).ToString());
		}
		#endregion

		/// <summary>
		/// When true, mirror rows are skipped in the propagation pass, and only account item rows
		/// are kept among the rows that pass the amount test.
		/// </summary>
		protected virtual bool ShowOnlyAccounts
		{
			get
			{
				return false;
			}
		}
		#region --- Cost Center ---

		/// <summary>
		/// When true, an account row that is non-empty by balance, postings or budget is still
		/// marked empty if every current cost-center column is 0.
		/// </summary>
		protected virtual bool UseCCIsEmpty
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// When true, the mirror split and the zero test use balanceCF in place of balance, and the
		/// previous-year mirror split is skipped.
		/// </summary>
		protected virtual bool RespectToBalanceCF
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// When false, CheckIsZeroAmount ignores balance, previous balance and budget. It then
		/// keeps a row only if one of its extra amount or cost-center columns is non-zero.
		/// </summary>
		protected virtual bool RespectToBalance
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Number of cost-center slots N. Each slot adds costCenterK and costCenterBudgetK to
		/// report rows (plus prevCostCenterK with CostCenterWithPrevYear), and int columns of the
		/// same names to the filter row holding the chosen cost-center id, -1 for none. A value of
		/// 0 turns all cost-center work into no-ops.
		/// </summary>
		protected virtual int CostCenterFieldCount
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// Passed to GetCostCenterTable when the lookup list is built. When true, the cost-center
		/// posting query is not limited to one fiscal year.
		/// </summary>
		protected virtual bool IsProjectCostCenters
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// When true, the cost-center posting query is not limited to the report dates.
		/// </summary>
		protected virtual bool IsProjectWhole
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// When true, prevCostCenterK columns are added and filled from previous-year postings, and
		/// GetFilter leaves useForPreviousYear as it is.
		/// </summary>
		protected virtual bool CostCenterWithPrevYear
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Passed unchanged to both GetAccountsBalanceWithDataView calls.
		/// </summary>
		protected virtual bool CalculateNominalCF
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Adds the cost-center columns, including the previous-year ones when
		/// CostCenterWithPrevYear is set.
		/// </summary>
		private void CheckForCostCenterField(DataTable dt, System.Type columnType, object defValue)
		{
			CheckForCostCenterField(dt, columnType, defValue, true);
		}

		private void CheckForCostCenterBudgetField(DataTable dt, System.Type columnType, object defValue)
		{
			CheckForCostCenterBudgetField(dt, columnType, defValue, true);
		}

		/// <summary>
		/// Adds any missing current, previous-year and budget cost-center columns; previous-year
		/// columns are added only when withPrev and CostCenterWithPrevYear are both true.
		/// DefaultValue covers rows created later, while the loop writes defValue into existing
		/// rows, which would otherwise hold DBNull. Columns that already exist are left untouched.
		/// </summary>
		private void CheckForCostCenterField(DataTable dt, System.Type columnType, object defValue, bool withPrev)
		{
			for (int currentCostCenterField = 1; currentCostCenterField < CostCenterFieldCount + 1; currentCostCenterField++)
			{
				string strCostCenterColumn = GetCostCenterFieldName(currentCostCenterField);
				if (!dt.Columns.Contains(strCostCenterColumn))
				{
					dt.Columns.Add(strCostCenterColumn, columnType).DefaultValue = defValue;
					foreach (DataRow dr in dt.Rows) dr[strCostCenterColumn] = defValue;
				}
				if (withPrev && CostCenterWithPrevYear)
				{
					strCostCenterColumn = GetCostCenterFieldName(currentCostCenterField, true);
					if (!dt.Columns.Contains(strCostCenterColumn))
					{
						dt.Columns.Add(strCostCenterColumn, columnType).DefaultValue = defValue;
						foreach (DataRow dr in dt.Rows) dr[strCostCenterColumn] = defValue;
					}
				}
			}
			CheckForCostCenterBudgetField(dt, columnType, defValue, withPrev);
		}

		/// <summary>
		/// Adds the costCenterBudgetK columns in the same way. CheckForCostCenterField always ends
		/// with this call, so the filter table also receives these columns, as int -1.
		/// </summary>
		private void CheckForCostCenterBudgetField(DataTable dt, System.Type columnType, object defValue, bool withPrev)
		{
			for (int currentCostCenterField = 1; currentCostCenterField < CostCenterFieldCount + 1; currentCostCenterField++)
			{
				string strCostCenterColumn = GetCostCenterBudgetFieldName(currentCostCenterField);
				if (!dt.Columns.Contains(strCostCenterColumn))
				{
					dt.Columns.Add(strCostCenterColumn, columnType).DefaultValue = defValue;
					foreach (DataRow dr in dt.Rows) dr[strCostCenterColumn] = defValue;
				}
			}
		}

		/// <summary>
		/// Adds the source row's cost-center values into the target. Both rows must carry every
		/// enabled cost-center column as a decimal, including the previous-year and budget columns.
		/// </summary>
		private void AddCostCenterValues(DataRow targetRow, DataRow sourceRow)
		{
			AddCostCenterValues(targetRow, sourceRow, false);
		}

		private void AddCostCenterBudgetValues(DataRow targetRow, DataRow sourceRow)
		{
			AddCostCenterBudgetValues(targetRow, sourceRow, false);
		}

		/// <summary>
		/// With isOpposite the source values are subtracted instead of added. Previous-year columns
		/// are touched only when CostCenterWithPrevYear is set, and the budget columns always
		/// follow.
		/// </summary>
		private void AddCostCenterValues(DataRow targetRow, DataRow sourceRow, bool isOpposite)
		{
			for (int currentCostCenterField = 1; currentCostCenterField < CostCenterFieldCount + 1; currentCostCenterField++)
			{
				string strCostCenterColumn = GetCostCenterFieldName(currentCostCenterField);
				decimal ccValue = isOpposite ? -(decimal)sourceRow[strCostCenterColumn] : (decimal)sourceRow[strCostCenterColumn];
				targetRow[strCostCenterColumn] = (decimal)targetRow[strCostCenterColumn] + ccValue;
				if (CostCenterWithPrevYear)
				{
					strCostCenterColumn = GetCostCenterFieldName(currentCostCenterField, true);
					ccValue = isOpposite ? -(decimal)sourceRow[strCostCenterColumn] : (decimal)sourceRow[strCostCenterColumn];
					targetRow[strCostCenterColumn] = (decimal)targetRow[strCostCenterColumn] + ccValue;
				}
			}
			AddCostCenterBudgetValues(targetRow, sourceRow, isOpposite);
		}

		/// <summary>
		/// Reports empty when every current cost-center column is 0; previous-year and budget
		/// columns are not considered.
		/// </summary>
		private bool IsCostCenterEmpty(DataRow dataRow)
		{
			for (int currentCostCenterField = 1; currentCostCenterField < CostCenterFieldCount + 1; currentCostCenterField++)
			{
				string strCostCenterColumn = GetCostCenterFieldName(currentCostCenterField);
				if ((decimal)dataRow[strCostCenterColumn] != 0) return false;
			}
			return true;
		}

		private void AddCostCenterBudgetValues(DataRow targetRow, DataRow sourceRow, bool isOpposite)
		{
			for (int currentCostCenterField = 1; currentCostCenterField < CostCenterFieldCount + 1; currentCostCenterField++)
			{
				string strCostCenterColumn = GetCostCenterBudgetFieldName(currentCostCenterField);
				decimal ccValue = isOpposite ? -(decimal)sourceRow[strCostCenterColumn] : (decimal)sourceRow[strCostCenterColumn];
				targetRow[strCostCenterColumn] = (decimal)targetRow[strCostCenterColumn] + ccValue;
			}
		}

		/// <summary>
		/// Adds a tree row's cost-center values into a counter accumulator in report sign. The
		/// Abs-based branches amount to subtracting the value when the source row is credit and
		/// adding it when the source is debit. A credit source of 40 lowers the target by 40, and
		/// so does a debit source of -40.
		/// </summary>
		private void AddCounterCostCenterValues(DataRow targetRow, DataRow sourceRow)
		{
			for (int currentCostCenterField = 1; currentCostCenterField < CostCenterFieldCount + 1; currentCostCenterField++)
			{
				string strCostCenterColumn = GetCostCenterFieldName(currentCostCenterField);
				decimal ccValue = (decimal)sourceRow[strCostCenterColumn];
				if (((bool)sourceRow["isCredit"] && ccValue > 0) || (!(bool)sourceRow["isCredit"] && ccValue < 0))
				{
					targetRow[strCostCenterColumn] = (decimal)targetRow[strCostCenterColumn] - Math.Abs(ccValue);
				}
				else
				{
					targetRow[strCostCenterColumn] = (decimal)targetRow[strCostCenterColumn] + Math.Abs(ccValue);
				}
				if (CostCenterWithPrevYear)
				{
					strCostCenterColumn = GetCostCenterFieldName(currentCostCenterField, true);
					ccValue = (decimal)sourceRow[strCostCenterColumn];
					if (((bool)sourceRow["isCredit"] && ccValue > 0) || (!(bool)sourceRow["isCredit"] && ccValue < 0))
					{
						targetRow[strCostCenterColumn] = (decimal)targetRow[strCostCenterColumn] - Math.Abs(ccValue);
					}
					else
					{
						targetRow[strCostCenterColumn] = (decimal)targetRow[strCostCenterColumn] + Math.Abs(ccValue);
					}
				}
			}
			AddCounterCostCenterBudgetValues(targetRow, sourceRow);
		}

		/// <summary>
		/// Same sign rule, applied to the costCenterBudgetK columns.
		/// </summary>
		private void AddCounterCostCenterBudgetValues(DataRow targetRow, DataRow sourceRow)
		{
			for (int currentCostCenterField = 1; currentCostCenterField < CostCenterFieldCount + 1; currentCostCenterField++)
			{
				string strCostCenterColumn = GetCostCenterBudgetFieldName(currentCostCenterField);

				decimal ccValue = (decimal)sourceRow[strCostCenterColumn];
				if (((bool)sourceRow["isCredit"] && ccValue > 0) || (!(bool)sourceRow["isCredit"] && ccValue < 0))
				{
					targetRow[strCostCenterColumn] = (decimal)targetRow[strCostCenterColumn] - Math.Abs(ccValue);
				}
				else
				{
					targetRow[strCostCenterColumn] = (decimal)targetRow[strCostCenterColumn] + Math.Abs(ccValue);
				}
			}
		}

		/// <summary>
		/// Negates every cost-center value of the row, budget columns included.
		/// </summary>
		private void ReverseCounterCostCenterValues(DataRow row)
		{
			for (int currentCostCenterField = 1; currentCostCenterField < CostCenterFieldCount + 1; currentCostCenterField++)
			{
				string strCostCenterColumn = GetCostCenterFieldName(currentCostCenterField);
				row[strCostCenterColumn] = -(decimal)row[strCostCenterColumn];
				if (CostCenterWithPrevYear)
				{
					strCostCenterColumn = GetCostCenterFieldName(currentCostCenterField, true);
					row[strCostCenterColumn] = -(decimal)row[strCostCenterColumn];
				}
			}
			ReverseCounterCostCenterBudgetValues(row);
		}
		private void ReverseCounterCostCenterBudgetValues(DataRow row)
		{
			for (int currentCostCenterField = 1; currentCostCenterField < CostCenterFieldCount + 1; currentCostCenterField++)
			{
				string strCostCenterColumn = GetCostCenterBudgetFieldName(currentCostCenterField);
				row[strCostCenterColumn] = -(decimal)row[strCostCenterColumn];
			}
		}

		/// <summary>
		/// Zeroes the cost-center values. GetDataMember uses this on an account row after its
		/// values have been moved into the mirror row.
		/// </summary>
		private void ResetCostCenterValues(DataRow row)
		{
			for (int currentCostCenterField = 1; currentCostCenterField < CostCenterFieldCount + 1; currentCostCenterField++)
			{
				row[GetCostCenterFieldName(currentCostCenterField)] = decimal.Zero;
				if (CostCenterWithPrevYear)
				{
					row[GetCostCenterFieldName(currentCostCenterField, true)] = decimal.Zero;
				}
			}
			ResetCostCenterBudgetValues(row);
		}
		private void ResetCostCenterBudgetValues(DataRow row)
		{
			for (int currentCostCenterField = 1; currentCostCenterField < CostCenterFieldCount + 1; currentCostCenterField++)
			{
				row[GetCostCenterBudgetFieldName(currentCostCenterField)] = decimal.Zero;
			}
		}

		/// <summary>
		/// Puts the row's cost-center values into report sign: negated for credit rows, unchanged
		/// for debit rows.
		/// </summary>
		private void ApplyCostCenterSignInReporting(DataRow row)
		{
			for (int currentCostCenterField = 1; currentCostCenterField < CostCenterFieldCount + 1; currentCostCenterField++)
			{
				if (((bool)row["isCredit"] && (decimal)row[GetCostCenterFieldName(currentCostCenterField)] > 0) || (!(bool)row["isCredit"] && (decimal)row[GetCostCenterFieldName(currentCostCenterField)] < 0))
					row[GetCostCenterFieldName(currentCostCenterField)] = -Math.Abs((decimal)row[GetCostCenterFieldName(currentCostCenterField)]);
				else
					row[GetCostCenterFieldName(currentCostCenterField)] = Math.Abs((decimal)row[GetCostCenterFieldName(currentCostCenterField)]);
				if (CostCenterWithPrevYear)
				{
					if (((bool)row["isCredit"] && (decimal)row[GetCostCenterFieldName(currentCostCenterField, true)] > 0) || (!(bool)row["isCredit"] && (decimal)row[GetCostCenterFieldName(currentCostCenterField, true)] < 0))
						row[GetCostCenterFieldName(currentCostCenterField, true)] = -Math.Abs((decimal)row[GetCostCenterFieldName(currentCostCenterField, true)]);
					else
						row[GetCostCenterFieldName(currentCostCenterField, true)] = Math.Abs((decimal)row[GetCostCenterFieldName(currentCostCenterField, true)]);
				}
			}
			ApplyCostCenterBudgetSignInReporting(row);
		}

		private void ApplyCostCenterBudgetSignInReporting(DataRow row)
		{
			for (int currentCostCenterField = 1; currentCostCenterField < CostCenterFieldCount + 1; currentCostCenterField++)
			{
				if (((bool)row["isCredit"] && (decimal)row[GetCostCenterBudgetFieldName(currentCostCenterField)] > 0) || (!(bool)row["isCredit"] && (decimal)row[GetCostCenterBudgetFieldName(currentCostCenterField)] < 0))
					row[GetCostCenterBudgetFieldName(currentCostCenterField)] = -Math.Abs((decimal)row[GetCostCenterBudgetFieldName(currentCostCenterField)]);
				else
					row[GetCostCenterBudgetFieldName(currentCostCenterField)] = Math.Abs((decimal)row[GetCostCenterBudgetFieldName(currentCostCenterField)]);
			}
		}

		/// <summary>
		/// Slot index 3 gives costCenter3, or prevCostCenter3 when isPrev is true.
		/// </summary>
		private string GetCostCenterFieldName(int index)
		{
			return GetCostCenterFieldName(index, false);
		}

		protected string GetCostCenterFieldName(int index, bool isPrev)
		{
			if (isPrev) return prevCostCenterFiledMask.Replace(filedMaskSymbol, index.ToString());
			else return costCenterFiledMask.Replace(filedMaskSymbol, index.ToString());
		}

		private string GetCostCenterBudgetFieldName(int index)
		{
			return costCenterBudgetFiledMask.Replace(filedMaskSymbol, index.ToString());
		}
		#endregion

		/// <summary>
		/// Appends to the base class's list the three chart-selection columns that CreateFilter
		/// adds to the filter table.
		/// </summary>
		protected override List<string> GetAutoCopiedCoumns()
		{
			List<string> result = base.GetAutoCopiedCoumns();
			result.Add("coaFID");
			result.Add("accAreaFID");
			result.Add("coaViewFID");
			return result;
		}

		#region --- Overrides ---

		/// <summary>
		/// Adds the report's columns to filter row 0, which the base call must supply, and fills
		/// them with defaults. These cover the current and previous fiscal-year dates, the master
		/// chart of accounts, the first budget of the fiscal year and the display flags.
		/// GetDataMember reads each of these columns by name.
		/// </summary>
		internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
		{
			TzCommandError tzError = base.CreateFilter(TZ_CI);
			if (tzError != TzCommandError.cmNone) return tzError;


			// DateTime.Now only initialises the ref arguments; GetDates overwrites both.
			DateTime dateFrom = DateTime.Now;
			DateTime dateUntil = DateTime.Now;
			tzError = SQLTransaction.GetDates(TZ_CI, ref dateFrom, ref dateUntil);
			if (tzError != TzCommandError.cmNone) return tzError;

			DateTime prevDateFrom = DateTime.Now;
			DateTime prevDateUntil = DateTime.Now;
			// Same lookup for the previous fiscal year, which gives the default previous-year
			// range.
			tzError = SQLTransaction.GetDates(TZ_CI, ref prevDateFrom, ref prevDateUntil, TZ_CI.PreviousFiscalYearID);
			if (tzError != TzCommandError.cmNone) return tzError;

			TzDBManager dbm = new TzDBManager(TZ_CI, false, null);
			DataTable dtBudget = null;
			dbm.Reset();
			dbm.Table = TzTable.ftBudget;
			// Only budget ids of the current fiscal year are read. The first row becomes the
			// default budget, and -1 is stored when the year has none.
			dbm.SelFlt = dbm.SelFlt.Empty | TzBudgetFilter.flREC_ID;
			dbm.Criteria.Add(TzBudgetFilter.flFIS_ID, TzSQLOperator.opEqual, TZ_CI.FiscalYearID, true);
			tzError = dbm.dbSelect(out dtBudget);
			if (tzError != TzCommandError.cmNone)
				return tzError;

			m_reportFilter.Columns.Add("coaFID", typeof(int));
			m_reportFilter.Columns.Add("coaViewFID", typeof(int));
			m_reportFilter.Columns.Add("accAreaFID", typeof(int));
			m_reportFilter.Columns.Add("fiscalYearFID", typeof(int));
			m_reportFilter.Columns.Add("dateFrom", typeof(DateTime));
			m_reportFilter.Columns.Add("dateUntil", typeof(DateTime));
			m_reportFilter.Columns.Add("prevDateFrom", typeof(DateTime));
			m_reportFilter.Columns.Add("prevDateUntil", typeof(DateTime));
			m_reportFilter.Columns.Add("budgetFID", typeof(int));
			m_reportFilter.Columns.Add("budgetDateFrom", typeof(DateTime));
			m_reportFilter.Columns.Add("budgetDateUntil", typeof(DateTime));
			m_reportFilter.Columns.Add("inclEmptyItem", typeof(bool));
			m_reportFilter.Columns.Add("inclZeroAccount", typeof(bool));
			m_reportFilter.Columns.Add("inclZeroGroup", typeof(bool));
			m_reportFilter.Columns.Add("inclZeroCounterResult", typeof(bool));
			m_reportFilter.Columns.Add("inclInvisibleItem", typeof(bool));
			m_reportFilter.Columns.Add("useForPreviousYear", typeof(bool));
			m_reportFilter.Columns.Add("inclAccountCode", typeof(bool));
			m_reportFilter.Columns.Add("includeInactive", typeof(bool));
            m_reportFilter.Columns.Add("showAccPercentage", typeof(bool));
            m_reportFilter.Columns.Add("titleBefore1", typeof(bool));
			m_reportFilter.Columns.Add("titleBefore2", typeof(bool));
			m_reportFilter.Columns.Add("titleBefore3", typeof(bool));
			m_reportFilter.Columns.Add("titleBefore4", typeof(bool));
			m_reportFilter.Columns.Add("titleBefore5", typeof(bool));
			m_reportFilter.Columns.Add("titleAfter1", typeof(bool));
			m_reportFilter.Columns.Add("titleAfter2", typeof(bool));
			m_reportFilter.Columns.Add("titleAfter3", typeof(bool));
			m_reportFilter.Columns.Add("titleAfter4", typeof(bool));
			m_reportFilter.Columns.Add("titleAfter5", typeof(bool));
			m_reportFilter.Columns.Add("fiscalYearName", typeof(string));
			m_reportFilter.Columns.Add("prevFiscalYearName", typeof(string));
			m_reportFilter.Columns.Add("additionalTitle", typeof(string));

			DataRow drFilterRow = m_reportFilter.Rows[0];

			dbm.Reset();
			dbm.Table = TzTable.ftCOAView;
			dbm.SelFlt = dbm.SelFlt.Empty | TzCOAFilter.flREC_ID;
			dbm.Criteria.Add(TzCOAFilter.flCLI_ID, TzSQLOperator.opEqual, TZ_CI.ClientID, true);
			// der aktive Kontenplan ist in diesem Schema der Hauptkontenplan des Mandanten (COA.isMaster; einen Zustand
			// der Kontenplanansicht hat die Tabelle COA nicht)
			dbm.Criteria.Add(TzCOAFilter.isMaster, TzSQLOperator.opEqual, true, true);
			DataTable dtActiveCOAView = null;
			tzError = dbm.dbSelect(out dtActiveCOAView);
			if (tzError != TzCommandError.cmNone) return tzError;
			// Without a master chart the method stops with cmNotFound, and the columns added above
			// stay in the filter table.
			if (dtActiveCOAView.Rows.Count == 0) return TzCommandError.cmNotFound;

			// Spaltenname statt TzCOAFilter.flREC_ID.ToString(): Mono nennt einen Wert mit Aliasnamen beliebig nach einem von ihnen
			int coaFID = (int)dtActiveCOAView.Rows[0]["coaID"];


			drFilterRow["coaFID"] = coaFID;
			// -1 in coaViewFID means no view state is read and every group counts as expanded. -1
			// in accAreaFID means every account area of the client is processed.
			drFilterRow["coaViewFID"] = -1;
			drFilterRow["accAreaFID"] = -1;
			drFilterRow["dateFrom"] = dateFrom;
			drFilterRow["dateUntil"] = dateUntil;
			if (dtBudget.Rows.Count > 0)
				drFilterRow["budgetFID"] = dtBudget.Rows[0]["budgetID"];
			else
				drFilterRow["budgetFID"] = -1;
			// The budget range starts as the full report range; GetDataMember clamps any later
			// setting back into that range.
			drFilterRow["budgetDateFrom"] = dateFrom;
			drFilterRow["budgetDateUntil"] = dateUntil;
			drFilterRow["prevDateFrom"] = prevDateFrom;
			drFilterRow["prevdateUntil"] = prevDateUntil;
			drFilterRow["inclEmptyItem"] = false;
			drFilterRow["inclZeroAccount"] = false;
			drFilterRow["inclZeroGroup"] = true;
			drFilterRow["inclZeroCounterResult"] = true;
			drFilterRow["inclInvisibleItem"] = false;
			drFilterRow["useForPreviousYear"] = true;
			drFilterRow["inclAccountCode"] = true;
			drFilterRow["includeInactive"] = false;
			drFilterRow["showAccPercentage"] = true;
			drFilterRow["titleBefore1"] = true;
			drFilterRow["titleBefore2"] = false;
			drFilterRow["titleBefore3"] = false;
			drFilterRow["titleBefore4"] = false;
			drFilterRow["titleBefore5"] = false;
			drFilterRow["titleAfter1"] = true;
			drFilterRow["titleAfter2"] = true;
			drFilterRow["titleAfter3"] = true;
			drFilterRow["titleAfter4"] = true;
			drFilterRow["titleAfter5"] = true;

			// Adds one int column per cost-center slot, set to -1 (no cost center), without
			// previous-year columns. The budget slot columns are added as well, through
			// CheckForCostCenterField.
			if (CostCenterFieldCount > 0) CheckForCostCenterField(m_reportFilter, typeof(int), -1, false);

			// The quarter flag exists only for reports with monthly budgets, and it starts as
			// false.
			if (MaxBudgetMonthCount > 0)
			{
				m_reportFilter.Columns.Add("quarterBudget", typeof(bool));
				drFilterRow["quarterBudget"] = false;
			}
			return TzCommandError.cmNone;
		}

		/// <summary>
		/// Publishes the lookup tables for choosing filter values through AddOutReportFilterTable.
		/// These are charts, views, account areas, budgets, the default budget, the previous fiscal
		/// year and, with cost-center slots, the cost centers. It also writes the fiscal-year names
		/// into the filter row, adds missing filter columns, and clears useForPreviousYear for
		/// report types that do not show a previous year.
		/// </summary>
		internal override TzCommandError GetFilter(TzNetClient TZ_CI, System.Data.DataTable dtFilter)
		{
			TzCommandError tzError = base.GetFilter(TZ_CI, dtFilter);
			if (tzError != TzCommandError.cmNone) return tzError;

			TzDBManager dbm = new TzDBManager(TZ_CI, false, null);

			dbm.Table = TzTable.ftCOAView;
			// All columns except the client id are read.
			dbm.SelFlt = dbm.SelFlt.All ^ TzCOAFilter.flCLI_ID;
			dbm.Criteria.Add(TzCOAFilter.flCLI_ID, TzSQLOperator.opEqual, TZ_CI.ClientID, true);
			DataTable dtCOAView = null;
			tzError = dbm.dbSelect(out dtCOAView);
			if (tzError != TzCommandError.cmNone) return tzError;
			AddOutReportFilterTable(TZ_CI, dtCOAView);

			// die Ansichten hängen in diesem Schema am Kontenplan (COAView.coaFID), nicht am Mandanten
			ArrayList coaFIDs = new ArrayList();
			foreach (DataRow drCOA in dtCOAView.Rows) coaFIDs.Add(drCOA["coaID"]);
			// An empty IN list is replaced by -1 so that the criterion still has a value.
			if (coaFIDs.Count == 0) coaFIDs.Add(-1);
			dbm.Table = TzTable.ftCOAViewFrn;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.Criteria.Add(TzCOAViewFilter.coaFID, TzSQLOperator.opIN, coaFIDs, true);
			DataTable dtCOAViewFrn = null;
			tzError = dbm.dbSelect(out dtCOAViewFrn);
			if (tzError != TzCommandError.cmNone) return tzError;
			AddOutReportFilterTable(TZ_CI, dtCOAViewFrn);

			dbm.Table = TzTable.ftAccountArea;
			// einen Code hat der Kontenbereich in diesem Schema nicht
			dbm.SelFlt = dbm.SelFlt.Empty | TzAccountAreaFilter.flREC_ID | TzAccountAreaFilter.flNAME | TzAccountAreaFilter.balanceOrNominal;
			dbm.Criteria.Add(TzAccountAreaFilter.flCLI_ID, TzSQLOperator.opEqual, TZ_CI.ClientID, true);
			DataTable dtAccountArea = null;
			tzError = dbm.dbSelect(out dtAccountArea);
			if (tzError != TzCommandError.cmNone) return tzError;
			AddOutReportFilterTable(TZ_CI, dtAccountArea);

			DataTable dtBudget = null;
			dbm.Table = TzTable.ftBudget;
			// einen Code hat das Budget in diesem Schema nicht, die Bemerkung ist eine Spalte des Budgets selbst
			dbm.SelFlt = dbm.SelFlt.Empty | TzBudgetFilter.flREC_ID | TzBudgetFilter.flNAME | TzBudgetFilter.comment;
			dbm.FrnFlt = dbm.FrnFlt.Empty;
			dbm.Criteria.Add(TzBudgetFilter.flFIS_ID, TzSQLOperator.opEqual, TZ_CI.FiscalYearID, true);
			tzError = dbm.dbSelect(out dtBudget);
			if (tzError != TzCommandError.cmNone) return tzError;
			AddOutReportFilterTable(TZ_CI, dtBudget);

			DataTable dtDefBudget = null;
			dbm.Table = TzTable.ftIsDefault;
			dbm.SelFlt = dbm.SelFlt.Empty | TzIsDefaultFilter.flDEFAULT_ID;
			dbm.Criteria.Add(TzIsDefaultFilter.flCLI_ID, TzSQLOperator.opEqual, TZ_CI.ClientID, true);
			tzError = dbm.dbSelect(out dtDefBudget);
			if (tzError != TzCommandError.cmNone) return tzError;

			// The default budget id is taken from the fiscal-year row and written into the first
			// IsDefault row, so both queries must return a row for this client and fiscal year.
			dtDefBudget.Columns.Add("defBudgetFID", typeof(int));
			dbm.Reset();
			dbm.Table = TzTable.ftFiscalYear;
			dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.flDEFBUDGET_ID | TzFiscalYearFilter.flNAME;
			dbm.Criteria.Add(TzFiscalYearFilter.flREC_ID, TzSQLOperator.opEqual, TZ_CI.FiscalYearID, true);
			DataTable dtFiscalYear = null;
			tzError = dbm.dbSelect(out dtFiscalYear);
			if (tzError != TzCommandError.cmNone) return tzError;

			dtDefBudget.Rows[0]["defBudgetFID"] = dtFiscalYear.Rows[0]["defBudgetFID"];
			AddOutReportFilterTable(TZ_CI, dtDefBudget);

			DataTable dtPrevFiscalYear = null;
			dbm.Table = TzTable.ftFiscalYear;
			// Code und feste Kurse (WithFix) hat das Geschäftsjahr in diesem Schema nicht
			dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.flNAME;
			dbm.Criteria.Add(TzFiscalYearFilter.flREC_ID, TzSQLOperator.opEqual, TZ_CI.PreviousFiscalYearID, true);
			tzError = dbm.dbSelect(out dtPrevFiscalYear);
			if (tzError != TzCommandError.cmNone) return tzError;
			dtPrevFiscalYear.TableName = "PreviousFY";
			AddOutReportFilterTable(TZ_CI, dtPrevFiscalYear);


			if (dtFiscalYear.Rows.Count > 0) FilterRow["fiscalYearName"] = dtFiscalYear.Rows[0]["name"];
			// The previous year's name is set only when the client has a previous fiscal year.
			if (dtPrevFiscalYear.Rows.Count > 0 && TZ_CI.IsPrevFYExists) FilterRow["prevFiscalYearName"] = dtPrevFiscalYear.Rows[0]["name"];

			if (CostCenterFieldCount > 0)
			{
				DataTable dtCostCenter = null;
				tzError = TZ_CI.GetCostCenterTable(true, IsProjectCostCenters, true, false, ref dtCostCenter);
				if (tzError != TzCommandError.cmNone) return tzError;
				AddOutReportFilterTable(TZ_CI, dtCostCenter);
			}

			// A missing column is added with its CreateFilter default; a column that is present
			// keeps its stored value.
			if (!m_reportFilter.Columns.Contains("inclAccountCode"))
			{
				m_reportFilter.Columns.Add("inclAccountCode", typeof(bool));
				m_reportFilter.Rows[0]["inclAccountCode"] = true;
			}

			if (!m_reportFilter.Columns.Contains("includeInactive"))
			{
				m_reportFilter.Columns.Add("includeInactive", typeof(bool));
				m_reportFilter.Rows[0]["includeInactive"] = false;
			}

			if (MaxBudgetMonthCount > 0 && !m_reportFilter.Columns.Contains("quarterBudget"))
			{
				m_reportFilter.Columns.Add("quarterBudget", typeof(bool));
				m_reportFilter.Rows[0]["quarterBudget"] = false;
			}
			// die Typen rtACC_LIST, rtDelta_Analysis, rtEquity, rtEquity_Change_Analysis, rtProfit_Loss_Accounting und
			// rtProfit_Loss_EquityType eines anderen Produkts gibt es hier nicht; das Vorjahr zeigen hier die Berichte mit Vorjahr
			// (Einstellungen coa_withPrevFY, coa_withPrevFYandBudget) und die mit dem Vorjahr der Kostenstellen
			TzReportSettingsType settingsType = TzAttributProvider.GetReport(Type).ReportSettingsType;
			// useForPreviousYear is forced to false unless the report is a cash-flow or
			// profit-and-loss type, uses a previous-year settings type, or shows previous-year
			// cost centers.
			if (Type != TzReportType.rtCASH_FLOW && Type != TzReportType.rtCash_Flow && Type != TzReportType.rtProfit_Loss &&
				settingsType != TzReportSettingsType.coa_withPrevFY && settingsType != TzReportSettingsType.coa_withPrevFYandBudget && !CostCenterWithPrevYear)
			{
				m_reportFilter.Rows[0]["useForPreviousYear"] = false;
			}
			return tzError;
		}

		/// <summary>
		/// Builds the report rows. For each account area it reads the tree, fills item rows from
		/// the queries, and derives mirror, copy, result, group and counter rows from them. It then
		/// flattens group names and imports the rows that pass the tests into dtPrevDataMember,
		/// which collects every area. After the loop, signs, names and compare percentages are
		/// finalised on the collected rows, and the filter row gets cost-center descriptions and
		/// budget month dates.
		/// </summary>
		internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
		{
			TzCommandError err = TzCommandError.cmNone;
			DataTable dtPrevDataMember = null;
			TzDBManager dbm = new TzDBManager(TZ_CI, false, null);

			int coaFID = (int)m_reportFilter.Rows[0]["coaFID"];
			int accAreaFID = (int)m_reportFilter.Rows[0]["accAreaFID"];
			int coaViewFID = (int)m_reportFilter.Rows[0]["coaViewFID"];
			int budgetFID = (int)m_reportFilter.Rows[0]["budgetFID"];

			bool inclEmptyItem = (bool)m_reportFilter.Rows[0]["inclEmptyItem"];
			bool inclZeroAccount = (bool)m_reportFilter.Rows[0]["inclZeroAccount"];
			bool inclZeroGroup = (bool)m_reportFilter.Rows[0]["inclZeroGroup"];
			bool inclZeroCounterResult = (bool)m_reportFilter.Rows[0]["inclZeroCounterResult"];
			bool inclInvisibleItem = (bool)m_reportFilter.Rows[0]["inclInvisibleItem"];
			bool useForPreviousYear = (bool)m_reportFilter.Rows[0]["useForPreviousYear"];

			// ResetBudget defaults to true, which replaces the chosen budget with -1. Budget
			// periods are then selected for id -1, and GetCostCenterBudget takes its no-budget
			// branch.
			if (ResetBudget) budgetFID = -1;

			DateTime dateFrom = (DateTime)m_reportFilter.Rows[0]["dateFrom"];
			DateTime dateUntil = (DateTime)m_reportFilter.Rows[0]["dateUntil"];
            DateTime prevDateFrom = (DateTime)m_reportFilter.Rows[0]["prevDateFrom"];
			DateTime prevDateUntil = (DateTime)m_reportFilter.Rows[0]["prevDateUntil"];

			// With no previous year, or with the previous year switched off, both previous-year
			// dates become DateTime.MinValue, and that range is what the previous-year balance
			// query receives.
			if (TZ_CI.IsFirstFiscalYear || !useForPreviousYear)
			{
				prevDateFrom = DateTime.MinValue;
				prevDateUntil = DateTime.MinValue;
			}

			DateTime budgetDateFrom = (DateTime)m_reportFilter.Rows[0]["budgetDateFrom"];
			DateTime budgetDateUntil = (DateTime)m_reportFilter.Rows[0]["budgetDateUntil"];
			// The budget range is clamped into the report range; for example, a budget end after
			// dateUntil is cut back to dateUntil.
			if (budgetDateFrom < dateFrom) budgetDateFrom = dateFrom;
			if (budgetDateUntil > dateUntil) budgetDateUntil = dateUntil;

			DataTable dtBudget = null;
			dbm.Table = TzTable.ftBudgetPeriod;
			dbm.SelFlt = dbm.SelFlt.Empty | TzBudgetPeriodFilter.flPERIOD_DATE | TzBudgetPeriodFilter.flGL_ACCCOUNT_ID
				| TzBudgetPeriodFilter.flAMOUNT | TzBudgetPeriodFilter.flCOST_CENTER_ID;
			dbm.Criteria.Add(TzBudgetPeriodFilter.flBUDGET_ID, TzSQLOperator.opEqual, budgetFID, true);
			// Rows come back ordered by account and period date; FillBudgetFields sorts each
			// account's rows again in any case.
			dbm.Order.Add(TzBudgetPeriodFilter.flGL_ACCCOUNT_ID);
			dbm.Order.Add(TzBudgetPeriodFilter.flPERIOD_DATE);
			err = dbm.dbSelect(out dtBudget);
			if (err != TzCommandError.cmNone) return err;


			dbm.Table = TzTable.ftIsDefault;
			dbm.SelFlt = dbm.SelFlt.Empty | TzIsDefaultFilter.flCURRENCY_ID;
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzIsDefaultFrnFilter.flCURRENCY_CODE;
			dbm.Criteria.Add(TzIsDefaultFilter.flCLI_ID, TzSQLOperator.opEqual, TZ_CI.ClientID, true);
			TzDataTable dtDefault;
			err = dbm.dbSelect(out dtDefault);
			if (err != TzCommandError.cmNone) return err;

			DataTable dtAccountArea = null;
			dbm.Table = TzTable.ftAccountArea;
			// einen Code hat der Kontenbereich in diesem Schema nicht; gelesen wird unten, ob er Bilanz oder Erfolgsrechnung ist
			dbm.SelFlt = dbm.SelFlt.Empty | TzAccountAreaFilter.flREC_ID | TzAccountAreaFilter.flNAME | TzAccountAreaFilter.balanceOrNominal;
			// -1 reads every area of the client; otherwise only the chosen area is read.
			if (accAreaFID == -1)
				dbm.Criteria.Add(TzAccountAreaFilter.flCLI_ID, TzSQLOperator.opEqual, TZ_CI.ClientID, true);
			else
				dbm.Criteria.Add(TzAccountAreaFilter.flREC_ID, TzSQLOperator.opEqual, accAreaFID, true);
			err = dbm.dbSelect(out dtAccountArea);
			if (err != TzCommandError.cmNone) return err;

			// Without any area, a placeholder row with id -1 is added so that the loop below runs
			// once.
			if (dtAccountArea.Rows.Count == 0)
			{
				dtAccountArea.Rows.Add(dtAccountArea.NewRow());
				dtAccountArea.Rows[0]["accAreaID"] = -1;
			}
			if (TZ_CI.FiscalYearID != TZ_CI.PreviousFiscalYearID)
			{
				TzDataTable dtFYAll = null;
				dbm.Table = TzTable.ftFiscalYear;
				// feste Kurse (IS_FIX_VAL) hat das Geschäftsjahr in diesem Schema nicht
				dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.flREC_ID;
				dbm.Criteria.Add(TzFiscalYearFilter.flREC_ID, TzSQLOperator.opEqual, TZ_CI.FiscalYearID, true);
				if (TZ_CI.PreviousFiscalYearID != TZ_CI.PrePreviousFiscalYearID)
				{
					dbm.Criteria.GroupOperator(TzSQLGroupOperator.gpOR);
					dbm.Criteria.Add(TzFiscalYearFilter.flREC_ID, TzSQLOperator.opEqual, TZ_CI.PreviousFiscalYearID, true);
				}

				err = dbm.dbSelect(out dtFYAll);
				if (err != TzCommandError.cmNone) return err;
			}

			// Each area is processed on its own tree: m_dataMember is cleared and reselected here.
			// dtMainResults and the area totals are created anew inside the loop, so account
			// values never carry over between areas.
			foreach (DataRow drAccArea in dtAccountArea.Rows)
			{
				accAreaFID = (int)drAccArea["accAreaID"];
				m_dataMember = null;
				DataTable dtAccStates = null;
				dbm.Table = TzTable.ftCOATreeView;
				dbm.SelFlt = dbm.SelFlt.All;
				// Bemerkung (remarks) und Vergleichselement (compareFID) sind in diesem Schema Spalten des Baums (SelFlt.All);
				// Filterelement und Sortierfolge hat er nicht: die Reihenfolge gibt TzTreeBuilder.Sort (Gruppe und Vorgänger)
				dbm.FrnFlt = dbm.FrnFlt.Empty;
				// The tree is selected with the chart id from the filter and the current area,
				// ordered by code.
				dbm.Criteria.Add(TzCOATreeViewFilter.flCVIEW_ID, TzSQLOperator.opEqual, coaFID, true);
				dbm.Criteria.Add(TzCOATreeViewFilter.flACC_AREA_ID, TzSQLOperator.opEqual, accAreaFID, true);
				dbm.Order.Add(TzCOATreeViewFilter.code, SortOrder.Ascending);
				err = dbm.dbSelect(out m_dataMember);
				if (err != TzCommandError.cmNone) return err;

				// in diesem Schema steht NULL, wo der Bericht 0 (oberste Ebene, erstes Element) und -1 (kein Konto, kein
				// Vergleich) liest, wie der Kontenplan-Baum des Servers (CoaTreeViewManager.Tree.cs) die Ebene sendet
				foreach (DataRow dr in m_dataMember.Rows)
				{
					if (dr["groupID"] == DBNull.Value) dr["groupID"] = 0;
					if (dr["parentID"] == DBNull.Value) dr["parentID"] = 0;
					if (dr["accountFID"] == DBNull.Value) dr["accountFID"] = -1;
					if (dr["compareFID"] == DBNull.Value) dr["compareFID"] = -1;
				}

				// Working and output columns are added to each freshly selected tree; the later
				// passes read them by these names.
				m_dataMember.Columns.Add("level", typeof(int));
				m_dataMember.Columns.Add("state", typeof(bool));
				m_dataMember.Columns.Add("balance", typeof(decimal));
				m_dataMember.Columns.Add("prevBalance", typeof(decimal));
				m_dataMember.Columns.Add("balanceFC", typeof(decimal));
				m_dataMember.Columns.Add("prevBalanceFC", typeof(decimal));
				m_dataMember.Columns.Add("balanceCFFC", typeof(decimal));
				m_dataMember.Columns.Add("compareBalance", typeof(decimal));
				m_dataMember.Columns.Add("comparePrevBalance", typeof(decimal));
				m_dataMember.Columns.Add("compareBudget", typeof(decimal));
				m_dataMember.Columns.Add("balanceCF", typeof(decimal));
				m_dataMember.Columns.Add("debitAmount", typeof(decimal));
				m_dataMember.Columns.Add("creditAmount", typeof(decimal));
				m_dataMember.Columns.Add("accountType", typeof(int));
				m_dataMember.Columns.Add("accAreaName", typeof(string));
				m_dataMember.Columns.Add("isEmpty", typeof(bool));
				m_dataMember.Columns.Add("doubledGroup", typeof(bool));
				m_dataMember.Columns.Add("currencyCode", typeof(string));
				m_dataMember.Columns.Add("currencyFID", typeof(int));
				m_dataMember.Columns.Add("isInvisibleByFlag", typeof(bool));
                    // isInvisible_tmp keeps the tree's own invisibility flag. The filtering passes
                    // work on an adjusted flag, and the original is restored on the output rows at
                    // the end.
                    m_dataMember.Columns.Add("isInvisible_tmp", typeof(bool));
                    for (int groupLevel = 1; groupLevel < intGroupCount; groupLevel++)
				{
					m_dataMember.Columns.Add("groupLevel" + groupLevel, typeof(string));
				}
				m_dataMember.Columns.Add("typeName", typeof(string));
				// das Kennzeichen inaktiver Konten steht in diesem Schema am Konto (unten aus Account gelesen)
				m_dataMember.Columns.Add("isInactiv", typeof(bool));
				m_dataMember.Columns["isInactiv"].DefaultValue = false;
				m_dataMember.Columns["state"].DefaultValue = true;
				m_dataMember.Columns["balance"].DefaultValue = 0;
				m_dataMember.Columns["prevBalance"].DefaultValue = 0;
				m_dataMember.Columns["balanceCF"].DefaultValue = 0;

				m_dataMember.Columns["balanceFC"].DefaultValue = 0;
				m_dataMember.Columns["prevBalanceFC"].DefaultValue = 0;
				m_dataMember.Columns["balanceCFFC"].DefaultValue = 0;
				m_dataMember.Columns["debitAmount"].DefaultValue = 0;
				m_dataMember.Columns["creditAmount"].DefaultValue = 0;
				m_dataMember.Columns["doubledGroup"].DefaultValue = false;
				m_dataMember.Columns["isInvisibleByFlag"].DefaultValue = false;
				for (int groupLevel = 1; groupLevel < intGroupCount; groupLevel++)
				{
					m_dataMember.Columns["groupLevel" + groupLevel].DefaultValue = string.Empty;
				}
				m_dataMember.Columns["accountType"].DefaultValue = 0;
				m_dataMember.Columns["typeName"].DefaultValue = "unknown";
				m_dataMember.Columns["isEmpty"].DefaultValue = true;
				m_dataMember.Columns["currencyCode"].DefaultValue = string.Empty;

				// Rows that do not get a currency from a balance row report in the client's
				// default currency.
				m_dataMember.Columns["currencyFID"].DefaultValue = dtDefault.Rows[0]["defCurrencyFID"].IntValue;

				TzUtils.SetDefaultValues(m_dataMember);

				// Cost-center, budget and amount columns must exist before any row is filled,
				// because every Add, Reset and Reverse helper casts those cells directly.
				CheckForCostCenterField(m_dataMember, typeof(decimal), decimal.Zero);

				CreateBudgetSchema(m_dataMember);

				CreateAmountSchema(m_dataMember);

				// An area without tree rows adds nothing. When an earlier area has created the
				// collecting table, m_dataMember is pointed back at it.
				if (m_dataMember.Rows.Count == 0) { if (dtPrevDataMember != null) m_dataMember = dtPrevDataMember; continue; }

				// View states are read only when a chart view was chosen.
				if (coaViewFID != -1)
				{
					dbm.Table = TzTable.ftCOATreeViewState;
					dbm.SelFlt = dbm.SelFlt.Empty | TzCOATreeViewStateFilter.flSTATE | TzCOATreeViewStateFilter.flCOATREEVIEW_ID;
					dbm.Criteria.Add(TzCOATreeViewStateFilter.flCOAVIEW_ID, TzSQLOperator.opEqual, coaViewFID, true);
					err = dbm.dbSelect(out dtAccStates);
					if (err != TzCommandError.cmNone) return err;
				}
					foreach (DataRow dr in m_dataMember.Rows)
					{
						// While processing, invisible tree items are treated as visible when
						// inclInvisibleItem is set. isInvisibleByFlag stores the adjusted value so
						// that the amount-based split below does not reveal a row hidden by flag.
						dr["isInvisible_tmp"] = (bool)dr["isInvisible"];
						if ((bool)dr["isInvisible"]) dr["isInvisible"] = !inclInvisibleItem;
						dr["isInvisibleByFlag"] = (bool)dr["isInvisible"];
						// Groups take their expanded state from the chosen view, defaulting to
						// true; all other rows are expanded.
						if (coaViewFID != -1 && (TzTreeItemType)(byte)dr["type"] == TzTreeItemType.tcGroup)
						{
							dr["state"] = GetTreeItemState(dtAccStates, (int)dr["coaTreeViewID"]);
						}
						else
						{
							dr["state"] = true;
						}
					}

				if (WithAmounts)
				{
					// Only account item rows feed the balance queries; copies and mirrors reuse
					// the item's values later.
					IList accountFIDs = new ArrayList();
					foreach (DataRow dr in m_dataMember.Rows)
					{
						if ((TzTreeItemType)(byte)dr["type"] == TzTreeItemType.tcItem)
						{
							accountFIDs.Add((int)dr["accountFID"]);
						}
					}
					// -1 keeps the IN lists of the queries non-empty when the tree has no items.
					if (accountFIDs.Count == 0) accountFIDs.Add(-1);
					DataTable dtBalancesWithDataView = new DataTable();
					DataTable dtPrevBalancesWithDataView = new DataTable();

					Hashtable dtMainResults = new Hashtable();

					// Current-period and previous-period balances for each account; the area's
					// balanceOrNominal flag and CalculateNominalCF are passed through.
					err = TzReportCalculator.GetAccountsBalanceWithDataView(
						TZ_CI, accountFIDs, dateFrom, dateUntil, (bool)drAccArea["balanceOrNominal"], CalculateNominalCF, ref dtBalancesWithDataView);
					if (err != TzCommandError.cmNone) return err;

					err = TzReportCalculator.GetAccountsBalanceWithDataView(
						TZ_CI, accountFIDs, prevDateFrom, prevDateUntil, (bool)drAccArea["balanceOrNominal"], CalculateNominalCF, ref dtPrevBalancesWithDataView);
					if (err != TzCommandError.cmNone) return err;

					// geheime Konten (OnAT.CheckAccountBalance über Account.isSecret, mit IS_DEBIT/ALLOW_ACTIV/BALFW_ITEMS) hat
					// dieses Schema nicht, wie TzReportCalculator.GetAccountsBalance festhält: die Salden bleiben, wie sie sind

					// eine Datenansicht der Kostenstellendetails (dvCOSTCENTERDETAILS) hat dieses Produkt nicht
					TzDBDataViewManager dvm = null;
					// htCostCenterResult maps each account id to one DataRow holding all
					// cost-center columns. GetCostCenterBalance creates the rows and fills current
					// values, and GetCostCenterBudget writes budget values into the same rows. The
					// optional second GetCostCenterBalance call fills the previous-year columns.
					Hashtable htCostCenterResult = null;
					err = GetCostCenterBalance(TZ_CI, dbm, dvm, accountFIDs, TZ_CI.FiscalYearID, dateFrom, dateUntil, false, ref htCostCenterResult);
					if (err != TzCommandError.cmNone) return err;

					err = GetCostCenterBudget(TZ_CI, dbm, accountFIDs, budgetFID, dateFrom, dateUntil, ref htCostCenterResult);
					if (err != TzCommandError.cmNone) return err;

					if (CostCenterWithPrevYear)
					{
						// Previous year data only if it is a different year
						int fiscalYearFID = -1;
						// fiscalYearFID stays -1 when the previous fiscal year is the current one.
						// GetCostCenterBalance then runs no query and leaves the previous-year
						// columns at their initial 0.
						if (TZ_CI.FiscalYearID != TZ_CI.PreviousFiscalYearID) fiscalYearFID = TZ_CI.PreviousFiscalYearID;
						err = GetCostCenterBalance(TZ_CI, dbm, null, accountFIDs, fiscalYearFID, prevDateFrom, prevDateUntil, true, ref htCostCenterResult);
						if (err != TzCommandError.cmNone) return err;
					}

					decimal totalPrevBalance = decimal.Zero;
					decimal totalDebit = decimal.Zero;
					decimal totalCredit = decimal.Zero;
					decimal totalBalanceCF = decimal.Zero;

					// drPost is a one-row accumulator with budget, amount and cost-center columns
					// that collects all accounts of the area; result rows subtract it later.
					DataTable dtPosts = new DataTable();
					CreateBudgetSchema(dtPosts);
					CreateAmountSchema(dtPosts);

					DataRow drPost = dtPosts.NewRow();
					dtPosts.Rows.Add(drPost);
					CheckForCostCenterField(dtPosts, typeof(decimal), decimal.Zero);
					decimal totalBudget = decimal.Zero;
					// totalBudget sums the current balance of each account whose type is one of
					// the four listed, and becomes the negated balance of result rows. Debit,
					// credit and cost-center values are taken from every balance row, so
					// htCostCenterResult needs an entry for each accountID returned.
					foreach (DataRow drBalance in dtBalancesWithDataView.Rows)
					{
						TzAccountTypeEnum accType = (TzAccountTypeEnum)(int)drBalance["accTypeFID"];

						switch (accType)
						{
							case TzAccountTypeEnum.atLoss:
							case TzAccountTypeEnum.atAssetAccount:
								totalBudget += (decimal)drBalance["balance"];
								break;
							case TzAccountTypeEnum.atProfit:
							case TzAccountTypeEnum.atLiabilityAccount:
								totalBudget += (decimal)drBalance["balance"];
								break;
						}
						totalDebit += (decimal)drBalance["debitAmount"];
						totalCredit += (decimal)drBalance["creditAmount"];
						AddCostCenterValues(drPost, (DataRow)htCostCenterResult[(int)drBalance["accountID"]]);
					}
					// Same sum over the previous-year balances, used for the result rows'
					// prevBalance.
					foreach (DataRow drBalance in dtPrevBalancesWithDataView.Rows)
					{
						switch ((TzAccountTypeEnum)(int)drBalance["accTypeFID"])
						{
							case TzAccountTypeEnum.atAssetAccount:
							case TzAccountTypeEnum.atLoss:
								totalPrevBalance += (decimal)drBalance["balance"];
								break;
							case TzAccountTypeEnum.atLiabilityAccount:
							case TzAccountTypeEnum.atProfit:
								totalPrevBalance += (decimal)drBalance["balance"];
								break;
						}
					}


					DataTable dtPostCount = null;
					DataTable dtPrevPostCount = null;
					bool isUsedInPostings = false;

					// Posting counts per account for the current and previous fiscal year; the
					// isEmpty column of each result tells whether an account has postings.
					err = Posting.dbIsAccountsUsedInPostings(TZ_CI, ref dtPostCount, ref isUsedInPostings, accountFIDs, TZ_CI.FiscalYearID.ToString());
					if (err != TzCommandError.cmNone) return err;

					err = Posting.dbIsAccountsUsedInPostings(TZ_CI, ref dtPrevPostCount, ref isUsedInPostings, accountFIDs, TZ_CI.PreviousFiscalYearID.ToString());
					if (err != TzCommandError.cmNone) return err;

					// die Monatssalden der Tabelle Balance (flITEM_BALANCE, flMONTH_DATE, flIS_EMPTY ... eines anderen Schemas) las der
					// Bericht hier in dtLastBalanceDate und verwendete sie nirgends; die Salden kommen aus GetAccountsBalanceWithDataView

					foreach (DataRow drAcc in m_dataMember.Rows)
					{
						// First pass: every row is reset. Account item rows are filled from the
						// balance tables, and all other rows are zeroed so that later passes can
						// add into them.
						drAcc["isEmpty"] = true;
						drAcc["budget"] = 0;
						drAcc["accAreaName"] = drAccArea["name"];
						drAcc["doubledGroup"] = false;

						ResetAmounts(drAcc);
						if ((TzTreeItemType)(byte)drAcc["type"] == TzTreeItemType.tcItem)
						{
							// The previous-year row is read at the same index as the current one,
							// so both balance tables must list the accounts in the same order.
							int accountIndex = SQLTransaction.FindRowByFieldNameAndValue(dtBalancesWithDataView, "accountID", (int)drAcc["accountFID"]);

							drAcc["typeName"] = "account";
							drAcc["currencyCode"] = dtBalancesWithDataView.Rows[accountIndex]["currencyCode"];
							drAcc["currencyFID"] = dtBalancesWithDataView.Rows[accountIndex]["currencyFID"];
							drAcc["debitAmount"] = dtBalancesWithDataView.Rows[accountIndex]["debitAmount"];
							drAcc["creditAmount"] = dtBalancesWithDataView.Rows[accountIndex]["creditAmount"];
							drAcc["balanceCF"] = dtBalancesWithDataView.Rows[accountIndex]["balanceCF"];	
							drAcc["balance"] = dtBalancesWithDataView.Rows[accountIndex]["balance"];
							drAcc["balanceCFFC"] = dtBalancesWithDataView.Rows[accountIndex]["balanceCFFC"];
							if (useForPreviousYear)
							{
								drAcc["prevBalance"] = dtPrevBalancesWithDataView.Rows[accountIndex]["balance"];
							}
							drAcc["balanceFC"] = dtBalancesWithDataView.Rows[accountIndex]["balanceFC"];
							if (useForPreviousYear)
							{
								drAcc["prevBalanceFC"] = dtPrevBalancesWithDataView.Rows[accountIndex]["balanceFC"];
							}
							drAcc["accountType"] = dtBalancesWithDataView.Rows[accountIndex]["accTypeFID"];
							int postIndex = SQLTransaction.FindRowByFieldNameAndValue(dtPostCount, "accountID", (int)drAcc["accountFID"]);
							// An account is empty when its balance is 0 and it has no postings in
							// the year. If previous-year values are in use, an empty result is
							// tested again on the previous year, so balance 0 with no postings but
							// a previous balance of 50 is not empty.
							drAcc["isEmpty"] = (decimal)drAcc["balance"] == decimal.Zero && Convert.ToBoolean(dtPostCount.Rows[postIndex]["isEmpty"]);
							if ((bool)drAcc["isEmpty"] && useForPreviousYear)
							{
								postIndex = SQLTransaction.FindRowByFieldNameAndValue(dtPrevPostCount, "accountID", (int)drAcc["accountFID"]);
								drAcc["isEmpty"] = (decimal)drAcc["prevBalance"] == decimal.Zero && Convert.ToBoolean(dtPrevPostCount.Rows[postIndex]["isEmpty"]);
							}

							FillBudgetFields(drAcc, (int)drAcc["accountFID"], budgetDateFrom, budgetDateUntil, dtBudget);
							OnFillAmountFields((int)drAcc["accountFID"], drAcc);

							// A non-zero budget from a selected budget also makes the row
							// non-empty.
							if (budgetFID != -1 && (decimal)drAcc["budget"] != 0)
							{
								drAcc["isEmpty"] = false;
							}

							AddCostCenterValues(drAcc, (DataRow)htCostCenterResult[(int)drAcc["accountFID"]]);

                            // Each account is indexed once per area for the mirror and copy pass;
                            // Hashtable.Add throws if the same account appears as two item rows.
                            dtMainResults.Add((int)drAcc["accountFID"], drAcc);
							// Budgets of liability and profit accounts are negated in the account
							// row itself, so both the row and its contribution to drPost carry the
							// opposite sign of the stored budget.
							if ((int)drAcc["accountType"] == (int)TzAccountTypeEnum.atLiabilityAccount || (int)drAcc["accountType"] == (int)TzAccountTypeEnum.atProfit)
							{
								ReverseBudgetValues(drAcc);
							}
							// balanceCF is summed over the item rows here, while the balance
							// totals above came from the balance table.
							totalBalanceCF += (decimal)drAcc["balanceCF"];
							AddBudgetValues(drPost, drAcc, true);
							AddAmountValues(drPost, drAcc, true);
							if (UseCCIsEmpty && !((bool)drAcc["isEmpty"])) drAcc["isEmpty"] = IsCostCenterEmpty(drAcc);
						}
						else
						{
							drAcc["budget"] = 0;
							drAcc["balance"] = 0;
							drAcc["prevBalance"] = 0;
							drAcc["creditAmount"] = 0;
							drAcc["debitAmount"] = 0;
							drAcc["balanceCF"] = 0;
							drAcc["accountType"] = 0;
							drAcc["balanceFC"] = 0;
							drAcc["prevBalanceFC"] = 0;
							drAcc["balanceCFFC"] = 0;
						}
					}

					// Second pass: mirror and copy rows take their values from the item row of the
					// same account. That item row must exist in this area, or the method stops
					// with cmNotFound.
					foreach (DataRow drAcc in m_dataMember.Rows)
					{
						if ((TzTreeItemType)(byte)drAcc["type"] == TzTreeItemType.tcMirror)
						{
							if (ShowOnlyAccounts) continue;
							int accountFID = (int)drAcc["accountFID"];
							if (!dtMainResults.ContainsKey(accountFID)) return TzCommandError.cmNotFound;
							drAcc["isEmpty"] = ((DataRow)dtMainResults[accountFID])["isEmpty"];
							drAcc["currencyCode"] = ((DataRow)dtMainResults[accountFID])["currencyCode"];

							// A mirror shows the opposite account type: asset and liability swap,
							// and profit and loss swap.
							TzAccountTypeEnum accType = (TzAccountTypeEnum)(int)((DataRow)dtMainResults[accountFID])["accountType"];

							switch (accType)
							{
								case TzAccountTypeEnum.atAssetAccount:
									drAcc["accountType"] = (int)TzAccountTypeEnum.atLiabilityAccount;
									break;
								case TzAccountTypeEnum.atLiabilityAccount:
									drAcc["accountType"] = (int)TzAccountTypeEnum.atAssetAccount;
									break;

								case TzAccountTypeEnum.atProfit:
									drAcc["accountType"] = (int)TzAccountTypeEnum.atLoss;
									break;

								case TzAccountTypeEnum.atLoss:
									drAcc["accountType"] = (int)TzAccountTypeEnum.atProfit;
									break;
							}

							decimal prevBalance = (decimal)((DataRow)dtMainResults[accountFID])["prevBalance"];
							decimal prevBalanceFC = (decimal)((DataRow)dtMainResults[accountFID])["prevBalanceFC"];

							decimal balance;
							if (RespectToBalanceCF) balance = (decimal)((DataRow)dtMainResults[accountFID])["balanceCF"];
							else balance = (decimal)((DataRow)dtMainResults[accountFID])["balance"];

							// A balance on the type's natural side stays with the account, and the
							// mirror is hidden and zeroed. The natural side is zero or positive
							// for assets and losses, and zero or negative for liabilities and
							// profits. Otherwise the mirror takes every value and the account row
							// is hidden and zeroed; an asset with balance -200 is carried as -200
							// on the mirror.
							if ((balance >= 0 && (accType == TzAccountTypeEnum.atAssetAccount || accType == TzAccountTypeEnum.atLoss))
								|| (balance <= 0 && (accType == TzAccountTypeEnum.atLiabilityAccount || accType == TzAccountTypeEnum.atProfit)))
							{
								drAcc["isInvisible"] = true;
								drAcc["balance"] = 0;
								drAcc["prevBalance"] = 0;
								drAcc["debitAmount"] = 0;
								drAcc["creditAmount"] = 0;
								drAcc["balanceCF"] = 0;
								drAcc["budget"] = 0;
								drAcc["balanceFC"] = 0;
								drAcc["prevBalanceFC"] = 0;
								drAcc["balanceCFFC"] = 0;
								// The previous year is split separately. A previous balance on the
								// opposite side moves to the mirror, which is made visible again,
								// and is cleared on the account.
								if (useForPreviousYear && !RespectToBalanceCF)
								{
									if ((prevBalance < 0 && (accType == TzAccountTypeEnum.atAssetAccount || accType == TzAccountTypeEnum.atLoss))
										|| (prevBalance > 0 && (accType == TzAccountTypeEnum.atLiabilityAccount || accType == TzAccountTypeEnum.atProfit)))
									{
										drAcc["isInvisible"] = false;
										drAcc["prevBalance"] = prevBalance;
										((DataRow)dtMainResults[accountFID])["prevBalance"] = 0;
										drAcc["prevBalanceFC"] = prevBalanceFC;
										((DataRow)dtMainResults[accountFID])["prevBalanceFC"] = 0;
									}
								}
							}
							else
							{
								drAcc["balance"] = (decimal)((DataRow)dtMainResults[accountFID])["balance"];
								drAcc["prevBalance"] = (decimal)((DataRow)dtMainResults[accountFID])["prevBalance"];
								drAcc["debitAmount"] = (decimal)((DataRow)dtMainResults[accountFID])["debitAmount"];
								drAcc["creditAmount"] = (decimal)((DataRow)dtMainResults[accountFID])["creditAmount"];
								drAcc["balanceCF"] = (decimal)((DataRow)dtMainResults[accountFID])["balanceCF"];
								drAcc["balanceFC"] = (decimal)((DataRow)dtMainResults[accountFID])["balanceFC"];
								drAcc["prevBalanceFC"] = (decimal)((DataRow)dtMainResults[accountFID])["prevBalanceFC"];
								drAcc["balanceCFFC"] = (decimal)((DataRow)dtMainResults[accountFID])["balanceCFFC"];
								// Budget values are added to the mirror and cost-center values
								// subtracted from it. Its cells are still 0 from the first pass,
								// so it ends up with the account's budget and its negated
								// cost-center values.
								AddBudgetValues(drAcc, (DataRow)dtMainResults[accountFID], true);
								AddCostCenterValues(drAcc, (DataRow)dtMainResults[accountFID], true);

								((DataRow)dtMainResults[accountFID])["isInvisible"] = true;
								((DataRow)dtMainResults[accountFID])["balance"] = 0;
								((DataRow)dtMainResults[accountFID])["prevBalance"] = 0;
								((DataRow)dtMainResults[accountFID])["debitAmount"] = 0;
								((DataRow)dtMainResults[accountFID])["creditAmount"] = 0;
								((DataRow)dtMainResults[accountFID])["balanceCF"] = 0;
								((DataRow)dtMainResults[accountFID])["budget"] = 0;
								((DataRow)dtMainResults[accountFID])["balanceFC"] = 0;
								((DataRow)dtMainResults[accountFID])["prevBalanceFC"] = 0;
								((DataRow)dtMainResults[accountFID])["balanceCFFC"] = 0;

								// The previous-year counterpart of the mirror case: a previous
								// balance on the natural side goes back to the account row, which
								// is made visible for it.
								if (useForPreviousYear && !RespectToBalanceCF)
								{
									if ((prevBalance >= 0 && (accType == TzAccountTypeEnum.atAssetAccount || accType == TzAccountTypeEnum.atLoss))
										|| (prevBalance <= 0 && (accType == TzAccountTypeEnum.atLiabilityAccount || accType == TzAccountTypeEnum.atProfit)))
									{
										((DataRow)dtMainResults[accountFID])["isInvisible"] = false;
										drAcc["prevBalance"] = 0;
										((DataRow)dtMainResults[accountFID])["prevBalance"] = prevBalance;
										drAcc["prevBalanceFC"] = 0;
										((DataRow)dtMainResults[accountFID])["prevBalanceFC"] = prevBalanceFC;
									}
								}
								// The account's cost-center values are cleared after being moved
								// to the mirror.
								ResetCostCenterValues(((DataRow)dtMainResults[accountFID]));
							}

							// The extra amount columns are split by their own signs. When any
							// exist, that split decides visibility and overrides the balance-based
							// choice above, but a row hidden by flag stays hidden.
							int? mirrors = SetAmountsMirror(
								(DataRow)dtMainResults[accountFID], 
								drAcc, 
								accType == TzAccountTypeEnum.atAssetAccount || accType == TzAccountTypeEnum.atLoss);
							if (mirrors != null)
							{
								if (mirrors > 0)
								{
									if (!(bool)((DataRow)dtMainResults[accountFID])["isInvisibleByFlag"])
										((DataRow)dtMainResults[accountFID])["isInvisible"] = false;
									drAcc["isInvisible"] = true;
								}
								if (mirrors < 0)
								{
									((DataRow)dtMainResults[accountFID])["isInvisible"] = true;
									if (!(bool)drAcc["isInvisibleByFlag"])
										drAcc["isInvisible"] = false;
								}
								if (mirrors == 0)
								{
									if (!(bool)((DataRow)dtMainResults[accountFID])["isInvisibleByFlag"])
										((DataRow)dtMainResults[accountFID])["isInvisible"] = false;
									if (!(bool)drAcc["isInvisibleByFlag"])
										drAcc["isInvisible"] = false;
								}
							}
						}
						else if ((TzTreeItemType)(byte)drAcc["type"] == TzTreeItemType.tcCopy)
						{
							// A copy repeats the item row's values as they stand when the copy is
							// reached. Its cost-center values, however, come straight from
							// htCostCenterResult rather than from the item row.
							int accountFID = (int)drAcc["accountFID"];
							if (!dtMainResults.ContainsKey(accountFID)) return TzCommandError.cmNotFound;
							DataRow drMainResult = (DataRow)dtMainResults[accountFID];
							drAcc["balance"] = drMainResult["balance"];
							drAcc["prevBalance"] = drMainResult["prevBalance"];
							drAcc["accountType"] = drMainResult["accountType"];
							drAcc["debitAmount"] = drMainResult["debitAmount"];
							drAcc["creditAmount"] = drMainResult["creditAmount"];
							drAcc["balanceCF"] = drMainResult["balanceCF"];
							drAcc["isEmpty"] = drMainResult["isEmpty"];
							drAcc["balanceFC"] = drMainResult["balanceFC"];
							drAcc["prevBalanceFC"] = drMainResult["prevBalanceFC"];
							drAcc["balanceCFFC"] = drMainResult["balanceCFFC"];
							drAcc["currencyCode"] = drMainResult["currencyCode"];
							AddBudgetValues(drAcc, drMainResult, true);
							AddAmountValues(drAcc, drMainResult, true);
							AddCostCenterValues(drAcc, (DataRow)htCostCenterResult[accountFID]);
						}
					}

					// Third pass: result rows get the negated area totals. Every row's balance,
					// previous balance, budget, debit, credit and balanceCF are then rounded to
					// two decimals.
					foreach (DataRow drAcc in m_dataMember.Rows)
					{
						switch ((TzTreeItemType)(byte)drAcc["type"])
						{
							case TzTreeItemType.tcResult:
								// With the multiplier -1 a result row shows the area totals
								// negated: totalBudget 1500 gives balance -1500, and the
								// cost-center, budget and amount values of drPost are subtracted.
								// Debit and credit totals are taken as they are.
								int postSignMutpiler = -1;

								drAcc["balance"] = postSignMutpiler * totalBudget;
								drAcc["prevBalance"] = postSignMutpiler * totalPrevBalance;
								drAcc["debitAmount"] = totalDebit;
								drAcc["creditAmount"] = totalCredit;
								drAcc["balanceCF"] = postSignMutpiler * totalBalanceCF;
								drAcc["isEmpty"] = false;

								AddCostCenterValues(drAcc, drPost, (postSignMutpiler < 0));
								AddBudgetValues(drAcc, drPost, (postSignMutpiler > 0));
								AddAmountValues(drAcc, drPost, (postSignMutpiler > 0));
								break;

							case TzTreeItemType.tcCounter:
								drAcc["isEmpty"] = false;
								break;
						}

						drAcc["balance"] = decimal.Round((decimal)drAcc["balance"], 2);
						drAcc["prevBalance"] = decimal.Round((decimal)drAcc["prevBalance"], 2);
						drAcc["budget"] = decimal.Round((decimal)drAcc["budget"], 2);
						drAcc["debitAmount"] = decimal.Round((decimal)drAcc["debitAmount"], 2);
						drAcc["creditAmount"] = decimal.Round((decimal)drAcc["creditAmount"], 2);
						drAcc["balanceCF"] = decimal.Round((decimal)drAcc["balanceCF"], 2);
					}
				}

				// Account master data supplies the currency code and the inactive flag for item,
				// copy and mirror rows. The first Select match is used, so each of those accounts
				// must be present.
				DataTable dtAccounts_tmp;
				dbm.Table = TzTable.ftAccount;
				dbm.SelFlt = dbm.SelFlt.All;
				dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.currencyCode;
				err = dbm.dbSelect(out dtAccounts_tmp);
				if (err != TzCommandError.cmNone) return err;

				foreach (DataRow drMember in m_dataMember.Rows)
				{
					drMember["accAreaName"] = drAccArea["name"];
					int foundedAccountFID = (int)drMember["accountFID"];
					TzDataRow drAccount = null;
					if (foundedAccountFID != -1) drAccount = new TzDataRow(dtAccounts_tmp.Select("accountID = " + foundedAccountFID)[0]);
					switch ((TzTreeItemType)(byte)drMember["type"])
					{
						case TzTreeItemType.tcItem:
						case TzTreeItemType.tcCopy:
						case TzTreeItemType.tcMirror:
							drMember["currencyCode"] = drAccount[TzAccountFrnFilter.currencyCode].StringTrimValue;
							drMember["isInactiv"] = drAccount[TzAccountFilter.isInactiv].BooleanValue;
							break;
					}
				}

				// Groups are summed only after sorting, because the summation walks the rows in
				// table order from a group's opening row to its closing row.
				m_dataMember = TzTreeBuilder.Sort(m_dataMember);

				if (WithAmounts)
				{
					// Each group's opening row collects the budgets, extra amounts and, with
					// cost-center slots, cost-center values of every row up to its closing row.
					// The callee hands the closing row back through dr, so the loop resumes after
					// it and nested groups are not summed twice.
					for (int currentRow = 0; currentRow < m_dataMember.Rows.Count; currentRow++)
					{
						DataRow dr = m_dataMember.Rows[currentRow];
						if ((TzTreeItemType)(byte)dr["type"] == TzTreeItemType.tcGroup)
						{
							CalculateGroupCostCenterBalanceWithBudget(CostCenterFieldCount > 0, m_dataMember, ref dr);
						}
						currentRow = m_dataMember.Rows.IndexOf(dr);
					}
				}
				// The collecting table takes its schema from the first processed area and is then
				// shared by all areas.
				if (dtPrevDataMember == null) dtPrevDataMember = m_dataMember.Clone();

				Hashtable htDoubledGroups = new Hashtable();
				// Flattening pass: each row's level is capped at 5. The row inherits the
				// groupLevel names up to its level from the row above, and the remaining levels
				// are cleared; a group row then writes its own name at its level. A row at level 3
				// keeps groupLevel1 and groupLevel2 of the row above and has groupLevel3 to 5
				// cleared.
				for (int currentRow = 0; currentRow < m_dataMember.Rows.Count; currentRow++)
				{
					if ((int)m_dataMember.Rows[currentRow]["level"] >= intGroupCount)
						m_dataMember.Rows[currentRow]["level"] = intGroupCount - 1;
					if (currentRow > 0)
					{
						for (int tmpLevelIndex = 1; tmpLevelIndex <= ((int)m_dataMember.Rows[currentRow]["level"]); tmpLevelIndex++)
						{
							m_dataMember.Rows[currentRow]["groupLevel" + tmpLevelIndex] = m_dataMember.Rows[currentRow - 1]["groupLevel" + tmpLevelIndex];
						}
						for (int tmpLevelIndex = ((int)m_dataMember.Rows[currentRow]["level"]); tmpLevelIndex < intGroupCount; tmpLevelIndex++)
						{
							m_dataMember.Rows[currentRow]["groupLevel" + tmpLevelIndex] = string.Empty;
						}
					}

					DataRow drCurrentRow = m_dataMember.Rows[currentRow];
					if ((int)drCurrentRow["level"] > intGroupCount) drCurrentRow["level"] = intGroupCount;
					switch ((TzTreeItemType)(byte)drCurrentRow["type"])
					{
						case TzTreeItemType.tcItem:
							drCurrentRow["typeName"] = "account";
							// Inactive accounts are hidden unless the filter includes them.
							if ((bool)drCurrentRow["isInactiv"] && !(bool)m_reportFilter.Rows[0]["includeInactive"]) drCurrentRow["isInvisible"] = true;
							break;
						case TzTreeItemType.tcGroup:
							drCurrentRow["groupLevel" + drCurrentRow["level"]] = drCurrentRow["name"];
							// The first row with a given group id is its opening row. The second,
							// its closing row, is marked doubledGroup, which the zero-group
							// removal uses to tell the two apart.
							if (htDoubledGroups.ContainsKey((int)drCurrentRow["coaTreeViewID"]))
							{
								drCurrentRow["doubledGroup"] = true;
							}
							else
							{
								htDoubledGroups.Add((int)drCurrentRow["coaTreeViewID"], drCurrentRow);
							}
							drCurrentRow["typeName"] = "group";
							break;
						case TzTreeItemType.tcCopy:
							drCurrentRow["typeName"] = "copy";
							break;
						case TzTreeItemType.tcMirror:
							drCurrentRow["typeName"] = "mirror";
							break;
						case TzTreeItemType.tcComment:
							drCurrentRow["typeName"] = "comment";
							break;
						case TzTreeItemType.tcCounter:
							drCurrentRow["typeName"] = "counter";
							// Counters are computed here, after the groups are summed, because
							// their details read the current values of other rows in this table.
							if (WithAmounts)
							{
								decimal totalBalance;
								decimal prevtotalBalance;
								DataRow drCost;
								decimal debit;
								decimal credit;
								decimal balanceCF;
								err = CalculateCounterBalance(TZ_CI, null, m_dataMember,
									(int)drCurrentRow["coaTreeViewID"],
									out totalBalance, out prevtotalBalance,
									out debit, out credit, out balanceCF,
									out drCost);
								if (err != TzCommandError.cmNone) return err;
								// The counter's balances are taken with the sign they were
								// computed with, and its cost-center, budget and amount totals are
								// added.
								int multipler = 1;
								drCurrentRow["balance"] = multipler * totalBalance;
								drCurrentRow["prevBalance"] = multipler * prevtotalBalance;
								drCurrentRow["debitAmount"] = debit;
								drCurrentRow["creditAmount"] = credit;
								drCurrentRow["balanceCF"] = multipler * balanceCF;
								AddCostCenterValues(drCurrentRow, drCost, multipler < 0);
								AddBudgetValues(drCurrentRow, drCost, true);
								AddAmountValues(drCurrentRow, drCost, multipler > 0);
							}
							break;
						case TzTreeItemType.tcResult: drCurrentRow["typeName"] = "result"; break;
					}
					// A visible, non-comment row passes the first test when amounts are off, empty
					// items are included, the row is not empty, or an extra amount is non-zero.
					// The type-specific zero test then decides. Visible comment and group rows
					// that fail the first test are kept anyway.
					bool needAdd = false;
					if (!(bool)drCurrentRow["isInvisible"])
					{
                        bool? isNotAmountEmpty = IsAmountNotEmpty(drCurrentRow);
                        if ((!WithAmounts
							|| inclEmptyItem //Показывать нулевые операции
							|| !((bool)drCurrentRow["isEmpty"]) //Если операция не нулевая тогда показываем
							|| (isNotAmountEmpty.HasValue && isNotAmountEmpty.Value))
							&& (byte)drCurrentRow["type"] != (byte)TzTreeItemType.tcComment)
						{
								if (WithAmounts)
								{
									switch ((TzTreeItemType)(byte)drCurrentRow["type"])
									{
										case TzTreeItemType.tcItem:
										case TzTreeItemType.tcMirror:
										case TzTreeItemType.tcCopy:
											// Items, mirrors and copies are tested with
											// inclZeroAccount, counters and results with
											// inclZeroCounterResult; rows of other types, such as
											// groups, are kept.
											needAdd = CheckIsZeroAmount(budgetFID, inclZeroAccount, useForPreviousYear, drCurrentRow);
											break;
										case TzTreeItemType.tcCounter:
										case TzTreeItemType.tcResult:
											needAdd = CheckIsZeroAmount(budgetFID, inclZeroCounterResult, useForPreviousYear, drCurrentRow);
											break;
										default: needAdd = true; break;
									}
                                    // A non-zero extra amount keeps the row even when the zero
                                    // test rejects it.
                                    if (isNotAmountEmpty.HasValue) needAdd = needAdd || isNotAmountEmpty.Value;
                                }
								else
								{
									needAdd = true;
								}
								// With ShowOnlyAccounts only item rows pass in this branch;
								// comment and group rows that reach the else branch below are
								// still imported.
								if ((byte)drCurrentRow["type"] != (byte)TzTreeItemType.tcItem && ShowOnlyAccounts) needAdd = false;
								// ImportRow copies the row into the collecting table, and later
								// passes work on those copies.
								if (needAdd) dtPrevDataMember.ImportRow(drCurrentRow);
						}
						else if ((byte)drCurrentRow["type"] == (byte)TzTreeItemType.tcComment || (byte)drCurrentRow["type"] == (byte)TzTreeItemType.tcGroup)
						{
							dtPrevDataMember.ImportRow(drCurrentRow);
						}

					}
				}

				m_dataMember = dtPrevDataMember;


				// Zero-group removal runs on the collected rows, earlier areas included, and tries
				// only opening rows that fail CheckIsZeroAmount. After a removal the index steps
				// back two, so the loop increment lands on the row before the removed pair. That
				// row may be an enclosing group that is now empty. A value of -1 restarts at row
				// 0.
				if (WithAmounts && !inclZeroGroup)
				{
					for (int currentRow = 0; currentRow < m_dataMember.Rows.Count; currentRow++)
					{
						DataRow drCurrentRow = m_dataMember.Rows[currentRow];
						if (((TzTreeItemType)(byte)drCurrentRow["type"]) == TzTreeItemType.tcGroup)
						{
							if ((bool)drCurrentRow["doubledGroup"] == false && CheckIsZeroAmount(budgetFID, inclZeroGroup, useForPreviousYear, drCurrentRow) == false)
							{
								if (RemoveZeroGroup(currentRow, m_dataMember, budgetFID, useForPreviousYear, inclZeroGroup))
								{
									currentRow -= 2;
								}
								if (currentRow < 0) currentRow = -1;
							}
						}
					}
				}
			}


			// Final pass over the collected rows. Non-counter rows get report signs; counters were
			// signed while being computed. Result rows and rows with name2usage keep either name
			// or name2, then the names are joined and compare percentages are computed.
			if (WithAmounts)
			{
				foreach (DataRow drCurrentRow in m_dataMember.Rows)
				{
					if (((TzTreeItemType)(byte)drCurrentRow["type"]) != TzTreeItemType.tcComment)
					{
						if (((TzTreeItemType)(byte)drCurrentRow["type"]) != TzTreeItemType.tcCounter)
						{
							drCurrentRow["balance"] = GetSignInReportingAmount((decimal)drCurrentRow["balance"], (bool)drCurrentRow["isCredit"]);
							drCurrentRow["balanceFC"] = GetSignInReportingAmount((decimal)drCurrentRow["balanceFC"], (bool)drCurrentRow["isCredit"]);
							drCurrentRow["balanceCF"] = GetSignInReportingAmount((decimal)drCurrentRow["balanceCF"], (bool)drCurrentRow["isCredit"]);
							drCurrentRow["balanceCFFC"] = GetSignInReportingAmount((decimal)drCurrentRow["balanceCFFC"], (bool)drCurrentRow["isCredit"]);
							drCurrentRow["prevBalance"] = GetSignInReportingAmount((decimal)drCurrentRow["prevBalance"], (bool)drCurrentRow["isCredit"]);
							drCurrentRow["prevBalanceFC"] = GetSignInReportingAmount((decimal)drCurrentRow["prevBalanceFC"], (bool)drCurrentRow["isCredit"]);
							SetSignInReportingAmounts(drCurrentRow, (bool)drCurrentRow["isCredit"]);
							ApplyCostCenterSignInReporting(drCurrentRow);
							ApplyBudgetSignInReporting(drCurrentRow, (bool)drCurrentRow["isCredit"]);
						}

						// The choice is made on the signed value: a negative value clears name and
						// keeps name2, and any other value clears name2. The join below always
						// inserts a space, so a row with an empty name2 ends with one.
						if ((TzTreeItemType)(byte)drCurrentRow["type"] == TzTreeItemType.tcResult || (bool)drCurrentRow["name2usage"] == true)
						{
							if ((decimal)drCurrentRow[Name2DependentFieldName] < 0)
								drCurrentRow["name"] = string.Empty;
							else
								drCurrentRow["name2"] = string.Empty;
						}
						drCurrentRow["name"] = drCurrentRow["name"].ToString() + " " + drCurrentRow["name2"].ToString();
						drCurrentRow["name2"] = string.Empty;
						PostAmountCalculation(drCurrentRow);
					}
				}
				// Compare columns for the extra amounts are added up front, so every row has them,
				// including rows without a compare row.
				foreach (string amountColumn in AmountFields)
				{
					string comapereColumn = OnGetCompareField(amountColumn);
					if (!m_dataMember.Columns.Contains(comapereColumn))
						m_dataMember.Columns.Add(comapereColumn, typeof(decimal));
				}
				foreach (DataRow drCurrentRow in m_dataMember.Rows)
				{
					decimal compareBalance = 0;
                    decimal comparePrevBalance = 0;
                    decimal compareBudget = 0;
					DataRow compareRow = null;
					// compareFID names another row by coaTreeViewID, and the first matching row is
					// used, which for a group is its opening row. Each percentage is this row's
					// value divided by the compare row's value, times 100. It stays 0 when the
					// compare value is 0 or no row is found; -300 against -1200 gives 25.
					if ((int)drCurrentRow["compareFID"] != -1)
					{
						int compareIndex = SQLTransaction.FindRowByFieldNameAndValue(m_dataMember, "coaTreeViewID", (int)drCurrentRow["compareFID"]);
						if (compareIndex != -1)
						{
							if ((decimal)m_dataMember.Rows[compareIndex]["balance"] != 0)
								compareBalance = (decimal)drCurrentRow["balance"] / (decimal)m_dataMember.Rows[compareIndex]["balance"] * 100;
							if ((decimal)m_dataMember.Rows[compareIndex]["prevBalance"] != 0)
                                comparePrevBalance = (decimal)drCurrentRow["prevBalance"] / (decimal)m_dataMember.Rows[compareIndex]["prevBalance"] * 100;
							if ((decimal)m_dataMember.Rows[compareIndex]["budget"] != 0)
								compareBudget = (decimal)drCurrentRow["budget"] / (decimal)m_dataMember.Rows[compareIndex]["budget"] * 100;
							compareRow = m_dataMember.Rows[compareIndex];
						}
					}
					SetCompareAmount(drCurrentRow, compareRow);
					drCurrentRow["compareBalance"] = compareBalance;
                    drCurrentRow["comparePrevBalance"] = comparePrevBalance;
                    drCurrentRow["compareBudget"] = compareBudget;
				}
			}

			// The AccountArea table is removed from the output dataset if an earlier step added
			// it.
			if (TZ_CI.ds_out.Tables.Contains("AccountArea")) TZ_CI.ds_out.Tables.Remove("AccountArea");
			// coaTreeViewID is renamed only now, after the compare lookup above has searched by
			// that name.
			m_dataMember.Columns["coaTreeViewID"].ColumnName = "uniqueIdetnificator";
			if (CostCenterFieldCount > 0)
			{
				// Adds the code, name and comment of each selected cost center to the filter row.
				err = SetCostCenterFilter(dbm);
				if (err != TzCommandError.cmNone) return err;
			}
			if (MaxBudgetMonthCount > 0)
			{
				AssignBudgetDates(m_reportFilter, budgetDateFrom, budgetDateUntil);
			}
			// The tree's own invisibility flag replaces the adjusted flag on every output row, and
			// the helper column is then dropped.
			foreach (DataRow dr in m_dataMember.Rows)
			{
				dr["isInvisible"] = (bool)dr["isInvisible_tmp"];
			}
			m_dataMember.Columns.Remove("isInvisible_tmp");
			return err;
		}

		/// <summary>
		/// Returns true when a row should be kept. That is always the case when zero rows are
		/// included. Otherwise it takes a non-zero balance (balanceCF with RespectToBalanceCF), a
		/// non-zero previous balance in use, a non-zero budget with a budget chosen, or a non-zero
		/// extra amount. With RespectToBalance false, only the extra amounts count.
		/// </summary>
		private bool CheckIsZeroAmount(int intBudgetFID, bool boolInclZeroItem, bool boolUseForPreviousYear, DataRow dr)
		{
			if (boolInclZeroItem) return true;

            bool? isNotAmountEmpty = IsAmountNotEmpty(dr);
            if (!RespectToBalance) return isNotAmountEmpty.HasValue && isNotAmountEmpty.Value;

			decimal balance = (decimal)dr["balance"];
			if (RespectToBalanceCF) balance = (decimal)dr["balanceCF"];
			if (RespectToBalance && balance != decimal.Zero) return true;
			if (boolUseForPreviousYear && (decimal)dr["prevBalance"] != 0) return true;
			if (intBudgetFID != -1 && (decimal)dr["budget"] != 0) return true;
            return isNotAmountEmpty.HasValue && isNotAmountEmpty.Value; 
		}

		/// <summary>
		/// Tries to remove the group whose opening row is at currentRow, together with its closing
		/// row. The next row must be that closing row (same id, doubledGroup, zero by
		/// CheckIsZeroAmount) or the opening row of a removable nested group; any other row returns
		/// false. For opening G1, opening G2, closing G2, closing G1, all zero, the nested call
		/// removes the G2 pair first and the G1 pair follows.
		/// </summary>
		private bool RemoveZeroGroup(int currentRow, DataTable dt, int intBudgetFID, bool boolUseForPreviousYear, bool boolInclZeroGroup)
		{
			DataRow drFoundedRow = dt.Rows[currentRow];
			for (int nextGroupIndex = currentRow + 1; nextGroupIndex < dt.Rows.Count; nextGroupIndex++)
			{
				DataRow drSearchedRow = dt.Rows[nextGroupIndex];
				if ((TzTreeItemType)(byte)drFoundedRow["type"] == TzTreeItemType.tcGroup)
				{
					if ((int)drFoundedRow["coaTreeViewID"] == (int)drSearchedRow["coaTreeViewID"]
						&& (bool)drSearchedRow["doubledGroup"] == true
						&& CheckIsZeroAmount(intBudgetFID, boolInclZeroGroup, boolUseForPreviousYear, drSearchedRow) == false)
					{
						dt.Rows.Remove(drFoundedRow);
						dt.Rows.Remove(drSearchedRow);
						return true;
					}
					else
					{
						if (!RemoveZeroGroup(nextGroupIndex, dt, intBudgetFID, boolUseForPreviousYear, boolInclZeroGroup)) return false;
						// The removal shifted the following rows up, so the same index is examined
						// again.
						nextGroupIndex--;
						continue;
					}
				}
				else
				{
					return false;
				}
			}
			return false;
		}

		/// <summary>
		/// Linear search for a tree row's view state; a row with no stored state counts as
		/// expanded.
		/// </summary>
		private static bool GetTreeItemState(DataTable dtItemState, int intItemID)
		{
			foreach (DataRow drItemState in dtItemState.Rows)
			{
				// der Zustand heisst in diesem Schema isExpanded (COATreeViewState)
				if ((int)drItemState["coaTreeViewFID"] == intItemID) return (bool)drItemState["isExpanded"];
			}
			return true;
		}

		/// <summary>
		/// Computes a counter's totals from its detail list. Each detail points at a tree row and
		/// adds that row's signed balance, previous balance, balanceCF, debit and credit (state
		/// true) or subtracts them (state false); budgets, extra amounts and cost-center values
		/// gather in drCostCenter. Nested counters recurse. A cycle returns cmCOACounterReferensed,
		/// and a result row returns cmCOACounterResultDetected.
		/// </summary>
		private TzCommandError CalculateCounterBalance(TzNetClient TZ_CI, List<int> alUsedCounters, DataTable dtCOATreeView, int intCounterFID, out decimal balance,
			out decimal prevBalance, out decimal debitAmount, out decimal creditAmount, out decimal balanceCF, out DataRow drCostCenter)
		{
			// drCostCenter is a one-row accumulator in its own table, with every cost-center,
			// budget and amount column; it is returned to the caller.
			DataTable dtPost_tmp = new DataTable();
			drCostCenter = dtPost_tmp.NewRow();
			dtPost_tmp.Rows.Add(drCostCenter);
			CheckForCostCenterField(dtPost_tmp, typeof(decimal), decimal.Zero);
			CreateBudgetSchema(dtPost_tmp);
			CreateAmountSchema(dtPost_tmp);
			balance = 0; prevBalance = 0; debitAmount = 0; creditAmount = 0; balanceCF = 0;
			TzCommandError err = TzCommandError.cmNone;
			TzDBManager dbm = new TzDBManager(TZ_CI, TzTable.ftCounterDetail);
			dbm.SelFlt = dbm.SelFlt | TzCounterDetailFilter.flCOA_TREEVIEW_ID | TzCounterDetailFilter.flSIGNS;
			dbm.Criteria.Add(TzCounterDetailFilter.flCOUNTER_ID, TzSQLOperator.opEqual, intCounterFID, true);
			DataTable dtCounterDetail = null;
			err = dbm.dbSelect(out dtCounterDetail);
			if (err != TzCommandError.cmNone) return err;

			// alUsedCounters holds the counters on the current recursion path; null marks the
			// top-level call.
			if (alUsedCounters == null)
				alUsedCounters = new List<int>();
			// This counter is already on the path, so the details form a cycle. The counter's tree
			// row is looked up so that an error protocol entry can be added to the output.
			if (alUsedCounters.Contains(intCounterFID))
			{
				dbm.Table = TzTable.ftCOATreeView;
				dbm.SelFlt = dbm.SelFlt.All;
				dbm.Criteria.Add(TzCOATreeViewFilter.flCOATREEVIEW_ID, TzSQLOperator.opEqual, intCounterFID, true);
				TzDataTable dtError = null;
				err = dbm.dbSelect(out dtError);
				if (err != TzCommandError.cmNone) return err;
				if (dtError.Rows.Count > 0)
				{
					TzErrorProtocol errProt = new TzErrorProtocol(TzTable.ftCOATreeView);
					errProt.Add(new TzErrorItem(TzCommandError.cmCOACounterReferensed, dtError.Rows[0]));
					TZ_CI.AddOutTable(errProt.ToDataTable(), null, true);
				}

				return TzCommandError.cmCOACounterReferensed;
			}

			Hashtable htPreccesedItem = new Hashtable();
			Hashtable htCountedItem = new Hashtable();
			decimal details_totalBalance;
			decimal details_prevBalance;
			decimal details_debitAmount;
			decimal details_creditAmount;
			decimal details_balanceCF;
			DataRow drCostCenter_tmp;
			foreach (DataRow drCounterDetail in dtCounterDetail.Rows)
			{
				// The referenced row must be in the given tree table; otherwise the method returns
				// cmNotFound.
				int currentItemIdex = SQLTransaction.FindRowByFieldNameAndValue(dtCOATreeView, "coaTreeViewID", (int)drCounterDetail["coaTreeViewFID"]);
				if (currentItemIdex == -1) return TzCommandError.cmNotFound;

				DataRow drCurrentItem = dtCOATreeView.Rows[currentItemIdex];
				// dtDetailPost collects this detail's budget, amount and cost-center values before
				// they are combined into drCostCenter with the detail's sign.
				DataTable dtDetailPost = new DataTable();
				DataRow drDetailPost = dtDetailPost.NewRow();
				dtDetailPost.Rows.Add(drDetailPost);
				CheckForCostCenterField(dtDetailPost, typeof(decimal), decimal.Zero);
				CreateBudgetSchema(dtDetailPost);
				CreateAmountSchema(dtDetailPost);

				switch ((TzTreeItemType)(byte)drCurrentItem["type"])
				{
					case TzTreeItemType.tcCounter:
						if ((int)drCounterDetail["coaTreeViewFID"] == intCounterFID)
						{
							dbm.Table = TzTable.ftCOATreeView;
							dbm.SelFlt = dbm.SelFlt.All;
							dbm.Criteria.Add(TzCOATreeViewFilter.flCOATREEVIEW_ID, TzSQLOperator.opEqual, intCounterFID, true);
							TzDataTable dtError = null;
							err = dbm.dbSelect(out dtError);
							if (err != TzCommandError.cmNone) return err;
							if (dtError.Rows.Count > 0)
							{
								TzErrorProtocol errProt = new TzErrorProtocol(TzTable.ftCOATreeView);
								errProt.Add(new TzErrorItem(TzCommandError.cmCOACounterReferensed, dtError.Rows[0]));
								TZ_CI.AddOutTable(errProt.ToDataTable(), null, true);
							}

							return TzCommandError.cmCOACounterReferensed;
						}
						else
						{
							// Each nested call gets its own copy of the path, so a counter used in
							// two sibling branches is not mistaken for a cycle.
							List<int> alUsedCounters_new = new List<int>(alUsedCounters);
							alUsedCounters_new.Add(intCounterFID);
							// The nested counter's totals come back already in report sign and
							// serve as this detail's values.
							if ((err = CalculateCounterBalance(TZ_CI, alUsedCounters_new, dtCOATreeView,
							 (int)drCurrentItem["coaTreeViewID"], out details_totalBalance,
								out details_prevBalance, out details_debitAmount, out details_creditAmount, out details_balanceCF,
								out drCostCenter_tmp)) != TzCommandError.cmNone) return err;
							AddCostCenterValues(drDetailPost, drCostCenter_tmp);
							AddBudgetValues(drDetailPost, drCostCenter_tmp, true);
							AddAmountValues(drDetailPost, drCostCenter_tmp, true);
							break;
						}
					case TzTreeItemType.tcResult:
						return TzCommandError.cmCOACounterResultDetected;
					default:
						// A non-counter row referenced twice is taken only once; the later detail
						// is skipped whatever its state.
						if (htPreccesedItem.ContainsKey(drCurrentItem["coaTreeViewID"])) continue;
						details_totalBalance = (decimal)drCurrentItem["balance"];
						details_prevBalance = (decimal)drCurrentItem["prevBalance"];
						details_debitAmount = (decimal)drCurrentItem["debitAmount"];
						details_creditAmount = (decimal)drCurrentItem["creditAmount"];
						details_balanceCF = (decimal)drCurrentItem["balanceCF"];

						// The row's extra amounts are copied into a separate row and signed there,
						// so the tree row keeps its stored values.
						DataTable dtSingleTable = new DataTable();
						CreateAmountSchema(dtSingleTable);
						DataRow drSingleTableRow = dtSingleTable.NewRow();
						AddAmountValues(drSingleTableRow, drCurrentItem, true);

						htPreccesedItem.Add(drCurrentItem["coaTreeViewID"], drCurrentItem);
						// Balances are put into report sign per row, so a credit row's balance is
						// negated; debit and credit amounts are taken unsigned.
						details_totalBalance = GetSignInReportingAmount(details_totalBalance, (bool)drCurrentItem["isCredit"]);
						details_balanceCF = GetSignInReportingAmount(details_balanceCF, (bool)drCurrentItem["isCredit"]);
						details_prevBalance = GetSignInReportingAmount(details_prevBalance, (bool)drCurrentItem["isCredit"]);
						SetSignInReportingAmounts(drSingleTableRow, (bool)drCurrentItem["isCredit"]);

						// Cost centers follow the counter sign rule. The budget is added and then
						// put into report sign by the row's isCredit flag.
						AddCounterCostCenterValues(drDetailPost, drCurrentItem);
						AddBudgetValues(drDetailPost, drCurrentItem, true);
						AddAmountValues(drDetailPost, drSingleTableRow, true);
						ApplyBudgetSignInReporting(drDetailPost, (bool)drCurrentItem["isCredit"]);

						break;
				}
				// Each referenced row, counter or not, contributes to the totals only once.
				if (htCountedItem.ContainsKey(drCurrentItem["coaTreeViewID"])) continue;

				htCountedItem.Add(drCurrentItem["coaTreeViewID"], drCurrentItem);
				// Details A with 100 (state true) and B with 30 (state false) give a counter
				// balance of 70.
				if ((bool)drCounterDetail["state"])
				{
					balance += details_totalBalance;
					prevBalance += details_prevBalance;
					debitAmount += details_debitAmount;
					creditAmount += details_creditAmount;
					balanceCF += details_balanceCF;
				}
				else
				{
					balance -= details_totalBalance;
					prevBalance -= details_prevBalance;
					debitAmount -= details_debitAmount;
					creditAmount -= details_creditAmount;
					balanceCF -= details_balanceCF;
				}

				// drCostCenter follows the same sign: when state is false, cost centers are
				// subtracted (isOpposite) and budgets and amounts are subtracted (addValue false).
				AddCostCenterValues(drCostCenter, drDetailPost, !(bool)drCounterDetail["state"]);
				AddBudgetValues(drCostCenter, drDetailPost, (bool)drCounterDetail["state"]);
				AddAmountValues(drCostCenter, drDetailPost, (bool)drCounterDetail["state"]);

			}

			return TzCommandError.cmNone;
		}

		/// <summary>
		/// Sums a group from its opening row forward. Each following row's budget, extra amounts
		/// and, with calcCostCenter, cost-center values are added into the opening row. A nested
		/// group is summed recursively first and then contributes its closing row's totals. At the
		/// row with the same id, the totals are added into that closing row, and drCurrentRow is
		/// set to it.
		/// </summary>
		private void CalculateGroupCostCenterBalanceWithBudget(bool calcCostCenter, DataTable dtCoaTreeView, ref DataRow drCurrentRow)
		{
			int intCurrentRow = dtCoaTreeView.Rows.IndexOf(drCurrentRow);
			for (int currentIndex = intCurrentRow + 1; currentIndex < dtCoaTreeView.Rows.Count; currentIndex++)
			{
				DataRow drSearchedItem = dtCoaTreeView.Rows[currentIndex];
				if ((int)drSearchedItem["coaTreeViewID"] == (int)drCurrentRow["coaTreeViewID"])
				{
					AddBudgetValues(drSearchedItem, drCurrentRow, true);
					AddAmountValues(drSearchedItem, drCurrentRow, true);
					if (calcCostCenter) AddCostCenterValues(drSearchedItem, drCurrentRow);
					drCurrentRow = dtCoaTreeView.Rows[currentIndex];
					return;
				}
				if ((byte)drSearchedItem["type"] == (byte)TzTreeItemType.tcGroup)
				{
					CalculateGroupCostCenterBalanceWithBudget(calcCostCenter, dtCoaTreeView, ref drSearchedItem);
					// Continues after the nested group's closing row, which the recursive call
					// hands back through drSearchedItem.
					currentIndex = dtCoaTreeView.Rows.IndexOf(drSearchedItem);
				}

				AddBudgetValues(drCurrentRow, drSearchedItem, true);

				if ((int)drCurrentRow["accountType"] != -1)
				{
					AddAmountValues(drCurrentRow, drSearchedItem, true);
					if (calcCostCenter) AddCostCenterValues(drCurrentRow, drSearchedItem);
				}
				else
				{
					AddAmountValues(drCurrentRow, drSearchedItem, true);
					if (calcCostCenter) AddCostCenterValues(drCurrentRow, drSearchedItem);
				}

			}
		}
		/// <summary>
		/// Fills the current cost-center columns, or with isPrev the previous-year ones, of one row
		/// per account in htResultHash from postings. Each slot's id is expanded by
		/// GetCostCenterGroupItems to member ids. Debits count plus and credits minus, summed per
		/// cost center and then per slot. With slot 1 set to 7, members 7 and 8, debit 100 on 7 and
		/// credit 30 on 8, costCenter1 becomes 70.
		/// </summary>
		private TzCommandError GetCostCenterBalance(
			TzNetClient TZ_CI,
			TzDBManager dbm,
			TzDBDataViewManager dvm,
			IList accountList,
			int fiscalYearFID,
			DateTime dateFrom,
			DateTime dateUntil,
			bool isPrev,
			ref Hashtable htResultHash)
		{
			TzCommandError err = TzCommandError.cmNone;
			if (htResultHash == null) htResultHash = new Hashtable();
			List<int> lstFilteredCC = new List<int>();
			for (int currentCostCenterField = 1; currentCostCenterField < CostCenterFieldCount + 1; currentCostCenterField++)
			{
				if ((int)m_reportFilter.Rows[0][GetCostCenterFieldName(currentCostCenterField)] != -1)
				{
					lstFilteredCC.Add((int)m_reportFilter.Rows[0][GetCostCenterFieldName(currentCostCenterField)]);
				}
			}

			Dictionary<int, List<int>> htCCGroups;
			err = TZ_CI.GetCostCenterGroupItems(lstFilteredCC, out htCCGroups);
			if (err != TzCommandError.cmNone) return err;

			// With no accounts, no selected cost center or fiscal year -1, no posting is read.
			// Each missing account gets a zero row in its own table, and existing rows are left
			// unchanged.
			if (accountList.Count == 0 || lstFilteredCC.Count == 0 || fiscalYearFID == -1)
			{
				foreach (int currentAccount in accountList)
				{
					if (!htResultHash.ContainsKey(currentAccount))
					{
						DataTable dtData = new DataTable();
						dtData.Columns.Add("accountFID", typeof(int));
						DataRow drData = dtData.NewRow();
						dtData.Rows.Add(drData);
						CheckForCostCenterField(dtData, typeof(decimal), 0);
						drData["accountFID"] = currentAccount;
						htResultHash.Add(currentAccount, drData);
					}
				}
				return TzCommandError.cmNone;
			}

			// The distinct member ids of all selected groups form the IN list of the posting
			// query.
			List<int> lstCCGroupsItem = new List<int>();
			foreach (List<int> ccListItem in htCCGroups.Values)
			{
				foreach (int ccItem in ccListItem)
				{
					if (!lstCCGroupsItem.Contains(ccItem))
					{
						lstCCGroupsItem.Add(ccItem);
					}
				}
			}

			DataTable dtCCResuut = null;
			dbm.Table = TzTable.ftPosting;
			dbm.SelFlt = dbm.SelFlt.Empty | TzPostingFilter.flAmount | TzPostingFilter.flIS_DEBIT | TzPostingFilter.flACCOUNT_ID | TzPostingFilter.flBal_Cost_Center_ID;
			// Project cost centers drop the fiscal-year restriction, and whole-project reports
			// drop the date range.
			if (!IsProjectCostCenters) dbm.Criteria.Add(TzPostingFrnFilter.flFIS_ID, TzSQLOperator.opEqual, fiscalYearFID, true);
			if (!IsProjectWhole) dbm.Criteria.Add(TzPostingFrnFilter.flPOST_DATE, TzSQLOperator.opGreatEqual, dateFrom, true);
			if (!IsProjectWhole) dbm.Criteria.Add(TzPostingFrnFilter.flPOST_DATE, TzSQLOperator.opLessEqual, dateUntil, true);
			dbm.Criteria.Add(TzPostingFilter.flACCOUNT_ID, TzSQLOperator.opIN, accountList, true);
			dbm.Criteria.Add(TzPostingFilter.flBal_Cost_Center_ID, TzSQLOperator.opIN, lstCCGroupsItem, true);
			// ein Kennzeichen "im Bericht zeigen" hat die Buchung in diesem Schema nicht: gezählt werden die gebuchten
			// (bestätigten) Belege wie in TzReportCalculator.GetAccountsBalance
			dbm.Criteria.Add(TzPostingFrnFilter.StatusIsPosted, TzSQLOperator.opEqual, true, true);
			// Extra criteria from a data view manager apply only when one is passed; both calls in
			// this class pass null.
			if (dvm != null)
			{
				err = dvm.FillDBManagerCriteria(dbm);
				if (err != TzCommandError.cmNone) return err;
			}
			err = dbm.dbSelect(out dtCCResuut);
			if (err != TzCommandError.cmNone) return err;

			DataTable dtResult = new DataTable();
			dtResult.Columns.Add("accountFID", typeof(int));
			CheckForCostCenterField(dtResult, typeof(decimal), 0);

			foreach (int currentAccount in accountList)
			{
				Hashtable htCCHashData = new Hashtable();
				foreach (DataRow drCurrentAccountCC in dtCCResuut.Select("accountFID = " + currentAccount))
				{
					int ccFID = (int)drCurrentAccountCC["costCenterFID"];
					decimal ccAmount = (bool)drCurrentAccountCC["isDebit"] ? (decimal)drCurrentAccountCC["amount"] : -(decimal)drCurrentAccountCC["amount"];
					if (!htCCHashData.Contains(ccFID)) htCCHashData.Add(ccFID, decimal.Zero);
					htCCHashData[ccFID] = (decimal)htCCHashData[ccFID] + ccAmount;
				}

				// An existing row is reused, so the previous-year call writes into the same row as
				// the current-year call.
				DataRow drData = null;
				if (htResultHash.ContainsKey(currentAccount))
				{
					drData = (DataRow)htResultHash[currentAccount];
				}
				else
				{
					drData = dtResult.NewRow();
					dtResult.Rows.Add(drData);
					drData["accountFID"] = currentAccount;
					htResultHash.Add(currentAccount, drData);
				}

				for (int currentCostCenterField = 1; currentCostCenterField < CostCenterFieldCount + 1; currentCostCenterField++)
				{
					string strCostCenterColumn = GetCostCenterFieldName(currentCostCenterField);
					string compareCoastCenterColumn = GetCostCenterFieldName(currentCostCenterField, isPrev);
					int filter = (int)m_reportFilter.Rows[0][GetCostCenterFieldName(currentCostCenterField)];

					decimal amount = 0;
					if (filter != -1)
					{
						foreach (int ccItems in htCCGroups[filter])
						{
							if (htCCHashData.Contains(ccItems)) amount = amount + (decimal)htCCHashData[ccItems];
						}
					}
					// A slot with no selection gets 0.
					drData[compareCoastCenterColumn] = amount;
				}
			}
			return TzCommandError.cmNone;
		}

		/// <summary>
		/// Fills costCenterBudgetK of the per-account rows from the budget periods of budgetFID
		/// within the date range. It works like GetCostCenterBalance but has no previous-year
		/// variant.
		/// </summary>
		private TzCommandError GetCostCenterBudget(
			TzNetClient TZ_CI,
			TzDBManager dbm,
			IList accountList,
			int budgetFID,
			DateTime dateFrom,
			DateTime dateUntil,
			ref Hashtable htResultHash)
		{
			TzCommandError err = TzCommandError.cmNone;
			if (htResultHash == null) htResultHash = new Hashtable();
			List<int> lstFilteredCC = new List<int>();
			for (int currentCostCenterField = 1; currentCostCenterField < CostCenterFieldCount + 1; currentCostCenterField++)
			{
				if ((int)m_reportFilter.Rows[0][GetCostCenterFieldName(currentCostCenterField)] != -1)
				{
					lstFilteredCC.Add((int)m_reportFilter.Rows[0][GetCostCenterFieldName(currentCostCenterField)]);
				}
			}

			Dictionary<int, List<int>> htCCGroups;
			err = TZ_CI.GetCostCenterGroupItems(lstFilteredCC, out htCCGroups);
			if (err != TzCommandError.cmNone) return err;

			// With no accounts, no selected cost center or no budget (-1), zero rows are created
			// for missing accounts only.
			if (accountList.Count == 0 || lstFilteredCC.Count == 0 || budgetFID == -1)
			{
				foreach (int currentAccount in accountList)
				{
					if (!htResultHash.ContainsKey(currentAccount))
					{
						DataTable dtData = new DataTable();
						dtData.Columns.Add("accountFID", typeof(int));
						DataRow drData = dtData.NewRow();
						dtData.Rows.Add(drData);
						CheckForCostCenterField(dtData, typeof(decimal), 0);
						drData["accountFID"] = currentAccount;
						htResultHash.Add(currentAccount, drData);
					}
				}
				return TzCommandError.cmNone;
			}

			List<int> lstCCGroupsItem = new List<int>();
			foreach (List<int> ccListItem in htCCGroups.Values)
			{
				foreach (int ccItem in ccListItem)
				{
					if (!lstCCGroupsItem.Contains(ccItem))
					{
						lstCCGroupsItem.Add(ccItem);
					}
				}
			}

			DataTable dtCCResuut = null;
			dbm.Table = TzTable.ftBudgetPeriod;
			dbm.SelFlt = dbm.SelFlt.Empty | TzBudgetPeriodFilter.flGL_ACCCOUNT_ID | TzBudgetPeriodFilter.flCOST_CENTER_ID | TzBudgetPeriodFilter.flPERIOD_DATE | TzBudgetPeriodFilter.flAMOUNT;
			// Änderungsdatum und Bemerkung hat die Budgetperiode in diesem Schema nicht; die Schleife unten liest isCredit
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzBudgetPeriodFrnFilter.isCredit;
			dbm.Criteria.Add(TzBudgetPeriodFilter.flBUDGET_ID, TzSQLOperator.opEqual, budgetFID, true);
			dbm.Criteria.Add(TzBudgetPeriodFilter.flPERIOD_DATE, TzSQLOperator.opGreatEqual, dateFrom, true);
			dbm.Criteria.Add(TzBudgetPeriodFilter.flPERIOD_DATE, TzSQLOperator.opLessEqual, dateUntil, true);
			dbm.Criteria.Add(TzBudgetPeriodFilter.flGL_ACCCOUNT_ID, TzSQLOperator.opIN, accountList, true);
			dbm.Criteria.Add(TzBudgetPeriodFilter.flCOST_CENTER_ID, TzSQLOperator.opIN, lstCCGroupsItem, true);
			err = dbm.dbSelect(out dtCCResuut);
			if (err != TzCommandError.cmNone) return err;

			DataTable dtResult = new DataTable();
			dtResult.Columns.Add("accountFID", typeof(int));
			CheckForCostCenterBudgetField(dtResult, typeof(decimal), 0);

			foreach (int currentAccount in accountList)
			{
				Hashtable htCCHashData = new Hashtable();
				foreach (DataRow drCurrentAccountCC in dtCCResuut.Select("accountFID = " + currentAccount))
				{
					int ccFID = (int)drCurrentAccountCC["costCenterFID"];
					decimal ccAmount = (decimal)drCurrentAccountCC["amount"];
					// Credit budget lines are negated, a positive amount becoming negative and the
					// reverse; debit lines are taken as they are.
					if ((bool)drCurrentAccountCC["isCredit"])
					{
						if (ccAmount > 0)
							ccAmount = -Math.Abs(ccAmount);
						else
							ccAmount = Math.Abs(ccAmount);
					}
					if (!htCCHashData.Contains(ccFID)) htCCHashData.Add(ccFID, decimal.Zero);
					htCCHashData[ccFID] = (decimal)htCCHashData[ccFID] + ccAmount;
				}

				DataRow drData = null;
				if (htResultHash.ContainsKey(currentAccount))
				{
					drData = (DataRow)htResultHash[currentAccount];
				}
				else
				{
					drData = dtResult.NewRow();
					dtResult.Rows.Add(drData);
					drData["accountFID"] = currentAccount;
					htResultHash.Add(currentAccount, drData);
				}

				for (int currentCostCenterField = 1; currentCostCenterField < CostCenterFieldCount + 1; currentCostCenterField++)
				{
					string compareCoastCenterColumn = GetCostCenterBudgetFieldName(currentCostCenterField);
					int filter = (int)m_reportFilter.Rows[0][GetCostCenterFieldName(currentCostCenterField)];

					decimal amount = 0;
					if (filter != -1)
					{
						foreach (int ccItems in htCCGroups[filter])
						{
							if (htCCHashData.Contains(ccItems)) amount = amount + (decimal)htCCHashData[ccItems];
						}
					}
					drData[compareCoastCenterColumn] = amount;
				}
			}
			return TzCommandError.cmNone;
		}
		/// <summary>
		/// Adds costCenterK_code, _name and _comment to the filter row for every slot. They are
		/// filled from the selected cost center, or with empty strings when the slot is -1 or no
		/// record is found.
		/// </summary>
		private TzCommandError SetCostCenterFilter(TzDBManager dbm)
		{
			TzCommandError err = TzCommandError.cmNone;

			ArrayList filterItems = new ArrayList();
			for (int currentCostCenterField = 1; currentCostCenterField < CostCenterFieldCount + 1; currentCostCenterField++)
			{
				if ((int)m_reportFilter.Rows[0][GetCostCenterFieldName(currentCostCenterField)] != -1)
				{
					filterItems.Add(m_reportFilter.Rows[0][GetCostCenterFieldName(currentCostCenterField)]);
				}
			}

			DataTable dtCostCenterRecords = null;
			if (filterItems.Count > 0)
			{
				dbm.Table = TzTable.ftCostCenter;
				dbm.SelFlt = dbm.SelFlt.Empty | TzCostCenterFilter.flCOMMENT | TzCostCenterFilter.flCODE | TzCostCenterFilter.flNAME | TzCostCenterFilter.flREC_ID;
				dbm.Criteria.Add(TzCostCenterFilter.flREC_ID, TzSQLOperator.opIN, filterItems, true);
				err = dbm.dbSelect(out dtCostCenterRecords);
				if (err != TzCommandError.cmNone) return err;
			}
			for (int currentCostCenterField = 1; currentCostCenterField < CostCenterFieldCount + 1; currentCostCenterField++)
			{
				string codeColumn = GetCostCenterFieldName(currentCostCenterField);
				int filter = (int)m_reportFilter.Rows[0][GetCostCenterFieldName(currentCostCenterField)];

				m_reportFilter.Columns.Add(codeColumn + "_code", typeof(string));
				m_reportFilter.Columns.Add(codeColumn + "_name", typeof(string));
				m_reportFilter.Columns.Add(codeColumn + "_comment", typeof(string));

				DataRow[] drCCFilder = null;
				if (dtCostCenterRecords != null)
				{
					drCCFilder = dtCostCenterRecords.Select("costcenterID = " + filter);
				}

				if (drCCFilder != null && drCCFilder.Length != 0)
				{
					m_reportFilter.Rows[0][codeColumn + "_code"] = drCCFilder[0]["code"];
					m_reportFilter.Rows[0][codeColumn + "_name"] = drCCFilder[0]["name"];
					m_reportFilter.Rows[0][codeColumn + "_comment"] = drCCFilder[0]["comment"];
				}
				else
				{
					m_reportFilter.Rows[0][codeColumn + "_code"] = string.Empty;
					m_reportFilter.Rows[0][codeColumn + "_name"] = string.Empty;
					m_reportFilter.Rows[0][codeColumn + "_comment"] = string.Empty;
				}
			}
			return TzCommandError.cmNone;
		}
		#endregion

		/// <summary>
		/// Report sign rule: credit amounts are negated, and debit amounts are returned unchanged.
		/// Credit 100 gives -100, credit -25 gives 25, debit -25 stays -25, and zero stays zero.
		/// </summary>
		private decimal GetSignInReportingAmount(decimal amount, bool isCredit)
		{
			if ((isCredit && amount > 0) || (!isCredit && amount < 0))
			{
				return -Math.Abs(amount);
			}
			else
			{
				return Math.Abs(amount);
			}
		}

		/// <summary>
		/// Defaults to true, which makes GetDataMember ignore the selected budget.
		/// </summary>
		protected virtual bool ResetBudget
		{
			get
			{
				return true;
			}
		}
	}
}
