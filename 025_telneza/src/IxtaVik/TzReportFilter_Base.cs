/*
 * Holds the settings common to every report filter and builds the one-row DataTable that each
 * subclass's GetReportFilter extends. Subclasses call this method first, then add columns and
 * write into Rows[0], so the row must already be in the table when this returns.
 */
using System.Data;

namespace IxtaVik
{
    //Use for report filter that doesn't have other field. Example: TransactionListForm, which only has FilterID
    //For AccountingManager Reports -> TzReportFilter_Base
    public class TzReportFilter_Base
    {
        private int filterID = -1;
        private string filterName = string.Empty;
        private bool printCurrentDate = false;
        private string additionalTitle = string.Empty;

        public int FilterID
        {
            get { return this.filterID; }
            set { this.filterID = value; }
        }
        public string FilterName
        {
            get { return this.filterName; }
            set { this.filterName = value; }
        }
        public bool PrintCurrentDate
        {
            get { return this.printCurrentDate; }
            set { this.printCurrentDate = value; }
        }
        /// <summary>
        /// Returns false here, so additionalTitle is left out of the table unless a subclass
        /// overrides this to return true. AdditionalTitle can be set either way but is only written
        /// out when this is true.
        /// </summary>
        protected virtual bool ShowAdditionalTitle
        {
            get { return false; }
        }
        public string AdditionalTitle
        {
            get { return this.additionalTitle; }
            set { this.additionalTitle = value; }
        }

        public TzReportFilter_Base(int filterID, string filterName)
        {
            this.filterID = filterID;
            this.filterName = filterName;
        }

        public virtual DataTable GetReportFilter()
        {
            DataTable dt_reportFilter = new DataTable("ReportFilter");

            dt_reportFilter.Columns.Add("printCurrentDate", typeof(bool));
            if (this.ShowAdditionalTitle)
            {
                dt_reportFilter.Columns.Add("additionalTitle", typeof(string));
            }

            // With FilterID -1 the table gets no filterID or filterName columns. With FilterID 12
            // it gets both, holding 12 and FilterName.
            if (this.FilterID != -1)
            {
                dt_reportFilter.Columns.Add("filterID", typeof(int));
                dt_reportFilter.Columns.Add("filterName", typeof(string));
            }

            DataRow dr_reportFilter = dt_reportFilter.NewRow();
            dr_reportFilter["printCurrentDate"] = this.PrintCurrentDate;
            // The same checks are repeated when filling the row, because writing to a column that
            // was not added would throw.
            if (this.ShowAdditionalTitle)
            {
                dr_reportFilter["additionalTitle"] = this.AdditionalTitle;
            }

            if (this.FilterID != -1)
            {
                dr_reportFilter["filterID"] = this.FilterID;
                dr_reportFilter["filterName"] = this.FilterName;
            }

            // The row is added last so that subclasses find it at Rows[0].
            dt_reportFilter.Rows.Add(dr_reportFilter);

            return dt_reportFilter;
        }
    }
}
