/*
 * Defines a single cost center report with one cost center field, the previous year and no budget
 * reset, plus two subclasses that inherit these settings. The only-CC variant sets UseCCIsEmpty
 * and takes its name-two field from the first cost center field. Both subclasses set
 * RespectToBalance false.
 */
using System;

using IxtaVik;

namespace JalraRex
{
	class TzCostCenterSingleOnlyCCReport : TzCostCenterSingleReport
    {
        internal override TzReportType Type { get { return TzReportType.CostCenterSingleOnlyCC; } }
        protected override bool UseCCIsEmpty { get { return true; } }
        protected override string Name2DependentFieldName { get { return GetCostCenterFieldName(1, false); } }
        protected override bool RespectToBalance
        {
            get { return false; }
        }

    }

	class TzCostCenterSinglePYandBudgetReport : TzCostCenterSingleReport
    {
        internal override TzReportType Type { get { return TzReportType.CostCenterSinglePYandBudget; } }
        protected override bool RespectToBalance
        {
            get { return false; }
        }
    }

	class TzCostCenterSingleReport : TzGLCOABaseReport
    {
		internal override TzReportType Type {get{ return TzReportType.CostCenterSingle;}}

        protected override int CostCenterFieldCount { get { return 1; } }
        protected override bool CostCenterWithPrevYear { get { return true; } }

        protected override bool ResetBudget { get { return false; } }
    }
}
