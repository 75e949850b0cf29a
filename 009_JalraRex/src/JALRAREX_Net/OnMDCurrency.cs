using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Währungsliste des Mandanten (CMD_MD_CURRENCIES_GET), aus den Aufrufen geschrieben: 020/024/025 TzClientManager.
    /// LoadCurrencies schicken Settings.withDailyRates und lesen die Tabellen Currency und CurrencyRate (nach currencyFID),
    /// 015 CountryType (D_RECORD_GET_CURRENCY) nur Currency.
    /// </summary>
    class OnMDCurrency : JalraRex.SQLTransaction
    {
        static internal TzCommandError bllGet(TzNetClient TZ_CI)
        {
            TzCommandError err;
            bool withDailyRates = false;
            DataTable dtSettings = TZ_CI.GetDataTableIn("Settings");
            if (dtSettings != null && dtSettings.Rows.Count > 0 && dtSettings.Columns.Contains("withDailyRates") &&
                !dtSettings.Rows[0].IsNull("withDailyRates"))
                withDailyRates = (bool)dtSettings.Rows[0]["withDailyRates"];

            TzDBManager dbm = new TzDBManager(TZ_CI);
            dbm.Table = TzTable.Currency;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzCurrencyFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
            dbm.Order.Add(TzCurrencyFilter.isoCode);
            DataTable dtCurrency;
            if ((err = dbm.dbSelect(out dtCurrency)) != TzCommandError.OK)
                return err;
            TZ_CI.AddOutTable(dtCurrency);

            if (!withDailyRates)
                return err;

            // die Tageskurse dieser Währungen, die jüngsten zuerst
            List<int> currencyIDs = new List<int>();
            foreach (DataRow dr in dtCurrency.Rows)
                currencyIDs.Add(Convert.ToInt32(dr["currencyID"]));
            DataTable dtRates;
            dbm.Table = TzTable.CurrencyRate;
            dbm.SelFlt = dbm.SelFlt.All;
            if (currencyIDs.Count > 0)
                dbm.Criteria.Add(TzCurrencyRateFilter.currencyFID, TzSQLOperator.In, currencyIDs, true);
            else
                dbm.Criteria.Add(TzCurrencyRateFilter.currencyFID, TzSQLOperator.Equal, -1, true);
            dbm.Order.Add(TzCurrencyRateFilter.currencyFID);
            dbm.Order.Add(TzCurrencyRateFilter.dateFrom, SortOrder.DESC);
            if ((err = dbm.dbSelect(out dtRates)) != TzCommandError.OK)
                return err;
            TZ_CI.AddOutTable(dtRates);
            return err;
        }

        /// <summary>
        /// Speichert die Währung, die 015 CountryType (TzCurrencyDVManager.NewRow/SaveRow mit D_RECORD_SAVE_CURRENCY)
        /// schickt, über den Import wie OnMDCurrencyRate.bllSave, und gibt sie aus der Datenbank zurück.
        /// </summary>
        static internal TzCommandError bllSave(TzNetClient TZ_CI)
        {
            TzCommandError err = TzDataManager.CheckInputValues(TZ_CI, TzTable.Currency, 1, new TzFilter(typeof(TzCurrencyFilter)).All);
            if (err != TzCommandError._OK)
                return err;

            TzDataRow dataRow = new TzDataRow(TZ_CI.GetDataTableIn(TzTable.Currency).Rows[0]);
            // der Client schickt die neue Währung ohne Mandanten
            if (dataRow[TzCurrencyFilter.clientFID].Value == null || dataRow[TzCurrencyFilter.clientFID].Value is DBNull)
                dataRow[TzCurrencyFilter.clientFID].Value = TZ_CI.ClientID;
            if ((err = new TzDataManager(TZ_CI, true).ImportLocalRow(dataRow)) != TzCommandError._OK)
                return err;

            TzDBManager dbm = new TzDBManager(TZ_CI);
            dbm.Table = TzTable.Currency;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzCurrencyFilter.currencyID, TzSQLOperator.Equal, dataRow.ID);
            DataTable dtCurrency;
            if ((err = dbm.dbSelect(out dtCurrency)) != TzCommandError._OK)
                return err;
            TZ_CI.AddOutTable(dtCurrency);
            return err;
        }

        /// <summary>
        /// Löscht die Währungen (015 CountryType.DeleteRows mit D_RECORD_REMOVE_CURRENCY) über TzRemover wie
        /// OnMDCurrencyRate.bllDelete; eine benutzte Währung weist der Remover ab (TzRemoveConstraint der Verweise).
        /// </summary>
        static internal TzCommandError bllDelete(TzNetClient TZ_CI)
        {
            TzCommandError err = TzDataManager.CheckInputValues(TZ_CI, TzTable.Currency, -1, TzFilter.EmptyFilter | TzCurrencyFilter.currencyID);
            if (err != TzCommandError._OK)
                return err;
            DataTable dtInputItem = TZ_CI.GetDataTableIn(TzTable.Currency);
            if ((err = new TzRemover(dtInputItem).Remove(TZ_CI, TZ_CI.ds_out)) != TzCommandError._OK)
                return err;
            TZ_CI.AddOutTable(dtInputItem.Copy());
            return err;
        }
    }
}
