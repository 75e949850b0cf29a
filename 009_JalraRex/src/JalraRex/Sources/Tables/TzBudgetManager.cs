/*
 * Manager for the tzBGRVorgang budget table. PreImport takes the fiscal-year data from the
 * tzBGRJahr manager, and OnCheckRow remaps each budget's year reference. PostImport writes the
 * default budget into tzHaupt, then sets each fiscal year's PlanDefault column to the ID of the
 * first budget found for that year, or to -1 if there is none. PostImport depends on PreImport
 * having filled dt_FiscalYears. Exports are filtered by fiscal year or by year date, depending on
 * the export kind.
 */
using System.Data;

using IxtaVik;
using ZenveRa;

using JalraRex.Utils;

namespace JalraRex
{
	internal class TzBudgetManager : TzTableManager
	{
		#region Private Variables
		DataTable dt_FiscalYears;
		#endregion

		#region Properties
		internal override TzTable TableEnum
		{
			get { return TzTable.tzBGRVorgang; }
		}
		#endregion

		#region Override Functions
		internal override void Init()
		{
			base.Init();
			bulkInsert		= true;
		}

		internal override TzCommandError PreImport()
		{
			TzCommandError err			= base.PreImport();
			if (err != TzCommandError.None)
				return err;

			// GetData fills dt_FiscalYears from the fiscal-year manager; a missing manager or
			// missing data ends the import with tzBUDGET_INTERNAL_ERROR.
			TzTableManager tableManager	= (TzTableManager)parent.GetManager(TzTable.tzBGRJahr);

			if (tableManager != null)
				tableManager.GetData(ref dt_FiscalYears);

			if (dt_FiscalYears == null)
				return TzCommandError.tzBUDGET_INTERNAL_ERROR;

			return err;
		}

		internal override TzCommandError OnCheckRow(TzDataRow row)
		{
			int tmpInt					= row[TzBudgetFilter.tzYear_ID].IntValue;
			int tmpID					= -1;

			// There is no -1 shortcut here: every budget must name a year that FindID can map.
			if (parent.FindID(TzTable.tzBGRJahr, tmpInt, ref tmpID))
				row[TzBudgetFilter.tzYear_ID].Value		= tmpID;
			else
				return TzCommandError.tzBUDGET_UNKNOWN_FISCALYEAR;

			return base.OnCheckRow(row);
		}

		internal override TzCommandError PostImport()
		{
			TzCommandError err		= TzCommandError.None;

			// Default
			dbm.Table				= TzTable.tzHaupt;
			// defBudgetPeriodFID is written as it stands, without a FindID translation.
			dbm.DataRow[TzIsDefaultFilter.tzStdPlanungsver].Value		= parent.defBudgetPeriodFID;
			dbm.UpdFlt				= dbm.UpdFlt.Empty | TzIsDefaultFilter.tzStdPlanungsver;
			dbm.Criteria.Add(TzIsDefaultFilter.tzClient_ID, TzSQLOperator.tzEqual,
							 parent.clientID, true);
			err						= dbm.dbUpdate();
			if (err != TzCommandError.None)
				return err;

			foreach (DataRow dr in dt_FiscalYears.Rows)
			{
				TzDataRow r				= new TzDataRow(dr);
				int tmpID				= r.ID;

				// Get default
				int tmpID2				= -1;
				dbm.Table				= TableEnum;
				dbm.SelFlt				= dbm.SelFlt.Empty | TzBudgetFilter.tzID;
				dbm.Criteria.Add(TzBudgetFilter.tzYear_ID, TzSQLOperator.tzEqual,
								 tmpID, true);
				TzDataTable dt			= null;
				err						= dbm.dbSelect(out dt);
				if (err != TzCommandError.None)
					return err;

				// The first budget returned for the year becomes its default; a year with no
				// budget gets -1, which clears any earlier default.
				if (dt.Rows.Count > 0)
					tmpID2					= dt.Rows[0][TzBudgetFilter.tzID].IntValue;

				// Set default
				dbm.Table				= TzTable.tzBGRJahr;
				dbm.UpdFlt				= dbm.UpdFlt.Empty | TzFiscalYearFilter.tzPlanDefault;
				dbm.DataRow[TzFiscalYearFilter.tzPlanDefault].Value
										= tmpID2;
				dbm.Criteria.Add(TzFiscalYearFilter.tzID, TzSQLOperator.tzEqual,
								 tmpID, true);
				err						= dbm.dbUpdate();
				if (err != TzCommandError.None)
					return err;
			}

			return base.PostImport();
		}
		#endregion

		#region Export Functions
		internal override TzCommandError PrepareExportCriteria(TzCriteria criteria)
		{
			if (parent.ExportKind == TzExportKind.tzGetFiscalYear)
				criteria.Add(TzBudgetFilter.tzYear_ID, TzSQLOperator.tzEqual,
							 parent.fiscalYearID, true);

			// The two conditions are checked separately, so only the kind matching ExportKind adds
			// a criterion; other kinds export without a budget-specific filter.
			if (parent.ExportKind == TzExportKind.tzGetMandalink)
				criteria.Add(TzBudgetFrnFilter.tzVJahr_Datum,
							 TzSQLOperator.tzGreaterEqual,
							 parent.mandalinkDocDate, true);

			return base.PrepareExportCriteria(criteria);
		}
		#endregion
	}
}
