/*
 * Client address label report that supplies its report type, marks itself as a label, and keeps
 * the base client filter unchanged.
 */
namespace JalraRex
{
    using System;
    using IxtaVik;
    using System.Data;

    internal class TzClientAddressLabelReport : TzClientBaseReport
    {
        internal override TzReportType Type { get { return TzReportType.RPT_CLIENT_ADDRESS_LABEL; } }
        internal override bool IsLabel { get { return true; } }

        internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
        {
            return base.GetFilter(TZ_CI, dtFilter);
        }
    }
}
