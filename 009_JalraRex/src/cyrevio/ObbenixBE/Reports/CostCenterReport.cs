/*
 * A cost center variant of the chart-of-accounts base report that differs only in using seven cost
 * center fields. Both filter overrides pass the base result through, returning the base error or
 * None.
 */
using System;

using IxtaVik;
using System.Data;

namespace JalraRex
{
    class TzCostCenterReport : TzGLCOABaseReport
    {
        internal override TzReportType Type {get{ return TzReportType.CostCenter;}}

        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            TzCommandError err = base.CreateFilter(TZ_CI);
            if (err != TzCommandError.None)
                return err;
            return TzCommandError.None;
        }

        internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
        {
            TzCommandError err = base.GetFilter(TZ_CI, dtFilter);
            if (err != TzCommandError.None)
                return err;
            return TzCommandError.None;
        }

        protected override int CostCenterFieldCount { get { return 7; } }
    }
}
