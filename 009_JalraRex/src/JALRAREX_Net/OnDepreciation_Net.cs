/*
 * Reads, saves and deletes depreciation entries. Get restricts its query to the caller's client
 * and shapes it through a data view. Save imports one row and echoes it back, and Delete removes
 * the rows listed by ID and returns a copy of them.
 */
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
	class OnMDDepreciation : SQLTransaction
	{
		//GetDepreciation
		static internal TzCommandError bllGet(TzNetClient TZ_CI)
		{
			var err = IxtaVik.TzCommandError._FALSE;
			IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI, IxtaVik.TzTable.Depreciation);         
			// The client criterion is added first; the data view then fills in the rest of the
			// manager before the table is read.
			dbm.Criteria.Add(IxtaVik.TzDepreciationFilter.ClientFID, IxtaVik.TzSQLOperator.Equal, TZ_CI.ClientID);

			TzDBDataViewManager dataView = null;
			err = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.DepreciationMachinesSmallCard, ref dataView);
			if (err != TzCommandError._OK)
			{
				return err;
			}
			dataView.FillDBManager(dbm);
			DataTable dt = null;
			err = dataView.FillDBTable(dbm, ref dt);
			if (err != TzCommandError._OK)
			{
				return err;
			}
			TZ_CI.AddOutTable(dt);
			return err;
		}
		//SaveDepreciation
		static internal TzCommandError bllSave(TzNetClient TZ_CI)
		{
			var err = IxtaVik.TzCommandError._OK;
			TzDataManager dm = new TzDataManager(TZ_CI, true);
            IxtaVik.TzTable tbl = IxtaVik.TzTable.Depreciation;
            // XOR takes ClientFID out of the full field mask, so the input need not carry it.
            err = TzDataManager.CheckInputValues(TZ_CI, tbl, 1, new TzFilter(typeof(IxtaVik.TzDepreciationFilter)).All ^ IxtaVik.TzDepreciationFilter.ClientFID);
			if (err != TzCommandError._OK)
			{
				return err;
			}
            TzDataRow dataRow = new TzDataRow(TZ_CI.GetDataTableIn(tbl).Rows[0]);
			err = dm.ImportLocalRow(dataRow);
			if (err != TzCommandError._OK)
			{
				return err;
			}
			// The output is the imported row as exported, not selected again from the database.
			TZ_CI.AddOutTable(dataRow.ExportToDataTable());
			return err;
		}
		static internal TzCommandError bllDelete(TzNetClient TZ_CI)
		{
			var err = TzCommandError._OK;
			TzTable tbl = TzTable.Depreciation;
			string strRET = TzTableProvider.Instance.GetTableName(tbl);
			err = TzDataManager.CheckInputValues(TZ_CI, tbl, -1, TzFilter.EmptyFilter | TzDepreciationFilter.ID);
			if (err != TzCommandError._OK)
			{
				return err;
			}
            DataTable dt = TZ_CI.GetDataTableIn(tbl);
            IxtaVik.TzRemover removerBLL = new IxtaVik.TzRemover(dt);
			err = removerBLL.Remove(TZ_CI, TZ_CI.ds_out);
			if (err != TzCommandError._OK)
			{
				return err;
			}
            // A copy is added because a DataTable can belong to only one DataSet at a time.
            TZ_CI.AddOutTable(dt.Copy());
            return err;
		}
	}
}
