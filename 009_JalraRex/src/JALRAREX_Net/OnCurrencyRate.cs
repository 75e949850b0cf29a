using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    class OnMDCurrencyRate : JalraRex.SQLTransaction
    {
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
		    dBManager.Criteria.Add(IxtaVik.TzCurrencyRateFilter.RateDate, IxtaVik.TzSQLOperator.GreaterOrEqual, dtFrom);
		    dBManager.Criteria.Add(IxtaVik.TzCurrencyRateFilter.RateDate, IxtaVik.TzSQLOperator.LessOrEqual, dtTo);
		    dBManager.Order.Add(IxtaVik.TzCurrencyRateFilter.RateDate, IxtaVik.SortOrder.DESC);
		    err = dBManager.dbSelect(out dtInputItem);
		    if (err != TzCommandError._OK)
		    {
			    return err;
		    }

		    TZ_CI.AddOutTable(dtInputItem);

		    return err;
	    }
	    static internal IxtaVik.TzCommandError bllSave(TzNetClient TZ_CI)
	    {
		    var err = IxtaVik.TzCommandError._OK;
		    TzDataManager dm = new TzDataManager(TZ_CI, true);
		    IxtaVik.TzTable tbl = IxtaVik.TzTable.CurrencyRate;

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
		    dBManager.Criteria.Add(TzCurrencyRateFilter.ID, TzSQLOperator.Equal, dataRow.ID);
		    err = dBManager.dbSelect(out dtInputItem);
		    if (err != TzCommandError._OK)
		    {
			    return err;
		    }

		    TZ_CI.AddOutTable(dtInputItem);

		    return err;
	    }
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
            TZ_CI.AddOutTable(dtInputItem.Copy());

            return err;
	    }
    }
}
