using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Währungen und Kurse des Mandanten: aus OnAT.cs hierher verschoben und an das Schema der Installation angepasst
    /// (Currency mit isoCode und Grundkurs rate; CurrencyRate mit currencyFID, dateFrom, rate). Sonderwährungen
    /// (IsSpecial) gibt es hier nicht.
    /// </summary>
    internal partial class OnAT : SQLTransaction
    {
        /// <summary>
        /// Returns list of currencies sorted by currencyCode
        /// </summary>
        /// <param name="TZ_CI">TzNetClient instace</param>
        /// <param name="dtCurrency">Output list of currencies</param>
        internal static TzCommandError GetCurrency(TzNetClient TZ_CI, out DataTable dtCurrency)
        {
            TzDBManager dbManager = new TzDBManager(TZ_CI);
            dbManager.Table = TzTable.Currency;
            dbManager.SelFlt = dbManager.SelFlt.All;
            dbManager.Criteria.Add(TzCurrencyFilter.ClientFID, TzSQLOperator.Is, TZ_CI.ClientID);
            dbManager.Order.Add(TzCurrencyFilter.Code);
            TzCommandError err = dbManager.dbSelect(out dtCurrency);
            return err;
        }

        /// <summary>
        /// Alle Kurse der Währungen des Mandanten ab Beginn des ersten Geschäftsjahrs; je Währung zuerst eine Zeile mit
        /// dem Grundkurs der Währung (dateFrom = DateTime.MinValue). Spalten currencyFID, currencyCode, rate, dateFrom,
        /// sortiert nach Währung und Datum.
        /// </summary>
        /// <param name="TZ_CI">TzNetClient instace</param>
        /// <param name="dtCurrencyRates">Ausgabetabelle mit allen Kursen</param>
        /// <param name="dateAscOrder">Datum aufsteigend (sonst absteigend)</param>
        /// <param name="currencyCodes">Währungscodes (null: alle Währungen)</param>
        internal static TzCommandError GetCurrencyRate(TzNetClient TZ_CI, out TzDataTable dtCurrencyRates, bool dateAscOrder = true, string[] currencyCodes = null)
        {
            dtCurrencyRates = null;

            #region Select all currencies
            TzDBManager dbManager = new TzDBManager(TZ_CI);
            dbManager.Table = TzTable.Currency;
            dbManager.SelFlt = dbManager.SelFlt.Empty | TzCurrencyFilter.CurrencyID
                                                  | TzCurrencyFilter.Code | TzCurrencyFilter.Rate;

            dbManager.Criteria.Add(TzCurrencyFilter.ClientFID, TzSQLOperator.Is, TZ_CI.ClientID);

            if (currencyCodes != null && currencyCodes.Length > 0)
            {
                dbManager.Criteria.Add(TzCurrencyFilter.Code, TzSQLOperator.In, currencyCodes);
            }

            dbManager.Order.Add(TzCurrencyFilter.Code);

            TzDataTable dtCurrency;
            TzCommandError err = dbManager.dbSelect(out dtCurrency);
            if (err != TzCommandError.None)
                return err;

            #endregion

            #region Select preset fiscal year Date From

            dbManager.Table = TzTable.FiscalYear;
            dbManager.SelFlt = dbManager.SelFlt.Empty | TzFiscalYearFilter.DateFrom;

            dbManager.Criteria.Add(TzFiscalYearFilter.ClientFID, TzSQLOperator.Is, TZ_CI.ClientID);
            dbManager.Order.Add(TzFiscalYearFilter.DateFrom);

            TzDataTable dtFiscalYear;
            err = dbManager.dbSelect(out dtFiscalYear);
            if (err != TzCommandError.None)
                return err;

            // ohne Geschäftsjahr alle Kurse
            DateTime dateFrom = dtFiscalYear.Rows.Count > 0 ? dtFiscalYear.Rows[0][TzFiscalYearFilter.DateFrom].DateValue : DateTime.MinValue;

            #endregion

            //Created table for currency rates with all currencies with dateFrom - DateTime.MinValue, will be filled later
            TzDataTable dtCurrencyRate = new TzDataTable(TzTable.CurrencyRate);
            foreach (TzDataRow row in dtCurrency.Rows)
            {
                TzDataRow drDefaultCurrency = dtCurrencyRate.NewRow();
                drDefaultCurrency[TzCurrencyRateFilter.CurrencyFID].Value = row.ID;
                drDefaultCurrency[TzCurrencyRateFrnFilter.CurrencyCode].Value = row[TzCurrencyFilter.Code].Value;
                drDefaultCurrency[TzCurrencyRateFilter.DateFrom].Value = DateTime.MinValue;
                drDefaultCurrency[TzCurrencyRateFilter.ExchangeRate].Value = row[TzCurrencyFilter.Rate].Value;
                dtCurrencyRate.Rows.Add(drDefaultCurrency);
            }

            dbManager.Table = TzTable.CurrencyRate;
            dbManager.SelFlt = dbManager.SelFlt.Empty | TzCurrencyRateFilter.CurrencyFID
                            | TzCurrencyRateFilter.DateFrom | TzCurrencyRateFilter.ExchangeRate;

            dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzCurrencyRateFrnFilter.CurrencyCode;
            dbManager.Criteria.Add(TzCurrencyRateFrnFilter.ClientFID, TzSQLOperator.Is, TZ_CI.ClientID);
            dbManager.Criteria.Add(TzCurrencyRateFilter.DateFrom, TzSQLOperator.GreaterOrEqual, dateFrom);
            if (currencyCodes != null && currencyCodes.Length > 0)
            {
                dbManager.Criteria.Add(TzCurrencyRateFrnFilter.CurrencyCode, TzSQLOperator.In, currencyCodes);
            }

            dbManager.Order.Add(TzCurrencyRateFrnFilter.CurrencyCode);
            dbManager.Order.Add(TzCurrencyRateFilter.DateFrom, SortOrder.Ascending);
            TzDataTable dtCurrencyRates2;
            err = dbManager.dbSelect(out dtCurrencyRates2);
            if (err != TzCommandError.None)
                return err;
            foreach (TzDataRow row in dtCurrencyRates2.Rows)
            {
                dtCurrencyRate.Rows.Add(new TzDataRow(row));
            }

            DataTable dtGridTable = dtCurrencyRate.Export(TzFilter.EmptyFilter
                                                       | TzCurrencyRateFilter.CurrencyFID | TzCurrencyRateFrnFilter.CurrencyCode
                                                       | TzCurrencyRateFilter.ExchangeRate | TzCurrencyRateFilter.DateFrom);
            dtGridTable.DefaultView.Sort = "currencyCode ASC, dateFrom " + (dateAscOrder ? "ASC" : "DESC");
            DataTable dtTempTable = dtGridTable.Clone();

            foreach (DataRowView drv in dtGridTable.DefaultView)
            {
                dtTempTable.ImportRow(drv.Row);
            }

            dtCurrencyRates = new TzDataTable(dtTempTable);
            return TzCommandError.None;
        }
    }
}
