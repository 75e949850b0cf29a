using System.Collections.Generic;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Hilfen zu den Mandanten einer Datenbank (von CheckDatabase gerufen)
    /// </summary>
    internal static partial class ClientHelper
    {
        /// <summary>
        /// Liest die Mandanten der offenen Datenbank für den Cache des Servers; jede Zeile trägt die ID ihrer Datenbank
        /// </summary>
        /// <param name="TZ_CI">Client mit offener Verbindung zur Datenbank</param>
        /// <param name="db">die Datenbank</param>
        /// <param name="clients">die Mandanten</param>
        internal static TzCommandError SelectClientsForCache(TzNetClient TZ_CI, DradeRen db, out List<TzDataRow> clients)
        {
            clients = new List<TzDataRow>();

            TzDBManager dbm = TZ_CI.sqlHelper.DBM;
            dbm.Table = TzTable.Client;
            dbm.SelFlt = dbm.SelFlt.All;
            // Leitwährung des Mandanten (Schlüsselwährung des Kurs-Abgleichs)
            dbm.FrnFlt = dbm.FrnFlt.Empty | TzClientFrnFilter.currencyCode;

            TzDataTable dt;
            TzCommandError err = dbm.dbSelect(out dt);
            if (err != TzCommandError.OK)
                return err;

            foreach (TzDataRow row in dt.Rows)
            {
                row[TzClientFrnFilter.dbID].Value = db.ID;
                clients.Add(row);
            }
            return err;
        }
    }
}
