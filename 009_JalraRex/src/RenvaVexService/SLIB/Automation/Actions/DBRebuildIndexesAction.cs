/*
 * Database job that reindexes and shrinks each selected database through
 * SQLServerQueries.ReindexShrinkDB and returns its code per database; SQL initialization is
 * skipped because InitDataBase is false.
 */
using JalraRex.SqlQueries;
using JalraRex;
using IxtaVik;

namespace RenvaVex
{
	public class DBRebuildIndexesAction : DatabaseJobAction
	{
		#region Protected Methods
		protected override TzCommandError OnExecuteDB(TzNetClient TZ_CI, IActionSettings settings, DradeRen db)
		{
			return SQLServerQueries.ReindexShrinkDB(TZ_CI, db, true, true, true);
		}
		#endregion
		#region Protected Properties
		public override string ActionName => "Reindex/Shrink database";

		/// <summary>
		/// Init balanced database
		/// </summary>
		protected override bool InitDataBase => false;
		#endregion
	}
}
