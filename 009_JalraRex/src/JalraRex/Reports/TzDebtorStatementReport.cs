/*
 * Sets up the debtor statement by giving the shared party statement logic the debtor report type,
 * person role and data view.
 */
using System;

using JalraRex;
using IxtaVik;

namespace JalraRex
{
    internal class TzDebtorStatementReport : TzPartyStatementReport
    {
        #region Internal Properties

        internal override TzReportType Type => TzReportType.DebtorStatement;

        protected override TzPersonRole PersonRole => TzPersonRole.Debtor;

        protected override TzDataViewEnum DataViewType => TzDataViewEnum.Debtor;

        #endregion Internal Properties
    }
}
