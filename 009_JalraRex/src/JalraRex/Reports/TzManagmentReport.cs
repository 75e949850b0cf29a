/*
 * Identifies a report as the management type; filtering and data loading come unchanged from its
 * base class.
 */
using System;

using IxtaVik;

namespace JalraRex
{
    internal class TzManagmentReport : TzOtherBaseReport
    {
        #region Internal Properties

        internal override TzReportType Type => TzReportType.Managment;

        #endregion Internal Properties
    }
}
