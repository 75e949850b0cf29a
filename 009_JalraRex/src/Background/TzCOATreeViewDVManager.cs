/*
 * Supplies the CCOATreeView data view type to the shared data view manager and always asks for
 * schema. When a data set is prepared for import, it sets both starting balance columns of every
 * Account row to zero before handing the set to the base preparation.
 */
using System;
using System.Data;
using System.Security.Principal;

using IxtaVik;

namespace JalraRex
{
	class TzCOATreeViewDVManager : TzDBDataViewManager
	{
		internal TzCOATreeViewDVManager(TzNetClient TZ_CI) : base(TZ_CI)
		{
		}

		protected override TzDataViewEnum DataViewType { get { return TzDataViewEnum.CCOATreeView; } }

		internal override TzCommandError FillSchema()
		{
			return base.FillSchema();
		}

		protected override bool AlwaysWithSchema { get { return true; } }

		protected override void OnPrepareExportedDS(TzNetClient TZ_CI, DataRow drImportSettings, DataSet ds, bool isForImport)
		{
			// Export passes rows through unchanged, and a data set with no Account table skips the
			// reset.
			if (isForImport && ds.Tables.Contains("Account"))
			{
				// TZ Defect 24601 - Reset OB to zero before import.
				foreach (DataRow rAccount in ds.Tables["Account"].Rows)
				{
					rAccount["startingBalance"] = 0;
					rAccount["startingBalanceFC"] = 0;
				}
			}
			
			// The base runs after the reset, so it sees the zeroed balances.
			base.OnPrepareExportedDS(TZ_CI, drImportSettings, ds, isForImport);
		}
	}
}
