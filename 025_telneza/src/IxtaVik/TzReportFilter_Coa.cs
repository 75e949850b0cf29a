/*
 * Builds the filter settings of three kinds of report as a one-row DataTable. Each class extends
 * TzReportFilter_Base, keeps its settings in fields exposed as get/set properties, and overrides
 * GetReportFilter. That override takes the table from the base call, appends its own typed
 * columns, copies its current property values into the first row and returns the same table. The
 * base call must come first and must return a table with at least one row and no column already
 * named like those added here. The coa-based filter can leave out its six date columns through
 * ToFillDatesFromTo.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace IxtaVik
{
    //For Coa Based Algorithm, Balance Sheet + Profit and Loss Algorithm -> TzReportFilter_Coa
    public class TzReportFilter_Coa : TzReportFilter_Base
    {
        /// <summary>
        /// Report options, each copied one-to-one into a bool column of the same name;
        /// inclZeroGroup is the only one that starts as true.
        /// </summary>
        private bool wholeProject = false;
        private bool inclAccountCode = false;
        private bool inclZeroGroup = true;
        private bool inclEmptyItem = false;
        private bool inclZeroAccount = false;
        private bool inclZeroCounterResult = false;
        private bool inclInvisibleItem = false;
        private bool showAccPercentage = false;
        private bool useForPreviousYear = false;
        private bool includeInactive = false;
        /// <summary>
        /// Three date ranges: current, previous and budget. Each starts at the extreme DateTime
        /// values, and these are what reach the row if the caller never sets them. They are written
        /// only when ToFillDatesFromTo is true.
        /// </summary>
        private DateTime dateFrom = DateTime.MinValue;
        private DateTime dateUntil = DateTime.MaxValue;
        private DateTime prevDateFrom = DateTime.MinValue;
        private DateTime prevDateUntil = DateTime.MaxValue;
        private DateTime budgetDateFrom = DateTime.MinValue;
        private DateTime budgetDateUntil = DateTime.MaxValue;
        /// <summary>
        /// Five before-title and five after-title flags, matched by name to the ten columns built
        /// in the loop of GetReportFilter.
        /// </summary>
        private bool titleBefore1 = false;
        private bool titleBefore2 = false;
        private bool titleBefore3 = false;
        private bool titleBefore4 = false;
        private bool titleBefore5 = false;
        private bool titleAfter1 = false;
        private bool titleAfter2 = false;
        private bool titleAfter3 = false;
        private bool titleAfter4 = false;
        private bool titleAfter5 = false;
        /// <summary>
        /// Reference ids; -1 is both the starting value here and the DefaultValue of their columns.
        /// </summary>
        private int coaFID = -1;
        private int coaViewFID = -1;
        private int accAreaFID = -1;
        private int budgetFID = -1;

        protected override bool ShowAdditionalTitle
        {
            // Fixed to true for this filter and for any subclass that does not override it again.
            get { return true; }
        }
        //Some Coa-Based Report (StartingBalance) dont have dateFrom and dateUntil Filter
        protected virtual bool ToFillDatesFromTo
        {
            // GetReportFilter reads this twice, once when adding the date columns and once when
            // writing them. An override must return the same answer both times, because a value
            // written to a column that was never added makes DataRow throw ArgumentException.
            get { return true; }
        }

        public bool WholeProject
        {
            get { return this.wholeProject; }
            set { this.wholeProject = value; }
        }
        public bool InclAccountCode
        {
            get { return this.inclAccountCode; }
            set { this.inclAccountCode = value; }
        }
        public bool InclZeroGroup
        {
            get { return this.inclZeroGroup; }
            set { this.inclZeroGroup = value; }
        }
        public bool InclEmptyItem
        {
            get { return this.inclEmptyItem; }
            set { this.inclEmptyItem = value; }
        }
        public bool InclZeroAccount
        {
            get { return this.inclZeroAccount; }
            set { this.inclZeroAccount = value; }
        }
        public bool InclZeroCounterResult
        {
            get { return this.inclZeroCounterResult; }
            set { this.inclZeroCounterResult = value; }
        }
        public bool InclInvisibleItem
        {
            get { return this.inclInvisibleItem; }
            set { this.inclInvisibleItem = value; }
        }
        public bool ShowAccPercentage
        {
            get { return this.showAccPercentage; }
            set { this.showAccPercentage = value; }
        }
        public bool UseForPreviousYear
        {
            get { return this.useForPreviousYear; }
            set { this.useForPreviousYear = value; }
        }
        public bool IncludeInactive
        {
            get { return this.includeInactive; }
            set { this.includeInactive = value; }
        }
        public DateTime DateFrom
        {
            get { return this.dateFrom; }
            set { this.dateFrom = value; }
        }
        public DateTime DateUntil
        {
            get { return this.dateUntil; }
            set { this.dateUntil = value; }
        }
        public DateTime PrevDateFrom
        {
            get { return this.prevDateFrom; }
            set { this.prevDateFrom = value; }
        }
        public DateTime PrevDateUntil
        {
            get { return this.prevDateUntil; }
            set { this.prevDateUntil = value; }
        }
        public DateTime BudgetDateFrom
        {
            get { return this.budgetDateFrom; }
            set { this.budgetDateFrom = value; }
        }
        public DateTime BudgetDateUntil
        {
            get { return this.budgetDateUntil; }
            set { this.budgetDateUntil = value; }
        }
        public bool TitleBefore1
        {
            get { return this.titleBefore1; }
            set { this.titleBefore1 = value; }
        }
        public bool TitleBefore2
        {
            get { return this.titleBefore2; }
            set { this.titleBefore2 = value; }
        }
        public bool TitleBefore3
        {
            get { return this.titleBefore3; }
            set { this.titleBefore3 = value; }
        }
        public bool TitleBefore4
        {
            get { return this.titleBefore4; }
            set { this.titleBefore4 = value; }
        }
        public bool TitleBefore5
        {
            get { return this.titleBefore5; }
            set { this.titleBefore5 = value; }
        }
        public bool TitleAfter1
        {
            get { return this.titleAfter1; }
            set { this.titleAfter1 = value; }
        }
        public bool TitleAfter2
        {
            get { return this.titleAfter2; }
            set { this.titleAfter2 = value; }
        }
        public bool TitleAfter3
        {
            get { return this.titleAfter3; }
            set { this.titleAfter3 = value; }
        }
        public bool TitleAfter4
        {
            get { return this.titleAfter4; }
            set { this.titleAfter4 = value; }
        }
        public bool TitleAfter5
        {
            get { return this.titleAfter5; }
            set { this.titleAfter5 = value; }
        }
        public int CoaFID
        {
            get { return this.coaFID; }
            set { this.coaFID = value; }
        }
        public int CoaViewFID
        {
            get { return this.coaViewFID; }
            set { this.coaViewFID = value; }
        }
        public int AccAreaFID
        {
            get { return this.accAreaFID; }
            set { this.accAreaFID = value; }
        }
        public int BudgetFID
        {
            get { return this.budgetFID; }
            set { this.budgetFID = value; }
        }

        /// <summary>
        /// Passes id and name to the base and does no setup of its own, so every setting keeps its
        /// field initializer until a property is set.
        /// </summary>
        public TzReportFilter_Coa(int filterID, string filterName) : base(filterID, filterName)
        {

        }

        /// <summary>
        /// Extends the base table with 24 columns, or 30 when dates are included, and fills them
        /// from the properties. Calling it again on the same object calls base.GetReportFilter
        /// again, so the result depends on whether the base hands out a new table each time.
        /// </summary>
        public override DataTable GetReportFilter()
        {
            // The base columns and the single row come first; the columns added below are appended
            // after them in this order.
            DataTable dt_reportFilter = base.GetReportFilter();

            // DataColumnCollection.Add throws DuplicateNameException if the base table already has
            // a column of the same name, compared case-insensitively by default, so base and
            // subclass column names must stay distinct.
            dt_reportFilter.Columns.Add("wholeProject", typeof(bool));
            dt_reportFilter.Columns.Add("inclAccountCode", typeof(bool));
            dt_reportFilter.Columns.Add("inclZeroGroup", typeof(bool));
            dt_reportFilter.Columns.Add("inclEmptyItem", typeof(bool));
            dt_reportFilter.Columns.Add("inclZeroAccount", typeof(bool));
            dt_reportFilter.Columns.Add("inclZeroCounterResult", typeof(bool));
            dt_reportFilter.Columns.Add("inclInvisibleItem", typeof(bool));
            dt_reportFilter.Columns.Add("showAccPercentage", typeof(bool));
            dt_reportFilter.Columns.Add("useForPreviousYear", typeof(bool));
            dt_reportFilter.Columns.Add("includeInactive", typeof(bool));
            // For i = 1 to 5 this adds columns in the order titleBefore1, titleAfter1,
            // titleBefore2 … titleAfter5. The strings built here must match the literal names
            // written further down.
            for (int i = 1; i <= 5; i++)
            {
                dt_reportFilter.Columns.Add("titleBefore" + i.ToString(), typeof(bool));
                dt_reportFilter.Columns.Add("titleAfter" + i.ToString(), typeof(bool));
            }
            // Example: a subclass returning false gets no dateFrom through budgetDateUntil
            // columns, and the matching check below skips writing them, so those six properties
            // never reach the table.
            if (this.ToFillDatesFromTo)
            {
                dt_reportFilter.Columns.Add("dateFrom", typeof(DateTime));
                dt_reportFilter.Columns.Add("dateUntil", typeof(DateTime));
                dt_reportFilter.Columns.Add("prevDateFrom", typeof(DateTime));
                dt_reportFilter.Columns.Add("prevDateUntil", typeof(DateTime));
                dt_reportFilter.Columns.Add("budgetDateFrom", typeof(DateTime));
                dt_reportFilter.Columns.Add("budgetDateUntil", typeof(DateTime));
            }

            // DefaultValue is set on the column returned by Add. It fills only rows added to the
            // table later; the existing first row gets its value from the assignments below.
            dt_reportFilter.Columns.Add("coaFID", typeof(int)).DefaultValue = -1;
            dt_reportFilter.Columns.Add("coaViewFID", typeof(int)).DefaultValue = -1;
            dt_reportFilter.Columns.Add("accAreaFID", typeof(int)).DefaultValue = -1;
            dt_reportFilter.Columns.Add("budgetFID", typeof(int)).DefaultValue = -1;


            // Only the first row is filled. An empty base table makes this indexer throw
            // IndexOutOfRangeException, and any further rows keep the column defaults.
            DataRow dr_reportFilter = dt_reportFilter.Rows[0];
            dr_reportFilter["wholeProject"] = this.WholeProject;
            dr_reportFilter["inclAccountCode"] = this.InclAccountCode;
            dr_reportFilter["inclZeroGroup"] = this.InclZeroGroup;
            dr_reportFilter["inclEmptyItem"] = this.InclEmptyItem;
            dr_reportFilter["inclZeroAccount"] = this.InclZeroAccount;
            dr_reportFilter["inclZeroCounterResult"] = this.InclZeroCounterResult;
            dr_reportFilter["inclInvisibleItem"] = this.InclInvisibleItem;
            dr_reportFilter["showAccPercentage"] = this.ShowAccPercentage;
            dr_reportFilter["useForPreviousYear"] = this.UseForPreviousYear;
            dr_reportFilter["includeInactive"] = this.IncludeInactive;
            dr_reportFilter["titleBefore1"] = this.TitleBefore1;
            dr_reportFilter["titleBefore2"] = this.TitleBefore2;
            dr_reportFilter["titleBefore3"] = this.TitleBefore3;
            dr_reportFilter["titleBefore4"] = this.TitleBefore4;
            dr_reportFilter["titleBefore5"] = this.TitleBefore5;
            dr_reportFilter["titleAfter1"] = this.TitleAfter1;
            dr_reportFilter["titleAfter2"] = this.TitleAfter2;
            dr_reportFilter["titleAfter3"] = this.TitleAfter3;
            dr_reportFilter["titleAfter4"] = this.TitleAfter4;
            dr_reportFilter["titleAfter5"] = this.TitleAfter5;
            // Must stay the same condition as the column block above so that every written column
            // exists.
            if (this.ToFillDatesFromTo)
            {
                dr_reportFilter["dateFrom"] = this.DateFrom;
                dr_reportFilter["dateUntil"] = this.DateUntil;
                dr_reportFilter["prevDateFrom"] = this.PrevDateFrom;
                dr_reportFilter["prevDateUntil"] = this.PrevDateUntil;
                dr_reportFilter["budgetDateFrom"] = this.BudgetDateFrom;
                dr_reportFilter["budgetDateUntil"] = this.BudgetDateUntil;
            }
            // Written even when still -1, so a reader of the table sees -1 rather than DBNull for
            // an unset id.
            dr_reportFilter["coaFID"] = this.CoaFID;
            dr_reportFilter["coaViewFID"] = this.CoaViewFID;
            dr_reportFilter["accAreaFID"] = this.AccAreaFID;
            dr_reportFilter["budgetFID"] = this.BudgetFID;

            // Returns the table the base produced, now extended, not a copy.
            return dt_reportFilter;
        }
    }

    //For ObbenixSoft VatTransactionListForm -> TzReportFilter_VATControl
    public class TzReportFilter_VATControl : TzReportFilter_Base
    {
        /// <summary>
        /// Detail flag and one date range; the dates start at DateTime.MinValue and
        /// DateTime.MaxValue like the coa-based ones.
        /// </summary>
        private bool withDetails = false;
        private DateTime dateFrom = DateTime.MinValue;
        private DateTime dateUntil = DateTime.MaxValue;

        public bool WithDetails
        {
            get { return this.withDetails; }
            set { this.withDetails = value; }
        }

        public DateTime DateFrom
        {
            get { return this.dateFrom; }
            set { this.dateFrom = value; }
        }
        public DateTime DateUntil
        {
            get { return this.dateUntil; }
            set { this.dateUntil = value; }
        }

        /// <summary>
        /// Does no setup beyond the base constructor.
        /// </summary>
        public TzReportFilter_VATControl(int filterID, string filterName) : base(filterID, filterName)
        {

        }

        /// <summary>
        /// Adds three columns, one bool and two DateTime, with no DefaultValue, then writes all
        /// three into the first row. The date columns are always present here, unlike in the
        /// coa-based filter.
        /// </summary>
        public override DataTable GetReportFilter()
        {
            DataTable dt_reportFilter = base.GetReportFilter();

            // These names also occur in the coa-based filter, but each table is built separately,
            // so they do not clash with each other, only with base columns.
            dt_reportFilter.Columns.Add("withDetails", typeof(bool));
            dt_reportFilter.Columns.Add("dateFrom", typeof(DateTime));
            dt_reportFilter.Columns.Add("dateUntil", typeof(DateTime));

            // As above, this needs the base table to hold at least one row.
            DataRow dr_reportFilter = dt_reportFilter.Rows[0];
            dr_reportFilter["withDetails"] = this.WithDetails;
            dr_reportFilter["dateFrom"] = this.DateFrom;
            dr_reportFilter["dateUntil"] = this.DateUntil;

            return dt_reportFilter;
        }
    }

    //For ObbenixSoft VatOfficialForm + VatOfficialFormGB -> TzReportFilter_VATOfficial
    public class TzReportFilter_VATOfficial : TzReportFilter_Base
    {
        /// <summary>
        /// Print and calculation options for the official form. All bools start false, the offsets
        /// start at 0, the currency id starts at -1 and the rate starts at 0.
        /// </summary>
        private bool emptyBlank = false;
        private bool isReconciliation = false;
        private bool isRatePreprinted = false;
        private bool deductPreviousReports = false;
        /// <summary>
        /// The fields start at 0 while their columns default to -1. The first row always receives
        /// the field value, so it shows 0 unless the caller sets the offset.
        /// </summary>
        private int offsetTop = 0;
        private int offsetLeft = 0;
        /// <summary>
        /// currencyFID and exchangeRate are passed on as they are; nothing here checks that they
        /// agree with each other or that the rate is above 0.
        /// </summary>
        private int currencyFID = -1;
        private decimal exchangeRate = 0;
        /// <summary>
        /// Starts as an empty string, which is also the column default, so an unset value reaches
        /// the row as empty text rather than DBNull.
        /// </summary>
        private string creatorDetails = string.Empty;
        private DateTime dateFrom = DateTime.MinValue;
        private DateTime dateUntil = DateTime.MaxValue;

        public bool EmptyBlank
        {
            get { return this.emptyBlank; }
            set { this.emptyBlank = value; }
        }
        public bool IsReconciliation
        {
            get { return this.isReconciliation; }
            set { this.isReconciliation = value; }
        }
        public bool IsRatePreprinted
        {
            get { return this.isRatePreprinted; }
            set { this.isRatePreprinted = value; }
        }
        public bool DeductPreviousReports
        {
            get { return this.deductPreviousReports; }
            set { this.deductPreviousReports = value; }
        }
        public int OffsetTop
        {
            get { return this.offsetTop; }
            set { this.offsetTop = value; }
        }
        public int OffsetLeft
        {
            get { return this.offsetLeft; }
            set { this.offsetLeft = value; }
        }
        public int CurrencyFID
        {
            get { return this.currencyFID; }
            set { this.currencyFID = value; }
        }
        public decimal ExchangeRate
        {
            get { return this.exchangeRate; }
            set { this.exchangeRate = value; }
        }
        public string CreatorDetails
        {
            get { return this.creatorDetails; }
            set { this.creatorDetails = value; }
        }
        public DateTime DateFrom
        {
            get { return this.dateFrom; }
            set { this.dateFrom = value; }
        }
        public DateTime DateUntil
        {
            get { return this.dateUntil; }
            set { this.dateUntil = value; }
        }

        /// <summary>
        /// Does no setup beyond the base constructor.
        /// </summary>
        public TzReportFilter_VATOfficial(int filterID, string filterName) : base(filterID, filterName)
        {

        }

        /// <summary>
        /// Adds eleven columns, nine with a DefaultValue and two dates without one, then fills the
        /// first row. The columns are added in a different order from the field declarations, and
        /// that order is the column order in the returned table.
        /// </summary>
        public override DataTable GetReportFilter()
        {
            DataTable dt_reportFilter = base.GetReportFilter();


            // Each DefaultValue is applied after Add and affects only rows created later, since
            // every column is assigned explicitly in the first row below.
            dt_reportFilter.Columns.Add("emptyBlank", typeof(bool)).DefaultValue = false;
            dt_reportFilter.Columns.Add("deductPreviousReports", typeof(bool)).DefaultValue = false;
            dt_reportFilter.Columns.Add("isRatePreprinted", typeof(bool)).DefaultValue = false;
            dt_reportFilter.Columns.Add("isReconciliation", typeof(bool)).DefaultValue = false;
            dt_reportFilter.Columns.Add("creatorDetails", typeof(string)).DefaultValue = string.Empty;
            dt_reportFilter.Columns.Add("offsetTop", typeof(int)).DefaultValue = -1;
            dt_reportFilter.Columns.Add("offsetLeft", typeof(int)).DefaultValue = -1;
            dt_reportFilter.Columns.Add("currencyFID", typeof(int)).DefaultValue = -1;
            dt_reportFilter.Columns.Add("exchangeRate", typeof(decimal)).DefaultValue = 0;
            dt_reportFilter.Columns.Add("dateFrom", typeof(DateTime));
            dt_reportFilter.Columns.Add("dateUntil", typeof(DateTime));

            // Fills the same eleven columns in the order they were added; adding a setting means
            // adding both its column and its assignment here.
            DataRow dr_reportFilter = dt_reportFilter.Rows[0];
            dr_reportFilter["emptyBlank"] = this.EmptyBlank;
            dr_reportFilter["deductPreviousReports"] = this.DeductPreviousReports;
            dr_reportFilter["isRatePreprinted"] = this.IsRatePreprinted;
            dr_reportFilter["isReconciliation"] = this.IsReconciliation;
            dr_reportFilter["creatorDetails"] = this.CreatorDetails;
            dr_reportFilter["offsetTop"] = this.OffsetTop;
            dr_reportFilter["offsetLeft"] = this.OffsetLeft;
            dr_reportFilter["currencyFID"] = this.CurrencyFID;
            dr_reportFilter["exchangeRate"] = this.ExchangeRate;
            dr_reportFilter["dateFrom"] = this.DateFrom;
            dr_reportFilter["dateUntil"] = this.DateUntil;

            // Returns the base table with the official-form columns appended.
            return dt_reportFilter;
        }
    }
}
