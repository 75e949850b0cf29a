/*
 * Turns the cost-center statement report into a project statement by answering true to IsProject.
 * It also extends the inherited filter with a wholeProject flag, which IsProjectWhole reads back.
 */
using System;
using IxtaVik;

namespace JalraRex
{
    class TzProjectStatementReport : TzCostCenterStatementReport
    {
        internal override IxtaVik.TzReportType Type { get { return IxtaVik.TzReportType.rptProjectStatement; } }
        protected override bool IsProject { get { return true; } }

        protected override bool IsProjectWhole { get { return (bool)FilterRow["wholeProject"]; } }

        internal override IxtaVik.TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError error = base.CreateFilter(TZ_CI);
            if (error != IxtaVik.TzCommandError.Ok)
                return error;

            // Starting at false means the bool cast in IsProjectWhole never meets an unset value.
            m_reportFilter.Columns.Add("wholeProject", typeof(bool));
            FilterRow["wholeProject"] = false;

            return IxtaVik.TzCommandError.Ok;
        }
    }
}
