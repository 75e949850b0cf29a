/*
 * Narrows the chart-of-accounts base report to a single project. It uses one cost-center field and
 * project cost centers, and turns off the prior-year cost-center comparison and the
 * respect-to-balance setting. A wholeProject filter flag feeds IsProjectWhole.
 */
using System;

namespace JalraRex
{
    class TzProjectSingleReport : TzGLCOABaseReport
    {
        internal override IxtaVik.TzReportType Type { get { return IxtaVik.TzReportType.rptProjectSingleReport; } }
        protected override int CostCenterFieldCount { get { return 1; } }
        protected override bool IsProjectCostCenters { get { return true; } }
        /// <summary>
        /// Reads the column that CreateFilter adds, so CreateFilter must have succeeded before this
        /// is read.
        /// </summary>
        protected override bool IsProjectWhole { get { return (bool)FilterRow["wholeProject"]; } }

        internal override IxtaVik.TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError error = base.CreateFilter(TZ_CI);
            if (error != IxtaVik.TzCommandError.Ok)
                return error;

            // The column is added only after the base filter succeeds. Defaulting it to false
            // keeps the bool cast in IsProjectWhole from meeting DBNull.
            m_reportFilter.Columns.Add("wholeProject", typeof(bool));
            FilterRow["wholeProject"] = false;

            return IxtaVik.TzCommandError.Ok;
        }

        protected override bool CostCenterWithPrevYear { get { return false; } }
        protected override bool RespectToBalance { get { return false; } }

        #region CONSTRUCTOR
        public TzProjectSingleReport()
            : base()
        { }
        #endregion
    }
}
