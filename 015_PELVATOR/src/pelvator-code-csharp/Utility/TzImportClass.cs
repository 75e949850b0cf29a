/*
 * Works out what each column of an imported DataTable holds: a code, an amount, a month or quarter
 * value, or an auto-distribute flag. It counts, for every column, how many cells parse as int,
 * decimal, bool or string, and then applies name and string-length rules. The static flags isMonth
 * and toAutoDistributeAmounts are shared by all instances. ReCalcPossibleColumnTypes uses them and
 * the client's fiscal year to rebuild the static list of expected column types. AnalizeDataTable
 * may reset those flags and rebuild the list, then matches columns against it into
 * ht_columnName_columnValue, and IsCorrect checks that result against the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;


namespace PelvaTor
{
    internal class TzImportClass
    {
        /// <summary>
        /// Source table; AnalizeDataTable reads it but never modifies it.
        /// </summary>
        public DataTable dt;
        /// <summary>
        /// Import target; SetBudget and SetCostCenter each clear the other target, so through them
        /// at most one is set.
        /// </summary>
        public TzBudgetInfo budgetInfo;
        public TzCostCenterDataRow costCenter;

        public bool ToImport
        {
            get { return this.isBudget || this.isCostCenter; }
        }
        public bool IsCorrect
        {
            // Compares only counts, so it is true when the number of mapped columns equals the
            // number of non-None expected types from the static list.
            get { return this.NeededColumnsCount == this.ht_columnName_columnValue.Count; }
        }

        private int NeededColumnsCount
        {
            // With the initial list this is 1 (Code only); after a recalculation it also counts
            // one entry per period, plus Auto and Amount when auto-distribution is on.
            get
            {
                int result = 0;
                foreach (TzColumnTypeValue item in TzImportClass.list_possibleColumnTypes)
                {
                    if (item.ColumnType != TzColumnType.None)
                    {
                        result++;
                    }
                }
                return result;
            }
        }
        private int NeededColumnsCount_MonthQuarter
        {
            // Number of period entries generated by ReCalcPossibleColumnTypes, i.e. how many
            // period columns the table is expected to supply.
            get
            {
                int result = 0;
                foreach (TzColumnTypeValue item in TzImportClass.list_possibleColumnTypes)
                {
                    if (item.ColumnType == TzColumnType.Month || item.ColumnType == TzColumnType.Quoter)
                    {
                        result++;
                    }
                }
                return result;
            }
        }
        public bool isBudget
        {
            get { return this.budgetInfo != null; }
        }
        public bool isCostCenter
        {
            get { return this.costCenter != null; }
        }

        public void SetBudget(TzBudgetInfo budgetInfo)
        {
            this.budgetInfo = budgetInfo;
            this.costCenter = null;
        }
        public void SetCostCenter(TzCostCenterDataRow costCenter)
        {
            this.costCenter = costCenter;
            this.budgetInfo = null;
        }

        public Dictionary<string, TzColumnTypeValue> ht_columnName_columnValue = new Dictionary<string, TzColumnTypeValue>();

        public TzImportClass(DataTable dt)
        {
            this.dt = dt;
        }


        #region AnalizeDataTable

        /// <summary>
        /// Static, so setting these through one import affects every instance and the shared list
        /// built from them.
        /// </summary>
        public static bool isMonth = false;
        public static bool toAutoDistributeAmounts = false;

        /// <summary>
        /// Starts with only None and Code; period, Auto and Amount entries are added by
        /// ReCalcPossibleColumnTypes.
        /// </summary>
        public static List<TzColumnTypeValue> list_possibleColumnTypes = new List<TzColumnTypeValue>(new TzColumnTypeValue[]
            {
                new TzColumnTypeValue(TzColumnType.None),
                new TzColumnTypeValue(TzColumnType.Code)
            });
        public static void ReCalcPossibleColumnTypes()
        {
            // Entries generated by an earlier call are removed first, so repeated calls do not
            // pile up periods; None and Code are kept.
            List<TzColumnType> setTo = new List<TzColumnType>(new TzColumnType[] { TzColumnType.Quoter, TzColumnType.Month, TzColumnType.Amount, TzColumnType.Auto });
            for (int i = 0; i < TzImportClass.list_possibleColumnTypes.Count; i++)
            {
                if (setTo.Contains(TzImportClass.list_possibleColumnTypes[i].ColumnType))
                {
                    TzImportClass.list_possibleColumnTypes.RemoveAt(i);
                    // Stepping back after RemoveAt keeps the element that shifted into slot i from
                    // being skipped.
                    i--;
                }
            }
            int periodIndex = 1;
            DateTime periodStart = TzClient.Instance.FiscalYear[TzFiscalYearFilter.DateFrom].DateValue;
            // A fiscal year from Jan 1 to Dec 31 gives 12 month periods or 4 quarters, after which
            // the next start, Jan 1, is no longer before Dec 31.
            while (periodStart < TzClient.Instance.FiscalYear[TzFiscalYearFilter.DateUntil].DateValue)
            {
                DateTime dateFrom = new DateTime(periodStart.Ticks);
                // Month mode ends in the start month, quarter mode two months later; adding the
                // days of that month minus one gives, e.g., Jan 1 to Mar 31 for a quarter or Jan 1
                // to Jan 31 for a month.
                DateTime periodEnd = dateFrom.AddMonths(TzImportClass.isMonth ? 0 : 2);
                int days = DateTime.DaysInMonth(periodEnd.Year, periodEnd.Month);
                periodEnd = periodEnd.AddDays(days - 1);
                // Clamps the last period so it never runs past the fiscal year end.
                if (periodEnd > TzClient.Instance.FiscalYear[TzFiscalYearFilter.DateUntil].DateValue)
                {
                    periodEnd = TzClient.Instance.FiscalYear[TzFiscalYearFilter.DateUntil].DateValue;
                }
                // periodIndex starts at 1 and is what GetValueByName matches against when
                // assigning periods to columns in order.
                TzImportClass.list_possibleColumnTypes.Add(new TzColumnTypeValueMonthQuoter(TzImportClass.isMonth, dateFrom, periodEnd, periodIndex));
                periodIndex++;
                periodStart = periodEnd.AddDays(1.0);
            }
            if (TzImportClass.toAutoDistributeAmounts)
            {
                TzImportClass.list_possibleColumnTypes.Add(new TzColumnTypeValue(TzColumnType.Auto));
                TzImportClass.list_possibleColumnTypes.Add(new TzColumnTypeValue(TzColumnType.Amount));
            }
        }
        /// <summary>
        /// For Month or Quarter, only the entry whose Index equals the running counter is returned,
        /// and the counter then advances, so successive period columns get periods 1, 2, 3 and so
        /// on. For other types the first entry of that type is returned. Null means the list has no
        /// such entry, e.g. Auto or Amount while auto-distribution is off.
        /// </summary>
        private TzColumnTypeValue GetValueByName(TzColumnType columnType, ref int potentialMonthQuoterIndex)
        {
            foreach (TzColumnTypeValue tzColumnTypeValue in TzImportClass.list_possibleColumnTypes)
            {
                if (tzColumnTypeValue.ColumnType == columnType)
                {
                    if (columnType == TzColumnType.Month || columnType == TzColumnType.Quoter)
                    {
                        if (tzColumnTypeValue.ColumnType == columnType && ((TzColumnTypeValueMonthQuoter)tzColumnTypeValue).Index == potentialMonthQuoterIndex)
                        {
                            potentialMonthQuoterIndex++;
                            return tzColumnTypeValue;
                        }
                    }
                    else
                    {
                        return tzColumnTypeValue;
                    }
                }
            }
            return null;
        }
        public void AnalizeDataTable(bool needAutoSetPeriodType, bool needAutoSetAutoDustributeAmounts)
        {
            // Per column: how many cells parsed as each type.
            Dictionary<string, Dictionary<Type, int>> ht_propName_ht_typeIndex = new Dictionary<string, Dictionary<Type, int>>();
            
            foreach (DataColumn column in this.dt.Columns)
            {
                ht_propName_ht_typeIndex.Add(column.ColumnName, new Dictionary<Type, int>());
            }
            foreach (DataRow dataRow in this.dt.Rows)
            {
                foreach (DataColumn column in this.dt.Columns)
                {
                    object value = dataRow[column];
                    int intValue = 0;
                    decimal decimalValue = 0.0m;
                    bool boolValue = false;
                    Type type = typeof(string);
                    // The parse order matters: "5" counts as int, not decimal, and only text that
                    // fails both numeric parses can count as bool; everything else, including
                    // empty cells, counts as string.
                    if (int.TryParse(Convert.ToString(value), out intValue))
                    {
                        type = typeof(int);
                    }
                    else if (decimal.TryParse(Convert.ToString(value), out decimalValue))
                    {
                        type = typeof(decimal);
                    }
                    else if (bool.TryParse(Convert.ToString(value), out boolValue))
                    {
                        type = typeof(bool);
                    }
                    if (!ht_propName_ht_typeIndex[column.ColumnName].ContainsKey(type))
                    {
                        ht_propName_ht_typeIndex[column.ColumnName].Add(type, 0);
                    }
                    ht_propName_ht_typeIndex[column.ColumnName][type]++;
                }
            }
            Dictionary<string, TzColumnType> ht_propName_columnType = new Dictionary<string, TzColumnType>();
            Dictionary<string, string> propertiesHistory = new Dictionary<string, string>();
            List<string> columnNames___time_periods = new List<string>();
            
            foreach (string propName in ht_propName_ht_typeIndex.Keys)
            {
                Type mostFrequentType = typeof(string);
                decimal mostFrequentCount = 0.0m;
                // Strict greater-than keeps the first type seen on ties; a table with no rows
                // leaves every column as string.
                foreach (Type type in ht_propName_ht_typeIndex[propName].Keys)
                {
                    if (ht_propName_ht_typeIndex[propName][type] > mostFrequentCount)
                    {
                        mostFrequentCount = ht_propName_ht_typeIndex[propName][type];
                        mostFrequentType = type;
                    }
                }
                // Only the first bool-majority column becomes Auto; later ones reach neither
                // branch below and stay unassigned.
                if (!(mostFrequentType == typeof(bool)) || propertiesHistory.ContainsValue("Auto"))
                {
                    if (mostFrequentType == typeof(int) || mostFrequentType == typeof(string))
                    {
                        if (propName.ToLower() == "code")
                        {
                            ht_propName_columnType.Add(propName, TzColumnType.Code);
                        }
                        else if (propName.ToLower() == "name")
                        {
                            ht_propName_columnType.Add(propName, TzColumnType.None);
                            propertiesHistory.Add(propName, "Name");
                        }
                        else if ((!ht_propName_columnType.ContainsValue(TzColumnType.Code) || !propertiesHistory.ContainsValue("Name")) && this.dt.Rows.Count > 0)
                        {
                            int count = this.dt.Rows.Count;
                            decimal percent_codes = 0m;
                            decimal percent_names = 0m;
                            foreach (DataRow row in this.dt.Rows)
                            {
                                string str = Convert.ToString(row[propName]);
                                if (str.Length == 4)
                                {
                                    percent_codes++;
                                }
                                else if (str.Length > 4)
                                {
                                    percent_names++;
                                }
                            }
                            percent_codes = 100m * percent_codes / (decimal)count;
                            percent_names = 100m * percent_names / (decimal)count;
                            // Over 75% of cells decides: 8 of 10 values with exactly four
                            // characters gives 80% and makes the column Code.
                            if (percent_codes > 75m)
                            {
                                ht_propName_columnType.Add(propName, TzColumnType.Code);
                            }
                            else if (percent_names > 75m)
                            {
                                ht_propName_columnType.Add(propName, TzColumnType.None);
                                propertiesHistory.Add(propName, "Name");
                            }
                        }
                    }
                    // Numeric columns not already classified, e.g. as Code by length, become
                    // period candidates in column order.
                    if (mostFrequentType == typeof(int) || mostFrequentType == typeof(decimal))
                    {
                        if (!ht_propName_columnType.ContainsKey(propName))
                        {
                            columnNames___time_periods.Add(propName);
                        }
                    }
                }
                else
                {
                    ht_propName_columnType.Add(propName, TzColumnType.Auto);
                    propertiesHistory.Add(propName, "Auto");
                }
            }
            // A single numeric candidate is treated as a plain value and ignored. With seven or
            // more, the first becomes Amount and the first three are dropped from the candidates.
            // For example, 15 numeric columns leave 12 candidates, and 7 leave 4.
            if (columnNames___time_periods.Count == 1)
            {
                ht_propName_columnType.Add(columnNames___time_periods[0], TzColumnType.None);
                columnNames___time_periods.RemoveAt(0);
            }
            else if (columnNames___time_periods.Count >= 7)
            {
                ht_propName_columnType.Add(columnNames___time_periods[0], TzColumnType.Amount);
                for (int i = 0; i < 3; i++)
                {
                    columnNames___time_periods.RemoveAt(0);
                }
            }
            if (needAutoSetPeriodType)
            {
                DateTime fiscalYearFrom = TzClient.Instance.FiscalYear[TzFiscalYearFilter.DateFrom].DateValue;
                DateTime fiscalYearUntil = TzClient.Instance.FiscalYear[TzFiscalYearFilter.DateUntil].DateValue;
                // The tick difference read as a DateTime from year 1: Jan 1 to Dec 31 of a
                // non-leap year is 364 days, i.e. Dec 31 of year 1, so Month is 12. Each extra
                // year adds 12 through the loop.
                DateTime duration = new DateTime(fiscalYearUntil.Ticks - fiscalYearFrom.Ticks);
                int monthCount = duration.Month;
                while (duration.Year > 1)
                {
                    monthCount += 12;
                    duration = duration.AddYears(-1);
                }
                // Month mode is chosen when there are at least as many candidates as months in the
                // fiscal year.
                TzImportClass.isMonth = (columnNames___time_periods.Count >= monthCount);
            }
            if (needAutoSetAutoDustributeAmounts)
            {
                TzImportClass.toAutoDistributeAmounts = TzClient.ClientConfig.AutoDistributeBudgetAmounts;
            }
            // The list is rebuilt when either flag may have changed, before the period count below
            // is read.
            if (needAutoSetPeriodType | needAutoSetAutoDustributeAmounts)
            {
                TzImportClass.ReCalcPossibleColumnTypes();
            }
            // At least one fewer candidate than periods is accepted. With 4 quarters and only 3
            // candidates, all 3 are assigned, but IsCorrect then fails because one period stays
            // unmapped.
            if (columnNames___time_periods.Count >= this.NeededColumnsCount_MonthQuarter - 1)
            {
                for (int i = 0; i < this.NeededColumnsCount_MonthQuarter && columnNames___time_periods.Count > 0; i++)
                {
                    ht_propName_columnType.Add(columnNames___time_periods[0], TzImportClass.isMonth ? TzColumnType.Month : TzColumnType.Quoter);
                    columnNames___time_periods.RemoveAt(0);
                }
            }
            this.ht_columnName_columnValue.Clear();
            // Running period counter passed by ref so each period column claims the next period
            // Index.
            int index = 1;
            foreach (DataColumn column in this.dt.Columns)
            {
                string columnName = column.ColumnName;
                if (ht_propName_columnType.ContainsKey(columnName))
                {
                    TzColumnTypeValue value = this.GetValueByName(ht_propName_columnType[columnName], ref index);
                    // None and unmatched types are left out, so they never count toward IsCorrect.
                    if (value != null && value.ColumnType != TzColumnType.None)
                    {
                        this.ht_columnName_columnValue.Add(columnName, value);
                    }
                }
            }
        }

        #endregion

        public TzImportClass Clone()
        {
            // The copy gets its own dictionary but shares the DataTable, the target and the same
            // column type objects, so re-analysing one does not change the other's mapping.
            TzImportClass newValue = new TzImportClass(this.dt);
            
            if(this.isBudget)
            {
                newValue.SetBudget(this.budgetInfo);
            }
            else if (this.isCostCenter)
            {
                newValue.SetCostCenter(this.costCenter);
            }
            foreach (string columnName in this.ht_columnName_columnValue.Keys)
            {
                newValue.ht_columnName_columnValue.Add(columnName, this.ht_columnName_columnValue[columnName]);
            }
            return newValue;
        }

    }
}
