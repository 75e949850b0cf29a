/*
 * Tags a report derived from TzOtherCOABasedReport as the ProfitLossWithPY type; all other
 * behaviour is inherited.
 */
using System;

using JalraRex;
using IxtaVik;

namespace JalraRex
{
    internal class TzProfitLossWithPYReport : TzOtherCOABasedReport
    {
        #region Internal Properties

        internal override TzReportType Type => TzReportType.ProfitLossWithPY;

        #endregion Internal Properties
    }
}
