/*
 * Client listing report whose GetFilter resets the selected client to empty after the base call,
 * so GetDataMember then exports all of the user's clients.
 */
namespace JalraRex
{
    using IxtaVik;
    using System;
    using System.Data;

    internal class TzClientsListReport : TzClientBaseReport
    {
        internal override TzReportType Type { get { return TzReportType.RPT_CLIENT_LISTING; } }

        internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
        {
            TzCommandError result = base.GetFilter(TZ_CI, dtFilter);
            m_reportFilter.Rows[0]["clientGuid"] = System.Guid.Empty;
            return result;
        }
    }
}
