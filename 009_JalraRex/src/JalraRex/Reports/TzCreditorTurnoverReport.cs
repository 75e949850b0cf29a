/*
 * Sets up the creditor turnover report by giving the shared party turnover logic the creditor
 * report type, person role and data view.
 */
using System;

using JalraRex;
using IxtaVik;

namespace JalraRex
{
    internal class TzCreditorTurnoverReport : TzPartyTurnoverReport
    {
        #region Internal Properties

        internal override TzReportType Type => TzReportType.CreditorTurnover;

        protected override TzPersonRole PersonRole => TzPersonRole.Creditor;

        internal override TzDataViewEnum DataViewType => TzDataViewEnum.Creditor;

        #endregion Internal Properties
    }
}
