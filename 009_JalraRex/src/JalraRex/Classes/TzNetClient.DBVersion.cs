using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Versionen einer Datenbank, aus TzNetClient.cs daneben hierher geteilt: die Prüfung der Datenbanken beim Start
	/// (CheckDatabase) liest damit die Version; der Rest jener Datei ist noch nicht im Build.
	/// </summary>
	public partial class TzNetClient
	{
		internal TzCommandError GetDBAndReportVersions(TzDBManager dbm, out TzVersion dbVersion, out TzVersion reportVersion) {
			dbVersion = new TzVersion();
			reportVersion = new TzVersion();
			dbm.CheckLicense = false;
			dbm.AutoResetCheckLicense = false;
			dbm.Table = TzTable.ztDBInfo;
			TzCommandError rslt;
			bool isExisting;

			rslt = dbm.dbCheckTableOnExisting(out isExisting);
			if (rslt != TzCommandError.ceNone) {
				return rslt;
			}

			if (!isExisting) {
				rslt = TzCommandError.ceSysTableNotExist;
				return rslt;
			}

			dbm.Table = TzTable.ztDBInfo;
			dbm.SelFlt = dbm.SelFlt.Empty | TzDBInfoFilter.DBVersion | TzDBInfoFilter.ReportVersion;
			TzDataTable table;
			rslt = dbm.dbSelect(out table);
			if (rslt != TzCommandError.ceNone) {
				return rslt;
			}

			TzDataRow row = table.Rows[0];
			dbVersion = new TzVersion(row[TzDBInfoFilter.DBVersion].StringValue);
			reportVersion = new TzVersion(row[TzDBInfoFilter.ReportVersion].StringValue);

			return rslt;
		}
	}
}
