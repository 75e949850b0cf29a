/*
 * Configures the chart-of-accounts base report for budget output: twelve budget months, one cost
 * center field with the previous year, and budget as the name-two dependent field. Its filter
 * turns off the empty-item and zero-value inclusions. When no account area is set, it picks one
 * from the database.
 */
using System;

using IxtaVik;

namespace JalraRex
{
    class TzBudgetReport : TzGLCOABaseReport
    {
		internal override TzReportType Type {get{ return TzReportType.GLBudget;}}

        protected override int MaxBudgetMonthCount { get { return 12; } }
        protected override string Name2DependentFieldName { get { return "budget"; } }
        protected override int CostCenterFieldCount { get { return 1; } }
        protected override bool CostCenterWithPrevYear { get { return true; } }

        protected override bool ResetBudget { get { return false; } }
        protected override bool RespectToBalance
        {
            get { return false; }
        }

        /// <summary>
        /// Creates a filter.
        /// </summary>
        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            TzCommandError err = base.CreateFilter(TZ_CI);
            if (err != TzCommandError.None)
                return err;
            // The four inclusion flags are set false after base.CreateFilter, overriding whatever
            // values it wrote to row 0.
            m_reportFilter.Rows[0]["inclEmptyItem"] = false;
            m_reportFilter.Rows[0]["inclZeroAccount"] = false;
            m_reportFilter.Rows[0]["inclZeroGroup"] = false;
            m_reportFilter.Rows[0]["inclZeroCounterResult"] = false;
            // -1 means no account area is chosen. The first non-base area matching the client is
            // then taken, and if none exists the value stays -1.
            if ((int)FilterRow["accAreaFID"] == -1)
            {
                TzDBManager dbManager = new TzDBManager(TZ_CI);
                dbManager.Table = TzTable.AccountArea;
                dbManager.SelFlt = dbManager.SelFlt.Empty | TzAccountAreaFilter.ID;
                dbManager.Criteria.Add(TzAccountAreaFilter.YearID, TzSQLOperator.Equals, TZ_CI.ClientID, true);
                dbManager.Criteria.Add(TzAccountAreaFilter.Base, TzSQLOperator.Equals, false, true);
                TzDataTable dtAreas = null;
                err = dbManager.dbSelect(out dtAreas);
                if (err != TzCommandError.None)
                    return err;
                if (dtAreas.Rows.Count > 0)
                {
                    FilterRow["accAreaFID"] = dtAreas.Rows[0][TzAccountAreaFilter.ID].Value;
                }
            }
            return TzCommandError.None;
        }
    }
}
