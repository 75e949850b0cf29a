using System.Collections.Generic;
using System.Data;
using System.IO;
using IxtaVik;

namespace JalraRex {
	/// <summary>
	/// Protokolldateien des Servers für die Protokollseite von AlmeDex (026 ServerLogRetreiver: CMD_GLOBAL_GET_LOGS,
	/// _GET_LOG_ARCHIVES, _GET_LOG_CONTENT, CMD_GLOBAL_CLEAR_LOG), aus Classes/TzNetClient.cs hierher verschoben; der Rest
	/// jener Datei ist noch nicht im Build.
	/// </summary>
	public partial class TzNetClient {

		#region Log

		internal TzCommandError GetLogList() {
			DataTable list = new DataTable("Logs");
			list.Columns.Add("fileName");

			//log
			if (Directory.Exists(GetLogPath())) {
				foreach (var fndFile in Directory.GetFiles(GetLogPath(), "*.log")) {
					var logInfo = new LogInfo(fndFile);
					if (logInfo.IsArchive) {
						continue;
					}
					list.Rows.Add(fndFile);
				}
			}

			AddOutTable(list);

			return TzCommandError.ceNone;
		}

		internal TzCommandError GetLogArchives() {
			TzCommandError rslt = CheckInputValues(ds_in, "Logs", 1, new TzParameter("fileName", typeof(string)));
			if (rslt != TzCommandError.ceNone) {
				return rslt;
			}

			string fileName = ds_in.Tables["Logs"].Rows[0]["fileName"].ToString();
			DataTable list = new DataTable("Logs");
			list.Columns.Add("fileName");

			if (Directory.Exists(GetLogArchivePath())) {
				string prefix = Path.GetFileNameWithoutExtension(fileName) + "-";
				foreach (var fndFile in Directory.GetFiles(GetLogArchivePath())) {
					string fndName = Path.GetFileName(fndFile);
					if (fndName.StartsWith(prefix)) {
						list.Rows.Add(fndName);
					}
				}
			}

			AddOutTable(list);

			return TzCommandError.ceNone;
		}

		internal TzCommandError GetLogContent() {
			TzCommandError rslt = CheckInputValues(ds_in, "Logs", 1, new TzParameter("fileName", typeof(string)));
			if (rslt != TzCommandError.ceNone) {
				return rslt;
			}

			string fileName = ds_in.Tables["Logs"].Rows[0]["fileName"].ToString();
			DataTable dt = new DataTable("Logs");
			dt.Columns.Add("content");
			string logFileName = Path.GetFileName(fileName);
			string path =
				new LogInfo(fileName).IsArchive ?
				Path.Combine(GetLogArchivePath(), logFileName) :
				Path.Combine(GetLogPath(), logFileName);
			dt.Rows.Add(File.ReadAllText(path));
			AddOutTable(dt);
			return TzCommandError.ceNone;
		}

		internal TzCommandError ClearLog() {
			TzCommandError rslt = CheckInputValues(ds_in, "Logs", 1, new TzParameter("fileName", typeof(string)));
			if (rslt != TzCommandError.ceNone) {
				return rslt;
			}

			string fileName = ds_in.Tables["Logs"].Rows[0]["fileName"].ToString();
			var logInfo = new LogInfo(fileName);
			List<string> fileList = new List<string>();
			string path = Path.Combine(GetLogPath(), Path.GetFileName(logInfo.LogName + Path.GetExtension(fileName)));
			fileList.Add(path);
			if (Directory.Exists(GetLogArchivePath())) {
				string prefix = Path.GetFileNameWithoutExtension(fileName) + "-";
				foreach (var fndFile in Directory.GetFiles(GetLogArchivePath())) {
					string fndName = Path.GetFileName(fndFile);
					if (fndName.StartsWith(prefix)) {
						fileList.Add(fndFile);
					}
				}
			}

			foreach (var item in fileList) {
				if (File.Exists(item)) {
					TzUtils.DeleteFile(item);
				}
			}

			if (!File.Exists(path)) {
				File.Create(path).Close();
			}

			return TzCommandError.ceNone;
		}

		#endregion

		private string GetLogPath() {
			return TzTypesSettings.LogDirectory;
		}

		private string GetLogArchivePath() {
			return Path.Combine(TzTypesSettings.LogDirectory, "Archives");
		}
	}
}
