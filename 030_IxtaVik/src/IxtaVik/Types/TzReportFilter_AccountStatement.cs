/*
 * Adds an include-CC-postings flag to the account-statement filter. The flag is stored as an extra
 * bool column in the single-row DataTable that the base class builds and reads back.
 */
using System.Data;

namespace IxtaVik
{
    public class TzReportFilter_AccountStatement : TzReportFilter_AccountStatementBase
    {
        private bool includeCCPostings = false;
        public bool IncludeCCPostings
        {
            get { return includeCCPostings; }
            set { includeCCPostings = value; }
        }

        public TzReportFilter_AccountStatement(int filterID, string filterName)
            : base(filterID, filterName)
        { }

        public override DataTable GetReportFilter()
        {
            DataTable dt = base.GetReportFilter();

            // The column must exist before row 0 is written, and Rows[0] expects the base table to
            // hold a row already.
            dt.Columns.Add("includeCCPostings", typeof(bool)).DefaultValue = false;
            dt.Rows[0]["includeCCPostings"] = IncludeCCPostings;

            return dt;
        }

        public override void SetReportFilter(DataTable dt)
        {
            base.SetReportFilter(dt);

            DataRow dr = dt.Rows[0];
            // Throws if the column is missing or holds DBNull.
            IncludeCCPostings = (bool)dr["includeCCPostings"];
        }
    }
}
