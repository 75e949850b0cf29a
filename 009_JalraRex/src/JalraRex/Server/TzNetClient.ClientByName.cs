using System;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Mandant über seinen Namen (Berichtssammlungen eines anderen Mandanten, TzReportsManager.GetReportCollections)
    /// </summary>
    public partial class TzNetClient
    {
        /// <summary>
        /// GUID des Mandanten mit diesem Namen (ohne Beachtung der Gross-/Kleinschreibung) aus dem Mandanten-Cache des Servers
        /// </summary>
        internal TzCommandError GetClientID(string clientName, out Guid clientGuid)
        {
            TzDataRow client = sqlHelper.ClientCache.Clients.FirstOrDefault(c => c[TzClientFilter.Name].StringTrimValue.EqualNoCase(clientName));
            clientGuid = client == null ? Guid.Empty : client[TzClientFilter.GUID].GuidValue;
            return client == null ? TzCommandError.TZ_CLIENT_NOT_FOUND : TzCommandError.OK;
        }
    }
}
