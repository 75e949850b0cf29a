using System;

namespace IxtaVik
{
	public enum TzCommand : ushort
	{
		///<summary>Error</summary>		
		[TzCommand(TzCommand.CMD_ERROR)]
		[TzLocalization(506015, "Error")]
		CMD_ERROR = 0x00,
		CMD_NULL = CMD_ERROR,
		NoCommand = CMD_ERROR,
		None = CMD_ERROR,
		Noop = CMD_ERROR,
		Nop = CMD_ERROR,
		OK = CMD_ERROR,

		///<summary>General system message</summary>		
		[TzCommand(TzCommand.CMD_SYSTEM_MESSAGE)]
		[TzLocalization(506016, "System Message")]
		CMD_SYSTEM_MESSAGE = 0x01,
		Message = CMD_SYSTEM_MESSAGE,

		///<summary>SAR database updated</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_SAR_UPDATED)]
		[TzLocalization(506241, "SAR updated")]
		CMD_SYSTEM_SAR_UPDATED = 0x02,

		///<summary>License updated</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_LICENSE_UPDATED)]
		[TzLocalization(506242, "License updated")]
		CMD_SYSTEM_LICENSE_UPDATED = 0x03,

		///<summary>Obbenix server was started</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_SERVER_STARTED)]
		[TzLocalization(506277, "Server Started")]
		CMD_SYSTEM_SERVER_STARTED = 0x04,

		///<summary>Obbenix server was stoped</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_SERVER_STOPED)]
		[TzLocalization(506278, "Server Stoped")]
		CMD_SYSTEM_SERVER_STOPED = 0x05,

		///<summary>Get Service state</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_SERVER_STATE_GET)]
		[TzLocalization(506279, "Get server state")]
		CMD_SYSTEM_SERVER_STATE_GET = 0x06,

		///<summary>Set service state</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_SERVER_STATE_SET)]
		[TzLocalization(506280, "Set server state")]
		CMD_SYSTEM_SERVER_STATE_SET = 0x07,

		///<summary>Global clients updated</summary>
		[TzModifyCommand(TzCommand.CMD_SYSTEM_GLOBAL_CLIENTS_UPDATED, TzAccessArea.NONE, TzAccessMethod.NONE, false, true)]
		[TzLocalization(506281, "Global clients updated")]
		CMD_SYSTEM_GLOBAL_CLIENTS_UPDATED = 0x08,
		SYS_GLOBAL_CLIENTLIST = CMD_SYSTEM_GLOBAL_CLIENTS_UPDATED,

		/// <summary>
		/// Execute plugin method. 
		/// Input:
		///   Plugin name: The name of the plugin as described in its manifest
		///   Method name: The name of the method to execute
		///   Parameters set: The names of paramters for the method. If this is empty the default parameters (and types) will be used
		///   Optional: Use this to set on if the method call is optional
		/// </summary>
		[TzCommand(TzCommand.CMD_PLUGIN)]
		[TzLocalization("Execute plugin method")]
		CMD_PLUGIN = 0x09,

		///<summary>Send command to local agent</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_COMMAND)]
		[TzLocalization(506322, "Send system command to agent")]
		CMD_SYSTEM_COMMAND = 0x0A,
		FenvaVikCommand = CMD_SYSTEM_COMMAND,

		///<summary>Check Database</summary>						
		[TzCommand(TzCommand.CMD_SYSTEM_CHECK_DB, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506323, "Check Database")]
		CMD_SYSTEM_CHECK_DB = 0x0B,
		CheckDatabase = CMD_SYSTEM_CHECK_DB,

		///<summary>Database script executed</summary>						
		[TzCommand(TzCommand.CMD_SYSTEM_SCRIPT_EXECUTED, TzAccessArea.NONE, TzAccessMethod.NONE, false, true, false, false)]
		[TzLocalization(506329, "Database script executed")]
		CMD_SYSTEM_SCRIPT_EXECUTED = 0x11,

		///<summary>Get list of SQL instances</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_GET_SQL_INSTANCES, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506330, "Get SQL Instances")]
		CMD_SYSTEM_GET_SQL_INSTANCES = 0x12,

		///<summary>Get list of databases on a SQL instance</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_GET_SQL_DATABASES, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506331, "Get SQL Databases")]
		CMD_SYSTEM_GET_SQL_DATABASES = 0x13,
		ListDatabases = CMD_SYSTEM_GET_SQL_DATABASES,

		///<summary>Get server settings</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_GET_SERVER_SETTINGS, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506332, "Get Server Settings")]
		CMD_SYSTEM_GET_SERVER_SETTINGS = 0x14,

		///<summary>Set server settings</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_SET_SERVER_SETTINGS, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506333, "Set Server Settings")]
		CMD_SYSTEM_SET_SERVER_SETTINGS = 0x15,
		SaveGlobalSettings = CMD_SYSTEM_SET_SERVER_SETTINGS,

		///<summary>Create SQL database. Input: DB Name, DB charset, DB Recovery mode</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_DB_CREATE, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506334, "Create Database")]
		CMD_SYSTEM_DB_CREATE = 0x16,
		CreateDB = CMD_SYSTEM_DB_CREATE,

		///<summary>Backup SQL database. Input: DB Name, DB Backkup file name. Backup SQL database. Input: DB Name, DB Backkup file name</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_DB_BACKUP, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506335, "Backup Database")]
		CMD_SYSTEM_DB_BACKUP = 0x17,
		BackupDB = CMD_SYSTEM_DB_BACKUP,
		Database_Backup = CMD_SYSTEM_DB_BACKUP,

		///<summary>Restore SQL database</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_DB_RESTORE, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506336, "Restore Database")]
		CMD_SYSTEM_DB_RESTORE = 0x18,
		Restore = CMD_SYSTEM_DB_RESTORE,
		RestoreServerDB = CMD_SYSTEM_DB_RESTORE,

		///<summary>Delete SQL database</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_DB_DELETE, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506337, "Delete Database")]
		CMD_SYSTEM_DB_DELETE = 0x19,

		///<summary>get SQL memory usage and limit</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_GET_SQL_MEMORY)]
		[TzLocalization(506338, "Get SQL Memory")]
		CMD_SYSTEM_GET_SQL_MEMORY = 0x1a,
		SQLSERVERUSAGE = CMD_SYSTEM_GET_SQL_MEMORY,

		///<summary>set SQL memory limit</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_SET_SQL_MEMORY)]
		[TzLocalization(506339, "Get SQL Memory")]
		CMD_SYSTEM_SET_SQL_MEMORY = 0x1b,

		///<summary>Get users connected to the server</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_GET_OBBENIX_USERS, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506340, "Get Obbenix Users")]
		CMD_SYSTEM_GET_OBBENIX_USERS = 0x1C,
		GetConnectedUsers = CMD_SYSTEM_GET_OBBENIX_USERS,

		///<summary>Send a message to Clients. Input: header, message, duration</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_SEND_MESSAGE_TO_USERS)]
		[TzLocalization(506341, "Send Message To Users")]
		CMD_SYSTEM_SEND_MESSAGE_TO_USERS = 0x1D,
		SendMessage = CMD_SYSTEM_SEND_MESSAGE_TO_USERS,

		///<summary>Send kick message Clients. Input: UserID, ClientIP</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_KICK_USERS)]
		[TzLocalization(506342, "Kick Users")]
		CMD_SYSTEM_KICK_USERS = 0x1E,
		Kick = CMD_SYSTEM_KICK_USERS,
		KickUser = CMD_SYSTEM_KICK_USERS,

		///<summary>Execute SQL Query</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_EXECUTE_SQL_QUERY, TzAccessArea.NONE, TzAccessMethod.NONE, false, true, false, false)]
		[TzLocalization(506346, "Execute SQL Query")]
		CMD_SYSTEM_EXECUTE_SQL_QUERY = 0x1F,
		ExecuteSqlQuery = CMD_SYSTEM_EXECUTE_SQL_QUERY,
		SelectData = CMD_SYSTEM_EXECUTE_SQL_QUERY,
		TableQuery = CMD_SYSTEM_EXECUTE_SQL_QUERY,

		///<summary>Initiate SSL encryption on the server</summary>   
		[TzCommand(TzCommand.CMD_SYSTEM_SSL_INIT)]
		[TzLocalization(506362, "SSL Init")]
		CMD_SYSTEM_SSL_INIT = 0x20,
		CMD_SYSTEM_INIT_SSL = CMD_SYSTEM_SSL_INIT,
		InitSSL = CMD_SYSTEM_SSL_INIT,
		SSLReq = CMD_SYSTEM_SSL_INIT,
		StartSSL = CMD_SYSTEM_SSL_INIT,

		///<summary>Destroy SSL encryption on the server</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_SSL_DONE)]
		[TzLocalization(506363, "SSL Done")]
		CMD_SYSTEM_SSL_DONE = 0x21,
		StopSSL = CMD_SYSTEM_SSL_DONE,

		///<summary>Check network status on server</summary>						
		[TzCommand(TzCommand.CMD_SYSTEM_CHECK_NETWORK, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506364, "Check Network")]
		CMD_SYSTEM_CHECK_NETWORK = 0x22,
		CheckNetworkNS = CMD_SYSTEM_CHECK_NETWORK,

		///<summary>Transaction templates updated</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_TEMPLATES_UPDATED, TzAccessArea.NONE, TzAccessMethod.NONE, false, true, false, false)]
		[TzLocalization(506368, "Transaction Templates updated")]
		CMD_SYSTEM_TEMPLATES_UPDATED = 0x23,

		///<summary>Set system login password</summary>						
		[TzCommand(TzCommand.CMD_SYSTEM_SET_PASSWORD)]
		[TzLocalization(506383, "Set System Login Password")]
		CMD_SYSTEM_SET_PASSWORD = 0x24,
		UpdateSysPassword = CMD_SYSTEM_SET_PASSWORD,

