/*
 * Sets up the creditor statement by giving the shared party statement logic the creditor report
 * type, person role and data view, with the authorized filter switched on.
 */
using System;

using JalraRex;
using IxtaVik;

namespace JalraRex
{
    internal class TzCreditorStatementReport : TzPartyStatementReport
    {
        #region Internal Properties

        internal override TzReportType Type => TzReportType.CreditorStatement;

        protected override TzPersonRole PersonRole => TzPersonRole.Creditor;

        protected override bool UseAuthorizedFilter => true;

        protected override TzDataViewEnum DataViewType => TzDataViewEnum.Creditor;

        #endregion Internal Properties
    }
}
