/*
 * Adds a cost-center code to the account-statement filter, stored as an extra string column in the
 * single-row DataTable that the base class builds and restores.
 */
using System.Data;

namespace IxtaVik
{
    public class TzReportFilter_AccountStatement_CostCenter : TzReportFilter_AccountStatementBase
    {
        private string costCenterCode = string.Empty;
        public string CostCenterCode
        {
            get { return costCenterCode; }
            set { costCenterCode = value; }
        }

        public TzReportFilter_AccountStatement_CostCenter(int filterID, string filterName)
            : base(filterID, filterName)
        { }

        public override DataTable GetReportFilter()
        {
            DataTable dt = base.GetReportFilter();

            dt.Columns.Add("costCenterCode", typeof(string)).DefaultValue = string.Empty;
            // Row 0 must already exist in the base table, and the column is added before it is
            // written.
            dt.Rows[0]["costCenterCode"] = CostCenterCode;

            return dt;
        }

        public override void SetReportFilter(DataTable dt)
        {
            base.SetReportFilter(dt);

            DataRow dr = dt.Rows[0];
            // Casting DBNull to string throws, so a null cell fails here rather than yielding
            // null.
            CostCenterCode = (string)dr["costCenterCode"];
        }
    }
}
