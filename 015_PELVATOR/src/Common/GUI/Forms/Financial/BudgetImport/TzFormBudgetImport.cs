/*
 * Guesses, for each column of an imported DataTable, whether it holds the account code, a period
 * amount (month or quarter) or nothing, then shows the rows read-only in a grid whose new row
 * carries a column-type combo box per column for the user to correct. LoadData does the guessing,
 * builds the combo boxes from list_possibleColumnTypes and presets the new row through
 * GetValueByName. ReCalcPossibleColumnTypes rebuilds the period entries from the client's fiscal
 * year whenever the quarter/month choice changes. btn_OK_Click requires a name and an assignment
 * for the code and for every period entry, then sends a Budget header table and BudgetAccounts
 * rows in one query. list_possibleColumnTypes is the shared state: combo items, new-row values and
 * the OK check all refer to its instances.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    /// <summary>
    /// Form for import budget
    /// </summary>
    public partial class TzFormBudgetImport : TzForm
    {
        #region enum, classes

        /// <summary>
        /// The type of the column
        /// </summary>
        private enum TzColumnType
        {
            /// <summary>
            /// Marks a column that takes no part in the import; detection also gives it to the
            /// first boolean column, long-text columns, a single numeric column and difference
            /// triples, so they are not picked as periods.
            /// </summary>
            None,
            /// <summary>
            /// The account code column; the OK check needs exactly one column holding the single
            /// Code entry.
            /// </summary>
            Code,
            /// <summary>
            /// A quarter amount column; each quarter of the fiscal year is a separate
            /// TzColumnTypeValueMonthQuoter entry, told apart by Index.
            /// </summary>
            Quoter,
            Month,
        }

        /// <summary>
        /// The type of the column to display
        /// </summary>
        private class TzColumnTypeValue
        {
			#region Properties

            /// <summary>
            /// Type of the column
            /// </summary>
            /// <value>The type of the column</value>
            protected TzColumnType columnType;
            public TzColumnType ColumnType
            {
                get { return columnType; }
            }

			#endregion
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="columnType">The type of the column</param>
            public TzColumnTypeValue(TzColumnType columnType)
            {
                this.columnType = columnType;
            }

            /// <summary>
            /// Converts to string depend od column type
            /// </summary>
            /// <returns>String representation</returns>
            public override string ToString()
            {
                // The grid's combo boxes show entries through this text, so None appears as a
                // blank choice and Code as localized text.
                switch (ColumnType)
                {
                    case TzColumnType.None:
                        return "";
                    case TzColumnType.Code:
                        return TzLocalization.CreateText(82204, "Code");
                    default:
                        return ColumnType.ToString();
                }
            }
        }

        /// <summary>
        /// The type of the column to display
        /// </summary>
        private class TzColumnTypeValueMonthQuoter : TzColumnTypeValue
        {
			#region Fields

            /// <summary>
            /// Start date
            /// </summary>
            private DateTime dateFrom = DateTime.MinValue;
            /// <summary>
            /// First day of the period; btn_OK_Click sends it as periodDate for every amount taken
            /// from a column holding this entry.
            /// </summary>
            public DateTime DateFrom
            {
                get { return dateFrom; }
            }

            /// <summary>
            /// End date
            /// </summary>
            private DateTime dateUntil = DateTime.MinValue;
            /// <summary>
            /// Last day of the period, never later than the fiscal year end;
            /// ReCalcPossibleColumnTypes starts the next period on the day after it.
            /// </summary>
            public DateTime DateUntil
            {
                get { return dateUntil; }
            }

            /// <summary>
            /// Index of quater or month
            /// </summary>
            private int index = -1;
            /// <summary>
            /// One-based position of the period within the fiscal year; GetValueByName hands
            /// entries out by it, and grid_AfterRowEdited treats equal type and Index as the same
            /// period.
            /// </summary>
            public int Index
            {
                get { return index; }
            }

			#endregion

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="isMonth">True - month, false - quoter</param>
            /// <param name="dateFrom">Start date</param>
            /// <param name="dateUntil">End date</param>
            /// <param name="index">Index of quoter or month</param>
            public TzColumnTypeValueMonthQuoter(bool isMonth, DateTime dateFrom, DateTime dateUntil, int index)
                : base(isMonth ? TzColumnType.Month : TzColumnType.Quoter)
            {
                this.dateFrom = dateFrom;
                this.dateUntil = dateUntil;
                this.index = index;
            }

            /// <summary>
            /// Converts to string
            /// </summary>
            /// <returns>String representation</returns>
            public override string ToString()
            {
                switch (ColumnType)
                {
                    // Month
                    case TzColumnType.Month:
                        // Full month name and year in the current culture, taken from the period
                        // start.
                        return dateFrom.ToString("MMMM yyyy");

                    // Quoter
                    default:
                        // Quarters are labelled only by their Index, not by their dates.
                        return TzLocalization.CreateText(82205, "Quarter{0}", index.ToString());
                }
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// List of all possible column type
        /// </summary>
        private List<TzColumnTypeValue> list_possibleColumnTypes = new List<TzColumnTypeValue>();

        #endregion Fields

        #region Properties

        /// <summary>
        /// Potential count of months
        /// </summary>
        private int potentialMonthCount;

        /// <summary>
        /// Potential count of quoters
        /// </summary>
        private int potentialQuoterCount
        {
            // Integer division: 12 months give 4 quarters, 11 give 3, and fewer than 3 give 0, in
            // which case the quarter branch of LoadData assigns no columns.
            get { return potentialMonthCount / 3; }
        }

        /// <summary>
        /// Current index to generate for name quoter or month
        /// </summary>
        private int potentialMonthQuoterIndex = 1;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public TzFormBudgetImport()
        {
            InitializeComponent();

            this.grid.DoNotShowCaptionCreateNewRow = true;

            // Only None and Code exist until LoadData calls ReCalcPossibleColumnTypes, which needs
            // the fiscal year and the radio choice to add period entries.
            InitPossibleColumnTypes();
        }

        #endregion

        #region Get, set data

        /// <summary>
        /// Initialize possible column types
        /// </summary>
        private void InitPossibleColumnTypes()
        {
            // Clearing first lets this run again without duplicating the two fixed entries.
            this.list_possibleColumnTypes.Clear();

            this.list_possibleColumnTypes.Add(new TzColumnTypeValue(TzColumnType.None));
            this.list_possibleColumnTypes.Add(new TzColumnTypeValue(TzColumnType.Code));
        }

        #region Pool objects

        /// <summary>
        /// Recalculation possible column types as Quoter or Month
        /// </summary>
        private void ReCalcPossibleColumnTypes()
        {
            // The radio state decides the period length; LoadData checks rb_Month before the call
            // when it guessed monthly columns.
            bool isMonth = this.rb_Month.Checked;

            // Types rebuilt on each call; None and Code entries stay the same instances, so
            // new-row values and combo items that refer to them stay valid.
            List<TzColumnType> list_zamena = new List<TzColumnType>(new TzColumnType[] { TzColumnType.Quoter, TzColumnType.Month });

            for (int i = 0; i < this.list_possibleColumnTypes.Count; i++)
            {
                if (list_zamena.Contains(this.list_possibleColumnTypes[i].ColumnType))
                {
                    // Stepping i back after RemoveAt keeps the loop from skipping the element that
                    // moved into slot i.
                    this.list_possibleColumnTypes.RemoveAt(i);
                    i--;
                }
            }

            int index = 1;

            // Periods follow each other without gaps from the fiscal year start until the year end
            // is reached; each pass adds one entry with the next Index.
            for (DateTime date = TzClient.Instance.FiscalYear[TzFiscalYearFilter.StartDate].DateValue; date < TzClient.Instance.FiscalYear[TzFiscalYearFilter.EndDate].DateValue; )
            {
                DateTime DateFrom = new DateTime(date.Ticks);
                // The end moves two months on for a quarter (zero for a month), then by that
                // month's day count minus one; starting on the 1st of month M, a quarter ends on
                // the last day of M+2 and a month on the last day of M.
                DateTime DateUntil = DateFrom.AddMonths(isMonth ? 0 : 2);

                int days = DateTime.DaysInMonth(DateUntil.Year, DateUntil.Month);
                DateUntil = DateUntil.AddDays(days - 1);

                // The last period is cut at the fiscal year end, so a year whose length is not a
                // multiple of three months ends with a shorter final quarter.
                if (DateUntil > TzClient.Instance.FiscalYear[TzFiscalYearFilter.EndDate].DateValue)
                {
                    DateUntil = TzClient.Instance.FiscalYear[TzFiscalYearFilter.EndDate].DateValue;
                }

                this.list_possibleColumnTypes.Add(new TzColumnTypeValueMonthQuoter(isMonth, DateFrom, DateUntil, index));

                index++;

                // The next period begins the day after this one ends, which also ends the loop
                // once the year end is passed.
                date = DateUntil.AddDays(1);
            }

            // Reset combobox

            for (int c = 0; c < this.grid.Columns.Count; c++)
            {
                // Value

                if (this.grid.RowNew[c].Value != null)
                {
                    // New-row values pointing to removed period entries are no longer in the list
                    // and would carry the old period length, so they are emptied.
                    TzColumnTypeValue cvalue = (TzColumnTypeValue)this.grid.RowNew[c].Value;

                    if (list_zamena.Contains(cvalue.ColumnType))
                    {
                        // Set null this value

                        this.grid.RowNew[c].Value = null;
                    }
                }

                // ComboBox

                TzGridComboBox cb_Column = (TzGridComboBox)this.grid.Columns[c].EditControl;

                // Old period items are removed from each column's combo and the new ones appended
                // after the kept None and Code items; LoadData calls this while the grid has no
                // columns, so this part acts only on later radio changes.
                for (int ci = 0; ci < cb_Column.Items.Count; ci++)
                {
                    TzColumnTypeValue tcvalue = (TzColumnTypeValue)cb_Column.Items[ci];

                    if (list_zamena.Contains(tcvalue.ColumnType))
                    {
                        cb_Column.Items.RemoveAt(ci);
                        ci--;
                    }
                }

                for (int lp = 0; lp < this.list_possibleColumnTypes.Count; lp++)
                {
                    if ((this.list_possibleColumnTypes[lp].ColumnType == TzColumnType.Month) ||
                        (this.list_possibleColumnTypes[lp].ColumnType == TzColumnType.Quoter))
                    {
                        cb_Column.Items.Add(this.list_possibleColumnTypes[lp]);
                    }
                }
            }
        }

        /// <summary>
        /// Gets value by name
        /// </summary>
        /// <param name="columnType">Name of the type</param>
        /// <returns>Value or null</returns>
        private TzColumnTypeValue GetValueByName(TzColumnType columnType)
        {
            // Returns the list instance itself, so a new-row value and its combo item are one
            // object and btn_OK_Click's dictionary matches them by reference.
            foreach (TzColumnTypeValue value in this.list_possibleColumnTypes)
            {
                if (value.ColumnType == columnType)
                {
                    if ((columnType == TzColumnType.Month) ||
                        (columnType == TzColumnType.Quoter))
                    {
                        // Period entries are handed out in order: the entry whose Index equals the
                        // counter is returned and the counter advances, so successive period
                        // columns get Index 1, 2, 3; past the last entry nothing matches and null
                        // is returned.
                        if ((value.ColumnType == columnType) && (((TzColumnTypeValueMonthQuoter)value).Index == this.potentialMonthQuoterIndex))
                        {
                            this.potentialMonthQuoterIndex++;
                            return value;
                        }
                    }
                    else
                    {
                        return value;
                    }
                }
            }
            // Also reached when no entry of the type exists, leaving that column's new-row cell
            // empty.
            return null;
        }

        /// <summary>
        /// Loads budget data
        /// </summary>
        /// <param name="dt">Data table</param>
        public void LoadData(DataTable dt)
        {
            // Columns and rows are both replaced, so a second call discards the previous load; the
            // two update scopes close in reverse order at the end.
            this.grid.BeginRefresh();
            this.grid.BeginUpdate();

            this.grid.Columns.Clear();
            this.grid.Rows.Clear();

            // Collect statistic

            Dictionary<string, Dictionary<Type, int>> dic_ColumnName_TypeofValue_Count = new Dictionary<string, Dictionary<Type, int>>();

            foreach (DataColumn c in dt.Columns)
            {
                dic_ColumnName_TypeofValue_Count.Add(c.ColumnName, new Dictionary<Type, int>());
            }

            foreach (DataRow row in dt.Rows)
            {
                foreach (DataColumn c in dt.Columns)
                {
                    // Every cell is judged as text, so a DBNull value becomes an empty string and
                    // counts as string.
                    string stringvalue = Convert.ToString(row[c]);

                    // Determinde value of type

                    int tInt32 = 0; decimal tDecimal = 0; bool tBool = false;
                    Type classtype = typeof(string);

                    // Tests run from narrowest to widest: a whole number such as 1200 counts as
                    // Int32 and never as decimal, a value with a fraction counts as decimal under
                    // the current culture's number format, and true or false as bool.
                    if (Int32.TryParse(stringvalue, out tInt32)) { classtype = typeof(Int32); }
                    else if (Decimal.TryParse(stringvalue, out tDecimal)) { classtype = typeof(decimal); }
                    else if (Boolean.TryParse(stringvalue, out tBool)) { classtype = typeof(bool); }

                    if (!dic_ColumnName_TypeofValue_Count[c.ColumnName].ContainsKey(classtype))
                    {
                        dic_ColumnName_TypeofValue_Count[c.ColumnName].Add(classtype, 0);
                    }

                    dic_ColumnName_TypeofValue_Count[c.ColumnName][classtype]++;
                }
            }

            Dictionary<string, TzColumnType> dic_ColumnName_ColumnType = new Dictionary<string, TzColumnType>();
            Dictionary<string, string> dic_Name_ColumnName = new Dictionary<string, string>();

            List<string> list_DecimalNotBoolColumnName = new List<string>();

            foreach (string name in dic_ColumnName_TypeofValue_Count.Keys)
            {
                // The column's type is the one counted most often; strict greater-than keeps the
                // first type reached on a tie. A column of 10 cells with 6 Int32 and 4 string is
                // taken as Int32.
                Type maxval = typeof(string);
                decimal maxcount = 0;

                foreach (Type type in dic_ColumnName_TypeofValue_Count[name].Keys)
                {
                    if (dic_ColumnName_TypeofValue_Count[name][type] > maxcount)
                    {
                        maxcount = dic_ColumnName_TypeofValue_Count[name][type];
                        maxval = type;
                    }
                }

                // Determination of column with Name, Code

                if ((maxval == typeof(bool))
                    && !dic_Name_ColumnName.ContainsValue("Auto"))
                {
                    // Only the first boolean column is recognised, marked None under the Auto
                    // marker; later boolean columns stay unclassified and are not period
                    // candidates.
                    dic_ColumnName_ColumnType.Add(name, TzColumnType.None);
                    dic_Name_ColumnName.Add(name, "Auto");
                }

                // Determination of column Code if InteType

                else if ((maxval == typeof(int)) || (maxval == typeof(string)))
                {
                    // Length checks run while either the Code column or a Name column is still
                    // missing.
                    if (!dic_ColumnName_ColumnType.ContainsValue(TzColumnType.Code)
                        || !dic_Name_ColumnName.ContainsValue("Name"))
                    {
                        int c5 = dt.Rows.Count;
                        decimal c5length4 = 0;
                        decimal c5length_more_4 = 0;

                        foreach (DataRow r in dt.Rows)
                        {
                            int length = Convert.ToString(r[name]).Length;

                            if (length == 4)
                            {
                                c5length4++;
                            }
                            else if (length > 4)
                            {
                                c5length_more_4++;
                            }
                        }

                        // Shares of cells with exactly four characters and with more than four, as
                        // percentages; the zero-row guard keeps both at 0. With 20 rows of which
                        // 16 have four characters, proc_length4 is 80, above 75, so the column
                        // becomes Code.
                        decimal proc_length4 = c5 == 0 ? 0 : 100 * c5length4 / c5;
                        decimal proc_length_more_4 = c5 == 0 ? 0 : 100 * c5length_more_4 / c5;

                        // Only the first qualifying column becomes Code; a column with mostly
                        // longer values becomes None under the Name marker instead.
                        if ((proc_length4 > 75) && !dic_ColumnName_ColumnType.ContainsValue(TzColumnType.Code))
                        {
                            dic_ColumnName_ColumnType.Add(name, TzColumnType.Code);
                        }
                        else if (proc_length_more_4 > 75)
                        {
                            // Possible col name
                            dic_ColumnName_ColumnType.Add(name, TzColumnType.None);
                            dic_Name_ColumnName.Add(name, "Name");
                        }
                    }
                }

                // Numeric columns not classified above become period candidates in table column
                // order; a four-character integer column already recorded as Code is skipped by
                // the ContainsKey test.
                if (((maxval == typeof(int)) || (maxval == typeof(decimal)))
                    && !dic_ColumnName_ColumnType.ContainsKey(name))
                {
                    list_DecimalNotBoolColumnName.Add(name);
                }
            }

            // A single numeric candidate is set aside as None rather than used as a period;
            // exactly two candidates are left for the period step.
            if (list_DecimalNotBoolColumnName.Count == 1)
            {
                dic_ColumnName_ColumnType.Add(list_DecimalNotBoolColumnName[0], TzColumnType.None);
                list_DecimalNotBoolColumnName.RemoveAt(0);
            }
            else if (list_DecimalNotBoolColumnName.Count > 2)
            {
                // With three or more candidates, each row of the first three is tested for c0 − c1
                // ≈ c2 or c1 − c0 ≈ c2 within 1; a row with 100, 40 and 60 counts for
                // amountCalcDiff.
                Dictionary<string, int> dic_DecDiff = new Dictionary<string, int>();

                dic_DecDiff.Add("amountCalcDiff", 0);
                dic_DecDiff.Add("calcAmountDiff", 0);
                dic_DecDiff.Add("none", 0);

                // Buffer for comparing
                // Sum, Itogo, Dt

                for (int r = 0; r < dt.Rows.Count; r++)
                {
                    decimal c0;
                    // A failed parse leaves the out value at zero, so unparsable cells take part
                    // as 0.
                    decimal.TryParse(Convert.ToString(dt.Rows[r][list_DecimalNotBoolColumnName[0]]), out c0);
                    decimal c1;
                    decimal.TryParse(Convert.ToString(dt.Rows[r][list_DecimalNotBoolColumnName[1]]), out c1);

                    decimal dtC0minusC1 = c0 - c1;

                    decimal c2;
                    decimal.TryParse(Convert.ToString(dt.Rows[r][list_DecimalNotBoolColumnName[2]]), out c2);

                    if (Math.Abs(dtC0minusC1 - c2) <= 1)
                    {
                        dic_DecDiff["amountCalcDiff"]++;
                    }
                    else if (Math.Abs((-dtC0minusC1) - c2) <= 1)
                    {
                        dic_DecDiff["calcAmountDiff"]++;
                    }
                    else
                    {
                        dic_DecDiff["none"]++;
                    }
                }

                Dictionary<string, decimal> dic_DecPrc = new Dictionary<string, decimal>();

                foreach (string name in dic_DecDiff.Keys)
                {
                    // The division runs on integers before rounding, so 17 matches in 19 rows give
                    // 89, not 89.47; the row count cannot be zero here, because candidates only
                    // arise from columns with counted cells.
                    dic_DecPrc.Add(name, decimal.Round(100 * dic_DecDiff[name] / dt.Rows.Count, 2));
                }

                // When at least 90 percent of rows follow either pattern, the three columns are
                // marked None; both branches end up marking candidates 0, 1 and 2, only in a
                // different order.
                if ((dic_DecPrc["amountCalcDiff"] >= 90) || (dic_DecPrc["calcAmountDiff"] >= 90))
                {
                    int pos1 = dic_DecPrc["amountCalcDiff"] >= 90 ? 0 : 1;
                    int pos2 = (pos1 == 0) ? 1 : 0;

                    dic_ColumnName_ColumnType.Add(list_DecimalNotBoolColumnName[pos1], TzColumnType.None);
                    dic_ColumnName_ColumnType.Add(list_DecimalNotBoolColumnName[pos2], TzColumnType.None);
                    dic_ColumnName_ColumnType.Add(list_DecimalNotBoolColumnName[2], TzColumnType.None);

                    for (int i = 0; i < 3; i++)
                    {
                        // Removing index 0 three times drops the three columns just classified, so
                        // period counting starts at the fourth candidate.
                        list_DecimalNotBoolColumnName.RemoveAt(0);
                    }
                }
            }

            // Determinate possible period count

            DateTime dateF = TzClient.Instance.FiscalYear[TzFiscalYearFilter.StartDate].DateValue;
            DateTime dateU = TzClient.Instance.FiscalYear[TzFiscalYearFilter.EndDate].DateValue;

            // n is the count of whole months from start to end, minus one when the end day is
            // before the start day; adding n months to month 1 of year 1 stores n in Year and
            // Month, which the next lines turn back into n + 1. A year from the first day of one
            // month to the last day eleven months later gives n = 11, month 12 of year 1, so
            // potentialMonthCount is 12.
            DateTime potential = new DateTime(1, 1, 1).AddMonths((dateU.Year - dateF.Year) * 12 + dateU.Month - dateF.Month - (dateU.Day < dateF.Day ? 1 : 0));

            // Sum of months in year period

            this.potentialMonthCount = potential.Month;

            // Determine sum of months in years

            while (potential.Year > 1)
            {
                // Each year above 1 adds twelve months: for n = 14, potential is month 3 of year 2
                // and the count becomes 3 + 12 = 15.
                this.potentialMonthCount += 12;

                potential = potential.AddYears(-1);
            }

            // Determinde start month

            bool canBeMonth = list_DecimalNotBoolColumnName.Count >= this.potentialMonthCount;

            // Months win when there is a candidate for every month; otherwise quarters are tried.
            // With 12 months and 13 candidates the first 12 become Month and one stays
            // unclassified; with 5 candidates the first 4 become Quoter.
            if (canBeMonth)
            {
                for (int i = 1; i <= this.potentialMonthCount; i++)
                {
                    dic_ColumnName_ColumnType.Add(list_DecimalNotBoolColumnName[0], TzColumnType.Month);
                    list_DecimalNotBoolColumnName.RemoveAt(0);
                }

                // If rb_Month was not already checked, this unchecks rb_Quoter and fires
                // rb_QuoterMonth_CheckedChanged, so month entries are built even before the
                // explicit call below.
                this.rb_Month.Checked = true;
            }
            else if (list_DecimalNotBoolColumnName.Count >= this.potentialQuoterCount)
            {
                for (int i = 1; i <= this.potentialQuoterCount; i++)
                {
                    dic_ColumnName_ColumnType.Add(list_DecimalNotBoolColumnName[0], TzColumnType.Quoter);
                    list_DecimalNotBoolColumnName.RemoveAt(0);
                }
            }

            // Renew possible columns type

            ReCalcPossibleColumnTypes();

            // Create columns, setting them as possible columns

            List<TzColumn> list_Column = new List<TzColumn>();

            // Each table column gets a grid column of the same name whose combo lists every entry,
            // period entries included, since ReCalcPossibleColumnTypes has just run.
            foreach (string columnName in dic_ColumnName_TypeofValue_Count.Keys)
            {
                TzColumn column = new TzColumn(columnName, columnName);

                column.Width = 80;

                TzGridComboBox cb_Column = new TzGridComboBox();

                cb_Column.Items.AddRange(this.list_possibleColumnTypes.ToArray());

                column.EditControl = cb_Column;

                list_Column.Add(column);
            }

            this.grid.Columns.AddRange(list_Column.ToArray());

            // Cofigure value of combobox column in new row

            this.potentialMonthQuoterIndex = 1;

            foreach (string name in dic_ColumnName_TypeofValue_Count.Keys)
            {
                if (dic_ColumnName_ColumnType.ContainsKey(name))
                {
                    // Entries go out in table column order, so the first Month or Quoter column
                    // gets Index 1, the next Index 2 and so on; the counter was reset to 1 just
                    // above for this.
                    TzColumnTypeValue value = GetValueByName(dic_ColumnName_ColumnType[name]);

                    this.grid.RowNew[name].Value = value;
                }
            }

            List<TzRow> list_TzRow = new List<TzRow>();

            foreach (DataRow dataRow in dt.Rows)
            {
                TzRow row = (TzRow)this.grid.NewRow();

                foreach (DataColumn dataColumn in dt.Columns)
                {
                    // Cells are stored as text and the rows are made read-only; only the new row's
                    // column-type choices are edited.
                    row[dataColumn.ColumnName].Value = dataRow[dataColumn].ToString();
                }

                row.Editable = false;

                list_TzRow.Add(row);
            }

            this.grid.Rows.AddRange(list_TzRow);

            this.grid.EndUpdate();
            this.grid.EndRefresh();

            // The period choice is enabled only once columns exist, since switching it rewrites
            // their combo boxes.
            this.rb_Month.Enabled = this.rb_Quoter.Enabled = true;
        }

        #endregion

        /// <summary>
        /// Quoter or month changed
        /// </summary>
        /// <param name="sender">Source</param>
        /// <param name="e">Instance containing the event data</param>
        private void rb_QuoterMonth_CheckedChanged(object sender, EventArgs e)
        {
            TzRadioButton rb = (TzRadioButton)sender;

            // Switching fires this for both radio buttons; reacting only to the one that became
            // checked rebuilds the entries once.
            if (!rb.Checked)
            {
                return;
            }

            ReCalcPossibleColumnTypes();
        }

        /// <summary>
        /// Before row created
        /// </summary>
        /// <param name="args">GridEventArgs</param>
        /// <param name="row">Row</param>
        private void grid_BeforeRowCreated(GridEventArgs args, TzRow row)
        {
            // Cancelling every row creation keeps users from adding data rows; the grid's new row
            // only holds the column-type choices read by btn_OK_Click.
            args.Cancel = true;
        }

        #endregion

        #region Events

        /// <summary>
        /// Ok
        /// </summary>
        /// <param name="sender">Source</param>
        /// <param name="e">Instance containing the event data</param>
        private void btn_OK_Click(object sender, EventArgs e)
        {
            // Name

            if (this.tb_Name.Text.Trim().Length == 0)
            {
                MessageBox.Show(
                    TzLocalization.CreateText(82200, "Budget name should not be empty"),
                    TzLocalization.CreateText(82206, "Error"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            // Counts the Code entry plus every period entry of the fiscal year, 1 + 4 = 5 for
            // quarters over a twelve-month year; the import needs each of them assigned to a
            // column.
            int minColumnsCount = 0;

            foreach (TzColumnTypeValue value in this.list_possibleColumnTypes)
            {
                if ((value.ColumnType == TzColumnType.Code) ||
                    (value.ColumnType == TzColumnType.Month) ||
                    (value.ColumnType == TzColumnType.Quoter))
                {
                    minColumnsCount++;
                }
            }

            Dictionary<TzColumnTypeValue, TzColumn> dic_ColTypeValue_TzColumn = new Dictionary<TzColumnTypeValue, TzColumn>();

            for (int c = 0; c < this.grid.Columns.Count; c++)
            {
                object o = this.grid.RowNew[this.grid.Columns[c].Name].Value;

                if (o != null)
                {
                    TzColumnTypeValue ctv = (TzColumnTypeValue)o;

                    if (ctv.ColumnType != TzColumnType.None)
                    {
                        if ((ctv.ColumnType == TzColumnType.Code) ||
                            (ctv.ColumnType == TzColumnType.Month) ||
                            (ctv.ColumnType == TzColumnType.Quoter))
                        {
                            // Keyed by entry instance; grid_AfterRowEdited clears any other column
                            // holding the same entry, which keeps this Add from meeting a
                            // duplicate key.
                            dic_ColTypeValue_TzColumn.Add(ctv, this.grid.Columns[c]);
                        }
                    }
                }
            }

            // Fails when the code or any period is unassigned, so a budget is sent only with an
            // amount column for every period.
            if (dic_ColTypeValue_TzColumn.Count != minColumnsCount)
            {
                MessageBox.Show(
                    TzLocalization.CreateText(82201, "Imported file should contain account code and period amounts."),
                    TzLocalization.CreateText(82206, "Error"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            // Send query

            using (TzQuery query = new TzQuery(this, TzCommand.BudgetSetup))
            {
                DataTable dt;
                DataRow dr;

                // The query carries two tables: one Budget header row, then the BudgetAccounts
                // amount rows.
                dt = query.DS.Tables.Add("Budget");

                dt.Columns.Add("name", typeof(string));
                dt.Columns.Add("comment", typeof(string));
                dt.Columns.Add("periodType", typeof(int));
                dt.Columns.Add("isDefault", typeof(bool));

                dr = dt.NewRow();
                dr["name"] = this.tb_Name.Text.Trim();
                dr["comment"] = this.tb_Comment.Text.Trim();
                // The radio state at OK time sets the period type; the assigned entries match it
                // because switching the radio rebuilds them.
                dr["periodType"] = this.rb_Quoter.Checked ? (int)TzBudgetPeriods.Quarter : (int)TzBudgetPeriods.Month;
                dr["isDefault"] = this.chb_Default.Checked;

                dt.Rows.Add(dr);

                dt = query.DS.Tables.Add("BudgetAccounts");

                dt.Columns.Add("accountCode", typeof(string));
                dt.Columns.Add("periodDate", typeof(DateTime));
                dt.Columns.Add("amount", typeof(decimal));

                // Each grid row yields one record per assigned period: 3 rows with 4 quarters give
                // 12 BudgetAccounts rows, each carrying its grid row's account code.
                foreach (TzRow row in this.grid.Rows)
                {
                    string accCode = string.Empty;

                    foreach (TzColumnTypeValue ctvCode in dic_ColTypeValue_TzColumn.Keys)
                    {
                        if (ctvCode.ColumnType == TzColumnType.Code)
                        {
                            // There is only one Code entry, so the first match is the only one.
                            accCode = row[dic_ColTypeValue_TzColumn[ctvCode]].StringTrimValue;

                            break;
                        }
                    }

                    foreach (TzColumnTypeValue ctvPeriod in dic_ColTypeValue_TzColumn.Keys)
                    {
                        if (ctvPeriod.ColumnType != TzColumnType.Code)
                        {
                            dr = dt.NewRow();

                            dr["accountCode"] = accCode;
                            TzColumnTypeValueMonthQuoter tzctvmq = (TzColumnTypeValueMonthQuoter)ctvPeriod;
                            dr["periodDate"] = tzctvmq.DateFrom;
                            dr["amount"] = row[dic_ColTypeValue_TzColumn[ctvPeriod]].DecimalValue;

                            dt.Rows.Add(dr);
                        }
                    }
                }

                using (TzQuery response = TzClient.Instance.ProcessQuery(query))
                {
                    // The dialog closes with OK only when the query result reports no error;
                    // otherwise the form stays open with its input.
                    if (response.Result == TzCommandError.None)
                    {
                        base.DialogResult = DialogResult.OK;
                    }
                }
            }
        }

        /// <summary>
        /// After row edited in grid
        /// </summary>
        /// <param name="row">Row</param>
        /// <param name="columnName">Name of the column</param>
        private void grid_AfterRowEdited(TzRow row, string columnName)
        {
            // Only choices in the new row matter; data rows are read-only.
            if (row != this.grid.RowNew)
            {
                return;
            }

            object cobj = row[columnName].Value;
            if (cobj == null)
            {
                return;
            }

            TzColumnTypeValue cmp = (TzColumnTypeValue)cobj;
            // None may sit in any number of columns, so choosing it clears nothing.
            if (cmp.ColumnType == TzColumnType.None)
            {
                return;
            }

            // Picking an entry removes it from every other column: Code is cleared wherever else
            // it was, a period only where the same type has the same Index. Setting column B to
            // the second quarter while column D holds it leaves D empty.
            for (int c = 0; c < this.grid.Columns.Count; c++)
            {
                if (this.grid.Columns[c].Name != columnName)
                {
                    object o = this.grid.RowNew[this.grid.Columns[c].Name].Value;

                    if (o != null)
                    {
                        TzColumnTypeValue ctv = (TzColumnTypeValue)o;

                        if (ctv.ColumnType == cmp.ColumnType)
                        {
                            if ((ctv.ColumnType == TzColumnType.Quoter) ||
                                (ctv.ColumnType == TzColumnType.Month))
                            {
                                if (((TzColumnTypeValueMonthQuoter)ctv).Index == ((TzColumnTypeValueMonthQuoter)cmp).Index)
                                {
                                    this.grid.RowNew[this.grid.Columns[c].Name].Value = null;
                                }
                            }
                            else
                            {
                                this.grid.RowNew[this.grid.Columns[c].Name].Value = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Without header changed
        /// </summary>
        /// <param name="sender">Source</param>
        /// <param name="e">Instance containing the event data</param>
        private void chb_withOutHeader_CheckedChanged(object sender, EventArgs e)
        {
            // Checking inserts a row of the column names at the top so those names are imported as
            // data; unchecking removes the first row, the one inserted here.
            if (this.chb_withOutHeader.Checked)
            {
                TzRow row = this.grid.NewRow();
                foreach (TzColumn col in this.grid.Columns)
                {
                    row[col].Value = col.Name;
                }
                this.grid.Rows.InsertAt(0, new TzRow[] { row });
            }
            else
            {
                this.grid.Rows.RemoveAt(0);
            }
        }

        #endregion

        #region Localization

        /// <summary>
        /// Localize
        /// </summary>
        protected override void Localization()
        {
            base.Localization();

            // Text IDs set here replace the designer's literal captions with localized text, after
            // base.Localization has run.
            this.TextID = 82202;

            this.btn_OK.TextID = 520000;
            this.btn_Cancel.TextID = 520001;

            this.rb_Quoter.TextID = 80001;
            this.rb_Month.TextID = 80002;

            this.lbl_Name.TextID = 80806;
            this.lbl_Comment.TextID = 80805;

            this.chb_Default.TextID = 80803;

            this.chb_withOutHeader.TextID = 82203;
        }

        #endregion

        #region Show

        /// <summary>
        /// Handles the Shown event of the form control.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Focus starts on the budget name, the first field btn_OK_Click checks.
            this.tb_Name.Focus();
        }

        #endregion
    }
}
