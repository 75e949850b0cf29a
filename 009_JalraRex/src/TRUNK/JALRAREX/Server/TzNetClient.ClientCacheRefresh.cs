using System;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Erneuert den Mandanten der Sitzung im Cache des Servers nach einer Änderung seiner Daten, aus den Aufrufen
    /// geschrieben (OnMDVat: MWST-Codes mit (false, true); OnAT/TzTransactionManager: Buchungen mit (true, false))
    /// </summary>
    public partial class TzNetClient
    {
        /// <summary>
        /// Liest die Mandantenzeile neu und, je nach Angabe, seine Geschäftsjahre und MWST-Perioden; der andere Teil
        /// bleibt, wie er im Cache steht (ClientHelper.RefreshClientCache). Ohne gewählten Mandanten geschieht nichts.
        /// </summary>
        /// <param name="fiscalYears">die Geschäftsjahre neu lesen</param>
        /// <param name="vatPeriods">die MWST-Perioden neu lesen</param>
        internal void QueueClearClientCache(bool fiscalYears, bool vatPeriods)
        {
            if (ClientGUID == Guid.Empty)
                return;
            ClientDataCache cached = sqlHelper.ClientCache.GetData(ClientGUID);
            TzDataTable dtFiscalYears = null;
            TzDataTable dtVatPeriods = null;
            if (cached != null)
            {
                if (!fiscalYears)
                    dtFiscalYears = TzDataTable.FromList(cached.FiscalYears, "FiscalYear");
                if (!vatPeriods)
                    dtVatPeriods = TzDataTable.FromList(cached.VATPeriods, "VATPeriod");
            }
            TzCommandError err = ClientHelper.RefreshClientCache(this, ClientGUID, dtFiscalYears, dtVatPeriods, null);
            if (err != TzCommandError.OK)
                TzServer.LogMessage("TzNetClient.QueueClearClientCache", "Client " + ClientGUID + ": " + err, 1);
        }
    }
}
