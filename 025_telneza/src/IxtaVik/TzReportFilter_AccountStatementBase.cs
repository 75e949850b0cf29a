/*
 * Turns account-statement and transaction-list report settings into a single-row DataTable whose
 * columns are the filter values. Each class keeps its settings in fields with defaults. Its
 * GetReportFilter override first calls the base override, which builds the table and adds its one
 * row, then appends its own columns and writes its values into Rows[0]. The chain runs from
 * TzReportFilter_Base through TzReportFilter_AccountStatementBase to the three account-statement
 * variants, so every table has the base columns first and the variant's extra column last.
 * TzReportFilter_TransactionList skips the account-statement layer and extends the base directly.
 */
using System;
using System.Data;

namespace IxtaVik
{
    //For AccountStatement (including Balance, without CostCenter / Budget) -> TzReportFilter_AccountStatementBase
    public abstract class TzReportFilter_AccountStatementBase : TzReportFilter_Base
    {
        /// <summary>
        /// -1 matches the coaFID column default set in GetReportFilter, so an unset property and
        /// the column default agree.
        /// </summary>
        private int coaFID = -1;
        private bool newPagePerAccount = false;
        private bool includeEmptyItem = false;
        private bool includeInactive = false;
        private bool suppressDetail = false;
        private bool suppressInvisible = false;
        private bool useDCPresentation = false;
        /// <summary>
        /// MinValue and MaxValue leave the date range open at both ends until a caller narrows it.
        /// </summary>
        private DateTime dateFrom = DateTime.MinValue;
        private DateTime dateUntil = DateTime.MaxValue;
        /// <summary>
        /// Empty strings are the defaults for both ends of the code range and match the column
        /// defaults added in GetReportFilter.
        /// </summary>
        private string accCodeFrom = string.Empty;
        private string accCodeTo = string.Empty;

        public int CoaFID
        {
            get { return this.coaFID; }
            set { this.coaFID = value; }
        }
        public bool NewPagePerAccount
        {
            get { return this.newPagePerAccount; }
            set { this.newPagePerAccount = value; }
        }
        public bool IncludeEmptyItem
        {
            get { return this.includeEmptyItem; }
            set { this.includeEmptyItem = value; }
        }
        public bool IncludeInactive
        {
            get { return this.includeInactive; }
            set { this.includeInactive = value; }
        }
        public bool SuppressDetail
        {
            get { return this.suppressDetail; }
            set { this.suppressDetail = value; }
        }
        public bool SuppressInvisible
        {
            get { return this.suppressInvisible; }
            set { this.suppressInvisible = value; }
        }
        //Use DC Presentation on the StartingAccountStatement OBBENIX-2840
        public bool UseDCPresentation
        {
            get { return this.useDCPresentation; }
            set { this.useDCPresentation = value; }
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
        public string AccCodeFrom
        {
            get { return this.accCodeFrom; }
            set { this.accCodeFrom = value; }
        }
        public string AccCodeTo
        {
            get { return this.accCodeTo; }
            set { this.accCodeTo = value; }
        }

        /// <summary>
        /// Only forwards the identifier and name to the base; every other setting keeps its field
        /// default until it is set through its property.
        /// </summary>
        public TzReportFilter_AccountStatementBase(int filterID, string filterName) : base(filterID, filterName)
        {

        }

        /// <summary>
        /// Appends eleven account-statement columns after the base columns and fills them from the
        /// properties.
        /// </summary>
        public override DataTable GetReportFilter()
        {
            DataTable dt_reportFilter = base.GetReportFilter();

            // Column names must be unique within a DataTable, so adding a name that the base or a
            // subclass also adds would throw DuplicateNameException.
            dt_reportFilter.Columns.Add("coaFID", typeof(int)).DefaultValue = -1;
            dt_reportFilter.Columns.Add("newPagePerAccount", typeof(bool));
            dt_reportFilter.Columns.Add("includeEmpty", typeof(bool));
            dt_reportFilter.Columns.Add("suppressDetail", typeof(bool));
            dt_reportFilter.Columns.Add("suppressInvisible", typeof(bool));
            dt_reportFilter.Columns.Add("includeInactive", typeof(bool));
            dt_reportFilter.Columns.Add("useDCPresentation", typeof(bool));
            dt_reportFilter.Columns.Add("dateFrom", typeof(DateTime)).DefaultValue = DateTime.MinValue;
            dt_reportFilter.Columns.Add("dateUntil", typeof(DateTime)).DefaultValue = DateTime.MaxValue;
            dt_reportFilter.Columns.Add("accCodeFrom", typeof(string)).DefaultValue = string.Empty;
            dt_reportFilter.Columns.Add("accCodeTo", typeof(string)).DefaultValue = string.Empty;

            // Rows[0] is the single row the base method already added; values go onto that row
            // rather than a new one, so the table stays one row long.
            DataRow dr_reportFilter = dt_reportFilter.Rows[0];
            dr_reportFilter["coaFID"] = this.CoaFID;
            dr_reportFilter["newPagePerAccount"] = this.NewPagePerAccount;
            // The column name includeEmpty differs from the property name IncludeEmptyItem, and
            // anything reading the table goes by the column name.
            dr_reportFilter["includeEmpty"] = this.IncludeEmptyItem;
            dr_reportFilter["suppressDetail"] = this.SuppressDetail;
            dr_reportFilter["suppressInvisible"] = this.SuppressInvisible;
            dr_reportFilter["includeInactive"] = this.IncludeInactive;
            dr_reportFilter["useDCPresentation"] = this.UseDCPresentation;
            dr_reportFilter["dateFrom"] = this.DateFrom;
            dr_reportFilter["dateUntil"] = this.DateUntil;
            dr_reportFilter["accCodeFrom"] = this.AccCodeFrom;
            dr_reportFilter["accCodeTo"] = this.AccCodeTo;

            return dt_reportFilter;
        }
    }