		[TzCommand(TzCommand.CMD_TEST, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		CMD_TEST = 0x25,

		///<summary>Get error log from server</summary>						
		[TzCommand(TzCommand.CMD_SYSTEM_VIEW_SERVER_ERROR_LOG, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506404, "View Server Error Log")]
		CMD_SYSTEM_VIEW_SERVER_ERROR_LOG = 0x26,
		GetErrorLog = CMD_SYSTEM_VIEW_SERVER_ERROR_LOG,

		///<summary>Clear error log on server</summary>						
		[TzCommand(TzCommand.CMD_SYSTEM_CLEAR_SERVER_ERROR_LOG, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506405, "Clear Server Error Log")]
		CMD_SYSTEM_CLEAR_SERVER_ERROR_LOG = 0x27,
		ClearErrorLog = CMD_SYSTEM_CLEAR_SERVER_ERROR_LOG,

		///<summary>Get Comand log from server</summary>						
		[TzCommand(TzCommand.CMD_SYSTEM_VIEW_SERVER_LOG, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506410, "View Server Command Log")]
		CMD_SYSTEM_VIEW_SERVER_LOG = 0x28,
		GetCommandLog = CMD_SYSTEM_VIEW_SERVER_LOG,
		ObbenixInstanceServiceRequest = CMD_SYSTEM_VIEW_SERVER_LOG,

		///<summary>Clear Command log on server</summary>						
		[TzCommand(TzCommand.CMD_SYSTEM_CLEAR_SERVER_LOG, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506411, "Clear Server Command Log")]
		CMD_SYSTEM_CLEAR_SERVER_LOG = 0x29,
		ClearCommandLog = CMD_SYSTEM_CLEAR_SERVER_LOG,

		///<summary>Set server mode (Licensed/Demo)</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_SET_SERVER_MODE, TzAccessArea.SWITCH_DEMO, TzAccessMethod.ALLOWED, false, false, false, false)]
		[TzLocalization(506412, "Set Server Licensed/Demo Mode")]
		CMD_SYSTEM_SET_SERVER_MODE = 0x2A,

		///<summary>Send login status to partners</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_LOGIN_STATUS, TzAccessArea.SYSTEM, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506413, "Send login status")]
		CMD_SYSTEM_LOGIN_STATUS = 0x2B,
		GetLoginInfo = CMD_SYSTEM_LOGIN_STATUS,

		///<summary>Install new version</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_OBBENIX_UPDATE_INSTALL, TzAccessArea.SYSTEM, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization("Install new obbenix version")]
		CMD_SYSTEM_OBBENIX_UPDATE_INSTALL = 0x2C,

		///<summary>Add new Obbenix Server Instance</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_NEW_OBBENIX_INSTANCE, TzAccessArea.SYSTEM, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506417, "New Obbenix Server Instance")]
		CMD_SYSTEM_NEW_OBBENIX_INSTANCE = 0x2D,

		///<summary>Remove Obbenix Server Instance</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_REMOVE_OBBENIX_INSTANCE, TzAccessArea.SYSTEM, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506418, "Remove Obbenix Server Instance")]
		CMD_SYSTEM_REMOVE_OBBENIX_INSTANCE = 0x2E,

		///<summary>Start Obbenix Server Instance</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_START_OBBENIX_INSTANCE, TzAccessArea.SYSTEM, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506419, "Start Obbenix Server Instance")]
		CMD_SYSTEM_START_OBBENIX_INSTANCE = 0x2F,

		///<summary>Stop Obbenix Server Instance</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_STOP_OBBENIX_INSTANCE, TzAccessArea.SYSTEM, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506420, "Stop Obbenix Server Instance")]
		CMD_SYSTEM_STOP_OBBENIX_INSTANCE = 0x30,

		///<summary>Edit Obbenix Server Instance</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_EDIT_OBBENIX_INSTANCE, TzAccessArea.SYSTEM, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506422, "Edit Obbenix Server Instance")]
		CMD_SYSTEM_EDIT_OBBENIX_INSTANCE = 0x31,
		ObbenixModify = CMD_SYSTEM_EDIT_OBBENIX_INSTANCE,

		///<summary>Set Instance Settings</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_SET_INSTANCE_SETTINGS, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506424, "Set Instance Settings")]
		CMD_SYSTEM_SET_INSTANCE_SETTINGS = 0x32,

		///<summary>Get Obbenix Instances</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_GET_OBBENIX_INSTANCES, TzAccessArea.SYSTEM, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506425, "Get Obbenix Instances")]
		CMD_SYSTEM_GET_OBBENIX_INSTANCES = 0x33,

		///<summary>Open Obbenix Log Directory</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_VIEW_SERVER_LOG_DIR, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506431, "View Server Log Directory")]
		CMD_SYSTEM_VIEW_SERVER_LOG_DIR = 0x34,
		GetLogDirectory = CMD_SYSTEM_VIEW_SERVER_LOG_DIR,

		///<summary>Choose conflict resolution for user import </summary>
		[TzCommand(TzCommand.CMD_CONFIRM_IMPORT, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506443, "User import confirmation")]
		CMD_CONFIRM_IMPORT = 0x35,
		ImportConfirmation = CMD_CONFIRM_IMPORT,

		///<summary>Set Archive Path</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_SET_ARCHIVE_PATH, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506447, "Set Archive Path")]
		CMD_SYSTEM_SET_ARCHIVE_PATH = 0x36,
		SetArchivePath = CMD_SYSTEM_SET_ARCHIVE_PATH,

		///<summary>Get DB backup information </summary>
		[TzCommand(TzCommand.CMD_SYSTEM_DB_BACKUP_PREPARE)]
		[TzLocalization(506451, "Backup Database Prepare")]
		CMD_SYSTEM_DB_BACKUP_PREPARE = 0x37,
		// 026 TzFormDBBackup: Settings (instance, database) hin, Settings.withDocs zurück
		GetDBInformation = CMD_SYSTEM_DB_BACKUP_PREPARE,

		[TzCommand(TzCommand.CMD_SYSTEM_QUERY_PROCESSING, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506469, "Query processing")]
		CMD_SYSTEM_QUERY_PROCESSING = 0x38,
		DBOperation = CMD_SYSTEM_QUERY_PROCESSING,
		GetProgressInfo = CMD_SYSTEM_QUERY_PROCESSING,
		QueryProgressInfo = CMD_SYSTEM_QUERY_PROCESSING,
		ServerProgress = CMD_SYSTEM_QUERY_PROCESSING,

		[TzCommand(TzCommand.CMD_SYSTEM_QUERY_CONFIRMED, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506470, "Query processing confirmed")]
		CMD_SYSTEM_QUERY_CONFIRMED = 0x39,

		///<summary>Check obbenix server instance name</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_CHECK_OBBENIX_INSTANCE_NAME, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506471, "Check Obbenix Server Instance Name")]
		CMD_SYSTEM_CHECK_OBBENIX_INSTANCE_NAME = 0x3A,

		///<summary>Get database information </summary>
		[TzCommand(TzCommand.CMD_SYSTEM_DB_INFO, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506523, "Get database info")]
		CMD_SYSTEM_DB_INFO = 0x3B,

		///<summary>Reindex/Shrink SQL database. Input: DB Name </summary>
		[TzCommand(TzCommand.CMD_SYSTEM_REINDEX_SHRINK_DB, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506524, "Reindex/Shrink database")]
		CMD_SYSTEM_REINDEX_SHRINK_DB = 0x3C,

		///<summary>Init client database migration</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_DB_MIGRATION_INIT, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506525, "Init client database migration")]
		CMD_SYSTEM_DB_MIGRATION_INIT = 0x3D,
		// 013 TzFormMain.Migrate: Mandanten (Client) und Datenbankeinstellungen (DB) für TzFormDBClientMigration
		GetCDInstances = CMD_SYSTEM_DB_MIGRATION_INIT,

		///<summary>Client database migration</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_DB_MIGRATION, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506526, "Client database migration")]
		CMD_SYSTEM_DB_MIGRATION = 0x3E,
		// 013 TzFormDBClientMigration: einen Mandanten in die Zieldatenbank migrieren (clientGUID, dbSettings, isNew)
		ClientMigrateDBBegin = CMD_SYSTEM_DB_MIGRATION,

		///<summary>Check if a client database is on a SQL instance and return the instance if exists</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_CHECK_SQL_INSTANCE)]
		[TzLocalization(506527, "Check SQL Instance")]
		CMD_SYSTEM_CHECK_SQL_INSTANCE = 0x3F,
		CheckSqlInstance = CMD_SYSTEM_CHECK_SQL_INSTANCE,

		///<summary>Get database clients </summary>
		[TzCommand(TzCommand.CMD_SYSTEM_DB_CLIENTS, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506528, "Get database clients")]
		CMD_SYSTEM_DB_CLIENTS = 0x40,
		BrowseDatabase = CMD_SYSTEM_DB_CLIENTS,

		///<summary>Get database users </summary>
		[TzCommand(TzCommand.CMD_SYSTEM_DB_USERS, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506529, "Get database users")]
		CMD_SYSTEM_DB_USERS = 0x41,

		///<summary>Backup SQL database prepare. Input: DB Names. Output: Errors</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_DB_BACKUP_BATCH, TzAccessArea.DB_BACKUP, TzAccessMethod.ALLOWED, false, false, false, false)]
		[TzLocalization(506530, "Backup Database(s)")]
		CMD_SYSTEM_DB_BACKUP_BATCH = 0x42,
		DBBackupBatch = CMD_SYSTEM_DB_BACKUP_BATCH,

		///<summary>Restore SQL database prepare. Input: Backup file path. Output: DB Backup Information</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_DB_RESTORE_BATCH_PREPARE, TzAccessArea.DB_RESTORE, TzAccessMethod.ALLOWED, false, false, false, false)]
		[TzLocalization(506532, "Prepare to restore database(s)")]
		CMD_SYSTEM_DB_RESTORE_BATCH_PREPARE = 0x44,///<summary>Restore SQL database. Input: Backup file path</summary>
		// Name des Agenten (TzRestoreDBControl): Sicherungen je Datenbank abfragen (Ausgabe: DB, dbSettings)
		GetRestoreServers = CMD_SYSTEM_DB_RESTORE_BATCH_PREPARE,
		[TzCommand(TzCommand.CMD_SYSTEM_DB_RESTORE_BATCH, TzAccessArea.DB_RESTORE, TzAccessMethod.ALLOWED, false, false, false, false)]
		[TzLocalization(506533, "Restore Database(s)")]
		CMD_SYSTEM_DB_RESTORE_BATCH = 0x45,

		///<summary>Server settings changed </summary>
		[TzCommand(TzCommand.CMD_SYSTEM_SERVER_SETTINGS_CHANGED, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506537, "Server settings changed")]
		CMD_SYSTEM_SERVER_SETTINGS_CHANGED = 0x46,
		Reload = CMD_SYSTEM_SERVER_SETTINGS_CHANGED,

		///<summary>Check connection to database on server</summary>				
		[TzCommand(TzCommand.CMD_SYSTEM_CHECK_CONNECTION_DB)]
		[TzLocalization(506538, "Check connection to Database")]
		CMD_SYSTEM_CHECK_CONNECTION_DB = 0x47,

		///<summary>Plugin communication</summary>
		[TzCommand(TzCommand.CMD_CLIENT_COMMUNICATION, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization("Client service communication request")]
		CMD_CLIENT_COMMUNICATION = 0x48,

		///<summary>Inform client user online connection status</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_INFORM_ONLINE_STATUS)]
		[TzLocalization("Inform online status")]
		CMD_SYSTEM_INFORM_ONLINE_STATUS = 0x49,

		///<summary>Inform client user DMS document's pending state changed</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_CLIENT_DMS_PENDING, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization("Client dms document's pending state changed notification")]
		CMD_SYSTEM_CLIENT_DMS_PENDING = 0x4A,
		AnnounceClientPendingInfo = CMD_SYSTEM_CLIENT_DMS_PENDING,

		///<summary>Clear client cache</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_CLIENT_CLEAR_CACHE, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization("Clear client cache")]
		CMD_SYSTEM_CLIENT_CLEAR_CACHE = 0x4B,

		///<summary>Init Server Instance</summary>
		[TzCommand(TzCommand.CMD_SYSTEM_INIT_SERVER_INSTANCE, TzAccessArea.NONE, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506534, "Init Server Instance")]
		CMD_SYSTEM_INIT_SERVER_INSTANCE = 0x62,

		///<summary>Lock command</summary>		
		[TzCommand(TzCommand.CMD_LOCKED_COMMAND)]
		[TzLocalization(506518, "Locked command")]
		CMD_LOCKED_COMMAND = 0x63,
		CommandLocked = CMD_LOCKED_COMMAND,

		///<summary>Test command</summary>						
		[TzCommand(TzCommand.CMD_SLEEP)]
		CMD_SLEEP = 0x64,
		ServerSleep = CMD_SLEEP,

		///<summary>Logs in a client</summary>						
		[TzModifyCommand(TzCommand.CMD_GLOBAL_LOGIN, TzAccessArea.SYSTEM, TzAccessMethod.SELECT, false, false)]
		[TzLocalization(506000, "Login")]
		CMD_GLOBAL_LOGIN = 0x65,
		Login = CMD_GLOBAL_LOGIN,
		ServerLogin = CMD_GLOBAL_LOGIN,
		SessionOpen = CMD_GLOBAL_LOGIN,
		cGlobalLogin = CMD_GLOBAL_LOGIN,

		///<summary>Logs out a client</summary>						
		[TzModifyCommand(TzCommand.CMD_GLOBAL_LOGOUT, TzAccessArea.SYSTEM, TzAccessMethod.SELECT, false, false)]
		[TzLocalization(506001, "Logout")]
		CMD_GLOBAL_LOGOUT = 0x66,
		CMD_LOGOUT = CMD_GLOBAL_LOGOUT,
		Logoff = CMD_GLOBAL_LOGOUT,
		ServerLogout = CMD_GLOBAL_LOGOUT,
		SessionClose = CMD_GLOBAL_LOGOUT,

		///<summary>Returns global clients, user name, etc. (set of GlobalClient objects).</summary>		
		[TzCommand(TzCommand.CMD_GLOBAL_CLIENTS_GET, TzAccessArea.SYSTEM, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506002, "Get global options")]
		CMD_GLOBAL_CLIENTS_GET = 0x67,
		// 024 TzClientManager.LoadClients (LoadGlobalClients) liest damit Mandanten, Geschäftsjahre, MWST-Perioden und den offenen Mandanten (Tabelle Current)
		C_READ_A_CLIENT_LIST = CMD_GLOBAL_CLIENTS_GET,

		///<summary>Sets current client (struct GlobalClient).</summary>		
		[TzModifyCommand(TzCommand.CMD_GLOBAL_CLIENT_SET, TzAccessArea.SYSTEM, TzAccessMethod.NONE, false, false)]
		[TzLocalization(506003, "Set global client")]
		CMD_GLOBAL_CLIENT_SET = 0x68,
		C_APPLY_CLIENT = CMD_GLOBAL_CLIENT_SET,
		SetGlobalClient = CMD_GLOBAL_CLIENT_SET,

		///<summary>Sets current fiscal year. ME client sends fiscal year FID only.</summary>		
		[TzModifyCommand(TzCommand.CMD_GLOBAL_FISCALYEAR_SET, TzAccessArea.SYSTEM, TzAccessMethod.NONE, false, true)]
		[TzLocalization(506004, "Set global fiscal year")]
		CMD_GLOBAL_FISCALYEAR_SET = 0x69,
		C_APPLY_FISCAL_YEAR = CMD_GLOBAL_FISCALYEAR_SET,
		SetGlobalFiscalYear = CMD_GLOBAL_FISCALYEAR_SET,

		///<summary>Sets current VAT period</summary>		
		[TzModifyCommand(TzCommand.CMD_GLOBAL_VATPERIOD_SET, TzAccessArea.SYSTEM, TzAccessMethod.NONE, false, true)]
		[TzLocalization(506005, "Set global VAT Period")]
		CMD_GLOBAL_VATPERIOD_SET = 0x6A,
		C_APPLY_VAT_PERIOD = CMD_GLOBAL_VATPERIOD_SET,
		SetGlobalVATPeriod = CMD_GLOBAL_VATPERIOD_SET,

		///<summary>Gets SAR (arrays and counters).</summary>		
		[TzCommand(TzCommand.CMD_GLOBAL_SAR_GET, TzAccessArea.GROUP_ACCOUNTS, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506013, "Get SAR")]
		CMD_GLOBAL_SAR_GET = 0x6B,

		///<summary>Sets current SAR (TzAccessMask).</summary>		
		[TzCommand(TzCommand.CMD_GLOBAL_SAR_SET, TzAccessArea.GROUP_ACCOUNTS, TzAccessMethod.UPDATE, false, false, true, false)]
		[TzLocalization(506014, "Set SAR")]
		CMD_GLOBAL_SAR_SET = 0x6C,
		// Rechtemaske der Gruppen (026 UserGroupsListControl, TzFormRights): Gruppe mit ihren Rechten lesen und die Rechte speichern
		GetUserGroupData = CMD_GLOBAL_SAR_GET,
		SET_GROUP_RIGHTS = CMD_GLOBAL_SAR_SET,

		///<summary>Restarts the communication with the given client</summary>		
		[TzModifyCommand(TzCommand.CMD_GLOBAL_RECONNECT, TzAccessArea.SYSTEM, TzAccessMethod.SELECT, false, false)]
		[TzLocalization(506312, "Reconnect to server")]
		CMD_GLOBAL_RECONNECT = 0x6D,
		AutoReconnect = CMD_GLOBAL_RECONNECT,
		ReconnectRequest = CMD_GLOBAL_RECONNECT,

		///<summary>Generate passkey</summary>
		[TzCommand(TzCommand.CMD_GLOBAL_GENERATE_PASSKEY, TzAccessArea.SYSTEM, TzAccessMethod.SELECT)]
		[TzLocalization(506384, "Generate Passkey")]
		CMD_GLOBAL_GENERATE_PASSKEY = 0x6E,

		///<summary>Initialize client data</summary>
		[TzCommand(TzCommand.CMD_GLOBAL_INIT_NETCLIENT, TzAccessArea.SYSTEM, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506453, "Init Client Data")]
		CMD_GLOBAL_INIT_NETCLIENT = 0x6F,
		GET_CLIENTS_AND_OTHER_DATA = CMD_GLOBAL_INIT_NETCLIENT,
		InitTableCache = CMD_GLOBAL_INIT_NETCLIENT,

		///<summary>Get certificates list</summary>
		[TzCommand(TzCommand.CMD_GLOBAL_GET_CERTIFICATES, TzAccessArea.SYSTEM, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506455, "Get Certificates")]
		CMD_GLOBAL_GET_CERTIFICATES = 0x70,
		GetWSCertificates = CMD_GLOBAL_GET_CERTIFICATES,

		///<summary>Set server certificate</summary>
		[TzCommand(TzCommand.CMD_GLOBAL_SET_CERTIFICATE, TzAccessArea.SYSTEM, TzAccessMethod.UPDATE, false, false, false, false)]
		[TzLocalization(506456, "Set Server Certificate")]
		CMD_GLOBAL_SET_CERTIFICATE = 0x71,
		SetWSCertificateSettings = CMD_GLOBAL_SET_CERTIFICATE,

		///<summary>Get certificate</summary>
		[TzCommand(TzCommand.CMD_GLOBAL_GET_CERTIFICATE, TzAccessArea.SYSTEM, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506457, "Get Server Certificate")]
		CMD_GLOBAL_GET_CERTIFICATE = 0x72,
		GetWSCertificateSettings = CMD_GLOBAL_GET_CERTIFICATE,

		///<summary>Import certificate file</summary>
		[TzCommand(TzCommand.CMD_GLOBAL_IMPORT_CERTIFICATE, TzAccessArea.SYSTEM, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506458, "Import Server Certificate")]
		CMD_GLOBAL_IMPORT_CERTIFICATE = 0x73,
		SetWSCertificate = CMD_GLOBAL_IMPORT_CERTIFICATE,

		///<summary>Get server logs list</summary>
		[TzCommand(TzCommand.CMD_GLOBAL_GET_LOGS, TzAccessArea.SYSTEM, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506459, "Get server logs List")]
		CMD_GLOBAL_GET_LOGS = 0x74,
		GET_LOGS = CMD_GLOBAL_GET_LOGS,

		///<summary>Get archived logs</summary>
		[TzCommand(TzCommand.CMD_GLOBAL_GET_LOG_ARCHIVES, TzAccessArea.SYSTEM, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506460, "Get archived logs")]
		CMD_GLOBAL_GET_LOG_ARCHIVES = 0x75,
		GET_LOG_ARCHIVES = CMD_GLOBAL_GET_LOG_ARCHIVES,

		///<summary>Get log content from passed date and time</summary>
		[TzCommand(TzCommand.CMD_GLOBAL_GET_LOG_CONTENT, TzAccessArea.SYSTEM, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506461, "Get log content")]
		CMD_GLOBAL_GET_LOG_CONTENT = 0x76,
		GET_LOG_TEXT = CMD_GLOBAL_GET_LOG_CONTENT,

		///<summary>Clear log by passed date</summary>
		[TzCommand(TzCommand.CMD_GLOBAL_CLEAR_LOG, TzAccessArea.SYSTEM, TzAccessMethod.DELETE, false, false, false, false)]
		[TzLocalization(506462, "Clear log")]
		CMD_GLOBAL_CLEAR_LOG = 0x77,
		CLEAR_LOG = CMD_GLOBAL_CLEAR_LOG,

		///<summary>Get server REST certificate</summary>
		[TzCommand(TzCommand.CMD_GLOBAL_GET_REST_CERTIFICATE, TzAccessArea.SYSTEM, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506535, "Get REST Server Certificate")]
		CMD_GLOBAL_GET_REST_CERTIFICATE = 0x78,
		GetRestCertificateSettings = CMD_GLOBAL_GET_REST_CERTIFICATE,

		///<summary>Set server REST certificate</summary>
		[TzCommand(TzCommand.CMD_GLOBAL_SET_REST_CERTIFICATE, TzAccessArea.SYSTEM, TzAccessMethod.UPDATE, false, false, false, false)]
		[TzLocalization(506536, "Set REST Server Certificate")]
		CMD_GLOBAL_SET_REST_CERTIFICATE = 0x79,
		SetRestCertificateSettings = CMD_GLOBAL_SET_REST_CERTIFICATE,

		///<summary>Save user config</summary>		
		[TzModifyCommand(TzCommand.CMD_GLOBAL_USER_CONFIG_SAVE, TzAccessArea.SYSTEM, TzAccessMethod.NONE, false, true)]
		[TzLocalization(506545, "Save user config")]
		CMD_GLOBAL_USER_CONFIG_SAVE = 0x7A,

		///<summary>Get version list</summary>
		[TzCommand(TzCommand.CMD_UPDATE_MANAGER_GET_VERSION_LIST, TzAccessArea.SYSTEM, TzAccessMethod.SELECT)]
		[TzLocalization(506426, "Get version list")]
		CMD_UPDATE_MANAGER_GET_VERSION_LIST = 0xCC,
		EnumUpdatesVersions = CMD_UPDATE_MANAGER_GET_VERSION_LIST,

		///<summary>Get setup file</summary>
		[TzCommand(TzCommand.CMD_UPDATE_MANAGER_GET_SETUP_FILE, TzAccessArea.SYSTEM, TzAccessMethod.SELECT)]
		[TzLocalization(506519, "Get setup file")]
		CMD_UPDATE_MANAGER_GET_SETUP_FILE = 0xCD,

		///<summary>Set default language</summary>			
		[TzCommand(TzCommand.CMD_LOCALIZATION_SET, TzAccessArea.SYSTEM, TzAccessMethod.UPDATE)]
		[TzLocalization(506007, "Set localization")]
		CMD_LOCALIZATION_SET = 0x13E,

		///<summary>Import up</summary>				
		[TzCommand(TzCommand.CMD_IMPORT_IMPORTER_START, TzAccessArea.NONE, TzAccessMethod.NONE)]
		[TzLocalization(506017, "Import Started")]
		CMD_IMPORT_IMPORTER_START = 0x191,
		IMP_START = CMD_IMPORT_IMPORTER_START,
		// 009 TzBaseManager: Tabelle "Manager" (table, rows) an TzImportProtocol
		MigMgrStart = CMD_IMPORT_IMPORTER_START,

		///<summary>Import process</summary>	
		[TzCommand(TzCommand.CMD_IMPORT_IMPORTER_PROCESS, TzAccessArea.NONE, TzAccessMethod.NONE)]
		[TzLocalization(506018, "Import Proccessing")]
		CMD_IMPORT_IMPORTER_PROCESS = 0x192,
		IMP_PROCESSING = CMD_IMPORT_IMPORTER_PROCESS,
		// 009 TzBaseManager: Tabelle "Manager" (table, counter, errors) und das Fehlerprotokoll an TzImportProtocol
		MigMgrProgress = CMD_IMPORT_IMPORTER_PROCESS,

		///<summary>Import down</summary>	
		[TzCommand(TzCommand.CMD_IMPORT_IMPORTER_STOP, TzAccessArea.NONE, TzAccessMethod.NONE)]
		[TzLocalization(506019, "Import Stopped")]
		CMD_IMPORT_IMPORTER_STOP = 0x193,
		IMP_END = CMD_IMPORT_IMPORTER_STOP,
		// 009 TzBaseManager: Tabelle "Manager" (table, err) an TzImportProtocol
		MigMgrStop = CMD_IMPORT_IMPORTER_STOP,

		///<summary>Returns import modes and conflict resolution modes (arrays of strings).</summary>		
		[TzCommand(TzCommand.CMD_IMPORT_GET_MODES, TzAccessArea.IMPORT, TzAccessMethod.SELECT)]
		[TzLocalization(506020, "Get import modes")]
		CMD_IMPORT_GET_MODES = 0x194,

		///<summary>Sets import modes and conflict resolution modes.</summary>		
		[TzCommand(TzCommand.CMD_IMPORT_SAVE_MODES, TzAccessArea.IMPORT, TzAccessMethod.UPDATE)]
		[TzLocalization(506021, "Save import modes")]
		CMD_IMPORT_SAVE_MODES = 0x195,
		SetImportModes = CMD_IMPORT_SAVE_MODES,

		///<summary>Show backup wizard</summary>
		[TzCommand(TzCommand.CMD_XML_BACKUP_WIZARD, TzAccessArea.XML_BACKUP, TzAccessMethod.ALLOWED, false, false, false, false)]
		[TzLocalization(506270, "XML Backup Wizard")]
		CMD_XML_BACKUP_WIZARD = 0x196,
		// 026 TzXMLBackupWizard: Mandanten und Vorlagen für die Sicherung (Tabellen Client und TemplateSettings)
		ExportClientList = CMD_XML_BACKUP_WIZARD,

		///<summary>backp Obbenix DB to XML file</summary>
		[TzModifyCommand(TzCommand.CMD_XML_BACKUP, TzAccessArea.XML_BACKUP, TzAccessMethod.ALLOWED, false, true)]
		[TzLocalization(506271, "XML Backup")]
		CMD_XML_BACKUP = 0x197,
		ExportPEAToXml = CMD_XML_BACKUP,

		///<summary>Show restore wizard</summary>						
		[TzCommand(TzCommand.CMD_XML_RESTORE_WIZARD, TzAccessArea.XML_RESTORE, TzAccessMethod.ALLOWED, false, false, false, false)]
		[TzLocalization(506272, "XML Restore Wizard")]
		CMD_XML_RESTORE_WIZARD = 0x198,
		// 026 TzXMLRestoreWizard: Mandanten und Vorlagen für die Wiederherstellung (Tabellen Client und TemplateSettings)
		ImportClientList = CMD_XML_RESTORE_WIZARD,

		///<summary>Restore Obbenix DB from XML file</summary>
		[TzModifyCommand(TzCommand.CMD_XML_RESTORE, TzAccessArea.XML_RESTORE, TzAccessMethod.ALLOWED, false, false)]
		[TzLocalization(506273, "XML Restore")]
		CMD_XML_RESTORE = 0x199,
		ImportXML = CMD_XML_RESTORE,

		///<summary>Import gui started</summary>				
		[TzCommand(TzCommand.CMD_IMPORT_IMPORTER_INIT, TzAccessArea.NONE, TzAccessMethod.NONE)]
		[TzLocalization(506444, "Import Inited")]
		CMD_IMPORT_IMPORTER_INIT = 0x19B,
		IMP_INIT = CMD_IMPORT_IMPORTER_INIT,
		// 009 TzDataManager: die Tabellen des Imports (Manager.table) an TzImportProtocol (411 = 0x19B)
		CMD_AddImportTables_411 = CMD_IMPORT_IMPORTER_INIT,

		///<summary>Returns users (set of User objects).</summary>		
		[TzCommand(TzCommand.CMD_USERS_GET, TzAccessArea.USER_ACCOUNTS, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506022, "Get users")]
		CMD_USERS_GET = 0x1F5,
		v1_USER_ACCOUNT_LOAD = CMD_USERS_GET,

		///<summary>Gets user's client usage (struct UserClientsInfo).</summary>		
		[TzCommand(TzCommand.CMD_USER_GET_USED_CLIENTS, TzAccessArea.USER_ACCOUNTS, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506023, "Get user clients")]
		CMD_USER_GET_USED_CLIENTS = 0x1F6,
		GetUsedClient = CMD_USER_GET_USED_CLIENTS,

		///<summary>Sets user's client usage.</summary>	
		[TzCommand(TzCommand.CMD_USER_SET_USED_CLIENT, TzAccessArea.USER_ACCOUNTS, TzAccessMethod.UPDATE, false, false, true, false)]
		[TzLocalization(506024, "Set user clients")]
		CMD_USER_SET_USED_CLIENT = 0x1F7,
		SetUsedClient = CMD_USER_SET_USED_CLIENT,

		///<summary>Sets user account - update if UID is in 0..2^31 or new creation otherwise. (struct UserAccount)</summary>		
		[TzCommand(TzCommand.CMD_USER_ACCOUNT_SAVE, TzAccessArea.USER_ACCOUNTS, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506025, "Save user account")]
		CMD_USER_ACCOUNT_SAVE = 0x1F8,
		CMD_USERACCOUNT_SAVE = CMD_USER_ACCOUNT_SAVE,
		v1_USER_ACCOUNT_SAVE = CMD_USER_ACCOUNT_SAVE,

		///<summary>Sets user's client usage password.</summary>		
		[TzCommand(TzCommand.CMD_USER_ACCOUNT_CHANGE_PASSWORD, TzAccessArea.USER_ACCOUNTS, TzAccessMethod.UPDATE, false, false, true, false)]
		[TzLocalization(506026, "Change user account password")]
		CMD_USER_ACCOUNT_CHANGE_PASSWORD = 0x1F9,

		///<summary>Sets user's client usage remove.</summary>	
		[TzCommand(TzCommand.CMD_USER_ACCOUNT_DELETE, TzAccessArea.USER_ACCOUNTS, TzAccessMethod.DELETE, false, false, true, false)]
		[TzLocalization(506027, "Delete user account")]
		CMD_USER_ACCOUNT_DELETE = 0x1FA,
		v1_USER_ACCOUNT_DEL = CMD_USER_ACCOUNT_DELETE,

		///<summary>Sets user gorup. (struct UserGroup) Update if GID is in 0..2^31 range or has nested accounts. New creation otherwise.</summary>		
		[TzCommand(TzCommand.CMD_USER_GROUP_SAVE, TzAccessArea.GROUP_ACCOUNTS, TzAccessMethod.NONE, false, false, true, false)]
		[TzLocalization(506028, "Save user group")]
		CMD_USER_GROUP_SAVE = 0x1FB,
		InsertAndUpdateUserGroupInfo = CMD_USER_GROUP_SAVE,

		///<summary>Sets user gorup remove.</summary>
		[TzCommand(TzCommand.CMD_USER_GROUP_DELETE, TzAccessArea.GROUP_ACCOUNTS, TzAccessMethod.DELETE, false, false, true, false)]
		[TzLocalization(506029, "Delete user group")]
		CMD_USER_GROUP_DELETE = 0x1FC,
		DeleteUserGroupInfo = CMD_USER_GROUP_DELETE,

		///<summary>Updates user settings</summary>		
		[TzCommand(TzCommand.CMD_USER_CHANGE_PROFILE, TzAccessArea.USER_PROFILE, TzAccessMethod.UPDATE, false, false, true, false)]
		[TzLocalization(506217, "Change Profile Settings")]
		CMD_USER_CHANGE_PROFILE = 0x1FD,

		///<summary>Sets user certificate</summary>						
		[TzCommand(TzCommand.CMD_USER_SET_CERTIFICATE, TzAccessArea.USER_PROFILE, TzAccessMethod.UPDATE, false, false, true, false)]
		[TzLocalization(506463, "Set user certificate")]
		CMD_USER_SET_CERTIFICATE = 0x1FE,

		///<summary>Gets user certificate</summary>						
		[TzCommand(TzCommand.CMD_USER_GET_CERTIFICATE, TzAccessArea.USER_PROFILE, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506464, "Get user certificate")]
		CMD_USER_GET_CERTIFICATE = 0x1FF,

		///<summary>Gets user profile</summary>						
		[TzCommand(TzCommand.CMD_USER_GET_PROFILE, TzAccessArea.USER_PROFILE, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506466, "Get User Profile")]
		CMD_USER_GET_PROFILE = 0x200,
		v1_USER_ACCOUNT_GET_PROFILE = CMD_USER_GET_PROFILE,

		///<summary>Saves user's CUSTOM SETTINGS</summary>				
		[TzCommand(TzCommand.CMD_USER_SAVE_CUSTOM_SETTINGS, TzAccessArea.USER_PROFILE, TzAccessMethod.UPSERT)]
		[TzLocalization(506467, "Save Custom Settings")]
		CMD_USER_SAVE_CUSTOM_SETTINGS = 0x201,
		CMD_USERSETT_SAVE = CMD_USER_SAVE_CUSTOM_SETTINGS,

		///<summary>Gets user's CUSTOM SETTINGS</summary>		
		[TzCommand(TzCommand.CMD_USER_GET_CUSTOM_SETTINGS, TzAccessArea.USER_PROFILE, TzAccessMethod.SELECT)]
		[TzLocalization(506468, "Get Custom Settings")]
		CMD_USER_GET_CUSTOM_SETTINGS = 0x202,
		CMD_USERSETT_LOAD = CMD_USER_GET_CUSTOM_SETTINGS,

		///<summary>Gets user's user groups (TzUserGroup[])</summary>
		[TzCommand(TzCommand.CMD_USERS_GROUPS_GET, TzAccessArea.USER_ACCOUNTS, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization("Get user groups")]
		CMD_USERS_GROUPS_GET = 0x203,
		GetUserGroupInfo = CMD_USERS_GROUPS_GET,

		///<summary>Gets list of user's CUSTOM SETTINGS</summary>		
		[TzCommand(TzCommand.CMD_USER_GET_CUSTOM_SETTINGS_LIST, TzAccessArea.USER_PROFILE, TzAccessMethod.SELECT)]
		[TzLocalization("Get Custom Settings List")]
		CMD_USER_GET_CUSTOM_SETTINGS_LIST = 0x204,
		CMD_USERSETT_LIST = CMD_USER_GET_CUSTOM_SETTINGS_LIST,

		///<summary>Deletes user's CUSTOM SETTINGS</summary>		
		[TzCommand(TzCommand.CMD_USER_DELETE_CUSTOM_SETTINGS, TzAccessArea.USER_PROFILE, TzAccessMethod.DELETE)]
		[TzLocalization("Delete Custom Settings")]
		CMD_USER_DELETE_CUSTOM_SETTINGS = 0x205,
		CMD_USERSETT_DELETE = CMD_USER_DELETE_CUSTOM_SETTINGS,

		///<summary>Returns budget headers (set of TzBudget).</summary>		
		[TzCommand(TzCommand.CMD_BUDGETS_GET, TzAccessArea.BUDGETING, TzAccessMethod.SELECT)]
		[TzLocalization(506032, "Get budgets")]
		CMD_BUDGETS_GET = 0x2BD,
		GetBudgetTree = CMD_BUDGETS_GET,
		LoadBudgets = CMD_BUDGETS_GET,

		///<summary>Insert and update budget with a header only.</summary>		
		[TzCommand(TzCommand.CMD_BUDGET_SET, TzAccessArea.BUDGETING, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506033, "Set budgets")]
		CMD_BUDGET_SET = 0x2BE,
		AddBudget = CMD_BUDGET_SET,
		SaveBudget = CMD_BUDGET_AMOUNT_SET,
		cSaveBudget = CMD_BUDGET_SET,

		///<summary>Deletes budget.</summary>		
		[TzCommand(TzCommand.CMD_BUDGET_DELETE, TzAccessArea.BUDGETING, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506034, "Delete budget")]
		CMD_BUDGET_DELETE = 0x2BF,
		DeleteBudget = CMD_BUDGET_DELETE,

		///<summary>Returns budget header and its grid as. In extended data: returns cost context ID and quantity units.</summary>		
		[TzCommand(TzCommand.CMD_BUDGET_GET, TzAccessArea.BUDGETING, TzAccessMethod.SELECT)]
		[TzLocalization(506035, "Get current budget")]
		CMD_BUDGET_GET = 0x2C0,
		GetBudget = CMD_BUDGET_GET,

		///<summary>Changes the main amount of the existing budget.</summary>		
		[TzCommand(TzCommand.CMD_BUDGET_AMOUNT_SET, TzAccessArea.BUDGETING, TzAccessMethod.UPDATE, true, true, false, false)]
		[TzLocalization(506036, "Set amount of budget")]
		CMD_BUDGET_AMOUNT_SET = 0x2C1,

		///<summary>Returns budget sample; without cost center amounts.</summary>		
		[TzCommand(TzCommand.CMD_BUDGET_PROPERTIES_GET, TzAccessArea.BUDGETING, TzAccessMethod.SELECT)]
		[TzLocalization(506037, "Get properties of budget")]
		CMD_BUDGET_PROPERTIES_GET = 0x2C2,
		GetBudgetProperties = CMD_BUDGET_PROPERTIES_GET,

		///<summary>Sets budget account amounts to zero; deletes budget account rows if row deletion is possible.</summary>		
		[TzCommand(TzCommand.CMD_BUDGET_ACCOUNT_DELETE, TzAccessArea.BUDGETING, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506038, "Delete account of budget")]
		CMD_BUDGET_ACCOUNT_DELETE = 0x2C3,
		DeleteBudgetAccount = CMD_BUDGET_ACCOUNT_DELETE,

		///<summary>Gets account numbers by defined budget (without budget amount).</summary>		
		[TzCommand(TzCommand.CMD_BUDGET_ACCOUNTS_GET, TzAccessArea.BUDGETING, TzAccessMethod.SELECT)]
		[TzLocalization(506039, "Get budget accounts")]
		CMD_BUDGET_ACCOUNTS_GET = 0x2C4,
		cGetBudgetAccounts = CMD_BUDGET_ACCOUNTS_GET,

		///<summary>Gets budget amounts for given account and financial year for all budgets.</summary>		
		[TzCommand(TzCommand.CMD_ACCOUNTS_BUDGETS_GET, TzAccessArea.BUDGETING, TzAccessMethod.SELECT)]
		[TzLocalization(506040, "Get account's budgets")]
		CMD_ACCOUNTS_BUDGETS_GET = 0x2C5,

		///<summary>Deletes budget cost center rows.</summary>		
		[TzCommand(TzCommand.CMD_BUDGET_COST_CENTER_DELETE, TzAccessArea.BUDGETING, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506369, "Delete cost center of budget")]
		CMD_BUDGET_COST_CENTER_DELETE = 0x2C6,
		DeleteBudgetCC = CMD_BUDGET_COST_CENTER_DELETE,

		///<summary>Imports budget from excel file.</summary>		
		[TzCommand(TzCommand.CMD_BUDGET_IMPORT, TzAccessArea.BUDGETING, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506394, "Import budget")]
		CMD_BUDGET_IMPORT = 0x2C7,
		BudgetSetup = CMD_BUDGET_IMPORT,

		///<summary>Gets PelvaTor list; opens list in clients for defining user group rights.</summary> TzpelvaTorID		
		[TzCommand(TzCommand.CMD_CLIENTS_GET, TzAccessArea.CLIENT, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506041, "Get clients")]
		CMD_CLIENTS_GET = 0x321,
		BLGetClientTable = CMD_CLIENTS_GET,
		GetClientList = CMD_CLIENTS_GET,
		GetClients = CMD_CLIENTS_GET,
		ReadClients = CMD_CLIENTS_GET,
		Select_Clients = CMD_CLIENTS_GET,
		getTenants = CMD_CLIENTS_GET,

		///<summary>Client wizard for setting client properties</summary>		
		[TzCommand(TzCommand.CMD_CLIENT_WIZARD, TzAccessArea.CLIENT_MANAGEMENT, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506042, "Client wizard")]
		CMD_CLIENT_WIZARD = 0x322,
		// 015 FormMigration: SQL-Instanzen und Datenablagen des Benutzers für einen neuen Mandanten (Tabellen "Instance", "DB")
		SQLINSTANCES = CMD_CLIENT_WIZARD,

		///<summary>Create new client. Required parameters Topaclient name and client path; if descriptors are empty, use standards.</summary>		
		[TzModifyCommand(TzCommand.CMD_CLIENT_NEW, TzAccessArea.CLIENT_MANAGEMENT, TzAccessMethod.INSERT, false, false)]
		[TzLocalization(506043, "Create new client")]
		CMD_CLIENT_NEW = 0x323,
		ClientCreate = CMD_CLIENT_NEW,
		NewClient = CMD_CLIENT_NEW,

		///<summary>Returns client properties for client editing dialog FID=PelvaTorID</summary>		
		[TzCommand(TzCommand.CMD_CLIENT_GET, TzAccessArea.CLIENT, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506044, "Get client properties")]
		CMD_CLIENT_GET = 0x324,
		Client = CMD_CLIENT_GET,
		GetClient = CMD_CLIENT_GET,
		needClientData = CMD_CLIENT_GET,

		///<summary>Saves client properties FID=PelvaTorID</summary>		
		[TzModifyCommand(TzCommand.CMD_CLIENT_SAVE, TzAccessArea.CLIENT, TzAccessMethod.UPDATE, true, false)]
		[TzLocalization(506045, "Save client properties")]
		CMD_CLIENT_SAVE = 0x325,
		SaveClient = CMD_CLIENT_SAVE,
		// 015 TzFormClientDetail: speichert die Eigenschaften eines bestehenden Mandanten (Zeile, Konfiguration, MandaLink)
		CLIENT_CREATE_DIRECT = CMD_CLIENT_SAVE,

		///<summary>Deletes client by OBBENIX Client ID</summary>		
		[TzModifyCommand(TzCommand.CMD_CLIENT_DELETE, TzAccessArea.CLIENT_MANAGEMENT, TzAccessMethod.NONE, false, false)]
		[TzLocalization(506046, "Delete client")]
		CMD_CLIENT_DELETE = 0x326,
		ClientDelete = CMD_CLIENT_DELETE,
		DeleteClient = CMD_CLIENT_DELETE,

		///<summary>Import client's data</summary>		
		[TzModifyCommand(TzCommand.CMD_CLIENT_IMPORT, TzAccessArea.IMPORT, TzAccessMethod.SELECT, false, false)]
		[TzLocalization(506048, "Import client")]
		CMD_CLIENT_IMPORT = 0x327,
		Import_Client = CMD_CLIENT_IMPORT,
		// 015 TzFormImport schickt die Tabellen des Parsers mit "ImportSettings" (bllImportClient), TzGridClients liest danach die Mandanten neu
		UpdateData = CMD_CLIENT_IMPORT,

		///<summary>Export client's data</summary>		
		[TzCommand(TzCommand.CMD_CLIENT_EXPORT, TzAccessArea.EXPORT, TzAccessMethod.ALLOWED)]
		[TzLocalization(506049, "Export client")]
		CMD_CLIENT_EXPORT = 0x328,

		///<summary>Prepare export client's data</summary>		
		[TzCommand(TzCommand.CMD_CLIENT_EXPORT_PREPARE, TzAccessArea.EXPORT, TzAccessMethod.ALLOWED)]
		[TzLocalization(506050, "Prepare export client")]
		CMD_CLIENT_EXPORT_PREPARE = 0x329,

		///<summary>Prepare data and dialog for importing/updating the given client.</summary>		
		[TzCommand(TzCommand.CMD_CLIENT_IMPORT_PREPARE, TzAccessArea.IMPORT, TzAccessMethod.NONE, false, false, false, false)]
		[TzLocalization(506293, "Prepare import client")]
		CMD_CLIENT_IMPORT_PREPARE = 0x32A,
		beforeImport = CMD_CLIENT_IMPORT_PREPARE,

		///<summary>Verifies import consistency</summary>		
		[TzModifyCommand(TzCommand.CMD_CLIENT_VERIFY, TzAccessArea.IMPORT, TzAccessMethod.UPDATE, false, true)]
		[TzLocalization(85, "Verify client")]
		CMD_CLIENT_VERIFY = 0x32B,

		///<summary>Converts client's ISO codes, requested Client, returns Client, int Error, string Message, int ErrorDetailed </summary>		
		[TzCommand(TzCommand.CMD_ISO_CONVERT, TzAccessArea.CLIENT, TzAccessMethod.UPDATE)]
		[TzLocalization(506395, "Convert ISO Codes")]
		CMD_ISO_CONVERT = 0x32C,
		UpdateIsoXmlImportCodes = CMD_ISO_CONVERT,

		///<summary>Save Obbenix global control ISO code (processed in client server).</summary>				
		[TzCommand(TzCommand.CMD_SET_CONTROL_MD_ISO, TzAccessArea.CLIENT, TzAccessMethod.UPDATE)]
		[TzLocalization(506406, "Save control MD ISO code")]
		CMD_SET_CONTROL_MD_ISO = 0x32D,
		MD_SaveControlISOCodes = CMD_SET_CONTROL_MD_ISO,
		cmdControlISOCode = CMD_SET_CONTROL_MD_ISO,
		// 015 CountryType/TzCurrencyDVManager: ISO-Prüfung der Stammdaten (Tabelle Client wie SetControlISO)
		D_SERVER_SET_CLIENT_GEN_CONFIG = CMD_SET_CONTROL_MD_ISO,

		///<summary>Set client password on Obbenix server</summary>		
		[TzCommand(TzCommand.CMD_SET_CLIENT_PASS, TzAccessArea.CLIENT, TzAccessMethod.UPDATE, false, false, false, false)]
		[TzLocalization(506407, "Set client pass")]
		CMD_SET_CLIENT_PASS = 0x32E,
		SET_PASS_KEY = CMD_SET_CLIENT_PASS,

		///<summary>Check client password</summary>		
		[TzCommand(TzCommand.CMD_VERIFY_CLIENT_PASS, TzAccessArea.CLIENT, TzAccessMethod.NONE)]
		[TzLocalization(506408, "Verify client pass")]
		CMD_VERIFY_CLIENT_PASS = 0x32F,
		CL_PASSWORD_VERIFY = CMD_VERIFY_CLIENT_PASS,
		CMD_VERIFY_CLIENT_PASS2 = CMD_VERIFY_CLIENT_PASS,
		ClientPassVerify = CMD_VERIFY_CLIENT_PASS,

		///<summary>Creates a clone of the client</summary>
		[TzModifyCommand(TzCommand.CMD_CLIENT_CLONE, TzAccessArea.CLIENT_MANAGEMENT, TzAccessMethod.INSERT, false, false)]
		[TzLocalization(506437, "Create clone of the client")]
		CMD_CLIENT_CLONE = 0x330,

		///<summary>Checks whether the archive is used</summary>
		[TzCommand(TzCommand.CMD_CLIENT_CHECK_ARCHIVE, TzAccessArea.CLIENT, TzAccessMethod.SELECT)]
		[TzLocalization(506452, "Check whether archive is used")]
		CMD_CLIENT_CHECK_ARCHIVE = 0x331,

		///<summary>Get custom client settings</summary>
		[TzCommand(TzCommand.CMD_CUSTOM_CLIENT_SETTINGS_GET, TzAccessArea.CLIENT, TzAccessMethod.NONE)]
		[TzLocalization(506539, "Get custom client settings")]
		CMD_CUSTOM_CLIENT_SETTINGS_GET = 0x332,
		READ_CLIENT_CUSTOM_SETTINGS = CMD_CUSTOM_CLIENT_SETTINGS_GET,

		///<summary>Gets custom client settings from the current client</summary>
		[TzCommand(TzCommand.CMD_CUSTOM_CLIENT_SETTINGS_NAMES_GET, TzAccessArea.CLIENT, TzAccessMethod.NONE)]
		[TzLocalization(506540, "Get custom client settings names")]
		CMD_CUSTOM_CLIENT_SETTINGS_NAMES_GET = 0x333,
		READ_CLIENT_CUSTOM_SETTINGS_NAMES = CMD_CUSTOM_CLIENT_SETTINGS_NAMES_GET,

		///<summary>Saves custom client settings into the current client</summary>
		[TzCommand(TzCommand.CMD_CUSTOM_CLIENT_SETTINGS_SAVE, TzAccessArea.CLIENT, TzAccessMethod.NONE)]
		[TzLocalization(506541, "Save custom client settings")]
		CMD_CUSTOM_CLIENT_SETTINGS_SAVE = 0x334,
		SAVE_CLIENT_CUSTOM_SETTINGS = CMD_CUSTOM_CLIENT_SETTINGS_SAVE,

		///<summary>Get assigned users for client</summary>
		[TzCommand(TzCommand.CMD_CLIENT_GET_ASSIGNED_USERS, TzAccessArea.CLIENT, TzAccessMethod.SELECT)]
		[TzLocalization(506542, "Get assigned users for client")]
		CMD_CLIENT_GET_ASSIGNED_USERS = 0x335,

		///<summary>Deletes custom client settings from the current client</summary>
		[TzCommand(TzCommand.CMD_CUSTOM_CLIENT_SETTINGS_DELETE, TzAccessArea.CLIENT, TzAccessMethod.NONE)]
		[TzLocalization("Delete custom client settings")]
		CMD_CUSTOM_CLIENT_SETTINGS_DELETE = 0x336,
		CLIENT_DELETE_SETTINGS = CMD_CUSTOM_CLIENT_SETTINGS_DELETE,

		///<summary>Get list of fiscal years.</summary>		
		[TzCommand(TzCommand.CMD_FISCALYEARS_GET, TzAccessArea.FISCAL_YEAR, TzAccessMethod.SELECT)]
		[TzLocalization(506196, "Get fiscal years")]
		CMD_FISCALYEARS_GET = 0x385,
		CMD_FISCALYEAR_LOAD = CMD_FISCALYEARS_GET,
		FiscalYearGetData = CMD_FISCALYEARS_GET,
		FiscalYearLoadAll = CMD_FISCALYEARS_GET,
		LoadFiscalYears = CMD_FISCALYEARS_GET,

		///<summary>Add new fiscal year and automatically generates next period start as the only requested command parameters is ::ID_FROM.</summary>		
		[TzCommand(TzCommand.CMD_FISCALYEAR_WIZARD, TzAccessArea.FISCAL_YEAR, TzAccessMethod.INSERT)]
		[TzLocalization(506197, "Fiscal year wizard")]
		CMD_FISCALYEAR_WIZARD = 0x386,
		GetFiscalYearWizardData = CMD_FISCALYEAR_WIZARD,

		///<summary>Adds new fiscal year and subyears. All new years should have FNR=1; must not have FID set. Subyears must have FNR=-1 in FID; so the parent period can be found. Also FID must be left empty.</summary>		
		[TzModifyCommand(TzCommand.CMD_FISCALYEAR_NEW, TzAccessArea.FISCAL_YEAR, TzAccessMethod.INSERT, true, true)]
		[TzLocalization(506198, "New fiscal years")]
		CMD_FISCALYEAR_NEW = 0x387,
		FiscalYearNew = CMD_FISCALYEAR_NEW,
		NewFiscalYear = CMD_FISCALYEAR_NEW,

		///<summary>Updates fiscal year information.</summary>		
		[TzModifyCommand(TzCommand.CMD_FISCALYEAR_SAVE, TzAccessArea.FISCAL_YEAR, TzAccessMethod.UPDATE, true, true)]
		[TzLocalization(506199, "Save fiscal year")]
		CMD_FISCALYEAR_SAVE = 0x388,
		FiscalYearSave = CMD_FISCALYEAR_SAVE,
		SaveFiscalYear = CMD_FISCALYEAR_SAVE,

		///<summary>Deletes fiscal year with given FID. Can throw a lot of errors.</summary>		
		[TzModifyCommand(TzCommand.CMD_FISCALYEAR_DELETE, TzAccessArea.FISCAL_YEAR, TzAccessMethod.DELETE, true, true)]
		[TzLocalization(506200, "Delete fiscal year")]
		CMD_FISCALYEAR_DELETE = 0x389,
		DeleteFiscalYear = CMD_FISCALYEAR_DELETE,
		FiscalYearDelete = CMD_FISCALYEAR_DELETE,

		///<summary>Returns fiscal year properties given by ID_FROM; uses ID_TO descriptor.</summary>		
		[TzCommand(TzCommand.CMD_FISCALYEAR_GET, TzAccessArea.FISCAL_YEAR, TzAccessMethod.SELECT)]
		[TzLocalization(506274, "Get fiscal year")]
		CMD_FISCALYEAR_GET = 0x38A,
		FiscalYearGetDialog = CMD_FISCALYEAR_GET,

		///<summary>Sets fiscal year archive by command argument TzID.</summary>		
		[TzModifyCommand(TzCommand.CMD_FISCALYEAR_ARCHIVE, TzAccessArea.FISCAL_YEAR, TzAccessMethod.SELECT | TzAccessMethod.UPDATE | TzAccessMethod.INSERT, false, true)]
		[TzLocalization(506438, "Archive fiscal years")]
		CMD_FISCALYEAR_ARCHIVE = 0x38B,

		///<summary>Saves client defaults FID=PelvaTorID</summary>		
		[TzCommand(TzCommand.CMD_MD_DEFAULT_SAVE, TzAccessArea.CLIENT, TzAccessMethod.UPDATE, true, true, false, false)]
		[TzLocalization(506051, "Save default value")]
		CMD_MD_DEFAULT_SAVE = 0x3E9,
		AccountSetDefault = CMD_MD_DEFAULT_SAVE,
		CMD_NUMRANGE_SETDEFAULT = CMD_MD_DEFAULT_SAVE,
		ClientSetDefaultNumRange = CMD_MD_DEFAULT_SAVE,
		D_SERVER_SET_DEFAULT = CMD_MD_DEFAULT_SAVE,
		IsDefault_Update = CMD_MD_DEFAULT_SAVE,
		MD_SaveSetting = CMD_MD_DEFAULT_SAVE,
		ProcessIsDefault = CMD_MD_DEFAULT_SAVE,
		SetDefault = CMD_MD_DEFAULT_SAVE,
		SetDefaultFlagForNumRange = CMD_MD_DEFAULT_SAVE,
		cUpdateDefaultValue = CMD_MD_DEFAULT_SAVE,
		cmdSetDefault = CMD_MD_DEFAULT_SAVE,
		cmdSetTableDefault = CMD_MD_DEFAULT_SAVE,

		///<summary>Returns banks</summary>		
		[TzCommand(TzCommand.CMD_MD_BANKS_GET, TzAccessArea.BANK, TzAccessMethod.SELECT)]
		[TzLocalization(506052, "Get banks")]
		CMD_MD_BANKS_GET = 0x44D,
		CMD_BANK_GET = CMD_MD_BANKS_GET,
		LoadBanks = CMD_MD_BANKS_GET,
		SelBanks = CMD_MD_BANKS_GET,
		cmdDV_Bank = CMD_MD_BANKS_GET,

		///<summary>Returns banks of the client, very similar to TZ_CMD_MD_BANKS_GET, but filters for the CTFID</summary>		
		[TzCommand(TzCommand.CMD_MD_BANKS_BY_CLIENTFID_GET, TzAccessArea.BANK, TzAccessMethod.SELECT)]
		[TzLocalization(506195, "Get banks of client")]
		CMD_MD_BANKS_BY_CLIENTFID_GET = 0x44E,
		// 015 BankRetreiver (Sage-Migration): Banken des Vorlage-Mandanten nach seiner GUID (Tabelle "Client", clientGuid)
		cdListBanksMD = CMD_MD_BANKS_BY_CLIENTFID_GET,

		///<summary>Saves bank (struct TzMDBank)</summary>		
		[TzCommand(TzCommand.CMD_MD_BANK_SAVE, TzAccessArea.BANK, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506053, "Save bank")]
		CMD_MD_BANK_SAVE = 0x44F,
		CMD_BANK_SAVE = CMD_MD_BANK_SAVE,
		SaveBank = CMD_MD_BANK_SAVE,
		UpcBank = CMD_MD_BANK_SAVE,
		cmdAdd_Bank = CMD_MD_BANK_SAVE,

		///<summary>Deletes bank with TzMDBank.FID given in the ID_FROM descriptor.</summary>		
		[TzCommand(TzCommand.CMD_MD_BANK_DELETE, TzAccessArea.BANK, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506054, "Delete bank")]
		CMD_MD_BANK_DELETE = 0x450,
		CMD_BANK_DEL = CMD_MD_BANK_DELETE,
		DelBank = CMD_MD_BANK_DELETE,
		DeleteBank = CMD_MD_BANK_DELETE,
		cmdDel_Bank = CMD_MD_BANK_DELETE,

		///<summary>Synchronize BankFile</summary>		
		[TzCommand(TzCommand.CMD_MD_BANK_SYNCHRONIZE, TzAccessArea.SYNCHRONISATION_BANK, TzAccessMethod.ALLOWED, true, true, false, false)]
		[TzLocalization(506520, "Syncronize Bank File")]
		CMD_MD_BANK_SYNCHRONIZE = 0x451,
		GetSynchronizeBanksParams = CMD_MD_BANK_SYNCHRONIZE,
		SynchronizeBanks = CMD_MD_BANK_SYNCHRONIZE,
		// RenvaVex SyncBankAction: Client (GUID) und SourceBank wie bllSynchronizeBankFile
		BankSync = CMD_MD_BANK_SYNCHRONIZE,

		///<summary>Returns internal bank accounts ( orders by Bank IBAN ascending).</summary>		
		[TzCommand(TzCommand.CMD_MD_BANKACCOUNTS_GET, TzAccessArea.BANK_ACCOUNT, TzAccessMethod.SELECT)]
		[TzLocalization(506055, "Get internal bank accounts")]
		CMD_MD_BANKACCOUNTS_GET = 0x4B1,
		CMD_BANKACCOUNT_GET = CMD_MD_BANKACCOUNTS_GET,
		CmdGetBankAccounts = CMD_MD_BANKACCOUNTS_GET,
		GetBankAccountList = CMD_MD_BANKACCOUNTS_GET,
		ListBankAccounts = CMD_MD_BANKACCOUNTS_GET,
		LoadBankAccounts = CMD_MD_BANKACCOUNTS_GET,
		SelBankAccounts = CMD_MD_BANKACCOUNTS_GET,
		needBankData = CMD_MD_BANKACCOUNTS_GET,
		sGetBankAccountsForBankCompare = CMD_MD_BANKACCOUNTS_GET,

		///<summary>Saves internal bank account (without bank, which should be changed somewhere else).</summary>		
		[TzCommand(TzCommand.CMD_MD_BANKACCOUNT_SAVE, TzAccessArea.BANK_ACCOUNT, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506056, "Save internal bank account")]
		CMD_MD_BANKACCOUNT_SAVE = 0x4B2,
		CMD_BANKACCOUNT_SAVE = CMD_MD_BANKACCOUNT_SAVE,
		SaveBankAccount = CMD_MD_BANKACCOUNT_SAVE,
		UpcBankAccount = CMD_MD_BANKACCOUNT_SAVE,

		///<summary>Deletes internal bank account.</summary>		
		[TzCommand(TzCommand.CMD_MD_BANKACCOUNT_DELETE, TzAccessArea.BANK_ACCOUNT, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506057, "Delete internal bank account")]
		CMD_MD_BANKACCOUNT_DELETE = 0x4B3,
		CMD_BANKACCOUNT_DEL = CMD_MD_BANKACCOUNT_DELETE,
		DelBankAccount = CMD_MD_BANKACCOUNT_DELETE,
		DeleteBankAccount = CMD_MD_BANKACCOUNT_DELETE,

		///<summary>Checks IBAN if the check sum is ok and also identifies bank. Also processes clearing as first action.</summary>		
		[TzCommand(TzCommand.CMD_MD_BANKACCOUNT_PROCESS_IBAN, TzAccessArea.BANK_ACCOUNT, TzAccessMethod.SELECT, true, true, false, false)]
		[TzLocalization(506370, "Process IBAN")]
		CMD_MD_BANKACCOUNT_PROCESS_IBAN = 0x4B4,

		///<summary>Set bank connection settings</summary>		
		[TzCommand(TzCommand.CMD_MD_BANK_CONNECTION_SETTINGS_SAVE, TzAccessArea.BANK_ACCOUNT, TzAccessMethod.UPDATE, true, true, false, false)]
		[TzLocalization(506507, "Save bank connection settings")]
		CMD_MD_BANK_CONNECTION_SETTINGS_SAVE = 0x4B5,
		cmdInsertUpdateBankConnectionSettings = CMD_MD_BANK_CONNECTION_SETTINGS_SAVE,

		///<summary>Get bank connection settings</summary>		
		[TzCommand(TzCommand.CMD_MD_BANK_CONNECTION_SETTINGS_GET, TzAccessArea.BANK_ACCOUNT, TzAccessMethod.SELECT)]
		[TzLocalization(506508, "Get bank connection settings")]
		CMD_MD_BANK_CONNECTION_SETTINGS_GET = 0x4B6,
		cmdQueryBankConnectionSettings = CMD_MD_BANK_CONNECTION_SETTINGS_GET,

		///<summary>Delete bank connection settings</summary>		
		[TzCommand(TzCommand.CMD_MD_BANK_CONNECTION_SETTINGS_DELETE, TzAccessArea.BANK_ACCOUNT, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506509, "Delete bank connection settings")]
		CMD_MD_BANK_CONNECTION_SETTINGS_DELETE = 0x4B7,
		cmdDeleteBankConnectionSettings = CMD_MD_BANK_CONNECTION_SETTINGS_DELETE,

		///<summary>Returns internal bank accounts ( orders by Bank IBAN ascending).</summary>		
		[TzCommand(TzCommand.CMD_MD_BANKACCOUNTS_GET_ALL, TzAccessArea.BANK_ACCOUNT, TzAccessMethod.SELECT)]
		[TzLocalization(506055, "Get internal bank accounts")]
		CMD_MD_BANKACCOUNTS_GET_ALL = 0x4B8,

		///<summary>Save bank account public settings</summary>		
		[TzCommand(TzCommand.CMD_MD_BANK_ACCOUNT_PUBLIC_SETTINGS_SAVE, TzAccessArea.BANK_ACCOUNT, TzAccessMethod.UPDATE, true, true, false, false)]
		[TzLocalization("Save bank account public settings")]
		CMD_MD_BANK_ACCOUNT_PUBLIC_SETTINGS_SAVE = 0x4B9,
		BankPublicSettings = CMD_MD_BANK_ACCOUNT_PUBLIC_SETTINGS_SAVE,

		///<summary>Returns countries.</summary>		
		[TzCommand(TzCommand.CMD_MD_COUNTRIES_GET, TzAccessArea.COUNTRY, TzAccessMethod.SELECT)]
		[TzLocalization(506058, "Get countries")]
		CMD_MD_COUNTRIES_GET = 0x515,
		CMD_COUNTRY_GET = CMD_MD_COUNTRIES_GET,
		GetCountries = CMD_MD_COUNTRIES_GET,
		SelCountries = CMD_MD_COUNTRIES_GET,
		cmdDV_Country = CMD_MD_COUNTRIES_GET,

		///<summary>Saves country (ISO code cant be changed, it is used as PK).</summary>		
		[TzCommand(TzCommand.CMD_MD_COUNTRY_SAVE, TzAccessArea.COUNTRY, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506059, "Save country")]
		CMD_MD_COUNTRY_SAVE = 0x516,
		SetCountry = CMD_MD_COUNTRY_SAVE,
		cmdAdd_XX = CMD_MD_COUNTRY_SAVE,

		///<summary>Deletes country with TzMDCountry.IsoCode given by ID_FROM descriptor. If we have clients in countries database, command is rejected.</summary>		
		[TzCommand(TzCommand.CMD_MD_COUNTRY_DELETE, TzAccessArea.COUNTRY, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506060, "Delete country")]
		CMD_MD_COUNTRY_DELETE = 0x517,
		DeleteCountry = CMD_MD_COUNTRY_DELETE,
		cmdDel_XX = CMD_MD_COUNTRY_DELETE,

		///<summary>Return currency list.</summary>		
		[TzCommand(TzCommand.CMD_MD_CURRENCIES_GET, TzAccessArea.CURRENCY, TzAccessMethod.SELECT)]
		[TzLocalization(506061, "Get currencies")]
		CMD_MD_CURRENCIES_GET = 0x579,
		CMD_CURRENCY_GET = CMD_MD_CURRENCIES_GET,
		D_RECORD_GET_CURRENCY = CMD_MD_CURRENCIES_GET,
		GetCurrencies = CMD_MD_CURRENCIES_GET,
		SelCurrencies = CMD_MD_CURRENCIES_GET,

		///<summary>Saves currency into database also with rates.</summary>		
		[TzCommand(TzCommand.CMD_MD_CURRENCY_SAVE, TzAccessArea.CURRENCY, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506062, "Save currency")]
		CMD_MD_CURRENCY_SAVE = 0x57A,
		D_RECORD_SAVE_CURRENCY = CMD_MD_CURRENCY_SAVE,

		///<summary>Deletes currency with TzMDCurrencies.IsoCode given by ID_FROM descriptor; if there is a client that uses this currency, the command will be rejected.</summary>		
		[TzCommand(TzCommand.CMD_MD_CURRENCY_DELETE, TzAccessArea.CURRENCY, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506063, "Delete currency")]
		CMD_MD_CURRENCY_DELETE = 0x57B,
		D_RECORD_REMOVE_CURRENCY = CMD_MD_CURRENCY_DELETE,

		///<summary>Sets currency difference accounts on current client.</summary>		
		[TzCommand(TzCommand.CMD_MD_CURRENCY_ACCOUNT_SET, TzAccessArea.CURRENCY, TzAccessMethod.UPDATE, true, true, false, false)]
		[TzLocalization(506238, "Set currency difference account")]
		CMD_MD_CURRENCY_ACCOUNT_SET = 0x57C,

		///<summary>Return currency list of the client</summary>		
		[TzCommand(TzCommand.CMD_MD_CURRENCY_BY_CLIENTFID_GET, TzAccessArea.CURRENCY, TzAccessMethod.SELECT)]
		[TzLocalization(506061, "Get currencies")]
		CMD_MD_CURRENCY_BY_CLIENTFID_GET = 0x57D,

		///<summary>Return currency rate list.</summary>		
		[TzCommand(TzCommand.CMD_MD_CURRENCY_RATE_GET, TzAccessArea.CURRENCY, TzAccessMethod.SELECT)]
		[TzLocalization(506391, "Get currency rates")]
		CMD_MD_CURRENCY_RATE_GET = 0x57E,
		D_RECORD_GET_CURRENCY_RATE = CMD_MD_CURRENCY_RATE_GET,

		///<summary>Save currency rate</summary>		
		[TzCommand(TzCommand.CMD_MD_CURRENCY_RATE_SAVE, TzAccessArea.CURRENCY, TzAccessMethod.UPSERT, true, true, false, false)]
		[TzLocalization(506392, "Save currency rate")]
		CMD_MD_CURRENCY_RATE_SAVE = 0x57F,
		SetCurrencyRate = CMD_MD_CURRENCY_RATE_SAVE,

		///<summary>Delete currency rate(s)</summary>		
		[TzCommand(TzCommand.CMD_MD_CURRENCY_RATE_DELETE, TzAccessArea.CURRENCY, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506393, "Delete currency rate(s)")]
		CMD_MD_CURRENCY_RATE_DELETE = 0x580,
		DeleteCurrencyRate = CMD_MD_CURRENCY_RATE_DELETE,

		///<summary>Synchronize currency rate(s)</summary>		
		[TzCommand(TzCommand.CMD_MD_CURRENCY_RATE_SYNCHRONIZE, TzAccessArea.SYNCHRONISATION_CURRENCY, TzAccessMethod.ALLOWED, true, true, false, false)]
		[TzLocalization(506409, "Synchronize currency rate(s)")]
		CMD_MD_CURRENCY_RATE_SYNCHRONIZE = 0x581,
		BLImportCurrencies = CMD_MD_CURRENCY_RATE_SYNCHRONIZE,
		CurrencyRateSync = CMD_MD_CURRENCY_RATE_SYNCHRONIZE,

		///<summary>Returns list of depreciations' IDs and Names.</summary>		
		[TzCommand(TzCommand.CMD_MD_DEPRECIATIONS_GET, TzAccessArea.DEPRECIATION, TzAccessMethod.SELECT)]
		[TzLocalization(506064, "Get depreciations")]
		CMD_MD_DEPRECIATIONS_GET = 0x5DD,
		AccountingGetDepreciation = CMD_MD_DEPRECIATIONS_GET,
		CMD_DEPRECIATION_GET = CMD_MD_DEPRECIATIONS_GET,
		GetDepreciations = CMD_MD_DEPRECIATIONS_GET,
		SelDepreciations = CMD_MD_DEPRECIATIONS_GET,

		///<summary>Saves depreciation</summary>		
		[TzCommand(TzCommand.CMD_MD_DEPRECIATION_SAVE, TzAccessArea.DEPRECIATION, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506065, "Save depreciation")]
		CMD_MD_DEPRECIATION_SAVE = 0x5DE,
		AccountingUpdateDepreciation = CMD_MD_DEPRECIATION_SAVE,

		///<summary>Deletes depreciation with TzMDDepreciation.FID given in ID_FROM descriptor.</summary>		
		[TzCommand(TzCommand.CMD_MD_DEPRECIATION_DELETE, TzAccessArea.DEPRECIATION, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506066, "Delete depreciation")]
		CMD_MD_DEPRECIATION_DELETE = 0x5DF,
		AccountingRemoveDepreciation = CMD_MD_DEPRECIATION_DELETE,

		///<summary>Returns interest list.</summary>		
		[TzCommand(TzCommand.CMD_MD_INTERESTS_GET, TzAccessArea.INTEREST, TzAccessMethod.SELECT)]
		[TzLocalization(506067, "Get interests")]
		CMD_MD_INTERESTS_GET = 0x641,
		CMD_INTEREST_GET = CMD_MD_INTERESTS_GET,
		GetInterests = CMD_MD_INTERESTS_GET,
		InterestGetData = CMD_MD_INTERESTS_GET,
		SelInterests = CMD_MD_INTERESTS_GET,

		///<summary>Saves interest</summary>		
		[TzCommand(TzCommand.CMD_MD_INTEREST_SAVE, TzAccessArea.INTEREST, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506068, "Save interest")]
		CMD_MD_INTEREST_SAVE = 0x642,
		InterestSave = CMD_MD_INTEREST_SAVE,

		///<summary>Deletes interest with TzMDInterest.FID given by ID_FROM descriptor.</summary>		
		[TzCommand(TzCommand.CMD_MD_INTEREST_DELETE, TzAccessArea.INTEREST, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506069, "Delete interest")]
		CMD_MD_INTEREST_DELETE = 0x643,
		InterestDelete = CMD_MD_INTEREST_DELETE,

		///<summary>Returns interest rates.</summary>		
		[TzCommand(TzCommand.CMD_MD_INTERESTRATES_GET, TzAccessArea.INTEREST, TzAccessMethod.SELECT)]
		[TzLocalization(506070, "Get interest rates")]
		CMD_MD_INTERESTRATES_GET = 0x6A5,
		InterestRateGetData = CMD_MD_INTERESTRATES_GET,

		///<summary>Saves interest rate</summary>		
		[TzCommand(TzCommand.CMD_MD_INTERESTRATE_SAVE, TzAccessArea.INTEREST, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506071, "Save interest rate")]
		CMD_MD_INTERESTRATE_SAVE = 0x6A6,
		SetInterestRate = CMD_MD_INTERESTRATE_SAVE,

		///<summary>Deletes interest rate with interest given by ID_FROM descriptor.</summary>		
		[TzCommand(TzCommand.CMD_MD_INTERESTRATE_DELETE, TzAccessArea.INTEREST, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506072, "Delete interest rate")]
		CMD_MD_INTERESTRATE_DELETE = 0x6A7,
		DeleteInterestRate = CMD_MD_INTERESTRATE_DELETE,

		///<summary>Returns language list.</summary>		
		[TzCommand(TzCommand.CMD_MD_LANGUAGES_GET, TzAccessArea.LANGUAGE, TzAccessMethod.SELECT)]
		[TzLocalization(506073, "Get languages")]
		CMD_MD_LANGUAGES_GET = 0x709,
		CMD_LANGUAGE_GET = CMD_MD_LANGUAGES_GET,
		GetLanguages = CMD_MD_LANGUAGES_GET,
		MD_GetLanguageDV = CMD_MD_LANGUAGES_GET,
		SelLanguages = CMD_MD_LANGUAGES_GET,

		///<summary>Saves language</summary>		
		[TzCommand(TzCommand.CMD_MD_LANGUAGE_SAVE, TzAccessArea.LANGUAGE, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506074, "Save language")]
		CMD_MD_LANGUAGE_SAVE = 0x70A,
		MD_SaveLanguage = CMD_MD_LANGUAGE_SAVE,

		///<summary>Deletes language.</summary>		
		[TzCommand(TzCommand.CMD_MD_LANGUAGE_DELETE, TzAccessArea.LANGUAGE, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506075, "Delete language")]
		CMD_MD_LANGUAGE_DELETE = 0x70B,
		DeleteLanguage = CMD_MD_LANGUAGE_DELETE,
		MD_DeleteLanguage = CMD_MD_LANGUAGE_DELETE,

		///<summary>Returns number range list.</summary>		
		[TzCommand(TzCommand.CMD_MD_NUMRANGES_GET, TzAccessArea.NUM_RANGE, TzAccessMethod.SELECT)]
		[TzLocalization(506076, "Get number ranges")]
		CMD_MD_NUMRANGES_GET = 0x76D,
		CMD_NUMRANGE_GET = CMD_MD_NUMRANGES_GET,
		LoadNumRanges = CMD_MD_NUMRANGES_GET,
		SelNumRanges = CMD_MD_NUMRANGES_GET,
		cmdGetNumRange = CMD_MD_NUMRANGES_GET,

		///<summary>Saves number range. On DB there is no way to check NAME, so i assumed it can be changed, but have to be unique.</summary>		
		[TzCommand(TzCommand.CMD_MD_NUMRANGE_SAVE, TzAccessArea.NUM_RANGE, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506077, "Save number range")]
		CMD_MD_NUMRANGE_SAVE = 0x76E,
		cmdNewNumRange = CMD_MD_NUMRANGE_SAVE,

		///<summary>Deletes number range given by ID_FROM</summary>		
		[TzCommand(TzCommand.CMD_MD_NUMRANGE_DELETE, TzAccessArea.NUM_RANGE, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506078, "Delete number range")]
		CMD_MD_NUMRANGE_DELETE = 0x76F,
		cmdRemoveNumRange = CMD_MD_NUMRANGE_DELETE,

		///<summary>Returns number range by date list</summary>		
		[TzCommand(TzCommand.CMD_MD_NUMRANGES_GET_BY_DATE, TzAccessArea.NUM_RANGE, TzAccessMethod.SELECT, true, true, false, false)]
		[TzLocalization(506386, "Get Number Ranges By Date")]
		CMD_MD_NUMRANGES_GET_BY_DATE = 0x770,

		///<summary>Returns partners (TzMDPartner[]).</summary>		
		[TzCommand(TzCommand.CMD_MD_PARTNERS_GET, TzAccessArea.PARTNER, TzAccessMethod.SELECT)]
		[TzLocalization(506079, "Get partners")]
		CMD_MD_PARTNERS_GET = 0x7D1,
		CMD_PARTNER_GET = CMD_MD_PARTNERS_GET,
		GetPartners = CMD_MD_PARTNERS_GET,
		SelPartners = CMD_MD_PARTNERS_GET,
		cmdGetPartner = CMD_MD_PARTNERS_GET,

		///<summary>Saves partner</summary>		
		[TzCommand(TzCommand.CMD_MD_PARTNER_SAVE, TzAccessArea.PARTNER, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506080, "Save partner")]
		CMD_MD_PARTNER_SAVE = 0x7D2,
		cmdNewPartner = CMD_MD_PARTNER_SAVE,

		///<summary>Deletes partner</summary>		
		[TzCommand(TzCommand.CMD_MD_PARTNER_DELETE, TzAccessArea.PARTNER, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506081, "Delete partner")]
		CMD_MD_PARTNER_DELETE = 0x7D3,
		cmdRemovePartner = CMD_MD_PARTNER_DELETE,

		///<summary>Returns pay terms.</summary>		
		[TzCommand(TzCommand.CMD_MD_PAYTERMS_GET, TzAccessArea.PAY_TERM, TzAccessMethod.SELECT)]
		[TzLocalization(506082, "Get payment terms")]
		CMD_MD_PAYTERMS_GET = 0x835,
		CMD_PAYTERM_GET = CMD_MD_PAYTERMS_GET,
		LoadPayTerms = CMD_MD_PAYTERMS_GET,
		SelPayTerms = CMD_MD_PAYTERMS_GET,
		getPaymentTerm = CMD_MD_PAYTERMS_GET,

		///<summary>Saves pay term.</summary>		
		[TzCommand(TzCommand.CMD_MD_PAYTERM_SAVE, TzAccessArea.PAY_TERM, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506083, "Save payment term")]
		CMD_MD_PAYTERM_SAVE = 0x836,
		PayTermSave = CMD_MD_PAYTERM_SAVE,
		SavePayTerm = CMD_MD_PAYTERM_SAVE,

		///<summary>Deletes pay term.</summary>		
		[TzCommand(TzCommand.CMD_MD_PAYTERM_DELETE, TzAccessArea.PAY_TERM, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506084, "Delete payment term")]
		CMD_MD_PAYTERM_DELETE = 0x837,
		DeletePayTerm = CMD_MD_PAYTERM_DELETE,
		PayTermDelete = CMD_MD_PAYTERM_DELETE,

		///<summary>Returns default paypayment terms of the client</summary>		
		[TzCommand(TzCommand.CMD_MD_PAYTERM_BY_CLIENTFID_GET, TzAccessArea.BANK, TzAccessMethod.SELECT)]
		[TzLocalization(506396, "Get default payterms of client")]
		CMD_MD_PAYTERM_BY_CLIENTFID_GET = 0x838,

		///<summary>Saves full pay term.</summary>		
		[TzCommand(TzCommand.CMD_MD_PAYTERM_SAVE_FULL, TzAccessArea.PAY_TERM, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506083, "Save payment term")]
		CMD_MD_PAYTERM_SAVE_FULL = 0x839,

		///<summary>Returns pay term details by pay term ID descriptor ID_FROM.</summary>		
		[TzCommand(TzCommand.CMD_MD_PAYTERMDETAILS_GET, TzAccessArea.PAY_TERM, TzAccessMethod.SELECT)]
		[TzLocalization(506085, "Get payment term details")]
		CMD_MD_PAYTERMDETAILS_GET = 0x899,

		///<summary>Saves pay term detail. Only TzMDPayTerm.FID and TzMDPayTerm.DB need to be implemented. TzMDPayTerm.F ID of details should always stay empty.</summary>		
		[TzCommand(TzCommand.CMD_MD_PAYTERMDETAIL_SAVE, TzAccessArea.PAY_TERM, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506086, "Save payment term detail")]
		CMD_MD_PAYTERMDETAIL_SAVE = 0x89A,
		SetPayTermDetail = CMD_MD_PAYTERMDETAIL_SAVE,

		///<summary>Deletes pay term detail with TzMDPayTermDetail.FID given by ID_FROM descriptor.</summary>		
		[TzCommand(TzCommand.CMD_MD_PAYTERMDETAIL_DELETE, TzAccessArea.PAY_TERM, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506087, "Delete payment term detail")]
		CMD_MD_PAYTERMDETAIL_DELETE = 0x89B,
		DeletePayTermDetail = CMD_MD_PAYTERMDETAIL_DELETE,

		///<summary>Returns payment types.</summary>		
		[TzCommand(TzCommand.CMD_MD_PAYTYPES_GET, TzAccessArea.PAY_TYPE, TzAccessMethod.SELECT)]
		[TzLocalization(506088, "Get payment types")]
		CMD_MD_PAYTYPES_GET = 0x8FD,
		LoadPayTypes = CMD_MD_PAYTYPES_GET,
		PayTypesLoad = CMD_MD_PAYTYPES_GET,

		///<summary>Returns reminder fees.</summary>		
		[TzCommand(TzCommand.CMD_MD_REMINDERFEES_GET, TzAccessArea.REMINDER_LEVEL, TzAccessMethod.SELECT)]
		[TzLocalization(506089, "Get reminder fees")]
		CMD_MD_REMINDERFEES_GET = 0x961,
		RemindingFees = CMD_MD_REMINDERFEES_GET,

		///<summary>Saves reminder fee. Reminder levels can not be added here, because data change ask for it, so reminder levels can only be changed.</summary>		
		[TzCommand(TzCommand.CMD_MD_REMINDERFEE_SAVE, TzAccessArea.REMINDER_LEVEL, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506090, "Save reminder fee")]
		CMD_MD_REMINDERFEE_SAVE = 0x962,
		InsertReminderFee = CMD_MD_REMINDERFEE_SAVE,

		///<summary>Deletes reminder fee.</summary>		
		[TzCommand(TzCommand.CMD_MD_REMINDERFEE_DELETE, TzAccessArea.REMINDER_LEVEL, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506091, "Delete reminder fee")]
		CMD_MD_REMINDERFEE_DELETE = 0x963,
		DeleteReminderFee = CMD_MD_REMINDERFEE_DELETE,

		///<summary>Returns vat codes</summary>		
		[TzCommand(TzCommand.CMD_MD_VATCODES_GET, TzAccessArea.VAT_CODE, TzAccessMethod.SELECT)]
		[TzLocalization(506092, "Get VAT codes")]
		CMD_MD_VATCODES_GET = 0x9C5,
		LoadVATCodes = CMD_MD_VATCODES_GET,
		SelectVAT = CMD_MD_VATCODES_GET,
		VATLoadAll = CMD_MD_VATCODES_GET,
		getVATSystemDataList = CMD_MD_VATCODES_GET,
		needVATData = CMD_MD_VATCODES_GET,

		///<summary>Saves vat code.</summary>		
		[TzCommand(TzCommand.CMD_MD_VATCODE_SAVE, TzAccessArea.VAT_CODE, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506093, "Save VAT code")]
		CMD_MD_VATCODE_SAVE = 0x9C6,
		NewVAT = CMD_MD_VATCODE_SAVE,

		///<summary>Deletes vat code.</summary>		
		[TzCommand(TzCommand.CMD_MD_VATCODE_DELETE, TzAccessArea.VAT_CODE, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506094, "Delete VAT code")]
		CMD_MD_VATCODE_DELETE = 0x9C7,
		DeleteVAT = CMD_MD_VATCODE_DELETE,

		///<summary>Returns vat codes of the client</summary>		
		[TzCommand(TzCommand.CMD_MD_VATCODES_BY_CLIENTFID_GET, TzAccessArea.VAT_CODE, TzAccessMethod.SELECT)]
		[TzLocalization(506284, "Get vat codes of client")]
		CMD_MD_VATCODES_BY_CLIENTFID_GET = 0x9C8,

		///<summary>This command verifies VAT number.uses TzMDDefault.VatSimpleCheck from client database.</summary>		
		[TzCommand(TzCommand.CMD_MD_VAT_VERIFY, TzAccessArea.VAT_CODE, TzAccessMethod.UPDATE)]
		[TzLocalization(506361, "Verify VAT")]
		CMD_MD_VAT_VERIFY = 0x9C9,
		VerifyVAT = CMD_MD_VAT_VERIFY,

		///<summary>Returns all VAT rates from the ZSKZ5 table as TzMDVatCode records.</summary>		
		[TzCommand(TzCommand.CMD_MD_VAT_GET_ALL_RATES, TzAccessArea.VAT_CODE, TzAccessMethod.SELECT)]
		[TzLocalization(506092, "Get VAT codes")]
		CMD_MD_VAT_GET_ALL_RATES = 0x9CA,

		///<summary>Creates new VAT period and added it in VAT period list.</summary>		
		[TzCommand(TzCommand.CMD_MD_VATPERIOD_WIZARD, TzAccessArea.VAT_PERIOD, TzAccessMethod.INSERT)]
		[TzLocalization(506095, "Create new VAT period")]
		CMD_MD_VATPERIOD_WIZARD = 0xA29,

		///<summary>Saves VAT period. There is no way to change ID. To add use VAT period Wizard.</summary>		
		[TzModifyCommand(TzCommand.CMD_MD_VATPERIOD_SAVE, TzAccessArea.VAT_PERIOD, TzAccessMethod.NONE, true, true)]
		[TzLocalization(506096, "Save VAT period")]
		CMD_MD_VATPERIOD_SAVE = 0xA2A,
		VATPeriod_Save = CMD_MD_VATPERIOD_SAVE,

		///<summary>Deletes VAT period.</summary>		
		[TzModifyCommand(TzCommand.CMD_MD_VATPERIOD_DELETE, TzAccessArea.VAT_PERIOD, TzAccessMethod.DELETE, true, true)]
		[TzLocalization(506097, "Delete VAT period")]
		CMD_MD_VATPERIOD_DELETE = 0xA2B,

		///<summary>Links VAT report to VAT period by command argument TzID VAT Period ID. Make no changes in VAT periods for any POST, PUT or DELETE request. Changing of VAT periods are controlled by special VAT Manager command/commands.</summary>		
		[TzCommand(TzCommand.CMD_MD_VATPERIOD_LINK_REPORT, TzAccessArea.VAT_PERIOD, TzAccessMethod.UPDATE, true, true, false, false)]
		[TzLocalization(506365, "Link VAT Report to VAT Period")]
		CMD_MD_VATPERIOD_LINK_REPORT = 0xA2C,

		///<summary>Deletes VAT period for the day.</summary>		
		[TzModifyCommand(TzCommand.CMD_MD_VATPERIOD_DELETE_BY_DATE, TzAccessArea.VAT_PERIOD, TzAccessMethod.DELETE, true, true)]
		[TzLocalization(506097, "Delete VAT period")]
		CMD_MD_VATPERIOD_DELETE_BY_DATE = 0xA2D,

		///<summary>Returns a list of VAT Periods for the current fiscal year.</summary>		
		[TzModifyCommand(TzCommand.CMD_MD_VATPERIOD_GET, TzAccessArea.VAT_PERIOD, TzAccessMethod.SELECT, true, true)]
		[TzLocalization("Get VAT periods")]
		CMD_MD_VATPERIOD_GET = 0xA2E,
		COMMAND_GET_VAT_PERIODS = CMD_MD_VATPERIOD_GET,
		getVATPeriods = CMD_MD_VATPERIOD_GET,

		///<summary>Returns ZIP code list.</summary>		
		[TzCommand(TzCommand.CMD_MD_ZIPCODES_GET, TzAccessArea.ZIP_CODE, TzAccessMethod.SELECT)]
		[TzLocalization(506098, "Get ZIP codes")]
		CMD_MD_ZIPCODES_GET = 0xA8D,
		SelectZipCode = CMD_MD_ZIPCODES_GET,

		///<summary>Saves ZIP code structure.</summary>		
		[TzCommand(TzCommand.CMD_MD_ZIPCODE_SAVE, TzAccessArea.ZIP_CODE, TzAccessMethod.NONE)]
		[TzLocalization(506099, "Save ZIP code")]
		CMD_MD_ZIPCODE_SAVE = 0xA8E,
		NewZipCode = CMD_MD_ZIPCODE_SAVE,

		///<summary>Deleted ZIP code items in the list (requested zip codes must have ZIP != 0).</summary>
		[TzCommand(TzCommand.CMD_MD_ZIPCODE_DELETE, TzAccessArea.ZIP_CODE, TzAccessMethod.DELETE)]
		[TzLocalization(506100, "Delete ZIP code")]
		CMD_MD_ZIPCODE_DELETE = 0xA8F,
		DeleteZipCode = CMD_MD_ZIPCODE_DELETE,

		///<summary>Returns city list from AMORT file.</summary>		
		[TzCommand(TzCommand.CMD_PA_CITY_GET, TzAccessArea.ZIP_CODE, TzAccessMethod.SELECT)]
		[TzLocalization(506101, "Get cities")]
		CMD_PA_CITY_GET = 0xA90,
		Get_PartyCities_ByZip = CMD_PA_CITY_GET,

		///<summary>Returns list of all chart of accounts (array of struct TzCOAList).</summary>		
		[TzCommand(TzCommand.CMD_COA_LIST_GET, TzAccessArea.COA, TzAccessMethod.SELECT)]
		[TzLocalization(506102, "Get chart of accounts")]
		CMD_COA_LIST_GET = 0x1389,
		DashboardCOA_OverviewList = CMD_COA_LIST_GET,

		///<summary>Saves COA header.</summary>		
		[TzCommand(TzCommand.CMD_COA_SAVE, TzAccessArea.COA, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506103, "Save chart of account")]
		CMD_COA_SAVE = 0x138A,
		DashboardCOA_Update = CMD_COA_SAVE,
		SaveCOA = CMD_COA_SAVE,
		USR_ADD_COA = CMD_COA_SAVE,

		///<summary>Deletes chart of account header. Use CMD_COA_TREEVIEW_DELETE with FID=1 to delete chart of account tree OK</summary>		
		[TzCommand(TzCommand.CMD_COA_DELETE, TzAccessArea.COA, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506104, "Delete chart of account")]
		CMD_COA_DELETE = 0x138B,
		DashboardCOA_Delete = CMD_COA_DELETE,
		DeleteCOA = CMD_COA_DELETE,

		///<summary>Saves a view to the selected COA. Uses FID of COA as key (struct TzCOAView).</summary>		
		[TzCommand(TzCommand.CMD_COA_VIEW_SAVE, TzAccessArea.COA_VIEW, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506105, "Save chart of account view")]
		CMD_COA_VIEW_SAVE = 0x138C,
		DashboardCOA_ViewUpdate = CMD_COA_VIEW_SAVE,
		SAVE_COA_VIEW = CMD_COA_VIEW_SAVE,
		SaveCOAView = CMD_COA_VIEW_SAVE,

		///<summary>Deletes view of a selected COA. View history is deleted as well! Uses FID of COA as key.</summary>		
		[TzCommand(TzCommand.CMD_COA_VIEW_DELETE, TzAccessArea.COA_VIEW, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506106, "Delete chart of account view")]
		CMD_COA_VIEW_DELETE = 0x138D,
		DELETE_COA_VIEW = CMD_COA_VIEW_DELETE,
		DashboardCOA_ViewDelete = CMD_COA_VIEW_DELETE,
		DeleteCOAView = CMD_COA_VIEW_DELETE,

		///<summary>Reads COA tree view (struct TzCOATree).</summary>		
		[TzCommand(TzCommand.CMD_COA_TREEVIEWS_GET, TzAccessArea.COA_TREE_VIEW, TzAccessMethod.SELECT)]
		[TzLocalization(506107, "Get chart of account elements")]
		CMD_COA_TREEVIEWS_GET = 0x138E,
		COAView = CMD_COA_TREEVIEWS_GET,
		cmdDV_COATreeView = CMD_COA_TREEVIEWS_GET,

		///<summary>Move COA element.</summary>		
		[TzCommand(TzCommand.CMD_COA_TREEVIEW_MOVE, TzAccessArea.COA_TREE_VIEW, TzAccessMethod.UPDATE, true, true, false, false)]
		[TzLocalization(506108, "Move chart of account element")]
		CMD_COA_TREEVIEW_MOVE = 0x138F,
		COAMove = CMD_COA_TREEVIEW_MOVE,

		///<summary>Save state view</summary>		
		[TzCommand(TzCommand.CMD_COA_TREEVIEW_STATE, TzAccessArea.COA_VIEW, TzAccessMethod.UPDATE, true, true, false, false)]
		[TzLocalization(506109, "Save state chart of account element")]
		CMD_COA_TREEVIEW_STATE = 0x1390,
		COATreeViewStateProcessing = CMD_COA_TREEVIEW_STATE,
		// 015 TzBalanceSheet.StateProcessing: geöffnete Gruppen (COATreeViewState, COAView, AccountArea) wie 015 TzCOATreeView
		// (war CMD_UPDATE_COA_GRID_COLUMNS_ORDER)
		COA_GL_BALANCE_SHEET_SAVE = CMD_COA_TREEVIEW_STATE,

		///<summary>Creates new a subtree in chart of account with new DID in FID descriptor.</summary>		
		[TzCommand(TzCommand.CMD_COA_TREEITEM_NEW, TzAccessArea.COA_TREE_VIEW, TzAccessMethod.NONE)]
		[TzLocalization(506110, "Create new chart of account element")]
		CMD_COA_TREEITEM_NEW = 0x1391,
		COAAdd = CMD_COA_TREEITEM_NEW,

		///<summary>Gets COA tree items from DB; DID==0 refers to chart of account. There is no way to choose chart of account view.</summary>		
		[TzCommand(TzCommand.CMD_COA_TREEITEM_GET, TzAccessArea.COA_TREE_VIEW, TzAccessMethod.NONE)]
		[TzLocalization(506111, "Get chart of account element properties")]
		CMD_COA_TREEITEM_GET = 0x1392,

		///<summary>Saves chart of account item.</summary>		
		[TzCommand(TzCommand.CMD_COA_TREEITEM_SAVE, TzAccessArea.COA_TREE_VIEW, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506112, "Save chart of account element")]
		CMD_COA_TREEITEM_SAVE = 0x1393,
		CMD_COATREEVIEW_SAVE = CMD_COA_TREEITEM_SAVE,
		// der Editor des Kontenplan-Elements (015 TzCOAElementEditor.SaveClick) speichert damit einen Eintrag des Baums
		COATreeViewEdit = CMD_COA_TREEITEM_SAVE,
		COA_TREE_VIEW_UPDATE = CMD_COA_TREEITEM_SAVE,
		ChartOfAccountsSaveTreeView = CMD_COA_TREEITEM_SAVE,
		SaveCOATreeView = CMD_COA_TREEITEM_SAVE,

		///<summary>Deletes chart of account item. The item and all its children.</summary>		
		[TzCommand(TzCommand.CMD_COA_TREEITEM_DELETE, TzAccessArea.COA_TREE_VIEW, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506113, "Delete chart of account element")]
		CMD_COA_TREEITEM_DELETE = 0x1394,
		CMD_COATREEVIEW_DELETE = CMD_COA_TREEITEM_DELETE,
		COARemove = CMD_COA_TREEITEM_DELETE,
		DeleteCOATreeView = CMD_COA_TREEITEM_DELETE,

		///<summary>Gets account areas (Struct TzCOAAccountArea[]).</summary>		
		[TzCommand(TzCommand.CMD_COA_ACCOUNTAREAS_GET, TzAccessArea.ACCOUNT_AREA, TzAccessMethod.SELECT)]
		[TzLocalization(506114, "Get account areas")]
		CMD_COA_ACCOUNTAREAS_GET = 0x1395,

		///<summary>Saves account area.</summary>		
		[TzCommand(TzCommand.CMD_COA_ACCOUNTAREA_SAVE, TzAccessArea.ACCOUNT_AREA, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506115, "Save account area")]
		CMD_COA_ACCOUNTAREA_SAVE = 0x1396,
		CMD_ACCOUNTAREA_SAVE = CMD_COA_ACCOUNTAREA_SAVE,
		COAEditAccountArea = CMD_COA_ACCOUNTAREA_SAVE,
		SaveAccountArea = CMD_COA_ACCOUNTAREA_SAVE,

		///<summary>Deletes account area. Uses TzCOAAccountArea.FID to find the area in DB. Item with FID == 0 can not be deleted!</summary>		
		[TzCommand(TzCommand.CMD_COA_ACCOUNTAREA_DELETE, TzAccessArea.ACCOUNT_AREA, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506116, "Delete account area")]
		CMD_COA_ACCOUNTAREA_DELETE = 0x1397,
		COARemoveAccountArea = CMD_COA_ACCOUNTAREA_DELETE,
		DELETE_ACCOUNT_AREA = CMD_COA_ACCOUNTAREA_DELETE,
		DeleteAccountArea = CMD_COA_ACCOUNTAREA_DELETE,

		///<summary>Returns counter details by ID_FROM descriptor.</summary>		
		[TzCommand(TzCommand.CMD_COA_COUNTER_DETAILS_GET, TzAccessArea.COUNTER, TzAccessMethod.SELECT)]
		[TzLocalization(506117, "Get counter details")]
		CMD_COA_COUNTER_DETAILS_GET = 0x1398,
		COAViewCounterInfo = CMD_COA_COUNTER_DETAILS_GET,

		///<summary>Sets VAT column and advance payment column. (IDs have default values)</summary>		
		[TzCommand(TzCommand.CMD_COA_COUNTER_DETAIL_SET, TzAccessArea.COUNTER, TzAccessMethod.UPDATE, true, true, false, false)]
		[TzLocalization(506118, "Set counter details")]
		CMD_COA_COUNTER_DETAIL_SET = 0x1399,
		COASetCOACounter = CMD_COA_COUNTER_DETAIL_SET,

		///<summary>Reads account info.</summary>		
		[TzCommand(TzCommand.CMD_COA_ACCOUNTINFO_GET, TzAccessArea.ACCOUNT, TzAccessMethod.SELECT)]
		[TzLocalization(506119, "Get account properties")]
		CMD_COA_ACCOUNTINFO_GET = 0x139A,
		CMD_COA_ACCOUNT_INFO_GET = CMD_COA_ACCOUNTINFO_GET,
		COAAccountInfoGet = CMD_COA_ACCOUNTINFO_GET,

		///<summary>Returns accounts from the client.</summary>		
		[TzCommand(TzCommand.CMD_COA_ACCOUNTS_GET, TzAccessArea.ACCOUNT, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506201, "Get accounts")]
		CMD_COA_ACCOUNTS_GET = 0x139B,
		AM_LISTBALANCE = CMD_COA_ACCOUNTS_GET,
		CMD_LOAD_ACCOUNTLIST = CMD_COA_ACCOUNTS_GET,
		GetAccounts = CMD_COA_ACCOUNTS_GET,
		ReadAccounts = CMD_COA_ACCOUNTS_GET,
		getAccounts = CMD_COA_ACCOUNTS_GET,

		///<summary>Reads account starting balances and counter balances.</summary>		
		[TzCommand(TzCommand.CMD_COA_ACCOUNT_STARTING_BALANCE_GET, TzAccessArea.ACCOUNT, TzAccessMethod.SELECT)]
		[TzLocalization(506120, "Get account starting balance")]
		CMD_COA_ACCOUNT_STARTING_BALANCE_GET = 0x139C,
		COAGetAccountStartBalance = CMD_COA_ACCOUNT_STARTING_BALANCE_GET,

		///<summary>Store account starting balance into client database.</summary>		
		[TzCommand(TzCommand.CMD_COA_ACCOUNT_STARTING_BALANCE_SAVE, TzAccessArea.ACCOUNT, TzAccessMethod.UPDATE, true, true, false, false)]
		[TzLocalization(506121, "Save account starting balance")]
		CMD_COA_ACCOUNT_STARTING_BALANCE_SAVE = 0x139D,
		CMD_ACCOUNT_STARTING_BALANCE = CMD_COA_ACCOUNT_STARTING_BALANCE_SAVE,
		SaveAccountStartingBalance = CMD_COA_ACCOUNT_STARTING_BALANCE_SAVE,
		SetAccountStartingBalance = CMD_COA_ACCOUNT_STARTING_BALANCE_SAVE,
		UpdAccountStBalance = CMD_COA_ACCOUNT_STARTING_BALANCE_SAVE,

		///<summary>Recalculates balances. Uses same dialog as VC.</summary>		
		[TzCommand(TzCommand.CMD_COA_ACCOUNT_BALANCE_RECALCULATE, TzAccessArea.RECALC_BALANCE, TzAccessMethod.ALLOWED, true, true, false, false)]
		[TzLocalization(506239, "Recalculate accounts balances")]
		CMD_COA_ACCOUNT_BALANCE_RECALCULATE = 0x139E,
		RecalculateBalances = CMD_COA_ACCOUNT_BALANCE_RECALCULATE,

		///<summary>Reads COA tree view directly from database for userinput views (struct TzCOATree).</summary>		
		[TzCommand(TzCommand.CMD_COA_TREEVIEWS_GET_TREE, TzAccessArea.COA_TREE_VIEW, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506107, "Get chart of account elements")]
		CMD_COA_TREEVIEWS_GET_TREE = 0x139F,
		C_LOAD_AND_FILL_COA_TREE_VIEW = CMD_COA_TREEVIEWS_GET_TREE,
		ReadCOATreeView = CMD_COA_TREEVIEWS_GET_TREE,

		///<summary>Get COA parents of single account.</summary>		
		[TzCommand(TzCommand.CMD_COA_ACCOUNTS_COA_PARENTS_GET, TzAccessArea.COA_TREE_VIEW, TzAccessMethod.SELECT)]
		[TzLocalization(506380, "Get COA parents of an account")]
		CMD_COA_ACCOUNTS_COA_PARENTS_GET = 0x13A0,

		///<summary>Create New COA Account.</summary>		
		[TzCommand(TzCommand.CMD_COA_ACCOUNT_NEW, TzAccessArea.ACCOUNT, TzAccessMethod.INSERT)]
		[TzLocalization(506388, "Create new account")]
		CMD_COA_ACCOUNT_NEW = 0x13A1,
		CMD_ACCOUNT_NEW = CMD_COA_ACCOUNT_NEW,
		NewCoa = CMD_COA_ACCOUNT_NEW,
		UpcAccount = CMD_COA_ACCOUNT_NEW,

		///<summary>Execute command on COA.</summary>		
		[TzCommand(TzCommand.CMD_COA_MIGRATION, TzAccessArea.COA, TzAccessMethod.SELECT | TzAccessMethod.UPDATE | TzAccessMethod.INSERT)]
		[TzLocalization(506465, "COA Migration")]
		CMD_COA_MIGRATION = 0x13A2,
		ClientConfigMigrateCOAFromFile = CMD_COA_MIGRATION,

		///<summary>Export HRM2 Chart of account</summary>		
		[TzCommand(TzCommand.CMD_COA_EXPORT_HRM2, TzAccessArea.COA, TzAccessMethod.SELECT)]
		[TzLocalization("Export COA HRM2")]
		CMD_COA_EXPORT_HRM2 = 0x13A3,

		///<summary>Prepare export HRM2 Chart of account</summary>		
		[TzCommand(TzCommand.CMD_COA_EXPORT_HRM2_PREPARE, TzAccessArea.COA, TzAccessMethod.SELECT)]
		[TzLocalization("Prepare export COA HRM2")]
		CMD_COA_EXPORT_HRM2_PREPARE = 0x13A4,

		///<summary>Gets cost center methods.</summary>		
		[TzCommand(TzCommand.CMD_COSTCENTERMETHODS_GET, TzAccessArea.COST_CENTER, TzAccessMethod.SELECT)]
		[TzLocalization(506122, "Get cost center methods")]
		CMD_COSTCENTERMETHODS_GET = 0x13ED,

		///<summary>Saves a cost center method.</summary>		
		[TzCommand(TzCommand.CMD_COSTCENTERMETHOD_SET, TzAccessArea.COST_CENTER, TzAccessMethod.UPDATE, true, true, false, false)]
		[TzLocalization(506123, "Set cost center method")]
		CMD_COSTCENTERMETHOD_SET = 0x13EE,

		///<summary>Deletes a cost center method.</summary>		
		[TzCommand(TzCommand.CMD_COSTCENTERMETHOD_DELETE, TzAccessArea.COST_CENTER, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506124, "Delete cost center method")]
		CMD_COSTCENTERMETHOD_DELETE = 0x13EF,

		///<summary>Gets cost center object. Uses TzCostCenter.FID as key for reading.</summary>		
		[TzCommand(TzCommand.CMD_COSTCENTERS_GET, TzAccessArea.COST_CENTER, TzAccessMethod.SELECT)]
		[TzLocalization(506125, "Get cost centers")]
		CMD_COSTCENTERS_GET = 0x13F0,
		GetCostCenterList = CMD_COSTCENTERS_GET,

		///<summary>Deletes cost center. Also deletes all children items.</summary>			
		[TzCommand(TzCommand.CMD_COSTCENTER_DELETE, TzAccessArea.COST_CENTER, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506127, "Delete cost center")]
		CMD_COSTCENTER_DELETE = 0x13F2,

		/// Get projects
		[TzCommand(TzCommand.CMD_PROJECT_GET, TzAccessArea.COST_CENTER, TzAccessMethod.SELECT)]
		[TzLocalization(506343, "Get projects")]
		CMD_PROJECT_GET = 0x13F3,
		GetProjects = CMD_PROJECT_GET,

		/// Save project
		[TzCommand(TzCommand.CMD_PROJECT_SET, TzAccessArea.COST_CENTER, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506344, "Set project")]
		CMD_PROJECT_SET = 0x13F4,
		InsertUpdateProject = CMD_PROJECT_SET,
		UpcProject = CMD_PROJECT_SET,

		/// Delete project
		[TzCommand(TzCommand.CMD_PROJECT_DELETE, TzAccessArea.COST_CENTER, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506345, "Delete project")]
		CMD_PROJECT_DELETE = 0x13F5,
		DeleteProject = CMD_PROJECT_DELETE,

		///<summary>Returns cost center TreeViews</summary>		
		[TzCommand(TzCommand.CMD_CC_TREEITEMS_GET, TzAccessArea.COST_CENTER, TzAccessMethod.SELECT)]
		[TzLocalization(506397, "Get cost centers Tree")]
		CMD_CC_TREEITEMS_GET = 0x13F6,
		GetCCs = CMD_CC_TREEITEMS_GET,
		GetCostCenters = CMD_CC_TREEITEMS_GET,
		LoadDimensions = CMD_CC_TREEITEMS_GET,

		///<summary>Creates new cost center TreeView item</summary>		
		[TzCommand(TzCommand.CMD_CC_TREEITEM_NEW, TzAccessArea.COST_CENTER, TzAccessMethod.INSERT, true, true, false, false)]
		[TzLocalization(506398, "Create new cost center element")]
		CMD_CC_TREEITEM_NEW = 0x13F7,
		GetCCOptions = CMD_CC_TREEITEM_NEW,

		/// <summary>
		/// Save cost center TreeView item
		/// Ddescriptors:
		/// ID_FROM - FID of saved item
		/// ID_TO - New parent of this item (structure will be automatically recalculated)
		/// Also postings are moved if cost center is changed
		/// </summary>
		[TzCommand(TzCommand.CMD_CC_TREEITEM_SAVE, TzAccessArea.COST_CENTER, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506399, "Save cost center element")]
		CMD_CC_TREEITEM_SAVE = 0x13F8,
		SetCostCenter = CMD_CC_TREEITEM_SAVE,
		SetCostCenterGroup = CMD_CC_TREEITEM_SAVE,
		UpcCostCenter = CMD_CC_TREEITEM_SAVE,
		UpdateCC = CMD_CC_TREEITEM_SAVE,

		/// <summary>
		/// Move cost center TreeView item
		/// Ddescriptors:
		/// ID_FROM - FID of item
		/// ID_TO - New parent of this item (structure will be automatically recalculated)
		/// Also postings are moved if cost center is changed
		/// </summary>
		[TzCommand(TzCommand.CMD_CC_TREEITEM_MOVE, TzAccessArea.COST_CENTER, TzAccessMethod.UPDATE, true, true, false, false)]
		[TzLocalization(506400, "Move cost center element")]
		CMD_CC_TREEITEM_MOVE = 0x13F9,
		MoveCC = CMD_CC_TREEITEM_MOVE,

		///<summary>Delete a TreeView item</summary>		
		[TzCommand(TzCommand.CMD_CC_TREEITEM_DELETE, TzAccessArea.COST_CENTER, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506401, "Delete cost center element")]
		CMD_CC_TREEITEM_DELETE = 0x13FA,
		DeleteCC = CMD_CC_TREEITEM_DELETE,

		///<summary>Returns a single cost center TreeView item</summary>		
		[TzCommand(TzCommand.CMD_CC_TREEITEM_GET, TzAccessArea.COST_CENTER, TzAccessMethod.SELECT)]
		[TzLocalization(506402, "Get cost center TreeItem")]
		CMD_CC_TREEITEM_GET = 0x13FB,
		GetCC = CMD_CC_TREEITEM_GET,

		///<summary>Returns cost center statement - posting list for the selected cost center in the given time period</summary>		
		[TzCommand(TzCommand.CMD_CC_STATEMENT_GET, TzAccessArea.COST_CENTER, TzAccessMethod.SELECT)]
		[TzLocalization(506403, "Get cost center postings")]
		CMD_CC_STATEMENT_GET = 0x13FC,
		GetCCStatement = CMD_CC_STATEMENT_GET,

		///<summary>Returns cost center balance, current and prior budget amounts</summary>		
		[TzCommand(TzCommand.CMD_CC_AMOUNTS_GET, TzAccessArea.COST_CENTER, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506498, "Get cost center balance and budget amounts")]
		CMD_CC_AMOUNTS_GET = 0x13FD,
		AM_CC_LISTBALANCE = CMD_CC_AMOUNTS_GET,
		CMD_CC_DATA_LIST = CMD_CC_AMOUNTS_GET,
		ReadCCAmounts = CMD_CC_AMOUNTS_GET,

		///<summary>Loads the whole list of parties in the client database to the clients memory; this cannot fail</summary>		
		[TzCommand(TzCommand.CMD_PARTIES_LOAD, TzAccessArea.PARTY, TzAccessMethod.SELECT)]
		[TzLocalization(506221, "Load parties")]
		CMD_PARTIES_LOAD = 0x1451,

		///<summary>Find a party for creating coresponding GUI filters.</summary>		
		[TzCommand(TzCommand.CMD_PARTY_FIND, TzAccessArea.PARTY, TzAccessMethod.SELECT)]
		[TzLocalization(506222, "Find party")]
		CMD_PARTY_FIND = 0x1452,
		FindParty = CMD_PARTY_FIND,
		GetPartyByNum = CMD_PARTY_FIND,

		///<summary>Returns parties.</summary>		
		[TzCommand(TzCommand.CMD_PARTIES_GET, TzAccessArea.PARTY, TzAccessMethod.SELECT)]
		[TzLocalization(506128, "Get parties")]
		CMD_PARTIES_GET = 0x1453,
		GetParties = CMD_PARTIES_GET,
		GetPartyList = CMD_PARTIES_GET,
		LoadParties = CMD_PARTIES_GET,
		UpdatePartyDataView = CMD_PARTIES_GET,

		///<summary>Returns party by TzParty.FID</summary>		
		[TzCommand(TzCommand.CMD_PARTY_GET, TzAccessArea.PARTY, TzAccessMethod.SELECT)]
		[TzLocalization(506129, "Get party properties")]
		CMD_PARTY_GET = 0x1454,
		GetParty = CMD_PARTY_GET,
		LoadParty = CMD_PARTY_GET,
		getParty = CMD_PARTY_GET,

		///<summary>Saves party.</summary>		
		[TzCommand(TzCommand.CMD_PARTY_SAVE, TzAccessArea.PARTY, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506130, "Save party")]
		CMD_PARTY_SAVE = 0x1455,
		AddParty = CMD_PARTY_SAVE,
		CmdSetCustomerContactData = CMD_PARTY_SAVE,
		EditParty = CMD_PARTY_SAVE,
		SaveParty = CMD_PARTY_SAVE,
		UpdateParty = CMD_PARTY_SAVE,
		upsertParty = CMD_PARTY_SAVE,

		///<summary>Deletes party by TzParty.FID</summary>		
		[TzCommand(TzCommand.CMD_PARTY_DELETE, TzAccessArea.PARTY, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506131, "Delete party")]
		CMD_PARTY_DELETE = 0x1456,
		CmdCustomerDelete = CMD_PARTY_DELETE,
		DeleteParties = CMD_PARTY_DELETE,
		DeleteParty = CMD_PARTY_DELETE,
		deletePartyFreePartyNum = CMD_PARTY_DELETE,

		///<summary>Saves creditor information to the party. (uses TzParty.FID). If TzParty.FID is not saved yet, creates new party.</summary>		
		[TzCommand(TzCommand.CMD_PARTY_CREDITOR_SAVE, TzAccessArea.CREDITOR, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506132, "Save creditor")]
		CMD_PARTY_CREDITOR_SAVE = 0x1457,
		AddCreditor = CMD_PARTY_CREDITOR_SAVE,
		EditCreditor = CMD_PARTY_CREDITOR_SAVE,
		MD_BP_Creditor_SAVE = CMD_PARTY_CREDITOR_SAVE,
		SaveCreditor = CMD_PARTY_CREDITOR_SAVE,
		UpdateCreditor = CMD_PARTY_CREDITOR_SAVE,

		///<summary>Deletes party creditor with TzParty.FID given by ID_FROM descriptor</summary>		
		[TzCommand(TzCommand.CMD_PARTY_CREDITOR_DELETE, TzAccessArea.CREDITOR, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506133, "Delete creditor")]
		CMD_PARTY_CREDITOR_DELETE = 0x1458,
		DeleteCreditor = CMD_PARTY_CREDITOR_DELETE,
		MD_BP_Creditor_DELETE = CMD_PARTY_CREDITOR_DELETE,

		///<summary>Saves debtor information to the party. (uses TzParty.FID). If TzParty.FID is not saved yet, creates new party.</summary>		
		[TzCommand(TzCommand.CMD_PARTY_DEBTOR_SAVE, TzAccessArea.DEBTOR, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506134, "Save debtor")]
		CMD_PARTY_DEBTOR_SAVE = 0x1459,
		AddDebtor = CMD_PARTY_DEBTOR_SAVE,
		EditDebtor = CMD_PARTY_DEBTOR_SAVE,
		MD_BP_Debtor_SAVE = CMD_PARTY_DEBTOR_SAVE,
		SaveDebtor = CMD_PARTY_DEBTOR_SAVE,
		UpdateDebtor = CMD_PARTY_DEBTOR_SAVE,

		///<summary>Deletes party debtor with TzParty.FID given by ID_FROM descriptor.</summary>		
		[TzCommand(TzCommand.CMD_PARTY_DEBTOR_DELETE, TzAccessArea.DEBTOR, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506135, "Delete debtor")]
		CMD_PARTY_DEBTOR_DELETE = 0x145A,
		DeleteDebtor = CMD_PARTY_DEBTOR_DELETE,
		MD_BP_Debtor_DELETE = CMD_PARTY_DEBTOR_DELETE,

		///<summary>Get party debitor and creditor information directly from tables</summary>		
		[TzCommand(TzCommand.CMD_PARTY_GET_DETAIL, TzAccessArea.PARTY, TzAccessMethod.SELECT)]
		[TzLocalization(506136, "Get party detail")]
		CMD_PARTY_GET_DETAIL = 0x145B,
		CmdGetCustomerContactData = CMD_PARTY_GET_DETAIL,
		GetPartyCardData = CMD_PARTY_GET_DETAIL,

		///<summary>Get open items of an account for a party</summary>		
		[TzCommand(TzCommand.CMD_PARTY_GET_INVOICES, TzAccessArea.PARTY, TzAccessMethod.SELECT)]
		[TzLocalization(506137, "Get party invoices")]
		CMD_PARTY_GET_INVOICES = 0x145C,
		GetPostedJournalForInvoiceId = CMD_PARTY_GET_INVOICES,

		///<summary>Returns parties with full info.</summary> TzCommandList.PARTIES_GET		
		[TzCommand(TzCommand.CMD_PARTIES_EXT_GET, TzAccessArea.NONE, TzAccessMethod.NONE)]
		[TzLocalization(506297, "Get parties by query")]
		CMD_PARTIES_EXT_GET = 0x145D,

		///<summary>Recalculate party numbers</summary>		
		[TzCommand(TzCommand.CMD_PARTIES_RECALCULATE_NUMBERS, TzAccessArea.PARTY, TzAccessMethod.UPDATE)]
		[TzLocalization(506310, "Recalculate party numbers")]
		CMD_PARTIES_RECALCULATE_NUMBERS = 0x145E,
		ConvertFreePartyNum = CMD_PARTIES_RECALCULATE_NUMBERS,

		///<summary>Find a party independent</summary>		
		[TzCommand(TzCommand.CMD_PARTY_FIND_FREE, TzAccessArea.PARTY, TzAccessMethod.SELECT)]
		[TzLocalization(506222, "Find party")]
		CMD_PARTY_FIND_FREE = 0x145F,
		FindFreeParty = CMD_PARTY_FIND_FREE,
		GetPartyByFreeNum = CMD_PARTY_FIND_FREE,

		///<summary>Get party information by BPIID</summary>		
		[TzCommand(TzCommand.CMD_PARTY_GET_PARTY_INFO, TzAccessArea.PARTY, TzAccessMethod.SELECT)]
		[TzLocalization(506129, "Get party properties")]
		CMD_PARTY_GET_PARTY_INFO = 0x1460,
		GetPartyInfo = CMD_PARTY_GET_PARTY_INFO,

		///<summary>Get party invoice recognize info</summary>		
		[TzCommand(TzCommand.CMD_PARTY_PARTYPRODUCTS_GET, TzAccessArea.PARTY, TzAccessMethod.SELECT)]
		[TzLocalization(506448, "Get party products")]
		CMD_PARTY_PARTYPRODUCTS_GET = 0x1461,

		///<summary>Save party invoice recognize info</summary>		
		[TzCommand(TzCommand.CMD_PARTY_PARTYPRODUCT_SAVE, TzAccessArea.PARTY, TzAccessMethod.UPSERT, true, true, false, false)]
		[TzLocalization(506449, "Save party product")]
		CMD_PARTY_PARTYPRODUCT_SAVE = 0x1462,

		///<summary>Delete party invoice recognize info</summary>		
		[TzCommand(TzCommand.CMD_PARTY_PARTYPRODUCT_DELETE, TzAccessArea.PARTY, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506450, "Delete party product")]
		CMD_PARTY_PARTYPRODUCT_DELETE = 0x1463,

		///<summary>Gets party paryslip info</summary>		
		[TzCommand(TzCommand.CMD_PARTY_GET_PARTY_PAYSLIPS, TzAccessArea.PARTY, TzAccessMethod.SELECT)]
		[TzLocalization(506454, "Get party payslips")]
		CMD_PARTY_GET_PARTY_PAYSLIPS = 0x1464,

		/// <summary>
		/// Merges two parties
		/// Descriptors:
		/// ID_FROM - FID of party to be removed, invoices referencring it will be changed to ID_TO
		/// ID_TO - FID of party to keep
		/// </summary>
		[TzCommand(TzCommand.CMD_PARTY_MERGE, TzAccessArea.PARTY, TzAccessMethod.UPDATE)]
		[TzLocalization("Merge parties")]
		CMD_PARTY_MERGE = 0x1465,
		MERGE_PARTIES = CMD_PARTY_MERGE,

		///<summary>Loads the whole list of transactions in the client database to the clients memory; this cannot fail</summary>		
		[TzCommand(TzCommand.CMD_TRANSACTIONS_LOAD, TzAccessArea.TRANSACTION, TzAccessMethod.SELECT)]
		[TzLocalization(506202, "Load transactions")]
		CMD_TRANSACTIONS_LOAD = 0x1519,
		MD_TRX_Transaction_LOAD = CMD_TRANSACTIONS_LOAD,

		///<summary>Returns list of transactions for transaction views.</summary>		
		[TzCommand(TzCommand.CMD_TRANSACTIONS_GET, TzAccessArea.TRANSACTION, TzAccessMethod.SELECT)]
		[TzLocalization(506138, "Get transactions")]
		CMD_TRANSACTIONS_GET = 0x151A,
		GetTransactionList = CMD_TRANSACTIONS_GET,
		GetTransactions = CMD_TRANSACTIONS_GET,

		///<summary>Returns one transaction.</summary>		
		[TzCommand(TzCommand.CMD_TRANSACTION_GET, TzAccessArea.NONE, TzAccessMethod.SELECT)]
		[TzLocalization(506139, "Get transaction")]
		CMD_TRANSACTION_GET = 0x151B,
		GetTransactionByGuid = CMD_TRANSACTION_GET,
		MD_TRX_Transaction_SELECT = CMD_TRANSACTION_GET,

		///<summary>Find a transaction for creating coresponding GUI filters.</summary>		
		[TzCommand(TzCommand.CMD_TRANSACTION_FIND, TzAccessArea.TRANSACTION, TzAccessMethod.SELECT)]
		[TzLocalization(506223, "Find transaction")]
		CMD_TRANSACTION_FIND = 0x151C,
		MD_TRX_Transaction_FIND = CMD_TRANSACTION_FIND,

		///<summary>Get currency info</summary>		
		[TzCommand(TzCommand.CMD_MONEYINFO_GET, TzAccessArea.MONEY_TRANSACTION, TzAccessMethod.SELECT)]
		[TzLocalization(506140, "Get money info")]
		CMD_MONEYINFO_GET = 0x151D,
		ActionGetMoneyFormInfo = CMD_MONEYINFO_GET,

		///<summary>Generates dialog for Money tab.</summary>		
		[TzCommand(TzCommand.CMD_MONEYVIEW_GET, TzAccessArea.NONE, TzAccessMethod.NONE)]
		[TzLocalization(506141, "Get money view")]
		CMD_MONEYVIEW_GET = 0x151E,
		ActionGetMoneyFrmView = CMD_MONEYVIEW_GET,

		///<summary>Updates transaction.</summary>		
		[TzModifyCommand(TzCommand.CMD_TRANSACTION_SAVE, TzAccessArea.TRANSACTION, TzAccessMethod.NONE, true, true)]
		[TzLocalization(506142, "Save transaction")]
		CMD_TRANSACTION_SAVE = 0x151F,
		ESRPaymentEditorSave = CMD_TRANSACTION_SAVE,
		MD_TRX_Transaction_SAVE = CMD_TRANSACTION_SAVE,
		PostTransaction = CMD_TRANSACTION_SAVE,
		SaveTransaction = CMD_TRANSACTION_SAVE,
		TransactionPayment_Insert = CMD_TRANSACTION_SAVE,
		TransactionSave = CMD_TRANSACTION_SAVE,
		WritePostings = CMD_TRANSACTION_SAVE,

		///<summary>Deletes transaction.</summary>		
		[TzModifyCommand(TzCommand.CMD_TRANSACTION_DELETE, TzAccessArea.NONE, TzAccessMethod.NONE, true, true)]
		[TzLocalization(506143, "Delete transaction")]
		CMD_TRANSACTION_DELETE = 0x1520,
		DeleteTransaction = CMD_TRANSACTION_DELETE,
		MD_TRX_Transaction_DELETE = CMD_TRANSACTION_DELETE,

		///<summary>Save reverse transaction. List which transaction should be reversed and with which date.</summary>		
		[TzCommand(TzCommand.CMD_TRANSACTION_REVERSE_SAVE, TzAccessArea.TRANSACTION, TzAccessMethod.UPSERT, true, true, false, false)]
		[TzLocalization(506224, "Save reverse transaction(s)")]
		CMD_TRANSACTION_REVERSE_SAVE = 0x1521,
		BackPostingsReverse = CMD_TRANSACTION_REVERSE_SAVE,

		///<summary>Creates a view of transaction which reverses the existing transaction.</summary>		
		[TzCommand(TzCommand.CMD_TRANSACTION_REVERSE_GET, TzAccessArea.TRANSACTION, TzAccessMethod.SELECT)]
		[TzLocalization(506225, "Get reverse transaction(s)")]
		CMD_TRANSACTION_REVERSE_GET = 0x1522,
		GeneralLedgerBackpostingData = CMD_TRANSACTION_REVERSE_GET,

		///<summary>Gets valuation account.</summary>		
		[TzCommand(TzCommand.CMD_VALUATION_ACCOUNT_GET, TzAccessArea.TRANSACTION, TzAccessMethod.SELECT)]
		[TzLocalization(506235, "Get valuation account")]
		CMD_VALUATION_ACCOUNT_GET = 0x1523,
		ValuationGetFCAccounts = CMD_VALUATION_ACCOUNT_GET,

		///<summary>Save transactions</summary>		
		[TzModifyCommand(TzCommand.CMD_TRANSACTIONS_SAVE, TzAccessArea.TRANSACTION, TzAccessMethod.UPSERT, true, true)]
		[TzLocalization(506236, "Save Transactions")]
		CMD_TRANSACTIONS_SAVE = 0x1524,
		// Name des Erzeugens wiederkehrender Buchungen (015 TzFormRecurrentTransactionCreate): Belege, Buchungen und RecurrentTransactionLink
		CreateRecurrentTransaction = CMD_TRANSACTIONS_SAVE,

		///<summary>Get valuation data. Sent when OK was pressed in Currency date dialog. Descriptors: ID-FROM: to date ID-TO: from date-into date ID-ValuationFID: account valuation fid To get valid dates use C_GetMaxAccountingPeriodEnd function </summary>		
		[TzCommand(TzCommand.CMD_VALUATION_DATA_GET, TzAccessArea.TRANSACTION, TzAccessMethod.SELECT)]
		[TzLocalization(506237, "Get valuation data")]
		CMD_VALUATION_DATA_GET = 0x1525,
		CMD_EXTRACT = CMD_VALUATION_DATA_GET,
		GetValuation = CMD_VALUATION_DATA_GET,

		///<summary>Get list of wrong valuation postings</summary>		
		[TzCommand(TzCommand.CMD_VALUATION_WRONG_POSTING_GET, TzAccessArea.TRANSACTION, TzAccessMethod.SELECT)]
		[TzLocalization(506267, "Get wrong valuation postings")]
		CMD_VALUATION_WRONG_POSTING_GET = 0x1527,
		ValuationViceDei = CMD_VALUATION_WRONG_POSTING_GET,

		///<summary>Update posting's valuation flag</summary>		
		[TzCommand(TzCommand.CMD_VALUATION_WRONG_POSTING_UPDATE, TzAccessArea.TRANSACTION, TzAccessMethod.UPDATE, true, true, false, false)]
		[TzLocalization(506268, "Update wrong valuation postings")]
		CMD_VALUATION_WRONG_POSTING_UPDATE = 0x1528,
		REVVALU_RecalculatePostings = CMD_VALUATION_WRONG_POSTING_UPDATE,

		///<summary>Get list of wrong VAT postings</summary>		
		[TzCommand(TzCommand.CMD_VAT_WRONG_POSTING_GET, TzAccessArea.TRANSACTION, TzAccessMethod.SELECT)]
		[TzLocalization(506275, "Get wrong VAT postings")]
		CMD_VAT_WRONG_POSTING_GET = 0x1529,
		VatValuationViceDei = CMD_VAT_WRONG_POSTING_GET,

		///<summary>Update wrong VAT postings</summary>		
		[TzCommand(TzCommand.CMD_VAT_WRONG_POSTING_UPDATE, TzAccessArea.TRANSACTION, TzAccessMethod.UPDATE, true, true, false, false)]
		[TzLocalization(506276, "Update wrong VAT postings")]
		CMD_VAT_WRONG_POSTING_UPDATE = 0x152A,
		// die gewählten Belege von 015 TzFormVATWrongPostings (Tabelle Transaction mit transactionID, wie bllUpdateWrongVatPostings sie liest)
		Recalculate_VAT_Failed_Postings = CMD_VAT_WRONG_POSTING_UPDATE,

		///<summary>Select COA Grid</summary>		
		[TzCommand(TzCommand.CMD_GET_COA_GRID, TzAccessArea.BALANCE_SHEET, TzAccessMethod.SELECT, true, true, false, false)]
		[TzLocalization(506306, "Select COA Grid")]
		CMD_GET_COA_GRID = 0x152B,
		COA_GL_BALANCE_SHEET_SELECT = CMD_GET_COA_GRID,

		///<summary>Get Custom Account Balance</summary>		
		[TzCommand(TzCommand.CMD_GET_ACCOUNT_CUSTOM_BALANCE, TzAccessArea.TRANSACTION, TzAccessMethod.SELECT, true, true, false, false)]
		[TzLocalization(506307, "Get Account Custom Balance")]
		CMD_GET_ACCOUNT_CUSTOM_BALANCE = 0x152C,
		AccountBalance = CMD_GET_ACCOUNT_CUSTOM_BALANCE,
		GetAccountBalanceByDate = CMD_GET_ACCOUNT_CUSTOM_BALANCE,

		///<summary>Get single accrual</summary>		
		[TzCommand(TzCommand.CMD_SINGLE_ACCRUAL, TzAccessArea.TRANSACTION, TzAccessMethod.SELECT)]
		[TzLocalization(506308, "Single accrual")]
		CMD_SINGLE_ACCRUAL = 0x152D,

		///<summary>Get periodical accrual</summary>		
		[TzCommand(TzCommand.CMD_PERIODICAL_ACCRUAL, TzAccessArea.RECURRENT_TRANSACTION, TzAccessMethod.SELECT)]
		[TzLocalization(506309, "Periodical accrual")]
		CMD_PERIODICAL_ACCRUAL = 0x152E,

		///<summary>Create transaction by report</summary>		
		[TzCommand(TzCommand.CMD_CREATE_TRANSACTION_BY_REPORT, TzAccessArea.TRANSACTION, TzAccessMethod.SELECT)]
		[TzLocalization(506353, "Create transaction")]
		CMD_CREATE_TRANSACTION_BY_REPORT = 0x152F,
		InvoiceExtendedFromReport = CMD_CREATE_TRANSACTION_BY_REPORT,
		_WritePostingsByReport = CMD_CREATE_TRANSACTION_BY_REPORT,

		/// <summary>
		/// Get account postings of accounts
		/// Descriptors:
		/// ID-ACCOUNTS - COA account numbers (".||,")
		/// ID-ASOF - from date
		/// ID-TO - to date
		/// Additional postings are generated in memory (not in DB) for each container 
		/// array: ID_ARRAYCOA. Auto reference account container: ID_RFACCOA.
		/// </summary>		
		[TzAsyncCommand(TzCommand.CMD_GET_ACCOUNT_POSTINGS, TzAccessArea.TRANSACTION, TzAccessMethod.SELECT, false, true, false)]
		[TzLocalization(506354, "Get account postings")]
		CMD_GET_ACCOUNT_POSTINGS = 0x1530,
		CMD_POSTING_SEARCH = CMD_GET_ACCOUNT_POSTINGS,
		GetAccountPostings = CMD_GET_ACCOUNT_POSTINGS,
		ViewAccountPosting2 = CMD_GET_ACCOUNT_POSTINGS,

		///<summary>Update wrong VAT postings</summary>		
		[TzCommand(TzCommand.CMD_VAT_POSTING_PERCENT_UPDATE, TzAccessArea.TRANSACTION, TzAccessMethod.UPDATE, true, true, false, false)]
		[TzLocalization(506276, "Update wrong VAT postings")]
		CMD_VAT_POSTING_PERCENT_UPDATE = 0x1531,
		VatValuationAmountConvertToPercent = CMD_VAT_POSTING_PERCENT_UPDATE,

		///<summary>Clone a transaction</summary>		
		[TzCommand(TzCommand.CMD_TRANSACTION_CLONE, TzAccessArea.NONE, TzAccessMethod.NONE, false, true, false, false)]
		[TzLocalization(506359, "Clone transaction")]
		CMD_TRANSACTION_CLONE = 0x1532,

		///<summary>Add COA grid Columns</summary>		
		[TzCommand(TzCommand.CMD_ADD_COA_GRID_COLUMN, TzAccessArea.BALANCE_SHEET, TzAccessMethod.UPSERT, true, true, false, false)]
		[TzLocalization(506371, "Add COA Grid Column")]
		CMD_ADD_COA_GRID_COLUMN = 0x1533,
		COA_BALANCESHEET_COLUMN_UPDATE = CMD_ADD_COA_GRID_COLUMN,

		///<summary>Delete COA grid Columns</summary>		
		[TzCommand(TzCommand.CMD_DELETE_COA_GRID_COLUMN, TzAccessArea.BALANCE_SHEET, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506372, "Delete COA Grid Column")]
		CMD_DELETE_COA_GRID_COLUMN = 0x1534,
		COA_BALANCESHEET_COLUMN_DELETE = CMD_DELETE_COA_GRID_COLUMN,

		///<summary>Get COA grid Columns</summary>		
		[TzCommand(TzCommand.CMD_GET_COA_GRID_COLUMN, TzAccessArea.BALANCE_SHEET, TzAccessMethod.SELECT, false, true, false, false)]
		[TzLocalization(506373, "Get COA Grid Column")]
		CMD_GET_COA_GRID_COLUMN = 0x1535,
		COA_BALANCESHEET_COLUMN_SELECT = CMD_GET_COA_GRID_COLUMN,

		///<summary>Set COA grid column order</summary>		
		[TzCommand(TzCommand.CMD_SET_COA_GRID_COLUMN_ORDER, TzAccessArea.BALANCE_SHEET, TzAccessMethod.UPSERT, true, true, false, false)]
		[TzLocalization(506375, "Set COA Grid Column order")]
		CMD_SET_COA_GRID_COLUMN_ORDER = 0x1536,

		///<summary>Get COA grid column from active settings</summary>		
		[TzCommand(TzCommand.CMD_COPY_COA_GRID_COLUMN_FROM_REPORT, TzAccessArea.BALANCE_SHEET, TzAccessMethod.UPSERT, true, true, false, false)]
		[TzLocalization(506376, "Copy COA Grid Column from report")]
		CMD_COPY_COA_GRID_COLUMN_FROM_REPORT = 0x1537,
		COA_BALANCE_SHEET_COPY_COLUMN = CMD_COPY_COA_GRID_COLUMN_FROM_REPORT,

		///<summary>Get dynamic report containing formulas</summary>		
		[TzCommand(TzCommand.CMD_GET_DYNAMIC_REPORT, TzAccessArea.BALANCE_SHEET, TzAccessMethod.SELECT, false, true, false, false)]
		[TzLocalization(506377, "Get dynamic report")]
		CMD_GET_DYNAMIC_REPORT = 0x1538,

		///<summary>Create default COA grid</summary>		
		[TzCommand(TzCommand.CMD_CREATE_DEFAULT_COA_GRID_COLUMN, TzAccessArea.BALANCE_SHEET, TzAccessMethod.UPSERT, true, true, false, false)]
		[TzLocalization(506381, "Create default COA GRid Columns")]
		CMD_CREATE_DEFAULT_COA_GRID_COLUMN = 0x1539,
		COA_GL_BALANCE_SHEET_RESET_COLUMN = CMD_CREATE_DEFAULT_COA_GRID_COLUMN,

		///<summary>Relation between account fid, fnr and fstate</summary>		
		[TzCommand(TzCommand.CMD_GET_CALCULATOR_ACCOUNT_EXSTENTION, TzAccessArea.BALANCE_SHEET, TzAccessMethod.SELECT, false, true, false, false)]
		[TzLocalization(506382, "Get Accounts exstensions")]
		CMD_GET_CALCULATOR_ACCOUNT_EXSTENTION = 0x153A,

		///<summary>Select similar texts</summary>		
		[TzCommand(TzCommand.CMD_SELECT_SIMILAR_TEXT, TzAccessArea.TRANSACTION, TzAccessMethod.SELECT, false, true, false, false)]
		[TzLocalization(506387, "Select similar texts")]
		CMD_SELECT_SIMILAR_TEXT = 0x153B,

		///<summary>Set COA grid column order</summary>		
		[TzCommand(TzCommand.CMD_UPDATE_COA_GRID_COLUMNS_ORDER, TzAccessArea.BALANCE_SHEET, TzAccessMethod.UPDATE, true, true, false, false)]
		[TzLocalization(506389, "Update Column order")]
		CMD_UPDATE_COA_GRID_COLUMNS_ORDER = 0x153C,
		// 015 TzBalanceSheet schickt unter diesem Namen Reihenfolge und Formel der Spalten (COAGridColumn: coaGridColumnID,
		// columnOrder, value), die Eingabe von OnAT.UpdateCOAGridColumnsOrder (war CMD_GET_COA_GRID)
		COA_BALANCESHEET_COLUMN_FILL = CMD_UPDATE_COA_GRID_COLUMNS_ORDER,

		///<summary>Commit deleted transaction</summary>		
		[TzCommand(TzCommand.CMD_COMMIT_DELETED_TRANSACTION, TzAccessArea.COMMIT_DELETED_TRANSACTIONS, TzAccessMethod.ALLOWED, true, false, false, false)]
		[TzLocalization(506421, "Commit deleted transactions")]
		CMD_COMMIT_DELETED_TRANSACTION = 0x153D,
		// 015 TzFormDeleteTransaction (OK): Tabelle Settings mit clientGUID, dateFrom, dateUntil je Mandant
		ClearClient = CMD_COMMIT_DELETED_TRANSACTION,

		///<summary>Get account balance from carried forward account</summary>		
		[TzCommand(TzCommand.CMD_GET_ACCOUNT_BALANCE_CF, TzAccessArea.TRANSACTION, TzAccessMethod.SELECT, false, true, false, false)]
		[TzLocalization(506428, "Get account balance CF")]
		CMD_GET_ACCOUNT_BALANCE_CF = 0x153E,
		GetBackPostingsCF = CMD_GET_ACCOUNT_BALANCE_CF,

		//prepare commit deleted transaction
		[TzCommand(TzCommand.CMD_COMMIT_DELETED_TRANSACTION_PREPARE, TzAccessArea.COMMIT_DELETED_TRANSACTIONS, TzAccessMethod.ALLOWED, false, false, false, false)]
		[TzLocalization(506432, "Prepare commit deleted transactions")]
		CMD_COMMIT_DELETED_TRANSACTION_PREPARE = 0x153F,
		DeletedTransactions = CMD_COMMIT_DELETED_TRANSACTION_PREPARE,

		///<summary>Get Transactions for mass modification</summary>						
		[TzCommand(TzCommand.CMD_TRANSACTIONS_MASS_CHANGE_GET, TzAccessArea.TRANSACTION, TzAccessMethod.SELECT)]
		[TzLocalization(506439, "Get transactions for mass change")]
		CMD_TRANSACTIONS_MASS_CHANGE_GET = 0x1540,

		///<summary>Save mass changed Transactions</summary>				
		[TzModifyCommand(TzCommand.CMD_TRANSACTIONS_MASS_CHANGE_SAVE, TzAccessArea.TRANSACTION, TzAccessMethod.UPSERT, true, true)]
		[TzLocalization(506440, "Save mass changed transactions")]
		CMD_TRANSACTIONS_MASS_CHANGE_SAVE = 0x1541,
		// 015 TzFormMassChange speichert damit die geänderten Belege mit ihren Buchungen
		POSTINGS_UPDATE = CMD_TRANSACTIONS_MASS_CHANGE_SAVE,

		//Get bank synchronisation data
		[TzModifyCommand(TzCommand.CMD_GET_BANK_SYNC_DATA, TzAccessArea.TRANSACTION, TzAccessMethod.SELECT, false, true)]
		[TzLocalization(506510, "Get bank synchronization data")]
		CMD_GET_BANK_SYNC_DATA = 0x1542,
		TZ_CS_ACCOUNTING_RECONCILIATION_GET_BANKDATA = CMD_GET_BANK_SYNC_DATA,

		//Update linked postings
		[TzModifyCommand(TzCommand.CMD_BANK_LINK_SET, TzAccessArea.TRANSACTION, TzAccessMethod.UPDATE, false, true)]
		[TzLocalization(506512, "Update linked postings")]
		CMD_BANK_LINK_SET = 0x1544,
		AccountingBankReconciliationLinkTransaction = CMD_BANK_LINK_SET,
		MANUAL_BANK_LINKING_REQUEST = CMD_BANK_LINK_SET,

		///<summary>Confirm transactions</summary>		
		[TzCommand(TzCommand.CMD_CONFIRM_TRANSACTIONS, TzAccessArea.SUPERVISOR, TzAccessMethod.ALLOWED)]
		[TzLocalization("Confirm transaction(s)")]
		CMD_CONFIRM_TRANSACTIONS = 0x1545,

		///<summary>Load invoices list</summary>		
		[TzCommand(TzCommand.CMD_INVOICES_LOAD, TzAccessArea.NONE, TzAccessMethod.SELECT)]
		[TzLocalization(506226, "Load invoices")]
		CMD_INVOICES_LOAD = 0x15E1,
		MD_TRX_Invoice_LOAD = CMD_INVOICES_LOAD,

		///<summary>Returns invoice info.</summary>		
		[TzCommand(TzCommand.CMD_INVOICES_GET, TzAccessArea.NONE, TzAccessMethod.SELECT)]
		[TzLocalization(506154, "Get invoices")]
		CMD_INVOICES_GET = 0x15E2,
		GetInvoices = CMD_INVOICES_GET,
		MD_TRX_Invoice_FILTERLOAD = CMD_INVOICES_GET,

		///<summary>Returns invoice list.</summary>		
		[TzCommand(TzCommand.CMD_INVOICE_LIST_GET, TzAccessArea.NONE, TzAccessMethod.SELECT)]
		[TzLocalization(506153, "Get invoice list")]
		CMD_INVOICE_LIST_GET = 0x15E3,
		FillReconciliationInvoices = CMD_INVOICE_LIST_GET,
		ReadInvoiceList = CMD_INVOICE_LIST_GET,

		///<summary>Find a invoice for creating coresponding GUI filters.</summary>		
		[TzCommand(TzCommand.CMD_INVOICE_FIND, TzAccessArea.NONE, TzAccessMethod.SELECT)]
		[TzLocalization(506227, "Find invoice")]
		CMD_INVOICE_FIND = 0x15E4,
		MD_TRX_Invoice_SELECT = CMD_INVOICE_FIND,

		///<summary>Return single invoice header data by ID (TzInvoice).</summary>		
		[TzCommand(TzCommand.CMD_INVOICE_GET, TzAccessArea.NONE, TzAccessMethod.SELECT)]
		[TzLocalization(506228, "Get invoice")]
		CMD_INVOICE_GET = 0x15E5,
		CmdGetInvoiceContactData = CMD_INVOICE_GET,
		GetInvoice = CMD_INVOICE_GET,
		MD_TRX_Invoice_LOADSINGLE = CMD_INVOICE_GET,

		///<summary>Saves invoice header.</summary>		
		[TzModifyCommand(TzCommand.CMD_INVOICE_SAVE, TzAccessArea.NONE, TzAccessMethod.NONE, true, true)]
		[TzLocalization(506144, "Save invoice")]
		CMD_INVOICE_SAVE = 0x15E6,
		CmdCreateInvoice = CMD_INVOICE_SAVE,
		MD_TRX_Invoice_SAVE = CMD_INVOICE_SAVE,
		SaveInvoiceExtendedTransaction = CMD_INVOICE_SAVE,

		///<summary>Deletes invoice. ID_FROM descriptor is FID of the invoice to be deleted.</summary>		
		[TzModifyCommand(TzCommand.CMD_INVOICE_DELETE, TzAccessArea.NONE, TzAccessMethod.NONE, true, true)]
		[TzLocalization(506145, "Delete invoice")]
		CMD_INVOICE_DELETE = 0x15E7,
		MD_TRX_Invoice_DELETE = CMD_INVOICE_DELETE,

		///<summary>Select invoice for New Recalculation.</summary>		
		[TzCommand(TzCommand.CMD_INVOICE_SELECT_FOR_RECALCULATION, TzAccessArea.RECALC_INVOICE, TzAccessMethod.ALLOWED)]
		[TzLocalization(506233, "Select invoice for recalculation")]
		CMD_INVOICE_SELECT_FOR_RECALCULATION = 0x15E8,
		// 015 Menü "Recalculate invoice amounts" (mbi_ConvertInvoices_Click), danach InvoiceRecalculateAmount
		GetConvertReceivablesInvoicesParams = CMD_INVOICE_SELECT_FOR_RECALCULATION,

		///<summary>Recalc invoice amounts.</summary>		
		[TzCommand(TzCommand.CMD_INVOICE_RECALCULATE_AMOUNTS, TzAccessArea.RECALC_INVOICE, TzAccessMethod.ALLOWED, true, true, false, false)]
		[TzLocalization(506234, "Recalculate invoice amounts")]
		CMD_INVOICE_RECALCULATE_AMOUNTS = 0x15E9,
		InvoiceRecalculateAmount = CMD_INVOICE_RECALCULATE_AMOUNTS,

		///<summary>Select invoice for New duplicate Recalculation.</summary>		
		[TzCommand(TzCommand.CMD_INVOICE_SELECT_FOR_DUPLICATE_RECALCULATION, TzAccessArea.RECALC_INVOICE, TzAccessMethod.ALLOWED)]
		[TzLocalization(506233, "Select invoice for recalculation")]
		CMD_INVOICE_SELECT_FOR_DUPLICATE_RECALCULATION = 0x15EA,
		// 015 Menü "Recalculate invoice postings" (mbi_ConvertInvoices_Click), danach InvoiceRecalculateText
		GetConvertPayablesInvoicesParams = CMD_INVOICE_SELECT_FOR_DUPLICATE_RECALCULATION,

		///<summary>Recalc invoice duplicate amounts.</summary>		
		[TzModifyCommand(TzCommand.CMD_INVOICE_RECALCULATE_DUPLICATE_AMOUNTS, TzAccessArea.RECALC_INVOICE, TzAccessMethod.ALLOWED, true, true)]
		[TzLocalization(506234, "Recalculate invoice amounts")]
		CMD_INVOICE_RECALCULATE_DUPLICATE_AMOUNTS = 0x15EB,
		InvoiceRecalculateText = CMD_INVOICE_RECALCULATE_DUPLICATE_AMOUNTS,

		///<summary>Returns payment invoice list.</summary>		
		[TzCommand(TzCommand.CMD_PAYMENT_INVOICE_LIST_GET, TzAccessArea.NONE, TzAccessMethod.SELECT)]
		[TzLocalization(506153, "Get invoice list")]
		CMD_PAYMENT_INVOICE_LIST_GET = 0x15EC,
		Invoice_OpenedListEx = CMD_PAYMENT_INVOICE_LIST_GET,

		///<summary>Find a invoice independent.</summary>		
		[TzCommand(TzCommand.CMD_INVOICE_FIND_FREE, TzAccessArea.NONE, TzAccessMethod.SELECT)]
		[TzLocalization(506227, "Find invoice")]
		CMD_INVOICE_FIND_FREE = 0x15ED,
		v1_INVOICE_FIND_FREE = CMD_INVOICE_FIND_FREE,

		///<summary>Return invoice list for custom export</summary>		
		[TzCommand(TzCommand.CMD_INVOICE_GET_CUSTOM_EXPORT, TzAccessArea.NONE, TzAccessMethod.SELECT)]
		[TzLocalization(506423, "Custom invoice export")]
		CMD_INVOICE_GET_CUSTOM_EXPORT = 0x15EE,
		SelectForCustomExport = CMD_INVOICE_GET_CUSTOM_EXPORT,

		///<summary>Gets current course of business used when entering amounts in valuta; asks server to make COB request if local rates are outdated</summary>		
		[TzCommand(TzCommand.CMD_COURSE_OF_BUSINESS_GET, TzAccessArea.NONE, TzAccessMethod.SELECT)]
		[TzLocalization(506429, "Get Course of Business")]
		CMD_COURSE_OF_BUSINESS_GET = 0x15EF,
		FetchPartyCourseOfBusiness = CMD_COURSE_OF_BUSINESS_GET,

		///<summary>Return latest payment data</summary>		
		[TzCommand(TzCommand.CMD_INVOICE_GET_LATEST_PAYMENT, TzAccessArea.NONE, TzAccessMethod.SELECT)]
		[TzLocalization(506544, "Get latest payment")]
		CMD_INVOICE_GET_LATEST_PAYMENT = 0x15F0,

		///<summary>Release invoiced accounts for posting</summary>		
		[TzModifyCommand(TzCommand.CMD_INVOICE_RELEASE, TzAccessArea.PURCHASE_INVOICES, TzAccessMethod.UPDATE, false, true)]
		[TzLocalization("ID_RELEASE_INVOICES")]
		CMD_INVOICE_RELEASE = 0x15F1,
		TZ_CMD_RELEASE_PAYABLE_INVOICE = CMD_INVOICE_RELEASE,

		///<summary>Create invoice from QrBill</summary>		
		[TzModifyCommand(TzCommand.CMD_INVOICE_CREATE_FROM_QRBILL, TzAccessArea.NONE, TzAccessMethod.NONE, true, true)]
		[TzLocalization("Create invoice from QrBill")]
		CMD_INVOICE_CREATE_FROM_QRBILL = 0x15F2,
		MD_TRX_Invoice_SAVE_QRBILL = CMD_INVOICE_CREATE_FROM_QRBILL,

		///<summary>GET ESR payments by an ESR reference number</summary>		
		[TzCommand(TzCommand.CMD_INVOICE_GET_PAYMENT_INFO, TzAccessArea.NONE, TzAccessMethod.SELECT)]
		[TzLocalization("Get invoice payment info")]
		CMD_INVOICE_GET_PAYMENT_INFO = 0x15F3,
		CmdGetPaymentData2 = CMD_INVOICE_GET_PAYMENT_INFO,

		///<summary>Save manual payment and update Invoices/Titles</summary>		
		[TzModifyCommand(TzCommand.CMD_MANUAL_PAYMENT_SAVE, TzAccessArea.NONE, TzAccessMethod.NONE, true, true)]
		[TzLocalization(506146, "Save manual payment")]
		CMD_MANUAL_PAYMENT_SAVE = 0x16A9,
		SaveReconciliationPayment = CMD_MANUAL_PAYMENT_SAVE,
		v1_PAYMENT_SAVE = CMD_MANUAL_PAYMENT_SAVE,

		///<summary>Delete manual payment</summary>		
		[TzModifyCommand(TzCommand.CMD_MANUAL_PAYMENT_DELETE, TzAccessArea.NONE, TzAccessMethod.NONE, true, true)]
		[TzLocalization(506147, "Delete manual payment")]
		CMD_MANUAL_PAYMENT_DELETE = 0x16AA,
		MD_DeleteManualPayment = CMD_MANUAL_PAYMENT_DELETE,
		v1_PAYMENT_DEL = CMD_MANUAL_PAYMENT_DELETE,

		///<summary>Save payment run and update Invoices/Titles</summary>		
		[TzModifyCommand(TzCommand.CMD_PAYMENT_RUN_SAVE, TzAccessArea.NONE, TzAccessMethod.NONE, true, true)]
		[TzLocalization(506148, "Save payment run")]
		CMD_PAYMENT_RUN_SAVE = 0x16AB,
		PayInvoices = CMD_PAYMENT_RUN_SAVE,

		///<summary>Delete payment run</summary>		
		[TzModifyCommand(TzCommand.CMD_PAYMENT_RUN_DELETE, TzAccessArea.NONE, TzAccessMethod.NONE, true, true)]
		[TzLocalization(506149, "Delete payment run")]
		CMD_PAYMENT_RUN_DELETE = 0x16AC,

		///<summary>GET ESR details by an ESR reference number</summary>		
		[TzCommand(TzCommand.CMD_ESR_DETAIL_GET, TzAccessArea.ESR_PAYMENTS, TzAccessMethod.SELECT)]
		[TzLocalization(506150, "Get ESR Details")]
		CMD_ESR_DETAIL_GET = 0x16AD,
		ESRDetailLookup = CMD_ESR_DETAIL_GET,

		///<summary>Save ESR details from an ESR reference number</summary>		
		[TzModifyCommand(TzCommand.CMD_ESR_DETAIL_SAVE, TzAccessArea.ESR_PAYMENTS, TzAccessMethod.UPDATE, true, true)]
		[TzLocalization(506151, "Save ESR Details")]
		CMD_ESR_DETAIL_SAVE = 0x16AE,
		ESRDetailEdit = CMD_ESR_DETAIL_SAVE,
		SaveESRSettings = CMD_ESR_DETAIL_SAVE,

		///<summary>Parse ESR file</summary>		
		[TzCommand(TzCommand.CMD_PARSE_ESR, TzAccessArea.ESR_PAYMENTS, TzAccessMethod.SELECT)]
		[TzLocalization(506152, "Parse ESR")]
		CMD_PARSE_ESR = 0x16AF,
		ESRLoadPaymentFile = CMD_PARSE_ESR,

		///<summary>Get payment order</summary>		
		[TzCommand(TzCommand.CMD_PAYMENTORDER_GET, TzAccessArea.NONE, TzAccessMethod.SELECT)]
		[TzLocalization(506155, "Get payment order")]
		CMD_PAYMENTORDER_GET = 0x16B0,
		COMMAND_GET_PAYMENT_ORDER = CMD_PAYMENTORDER_GET,

		///<summary>Returns payment invoice list.</summary>		
		[TzCommand(TzCommand.CMD_PAYMENTS_GET, TzAccessArea.NONE, TzAccessMethod.SELECT)]
		[TzLocalization(506156, "Get payments")]
		CMD_PAYMENTS_GET = 0x16B1,
		CmdInvoicePayments = CMD_PAYMENTS_GET,
		GetManualPaymentsDV = CMD_PAYMENTS_GET,
		v1_PAYMENT_LOAD = CMD_PAYMENTS_GET,

		///<summary>Returns reminder list.</summary>		
		[TzCommand(TzCommand.CMD_REMINDERS_GET, TzAccessArea.REMINDERS, TzAccessMethod.SELECT)]
		[TzLocalization(506157, "Get reminders")]
		CMD_REMINDERS_GET = 0x16B2,

		///<summary>Returns one reminder.</summary>		
		[TzCommand(TzCommand.CMD_REMINDER_GET, TzAccessArea.REMINDERS, TzAccessMethod.SELECT)]
		[TzLocalization(506158, "Get reminder")]
		CMD_REMINDER_GET = 0x16B3,

		///<summary>Saves Reminder and documents</summary>		
		[TzModifyCommand(TzCommand.CMD_REMINDER_SAVE, TzAccessArea.REMINDERS, TzAccessMethod.NONE, true, true)]
		[TzLocalization(506159, "Reminder Save")]
		CMD_REMINDER_SAVE = 0x16B4,
		AssignReminder = CMD_REMINDER_SAVE,
		ProcessReminder = CMD_REMINDER_SAVE,

		///<summary>Returns messages</summary>		
		[TzCommand(TzCommand.CMD_REMINDER_MESSAGE_GET, TzAccessArea.REMINDERS, TzAccessMethod.SELECT)]
		[TzLocalization(506160, "Reminder Messages get")]
		CMD_REMINDER_MESSAGE_GET = 0x16B5,
		GetDefaultReminderTexts = CMD_REMINDER_MESSAGE_GET,
		ReadReminderLevels = CMD_REMINDER_MESSAGE_GET,

		///<summary>Saves reminder messages</summary>		
		[TzCommand(TzCommand.CMD_REMINDER_MESSAGE_SAVE, TzAccessArea.REMINDERS, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506161, "Reminder Messages Save")]
		CMD_REMINDER_MESSAGE_SAVE = 0x16B6,

		///<summary>Deletes reminder</summary>		
		[TzCommand(TzCommand.CMD_REMINDER_DELETE, TzAccessArea.REMINDERS, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506162, "Delete reminder")]
		CMD_REMINDER_DELETE = 0x16B7,

		///<summary>Returns payment methods.</summary>		
		[TzCommand(TzCommand.CMD_PAYMETHODS_GET, TzAccessArea.TRANSACTION_METHOD, TzAccessMethod.SELECT)]
		[TzLocalization(506163, "Get payment methods")]
		CMD_PAYMETHODS_GET = 0x16B8,

		///<summary>Save payment methods.</summary>		
		[TzModifyCommand(TzCommand.CMD_PAYMETHODS_SAVE, TzAccessArea.NONE, TzAccessMethod.NONE, true, true)]
		[TzLocalization(506164, "Save payment methods")]
		CMD_PAYMETHODS_SAVE = 0x16B9,
		PayMethodSaveList = CMD_PAYMETHODS_SAVE,

		///<summary>Save payment order</summary>		
		[TzModifyCommand(TzCommand.CMD_PAYMENT_ORDER_SAVE, TzAccessArea.NONE, TzAccessMethod.NONE, true, true)]
		[TzLocalization(506165, "Save payment order")]
		CMD_PAYMENT_ORDER_SAVE = 0x16BA,
		COMMAND_SAVE_PAYMENT_ORDER = CMD_PAYMENT_ORDER_SAVE,

		///<summary>Returns payment list.</summary>		
		[TzCommand(TzCommand.CMD_PAYMENT_LIST_GET, TzAccessArea.NONE, TzAccessMethod.SELECT)]
		[TzLocalization(506169, "Get payment list")]
		CMD_PAYMENT_LIST_GET = 0x16C0,

		///<summary>Sets payment run flag printed.</summary>		
		[TzCommand(TzCommand.CMD_PAYMENT_SET_ISPRINTED, TzAccessArea.NONE, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506216, "Set payment run flag printed")]
		CMD_PAYMENT_SET_ISPRINTED = 0x16C1,

		///<summary>Sets reminder run flag printed.</summary>		
		[TzCommand(TzCommand.CMD_REMINDER_SET_ISPRINTED, TzAccessArea.REMINDERS, TzAccessMethod.UPDATE, true, true, false, false)]
		[TzLocalization(506269, "Set reminder run flag printed")]
		CMD_REMINDER_SET_ISPRINTED = 0x16C2,

		///<summary>Sets payment run confirmed.</summary>		
		[TzCommand(TzCommand.CMD_PAYMENT_SET_MODIFY, TzAccessArea.NONE, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506282, "Set payment run confirmed")]
		CMD_PAYMENT_SET_MODIFY = 0x16C3,
		sPaymentRunConfirmation = CMD_PAYMENT_SET_MODIFY,

		///<summary>Generate payments</summary>		
		[TzCommand(TzCommand.CMD_PAYMENT_GENERATE, TzAccessArea.NONE, TzAccessMethod.NONE)]
		[TzLocalization(506283, "Generate payment")]
		CMD_PAYMENT_GENERATE = 0x16BC,

		///<summary>Load payments list</summary>		
		[TzCommand(TzCommand.CMD_PAYMENTS_LOAD, TzAccessArea.NONE, TzAccessMethod.SELECT)]
		[TzLocalization(506366, "Load payments")]
		CMD_PAYMENTS_LOAD = 0x16BD,

		///<summary>Get single payment</summary>		
		[TzCommand(TzCommand.CMD_PAYMENT_GET, TzAccessArea.NONE, TzAccessMethod.SELECT)]
		[TzLocalization(506367, "Get payment")]
		CMD_PAYMENT_GET = 0x16BE,
		GetPaymentRun = CMD_PAYMENT_GET,
		v1_PAYMENT_INIT = CMD_PAYMENT_GET,

		///<summary>Copy reminder message</summary>		
		[TzCommand(TzCommand.CMD_REMINDER_MESSAGE_COPY, TzAccessArea.REMINDERS, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506374, "Reminder Messages Copy")]
		CMD_REMINDER_MESSAGE_COPY = 0x16BF,

		///<summary>Sets payment run flag is in file.</summary>		
		[TzCommand(TzCommand.CMD_PAYMENT_SET_IS_IN_FILE, TzAccessArea.NONE, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506415, "Set payment run flag is in file")]
		CMD_PAYMENT_SET_IS_IN_FILE = 0x16C4,

		///<summary>Sets payment run as sent.</summary>		
		[TzCommand(TzCommand.CMD_PAYMENT_SET_IS_SENT, TzAccessArea.NONE, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506416, "Set payment run as sent")]
		CMD_PAYMENT_SET_IS_SENT = 0x16C5,
		COMMAND_SAVE_PAYMENT_ORDER_SET_ISSENT = CMD_PAYMENT_SET_IS_SENT,

		///<summary>Returns payment methods for payslips.</summary>		
		[TzCommand(TzCommand.CMD_PAYMETHODS_GET_FOR_PAYSLIPS, TzAccessArea.TRANSACTION_METHOD, TzAccessMethod.SELECT)]
		[TzLocalization(506163, "Get payment methods")]
		CMD_PAYMETHODS_GET_FOR_PAYSLIPS = 0x16C6,

		///<summary>Returns payment orders.</summary>		
		[TzCommand(TzCommand.CMD_PAYMENTORDER_GET_LIST, TzAccessArea.NONE, TzAccessMethod.NONE)]
		[TzLocalization(506499, "Get payment orders")]
		CMD_PAYMENTORDER_GET_LIST = 0x16C7,
		CustomPaymentOrderGetDataView = CMD_PAYMENTORDER_GET_LIST,
		GetPaymentOrder = CMD_PAYMENTORDER_GET_LIST,

		///<summary>Synchronize payment order</summary>								
		[TzModifyCommand(TzCommand.CMD_PAYMENTORDER_SYNC, TzAccessArea.NONE, TzAccessMethod.NONE, false, true)]
		[TzLocalization(506500, "Synchronize payment orders")]
		CMD_PAYMENTORDER_SYNC = 0x16C8,

		///<summary>Delete payment order</summary>								
		[TzModifyCommand(TzCommand.CMD_PAYMENTORDER_DELETE, TzAccessArea.NONE, TzAccessMethod.NONE, false, true)]
		[TzLocalization(506501, "Delete payment order")]
		CMD_PAYMENTORDER_DELETE = 0x16C9,
		CustomPaymentOrderDelete = CMD_PAYMENTORDER_DELETE,

		///<summary>Set payment order state</summary>								
		[TzModifyCommand(TzCommand.CMD_PAYMENTORDER_SET_STATE, TzAccessArea.NONE, TzAccessMethod.NONE, false, true)]
		[TzLocalization(506504, "Set payment order state")]
		CMD_PAYMENTORDER_SET_STATE = 0x16CC,
		UpdatePaymentOrderState = CMD_PAYMENTORDER_SET_STATE,

		///<summary>Returns payment order for sync</summary>		
		[TzCommand(TzCommand.CMD_PAYMENTORDER_GET_FOR_SYNC, TzAccessArea.NONE, TzAccessMethod.NONE)]
		[TzLocalization(506505, "Get payment order for sync")]
		CMD_PAYMENTORDER_GET_FOR_SYNC = 0x16CD,

		///<summary>Returns payments of payment order.</summary>		
		[TzCommand(TzCommand.CMD_PAYMENTORDER_PAYMENTS_GET, TzAccessArea.NONE, TzAccessMethod.NONE)]
		[TzLocalization(506506, "Get payment order payments")]
		CMD_PAYMENTORDER_PAYMENTS_GET = 0x16CE,

		///<summary>Returns LoadForPayment data</summary>		
		[TzCommand(TzCommand.CMD_PAYMENT_RUN_PREPARE_DATA, TzAccessArea.NONE, TzAccessMethod.SELECT)]
		[TzLocalization(506543, "Prepare payment run data")]
		CMD_PAYMENT_RUN_PREPARE_DATA = 0x16CF,
		FillPaymentRun_Detail = CMD_PAYMENT_RUN_PREPARE_DATA,

		[TzCommand(TzCommand.CMD_PAYMENT_GET_INVOICE_FOR_PAYMENT_RUN, TzAccessArea.NONE, TzAccessMethod.SELECT)]
		[TzLocalization("Get invoice for payment run")]
		CMD_PAYMENT_GET_INVOICE_FOR_PAYMENT_RUN = 0x16D0,///<summary>Returns report list.</summary>		
		FillInvoicesForPayment = CMD_PAYMENT_GET_INVOICE_FOR_PAYMENT_RUN,
		GetInvoicesForPaymentRun = CMD_PAYMENT_GET_INVOICE_FOR_PAYMENT_RUN,
		[TzCommand(TzCommand.CMD_REPORTS_GET, TzAccessArea.NONE, TzAccessMethod.NONE)]
		[TzLocalization(506170, "Get reports")]
		CMD_REPORTS_GET = 0x1771,
		v1_REPORT_LOAD = CMD_REPORTS_GET,

		///<summary>Sets default report set.</summary>		
		[TzCommand(TzCommand.CMD_REPORT_LANGUAGE_SET_DEFAULT, TzAccessArea.REPORTING, TzAccessMethod.UPDATE)]
		[TzLocalization(506171, "Set default report set")]
		CMD_REPORT_LANGUAGE_SET_DEFAULT = 0x1772,
		SET_REP_LANGUAGE = CMD_REPORT_LANGUAGE_SET_DEFAULT,
		SetRepLanguage = CMD_REPORT_LANGUAGE_SET_DEFAULT,
		UpdateRepLanguage = CMD_REPORT_LANGUAGE_SET_DEFAULT,

		///<summary>Import reports.</summary>		
		[TzCommand(TzCommand.CMD_REPORTS_IMPORT, TzAccessArea.REPORTING, TzAccessMethod.NONE)]
		[TzLocalization(506172, "Import reports")]
		CMD_REPORTS_IMPORT = 0x1773,

		///<summary>Export reports to zip archive.</summary>		
		[TzCommand(TzCommand.CMD_REPORTS_EXPORT, TzAccessArea.REPORTING, TzAccessMethod.SELECT)]
		[TzLocalization(506173, "Export reports")]
		CMD_REPORTS_EXPORT = 0x1774,

		///<summary>Get report.</summary>		
		[TzExCommand(TzCommand.CMD_REPORT_GET, TzAccessArea.NONE, TzAccessMethod.NONE, false)]
		[TzLocalization(506174, "Get report")]
		CMD_REPORT_GET = 0x1775,
		PrintReport = CMD_REPORT_GET,
		// 015 TzReportManager.PrintReport: der Bericht mit den Daten zum Filter der Eigenschaften (Vorschau, Export)
		PrintFilteredReport = CMD_REPORT_GET,
		// 015 TzReportTotalControl: die Berichte einer Berichtssammlung mit ihren Daten zum Druck (Server: GetReportDataSet)
		GetReportDataSet = CMD_REPORT_GET,
		// 009 PrintReportAction: die Berichte der Sammlung mit ihren Daten (saveFilter/useReportDataview wie GetReportDataSet)
		ExecuteReportsForPrintFile = CMD_REPORT_GET,

		///<summary>Edit report.</summary>		
		[TzCommand(TzCommand.CMD_REPORT_EDIT, TzAccessArea.REPORT_DESIGNER, TzAccessMethod.UPDATE)]
		[TzLocalization(506175, "Edit report")]
		CMD_REPORT_EDIT = 0x1776,

		///<summary>Save report.</summary>		
		[TzCommand(TzCommand.CMD_REPORT_SAVE, TzAccessArea.REPORT_DESIGNER, TzAccessMethod.NONE)]
		[TzLocalization(506176, "Save report")]
		CMD_REPORT_SAVE = 0x1777,
		ReportActionSaveAs = CMD_REPORT_SAVE,
		SaveReport = CMD_REPORT_SAVE,

		///<summary>Delete report.</summary>		
		[TzCommand(TzCommand.CMD_REPORT_DELETE, TzAccessArea.NONE, TzAccessMethod.NONE)]
		[TzLocalization(506177, "Delete report")]
		CMD_REPORT_DELETE = 0x1778,

		///<summary>Get report settings.</summary>		
		[TzCommand(TzCommand.CMD_REPORT_SETTINGS_GET, TzAccessArea.NONE, TzAccessMethod.NONE)]
		[TzLocalization(506178, "Get report settings")]
		CMD_REPORT_SETTINGS_GET = 0x1779,
		GetReportProperties = CMD_REPORT_SETTINGS_GET,
		v1_REPORT_LOAD_DEF_FILTER = CMD_REPORT_SETTINGS_GET,

		///<summary>Set report settings.</summary>		
		[TzCommand(TzCommand.CMD_REPORT_SETTINGS_SET, TzAccessArea.NONE, TzAccessMethod.NONE)]
		[TzLocalization(506179, "Set report setings")]
		CMD_REPORT_SETTINGS_SET = 0x177A,
		SaveFilter = CMD_REPORT_SETTINGS_SET,
		v1_REPORT_SAVE_DEF_FILTER = CMD_REPORT_SETTINGS_SET,

		///<summary>Edit language.</summary>		
		[TzCommand(TzCommand.CMD_REPORT_LANGUAGE_SAVE, TzAccessArea.REPORT_DESIGNER, TzAccessMethod.UPDATE)]
		[TzLocalization(506180, "Edit report set")]
		CMD_REPORT_LANGUAGE_SAVE = 0x177B,

		///<summary>Delete language.</summary>		
		[TzCommand(TzCommand.CMD_REPORT_LANGUAGE_DELETE, TzAccessArea.REPORT_DESIGNER, TzAccessMethod.DELETE)]
		[TzLocalization(506181, "Delete report set")]
		CMD_REPORT_LANGUAGE_DELETE = 0x177C,

		///<summary>Get report footer.</summary>		
		[TzCommand(TzCommand.CMD_REPORT_FOOTER_GET, TzAccessArea.REPORTING, TzAccessMethod.SELECT)]
		[TzLocalization(506182, "Get Report Footer")]
		CMD_REPORT_FOOTER_GET = 0x177D,

		///<summary>Save report footer.</summary>		
		[TzCommand(TzCommand.CMD_REPORT_FOOTER_SAVE, TzAccessArea.REPORTING, TzAccessMethod.UPSERT)]
		[TzLocalization(506183, "Save Report Footer")]
		CMD_REPORT_FOOTER_SAVE = 0x177E,
		SetReportFooter = CMD_REPORT_FOOTER_SAVE,

		///<summary>Get report strings.</summary>		
		[TzCommand(TzCommand.CMD_REPORT_STRINGS_GET, TzAccessArea.REPORTING, TzAccessMethod.SELECT)]
		[TzLocalization(506289, "Get Report Strings")]
		CMD_REPORT_STRINGS_GET = 0x177F,

		///<summary>Save report strings.</summary>		
		[TzCommand(TzCommand.CMD_REPORT_STRINGS_SAVE, TzAccessArea.REPORTING, TzAccessMethod.UPSERT)]
		[TzLocalization(506290, "Save Report Strings")]
		CMD_REPORT_STRINGS_SAVE = 0x1780,

		///<summary>Save report setting file.</summary>		
		[TzCommand(TzCommand.CMD_REPORT_TREE_SAVE, TzAccessArea.NONE, TzAccessMethod.UPDATE)]
		[TzLocalization(506311, "Save report config")]
		CMD_REPORT_TREE_SAVE = 0x1781,

		///<summary>Copy report</summary>		
		[TzCommand(TzCommand.CMD_REPORT_COPY, TzAccessArea.REPORTING, TzAccessMethod.INSERT)]
		[TzLocalization(506313, "Copy report")]
		CMD_REPORT_COPY = 0x1782,

		///<summary>Get report collections</summary>		
		[TzExCommand(TzCommand.CMD_REPORT_COLLECTIONS_GET, TzAccessArea.REPORTING, TzAccessMethod.SELECT, false)]
		[TzLocalization(506355, "Get report collecitons")]
		CMD_REPORT_COLLECTIONS_GET = 0x1783,
		GetReportCollections = CMD_REPORT_COLLECTIONS_GET,
		ReportCollection = CMD_REPORT_COLLECTIONS_GET,
		v1_REPORT_GET_COLLECTION = CMD_REPORT_COLLECTIONS_GET,

		///<summary>Get report collection</summary>		
		[TzCommand(TzCommand.CMD_REPORT_COLLECTION_GET, TzAccessArea.REPORTING, TzAccessMethod.SELECT)]
		[TzLocalization(506356, "Get report colleciton")]
		CMD_REPORT_COLLECTION_GET = 0x1784,
		ReportCollectionRead = CMD_REPORT_COLLECTION_GET,

		///<summary>Crate - Update report collection</summary>		
		[TzCommand(TzCommand.CMD_REPORT_COLLECTION_SAVE, TzAccessArea.REPORTING, TzAccessMethod.UPSERT)]
		[TzLocalization(506357, "Save report colleciton")]
		CMD_REPORT_COLLECTION_SAVE = 0x1785,

		///<summary>Delete report collection</summary>		
		[TzCommand(TzCommand.CMD_REPORT_COLLECTION_DELETE, TzAccessArea.REPORTING, TzAccessMethod.DELETE)]
		[TzLocalization(506358, "Delete report colleciton")]
		CMD_REPORT_COLLECTION_DELETE = 0x1786,

		///<summary>Create document report</summary>		
		[TzCommand(TzCommand.CMD_REPORT_DOCUMENT_CREATE, TzAccessArea.REPORTING, TzAccessMethod.INSERT)]
		[TzLocalization(506360, "Create Document Report")]
		CMD_REPORT_DOCUMENT_CREATE = 0x1787,

		///<summary>Delete report filter</summary>		
		[TzCommand(TzCommand.CMD_REPORT_FILTER_DELETE, TzAccessArea.REPORTING, TzAccessMethod.DELETE)]
		[TzLocalization(506378, "Delete report filter")]
		CMD_REPORT_FILTER_DELETE = 0x1788,

		///<summary>Rename report filter</summary>		
		[TzCommand(TzCommand.CMD_REPORT_FILTER_RENAME, TzAccessArea.REPORTING, TzAccessMethod.UPDATE)]
		[TzLocalization(506379, "Delete report filter")]
		CMD_REPORT_FILTER_RENAME = 0x1789,

		///<summary>Get report attributes.</summary>		
		[TzCommand(TzCommand.CMD_REPORT_ATTRIBUTES_GET, TzAccessArea.REPORTING, TzAccessMethod.SELECT)]
		[TzLocalization(506385, "Get report attributes")]
		CMD_REPORT_ATTRIBUTES_GET = 0x178A,
		// Typ und isShowProperties des Berichts eines Knopfs der Schnellstartleiste (015 TzReportLink.Go)
		ReportInfoLast = CMD_REPORT_ATTRIBUTES_GET,

		///<summary>Copy report colection</summary>		
		[TzCommand(TzCommand.CMD_REPORT_COLLECTION_COPY, TzAccessArea.REPORTING, TzAccessMethod.INSERT)]
		[TzLocalization(506390, "Copy report collection")]
		CMD_REPORT_COLLECTION_COPY = 0x178B,

		///<summary>Get current report language</summary>		
		[TzCommand(TzCommand.CMD_REPORT_LANGUAGE_CURRENT_GET, TzAccessArea.REPORTING, TzAccessMethod.SELECT)]
		[TzLocalization(506414, "Get current report language")]
		CMD_REPORT_LANGUAGE_CURRENT_GET = 0x178C,

		///<summary>Get all report language</summary>		
		[TzCommand(TzCommand.CMD_REPORT_LANGUAGE_GET_ALL, TzAccessArea.REPORTING, TzAccessMethod.SELECT)]
		[TzLocalization(506521, "Get report languages")]
		CMD_REPORT_LANGUAGE_GET_ALL = 0x178D,
		ReportLanguage = CMD_REPORT_LANGUAGE_GET_ALL,

		///<summary>Export report. For desktop only</summary>		
		[TzCommand(TzCommand.CMD_REPORT_EXPORT_FILE, TzAccessArea.REPORTING, TzAccessMethod.SELECT)]
		[TzLocalization(506522, "Export Report File")]
		CMD_REPORT_EXPORT_FILE = 0x178E,
		C_EXPORT_REPORT_PDF = CMD_REPORT_EXPORT_FILE,
		ServerPrintReport = CMD_REPORT_EXPORT_FILE,

		///<summary>Get VAT Report XML</summary>		
		[TzExCommand(TzCommand.CMD_REPORT_GET_VAT_REPORT_XML, TzAccessArea.NONE, TzAccessMethod.NONE, false)]
		[TzLocalization("Get vat report xml")]
		CMD_REPORT_GET_VAT_REPORT_XML = 0x178F,

		///<summary>Jokers Get</summary>		
		[TzCommand(TzCommand.CMD_JOKERS_GET, TzAccessArea.TRANSACTION_OPTIONS, TzAccessMethod.SELECT)]
		[TzLocalization(506184, "Jokers Get")]
		CMD_JOKERS_GET = 0x1839,
		CheckJoker = CMD_JOKERS_GET,

		///<summary>Jokers Save</summary>				
		[TzCommand(TzCommand.CMD_JOKERS_SAVE, TzAccessArea.TRANSACTION_OPTIONS, TzAccessMethod.UPSERT, true, true, false, false)]
		[TzLocalization(506185, "Jokers Save")]
		CMD_JOKERS_SAVE = 0x183A,

		///<summary>Saves the current grid view to the DB and increments historyCount field (TzGridView).</summary>		
		[TzCommand(TzCommand.CMD_DATAVIEW_SAVE, TzAccessArea.SYSTEM, TzAccessMethod.NONE)]
		[TzLocalization(506186, "Save Current View")]
		CMD_DATAVIEW_SAVE = 0x189D,
		InsertDataView = CMD_DATAVIEW_SAVE,
		SetDataView = CMD_DATAVIEW_SAVE,

		///<summary>Deletes the last history item of given view is gainst the DB.</summary>		
		[TzCommand(TzCommand.CMD_DATAVIEW_DELETE, TzAccessArea.SYSTEM, TzAccessMethod.NONE)]
		[TzLocalization(506187, "Delete Current View")]
		CMD_DATAVIEW_DELETE = 0x189E,
		DeleteDataView = CMD_DATAVIEW_DELETE,

		///<summary>Returns the last history item of given view (TzGridView).</summary>		
		[TzCommand(TzCommand.CMD_DATAVIEW_GET, TzAccessArea.SYSTEM, TzAccessMethod.NONE)]
		[TzLocalization(506188, "Get Current View")]
		CMD_DATAVIEW_GET = 0x189F,
		GetDataView = CMD_DATAVIEW_GET,

		/// <summary> Export some lists into RTF File</summary>	
		[TzCommand(TzCommand.CMD_DATAVIEW_EXPORT, TzAccessArea.EXPORT_TO_OTHER_CLIENTS, TzAccessMethod.ALLOWED)]
		[TzLocalization(506266, "Export")]
		CMD_DATAVIEW_EXPORT = 0x18A0,
		ExportDataView = CMD_DATAVIEW_EXPORT,

		///<summary> Save Transaction Text Template</summary>	
		[TzCommand(TzCommand.CMD_TEMPLATE_SAVE, TzAccessArea.TRANSACTION_TEMPLATES, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506189, "Template Save")]
		CMD_TEMPLATE_SAVE = 0x1901,
		SaveTemplate = CMD_TEMPLATE_SAVE,
		TemplateReplace = CMD_TEMPLATE_SAVE,

		///<summary> Delete Transaction Text Template</summary>	
		[TzCommand(TzCommand.CMD_TEMPLATE_DELETE, TzAccessArea.TRANSACTION_TEMPLATES, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506190, "Template Delete")]
		CMD_TEMPLATE_DELETE = 0x1902,
		TemplateDelete = CMD_TEMPLATE_DELETE,

		///<summary> Get Transaction Text Template</summary>	
		[TzCommand(TzCommand.CMD_TEMPLATE_GET, TzAccessArea.TRANSACTION_TEMPLATES, TzAccessMethod.SELECT)]
		[TzLocalization(506191, "Template Get")]
		CMD_TEMPLATE_GET = 0x1903,
		TZ_CMD_GET_PAYMENT_TEMPLATE = CMD_TEMPLATE_GET,
		TemplateGet = CMD_TEMPLATE_GET,
		needImportTemplate = CMD_TEMPLATE_GET,
		// 015 TzTemplateManager.LoadTemplate schickt eine templateID und liest nur die Zeilen dieser Vorlage
		GetTemplates = CMD_TEMPLATE_GET,

		///<summary>Get All invalid Templates</summary>	
		[TzCommand(TzCommand.CMD_TEMPLATE_GET_LIST, TzAccessArea.TRANSACTION_TEMPLATES, TzAccessMethod.SELECT)]
		[TzLocalization(506232, "Get Template List")]
		CMD_TEMPLATE_GET_LIST = 0x1904,
		TemplateSelect = CMD_TEMPLATE_GET_LIST,

		///<summary>Get Import/Export Template Settings</summary>	
		[TzCommand(TzCommand.CMD_TEMPLATE_SETTINGS_GET, TzAccessArea.SYSTEM, TzAccessMethod.SELECT)]
		[TzLocalization(506291, "Get Template Settings")]
		CMD_TEMPLATE_SETTINGS_GET = 0x1905,

		///<summary>Save Import/Export Template Settings</summary>	
		[TzCommand(TzCommand.CMD_TEMPLATE_SETTINGS_SAVE, TzAccessArea.NONE, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506292, "Save Template Settings")]
		CMD_TEMPLATE_SETTINGS_SAVE = 0x1906,
		TMPL_Change = CMD_TEMPLATE_SETTINGS_SAVE,

		///<summary>Delete Import/Export Template Settings</summary>	
		[TzCommand(TzCommand.CMD_TEMPLATE_SETTINGS_DELETE, TzAccessArea.NONE, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506441, "Delete Template Settings")]
		CMD_TEMPLATE_SETTINGS_DELETE = 0x1907,

		///<summary>New Import/Export Template Settings</summary>	
		[TzCommand(TzCommand.CMD_TEMPLATE_SETTINGS_NEW, TzAccessArea.NONE, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506442, "New Template Settings")]
		CMD_TEMPLATE_SETTINGS_NEW = 0x1908,

		///<summary>Get Invalid Import/Export Template Settings</summary>	
		[TzCommand(TzCommand.CMD_TEMPLATE_SETTINGS_INVALID_GET, TzAccessArea.ADJUST_IMPORT_TEMPLATES, TzAccessMethod.ALLOWED, true, true, false, false)]
		[TzLocalization(506445, "Get Invalid Template Settings")]
		CMD_TEMPLATE_SETTINGS_INVALID_GET = 0x1909,
		GetFixImportTemplates = CMD_TEMPLATE_SETTINGS_INVALID_GET,

		///<summary>Save Invalid Import/Export Template Settings</summary>	
		[TzCommand(TzCommand.CMD_TEMPLATE_SETTINGS_INVALID_SAVE, TzAccessArea.ADJUST_IMPORT_TEMPLATES, TzAccessMethod.ALLOWED, true, true, false, false)]
		[TzLocalization(506446, "Save Invalid Template Settings")]
		CMD_TEMPLATE_SETTINGS_INVALID_SAVE = 0x190A,
		// 015 TzFormFixImportTemplates.Save: die reparierten Importvorlagen ohne Besitzer
		TemplateSettings_Save = CMD_TEMPLATE_SETTINGS_INVALID_SAVE,

		///<summary> Get License Information </summary>		
		[TzCommand(TzCommand.CMD_LICENSE_INFO_GET, TzAccessArea.LICENSING, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506192, "Get License Info")]
		CMD_LICENSE_INFO_GET = 0x1965,
		GetLicInfo = CMD_LICENSE_INFO_GET,
		GetLicenseInfo = CMD_LICENSE_INFO_GET,
		LICENSE_INFO_GET = CMD_LICENSE_INFO_GET,

		///<summary> Upload License </summary>		
		[TzCommand(TzCommand.CMD_LICENSE_INFO_SET, TzAccessArea.LICENSING, TzAccessMethod.UPSERT)]
		[TzLocalization(506193, "Update License")]
		CMD_LICENSE_INFO_SET = 0x1966,

		///<summary> Get Emergency Key and Data </summary>		
		[TzCommand(TzCommand.CMD_LICENSE_EMERGENCY_SET, TzAccessArea.LICENSING, TzAccessMethod.UPSERT)]
		[TzLocalization(506194, "Set Emergency")]
		CMD_LICENSE_EMERGENCY_SET = 0x1967,

		///<summary>Add license for mobile device</summary>		
		[TzCommand(TzCommand.CMD_LICENSE_MOBILE_DEVICE_ADD, TzAccessArea.LICENSING, TzAccessMethod.UPSERT)]
		[TzLocalization(506218, "Register mobile device")]
		CMD_LICENSE_MOBILE_DEVICE_ADD = 0x1968,

		///<summary> Delete mobile device from license table </summary>		
		[TzCommand(TzCommand.CMD_LICENSE_MOBILE_DEVICE_REMOVE, TzAccessArea.LICENSING, TzAccessMethod.DELETE)]
		[TzLocalization(506219, "Unregister mobile device")]
		CMD_LICENSE_MOBILE_DEVICE_REMOVE = 0x1969,

		///<summary> Get mobile users </summary>		
		[TzCommand(TzCommand.CMD_LICENSE_MOBILE_USERS_GET, TzAccessArea.LICENSING, TzAccessMethod.SELECT)]
		[TzLocalization(506220, "Get mobile users")]
		CMD_LICENSE_MOBILE_USERS_GET = 0x196A,

		///<summary> Get LicenseInfo from Company see CMD_LICENSE_INFO_GET </summary>		
		[TzCommand(TzCommand.CMD_COMPANY_LICENSE_GET, TzAccessArea.LICENSING, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506320, "Get company license")]
		CMD_COMPANY_LICENSE_GET = 0x196B,
		GetCompanyLicenseInfo = CMD_COMPANY_LICENSE_GET,

		///<summary> Remove License Info from Company see CMD_LICENSE_INFO_SET </summary>		
		[TzCommand(TzCommand.CMD_COMPANY_LICENSE_REMOVE, TzAccessArea.LICENSING, TzAccessMethod.DELETE)]
		[TzLocalization(506321, "Remove company license")]
		CMD_COMPANY_LICENSE_REMOVE = 0x196C,
		DeleteCompanyLicense = CMD_COMPANY_LICENSE_REMOVE,

		///<summary>Single recurrent transaction get</summary>		
		[TzCommand(TzCommand.CMD_RECURRENT_TRANSACTION_GET, TzAccessArea.RECURRENT_TRANSACTION, TzAccessMethod.SELECT)]
		[TzLocalization(506261, "Get Recurrent Transaction")]
		CMD_RECURRENT_TRANSACTION_GET = 0x19C9,

		///<summary>Get all recurrent transations for the current client</summary>		
		[TzCommand(TzCommand.CMD_RECURRENT_TRANSACTION_GET_LIST, TzAccessArea.RECURRENT_TRANSACTION, TzAccessMethod.SELECT)]
		[TzLocalization(506262, "Get Recurrent Transactions List")]
		CMD_RECURRENT_TRANSACTION_GET_LIST = 0x19CA,

		///<summary>Save single recurrent transaction</summary>				
		[TzCommand(TzCommand.CMD_RECURRENT_TRANSACTION_SAVE, TzAccessArea.RECURRENT_TRANSACTION, TzAccessMethod.NONE, true, true, false, false)]
		[TzLocalization(506263, "Save Recurrent Transaction")]
		CMD_RECURRENT_TRANSACTION_SAVE = 0x19CB,
		cWriteRecurrentTransaction = CMD_RECURRENT_TRANSACTION_SAVE,

		///<summary>Delete single recurrent transaction</summary>				
		[TzCommand(TzCommand.CMD_RECURRENT_TRANSACTION_DELETE, TzAccessArea.RECURRENT_TRANSACTION, TzAccessMethod.DELETE, true, true, false, false)]
		[TzLocalization(506264, "Delete Recurrent Transaction")]
		CMD_RECURRENT_TRANSACTION_DELETE = 0x19CC,
		MD_RTRX_RECURRENTTRANSACTION_DELETE = CMD_RECURRENT_TRANSACTION_DELETE,

		///<summary>Get seleceted recurrent transactions for the current client</summary>		
		[TzCommand(TzCommand.CMD_CUSTOM_RECURRENT_TRANSACTION, TzAccessArea.RECURRENT_TRANSACTION, TzAccessMethod.SELECT)]
		[TzLocalization(506265, "Get Selected Recurrent Transactions")]
		CMD_CUSTOM_RECURRENT_TRANSACTION = 0x19CD,

		///<summary>Increase recurrent transactions</summary>		
		[TzCommand(TzCommand.CMD_RECURRENT_TRANSACTION_INCREASE, TzAccessArea.RECURRENT_TRANSACTION, TzAccessMethod.UPDATE, true, true, false, false)]
		[TzLocalization(506352, "Increase recurrent trasnactions")]
		CMD_RECURRENT_TRANSACTION_INCREASE = 0x19CE,

		///<summary>Get financial ratio treeview</summary>		
		[TzCommand(TzCommand.CMD_FR_TREEVIEW_GET, TzAccessArea.FINANCIAL_RATIO, TzAccessMethod.SELECT)]
		[TzLocalization(506285, "Get FR tree view")]
		CMD_FR_TREEVIEW_GET = 0x1A2D,
		// Baum einer Formelseite als Datenansicht (015 TzFinancialRatioDVManager, TzCashFlowDVManager: FRTreeView mit frTreeFID)
		GetTreeData = CMD_FR_TREEVIEW_GET,
		cmdDV_CashFlowDataView = CMD_FR_TREEVIEW_GET,

		///<summary>Save or update MIS tree item</summary>		
		[TzCommand(TzCommand.CMD_FR_TREEVIEW_ITEM_SAVE, TzAccessArea.FINANCIAL_RATIO, TzAccessMethod.UPSERT)]
		[TzLocalization(506286, "Save FR item")]
		CMD_FR_TREEVIEW_ITEM_SAVE = 0x1A2E,
		FRTreeView_InsertUpdate = CMD_FR_TREEVIEW_ITEM_SAVE,

		///<summary>Delete a single MIS tree item</summary>		
		[TzCommand(TzCommand.CMD_FR_TREEVIEW_ITEM_DELETE, TzAccessArea.FINANCIAL_RATIO, TzAccessMethod.DELETE)]
		[TzLocalization(506287, "Remove FR tree view")]
		CMD_FR_TREEVIEW_ITEM_DELETE = 0x1A2F,
		FRTreeView_Delete = CMD_FR_TREEVIEW_ITEM_DELETE,

		///<summary>Get expression of MIS tree item</summary>		
		[TzCommand(TzCommand.CMD_FR_TREEVIEW_ITEM_GET, TzAccessArea.FINANCIAL_RATIO, TzAccessMethod.SELECT)]
		[TzLocalization(506288, "Get FR formula")]
		CMD_FR_TREEVIEW_ITEM_GET = 0x1A30,
		FRTreeViewItem_Get = CMD_FR_TREEVIEW_ITEM_GET,

		///<summary>Get financial ratio tree</summary>		
		[TzCommand(TzCommand.CMD_FR_TREE_GET, TzAccessArea.FINANCIAL_RATIO, TzAccessMethod.SELECT)]
		[TzLocalization(506294, "Get MIS Tree")]
		CMD_FR_TREE_GET = 0x1A31,
		FrTreeViewListByClient = CMD_FR_TREE_GET,
		GENERATE_FR_TREE_VIEW = CMD_FR_TREE_GET,

		///<summary>Save or update MIS tree</summary>		
		[TzCommand(TzCommand.CMD_FR_TREE_SAVE, TzAccessArea.FINANCIAL_RATIO, TzAccessMethod.UPSERT)]
		[TzLocalization(506295, "Save MIS Tree")]
		CMD_FR_TREE_SAVE = 0x1A32,
		MisFormulasSave = CMD_FR_TREE_SAVE,

		///<summary>Delete a single MIS tree </summary>		
		[TzCommand(TzCommand.CMD_FR_TREE_DELETE, TzAccessArea.FINANCIAL_RATIO, TzAccessMethod.DELETE)]
		[TzLocalization(506296, "Delete MIS Tree")]
		CMD_FR_TREE_DELETE = 0x1A33,
		MisFormulasDelete = CMD_FR_TREE_DELETE,

		///<summary>Get MIS tree</summary>		
		[TzCommand(TzCommand.CMD_FR_TREE_GET_DATA, TzAccessArea.FINANCIAL_RATIO, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506513, "Get MIS Tree Data")]
		CMD_FR_TREE_GET_DATA = 0x1A34,
		GENERATE_COA_TREE_VIEW = CMD_FR_TREE_GET_DATA,

		///<summary>Get financial ratio treeviw with data</summary>		
		[TzCommand(TzCommand.CMD_FR_TREE_VIEW_GET_NO_DATA, TzAccessArea.FINANCIAL_RATIO, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506294, "Get MIS Tree")]
		CMD_FR_TREE_VIEW_GET_NO_DATA = 0x1A35,

		///<summary>Get financial ratio trees</summary>		
		[TzCommand(TzCommand.CMD_FR_TREES, TzAccessArea.FINANCIAL_RATIO, TzAccessMethod.SELECT)]
		[TzLocalization(506294, "Get MIS Trees")]
		CMD_FR_TREES = 0x1A36,
		FrTreeViewList = CMD_FR_TREES,
		GET_FR_TREES = CMD_FR_TREES,
		MisFormulasGet = CMD_FR_TREES,

		///<summary>Get all standing orders</summary>		
		[TzCommand(TzCommand.CMD_STANDING_ORDER_GET_LIST, TzAccessArea.STANDING_ORDER, TzAccessMethod.SELECT)]
		[TzLocalization(506298, "Get Standing Orders")]
		CMD_STANDING_ORDER_GET_LIST = 0x1A91,

		///<summary>Get a single standing order</summary>		
		[TzCommand(TzCommand.CMD_STANDING_ORDER_GET, TzAccessArea.STANDING_ORDER, TzAccessMethod.SELECT)]
		[TzLocalization(506299, "Get Standing Order")]
		CMD_STANDING_ORDER_GET = 0x1A92,

		///<summary>Save or update a standing order</summary>		
		[TzCommand(TzCommand.CMD_STANDING_ORDER_SAVE, TzAccessArea.STANDING_ORDER, TzAccessMethod.UPSERT)]
		[TzLocalization(506300, "Save Standing Order")]
		CMD_STANDING_ORDER_SAVE = 0x1A93,

		///<summary>Delete a single standing order</summary>		
		[TzCommand(TzCommand.CMD_STANDING_ORDER_DELETE, TzAccessArea.STANDING_ORDER, TzAccessMethod.DELETE)]
		[TzLocalization(506301, "Remove Standing Order")]
		CMD_STANDING_ORDER_DELETE = 0x1A94,

		///<summary>Get Default Client Values</summary>		
		[TzCommand(TzCommand.CMD_DEFAULTS_GET, TzAccessArea.CLIENT, TzAccessMethod.SELECT)]
		[TzLocalization(506303, "Get Client Defaults")]
		CMD_DEFAULTS_GET = 0x1AF5,
		COMCMD_LOAD_DEFAULTS = CMD_DEFAULTS_GET,
		GetDefaults = CMD_DEFAULTS_GET,
		RequestClientDefaults = CMD_DEFAULTS_GET,

		///<summary>Save Default Client Values</summary>				
		[TzCommand(TzCommand.CMD_DEFAULTS_SAVE, TzAccessArea.CLIENT, TzAccessMethod.UPDATE, true, true, false, false)]
		[TzLocalization(506304, "Save Client Defaults")]
		CMD_DEFAULTS_SAVE = 0x1AF6,

		///<summary>Copy Default Client Values</summary>				
		[TzCommand(TzCommand.CMD_DEFAULTS_COPY, TzAccessArea.CLIENT, TzAccessMethod.UPDATE, true, true, false, false)]
		[TzLocalization(506305, "Copy Client Defaults")]
		CMD_DEFAULTS_COPY = 0x1AF7,

		///<summary>Get consolidated clients list</summary>		
		[TzCommand(TzCommand.CMD_CONSOLIDATION_GET_CLIENTS, TzAccessArea.CONSOLIDATION, TzAccessMethod.SELECT)]
		[TzLocalization(506314, "Get consolidated clients")]
		CMD_CONSOLIDATION_GET_CLIENTS = 0x1B59,
		ConsolidationGetClient = CMD_CONSOLIDATION_GET_CLIENTS,
		v1_CLIENT_LOAD_CONSOLIDATED = CMD_CONSOLIDATION_GET_CLIENTS,

		///<summary>Add consolidated client</summary>		
		[TzCommand(TzCommand.CMD_CONSOLIDATION_ADD_CLIENT, TzAccessArea.CONSOLIDATION, TzAccessMethod.INSERT)]
		[TzLocalization(506315, "Add consolidated client")]
		CMD_CONSOLIDATION_ADD_CLIENT = 0x1B5A,
		ConsolidationAdd = CMD_CONSOLIDATION_ADD_CLIENT,

		///<summary>Remove consolidated client</summary>		
		[TzCommand(TzCommand.CMD_CONSOLIDATION_REMOVE_CLIENT, TzAccessArea.CONSOLIDATION, TzAccessMethod.DELETE)]
		[TzLocalization(506316, "Remove consolidated client")]
		CMD_CONSOLIDATION_REMOVE_CLIENT = 0x1B5B,
		ConsolidationDeleteClient = CMD_CONSOLIDATION_REMOVE_CLIENT,

		///<summary>Generate consolidtion transactions</summary>		
		[TzCommand(TzCommand.CMD_CONSOLIDATION_GENERATE, TzAccessArea.CONSOLIDATION, TzAccessMethod.UPSERT)]
		[TzLocalization(506317, "Generate consolidation transactions")]
		CMD_CONSOLIDATION_GENERATE = 0x1B5C,

		///<summary>Get consolidation data</summary>		
		[TzCommand(TzCommand.CMD_CONSOLIDATION_GET_DATA, TzAccessArea.CONSOLIDATION, TzAccessMethod.SELECT)]
		[TzLocalization(506318, "Get consolidation data")]
		CMD_CONSOLIDATION_GET_DATA = 0x1B5D,
		// 015 TzGridConsolidation.GenerateConsolidation: Nummernkreise und Konten für die Maske des Laufs (TzFormConsolidationData.Fill)
		ConsolidationRunToGenerateData = CMD_CONSOLIDATION_GET_DATA,

		///<summary>Get consolidation errors</summary>		
		[TzCommand(TzCommand.CMD_CONSOLIDATION_GET_ERRORS, TzAccessArea.CONSOLIDATION, TzAccessMethod.SELECT)]
		[TzLocalization(506319, "Get consolidation errors")]
		CMD_CONSOLIDATION_GET_ERRORS = 0x1B5E,
		ConsolidationValidateClient = CMD_CONSOLIDATION_GET_ERRORS,

		///<summary>Get Consolidated Clients (Simple List)</summary>		
		[TzCommand(TzCommand.CMD_CONSOLIDATION_GET_CLIENTS_LIST, TzAccessArea.CONSOLIDATION, TzAccessMethod.SELECT)]
		[TzLocalization(506314, "Get consolidated clients")]
		CMD_CONSOLIDATION_GET_CLIENTS_LIST = 0x1B5F,

		///<summary>Get All Autotexts</summary>		
		[TzCommand(TzCommand.CMD_AUTOTEXT_GET_LIST, TzAccessArea.TRANSACTION_OPTIONS, TzAccessMethod.SELECT)]
		[TzLocalization(506349, "Get Autotext list")]
		CMD_AUTOTEXT_GET_LIST = 0x1BBD,
		autoText = CMD_AUTOTEXT_GET_LIST,

		///<summary> Save Autotext</summary>	
		[TzCommand(TzCommand.CMD_AUTOTEXT_SAVE, TzAccessArea.TRANSACTION_OPTIONS, TzAccessMethod.UPSERT)]
		[TzLocalization(506350, "Save Autotext")]
		CMD_AUTOTEXT_SAVE = 0x1BBE,
		CreateAutoText = CMD_AUTOTEXT_SAVE,
		SaveAutoText = CMD_AUTOTEXT_SAVE,

		///<summary> Delete Autotext</summary>
		[TzCommand(TzCommand.CMD_AUTOTEXT_DELETE, TzAccessArea.TRANSACTION_OPTIONS, TzAccessMethod.DELETE)]
		[TzLocalization(506351, "Delete Autotext")]
		CMD_AUTOTEXT_DELETE = 0x1BBF,
		DeleteAutoText = CMD_AUTOTEXT_DELETE,
		// 015 TzFormDefaults: Zeilen der automatischen Texte löschen (nur autoTextID)
		SetAutomaticTexts = CMD_AUTOTEXT_DELETE,

		///<summary> Copy Autotext</summary>
		[TzCommand(TzCommand.CMD_AUTOTEXT_COPY_TO, TzAccessArea.TRANSACTION_OPTIONS, TzAccessMethod.UPSERT)]
		[TzLocalization(506430, "Copy autotext to other clients")]
		CMD_AUTOTEXT_COPY_TO = 0x1BC0,
		CopyAutoTexts = CMD_AUTOTEXT_COPY_TO,
		// 015 TzFormDefaults: automatische Texte in andere Mandanten kopieren (Tabelle Client mit GUID)
		SendAutomaticTexts = CMD_AUTOTEXT_COPY_TO,

		///<summary> Get TransactionDocument </summary>		
		[TzCommand(TzCommand.CMD_FILE_MANAGER_GET_TRANSACTION_FILE, TzAccessArea.DMS_DOCUMENTS, TzAccessMethod.SELECT, false, true, false, true)]
		[TzLocalization(506472, "Get Transaction Document")]
		CMD_FILE_MANAGER_GET_TRANSACTION_FILE = 0x1BEF,

		///<summary> Link TransactionDocument with Transaction </summary>	
		[TzCommand(TzCommand.CMD_FILE_MANAGER_SAVE_TRANSACTION_FILE, TzAccessArea.DMS_DOCUMENTS, TzAccessMethod.INSERT, false, true, false, true)]
		[TzLocalization(506473, "Link Transaction Document")]
		CMD_FILE_MANAGER_SAVE_TRANSACTION_FILE = 0x1BF0,
		GENERATE_DYNAMIC_BATCH_TRANSACTION_INVOICE_LINKING = CMD_FILE_MANAGER_SAVE_TRANSACTION_FILE,

		///<summary> Delete TransactionDocument </summary>	
		[TzCommand(TzCommand.CMD_FILE_MANAGER_DELETE_TRANSACTION_FILE, TzAccessArea.DMS_DOCUMENTS, TzAccessMethod.DELETE, false, true, false, true)]
		[TzLocalization(506474, "Delete Transaction Document")]
		CMD_FILE_MANAGER_DELETE_TRANSACTION_FILE = 0x1BF1,

		///<summary> Import Documents </summary>		
		[TzCommand(TzCommand.CMD_FILE_MANAGER_IMPORT_FILES, TzAccessArea.DMS_DOCUMENTS, TzAccessMethod.UPSERT, false, true, false, true)]
		[TzLocalization(506476, "Import Documents")]
		CMD_FILE_MANAGER_IMPORT_FILES = 0x1BF3,
		ImportDocumentsEx = CMD_FILE_MANAGER_IMPORT_FILES,

		///<summary> Download File </summary>		
		[TzCommand(TzCommand.CMD_FILE_MANAGER_IMPORT_FILES, TzAccessArea.DMS_DOCUMENTS, TzAccessMethod.SELECT, false, true, false, true)]
		[TzLocalization(506477, "Download File")]
		CMD_FILE_MANAGER_DOWNLOAD_FILE = 0x1BF3,
		AccountingDownloadDocumentFile = CMD_FILE_MANAGER_DOWNLOAD_FILE,
		CommandManager_DownloadDocument = CMD_FILE_MANAGER_DOWNLOAD_FILE,

		///<summary> Save Report Document </summary>		
		[TzExCommand(TzCommand.CMD_FILE_MANAGER_SAVE_REPORT_FILE, TzAccessArea.DMS_DOCUMENTS, TzAccessMethod.INSERT, true)]
		[TzLocalization(506479, "Link Report Document")]
		CMD_FILE_MANAGER_SAVE_REPORT_FILE = 0x1BF5,
		SaveReportDocument = CMD_FILE_MANAGER_SAVE_REPORT_FILE,
		SendReportsFile = CMD_FILE_MANAGER_SAVE_REPORT_FILE,

		///<summary> Get File Manager Informations </summary>		
		[TzCommand(TzCommand.CMD_FILE_MANAGER_GET_CONFIG, TzAccessArea.SYSTEM, TzAccessMethod.SELECT, false, true, false, true)]
		[TzLocalization(506480, "Get Settings")]
		CMD_FILE_MANAGER_GET_CONFIG = 0x1BF6,

		///<summary> Get Document </summary>		
		[TzCommand(TzCommand.CMD_FILE_MANAGER_GET_DOCUMENT, TzAccessArea.DMS_DOCUMENTS, TzAccessMethod.SELECT, false, true, false, true)]
		[TzLocalization(506481, "Get Document")]
		CMD_FILE_MANAGER_GET_DOCUMENT = 0x1BF7,
		AccountingDownloadDocument = CMD_FILE_MANAGER_GET_DOCUMENT,
		CommandManager_DownloadInvoiceDocument = CMD_FILE_MANAGER_GET_DOCUMENT,
		Documents_GII_get_file_2013 = CMD_FILE_MANAGER_GET_DOCUMENT,
		DumpFileFromByText = CMD_FILE_MANAGER_GET_DOCUMENT,

		///<summary> Get Invoice Documents </summary>		
		[TzCommand(TzCommand.CMD_FILE_MANAGER_GET_INVOICE_DOCUMENTS, TzAccessArea.DMS_DOCUMENTS, TzAccessMethod.SELECT, false, true, false, true)]
		[TzLocalization(506482, "Get Invoice Documents")]
		CMD_FILE_MANAGER_GET_INVOICE_DOCUMENTS = 0x1BF8,
		AccountingGetInvoicesDocuments = CMD_FILE_MANAGER_GET_INVOICE_DOCUMENTS,
		CommandManager_GetInvoiceDocuments = CMD_FILE_MANAGER_GET_INVOICE_DOCUMENTS,
		DumpInvoiceFileById = CMD_FILE_MANAGER_GET_INVOICE_DOCUMENTS,

		///<summary> Export Documents </summary>		
		[TzCommand(TzCommand.CMD_FILE_MANAGER_EXPORT_DOCUMENTS, TzAccessArea.DMS_DOCUMENTS, TzAccessMethod.SELECT, false, true, false, true)]
		[TzLocalization(506483, "Export Documents")]
		CMD_FILE_MANAGER_EXPORT_DOCUMENTS = 0x1BF9,

		///<summary> Synchronize Documents </summary>		
		[TzCommand(TzCommand.CMD_FILE_MANAGER_SYNC_DOCUMENTS, TzAccessArea.DMS_DOCUMENTS, TzAccessMethod.UPDATE, false, true, false, true)]
		[TzLocalization(506484, "Synchronize Documents")]
		CMD_FILE_MANAGER_SYNC_DOCUMENTS = 0x1BFA,

		///<summary> Progress </summary>		
		[TzCommand(TzCommand.CMD_FILE_MANAGER_PROGRESS, TzAccessArea.NONE, TzAccessMethod.NONE, false, true, false, true)]
		[TzLocalization(506485, "File manager progress")]
		CMD_FILE_MANAGER_PROGRESS = 0x1BFB,
		SyncDocumentsProgress = CMD_FILE_MANAGER_PROGRESS,

		///<summary> Get Documents Setting </summary>		
		[TzCommand(TzCommand.CMD_FILE_MANAGER_GET_FILES_SETTINGS, TzAccessArea.DMS_DOCUMENTS, TzAccessMethod.SELECT, false, true, false, true)]
		[TzLocalization(506486, "Get Files Settings")]
		CMD_FILE_MANAGER_GET_FILES_SETTINGS = 0x1BFC,

		///<summary> Get Transaction Documents </summary>		
		[TzCommand(TzCommand.CMD_FILE_MANAGER_GET_TRANSACTION_DOCUMENTS, TzAccessArea.DMS_DOCUMENTS, TzAccessMethod.SELECT, false, true, false, true)]
		[TzLocalization(506487, "Get Transaction Documents")]
		CMD_FILE_MANAGER_GET_TRANSACTION_DOCUMENTS = 0x1BFD,
		AccountingGetTransactionDocuments = CMD_FILE_MANAGER_GET_TRANSACTION_DOCUMENTS,
		CommandManager_GetTransactionDocuments = CMD_FILE_MANAGER_GET_TRANSACTION_DOCUMENTS,

		///<summary> Migrate client files </summary>		
		[TzCommand(TzCommand.CMD_FILE_MANAGER_MIGRATE_FILES, TzAccessArea.DMS_DOCUMENTS, TzAccessMethod.NONE, false, true, false, true)]
		[TzLocalization(506488, "Documents Migration")]
		CMD_FILE_MANAGER_MIGRATE_FILES = 0x1BFE,

		///<summary>Upload client document</summary>				
		[TzCommand(TzCommand.CMD_FILE_MANAGER_SAVE_CLIENT_FILE, TzAccessArea.DMS_DOCUMENTS, TzAccessMethod.INSERT, false, true, false, true)]
		[TzLocalization("Link Client Document")]
		CMD_FILE_MANAGER_SAVE_CLIENT_FILE = 0x1BFF,

		///<summary> Get all client document list</summary>									
		[TzCommand(TzCommand.CMD_FILE_MANAGER_GET_CLIENT_DOCUMENTS, TzAccessArea.DMS_DOCUMENTS, TzAccessMethod.SELECT, false, true, false, true)]
		[TzLocalization("Get Client Documents")]
		CMD_FILE_MANAGER_GET_CLIENT_DOCUMENTS = 0x1C00,

		///<summary> Delete client document</summary>		
		[TzCommand(TzCommand.CMD_FILE_MANAGER_DELETE_DOCUMENT, TzAccessArea.DMS_DOCUMENTS, TzAccessMethod.DELETE, false, true, false, true)]
		[TzLocalization("Delete Document")]
		CMD_FILE_MANAGER_DELETE_DOCUMENT = 0x1C01,
		AccountingDeleteInvoiceConvertedDocument = CMD_FILE_MANAGER_DELETE_DOCUMENT,
		AccountingDeleteInvoiceDocument = CMD_FILE_MANAGER_DELETE_DOCUMENT,
		CommandManager_DeleteDocument = CMD_FILE_MANAGER_DELETE_DOCUMENT,
		CommandManager_DeleteInvoiceDocument = CMD_FILE_MANAGER_DELETE_DOCUMENT,
		Documents_ddi_delete_file_2013 = CMD_FILE_MANAGER_DELETE_DOCUMENT,

		///<summary>Upload invoice document</summary>				
		[TzCommand(TzCommand.CMD_FILE_MANAGER_UPLOAD_INVOICE_FILE, TzAccessArea.DMS_DOCUMENTS, TzAccessMethod.INSERT, false, true, false, true)]
		[TzLocalization("Upload Invoice Document")]
		CMD_FILE_MANAGER_UPLOAD_INVOICE_FILE = 0x1C02,
		CommandManager_UploadInvoiceDocument = CMD_FILE_MANAGER_UPLOAD_INVOICE_FILE,

		///<summary>Upload transaction document</summary>	
		[TzCommand(TzCommand.CMD_FILE_MANAGER_UPLOAD_TRANSACTION_FILE, TzAccessArea.DMS_DOCUMENTS, TzAccessMethod.INSERT, false, true, false, true)]
		[TzLocalization("Upload Transaction Document")]
		CMD_FILE_MANAGER_UPLOAD_TRANSACTION_FILE = 0x1C03,///<summary> Get current automation tasks</summary>		
		AccountingUploadTransactionDocument = CMD_FILE_MANAGER_UPLOAD_TRANSACTION_FILE,
		UPLOAD_TRANSACTION_DOCUMENT = CMD_FILE_MANAGER_UPLOAD_TRANSACTION_FILE,

		[TzCommand(TzCommand.CMD_AUTOMATION_GET_TASKS, TzAccessArea.AUTOMATION_TASKS, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506489, "Get Tasks")]
		CMD_AUTOMATION_GET_TASKS = 0x1C21,
		AUTOMATION_GET_TASKS = CMD_AUTOMATION_GET_TASKS,

		///<summary> Add automation task</summary>								
		[TzCommand(TzCommand.CMD_AUTOMATION_SAVE_TASK, TzAccessArea.AUTOMATION_TASKS, TzAccessMethod.UPSERT, false, false, false, false)]
		[TzLocalization(506490, "Add Task")]
		CMD_AUTOMATION_SAVE_TASK = 0x1C22,
		AUTOMATION_SAVE_TASK = CMD_AUTOMATION_SAVE_TASK,

		///<summary> End automation</summary>		
		[TzCommand(TzCommand.CMD_AUTOMATION_END, TzAccessArea.AUTOMATION_TASKS, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506491, "Get Tasks")]
		CMD_AUTOMATION_END = 0x1C23,
		// Abmelden der Aufgaben-Liste beim Server (026 AutomationControl beim Schliessen)
		AUTOMATION_UNREGISTER = CMD_AUTOMATION_END,

		///<summary> Execute automation task</summary>								
		[TzCommand(TzCommand.CMD_AUTOMATION_TASK_EXECUTE, TzAccessArea.AUTOMATION_TASKS, TzAccessMethod.ALLOWED, false, false, false, false)]
		[TzLocalization(506492, "Execute Task")]
		CMD_AUTOMATION_TASK_EXECUTE = 0x1C24,
		AUTOMATION_START_TASK = CMD_AUTOMATION_TASK_EXECUTE,

		///<summary> Delete automation task</summary>								
		[TzCommand(TzCommand.CMD_AUTOMATION_TASKS_DELETE, TzAccessArea.AUTOMATION_TASKS, TzAccessMethod.DELETE, false, false, false, false)]
		[TzLocalization(506493, "Delete Tasks")]
		CMD_AUTOMATION_TASKS_DELETE = 0x1C25,
		AUTOMATION_DELETE_TASKS = CMD_AUTOMATION_TASKS_DELETE,

		///<summary> Get automation data</summary>								
		[TzCommand(TzCommand.CMD_AUTOMATION_GET_DATA, TzAccessArea.AUTOMATION_TASKS, TzAccessMethod.SELECT, false, false, false, false)]
		[TzLocalization(506494, "Get Automation Data")]
		CMD_AUTOMATION_GET_DATA = 0x1C26,

		///<summary> Abort task</summary>								
		[TzCommand(TzCommand.CMD_AUTOMATION_TASK_ABORT, TzAccessArea.AUTOMATION_TASKS, TzAccessMethod.ALLOWED, false, false, false, false)]
		[TzLocalization(506495, "Abort Task")]
		CMD_AUTOMATION_TASK_ABORT = 0x1C27,
		AUTOMATION_ABORT_TASK = CMD_AUTOMATION_TASK_ABORT,

		///<summary> Get log</summary>								
		[TzCommand(TzCommand.CMD_AUTOMATION_GET_LOG, TzAccessArea.AUTOMATION_TASKS, TzAccessMethod.ALLOWED, false, false, false, false)]
		[TzLocalization(506496, "Get Log")]
		CMD_AUTOMATION_GET_LOG = 0x1C28,

		///<summary> Execute automation action.</summary>		
		[TzCommand(TzCommand.CMD_AUTOMATION_EXECUTE_ACTION, TzAccessArea.AUTOMATION_TASKS, TzAccessMethod.ALLOWED, false, false, false, true)]
		[TzLocalization(506497, "Execute Action")]
		CMD_AUTOMATION_EXECUTE_ACTION = 0x1C29,

		///<summary> Getting Encrypted Setting Information</summary>		
		[TzCommand(TzCommand.CMD_GET_ENCRYPTED_SETTINGS, TzAccessArea.NONE, TzAccessMethod.NONE)]
		[TzLocalization(506514, "Get Encrypted Settings")]
		CMD_GET_ENCRYPTED_SETTINGS = 0x1C53,
		SelectEncryptedCells = CMD_GET_ENCRYPTED_SETTINGS,

		///<summary> Save Encrypted Setting Information</summary>		
		[TzCommand(TzCommand.CMD_SAVE_ENCRYPTED_SETTINGS, TzAccessArea.NONE, TzAccessMethod.NONE)]
		[TzLocalization(506515, "Save Encrypted Settings")]
		CMD_SAVE_ENCRYPTED_SETTINGS = 0x1C54,
		UpdateEncryptedCells = CMD_SAVE_ENCRYPTED_SETTINGS,

		///<summary> Getting master hash</summary>		
		[TzCommand(TzCommand.CMD_GET_MASTER_HASH, TzAccessArea.NONE, TzAccessMethod.NONE)]
		[TzLocalization(506516, "Get master password hash")]
		CMD_GET_MASTER_HASH = 0x1C55,
		SelectMasterPassHash = CMD_GET_MASTER_HASH,

		///<summary> Saving master hash</summary>		
		[TzCommand(TzCommand.CMD_SAVE_MASTER_HASH, TzAccessArea.NONE, TzAccessMethod.NONE)]
		[TzLocalization(506517, "Save master password hash")]
		CMD_SAVE_MASTER_HASH = 0x1C56,
		UpdateMasterPassHash = CMD_SAVE_MASTER_HASH,

		///<summary>Authorization code/Device flow request</summary>		
		[TzCommand(TzCommand.AUTH_DEVICE_CODE_REQUEST, TzAccessArea.NONE, TzAccessMethod.NONE, false, true, false, true)]
		[TzLocalization("Authorization Device Code Request")]
		AUTH_DEVICE_CODE_REQUEST = 0x1C85,
		DeviceCodeRequest = AUTH_DEVICE_CODE_REQUEST,

		///<summary>Authorization code/Device flow completed request</summary>		
		[TzCommand(TzCommand.AUTH_DEVICE_CODE_COMPLETED_REQUEST, TzAccessArea.NONE, TzAccessMethod.NONE, false, true, false, true)]
		[TzLocalization("Authorization Device Code Request")]
		AUTH_DEVICE_CODE_COMPLETED_REQUEST = 0x1C86,
		DeviceCodeCompletedRequest = AUTH_DEVICE_CODE_COMPLETED_REQUEST,

		///<summary>Authorization code/Interactive flow request</summary>		
		[TzCommand(TzCommand.AUTH_INTERACTIVE_REQUEST, TzAccessArea.NONE, TzAccessMethod.NONE, false, true, false, true)]
		[TzLocalization("Authorization Interactive Request")]
		AUTH_INTERACTIVE_REQUEST = 0x1C87,
		InteractiveAuthRequest = AUTH_INTERACTIVE_REQUEST,

		///<summary>Register BizBus</summary>		
		[TzCommand(TzCommand.CMD_BIZBUS_REGISTER, TzAccessArea.NONE, TzAccessMethod.NONE)]
		[TzLocalization("Register BizBus integration")]
		CMD_BIZBUS_REGISTER = 0x2710,
		BizBusRegister = CMD_BIZBUS_REGISTER,

		///<summary>Unregister BizBus</summary>		
		[TzCommand(TzCommand.CMD_BIZBUS_UNREGISTER, TzAccessArea.NONE, TzAccessMethod.NONE)]
		[TzLocalization("Unregister BizBus integration")]
		CMD_BIZBUS_UNREGISTER = 0x2711,
		BizBusUnregister = CMD_BIZBUS_UNREGISTER,

		///<summary>Send mediator command</summary>		
		[TzCommand(TzCommand.CMD_SEND_MEDIATOR_COMMAND, TzAccessArea.NONE, TzAccessMethod.UPSERT)]
		[TzLocalization("Send command")]
		CMD_SEND_MEDIATOR_COMMAND = 0x2713,

		///<summary>Send mediator query</summary>		
		[TzCommand(TzCommand.CMD_SEND_MEDIATOR_QUERY, TzAccessArea.NONE, TzAccessMethod.NONE)]
		[TzLocalization("Send query")]
		CMD_SEND_MEDIATOR_QUERY = 0x2714,

		// Befehle, die Aufrufer nutzen und diese Liste nicht hat: Wert aus der Zwillingsliste 025 TelneZa.TzCommand
		CMD_SYSTEM_UPDATE_DB = 0x0C,
		UpdateDB = CMD_SYSTEM_UPDATE_DB,
		CMD_LOCALIZATION_TREEVIEW_GET = 0x12D,
		LOC_TREE_SELECT_ALL = CMD_LOCALIZATION_TREEVIEW_GET,
		CMD_LOCALIZATION_TREEITEM_WIZARD = 0x12E,
		LOC_TREE_WIZARD_START = CMD_LOCALIZATION_TREEITEM_WIZARD,
		CMD_LOCALIZATION_STRINGS_GET = 0x132,
		GetStringID = CMD_LOCALIZATION_STRINGS_GET,
		GetStrings = CMD_LOCALIZATION_STRINGS_GET,
		CMD_LOCALIZATION_LANGUAGES_GET = 0x13A,
		GetLocLanguages = CMD_LOCALIZATION_LANGUAGES_GET,
		CMD_LOCALIZATION_LANGUAGE_SAVE = 0x13B,
		AddLanguage = CMD_LOCALIZATION_LANGUAGE_SAVE,
		CMD_LOCALIZATION_GET = 0x13D,
		GetAllLocalizedTexts = CMD_LOCALIZATION_GET,
		CMD_LOCALIZATION_IMPORT = 0x13F,
		ImportLocalization = CMD_LOCALIZATION_IMPORT,
		CMD_LOCALIZATION_EXPORT = 0x140,
		ExportLocalization = CMD_LOCALIZATION_EXPORT,
		CMD_LOCALIZATION_FIND = 0x141,
		LOC_TREE_SELECT_BY_STRINGID = CMD_LOCALIZATION_FIND,
		CMD_LOCALIZATION_TREEITEM_GET = 0x143,
		LOC_TREE_SELECT_BY_ID = CMD_LOCALIZATION_TREEITEM_GET,
		CMD_LOCALIZATION_TREEITEM_NEW = 0x144,
		LOC_TREE_INSERT = CMD_LOCALIZATION_TREEITEM_NEW,
		CMD_LOCALIZATION_TREEITEM_SAVE = 0x145,
		LOC_TREE_UPDATE = CMD_LOCALIZATION_TREEITEM_SAVE,
		CMD_LOCALIZATION_TREEITEM_DELETE = 0x146,
		LOC_TREE_DELETE_BY_ID = CMD_LOCALIZATION_TREEITEM_DELETE,
		CMD_GET_BANK_SYNC_POSTINGS = 0x1543,
		TZ_CS_ACCOUNTING_RECONCILIATION_POSTING = CMD_GET_BANK_SYNC_POSTINGS,
		sGetPostingsForBankCompare = CMD_GET_BANK_SYNC_POSTINGS,
		CMD_PAYMENTORDER_GENERATE = 0x16CB,
		CreatePaymentOrder = CMD_PAYMENTORDER_GENERATE,

		// Befehle, die Aufrufer nutzen, ohne Gegenstück: neue Werte nach dem letzten
		// Weiterleitung an eine andere Instanz: der Client (024) fragt sie mit CMD_SYSTEM_CHECK_NETWORK (Tabelle DATA/instance) an
		Redirect = CMD_SYSTEM_CHECK_NETWORK,
		MelroVikServices = 0x2716,
		GetPing = 0x2717,
		KeepAlive = GetPing,
		Ping = GetPing,
		SendPing = GetPing,
		SetCompanyLicense = 0x2718,
		WhoAmI = 0x2719,
		AskSettings = 0x271A,
		AskUpdate = 0x271B,
		DataViewDoList = 0x271D,
		DataViewDoPostingsList = 0x271E,
		GenerateSource = 0x271F,
		// Mandanten zur Auswahl der Konsolidierung (015 TzGridConsolidation.AddClient): Tabelle Client mit GUID, code, name, zip, city
		GetAddressPlaceholders = CMD_CLIENTS_GET,
		GetLicText = 0x2723,
		GetRules = 0x2724,
		// öffentliche Einstellungen des Bankkontos abgleichen (015 PublicSettingsHelper): Tabelle BankAccount mit ID und publicSettings
		INSERTORUPDATE = CMD_MD_BANK_ACCOUNT_PUBLIC_SETTINGS_SAVE,
		QueryCamtReportSave = 0x2727,
		RunImportCamtParse = 0x2728,
		// Rechnungen der Partei im Parteifenster (015 TzFormParty.GetInvoices): Tabelle Party mit partyID, personRoleFID, isOpen, leerer invoiceID
		QuerySBInvoice = CMD_PARTY_GET_INVOICES,
		// Kennzahlen und Rechnungen der Partei im Register "Details" des Parteifensters (015 TzFormParty.GetStatistics), mit SQL-Sitzung
		[TzCommand(TzCommand.QuerySBUser, TzAccessArea.PARTY, TzAccessMethod.SELECT)]
		QuerySBUser = 0x272A,
		ReadImportLog = 0x272B,
		SAP_Import_VATGrouper = 0x272D,
		// Sprache der Excel-Vorlagen (015 TzClientUI Extras ▸ Excel Online-Tool): Tabelle RepLanguage mit der aktuellen Berichtssprache
		SqlOperMisc = CMD_REPORT_LANGUAGE_CURRENT_GET,
		UpdateFileCopy = 0x272F,
		// nach dem Speichern der Bewertung (Valuation, 015 TzFormValuationFCAccounts) lädt TzValuationFCAccountsNavPane die Konten neu
		ValuationInsertFCAccounts = Valuation,
		// Bewertung der Fremdwährungskonten speichern (015 TzFormValuationFCAccounts): schreibt Belege wie CMD_TRANSACTION_SAVE, mit SQL-Sitzung
		[TzModifyCommand(TzCommand.Valuation, TzAccessArea.TRANSACTION, TzAccessMethod.NONE, true, true)]
		Valuation = 0x2732,
	}
}
