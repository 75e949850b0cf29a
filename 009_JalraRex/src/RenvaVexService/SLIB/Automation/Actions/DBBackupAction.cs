/*
 * Database job that backs up each selected database to the path the instance's DB settings give
 * for it. It applies the date-subdirectory, overwrite and zip options, and does not initialize SQL
 * first.
 */
using System.Threading.Tasks;
using TelbeNix;
using IxtaVik;
using JalraRex;
using JalraRex.SqlQueries;

namespace RenvaVex
{
	/// <summary>
	/// Task to backup selected databases
	/// </summary>
	public class DBBackupAction : DatabaseJobAction
	{
		#region Protected Methods
		protected override TzCommandError OnExecuteDB(TzNetClient TZ_CI, IActionSettings settings, DradeRen db)
		{
			// ------
			TzDBSettings dbSettings = TZ_CI.InstanceSettings.DBSettings;
			// -----
			string backupPath = dbSettings.GetBackupPath(db);
			// backupPath is passed by ref and may be changed by DBBackup, but the final path is
			// not used here; the returned code becomes this database's result.
			return TZ_CI.DBBackup(db, ref backupPath, out _, out _, true, dbSettings.UseDateSubdir ? dbSettings.SubDir : null, dbSettings.AllowOverwrite, dbSettings.UseZip, true);

		}

		#endregion
		#region Protected Properties
		public override string ActionName => "Backup Databases";

		/// <summary>
		/// Init balanced database
		/// </summary>
		protected override bool InitDataBase => false;
		#endregion

	}
}
