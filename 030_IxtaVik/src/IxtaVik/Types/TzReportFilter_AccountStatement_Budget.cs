/*
 * Adds a budget id to the account-statement filter, with -1 as the unset default, stored as an
 * extra int column in the base class's single-row DataTable.
 */
using System.Data;

namespace IxtaVik
{
    public class TzReportFilter_AccountStatement_Budget : TzReportFilter_AccountStatementBase
    {
        private int budgetFID = -1;
        public int BudgetFID
        {
            get { return budgetFID; }
            set { budgetFID = value; }
        }

        public TzReportFilter_AccountStatement_Budget(int filterID, string filterName)
            : base(filterID, filterName)
        { }

        public override DataTable GetReportFilter()
        {
            DataTable dt = base.GetReportFilter();

            dt.Columns.Add("budgetFID", typeof(int)).DefaultValue = -1;
            // The column is added first, since row 0 can only take a value for an existing column.
            dt.Rows[0]["budgetFID"] = BudgetFID;

            return dt;
        }

        public override void SetReportFilter(DataTable dt)
        {
            base.SetReportFilter(dt);

            DataRow dr = dt.Rows[0];
            // The unboxing cast throws if the column is absent or holds DBNull.
            BudgetFID = (int)dr["budgetFID"];
        }
    }
}
