using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Tabelle "_INIT_" der Anfragen interner Clients (DataTableHelper.AddInitTable der BizBus-Handler über
    /// ServiceNetClient): der Mandant der Nachricht (clientGuid) wird vor dem Befehl der Mandant der Sitzung
    /// </summary>
    public partial class TzNetClient
    {
        /// <summary>
        /// Setzt den Mandanten aus _INIT_.clientGuid; ein unbekannter Mandant gibt ClientNotFound (SetClient).
        /// Nur für interne Clients: ein Benutzer wählt seinen Mandanten mit CMD_GLOBAL_CLIENT_SET.
        /// </summary>
        TzCommandError ApplyInitTable()
        {
            if (!IsInternal || !m_ds_in.Tables.Contains("_INIT_"))
                return TzCommandError.OK;
            DataTable init = m_ds_in.Tables["_INIT_"];
            if (init.Rows.Count == 0 || !init.Columns.Contains("clientGuid") || init.Rows[0]["clientGuid"] is DBNull)
                return TzCommandError.OK;
            var clientGuid = (Guid)init.Rows[0]["clientGuid"];
            // Guid.Empty hiesse für SetClient "ohne Mandant": die Nachricht nennt aber einen
            if (clientGuid == Guid.Empty)
                return TzCommandError.ClientNotFound;
            if (clientGuid == ClientGUID)
                return TzCommandError.OK;
            // der Mandant gilt nur für diese Sitzung des Dienstes (nicht als aktueller Mandant eines Benutzers gespeichert)
            return SetClient(clientGuid, null, false, null, true);
        }
    }
}
