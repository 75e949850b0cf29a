/*
 * Adds account-statement options to the base report filter and moves them to and from a one-row
 * DataTable. GetReportFilter lets the base build the table first, appends one column per option
 * and writes the current values into row 0. SetReportFilter lets the base read its own part, then
 * casts each column of row 0 back into the matching property. The column names used by the two
 * methods must stay identical, and the type written must match the type cast on read.
 */
using System;

using System.Data;

namespace IxtaVik
{
    public abstract class TzReportFilter_AccountStatementBase : TzReportFilter_Base
    {
        /// <summary>
        /// Starts at -1; GetReportFilter gives the coaFID column the same default.
        /// </summary>
        private int coaFID = -1;
        public int CoaFID
        {
            get { return coaFID; }
            set { coaFID = value; }
        }

        private bool newPagePerAccount = false;
        public bool NewPagePerAccount
        {
            get { return newPagePerAccount; }
            set { newPagePerAccount = value; }
        }

        private bool includeEmptyItem = false;
        public bool IncludeEmptyItem
        {
            get { return includeEmptyItem; }
            set { includeEmptyItem = value; }
        }

        private bool includeInactive = false;
        public bool IncludeInactive
        {
            get { return includeInactive; }
            set { includeInactive = value; }
        }

        private bool suppressDetail = false;
        public bool SuppressDetail
        {
            get { return suppressDetail; }
            set { suppressDetail = value; }
        }

        private bool suppressInvisible = false;
        public bool SuppressInvisible
        {
            get { return suppressInvisible; }
            set { suppressInvisible = value; }
        }

        private bool useDCPresentation = false;
        public bool UseDCPresentation
        {
            get { return useDCPresentation; }
            set { useDCPresentation = value; }
        }

        /// <summary>
        /// The start and end default to DateTime.MinValue and DateTime.MaxValue, the widest range
        /// the type allows, and the matching columns carry the same defaults.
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

        /// <summary>
        /// The account code bounds start as empty strings rather than null, and their columns
        /// default to the same.
        /// </summary>
        private string accCodeFrom = string.Empty;
        public string AccCodeFrom
        {
            get { return accCodeFrom; }
            set { accCodeFrom = value; }
        }

        private string accCodeTo = string.Empty;
        public string AccCodeTo
        {
            get { return accCodeTo; }
            set { accCodeTo = value; }
        }

        public TzReportFilter_AccountStatementBase(int filterID, string filterName)
            : base(filterID, filterName)
        { }

        /// <summary>
        /// Relies on the base having created row 0. Every added column is then filled from its
        /// property, so the defaults set on the columns only take effect for rows added later.
        /// </summary>
        public override DataTable GetReportFilter()
        {
            DataTable dt = base.GetReportFilter();

            dt.Columns.Add("coaFID", typeof(int)).DefaultValue = -1;
            dt.Columns.Add("newPagePerAccount", typeof(bool));
            dt.Columns.Add("includeEmpty", typeof(bool));
            dt.Columns.Add("suppressDetail", typeof(bool));
            dt.Columns.Add("suppressInvisible", typeof(bool));
            dt.Columns.Add("includeInactive", typeof(bool));
            dt.Columns.Add("useDCPresentation", typeof(bool));
            dt.Columns.Add("dateFrom", typeof(DateTime)).DefaultValue = DateTime.MinValue;
            dt.Columns.Add("dateUntil", typeof(DateTime)).DefaultValue = DateTime.MaxValue;
            dt.Columns.Add("accCodeFrom", typeof(string)).DefaultValue = string.Empty;
            dt.Columns.Add("accCodeTo", typeof(string)).DefaultValue = string.Empty;

            DataRow dr = dt.Rows[0];
            dr["coaFID"] = CoaFID;
            dr["newPagePerAccount"] = NewPagePerAccount;
            // The column is named includeEmpty while the property is IncludeEmptyItem;
            // SetReportFilter reads the same column name.
            dr["includeEmpty"] = IncludeEmptyItem;
            dr["suppressDetail"] = SuppressDetail;
            dr["suppressInvisible"] = SuppressInvisible;
            dr["includeInactive"] = IncludeInactive;
            dr["useDCPresentation"] = UseDCPresentation;
            dr["dateFrom"] = DateFrom;
            dr["dateUntil"] = DateUntil;
            dr["accCodeFrom"] = AccCodeFrom;
            dr["accCodeTo"] = AccCodeTo;

            return dt;
        }

        /// <summary>
        /// Calls the base first so the shared filter fields are restored before these. Each cast is
        /// an unboxing cast, so a column holding DBNull or a value of another type throws
        /// InvalidCastException; a table produced by GetReportFilter sets each of these columns
        /// from a property of the matching type.
        /// </summary>
        public override void SetReportFilter(DataTable dt)
        {
            base.SetReportFilter(dt);

            DataRow dr = dt.Rows[0];
            CoaFID = (int)dr["coaFID"];
            NewPagePerAccount = (bool)dr["newPagePerAccount"];
            IncludeEmptyItem = (bool)dr["includeEmpty"];
            SuppressDetail = (bool)dr["suppressDetail"];
            SuppressInvisible = (bool)dr["suppressInvisible"];
            IncludeInactive = (bool)dr["includeInactive"];
            UseDCPresentation = (bool)dr["useDCPresentation"];
            DateFrom = (DateTime)dr["dateFrom"];
            DateUntil = (DateTime)dr["dateUntil"];
            AccCodeFrom = (string)dr["accCodeFrom"];
            AccCodeTo = (string)dr["accCodeTo"];
        }
    }
}
