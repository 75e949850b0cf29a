/*
 * Reads, saves and deletes country records for the caller's client, following the same pattern as
 * the other master data handlers. Delete first runs SQLTransaction.CheckIfEntitiesExists, and a
 * non-OK result stops it before anything is removed.
 */
using System.Data;
using IxtaVik;

namespace JalraRex
{
	public class OnMDCountry
	{
		internal static TzCommandError bllGetCountries(TzNetClient TZ_CI)
		{
			var err = TzCommandError._OK;
			TzDBManager dbm = new TzDBManager(TZ_CI, false);
			dbm.SetTable(TzTable.Countries);
			// The list is restricted to the current client before the data view configures the
			// query.
			dbm.AddCriteria(TzCountryFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			TzDBDataViewManager dataView = null;
			err = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.CountriesSmallCard, ref dataView);
			if (err != TzCommandError._OK)
			{
				return err;
			}
			// FillDBManager must run before FillDBTable, because the table is read through the
			// manager the view has just configured.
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
		internal static TzCommandError bllSaveCountries(TzNetClient TZ_CI)
		{
			var err = TzCommandError._OK;
            TzDataManager dm = new TzDataManager(TZ_CI, true);
			TzTable table = TzTable.Countries;
            // Every country field except ClientFID must be present in the input row.
            err = TzDataManager.CheckInputValues(TZ_CI, table, 1, new TzFilter(typeof(TzCountryFilter)).All ^ TzCountryFilter.ClientFID);
            if (err != TzCommandError._OK)
            {
                return err;
            }
            TzDataRow outRow = new TzDataRow(TZ_CI.GetDataTableIn(table).Rows[0]);
			err = dm.ImportLocalRow(outRow);
			if (err != TzCommandError._OK)
			{
				return err;
			}
			// The imported row is echoed back directly instead of being selected again.
			TZ_CI.AddOutTable(outRow.ExportToDataTable());
			return err;
		}   
		internal static TzCommandError bllDeleteCountry(TzNetClient TZ_CI)
		{
			var err = TzCommandError._OK;
			TzTable tbl = TzTable.Countries;
			string strRET = TzTableProvider.Instance.GetTableName(tbl);
			err = TzDataManager.CheckInputValues(TZ_CI, tbl, -1, TzFilter.EmptyFilter | TzCountryFilter.ID);
			if (err != TzCommandError._OK)
			{
				return err;
			}
			DataTable dt = TZ_CI.GetDataTableIn(tbl);
			// A non-OK result here returns before the remover runs, so no rows are deleted.
			err = SQLTransaction.CheckIfEntitiesExists(TZ_CI, dt);
			if (err != TzCommandError._OK)
			{
				return err;
			}
			TzRemover removerBLL = new TzRemover(dt);
			err = removerBLL.Remove(TZ_CI, TZ_CI.ds_out);
			if (err != TzCommandError._OK)
			{
				return err;
			}
			// Returns a copy of the input, since a DataTable belongs to only one DataSet.
			TZ_CI.AddOutTable(dt.Copy());
			return err;
		}   
	}
}
