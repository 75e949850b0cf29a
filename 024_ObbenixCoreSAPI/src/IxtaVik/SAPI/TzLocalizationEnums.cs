/*
 * Holds localization identifiers: a filter enum for the localization language table's id and name
 * columns, integer constants for common button captions, and TzLocTextEnum, whose members each
 * carry a TzLocalization attribute pairing a text id with English default text. The enum value
 * itself serves as a text id only where it matches the attribute's number, so reading the
 * attribute is the dependable way to get the id.
 */
using System;

namespace IxtaVik {
	#region TzLocLanguage.Filter ------------------------------------------
	[TzSetupTable(TzTable.LocLanguage)]
	public enum TzLocLanguageFilter {
		[TzField("locLanguageID", TzFieldType.Integer1m)]
		locLanguageID = 0,

		[TzField("name", TzFieldType.String, 1, 35)]
		name = 1,
	}
	#endregion
	#region Language Lists ------------------------------------------------
	/// <summary>
	/// Button caption ids are not consecutive: BTN_APPLY is 520006 but BTN_YES is 520094, so no id
	/// can be derived by offset from BTN_OK.
	/// </summary>
	public static class TzLocStrings {
		public const int BTN_OK = 520000;
		public const int BTN_CANCEL = 520001;
		public const int BTN_ABORT = 520002;
		public const int BTN_HELP = 520003;
		public const int BTN_FIND = 520004;
		public const int BTN_SAVE = 520005;
		public const int BTN_APPLY = 520006;
		public const int BTN_YES = 520094;
		public const int BTN_NO = 520095;
		public const int BTN_CREATE = 520129;
		public const int BTN_CLOSE = 520130;
		public const int BTN_SELECT = 520158;
	}
	#endregion
	#region TzLocTextEnumt ------------------------------------------
	public enum TzLocTextEnum {
		/// <summary>
		/// PROCESSING is 0 but its text id is 264044, and Time and Day, 1 and 2, likewise differ
		/// from 264042 and 264043; casting these values to an id would look up the wrong text, so
		/// the attribute's number is the one to use.
		/// </summary>
		[TzLocalization(264044, "Processing...")]
		PROCESSING = 0,
		[TzLocalization(264042, "Time")]
		Time = 1,
		[TzLocalization(264043, "Day")]
		Day = 2,



		/// <summary>
		/// Connect's value and text id are both 264000; values in this enum are spread over distant
		/// ranges, so code cannot treat it as contiguous or walk it by numeric range.
		/// </summary>
		[TzLocalization(264000, "Connect To Server")]
		Connect = 264000,
		[TzLocalization(264001, "Connection successfully")]
		ConnectOK = 264001,
		[TzLocalization(264002, "Get Instances")]
		GetInstances = 264002,
		[TzLocalization(264003, "Get Databases")]
		GetDatabases = 264003,
		[TzLocalization(264004, "Select Database To Backup")]
		SelectDatabaseToBackup = 264004,
		[TzLocalization(264005, "Select Database To Restore")]
		SelectDatabaseToRestore = 264005,
		[TzLocalization(264006, "Wrong Database Name")]
		WrongDBName = 264006,
		[TzLocalization(264007, "Create Database")]
		CreateDB = 264007,
		[TzLocalization(264008, "Create Database complite successfully")]
		CreateDBSuccess = 264008,
		[TzLocalization(264009, "Delete Database")]
		DeleteDB = 264009,
		[TzLocalization(264010, "Delete Database complite successfully")]
		DeleteDBSuccess = 264010,
		[TzLocalization(264011, "Backup Database")]
		BackupDB = 264011,
		[TzLocalization(264012, "Backup database complite successfully")]
		BackupDBSuccess = 264012,
		[TzLocalization(264013, "Restore Database")]
		RestoreDB = 264013,
		[TzLocalization(264014, "Restore Database complite successfully")]
		RestoreDBSuccess = 264014,
		[TzLocalization(264015, "Install Database")]
		InstallDB = 264015,
		[TzLocalization(264016, "Uninstall Database")]
		UninstallDB = 12640167,
		[TzLocalization(264017, "Database exist! Override ?")]
		DBExist = 264017,
		[TzLocalization(264018, "There are already database files with the same name exists in your SQL folder, they should be removed before installation. Remove them?")]
		DBFilesExist = 264018,
		[TzLocalization(264019, "Database SysFiles wrong")]
		DBSysFilesWrong = 264019,
		[TzLocalization(264020, "Can't locate Database Schema file")]
		DBSchemaFileNotExist = 264020,
		[TzLocalization(264021, "Can't locate Database Data file")]
		DBDataFileNotExist = 264021,
		[TzLocalization(264022, "Can't locate Database Backup file")]
		DBBackupFileNotExist = 264022,
		[TzLocalization(264024, "Select Database To Delete")]
		SelectDatabaseToDelete = 264024,
		[TzLocalization(264027, "Get SQL Server Memory Properties")]
		GetSQLServerMemory = 264027,
		[TzLocalization(264028, "Set SQL Server Memory Properties")]
		SetSQLServerMemory = 264028,
		[TzLocalization(264030, "Refresh SQL Servers")]
		RefreshSQLServers = 264030,
		[TzLocalization(264031, "Refresh SQL Databases")]
		RefreshSQLDatabases = 264031,



		/// <summary>
		/// This block mixes ids from different ranges, 302105 to 302109, then 260024, 260090 and
		/// 501011, so declaration order does not follow numeric order.
		/// </summary>
		[TzLocalization(302105, "Create Obbenix Instance")]
		CreateObbenixInstance = 302105,
		[TzLocalization(302107, "Remove Obbenix Instance")]
		RemoveObbenixInstance = 302107,
		[TzLocalization(302108, "Start Obbenix Instance")]
		StartObbenixInstance = 302108,
		[TzLocalization(302109, "Start Obbenix Instance")]
		StopObbenixInstance = 302109,
		[TzLocalization(260024, "Check Database")]
		CheckDB = 260024,
		[TzLocalization(260090, "Edit Obbenix Instance")]
		EditObbenixInstance = 260090,
		[TzLocalization(501011, "SQL Connection problem")]
		SQLConnectionProblem = 501011,
	}

	#endregion
}
