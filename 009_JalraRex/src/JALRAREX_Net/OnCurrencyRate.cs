/*
 * Reads, saves, deletes and synchronizes currency rate records. Each method takes the request
 * client object, reads its input tables and appends its results as output tables. Each step
 * returns the first non-OK error code at once, so an output table is only added once the steps
 * before it have succeeded. Get and Save both finish with a select using the same foreign filter
 * (currency and system account), so their callers receive rows of the same shape. Synchronize
 * writes rows one by one and adds no output table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    class OnMDCurrencyRate : JalraRex.SQLTransaction
    {
	    /// <summary>
	    /// Only the first input row's currencyFID is used. The date range starts fully open and is
	    /// passed by ref to GetDates, which can narrow it before the select.
	    /// </summary>
	    static internal IxtaVik.TzCommandError bllGet(TzNetClient TZ_CI)
	    {
		    var err = IxtaVik.TzCommandError._OK;
		    IxtaVik.TzTable tbl = IxtaVik.TzTable.CurrencyRate;
		    string strRET = IxtaVik.TzTableProvider.Instance.GetTableName(tbl);
		    err = TzDataManager.CheckInputValues(TZ_CI, tbl, 1, TzFilter.EmptyFilter | IxtaVik.TzCurrencyRateFilter.CurrencyFID);
		    if (err != TzCommandError._OK)
		    {
			    return err;
		    }
		    DataTable dtInputItem = TZ_CI.GetDataTableIn(tbl);
		    // This is an unboxing cast, so the column must hold an int; a long or decimal value
		    // would throw InvalidCastException.
		    int intCurrencyFID = (int)dtInputItem.Rows[0]["currencyFID"];
		    DateTime dtFrom = DateTime.MinValue;
		    DateTime dtTo = DateTime.MaxValue;
		    if ((err = GetDates(TZ_CI, ref dtFrom, ref dtTo)) != TzCommandError._OK)
		    {
			    return err;
		    }

		    IxtaVik.TzDBManager dBManager = new IxtaVik.TzDBManager(TZ_CI);
		    dBManager.Table = IxtaVik.TzTable.CurrencyRate;
		    dBManager.SelFlt = dBManager.SelFlt.All;
		    dBManager.FrnFlt = dBManager.FrnFlt.Empty | (IxtaVik.TzCurrencyRateFrnFilter.CurrencyFID | IxtaVik.TzCurrencyRateFrnFilter.SysAccountFID);
		    dBManager.Criteria.Add(IxtaVik.TzCurrencyRateFilter.CurrencyFID, IxtaVik.TzSQLOperator.Equal, intCurrencyFID);
		    // The two RateDate criteria make the range inclusive at both ends.
		    dBManager.Criteria.Add(IxtaVik.TzCurrencyRateFilter.RateDate, IxtaVik.TzSQLOperator.GreaterOrEqual, dtFrom);
		    dBManager.Criteria.Add(IxtaVik.TzCurrencyRateFilter.RateDate, IxtaVik.TzSQLOperator.LessOrEqual, dtTo);
		    // Newest rate first.
		    dBManager.Order.Add(IxtaVik.TzCurrencyRateFilter.RateDate, IxtaVik.SortOrder.DESC);
		    // The variable is reused for the result, so from here on it holds the selected rows,
		    // not the input.
		    err = dBManager.dbSelect(out dtInputItem);
		    if (err != TzCommandError._OK)
		    {
			    return err;
		    }

		    TZ_CI.AddOutTable(dtInputItem);

		    return err;
	    }
	    /// <summary>
	    /// Imports the first input row, then selects the stored row again by its ID, so the output
	    /// carries the foreign fields rather than the raw input.
	    /// </summary>
	    static internal IxtaVik.TzCommandError bllSave(TzNetClient TZ_CI)
	    {
		    var err = IxtaVik.TzCommandError._OK;
		    TzDataManager dm = new TzDataManager(TZ_CI, true);
		    IxtaVik.TzTable tbl = IxtaVik.TzTable.CurrencyRate;

		    // Every field of the currency rate filter is required in the input.
		    err = TzDataManager.CheckInputValues(TZ_CI, tbl, 1, new TzFilter(typeof(IxtaVik.TzCurrencyRateFilter)).All);
		    if (err != TzCommandError._OK)
		    {
			    return err;
		    }

		    DataTable dtInputItem = TZ_CI.GetDataTableIn(tbl);
		    TzDataRow dataRow = new TzDataRow(dtInputItem.Rows[0]);

		    err = dm.ImportLocalRow(dataRow);
		    if (err != TzCommandError._OK)
		    {
			    return err;
		    }

		    TzDBManager dBManager = new TzDBManager(TZ_CI)
		    {
			    Table = TzTable.CurrencyRate
		    };
		    dBManager.SelFlt = dBManager.SelFlt.All;
		    dBManager.FrnFlt = dBManager.FrnFlt.Empty | (TzCurrencyRateFrnFilter.CurrencyFID | TzCurrencyRateFrnFilter.SysAccountFID);
		    // The select uses dataRow.ID as it stands after ImportLocalRow has returned.
		    dBManager.Criteria.Add(TzCurrencyRateFilter.ID, TzSQLOperator.Equal, dataRow.ID);
		    err = dBManager.dbSelect(out dtInputItem);
		    if (err != TzCommandError._OK)
		    {
			    return err;
		    }

		    TZ_CI.AddOutTable(dtInputItem);

		    return err;
	    }
	    /// <summary>
	    /// Removes the rows listed by ID, then returns the input table so the caller sees what was
	    /// removed.
	    /// </summary>
	    static internal IxtaVik.TzCommandError bllDelete(TzNetClient TZ_CI)
	    {
		    var err = IxtaVik.TzCommandError._OK;
		    IxtaVik.TzTable tbl = IxtaVik.TzTable.CurrencyRate;
		    string strRET = IxtaVik.TzTableProvider.Instance.GetTableName(tbl);
		    err = TzDataManager.CheckInputValues(TZ_CI, tbl, -1, TzFilter.EmptyFilter | IxtaVik.TzCurrencyRateFilter.ID);
		    if (err != TzCommandError._OK)
		    {
			    return err;
		    }
		    DataTable dtInputItem = TZ_CI.GetDataTableIn(tbl);
            IxtaVik.TzRemover remover = new IxtaVik.TzRemover(dtInputItem);
		    err = remover.Remove(TZ_CI, TZ_CI.ds_out);
		    if (err != TzCommandError._OK)
		    {
			    return err;
		    }
            // A copy is added because a DataTable can belong to only one DataSet at a time.
            TZ_CI.AddOutTable(dtInputItem.Copy());

            return err;
	    }

	    /// <summary>
	    /// Übernimmt die Kurse des Kursdienstes (Tabelle Currency mit isoCode, rate, unit, date, wie 027
	    /// CurrencyTableRetreiver sie liefert) für die Mandanten der Tabelle Client (GUID): je Kurs die Währung des
	    /// Mandanten mit diesem ISO-Code, der Kurs umgerechnet auf deren Einheit; einen Kurs desselben Tages ersetzt er.
	    /// Währungen, die ein Mandant nicht führt, bleiben aus (015 TzFormSyncCurrency, RenvaVex SyncCurrencyAction).
	    /// </summary>
	    static internal IxtaVik.TzCommandError bllSynchronize(TzNetClient TZ_CI)
	    {
		    var err = IxtaVik.TzCommandError._OK;
		    // Input tables are looked up by name, and a missing table stops the call before any
		    // database access.
		    DataTable dtClients = TZ_CI.GetDataTableIn("Client");
		    DataTable dtRates = TZ_CI.GetDataTableIn("Currency");
		    if (dtClients == null || dtRates == null)
		    {
			    return TzCommandError.INVALID_INPUT_TABLENAME;
		    }
		    // All required columns are checked up front, so malformed input writes nothing.
		    foreach (string column in new[] { "isoCode", "rate", "unit", "date" })
		    {
			    if (!dtRates.Columns.Contains(column))
			    {
				    return TzCommandError.INVALID_INPUT_FIELDNAME;
			    }
		    }
		    if (!dtClients.Columns.Contains("GUID"))
		    {
			    return TzCommandError.INVALID_INPUT_FIELDNAME;
		    }

		    // Clients are processed in input order; an unknown GUID stops the loop, with earlier
		    // clients already written.
		    foreach (DataRow drClient in dtClients.Rows)
		    {
			    // The unboxing cast needs a Guid column; a GUID given as a string would throw
			    // InvalidCastException.
			    TzDataRow client = TZ_CI.sqlHelper.ClientCache.FindClient((Guid)drClient["GUID"]);
			    if (client == null)
			    {
				    return TzCommandError.ClientNotFound;
			    }

			    // die Währungen des Mandanten nach ISO-Code
			    IxtaVik.TzDBManager dbCurrency = new IxtaVik.TzDBManager(TZ_CI);
			    dbCurrency.Table = IxtaVik.TzTable.Currency;
			    dbCurrency.SelFlt = dbCurrency.SelFlt.All;
			    dbCurrency.Criteria.Add(IxtaVik.TzCurrencyFilter.clientFID, IxtaVik.TzSQLOperator.Equal, client.ID);
			    DataTable dtCurrencies;
			    if ((err = dbCurrency.dbSelect(out dtCurrencies)) != TzCommandError._OK)
			    {
				    return err;
			    }
			    // Keys compare case-insensitively, so "eur" and "EUR" are one entry. Blank codes
			    // are skipped, and the first row with a given code is the one kept.
			    var currencies = new Dictionary<string, DataRow>(StringComparer.OrdinalIgnoreCase);
			    foreach (DataRow drCurrency in dtCurrencies.Rows)
			    {
				    string isoCode = Convert.ToString(drCurrency["isoCode"]).Trim();
				    if (isoCode.Length > 0 && !currencies.ContainsKey(isoCode))
				    {
					    currencies.Add(isoCode, drCurrency);
				    }
			    }

			    foreach (DataRow drRate in dtRates.Rows)
			    {
				    DataRow drCurrency;
				    // A rate whose ISO code the client has no currency for is skipped.
				    if (!currencies.TryGetValue(Convert.ToString(drRate["isoCode"]).Trim(), out drCurrency))
				    {
					    continue;
				    }
				    int currencyID = Convert.ToInt32(drCurrency["currencyID"]);
				    // A null or zero unit counts as 1, which also prevents division by zero.
				    decimal unitRate = drRate.IsNull("unit") || Convert.ToDecimal(drRate["unit"]) == 0 ? 1 : Convert.ToDecimal(drRate["unit"]);
				    decimal unitCurrency = drCurrency.IsNull("unit") || Convert.ToDecimal(drCurrency["unit"]) == 0 ? 1 : Convert.ToDecimal(drCurrency["unit"]);
				    // Converts the rate to the currency's own unit. For example, a rate of 150 per
				    // 100 units, with a currency unit of 1, gives 150 / 100 * 1 = 1.5. Math.Round
				    // on a decimal rounds midpoints to even.
				    decimal rate = Math.Round(Convert.ToDecimal(drRate["rate"]) / unitRate * unitCurrency, 6);
				    // The time of day is dropped so that the equality criterion on RateDate
				    // matches one rate per day.
				    DateTime date = Convert.ToDateTime(drRate["date"]).Date;

				    IxtaVik.TzDBManager dbOld = new IxtaVik.TzDBManager(TZ_CI);
				    dbOld.Table = IxtaVik.TzTable.CurrencyRate;
				    // Only the key is selected; it is read below as column 0.
				    dbOld.SelFlt = dbOld.SelFlt.Empty | IxtaVik.TzCurrencyRateFilter.currencyRateID;
				    dbOld.Criteria.Add(IxtaVik.TzCurrencyRateFilter.CurrencyFID, IxtaVik.TzSQLOperator.Equal, currencyID);
				    dbOld.Criteria.Add(IxtaVik.TzCurrencyRateFilter.RateDate, IxtaVik.TzSQLOperator.Equal, date);
				    DataTable dtOld;
				    if ((err = dbOld.dbSelect(out dtOld)) != TzCommandError._OK)
				    {
					    return err;
				    }

				    TzDataRow drNew = new TzDataRow(IxtaVik.TzTable.CurrencyRate);
				    drNew[IxtaVik.TzCurrencyRateFilter.CurrencyFID].Value = currencyID;
				    drNew[IxtaVik.TzCurrencyRateFilter.RateDate].Value = date;
				    drNew[IxtaVik.TzCurrencyRateFilter.Rate].Value = rate;
				    drNew[IxtaVik.TzCurrencyRateFilter.userFID].Value = TZ_CI.UserID;
				    drNew[IxtaVik.TzCurrencyRateFilter.modifyDate].Value = DateTime.Now;
				    IxtaVik.TzDBManager dbSave = new IxtaVik.TzDBManager(TZ_CI, drNew);
				    // If a rate already exists for that day, only rate, user and modify date are
				    // updated on its first match; otherwise the whole new row is inserted.
				    if (dtOld.Rows.Count > 0)
				    {
					    dbSave.UpdFlt = dbSave.UpdFlt.Empty | IxtaVik.TzCurrencyRateFilter.Rate | IxtaVik.TzCurrencyRateFilter.userFID | IxtaVik.TzCurrencyRateFilter.modifyDate;
					    dbSave.Criteria.Add(IxtaVik.TzCurrencyRateFilter.currencyRateID, IxtaVik.TzSQLOperator.Equal, Convert.ToInt32(dtOld.Rows[0][0]));
					    err = dbSave.dbUpdate();
				    }
				    else
				    {
					    err = dbSave.dbInsert();
				    }
				    if (err != TzCommandError._OK)
				    {
					    return err;
				    }
			    }
		    }
		    // Reached with _OK, which is also the result when the client table has no rows.
		    return err;
	    }
    }
}