    //For AccountStatementForm -> TzReportFilter_AccountStatement
    public class TzReportFilter_AccountStatement : TzReportFilter_AccountStatementBase
    {
        private bool includeCCPostings = false;

        public bool IncludeCCPostings
        {
            get { return this.includeCCPostings; }
            set { this.includeCCPostings = value; }
        }

        public TzReportFilter_AccountStatement(int filterID, string filterName) : base(filterID, filterName)
        {

        }

        /// <summary>
        /// Adds one bool column after the account-statement ones. With FilterID 5 and no additional
        /// title, the table holds printCurrentDate, filterID, filterName, the eleven account
        /// columns and includeCCPostings: 15 columns in all.
        /// </summary>
        public override DataTable GetReportFilter()
        {
            DataTable dt_reportFilter = base.GetReportFilter();

            dt_reportFilter.Columns.Add("includeCCPostings", typeof(bool)).DefaultValue = false;

            DataRow dr_reportFilter = dt_reportFilter.Rows[0];
            dr_reportFilter["includeCCPostings"] = this.IncludeCCPostings;

            return dt_reportFilter;
        }
    }

    //For AccountStatementForm_CostCenter -> TzReportFilter_AccountStatement_CostCenter
    public class TzReportFilter_AccountStatement_CostCenter : TzReportFilter_AccountStatementBase
    {
        private string costCenterCode = string.Empty;

        public string CostCenterCode
        {
            get { return this.costCenterCode; }
            set { this.costCenterCode = value; }
        }

        public TzReportFilter_AccountStatement_CostCenter(int filterID, string filterName) : base(filterID, filterName)
        {

        }

        /// <summary>
        /// The cost-center code becomes the last column of the shared row, with an empty string as
        /// its default.
        /// </summary>
        public override DataTable GetReportFilter()
        {
            DataTable dt_reportFilter = base.GetReportFilter();

            dt_reportFilter.Columns.Add("costCenterCode", typeof(string)).DefaultValue = string.Empty;

            DataRow dr_reportFilter = dt_reportFilter.Rows[0];
            dr_reportFilter["costCenterCode"] = this.CostCenterCode;

            return dt_reportFilter;
        }
    }

    public class TzReportFilter_AccountStatement_Budget : TzReportFilter_AccountStatementBase
    {
        /// <summary>
        /// -1 matches the budgetFID column default added in GetReportFilter.
        /// </summary>
        private int budgetFID = -1;

        public int BudgetFID
        {
            get { return this.budgetFID; }
            set { this.budgetFID = value; }
        }

        public TzReportFilter_AccountStatement_Budget(int filterID, string filterName) : base(filterID, filterName)
        {

        }

        public override DataTable GetReportFilter()
        {
            DataTable dt_reportFilter = base.GetReportFilter();

            dt_reportFilter.Columns.Add("budgetFID", typeof(int)).DefaultValue = -1;

            DataRow dr_reportFilter = dt_reportFilter.Rows[0];
            dr_reportFilter["budgetFID"] = this.BudgetFID;

            return dt_reportFilter;
        }
    }

    /// <summary>
    /// Extends the base directly, so its table has none of the account-statement columns and
    /// carries only the transaction type and date range.
    /// </summary>
    public class TzReportFilter_TransactionList : TzReportFilter_Base
    {
        private int transactionTypeFID = -1;
        private DateTime dateFrom = DateTime.MinValue;
        private DateTime dateUntil = DateTime.MaxValue;

        public int TransactionTypeFID
        {
            get { return this.transactionTypeFID; }
            set { this.transactionTypeFID = value; }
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

        public TzReportFilter_TransactionList(int filterID, string filterName) : base(filterID, filterName)
        {

        }

        public override DataTable GetReportFilter()
        {
            DataTable dt_reportFilter = base.GetReportFilter();

            // These columns get no DefaultValue, unlike the account-statement ones. The row is
            // filled right after, so it still holds the property values, such as DateTime.MinValue
            // and DateTime.MaxValue when the range was never set.
            dt_reportFilter.Columns.Add("transactionTypeFID", typeof(int));
            dt_reportFilter.Columns.Add("dateFrom", typeof(DateTime));
            dt_reportFilter.Columns.Add("dateUntil", typeof(DateTime));

            DataRow dr_reportFilter = dt_reportFilter.Rows[0];
            dr_reportFilter["transactionTypeFID"] = this.TransactionTypeFID;
            dr_reportFilter["dateFrom"] = this.DateFrom;
            dr_reportFilter["dateUntil"] = this.DateUntil;

            return dt_reportFilter;
        }
    }
}
