using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using Microsoft.Win32;

using IxtaVik;
using IxtaVik.Logging;

namespace JalraRex {
	public partial class TzNetClient : INetClient, IDisposable, IQueryManager, IDBInfo, IObbenixInstanceQueryManager, IDBQueryManager, IDBInfoProvider, IErrorManager {

		#region internal methods

		// bllSetServerSettings: nach TzNetClient.ServerSettings.cs verschoben (im Build, an dieses Schema angepasst)

		internal TzCommandError bllSetInstanceSettings() {
			const TzCommandError result = TzCommandError.None;
			var settingsRow = ds_in.Tables["Settings"].Rows[0];
			string instance = (string)settingsRow["instance"];
			string backupDBPath = (string)settingsRow["backupDBPath"];
			var instanceSettings = Server.Settings.GetInstanceByName(instance);
			if (instanceSettings != null) {
				instanceSettings.BackupDBPath = backupDBPath;
				ServiceLocator.SettingsProvider.SaveInstanceSettings(instanceSettings, OnServerSettingsChanged);
			}
			return result;
		}

		// bllSetPassword: nach TzNetClient.SysPassword.cs verschoben (im Build)

		// bllDBCreate: nach TzNetClient.DBCreate.cs verschoben (im Build)

		// bllDBBackupPrepare: nach TzNetClient.BackupPrepare.cs verschoben (im Build)

		// bllDBBackup: nach TzNetClient.DBBackupRestore.cs verschoben (im Build)

		// bllDBRestore: nach TzNetClient.DBBackupRestore.cs verschoben (im Build)

		// bllDBDelete: nach JalraRex/Server/TzNetClient.DBLists.cs verschoben (im Build)

		#endregion

	}

}
