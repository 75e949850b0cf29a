/*
 * Holds report filter settings in a class hierarchy and saves and restores them through a
 * DataTable with a single row. Each GetReportFilter override calls its base first, which creates
 * the table and its one row, then adds its own columns and fills row 0. Each SetReportFilter
 * override also calls its base first, then reads its own columns back from row 0, so a subclass
 * must read the same column names it writes. Integer identifier fields start at -1, which
 * TzReportFilter_Base treats as "not set" for FilterID. Only the base class reads its optional
 * columns in a way that tolerates their absence.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace IxtaVik
{
    /// <summary>
    /// Root of the filter hierarchy. It owns the table layout: the table name, the single row, and
    /// the rule that printCurrentDate is always present while additionalTitle, filterID and
    /// filterName are optional.
    /// </summary>
    public class TzReportFilter_Base
    {
        /// <summary>
        /// A FilterID of -1 means no stored filter, and GetReportFilter then leaves out the
        /// filterID and filterName columns.
        /// </summary>
        private int filterID = -1;
        public int FilterID
        {
            get
            {
                return filterID;
            }
            set
            {
                filterID = value;
            }
        }

        private string filterName = string.Empty;
        public string FilterName
        {
            get
            {
                return filterName;
            }
            set
            {
                filterName = value;
            }
        }
        private bool printCurrentDate = false;

        public bool PrintCurrentDate
        {
            get { return printCurrentDate; }
            set { printCurrentDate = value; }
        }

        /// <summary>
        /// Subclasses override this to decide whether additionalTitle is written. The same value is
        /// checked twice in GetReportFilter, once for the column and once for the row value, so it
        /// should not change between those two reads.
        /// </summary>
        protected virtual bool ShowAdditionalTitle
        {
            get
            {
                return false;
            }
        }

        private string additionalTitle = string.Empty;

        public string AdditionalTitle
        {
            get { return additionalTitle; }
            set { additionalTitle = value; }
        }

        /// <summary>
        /// The constructor is the only place FilterID is set besides the public setter.
        /// SetReportFilter never reads filterID back, so a restored filter keeps whatever ID it was
        /// constructed with.
        /// </summary>
        public TzReportFilter_Base(int filterID, string filterName)
        {
            this.filterID = filterID;
            this.filterName = filterName;
        }

        /// <summary>
        /// Builds the table that subclasses extend. Columns are added before NewRow so that the row
        /// has every base column. The row is added to the table before returning, because every
        /// override then works on dt.Rows[0] and would throw IndexOutOfRangeException on an empty
        /// table.
        /// </summary>
        public virtual DataTable GetReportFilter()
        {
            DataTable dt = new DataTable("ReportFilter");

            dt.Columns.Add("printCurrentDate", typeof(bool));
            if (ShowAdditionalTitle)
            {
                dt.Columns.Add("additionalTitle", typeof(string));
            }
            // Example: a filter built with ID 5 and name "Q1" gets columns printCurrentDate,
            // filterID and filterName. The same filter built with ID -1 gets only
            // printCurrentDate, plus additionalTitle if the subclass asks for it.
            if (FilterID != -1)
            {
                dt.Columns.Add("filterID", typeof(int));
                dt.Columns.Add("filterName", typeof(string));
            }
            DataRow dr = dt.NewRow();
            dr["printCurrentDate"] = PrintCurrentDate;
            if (ShowAdditionalTitle)
            {
                dr["additionalTitle"] = AdditionalTitle;
            }
            if (FilterID != -1)
            {
                dr["filterID"] = FilterID;
                dr["filterName"] = FilterName;
            }
            dt.Rows.Add(dr);

            return dt;
        }

        /// <summary>
        /// Expects at least one row. printCurrentDate is cast directly, so a missing column or
        /// DBNull there throws. The other two values go through SafeGetValue, so they tolerate a
        /// missing column or a null value.
        /// </summary>
        public virtual void SetReportFilter(DataTable dt)
        {
            this.printCurrentDate = (bool)dt.Rows[0]["printCurrentDate"];
            // When the additionalTitle column is absent because ShowAdditionalTitle was false at
            // save time, this sets AdditionalTitle to null, not to the empty string the field
            // starts with.
            this.additionalTitle = this.SafeGetValue<string>(dt.Rows[0], "additionalTitle");
            // The ?? keeps the name passed to the constructor when the table has no filterName
            // column. That happens whenever the filter was saved with FilterID -1, or when the
            // stored value is DBNull.
            this.filterName = this.SafeGetValue<string>(dt.Rows[0], "filterName") ?? this.filterName;
        }
        
        /// <summary>
        /// Maps both DBNull and null to default(T): null for reference types, 0 or false for value
        /// types. Any other value is cast directly, which unboxes, so T must match the stored type
        /// exactly. For example, an int cell read as long throws InvalidCastException.
        /// </summary>
        protected T SafeGetValue<T>(object value)
        {
            if (Convert.IsDBNull(value) || value == null)
            {
                return default(T);
            }
            else
            {
                return (T)value;
            }
        }
        /// <summary>
        /// Returns default(T) when the row's table has no such column, so tables saved before the
        /// column existed can still be read. Otherwise it defers to the object overload for the
        /// DBNull and null handling.
        /// </summary>
        protected T SafeGetValue<T>(DataRow row, string column)
        {
            if (!row.Table.Columns.Contains(column))
            {
                return default(T);//for backward compatibility where data is not filled in
            }
            else
            {
                return this.SafeGetValue<T>(row[column]);
            }
        }
    }

    /// <summary>
    /// Abstract layer for chart-of-accounts reports. It adds three identifier fields that default
    /// to -1, five "before" and five "after" title flags, and several include and show switches. It
    /// turns on the additional title.
    /// </summary>
    public abstract class TzReportFilter_Coa_Basic : TzReportFilter_Base
    {
        private int coaFID = -1;
        public int CoaFID
        {
            get
            {
                return coaFID;
            }
            set
            {
                coaFID = value;
            }
        }

        private int coaViewFID = -1;
        public int CoaViewFID
        {
            get
            {
                return coaViewFID;
            }
            set
            {
                coaViewFID = value;
            }
        }

        private int accAreaFID = -1;
        public int AccAreaFID
        {
            get
            {
                return accAreaFID;
            }
            set
            {
                accAreaFID = value;
            }
        }

        /// <summary>
        /// Unlike the other include flags, this one defaults to true, so a newly created filter
        /// includes zero groups until it is told otherwise.
        /// </summary>
        private bool inclZeroGroup = true;

        private bool titleBefore1 = false;

        public bool TitleBefore1
        {
            get { return titleBefore1; }
            set { titleBefore1 = value; }
        }

        private bool titleBefore2 = false;

        public bool TitleBefore2
        {
            get { return titleBefore2; }
            set { titleBefore2 = value; }
        }

        private bool titleBefore3 = false;

        public bool TitleBefore3
        {
            get { return titleBefore3; }
            set { titleBefore3 = value; }
        }

        private bool titleBefore4 = false;

        public bool TitleBefore4
        {
            get { return titleBefore4; }
            set { titleBefore4 = value; }
        }

        private bool titleBefore5 = false;

        public bool TitleBefore5
        {
            get { return titleBefore5; }
            set { titleBefore5 = value; }
        }

        private bool titleAfter1 = false;

        public bool TitleAfter1
        {
            get { return titleAfter1; }
            set { titleAfter1 = value; }
        }

        private bool titleAfter2 = false;

        public bool TitleAfter2
        {
            get { return titleAfter2; }
            set { titleAfter2 = value; }
        }

        private bool titleAfter3 = false;

        public bool TitleAfter3
        {
            get { return titleAfter3; }
            set { titleAfter3 = value; }
        }

        private bool titleAfter4 = false;

        public bool TitleAfter4
        {
            get { return titleAfter4; }
            set { titleAfter4 = value; }
        }

        private bool titleAfter5 = false;

        public bool TitleAfter5
        {
            get { return titleAfter5; }
            set { titleAfter5 = value; }
        }

        private bool inclAccountCode = false;

        public bool InclAccountCode
        {
            get { return inclAccountCode; }
            set { inclAccountCode = value; }
        }
        
        private bool inclEmptyItem = false;

        public bool InclEmptyItem
        {
            get { return inclEmptyItem; }
            set { inclEmptyItem = value; }
        }
        
        private bool inclZeroAccount = false;

        public bool InclZeroAccount
        {
            get { return inclZeroAccount; }
            set { inclZeroAccount = value; }
        }
        
        private bool inclZeroCounterResult = false;

        public bool InclZeroCounterResult
        {
            get { return inclZeroCounterResult; }
            set { inclZeroCounterResult = value; }
        }
        
        private bool inclInvisibleItem = false;

        public bool InclInvisibleItem
        {
            get { return inclInvisibleItem; }
            set { inclInvisibleItem = value; }
        }

        private bool showAccPercentage = false;
        public bool ShowAccPercentage
        {
            get { return showAccPercentage; }
            set { showAccPercentage = value; }
        }

        private bool includeInactive = false;
        public bool IncludeInactive
        {
            get { return includeInactive; }
            set { includeInactive = value; }
        }

        /// <summary>
        /// Returning true makes the base GetReportFilter write the additionalTitle column for this
        /// class and for subclasses that do not override the property again.
        /// </summary>
        protected override bool ShowAdditionalTitle
        {
            get
            {
                return true;
            }
        }

        public TzReportFilter_Coa_Basic(int filterID, string filterName)
            : base(filterID, filterName)
        {
        }

        public bool InclZeroGroup
        {
            get { return inclZeroGroup; }
            set { inclZeroGroup = value; }
        }


        
        /// <summary>
        /// Columns are added to a table that already holds its row. That is why the values are then
        /// assigned to dt.Rows[0] instead of to a new row.
        /// </summary>
        public override DataTable GetReportFilter()
        {
            DataTable dt = base.GetReportFilter();


            // Add columns.

            for (int i = 1; i <= 5; i++)
            {
                // Because of the loop, the column order interleaves the two groups: titleBefore1,
                // titleAfter1, titleBefore2, and so on up to titleAfter5. Code that reads columns
                // by position would see that order, not five before-columns followed by five
                // after-columns.
                dt.Columns.Add("titleBefore" + i.ToString(), typeof(bool));
                dt.Columns.Add("titleAfter" + i.ToString(), typeof(bool));
            }
            // DefaultValue -1 only matters for rows added to this table later. The existing row
            // gets CoaFID explicitly a few lines below.
            dt.Columns.Add("coaFID", typeof(int)).DefaultValue = -1;
            dt.Columns.Add("coaViewFID", typeof(int)).DefaultValue = -1;
            dt.Columns.Add("accAreaFID", typeof(int)).DefaultValue = -1;           
            dt.Columns.Add("inclAccountCode", typeof(bool));
            dt.Columns.Add("inclZeroGroup", typeof(bool));
            dt.Columns.Add("inclEmptyItem", typeof(bool));
            dt.Columns.Add("inclZeroAccount", typeof(bool));
            dt.Columns.Add("inclZeroCounterResult", typeof(bool));
            dt.Columns.Add("inclInvisibleItem", typeof(bool));
            dt.Columns.Add("showAccPercentage", typeof(bool));
            dt.Columns.Add("includeInactive", typeof(bool));

            // Fill in values.
            DataRow dr = dt.Rows[0];
            dr["titleBefore1"] = TitleBefore1;
            dr["titleBefore2"] = TitleBefore2;
            dr["titleBefore3"] = TitleBefore3;
            dr["titleBefore4"] = TitleBefore4;
            dr["titleBefore5"] = TitleBefore5;
            dr["titleAfter1"] = TitleAfter1;
            dr["titleAfter2"] = TitleAfter2;
            dr["titleAfter3"] = TitleAfter3;
            dr["titleAfter4"] = TitleAfter4;
            dr["titleAfter5"] = TitleAfter5;
            dr["coaFID"] = CoaFID;
            dr["coaViewFID"] = CoaViewFID;
            dr["accAreaFID"] = AccAreaFID;            
            dr["inclAccountCode"] = InclAccountCode;
            dr["inclZeroGroup"] = InclZeroGroup;
            dr["inclEmptyItem"] = InclEmptyItem;
            dr["inclZeroAccount"] = InclZeroAccount;
            dr["inclZeroCounterResult"] = InclZeroCounterResult;
            dr["inclInvisibleItem"] = InclInvisibleItem;
            dr["showAccPercentage"] = ShowAccPercentage;
            dr["includeInactive"] = IncludeInactive;      

            return dt;
        }

        /// <summary>
        /// Every value here is read with a direct cast, with no SafeGetValue fallback. A table
        /// missing any of these columns, or holding DBNull in one, makes this throw partway
        /// through, after the base values and earlier fields have already been overwritten.
        /// </summary>
        public override void SetReportFilter(DataTable dt)
        {
            base.SetReportFilter(dt);
            DataRow dr = dt.Rows[0];
            TitleBefore1 = (bool)dr["titleBefore1"];
            TitleBefore2 = (bool)dr["titleBefore2"];
            TitleBefore3 = (bool)dr["titleBefore3"];
            TitleBefore4 = (bool)dr["titleBefore4"];
            TitleBefore5 = (bool)dr["titleBefore5"];
            TitleAfter1 = (bool)dr["titleAfter1"];
            TitleAfter2 = (bool)dr["titleAfter2"];
            TitleAfter3 = (bool)dr["titleAfter3"];
            TitleAfter4 = (bool)dr["titleAfter4"];
            TitleAfter5 = (bool)dr["titleAfter5"];
            CoaFID = (int)dr["coaFID"];
            CoaViewFID = (int)dr["coaViewFID"];
            AccAreaFID = (int)dr["accAreaFID"];        
            InclAccountCode = (bool)dr["inclAccountCode"];
            InclZeroGroup = (bool)dr["inclZeroGroup"];
            InclEmptyItem = (bool)dr["inclEmptyItem"];
            InclZeroAccount = (bool)dr["inclZeroAccount"];
            InclZeroCounterResult = (bool)dr["inclZeroCounterResult"];
            InclInvisibleItem = (bool)dr["inclInvisibleItem"];
            ShowAccPercentage = (bool)dr["showAccPercentage"];
            IncludeInactive = (bool)dr["includeInactive"];           
        }      

    }

    /// <summary>
    /// Adds three comparison periods. Period n pairs a date range with a fiscal year ID, a budget
    /// ID and two balance flags, and the fields are named with 1, 2 and 3 or first, second and
    /// third for each slot.
    /// </summary>
    public class TzReportFilter_Coa_Periods : TzReportFilter_Coa_Basic
    {
        /// <summary>
        /// Period start dates default to DateTime.MinValue and end dates to DateTime.MaxValue, so
        /// an untouched period spans the whole representable date range.
        /// </summary>
        DateTime dateFrom1 = DateTime.MinValue;
        public DateTime DateFrom1
        {
            get { return dateFrom1; }
            set { dateFrom1 = value; }
        }

        DateTime dateUntil1 = DateTime.MaxValue;
        public DateTime DateUntil1
        {
            get { return dateUntil1; }
            set { dateUntil1 = value; }
        }

        DateTime dateFrom2 = DateTime.MinValue;
        public DateTime DateFrom2
        {
            get { return dateFrom2; }
            set { dateFrom2 = value; }
        }

        DateTime dateUntil2 = DateTime.MaxValue;
        public DateTime DateUntil2
        {
            get { return dateUntil2; }
            set { dateUntil2 = value; }
        }

        DateTime dateFrom3 = DateTime.MinValue;
        public DateTime DateFrom3
        {
            get { return dateFrom3; }
            set { dateFrom3 = value; }
        }

        DateTime dateUntil3 = DateTime.MaxValue;
        public DateTime DateUntil3
        {
            get { return dateUntil3; }
            set { dateUntil3 = value; }
        }

        private int firstFiscalYearFID = -1;
        public int FirstFiscalYearFID
        {
            get { return firstFiscalYearFID; }
            set { firstFiscalYearFID = value; }
        }

        private int secondFiscalYearFID = -1;
        public int SecondFiscalYearFID
        {
            get { return secondFiscalYearFID; }
            set { secondFiscalYearFID = value; }
        }

        private int thirdFiscalYearFID = -1;
        public int ThirdFiscalYearFID
        {
            get { return thirdFiscalYearFID; }
            set { thirdFiscalYearFID = value; }
        }

        private bool isBalance1 = false;
        public bool IsBalance1
        {
            get { return isBalance1; }
            set { isBalance1 = value; }
        }

        private bool isBalance2 = false;
        public bool IsBalance2
        {
            get { return isBalance2; }
            set { isBalance2 = value; }
        }

        private bool isBalance3 = false;
        public bool IsBalance3
        {
            get { return isBalance3; }
            set { isBalance3 = value; }
        }

        private int firstBudgetFID = -1;
        public int FirstBudgetFID
        {
            get { return firstBudgetFID; }
            set { firstBudgetFID = value; }
        }

        private int secondBudgetFID = -1;
        public int SecondBudgetFID
        {
            get { return secondBudgetFID; }
            set { secondBudgetFID = value; }
        }
        
        private int thirdBudgetFID = -1;
        public int ThirdBudgetFID
        {
            get { return thirdBudgetFID; }
            set { thirdBudgetFID = value; }
        }

        private bool isBalanceCF1 = false;
        public bool IsBalanceCF1
        {
            get { return isBalanceCF1; }
            set { isBalanceCF1 = value; }
        }

        private bool isBalanceCF2 = false;
        public bool IsBalanceCF2
        {
            get { return isBalanceCF2; }
            set { isBalanceCF2 = value; }
        }

        private bool isBalanceCF3 = false;
        public bool IsBalanceCF3
        {
            get { return isBalanceCF3; }
            set { isBalanceCF3 = value; }
        }

        public TzReportFilter_Coa_Periods(int filterID, string filterName)
            : base(filterID, filterName)
        {
        }

        /// <summary>
        /// Each date pair is added with dateUntil before dateFrom. Lookups are by name, so this
        /// order only affects column position, not the round trip.
        /// </summary>
        public override DataTable GetReportFilter()
        {
            DataTable dt = base.GetReportFilter();


            // Add columns.

            dt.Columns.Add("dateUntil1", typeof(DateTime));
            dt.Columns.Add("dateFrom1", typeof(DateTime));
            dt.Columns.Add("dateUntil2", typeof(DateTime));
            dt.Columns.Add("dateFrom2", typeof(DateTime));
            dt.Columns.Add("dateUntil3", typeof(DateTime));
            dt.Columns.Add("dateFrom3", typeof(DateTime));
            // The fiscal year and budget ID columns default to -1, matching the field defaults.
            // The row's own values are still assigned explicitly below.
            dt.Columns.Add("firstFiscalYearFID", typeof(int)).DefaultValue = -1;
            dt.Columns.Add("secondFiscalYearFID", typeof(int)).DefaultValue = -1;
            dt.Columns.Add("thirdFiscalYearFID", typeof(int)).DefaultValue = -1;
            dt.Columns.Add("isBalance1", typeof(bool));
            dt.Columns.Add("isBalance2", typeof(bool));
            dt.Columns.Add("isBalance3", typeof(bool));
            dt.Columns.Add("isBalanceCF1", typeof(bool));
            dt.Columns.Add("isBalanceCF2", typeof(bool));
            dt.Columns.Add("isBalanceCF3", typeof(bool));
            dt.Columns.Add("firstBudgetFID", typeof(int)).DefaultValue = -1;
            dt.Columns.Add("secondBudgetFID", typeof(int)).DefaultValue = -1;
            dt.Columns.Add("thirdBudgetFID", typeof(int)).DefaultValue = -1;
            // Fill in values.
            DataRow dr = dt.Rows[0];

            dr["dateUntil1"] = DateUntil1;
            dr["dateFrom1"] = DateFrom1;
            dr["dateUntil2"] = DateUntil2;
            dr["dateFrom2"] = DateFrom2;
            dr["dateUntil3"] = DateUntil3;
            dr["dateFrom3"] = DateFrom3;
            dr["firstFiscalYearFID"] = FirstFiscalYearFID;
            dr["secondFiscalYearFID"] = SecondFiscalYearFID;
            dr["thirdFiscalYearFID"] = ThirdFiscalYearFID;
            dr["isBalance1"] = IsBalance1;
            dr["isBalance2"] = IsBalance2;
            dr["isBalance3"] = IsBalance3;
            dr["isBalanceCF1"] = IsBalanceCF1;
            dr["isBalanceCF2"] = IsBalanceCF2;
            dr["isBalanceCF3"] = IsBalanceCF3;
            dr["firstBudgetFID"] = FirstBudgetFID;
            dr["secondBudgetFID"] = SecondBudgetFID;
            dr["thirdBudgetFID"] = ThirdBudgetFID;

            return dt;
        }

        /// <summary>
        /// Writes the date fields directly and the other values through their property setters.
        /// Both give the same result because the setters only store the value. As in the parent
        /// class, every column must exist and be non-null or the cast throws.
        /// </summary>
        public override void SetReportFilter(DataTable dt)
        {
            base.SetReportFilter(dt);
            
            DataRow dr = dt.Rows[0];
            dateFrom1 = (DateTime)dr["dateFrom1"];
            dateUntil1 = (DateTime)dr["dateUntil1"];
            dateFrom2 = (DateTime)dr["dateFrom2"];
            dateUntil2 = (DateTime)dr["dateUntil2"];
            dateFrom3 = (DateTime)dr["dateFrom3"];
            dateUntil3 = (DateTime)dr["dateUntil3"];
            FirstFiscalYearFID = (int)dr["firstFiscalYearFID"];
            SecondFiscalYearFID = (int)dr["secondFiscalYearFID"];
            ThirdFiscalYearFID = (int)dr["thirdFiscalYearFID"];
            IsBalance1 = (bool)dr["isBalance1"];
            IsBalance2 = (bool)dr["isBalance2"];
            IsBalance3 = (bool)dr["isBalance3"];
            IsBalanceCF1 = (bool)dr["isBalanceCF1"];
            IsBalanceCF2 = (bool)dr["isBalanceCF2"];
            IsBalanceCF3 = (bool)dr["isBalanceCF3"];
            FirstBudgetFID = (int)dr["firstBudgetFID"];
            SecondBudgetFID = (int)dr["secondBudgetFID"];
            ThirdBudgetFID = (int)dr["thirdBudgetFID"];
        }

    }

    /// <summary>
    /// The only difference from its base is that ToFillDatesFromTo reports false. It adds no
    /// columns and needs no GetReportFilter or SetReportFilter override.
    /// </summary>
    public class TzReportFilter_Coa_StartingBalance : TzReportFilter_Coa
    {
        protected override bool ToFillDatesFromTo
        {
            get
            {
                return false;
            }
        }

        public TzReportFilter_Coa_StartingBalance(int filterID, string filterName)
            : base(filterID, filterName)
        {
        }
    }

    /// <summary>
    /// Adds three usage flags as auto-properties, and they round-trip through columns of the same
    /// names with a lower-case first letter.
    /// </summary>
    public class TzReportFilter_Coa_Generic : TzReportFilter_Coa
    {
        public TzReportFilter_Coa_Generic(int filterID, string filterName)
            : base(filterID, filterName)
        {
        }

        public bool UseForBudget
        {
            get;
            set;
        }

        public bool UseForDifference
        {
            get;
            set;
        }

        public bool UseForFC
        {
            get;
            set;
        }

        /// <summary>
        /// The usage columns are appended after everything the base chain wrote. The three flags
        /// are then set on the existing row 0.
        /// </summary>
        public override DataTable GetReportFilter()
        {
            DataTable dt = base.GetReportFilter();

            // Add columns.
            dt.Columns.Add("useForBudget", typeof(bool));
            dt.Columns.Add("useForDifference", typeof(bool));
            dt.Columns.Add("useForFC", typeof(bool));
            dt.Columns.Add("useForPercentage", typeof(bool));

            // Fill in values.
            DataRow dr = dt.Rows[0];
            dr["useForBudget"] = UseForBudget;
            dr["useForDifference"] = UseForDifference;
            dr["useForFC"] = UseForFC;

            return dt;
        }

        /// <summary>
        /// The three flags are read with direct bool casts, so a table saved without these columns
        /// cannot be loaded by this class.
        /// </summary>
        public override void SetReportFilter(DataTable dt)
        {
            base.SetReportFilter(dt);
            this.UseForBudget = (bool)dt.Rows[0]["useForBudget"];
            this.UseForDifference = (bool)dt.Rows[0]["useForDifference"];
            this.UseForFC = (bool)dt.Rows[0]["useForFC"];
        }
    }

    /// <summary>
    /// Adds a single cost center identifier, -1 by default. That becomes column costCenter1, which
    /// TzReportFilter_Coa_CostCenter extends with costCenter2 to costCenter7.
    /// </summary>
    public class TzReportFilter_Coa_WithCostCenter : TzReportFilter_Coa
    {
        private int costCenter1 = -1;
        public int CostCenter1
        {
            get { return costCenter1; }
            set { costCenter1 = value; }
        }

        public TzReportFilter_Coa_WithCostCenter(int filterID, string filterName)
            : base(filterID, filterName)
        {
        }

        public override DataTable GetReportFilter()
        {
            DataTable dt = base.GetReportFilter();
            
            // Add columns.
            dt.Columns.Add("costCenter1", typeof(int));

            // Fill in values.
            dt.Rows[0]["costCenter1"] = CostCenter1;

            return dt;
        }

        public override void SetReportFilter(DataTable dt)
        {
            base.SetReportFilter(dt);
            // Assigns the field directly. A missing costCenter1 column or a DBNull value throws
            // InvalidCastException or ArgumentException rather than leaving the -1 default.
            this.costCenter1 = (int)dt.Rows[0]["costCenter1"];
        }
    }

    /// <summary>
    /// Adds a quarter flag on top of the cost center filter and turns the additional title back
    /// off.
    /// </summary>
    public class TzReportFilter_Coa_Budget : TzReportFilter_Coa_WithCostCenter
    {
        private bool quarterBudget = false;
        public bool QuarterBudget
        {
            get { return quarterBudget; }
            set { quarterBudget = value; }
        }

        /// <summary>
        /// Overriding to false means TzReportFilter_Base.GetReportFilter writes no additionalTitle
        /// column for this type. On load, SafeGetValue then finds no such column and
        /// AdditionalTitle becomes null.
        /// </summary>
        protected override bool ShowAdditionalTitle
        {
            get
            {
                return false;
            }
        }
        
        public TzReportFilter_Coa_Budget(int filterID, string filterName) : base(filterID, filterName) { }
        
        /// <summary>
        /// The quarterBudget column is added last, after costCenter1 from the parent, and its value
        /// is written to the row the base chain already created.
        /// </summary>
        public override DataTable GetReportFilter()
        {
            DataTable dt = base.GetReportFilter();
            
            // Add columns.
            dt.Columns.Add("quarterBudget", typeof(bool));

            // Fill in values.
            dt.Rows[0]["quarterBudget"] = QuarterBudget;

            return dt;
        }

        /// <summary>
        /// quarterBudget is read with a direct cast, so the table must contain that column with a
        /// non-null bool.
        /// </summary>
        public override void SetReportFilter(DataTable dt)
        {
            base.SetReportFilter(dt);
            this.quarterBudget = (bool)dt.Rows[0]["quarterBudget"];
        }
    }

    /// <summary>
    /// Extends the single inherited cost center to seven: costCenter1 comes from the parent, and
    /// six more live in list_costCenter.
    /// </summary>
    public class TzReportFilter_Coa_CostCenter : TzReportFilter_Coa_WithCostCenter
    {
        /// <summary>
        /// A public, mutable list with six slots, all -1 at start. Index k maps to column
        /// costCenter(k+2). GetReportFilter and SetReportFilter index it from 0 to 5, so a list
        /// with fewer than six items throws ArgumentOutOfRangeException in both.
        /// </summary>
        public List<int> list_costCenter = new List<int>(new int[] { -1, -1, -1, -1, -1, -1 });

        public TzReportFilter_Coa_CostCenter(int filterID, string filterName)
            : base(filterID, filterName)
        {
        }

        public override DataTable GetReportFilter()
        {
            DataTable dt = base.GetReportFilter();
            
            // Add columns.
            for (int i = 2; i <= 7; i++)
            {
                dt.Columns.Add("costCenter" + i.ToString(), typeof(int)).DefaultValue = -1;
            }

            // Fill in values.
            DataRow dr = dt.Rows[0];
            for (int i = 2; i <= 7; i++)
            {
                // The i - 2 offset turns the column number into a list index: costCenter2 reads
                // list_costCenter[0], and costCenter7 reads list_costCenter[5].
                dr["costCenter" + i.ToString()] = list_costCenter[i - 2];
            }

            return dt;
        }

        /// <summary>
        /// Writes into the existing list in place instead of replacing it, so anything holding a
        /// reference to list_costCenter sees the restored values. Each of the six columns must be
        /// present and hold an int.
        /// </summary>
        public override void SetReportFilter(DataTable dt)
        {
            base.SetReportFilter(dt);
            for (int i = 2; i <= 7; i++)
            {
                list_costCenter[i - 2] = (int)dt.Rows[0]["costCenter" + i.ToString()];
            }                
        }
    }
    
    /// <summary>
    /// A date-range filter for VAT control reports, derived straight from the base class and
    /// independent of the chart-of-accounts layers. It stores a from date, an until date, a details
    /// flag and the additional title.
    /// </summary>
    public class TzReportFilter_VAT_Control : TzReportFilter_Base
    {
        private DateTime dateFrom = DateTime.MinValue;
        public DateTime DateFrom
        {
            get
            {
                return dateFrom;
            }
            set
            {
                dateFrom = value;
            }
        }

        /// <summary>
        /// Unlike the period filter, both dates default to DateTime.MinValue, including the until
        /// date, so an unset range is a single point at the minimum date rather than an open range.
        /// </summary>
        private DateTime dateUntil = DateTime.MinValue;
        public DateTime DateUntil
        {
            get
            {
                return dateUntil;
            }
            set
            {
                dateUntil = value;
            }
        }

        private bool withDetails;
        public bool WithDetails
        {
            get { return withDetails; }
            set { withDetails = value; }
        }

        protected override bool ShowAdditionalTitle
        {
            get
            {
                return true;
            }
        }

        public TzReportFilter_VAT_Control(int filterID, string filterName) : base(filterID, filterName){}

        /// <summary>
        /// The three columns get defaults that match the field defaults. The row created by the
        /// base is then filled from the current property values, so the defaults only apply to rows
        /// added to the table later.
        /// </summary>
        public override DataTable GetReportFilter()
        {
            DataTable dt = base.GetReportFilter();

            dt.Columns.Add("dateFrom", typeof(DateTime)).DefaultValue = DateTime.MinValue;
            dt.Columns.Add("dateUntil", typeof(DateTime)).DefaultValue = DateTime.MinValue;
            dt.Columns.Add("withDetails", typeof(bool)).DefaultValue = false;

            DataRow dr = dt.Rows[0];
            dr["dateFrom"] = DateFrom;
            dr["dateUntil"] = DateUntil;
            dr["withDetails"] = WithDetails;

            return dt;
        }

        /// <summary>
        /// Assigns the fields directly with casts, so the table must contain dateFrom, dateUntil
        /// and withDetails with non-null values of the right types. A bool stored as an int would
        /// fail to unbox.
        /// </summary>
        public override void SetReportFilter(DataTable dt)
        {
            base.SetReportFilter(dt);
            DataRow dr = dt.Rows[0];
            this.dateFrom = (DateTime)dr["dateFrom"];
            this.dateUntil = (DateTime)dr["dateUntil"];
            this.withDetails = (bool)dr["withDetails"];
        }
    }
}
