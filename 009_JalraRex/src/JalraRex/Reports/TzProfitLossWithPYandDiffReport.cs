/*
 * Tags a report derived from TzOtherCOABasedReport as the ProfitLossWithPYandDiff type, naming the
 * IxtaVik namespace in full instead of importing it.
 */
using System;

using JalraRex;

namespace JalraRex
{
    internal class TzProfitLossWithPYandDiffReport : TzOtherCOABasedReport
    {
        #region Internal Properties

        internal override IxtaVik.TzReportType Type => IxtaVik.TzReportType.ProfitLossWithPYandDiff;

        #endregion Internal Properties
    }
}
