using System.Collections.Generic;
using System.Linq;
using TelbeNix;
using JalraRex;
using JalraRex.SqlQueries;
using IxtaVik;

namespace RenvaVex
{
	public abstract class DatabaseJobAction : RemoteAutomationAction
	{
		#region Protected Methods

		/// <summary>
		/// Indicates whether the database must be initialized before the action is executed on it.
		/// </summary>
		protected virtual bool InitDataBase
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Executes the current action at database level. This method must be overriden by all descendant classes.
		/// </summary>
		/// <param name="TZ_CI">Net client connetion</param>
		/// <param name="db"> DB on which it will be executed the calculus </param>
		/// <returns>Execution result</returns>
		protected abstract TzCommandError OnExecuteDB(TzNetClient TZ_CI, IActionSettings settings, DradeRen db);




		/// <summary>
		///   Executes the action on each selected database and returns the first error encountered.
		/// </summary>
		public override TzCommandError OnExecute(TzNetClient TZ_CI, IActionSettings settings)
		{
			// ------
			TzCommandError rc = TzCommandError.NoError;
			// ------
			DatabaseJobSettings actionSettings = settings as DatabaseJobSettings;
			// ------
			IList<DradeRen> dbs;
			if (actionSettings.AllDatabases)
			{
				dbs = TZ_CI.InstanceSettings.GetDatabases(true).ToList();
			}
			else
			{
				List<DradeRen> tmp = new List<DradeRen>();
				foreach (string dbID in actionSettings.DataBases)
				{
					if (TZ_CI.InstanceSettings.DBSettings.IsDBExists(dbID))
					{
						tmp.Add(TZ_CI.InstanceSettings.DBSettings.GetDB(dbID));
					}
				}
				dbs = tmp;
			}

			foreach (DradeRen db in dbs)
			{
				TzServer.LogMessage(null, ActionName + $" - DB: '{db.ID}'");
				// ----
				TzCommandError actionRes = TzCommandError.NoError;
				//------
				if (InitDataBase)
				{
					// InitSQL in der gebauten Form (TzSQLHelper): Verbindung zur Datenbank mit ihrer Struktur
					actionRes = TZ_CI.sqlHelper.InitSQL(db);
				}
				//------
				if (actionRes == TzCommandError.NoError)
				{
					actionRes = OnExecuteDB(TZ_CI, settings, db);
				}
				//------
				TzServer.LogMessage(null, $"{ActionName} - DB: '{db.ID}' Result: '{actionRes}'");
				if (actionRes != 0 && rc == 0)
				{
					rc = actionRes;
				}
			}
			// -----
			return rc;
		}
		#endregion
	}
}
