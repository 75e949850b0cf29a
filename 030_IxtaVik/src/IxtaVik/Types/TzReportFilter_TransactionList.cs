/*
 * Extends the base report filter with a transaction type id and a date range. These are copied
 * into and out of row 0 of the base DataTable, with the base fields handled first in both
 * directions.
 */
using System;

using System.Data;

namespace IxtaVik
{
    public class TzReportFilter_TransactionList : TzReportFilter_Base
    {
        /// <summary>
        /// -1 is both the starting value here and the column default in GetReportFilter.
        /// </summary>
        private int transactionTypeFID = -1;
        public int TransactionTypeFID
        {
            get { return transactionTypeFID; }
            set { transactionTypeFID = value; }
        }

        /// <summary>
        /// Unset bounds stay at DateTime.MinValue and DateTime.MaxValue, so a fresh filter spans
        /// the full range of DateTime.
        /// </summary>
        private DateTime dateFrom = DateTime.MinValue;
        public DateTime DateFrom
        {
            get { return dateFrom; }
            set { dateFrom = value; }
        }

        private DateTime dateUntil = DateTime.MaxValue;
        public DateTime DateUntil
        {
            get { return dateUntil; }
            set { dateUntil = value; }
        }

        public TzReportFilter_TransactionList(int filterID, string filterName)
            : base(filterID, filterName)
        { }

        public override DataTable GetReportFilter()
        {
            DataTable dt = base.GetReportFilter();

            dt.Columns.Add("transactionTypeFID", typeof(int)).DefaultValue = -1;
            dt.Columns.Add("dateFrom", typeof(DateTime)).DefaultValue = DateTime.MinValue;
            dt.Columns.Add("dateUntil", typeof(DateTime)).DefaultValue = DateTime.MaxValue;

            DataRow dr = dt.Rows[0];
            dr["transactionTypeFID"] = TransactionTypeFID;
            dr["dateFrom"] = DateFrom;
            dr["dateUntil"] = DateUntil;

            return dt;
        }

        /// <summary>
        /// The column names and types must match those written by GetReportFilter, since each value
        /// is unboxed straight to the property type.
        /// </summary>
        public override void SetReportFilter(DataTable dt)
        {
            base.SetReportFilter(dt);

            DataRow dr = dt.Rows[0];
            TransactionTypeFID = (int)dr["transactionTypeFID"];
            DateFrom = (DateTime)dr["dateFrom"];
            DateUntil = (DateTime)dr["dateUntil"];
        }
    }
}
