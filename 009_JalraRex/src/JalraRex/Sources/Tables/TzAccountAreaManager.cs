/*
 * Table manager for tzABRBereich that turns on bulk insert, guards changes to an area's default
 * flag and narrows exports to the selected IDs. OnUpdateRow first reads the stored row of this
 * client. Only when the incoming default flag differs from the stored one does it query tzABRKonto
 * for accounts that point at the area. It refuses the change if any exist and otherwise hands the
 * row to the base update.
 */
using System.Data;

using IxtaVik;
using ZenveRa;

using JalraRex.Utils;

namespace JalraRex
{
	internal class TzAccountAreaManager : TzTableManager
	{
		#region Properties
		internal override TzTable TableEnum
		{
			get { return TzTable.tzABRBereich; }
		}
		#endregion

		#region Override Functions
		internal override void Init()
		{
			base.Init();
			bulkInsert = true;
		}

		internal override TzCommandError OnUpdateRow(object dbID, TzDataRow row)
		{
			TzCommandError err		= TzCommandError.None;
			dbm.Table				= TableEnum;
			dbm.SelFlt				= dbm.SelFlt.Empty | TzAccountAreaFilter.tzDefault;
			dbm.Criteria.Add(TzAccountAreaFilter.tzID, TzSQLOperator.tzEqual,
							 dbID, true);
			dbm.Criteria.Add(TzAccountAreaFilter.tzClient_ID, TzSQLOperator.tzEqual,
							 parent.clientID, true);
			TzDataTable dt			= null;
			err						= dbm.dbSelect(out dt);

			if (err != TzCommandError.None)
				return err;

			// Only a change of the default flag triggers the usage check; edits to other columns
			// go straight to the base update.
			if (dt.Rows[0][TzAccountAreaFilter.tzDefault].BooleanValue != row[TzAccountAreaFilter.tzDefault].BooleanValue)
			{
				// Check if the account area is in use before changing its default flag
				dbm.Table		= TzTable.tzABRKonto;
				dbm.SelFlt		= dbm.SelFlt.Empty | TzAccountFilter.tzID;
				dbm.Criteria.Add(TzAccountFrnFilter.tzBereichs_ID, TzSQLOperator.tzEqual, dbID, true);
				DataTable tmpDt;
				err		= dbm.dbSelect(out tmpDt);
				
				if (err != TzCommandError.None)
					return err;

				// A single referencing account is enough to reject the flag change with
				// tzSET_DEFAULT_ABRBEREICH_FAIL.
				if (tmpDt.Rows.Count > 0)
					return TzCommandError.tzSET_DEFAULT_ABRBEREICH_FAIL;
			}

			return base.OnUpdateRow(dbID, row);
		}

		internal override TzCommandError Export()
		{
			return base.Export();
		}

		internal override TzCommandError PrepareExportCriteria(TzCriteria criteria)
		{
			// An empty ID list adds no criterion, so every account area passes on to the base
			// criteria.
			if (parent.exportDataFilter.AccountArea_IDs.Count > 0)
				criteria.Add(TzAccountAreaFilter.tzID, TzSQLOperator.tzIN,
							 parent.exportDataFilter.AccountArea_IDs, true);

			return base.PrepareExportCriteria(criteria);
		}
		#endregion
	}
}
