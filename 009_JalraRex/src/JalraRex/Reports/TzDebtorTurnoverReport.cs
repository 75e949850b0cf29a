/*
 * Sets up the debtor turnover report by giving the shared party turnover logic the debtor report
 * type, person role and data view.
 */
using System;

using JalraRex;
using IxtaVik;

namespace JalraRex
{
    internal class TzDebtorTurnoverReport : TzPartyTurnoverReport
    {
        #region Internal Properties

        internal override TzReportType Type => TzReportType.DebtorTurnover;

        protected override TzPersonRole PersonRole => TzPersonRole.Debtor;

        internal override TzDataViewEnum DataViewType => TzDataViewEnum.Debtor;

        #endregion Internal Properties
    }
}
