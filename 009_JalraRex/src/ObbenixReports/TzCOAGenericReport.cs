/*
 * Adds three boolean flag columns to the chart-of-accounts base filter for the generic-record
 * report and sets each to false. It also turns amounts on, which the plain chart-of-accounts
 * report leaves off.
 */
namespace JalraRex
{
    using IxtaVik;
    internal class TzCOAGenericReport : TzCOABaseReport
    {
        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            var e = base.CreateFilter(TZ_CI);
            if (e != TzCommandError.None)
            {
                return e;
            }

            // The new columns are added only after the base filter succeeds, because the defaults
            // below write to Rows[0], which must already exist.
            m_reportFilter.Columns.Add("useForFC", typeof(bool));
            m_reportFilter.Columns.Add("useForDifference", typeof(bool));
            m_reportFilter.Columns.Add("useForBudget", typeof(bool));

            m_reportFilter.Rows[0]["useForFC"] = false;
            m_reportFilter.Rows[0]["useForDifference"] = false;
            m_reportFilter.Rows[0]["useForBudget"] = false;

            return TzCommandError.None;
        }

        protected override bool WithAmounts => true;

        internal override TzReportType Type => TzReportType.GenericRecord;
    }
}
