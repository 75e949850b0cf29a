#region using directives

using System;
using System.Data;
using IxtaVik;

#endregion

namespace JalraRex
{
    /// <summary>
    /// Was TzDataManager (Import) und die Tabellenmanager vom TzNetClient brauchen, aus ihren Aufrufen geschrieben
    /// </summary>
    partial class TzNetClient
    {
        #region Import

        /// <summary>
        /// Der Client selbst, unter dem Namen, mit dem die Handler der TzNetClient-Teile ihn ansprechen
        /// </summary>
        internal TzNetClient TZ_CI => this;

        /// <summary>
        /// Zeilen je INSERT beim Masseneinfügen der Tabellenmanager; CheckDatabase setzt 100 ab SQL Server 2008
        /// (Version 10), darunter 1. Ohne Prüfung gilt der Wert für SQL Server ab 2008.
        /// </summary>
        internal int BulkInsertLimit { get; set; } = 100;

        /// <summary>
        /// Rückfrage beim Benutzer, ob ein Import mit Fehlern übernommen werden soll. Während eines Befehls kann
        /// der Server keine Antwort des Clients abwarten (die Verbindung liefert erst die Antwort des Befehls):
        /// das Fehlerprotokoll geht mit der Antwort an den Client und der Import wird nicht übernommen.
        /// </summary>
        internal bool ConfirmImport()
        {
            return false;
        }

        /// <summary>
        /// Setzt den Zeitstempel der letzten Änderung des aktuellen Mandanten (Client.lastTimestamp)
        /// </summary>
        internal TzCommandError UpdateLastTimeStamp()
        {
            if (ClientID == -1)
                return TzCommandError.OK;
            TzDBManager dbm = new TzDBManager(this, false);
            dbm.CheckLicense = false;
            dbm.Table = TzTable.Client;
            dbm.UpdFlt = dbm.UpdFlt.Empty | TzClientFilter.lastTimestamp;
            dbm.DataRow[TzClientFilter.lastTimestamp].Value = DateTime.Now;
            dbm.Criteria.Add(TzClientFilter.ID, TzSQLOperator.Equal, ClientID);
            return dbm.dbUpdate();
        }

        #endregion
    }
}
