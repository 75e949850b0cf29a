using System;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Erneuert einen Mandanten im Cache des Servers, aus den Aufrufen geschrieben (TzClientManager.EndImport,
    /// Mandant ersetzen, Mandant speichern)
    /// </summary>
    internal static partial class ClientHelper
    {
        /// <summary>
        /// Liest die Mandantenzeile neu und ersetzt sie im Cache; ohne übergebene Tabellen werden auch seine
        /// Geschäftsjahre und MWST-Perioden neu gelesen. Steht der Mandant nicht mehr in der Datenbank, fällt er
        /// aus dem Cache.
        /// </summary>
        /// <param name="TZ_CI">Client mit offener Verbindung zur Datenbank des Mandanten</param>
        /// <param name="clientGUID">der Mandant</param>
        /// <param name="dtFiscalYear">seine Geschäftsjahre oder null</param>
        /// <param name="dtVatPeriods">seine MWST-Perioden oder null</param>
        /// <param name="db">seine Datenbank oder null (die offene)</param>
        internal static TzCommandError RefreshClientCache(TzNetClient TZ_CI, Guid clientGUID, TzDataTable dtFiscalYear,
            TzDataTable dtVatPeriods, DradeRen db)
        {
            if (db == null)
                db = TZ_CI.sqlHelper.DB;

            TzDBManager dbm = new TzDBManager(TZ_CI, false);
            dbm.CheckLicense = false;
            dbm.Table = TzTable.Client;
            dbm.SelFlt = dbm.SelFlt.All;
            // wie SelectClientsForCache: mit der Leitwährung des Mandanten
            dbm.FrnFlt = dbm.FrnFlt.Empty | TzClientFrnFilter.currencyCode;
            dbm.Criteria.Add(TzClientFilter.GUID, TzSQLOperator.Equal, clientGUID);
            TzDataTable dtClient;
            TzCommandError err = dbm.dbSelect(out dtClient);
            if (err != TzCommandError.OK)
                return err;
            if (dtClient.Rows.Count == 0)
            {
                TZ_CI.sqlHelper.ClientCache.Delete(clientGUID);
                return TzCommandError.OK;
            }
            TzDataRow drClient = dtClient.Rows[0];
            drClient[TzClientFrnFilter.dbID].Value = db.ID;

            if (dtFiscalYear == null)
            {
                dbm.Table = TzTable.FiscalYear;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.FrnFlt = dbm.FrnFlt.Empty | TzFiscalYearFrnFilter.FISCAL_YEAR_FLT;
                dbm.Criteria.Add(TzFiscalYearFilter.ClientFID, TzSQLOperator.Equal, drClient.ID);
                dbm.Order.Add(TzFiscalYearFilter.DateFrom);
                if ((err = dbm.dbSelect(out dtFiscalYear)) != TzCommandError.OK)
                    return err;
            }
            if (dtVatPeriods == null)
            {
                dbm.Table = TzTable.VATPeriod;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.FrnFlt = dbm.FrnFlt.All;
                dbm.Criteria.Add(TzVATPeriodFilter.ClientFID, TzSQLOperator.Equal, drClient.ID);
                if ((err = dbm.dbSelect(out dtVatPeriods)) != TzCommandError.OK)
                    return err;
            }
            TZ_CI.sqlHelper.ClientCache.Reset(drClient, dtFiscalYear, dtVatPeriods);
            return TzCommandError.OK;
        }
    }
}
