namespace IxtaVik
{
  ///<Summary>
  /// Ошибка функции
  ///</Summary>
  public enum TzCommandError : ushort  
  {
    ///<summary>
    /// Command completed successfully
    ///</summary>
    [TzLocalization(501000, "Command completed successfully")]
    [TzErrorLevel(TzErrorLevel.OK)]
    OK = 0,
    AllOk = OK,
    CERR_None = OK,
    CMD_NOERROR = OK,
    COMMAND_ERROR_OK = OK,
    C_NOERR = OK,
    Default = OK,
    ECNoError = OK,
    EOK = OK,
    ERROR_NONE = OK,
    JS_NoError = OK,
    NO_ERROR = OK,
    NoErr = OK,
    NoError = OK,
    No_Error = OK,
    None = OK,
    Nothing = OK,
    Ok = OK,
    SERVER_NOERROR = OK,
    SUCCEEDED = OK,
    SUCCESS = OK,
    SqlNone = OK,
    Succeed = OK,
    Success = OK,
    Successful = OK,
    TC_Ok = OK,
    TZERR_NONE = OK,
    TZE_NO_ERROR = OK,
    TZ_ERR_NO_ERROR = OK,
    TZ_OK = OK,
    TzSUCCESSFUL = OK,
    TzSucceed = OK,
    W_NONE = OK,
    _OK = OK,
    _cErr_OK = OK,
    c_no_error = OK,
    ceNoError = OK,
    ceNo_Errors = OK,
    ceNone = OK,
    ceOK = OK,
    ce_OK = OK,
    cmNone = OK,
    cmdErrorNone = OK,
    cmdError_None = OK,
    cmdOK = OK,
    cmde_NoError = OK,
    cmderrOK = OK,
    csNoError = OK,
    csmcrOK = OK,
    dbeNoError = OK,
    eAllOk = OK,
    eNoError = OK,
    eNone = OK,
    e_0_OK = OK,
    ecNoError = OK,
    ecNone = OK,
    ecmdOK = OK,
    er_00_Success = OK,
    errNone = OK,
    errOK = OK,
    geNone = OK,
    iOK = OK,
    none = OK,
    ok = OK,
    sOK = OK,
    success = OK,
    sysErrNone = OK,
    tcNoError = OK,
    tzcNoError = OK,
    tzcmdNoError = OK,

    ///<summary>
    /// Unknown error
    ///</summary>
    [TzLocalization(501001, "Unknown error")]
    [TzErrorLevel(TzErrorLevel.Unknown)]
    FAULT = 1,
    ERROR_SL_UnknowedErrorInSL = FAULT,
    Fail = FAULT,
    Failed = FAULT,
    Fault = FAULT,
    General = FAULT,
    LogicError = FAULT,
    Other = FAULT,
    Others = FAULT,
    PROCESS_FAILED = FAULT,
    TZERR_UNKNOWN = FAULT,
    Undefined = FAULT,
    UndefinedError = FAULT,
    Unknow = FAULT,
    Unknown = FAULT,
    UnknownError = FAULT,
    W_GENERAL = FAULT,
    _FALSE = FAULT,
    ceImpossible = FAULT,
    ce_Unspecific = FAULT,
    e_1_UNKNOWN = FAULT,
    sysErrGeneral = FAULT,
    unknown = FAULT,

    ///<summary>
    /// User droped because server closed connection
    ///</summary>
    [TzLocalization(501233, "User droped because server closed connection")]
    [TzErrorLevel(TzErrorLevel.Information)]
    DISCONNECT = 2,
    ClientNotRunning = DISCONNECT,
    GWError_ClosedSessionAbortedCommand = DISCONNECT,
    GWError_ClosedSessionAbortingCommand = DISCONNECT,
    NoConnection = DISCONNECT,
    NotConnected = DISCONNECT,

    ///<summary>
    /// Command aborted
    ///</summary>
    [TzLocalization(501002, "Command aborted")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ABORT = 3,
    Aborted = ABORT,
    ERR_ABORT = ABORT,
    QueryStopped = ABORT,
    SqlThreadAbort = ABORT,
    UserAbort = ABORT,
    eAbort = ABORT,

    ///<summary>
    /// Command cancelled
    ///</summary>
    [TzLocalization(501096, "Command cancelled")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CANCEL = 4,
    CANCELED = CANCEL,
    CanceledByUser = CANCEL,
    CancelledByUser = CANCEL,
    Cancled = CANCEL,
    OperationCancelled = CANCEL,
    UserCanceled = CANCEL,

    ///<summary>
    /// Work is interrupted
    ///</summary>
    [TzLocalization(501281, "Work is interrupted")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INTERRUPTION = 5,

    ///<summary>
    /// Internal Exception
    ///</summary>
    [TzLocalization(501097, "Internal Exception")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INTERNAL_EXCEPTION = 6,
    CIVException = INTERNAL_EXCEPTION,
    C_INTRNL = INTERNAL_EXCEPTION,
    E_SYSTEM = INTERNAL_EXCEPTION,
    Exception = INTERNAL_EXCEPTION,
    FATAL_ERROR = INTERNAL_EXCEPTION,
    GeneralExceptionError = INTERNAL_EXCEPTION,
    InternalError = INTERNAL_EXCEPTION,
    ProgramError = INTERNAL_EXCEPTION,
    Program_Intern_Fehler = INTERNAL_EXCEPTION,
    SpecialError = INTERNAL_EXCEPTION,
    SystemError = INTERNAL_EXCEPTION,
    UnexpectedError = INTERNAL_EXCEPTION,
    dbeInternal = INTERNAL_EXCEPTION,
    errInternalError = INTERNAL_EXCEPTION,
    tzBUDGET_INTERNAL_ERROR = INTERNAL_EXCEPTION,

    ///<summary>
    /// Unknown command
    ///</summary>
    [TzLocalization(501003, "Unknown command")]
    [TzErrorLevel(TzErrorLevel.Information)]
    UNKNOWN_COMMAND = 7,
    NoCommand = UNKNOWN_COMMAND,

    ///<summary>
    /// In progress...
    ///</summary>
    [TzLocalization(501098, "In progress...")]
    [TzErrorLevel(TzErrorLevel.Information)]
    IN_PROGRESS = 8,
    PROCESSING = IN_PROGRESS,

    ///<summary>
    /// Internal API Exception
    ///</summary>
    [TzLocalization(501331, "Internal API Exception")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INTERNAL_API_EXCEPTION = 9,
    ClientApplicationError = INTERNAL_API_EXCEPTION,
    FrameworkException = INTERNAL_API_EXCEPTION,

    ///<summary>
    /// Data not available. Please refresh or reconnect.
    ///</summary>
    [TzLocalization(501347, "Data not available. Please refresh or reconnect.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    DATA_NOT_AVAILABLE = 10,
    CantGetRequiredInfoFromTable = DATA_NOT_AVAILABLE,
    DB_OBJECT_NOT_FOUND = DATA_NOT_AVAILABLE,
    DataError = DATA_NOT_AVAILABLE,
    DataUnavailable = DATA_NOT_AVAILABLE,
    ErrorRecordDoesNotExist = DATA_NOT_AVAILABLE,
    Error_No_Record_Available = DATA_NOT_AVAILABLE,
    ID_NOT_FOUND_DATA = DATA_NOT_AVAILABLE,
    MissingData = DATA_NOT_AVAILABLE,
    NODATA = DATA_NOT_AVAILABLE,
    NoData = DATA_NOT_AVAILABLE,
    NotFound = DATA_NOT_AVAILABLE,
    ObjectNotFound = DATA_NOT_AVAILABLE,
    RecordNotExists = DATA_NOT_AVAILABLE,
    RecordNotFound = DATA_NOT_AVAILABLE,
    SrvCantFindEntityInTable = DATA_NOT_AVAILABLE,
    TZ_E_109 = DATA_NOT_AVAILABLE,
    TableDataAreNotAvailable = DATA_NOT_AVAILABLE,
    UNKNOWNOBJECT = DATA_NOT_AVAILABLE,
    c_data_not_found = DATA_NOT_AVAILABLE,
    errDataNotFound = DATA_NOT_AVAILABLE,

    ///<summary>
    /// Client disconnect required because server closed connection.
    ///</summary>
    [TzLocalization(501348, "Client disconnect required because server closed connection.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    DISCONNECT_REQUIRED = 11,

    ///<summary>
    /// Try again later
    ///</summary>
    [TzLocalization(501349, "Try again later")]
    [TzErrorLevel(TzErrorLevel.Information)]
    TRY_AGAIN_LATER = 12,
    ecATLAS_SERVER_BUZZY = TRY_AGAIN_LATER,

    ///<summary>
    /// Error with message
    ///</summary>
    [TzLocalization(501350, "Error with message")]
    [TzErrorLevel(TzErrorLevel.ErrorMessage)]
    ERROR_MESSAGE = 13,
    UnformattedMessage = ERROR_MESSAGE,
    cmd_otherError = ERROR_MESSAGE,
    MaximumReached = ERROR_MESSAGE,

    ///<summary>
    /// You were logged out by the administrator
    ///</summary>
    [TzLocalization(501447, "You were logged out by the administrator")]
    [TzErrorLevel(TzErrorLevel.Information)]
    KICKED = 14,
    SessionKicked = KICKED,

    ///<summary>
    /// Reconnect
    ///</summary>
    [TzLocalization(501463, "Reconnect")]
    [TzErrorLevel(TzErrorLevel.Information)]
    RECONNECT_REQUIRED = 15,
    SysReconnectNeeded = RECONNECT_REQUIRED,

    ///<summary>
    /// Wait please. Import processing now...
    ///</summary>
    [TzLocalization(501488, "Wait please. Import processing now...")]
    [TzErrorLevel(TzErrorLevel.Information)]
    WAIT_IMPORT_PROCESSING = 16,

    ///<summary>
    /// Server send query failed
    ///</summary>
    [TzLocalization(501574, "Server send query failed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SERVER_SEND_QUERY_FAILED = 17,
    DataSendError = SERVER_SEND_QUERY_FAILED,
    QueryFailed = SERVER_SEND_QUERY_FAILED,
    e_4_SEND_FAILED = SERVER_SEND_QUERY_FAILED,

    ///<summary>
    /// Command verification needed
    ///</summary>
    [TzLocalization(501670, "Command verification needed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    VERIFY = 18,

    ///<summary>
    /// INFO
    ///</summary>
    [TzLocalization(501737, "INFO")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INFO = 19,
    CHECK_DB = INFO,
    Generic = INFO,
    SAPI_Information = INFO,
    SAPI_SubInformation = INFO,

    ///<summary>
    /// WARNING
    ///</summary>
    [TzLocalization(501738, "WARNING")]
    [TzErrorLevel(TzErrorLevel.Information)]
    WARNING = 20,
    Warning = WARNING,

    ///<summary>
    /// ERROR
    ///</summary>
    [TzLocalization(501739, "ERROR")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ERROR = 21,
    Error = ERROR,
    SAPI_Error = ERROR,
    TZ_ERROR = ERROR,

    ///<summary>
    /// Command is locked
    ///</summary>
    [TzLocalization(501668, "Command is locked")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COMMAND_LOCKED = 99,
    DBError_CommandLocked = COMMAND_LOCKED,
    DBError_CouldNotLockCommand = COMMAND_LOCKED,

    ///<summary>
    /// Obbenix server error codes
    ///</summary>
    // Der Client (024 TzBaseClientManager) und die Handler (009) lesen NONE als Erfolg, der Server antwortet mit OK/NoError:
    // auf der Leitung ist es ein Wert
    NONE = OK,

    ///<summary>
    /// Server already inited
    ///</summary>
    [TzLocalization(501004, "Server already inited")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SERVER_ALREADY_INITED = 101,

    ///<summary>
    /// Server not inited
    ///</summary>
    [TzLocalization(501005, "Server not inited")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SERVER_NOT_INITED = 102,
    ServerNotReady = SERVER_NOT_INITED,
    ServerNotStarted = SERVER_NOT_INITED,

    ///<summary>
    /// Server exception
    ///</summary>
    [TzLocalization(501006, "Server exception")]
    [TzErrorLevel(TzErrorLevel.Warning)]
    SERVER_EXCEPTION = 103,
    ERR_INTERNAL_SERVER = SERVER_EXCEPTION,
    ServerInternal = SERVER_EXCEPTION,
    c_server_common_error = SERVER_EXCEPTION,

    ///<summary>
    /// Please stop server before check DataBase
    ///</summary>
    [TzLocalization(501332, "Please stop server before check DataBase")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SERVER_STOPPED_BEFORE_CHECK_DATABASE = 104,

    ///<summary>
    /// Server Error Log not exist
    ///</summary>
    [TzLocalization(501573, "Server Error Log not exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SERVER_ERROR_LOG_NOT_EXIST = 106,

    ///<summary>
    /// Server Command Log not exist
    ///</summary>
    [TzLocalization(501582, "Server Command Log not exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SERVER_LOG_NOT_EXIST = 106,
    ERR_FILE_NOT_FOUND = SERVER_LOG_NOT_EXIST,

    ///<summary>
    /// Please stop server before backup DataBase
    ///</summary>
    [TzLocalization(501588, "Please stop server before backup DataBase")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SERVER_STOPPED_BEFORE_BACKUP_DATABASE = 107,

    ///<summary>
    /// Please stop server before restore DataBase
    ///</summary>
    [TzLocalization(501589, "Please stop server before restore DataBase")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SERVER_STOPPED_BEFORE_RESTORE_DATABASE = 108,

    ///<summary>
    /// Please stop server before delete DataBase
    ///</summary>
    [TzLocalization(501590, "Please stop server before delete DataBase")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SERVER_STOPPED_BEFORE_DELETE_DATABASE = 109,

    ///<summary>
    /// Database not updated
    ///</summary>
    [TzLocalization(501697, "Database not updated")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SERVER_DB_NOT_UPDATED = 110,
    database_needs_update = SERVER_DB_NOT_UPDATED,

    ///<summary>
    /// Database is inactive
    ///</summary>
    [TzLocalization(501698, "Database is inactive")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SERVER_DB_IS_INACTIVE = 111,
    DB_IS_INACTIVE = SERVER_DB_IS_INACTIVE,
    ceDBIsInactive = SERVER_DB_IS_INACTIVE,
    database_inactive = SERVER_DB_IS_INACTIVE,
    ecATLAS_DB_OFFLINE = SERVER_DB_IS_INACTIVE,

    ///<summary>
    /// Database not exist
    ///</summary>
    [TzLocalization(501699, "Database not exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SERVER_DB_NOT_EXIST = 112,
    DB_NOT_EXIST = SERVER_DB_NOT_EXIST,
    DB_NOT_FOUND = SERVER_DB_NOT_EXIST,
    ceDBNotFound = SERVER_DB_NOT_EXIST,
    ecATLAS_DB_DOES_NOT_EXIST = SERVER_DB_NOT_EXIST,

    ///<summary>
    /// Database not inited
    ///</summary>
    [TzLocalization(501700, "Database not inited")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SERVER_DB_NOT_INITED = 113,
    DBInitFailed = SERVER_DB_NOT_INITED,
    DatabaseNotReady = SERVER_DB_NOT_INITED,

    ///<summary>
    /// Master DB error
    ///</summary>
    [TzLocalization(501723, "Master DB error")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SERVER_MASTER_DB_ERROR = 114,
    geBaseFail = SERVER_MASTER_DB_ERROR,

    ///<summary>
    /// SQL Server already connected
    ///</summary>
    [TzLocalization(501007, "SQL Server already connected")]
    [TzErrorLevel(TzErrorLevel.SQLInformation)]
    SQL_SERVER_ALREADY_CONNECTED = 201,

    ///<summary>
    /// SQL Server not connected
    ///</summary>
    [TzLocalization(501008, "SQL Server not connected")]
    [TzErrorLevel(TzErrorLevel.SQLInformation)]
    SQL_SERVER_NOT_CONNECTED = 202,
    NOT_CONNECTED = SQL_SERVER_NOT_CONNECTED,

    ///<summary>
    /// SQL Server connection fault
    ///</summary>
    [TzLocalization(501009, "SQL Server connection fault")]
    [TzErrorLevel(TzErrorLevel.SQLError)]
    SQL_SERVER_CONNECTION_FAULT = 203,
    Connection = SQL_SERVER_CONNECTION_FAULT,
    SQL_CONNECT_FAILED = SQL_SERVER_CONNECTION_FAULT,

    ///<summary>
    /// Internal error of SQL Server
    ///</summary>
    [TzLocalization(501010, "Internal error of SQL Server")]
    [TzErrorLevel(TzErrorLevel.SQLError)]
    SQL_INTERNAL_FAULT = 204,
    E_DB = SQL_INTERNAL_FAULT,
    SQL = SQL_INTERNAL_FAULT,
    ceSQLError = SQL_INTERNAL_FAULT,
    sql_operation_fault = SQL_INTERNAL_FAULT,

    ///<summary>
    /// Can't create SQL connection
    ///</summary>
    [TzLocalization(501304, "Can't create SQL connection")]
    [TzErrorLevel(TzErrorLevel.SQLError)]
    SQL_CREATE_CONNECTION_FAULT = 205,
    DBError_CouldNotOpenConnection = SQL_CREATE_CONNECTION_FAULT,
    ERR_CANT_MAKE_CONNECTION_SQLSERVER = SQL_CREATE_CONNECTION_FAULT,

    ///<summary>
    /// Can't begin SQL transaction
    ///</summary>
    [TzLocalization(501305, "Can't begin SQL transaction")]
    [TzErrorLevel(TzErrorLevel.SQLError)]
    SQL_BEGIN_TRANSACTION_FAULT = 206,
    DBError_CouldNotBeginTransaction = SQL_BEGIN_TRANSACTION_FAULT,
    SQL_BEGIN_TRANSACTION_FAILED = SQL_BEGIN_TRANSACTION_FAULT,

    ///<summary>
    /// Can't check SQL connection
    ///</summary>
    [TzLocalization(501306, "Can't check SQL connection")]
    [TzErrorLevel(TzErrorLevel.SQLError)]
    SQL_CHECK_CONNECTION_FAULT = 207,
    SQL_CHECK_CONNECTION_FAILED = SQL_CHECK_CONNECTION_FAULT,

    ///<summary>
    /// Can't rollback SQL transaction
    ///</summary>
    [TzLocalization(501307, "Can't rollback SQL transaction")]
    [TzErrorLevel(TzErrorLevel.SQLError)]
    SQL_ROLLBACK_TRANSACTION_FAULT = 208,
    DBError_RollbackTransaction = SQL_ROLLBACK_TRANSACTION_FAULT,
    SQL_ROLLBACK_TRANSACTION_FAILED = SQL_ROLLBACK_TRANSACTION_FAULT,

    ///<summary>
    /// Can't commit SQL transaction
    ///</summary>
    [TzLocalization(501308, "Can't commit SQL transaction")]
    [TzErrorLevel(TzErrorLevel.SQLError)]
    SQL_COMMIT_TRANSACTION_FAULT = 209,
    DBError_CommitTransaction = SQL_COMMIT_TRANSACTION_FAULT,
    SQL_COMMIT_TRANSACTION_FAILED = SQL_COMMIT_TRANSACTION_FAULT,

    ///<summary>
    /// Can't close SQL transaction
    ///</summary>
    [TzLocalization(501309, "Can't close SQL transaction")]
    [TzErrorLevel(TzErrorLevel.SQLError)]
    SQL_CLOSE_TRANSACTION_FAULT = 210,
    DBError_CloseConnection = SQL_CLOSE_TRANSACTION_FAULT,
    SQL_CLOSE_CONNECTION_FAILED = SQL_CLOSE_TRANSACTION_FAULT,

    ///<summary>
    /// SQL Connection problem
    ///</summary>
    [TzLocalization(501011, "SQL Connection problem")]
    [TzErrorLevel(TzErrorLevel.SQLInformation)]
    SQL_CONNECTION_PROBLEM = 211,

    ///<summary>
    /// Command timeout
    ///</summary>
    [TzLocalization(501099, "Command timeout")]
    [TzErrorLevel(TzErrorLevel.SQLError)]
    COMMAND_TIMEOUT = 212,
    LoginTimeout = COMMAND_TIMEOUT,

    ///<summary>
    /// Timeout expired. Set command timeout in the server settings
    ///</summary>
    [TzLocalization(501100, "Timeout expired. Set command timeout in the server settings")]
    [TzErrorLevel(TzErrorLevel.SQLError)]
    TIMEOUT_EXPIRED = 213,

    ///<summary>
    /// Database is currently locked. Another Obbenix Server connected. Only one Obbenix Server could be connected to same database.
    ///</summary>
    [TzLocalization(501333, "Database is currently locked. Another Obbenix Server connected. Only one Obbenix Server could be connected to same database.")]
    [TzErrorLevel(TzErrorLevel.SQLInformation)]
    SQL_DATABASE_LOCKED = 214,
    DBLockFailed = SQL_DATABASE_LOCKED,
    DB_CONNECTION_LOCKED = SQL_DATABASE_LOCKED,
    ServerIsLocked = SQL_DATABASE_LOCKED,
    database_is_locked = SQL_DATABASE_LOCKED,

    ///<summary>
    /// Database backup on remote SQL Server is not allowed. Please use 'Obbenix SQL Restore.exe' utility on SQL Server machine.
    ///</summary>
    [TzLocalization(501434, "Database backup on remote SQL Server is not allowed. Please use 'Obbenix SQL Restore.exe' utility on SQL Server machine.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SQL_BACKUP_ON_REMOTE_SERVER = 215,
    ceCanNotBackupRestoreRemoteDatabase = SQL_BACKUP_ON_REMOTE_SERVER,

    ///<summary>
    /// Database restore on remote SQL Server is not allowed. Please use 'Obbenix SQL Restore.exe' utility on SQL Server machine.
    ///</summary>
    [TzLocalization(501435, "Database restore on remote SQL Server is not allowed. Please use 'Obbenix SQL Restore.exe' utility on SQL Server machine.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SQL_RESTORE_ON_REMOTE_SERVER = 216,
    ceCanNotRestoreRemoteDatabase = SQL_RESTORE_ON_REMOTE_SERVER,

    ///<summary>
    /// SQL command timeout expired
    ///</summary>
    [TzLocalization(501465, "SQL command timeout expired")]
    [TzErrorLevel(TzErrorLevel.SQLError)]
    SQL_COMMAND_TIMEOUT_EXPIRED = 217,

    ///<summary>
    /// SQL Command Exception
    ///</summary>
    [TzLocalization(501602, "SQL Command Exception")]
    [TzErrorLevel(TzErrorLevel.SQLError)]
    SQL_COMMAND_EXCEPTION = 218,
    DBError_SqlExceotion = SQL_COMMAND_EXCEPTION,
    ExecuteQueryFaild = SQL_COMMAND_EXCEPTION,
    SQLERequestFailed = SQL_COMMAND_EXCEPTION,

    ///<summary>
    /// The entered amount is too high
    ///</summary>
    [TzLocalization(501603, "The entered amount is too high")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SQL_COMMAND_EXCEPTION_AMOUNT_IS_TO_HIGH = 219,

    ///<summary>
    /// Database is currently locked. Checking the database is running
    ///</summary>
    [TzLocalization(501633, "Database is currently locked. Checking the database is running")]
    [TzErrorLevel(TzErrorLevel.SQLInformation)]
    SQL_CHECK_DATABASE_LOCKED = 220,

    ///<summary>
    /// SQL transaction log is full due to 'ACTIVE_TRANSACTION'
    ///</summary>
    [TzLocalization(501701, "SQL transaction log is full due to 'ACTIVE_TRANSACTION'")]
    [TzErrorLevel(TzErrorLevel.SQLError)]
    SQL_TRANSACTION_LOG_FULL_ACTIVE_TRANSACTION = 221,

    ///<summary>
    /// No database selected for backup
    ///</summary>
    [TzLocalization(501711, "No database selected for backup")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SQL_BACKUP_NO_DATA = 222,

    ///<summary>
    /// No database selected for restore
    ///</summary>
    [TzLocalization(501712, "No database selected for restore")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SQL_RESTORE_NO_DATA = 223,

    ///<summary>
    /// Invalid user login and/or password
    ///</summary>
    [TzLocalization(501084, "Invalid user login and/or password")]
    [TzErrorLevel(TzErrorLevel.Information)]
    GLOBAL_LOGIN_FAILED = 301,
    InvalidLoginOrPassword = GLOBAL_LOGIN_FAILED,

    ///<summary>
    /// User already connected
    ///</summary>
    [TzLocalization(501085, "User already connected")]
    [TzErrorLevel(TzErrorLevel.Information)]
    GLOBAL_LOGIN_ALREADY_USED = 302,
    ECLoggedTwice = GLOBAL_LOGIN_ALREADY_USED,
    ERR_USER_ALREADY_LOGGED = GLOBAL_LOGIN_ALREADY_USED,
    UserAlreadyLogined = GLOBAL_LOGIN_ALREADY_USED,
    es_UserConnected = GLOBAL_LOGIN_ALREADY_USED,

    ///<summary>
    /// Invalid localization xml file
    ///</summary>
    [TzLocalization(501246, "Invalid localization xml file")]
    [TzErrorLevel(TzErrorLevel.Information)]
    GLOBAL_LOCALIZATION_FILE_WRONG = 303,

    ///<summary>
    /// Can't delete system field
    ///</summary>
    [TzLocalization(501040, "Can't delete system field")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SYSFIELD_DELETE = 304,

    ///<summary>
    /// Can't delete key field
    ///</summary>
    [TzLocalization(501041, "Can't delete key field")]
    [TzErrorLevel(TzErrorLevel.Information)]
    KEYFIELD_DELETE = 305,

    ///<summary>
    /// Field not exist
    ///</summary>
    [TzLocalization(501094, "Field not exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FIELD_NOT_EXIST = 306,
    eFields = FIELD_NOT_EXIST,

    ///<summary>
    /// File already exist
    ///</summary>
    [TzLocalization(501012, "File already exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FILE_ALREADY_EXIST = 307,

    ///<summary>
    /// Can't delete default value
    ///</summary>
    [TzLocalization(501013, "Can't delete default value")]
    [TzErrorLevel(TzErrorLevel.Information)]
    DELETE_DEFAULT_VALUE = 308,

    ///<summary>
    /// Operation denial
    ///</summary>
    [TzLocalization(501014, "Operation denial")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COINCIDENCE_LOCAL_DENIAL = 309,
    ERROR_SL_CoincedenceDataTable = COINCIDENCE_LOCAL_DENIAL,

    ///<summary>
    /// Can't delete system user group
    ///</summary>
    [TzLocalization(501016, "Can't delete system user group")]
    [TzErrorLevel(TzErrorLevel.Information)]
    DELETE_SYSTEM_USER_GROUP = 310,
    NotAllowedDeleted = DELETE_SYSTEM_USER_GROUP,

    ///<summary>
    /// Can't delete localization language
    ///</summary>
    [TzLocalization(501086, "Can't delete localization language")]
    [TzErrorLevel(TzErrorLevel.Information)]
    DELETE_LOC_LANGUAGE = 311,

    ///<summary>
    /// Security: operation not allowed
    ///</summary>
    [TzLocalization(501087, "Security: operation not allowed")]
    [TzErrorLevel(TzErrorLevel.ErrorRights)]
    SECURITY_OPERATION_NOT_ALLOWED = 312,
    ANAccessDenied = SECURITY_OPERATION_NOT_ALLOWED,
    Access = SECURITY_OPERATION_NOT_ALLOWED,
    AccessArea = SECURITY_OPERATION_NOT_ALLOWED,
    AccessDenied = SECURITY_OPERATION_NOT_ALLOWED,
    AccessError = SECURITY_OPERATION_NOT_ALLOWED,
    AccessLimitation = SECURITY_OPERATION_NOT_ALLOWED,
    AccessNotAllowed = SECURITY_OPERATION_NOT_ALLOWED,
    AccessNotPermitted = SECURITY_OPERATION_NOT_ALLOWED,
    BusinessLogicAccessDenied = SECURITY_OPERATION_NOT_ALLOWED,
    CMD_NOT_AUTH_MIS = SECURITY_OPERATION_NOT_ALLOWED,
    ClientNotAuthorized = SECURITY_OPERATION_NOT_ALLOWED,
    CoaModulNotAccess = SECURITY_OPERATION_NOT_ALLOWED,
    DataRequestForbidden = SECURITY_OPERATION_NOT_ALLOWED,
    ERROR_SL_RequestDenied = SECURITY_OPERATION_NOT_ALLOWED,
    E_ACCESS_DENIED = SECURITY_OPERATION_NOT_ALLOWED,
    ErrorAccessDenied = SECURITY_OPERATION_NOT_ALLOWED,
    Ex_AccessDenied = SECURITY_OPERATION_NOT_ALLOWED,
    INSUFFICIENT_RIGHTS = SECURITY_OPERATION_NOT_ALLOWED,
    NOSUFFICIENTRIGHT = SECURITY_OPERATION_NOT_ALLOWED,
    NoAccess = SECURITY_OPERATION_NOT_ALLOWED,
    NoAccessRight = SECURITY_OPERATION_NOT_ALLOWED,
    NoAccessToform = SECURITY_OPERATION_NOT_ALLOWED,
    NoPermission = SECURITY_OPERATION_NOT_ALLOWED,
    NoRecordForAccess = SECURITY_OPERATION_NOT_ALLOWED,
    NoRight = SECURITY_OPERATION_NOT_ALLOWED,
    NotAuthorized = SECURITY_OPERATION_NOT_ALLOWED,
    PaymentNoAccessWrite = SECURITY_OPERATION_NOT_ALLOWED,
    PermissionDenied = SECURITY_OPERATION_NOT_ALLOWED,
    RecordAccessError = SECURITY_OPERATION_NOT_ALLOWED,
    SON_312 = SECURITY_OPERATION_NOT_ALLOWED,
    S_OP_NOT_ALLOWED = SECURITY_OPERATION_NOT_ALLOWED,
    TZ_YOU_DONT_HAVE_PERMISSIONS_FOR_ADD_MANAGE_ACCOUNTS_OPERATION = SECURITY_OPERATION_NOT_ALLOWED,
    TzLoginFaild_NoAccess = SECURITY_OPERATION_NOT_ALLOWED,
    UserHasNoAccessToCommand = SECURITY_OPERATION_NOT_ALLOWED,
    UserHasNoAccessToTask = SECURITY_OPERATION_NOT_ALLOWED,
    c_log_in_no_access = SECURITY_OPERATION_NOT_ALLOWED,
    c_no_save_access = SECURITY_OPERATION_NOT_ALLOWED,
    csNoGenAccess = SECURITY_OPERATION_NOT_ALLOWED,
    dbeAccessDenied = SECURITY_OPERATION_NOT_ALLOWED,
    e_701_NoAccess = SECURITY_OPERATION_NOT_ALLOWED,
    er_18_InsufficientAccessRights = SECURITY_OPERATION_NOT_ALLOWED,
    errAccessDenied = SECURITY_OPERATION_NOT_ALLOWED,
    errNotAllowedAction = SECURITY_OPERATION_NOT_ALLOWED,
    errPermissionDenied = SECURITY_OPERATION_NOT_ALLOWED,
    ex_noRight_delete_ct = SECURITY_OPERATION_NOT_ALLOWED,
    ex_noRight_delete_ost = SECURITY_OPERATION_NOT_ALLOWED,
    sysErrAccessDenied = SECURITY_OPERATION_NOT_ALLOWED,
    tzInsufficientAccess = SECURITY_OPERATION_NOT_ALLOWED,

    ///<summary>
    /// Can't save methods with the same payslip codes
    ///</summary>
    [TzLocalization(501059, "Can't save methods with the same payslip codes")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CANT_SAVE_SAME_PAYSLIP_CODE = 313,

    ///<summary>
    /// Can't delete the current client
    ///</summary>
    [TzLocalization(501103, "Can't delete the current client")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CLIENT_CURRENT_DELETE = 314,

    ///<summary>
    /// Invalid IBAN number
    ///</summary>
    [TzLocalization(501082, "Invalid IBAN number")]
    [TzErrorLevel(TzErrorLevel.Information)]
    IBAN_INVALID_IBAN_NUMBER = 315,
    ceInvalidIBAN = IBAN_INVALID_IBAN_NUMBER,

    ///<summary>
    /// User Group SAR not exist
    ///</summary>
    [TzLocalization(501104, "User Group SAR not exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SAR_USER_GROUP_NOT_EXIST = 316,
    geMasterDBNoGroup = SAR_USER_GROUP_NOT_EXIST,

    ///<summary>
    /// User Client SAR not exist
    ///</summary>
    [TzLocalization(501105, "User Client SAR not exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SAR_USER_CLIENT_NOT_EXIST = 317,
    UserClientCannotInitialize = SAR_USER_CLIENT_NOT_EXIST,

    ///<summary>
    /// Login cannot be performed at the moment. Try again later
    ///</summary>
    [TzLocalization(501312, "Login cannot be performed at the moment. Try again later")]
    [TzErrorLevel(TzErrorLevel.Information)]
    GLOBAL_LOGIN_BLOCKED = 318,
    AccountLockedTryLater = GLOBAL_LOGIN_BLOCKED,

    ///<summary>
    /// Administrator rights not editable
    ///</summary>
    [TzLocalization(501318, "Administrator rights not editable")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SAR_ADMIN_CANT_EDIT = 319,
    geMasterDBAdminSaR = SAR_ADMIN_CANT_EDIT,

    ///<summary>
    /// Single SignOn not allowed for this user
    ///</summary>
    [TzLocalization(501330, "Single SignOn not allowed for this user")]
    [TzErrorLevel(TzErrorLevel.Information)]
    GLOBAL_LOGIN_SSPI_FAILED = 320,
    UntrustedConnection = GLOBAL_LOGIN_SSPI_FAILED,

    ///<summary>
    /// User account is inactive. Login failed
    ///</summary>
    [TzLocalization(501351, "User account is inactive. Login failed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    GLOBAL_LOGIN_USER_INACTIVE = 321,
    AccountForbidden = GLOBAL_LOGIN_USER_INACTIVE,

    ///<summary>
    /// Remote system login not allowed
    ///</summary>
    [TzLocalization(501444, "Remote system login not allowed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    GLOBAL_LOGIN_SYSTEM_DENIED = 322,
    NetworkAccessDenied = GLOBAL_LOGIN_SYSTEM_DENIED,


    ///<summary>
    /// SSL allready inited
    ///</summary>
    [TzLocalization(501471, "SSL allready inited")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SSL_ALLREADY_INITED = 323,
    IsSSLTransport = SSL_ALLREADY_INITED,

    ///<summary>
    /// SSL allready closed
    ///</summary>
    [TzLocalization(501472, "SSL allready closed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SSL_ALLREADY_DONED = 324,
    IsNotSSLTransport = SSL_ALLREADY_DONED,

    ///<summary>
    /// API client allready logined
    ///</summary>
    [TzLocalization(501519, "API client allready logined")]
    [TzErrorLevel(TzErrorLevel.Information)]
    GLOBAL_LOGIN_APICLIENT_ALLREADY_LOGINED = 325,

    ///<summary>
    /// System Login Password is wrong
    ///</summary>
    [TzLocalization(501520, "System Login Password is wrong")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SYSTEM_LOGIN_PASSWORD_WRONG = 326,
    InvalidPassword = SYSTEM_LOGIN_PASSWORD_WRONG,
    SysPasswordNotValid = SYSTEM_LOGIN_PASSWORD_WRONG,

    ///<summary>
    /// The passwords you typed do no match
    ///</summary>
    [TzLocalization(501521, "The passwords you typed do no match")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SYSTEM_LOGIN_PASSWORD_NO_MATCH = 327,
    NewSysPasswordNotValid = SYSTEM_LOGIN_PASSWORD_NO_MATCH,
    PasswordVerifyMismatch = SYSTEM_LOGIN_PASSWORD_NO_MATCH,

    ///<summary>
    /// Invalid user passkey
    ///</summary>
    [TzLocalization(501526, "Invalid user passkey")]
    [TzErrorLevel(TzErrorLevel.Information)]
    GLOBAL_LOGIN_INVALID_PASSKEY = 328,

    ///<summary>
    /// User accounts not exists
    ///</summary>
    [TzLocalization(501527, "User accounts not exists")]
    [TzErrorLevel(TzErrorLevel.Information)]
    GLOBAL_LOGIN_USERS_NOT_EXISTS = 329,

    ///<summary>
    /// Can't login with API User from OBBENIX Client
    ///</summary>
    [TzLocalization(501535, "Can't login with API User from OBBENIX Client")]
    [TzErrorLevel(TzErrorLevel.Information)]
    GLOBAL_LOGIN_API_USER_FAILED = 330,
    ThisUserWorkedAsApiOnly = GLOBAL_LOGIN_API_USER_FAILED,

    ///<summary>
    /// XML Decryption failed
    ///</summary>
    [TzLocalization(501577, "XML Decryption failed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    XML_DECRYPTION_FAILED = 331,
    XMLDecryptFailed = XML_DECRYPTION_FAILED,
    geEncryptInvPassFail = XML_DECRYPTION_FAILED,

    ///<summary>
    /// Second Obbenix Client already running
    ///</summary>
    [TzLocalization(501586, "Second Obbenix Client already running")]
    [TzErrorLevel(TzErrorLevel.Information)]
    GLOBAL_SECOND_CLIENT_ALLREADY_RUNNING = 332,

    ///<summary>
    /// Obbenix Instance not exist
    ///</summary>
    [TzLocalization(501591, "Obbenix Instance not exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    GLOBAL_LOGIN_INSTANCE_NOT_EXIST = 333,
    ObbenixInstanceNotExists = GLOBAL_LOGIN_INSTANCE_NOT_EXIST,

    ///<summary>
    /// Obbenix Instance not running
    ///</summary>
    [TzLocalization(501592, "Obbenix Instance not running")]
    [TzErrorLevel(TzErrorLevel.Information)]
    GLOBAL_LOGIN_INSTANCE_NOT_RUNNING = 334,
    InstanceNotReady = GLOBAL_LOGIN_INSTANCE_NOT_RUNNING,
    ObbenixInstanceNotRunning = GLOBAL_LOGIN_INSTANCE_NOT_RUNNING,
    ServerNotRunning = GLOBAL_LOGIN_INSTANCE_NOT_RUNNING,

    ///<summary>
    /// Redirect to Obbenix Instance
    ///</summary>
    [TzLocalization(501593, "Redirect to Obbenix Instance")]
    [TzErrorLevel(TzErrorLevel.Information)]
    GLOBAL_LOGIN_REDIRECT = 335,
    ERR_REDIRECT_TO_OTHER_SERVER = GLOBAL_LOGIN_REDIRECT,
    ObbenixInstanceRedirected = GLOBAL_LOGIN_REDIRECT,
    Redirect = GLOBAL_LOGIN_REDIRECT,
    es_ServerRedirect = GLOBAL_LOGIN_REDIRECT,

    ///<summary>
    /// Can't switched to demo mode because other clients are connected
    ///</summary>
    [TzLocalization(501596, "Can't switched to demo mode because other clients are connected")]
    [TzErrorLevel(TzErrorLevel.Information)]
    GLOBAL_SET_DEMO_MODE_CLIENTS_LOGINED = 336,
    ERR_SHOWCASE_LOGINED_USERS = GLOBAL_SET_DEMO_MODE_CLIENTS_LOGINED,


    ///<summary>
    /// Obbenix Server SSL certificate not found
    ///</summary>
    [TzLocalization(501634, "Obbenix Server SSL certificate not found")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SSL_SERVER_CERT_NOT_FOUND = 337,
    ecATLAS_SSL_CERTIFICATE_NOT_FOUND = SSL_SERVER_CERT_NOT_FOUND,

    ///<summary>
    /// Obbenix Client SSL Certificate not found
    ///</summary>
    [TzLocalization(501635, "Obbenix Client SSL Certificate not found")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SSL_CLIENT_CERT_NOT_FOUND = 338,

    ///<summary>
    /// User SSL Certificate mismatch
    ///</summary>
    [TzLocalization(501636, "User SSL Certificate mismatch")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SSL_USER_CERT_MISMATCH = 339,
    InvalidSysCertPath = SSL_USER_CERT_MISMATCH,

    ///<summary>
    /// User SSL Certificate not found
    ///</summary>
    [TzLocalization(501637, "User SSL Certificate not found")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SSL_USER_CERT_NOT_FOUND = 340,
    dbeCertificateNotFound = SSL_USER_CERT_NOT_FOUND,

    ///<summary>
    /// SSL Connection Required
    ///</summary>
    [TzLocalization(501638, "SSL Connection Required")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SSL_SERVER_REQUIERED = 341,
    CommandIsNotSSL = SSL_SERVER_REQUIERED,

    ///<summary>
    /// Obbenix Client SSL Certificate has chain errors
    ///</summary>
    [TzLocalization(501639, "Obbenix Client SSL Certificate has chain errors")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SSL_CLIENT_CERT_CHAIN_ERRORS = 342,
    BadCertificateChain = SSL_CLIENT_CERT_CHAIN_ERRORS,

    ///<summary>
    /// Obbenix Client SSL Certificate name mismatch
    ///</summary>
    [TzLocalization(501640, "Obbenix Client SSL Certificate name mismatch")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SSL_CLIENT_CERT_NAME_MISMATCH = 343,
    BadCertificateName = SSL_CLIENT_CERT_NAME_MISMATCH,

    ///<summary>
    /// Obbenix Client SSL Certificate not available
    ///</summary>
    [TzLocalization(501641, "Obbenix Client SSL Certificate not available")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SSL_CLIENT_CERT_NOT_AVAILABLE = 344,
    InvalidIdentityCertPath = SSL_CLIENT_CERT_NOT_AVAILABLE,

    

    ///<summary>
    /// Obbenix Server SSL certificate is not valid
    ///</summary>
    [TzLocalization(501644, "Obbenix Server SSL certificate is not valid")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SSL_SERVER_CERT_NOT_VALID = 345,

    ///<summary>
    /// Obbenix Server SSL certificate has no private key
    ///</summary>
    [TzLocalization(501649, "Obbenix Server SSL certificate has no private key")]
    [TzErrorLevel(TzErrorLevel.Information)]
    SSL_SERVER_CERT_NO_PRIVATE_KEY = 346,


    ///<summary>
    /// The Obbenix Client is a newer version than the Obbenix Server you want to connect to
    ///</summary>
    [TzLocalization(501709, "The Obbenix Client is a newer version than the Obbenix Server you want to connect to")]
    [TzErrorLevel(TzErrorLevel.Information)]
    GLOBAL_LOGIN_NOT_COMPATIBLE_CLIENT_NEWER = 347,
    CompatibleServerVersionLess = GLOBAL_LOGIN_NOT_COMPATIBLE_CLIENT_NEWER,
    VersionIncompatible = GLOBAL_LOGIN_NOT_COMPATIBLE_CLIENT_NEWER,

    ///<summary>
    /// The Obbenix Client is a older version than the Obbenix Server you want to connect to
    ///</summary>
    [TzLocalization(501710, "The Obbenix Client is a older version than the Obbenix Server you want to connect to")]
    [TzErrorLevel(TzErrorLevel.Information)]
    GLOBAL_LOGIN_NOT_COMPATIBLE_CLIENT_OLDER = 348,
    CompatibleClientVersionLess = GLOBAL_LOGIN_NOT_COMPATIBLE_CLIENT_OLDER,
    ERR_NEED_UPDATE_CLIENT = GLOBAL_LOGIN_NOT_COMPATIBLE_CLIENT_OLDER,
    NotCompatibleLogin = GLOBAL_LOGIN_NOT_COMPATIBLE_CLIENT_OLDER,
    VersionInvalid = GLOBAL_LOGIN_NOT_COMPATIBLE_CLIENT_OLDER,

    ///<summary>
    /// Can't login with user which is not Obbenix Client User
    ///</summary>
    [TzLocalization(501724, "Can't login with user which is not Obbenix Client User")]
    [TzErrorLevel(TzErrorLevel.Information)]
    GLOBAL_LOGIN_NOT_DESKTOP_USER = 349,
    ThisUserDoesNotWorkAsObbenixUser = GLOBAL_LOGIN_NOT_DESKTOP_USER,

    ///<summary>
    /// Can't login with such user. It has no user type
    ///</summary>
    [TzLocalization(501725, "Can't login with such user. It has no user type")]
    [TzErrorLevel(TzErrorLevel.Information)]
    GLOBAL_LOGIN_NO_USER_TYPE = 350,
    ThisUserDoesNotWorkAsObbenixOrApiUser = GLOBAL_LOGIN_NO_USER_TYPE,

    ///<summary>
    /// Invalid input table name
    ///</summary>
    [TzLocalization(501088, "Invalid input table name")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVALID_INPUT_TABLENAME = 401,
    InvalidSettingsTable = INVALID_INPUT_TABLENAME,
    S_INVALID_TABLE_NAME = INVALID_INPUT_TABLENAME,
    TableError = INVALID_INPUT_TABLENAME,
    TableNameInvalid = INVALID_INPUT_TABLENAME,
    TableNotFoundInDataSet = INVALID_INPUT_TABLENAME,

    ///<summary>
    /// Invalid input rows count
    ///</summary>
    [TzLocalization(501089, "Invalid input rows count")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVALID_INPUT_ROWS_COUNT = 402,
    TableIsEmpty = INVALID_INPUT_ROWS_COUNT,

    ///<summary>
    /// Invalid input field name
    ///</summary>
    [TzLocalization(501090, "Invalid input field name")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVALID_INPUT_FIELD_NAME = 403,
    ColumnNotFound = INVALID_INPUT_FIELD_NAME,
    INVALID_INPUT_FIELDNAME = INVALID_INPUT_FIELD_NAME,
    S_BINDING_FAIL = INVALID_INPUT_FIELD_NAME,

    ///<summary>
    /// Invalid input field type
    ///</summary>
    [TzLocalization(501091, "Invalid input field type")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVALID_INPUT_FIELD_TYPE = 404,
    ColumnHasDifferentDataType = INVALID_INPUT_FIELD_TYPE,
    INVALID_INPUT_FIELDTYPE = INVALID_INPUT_FIELD_TYPE,

    ///<summary>
    /// Invalid input field length
    ///</summary>
    [TzLocalization(501092, "Invalid input field length")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVALID_INPUT_FIELD_LENGTH = 405,
    INVALID_INPUT_FIELDLENGTH = INVALID_INPUT_FIELD_LENGTH,

    ///<summary>
    /// Invalid input field parameter
    ///</summary>
    [TzLocalization(501093, "Invalid input field parameter")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVALID_INPUT_PARAMETR = 406,
    BusinessLogicInvalidInput = INVALID_INPUT_PARAMETR,
    CMD_INVALID_PARAMETERS = INVALID_INPUT_PARAMETR,
    ErrorValue = INVALID_INPUT_PARAMETR,
    Error_InvalidValue = INVALID_INPUT_PARAMETR,
    Import_ColumnValue_Is_Invalid = INVALID_INPUT_PARAMETR,
    InvalidBackupParameter = INVALID_INPUT_PARAMETR,
    InvalidParameters = INVALID_INPUT_PARAMETR,
    JS_InvalidInputValue = INVALID_INPUT_PARAMETR,
    OneOrMoreInputValuesAreIncorrect = INVALID_INPUT_PARAMETR,
    S_INVALID_BINDING_INFO = INVALID_INPUT_PARAMETR,
    ValueIncorrect = INVALID_INPUT_PARAMETR,
    WrongParameters = INVALID_INPUT_PARAMETR,
    _cErr_COA_BadArgs = INVALID_INPUT_PARAMETR,
    c_prtNeedEnumerations = INVALID_INPUT_PARAMETR,
    ceNeedMoreRQInfo = INVALID_INPUT_PARAMETR,
    cmdError_Invalid = INVALID_INPUT_PARAMETR,
    csWrongPacket = INVALID_INPUT_PARAMETR,
    e_406_INVALID_INPUT = INVALID_INPUT_PARAMETR,
    ecATLAS_INVALID_PARAMETERS = INVALID_INPUT_PARAMETR,
    er_105_ParameterValueOutOfRange = INVALID_INPUT_PARAMETR,

    ///<summary>
    /// Datatable does not contain all required fields
    ///</summary>
    [TzLocalization(501467, "Datatable does not contain all required fields")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVALID_INPUT_DATATABLE_FIELDS = 407,
    IncompleteDataset = INVALID_INPUT_DATATABLE_FIELDS,
    InvalidStructureInput = INVALID_INPUT_DATATABLE_FIELDS,
    MandatoryColumnMissing = INVALID_INPUT_DATATABLE_FIELDS,
    S_INVALID_DATASET = INVALID_INPUT_DATATABLE_FIELDS,

    ///<summary>
    /// Can find client
    ///</summary>
    [TzLocalization(0, "Can find client")]
    [TzErrorLevel(TzErrorLevel.Information)]
    GLOBAL_SET_CLIENT_CANT_FIND_CLIENT = 408,
    ClientNotExists = GLOBAL_SET_CLIENT_CANT_FIND_CLIENT,
    ClientNotFound = GLOBAL_SET_CLIENT_CANT_FIND_CLIENT,
    Doas = GLOBAL_SET_CLIENT_CANT_FIND_CLIENT,
    TZ_CLIENT_NOT_FOUND = GLOBAL_SET_CLIENT_CANT_FIND_CLIENT,
    WrongClient = GLOBAL_SET_CLIENT_CANT_FIND_CLIENT,

    ///<summary>
    /// Data Base version is higher then server version
    ///</summary>
    [TzLocalization(501229, "Data Base version is higher then server version")]
    [TzErrorLevel(TzErrorLevel.Warning)]
    DBVERSION_HIGHER_THEN_SERVER = 501,
    DB_VERSION_TOO_NEW = DBVERSION_HIGHER_THEN_SERVER,

    ///<summary>
    /// Can't find scripts directory
    ///</summary>
    [TzLocalization(501230, "Can't find scripts directory")]
    [TzErrorLevel(TzErrorLevel.Warning)]
    DBVERSION_CANT_FIND_SCRIPT_DIR = 502,

    ///<summary>
    /// Can't find localization files directory
    ///</summary>
    [TzLocalization(501250, "Can't find localization files directory")]
    [TzErrorLevel(TzErrorLevel.Warning)]
    DBVERSION_CANT_FIND_LOC_DIR = 503,

    ///<summary>
    /// Update error
    ///</summary>
    [TzLocalization(501251, "Update error")]
    [TzErrorLevel(TzErrorLevel.Warning)]
    DBVERSION_UPDATE_ERROR = 504,
    DB_UPDATE_FAIL = DBVERSION_UPDATE_ERROR,

    ///<summary>
    /// Update process was canceled
    ///</summary>
    [TzLocalization(501252, "Update process was canceled")]
    [TzErrorLevel(TzErrorLevel.Warning)]
    DBVERSION_CANCELED = 505,

    ///<summary>
    /// Database is not Obbenix
    ///</summary>
    [TzLocalization(501459, "Database is not Obbenix")]
    [TzErrorLevel(TzErrorLevel.Warning)]
    DBVERSION_NOT_OBBENIX = 507,
    WrongDBType = DBVERSION_NOT_OBBENIX,
    ceSysTableNotExist = DBVERSION_NOT_OBBENIX,

    ///<summary>
    /// Update client file not found
    ///</summary>
    [TzLocalization(501492, "Update client file not found")]
    [TzErrorLevel(TzErrorLevel.Error)]
    DBVERSION_UPDATE_CLIENT_NOT_FOUND = 508,

    ///<summary>
    /// Update report file not found
    ///</summary>
    [TzLocalization(501493, "Update report file not found")]
    [TzErrorLevel(TzErrorLevel.Error)]
    DBVERSION_UPDATE_REPORT_NOT_FOUND = 509,

    ///<summary>
    /// Update localization file not found
    ///</summary>
    [TzLocalization(501494, "Update localization file not found")]
    [TzErrorLevel(TzErrorLevel.Error)]
    DBVERSION_UPDATE_LOCALIZATION_NOT_FOUND = 510,

    ///<summary>
    /// Error in MandaLink data
    ///</summary>
    [TzLocalization(501231, "Error in MandaLink data")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MANDALINK_ERROR = 601,

    ///<summary>
    /// The data you're trying to modify is under MandaLink lock
    ///</summary>
    [TzLocalization(501232, "The data you're trying to modify is under MandaLink lock")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MANDALINK_LOCK = 602,
    SLIB_602 = MANDALINK_LOCK,

    ///<summary>
    /// Can't delete invoice with Mandalink, because it already paid
    ///</summary>
    [TzLocalization(501300, "Can't delete invoice with Mandalink, because it already paid")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MANDALINK_DELETE_INVOICE = 603,

    ///<summary>
    /// Can't delete item because some another item linked to it
    ///</summary>
    [TzLocalization(501238, "Can't delete item because some another item linked to it")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REMOVER_LINKED_ITEM = 701,
    ItemUse = REMOVER_LINKED_ITEM,

    ///<summary>
    /// There is an error(s) during item deletion
    ///</summary>
    [TzLocalization(501239, "There is an error(s) during item deletion")]
    [TzErrorLevel(TzErrorLevel.ErrorProtocol)]
    REMOVER_PROTOCOL_ERROR = 702,
    ItemRemovedButProtocol = REMOVER_PROTOCOL_ERROR,

    ///<summary>
    /// Can't delete invoice(s) because it's allready payed
    ///</summary>
    [TzLocalization(501060, "Can't delete invoice(s) because it's allready payed")]
    [TzErrorLevel(TzErrorLevel.ErrorProtocol)]
    REMOVER_PROTOCOL_ERROR_PAID_INVOICES = 703,

    ///<summary>
    /// New instance was created
    ///</summary>
    [TzLocalization(501368, "New instance was created")]
    [TzErrorLevel(TzErrorLevel.Information)]
    VALIDATOR_CREATED_INSTANCE = 704,
    New = VALIDATOR_CREATED_INSTANCE,
    ValidatorCreate = VALIDATOR_CREATED_INSTANCE,
    [TzLocalization(501368, "New instance was created")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ValidatorDefault = VALIDATOR_CREATED_INSTANCE,

    ///<summary>
    /// There is an error(s) during import to another client
    ///</summary>
    [TzLocalization(501371, "There is an error(s) during import to another client")]
    [TzErrorLevel(TzErrorLevel.ErrorProtocol)]
    DATA_VIEW_EXPORT_ERRROR_PROTOCOL = 705,

    ///<summary>
    /// There is an error(s) during item check
    ///</summary>
    [TzLocalization(501432, "There is an error(s) during item check")]
    [TzErrorLevel(TzErrorLevel.ErrorProtocol)]
    REMOVER_PROTOCOL_NOT_COMMITED_ERROR = 706,
    ItemUseRemoveProtocol = REMOVER_PROTOCOL_NOT_COMMITED_ERROR,

    ///<summary>
    /// Can't modify item because some another item linked to it
    ///</summary>
    [TzLocalization(501433, "Can't modify item because some another item linked to it")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REMOVER_NOT_COMMITED_LINKED_ITEM = 707,

    ///<summary>
    /// Filter criterion could not be linked to FiscalYear 
    ///</summary>
    [TzLocalization(501543, "Filter criterion could not be linked to FiscalYear ")]
    [TzErrorLevel(TzErrorLevel.ErrorProtocol)]
    DATA_VIEW_CRITERIA_LINK_FISCAL_YEAR = 708,
    DataviewNotFoundFiscalYear = DATA_VIEW_CRITERIA_LINK_FISCAL_YEAR,

    ///<summary>
    /// DataView could not bew linked to UserAccount
    ///</summary>
    [TzLocalization(501713, "DataView could not bew linked to UserAccount")]
    [TzErrorLevel(TzErrorLevel.ErrorProtocol)]
    DATA_VIEW_LINK_USER = 709,
    DataviewNotFoundUser = DATA_VIEW_LINK_USER,

    ///<summary>
    /// DataView could not bew linked to Client
    ///</summary>
    [TzLocalization(501714, "DataView could not bew linked to Client")]
    [TzErrorLevel(TzErrorLevel.ErrorProtocol)]
    DATA_VIEW_LINK_CLIENT = 710,

    ///<summary>
    /// SelectField could not bew linked to UserAccount
    ///</summary>
    [TzLocalization(501715, "SelectField could not bew linked to UserAccount")]
    [TzErrorLevel(TzErrorLevel.ErrorProtocol)]
    SELECT_FIELD_LINK_USER = 711,
    SelectFieldNotFoundUser = SELECT_FIELD_LINK_USER,

    ///<summary>
    /// SelectField could not bew linked to Client
    ///</summary>
    [TzLocalization(501716, "SelectField could not bew linked to Client")]
    [TzErrorLevel(TzErrorLevel.ErrorProtocol)]
    SELECT_FIELD_LINK_CLIENT = 712,

    ///<summary>
    /// OrderField could not bew linked to UserAccount
    ///</summary>
    [TzLocalization(501717, "OrderField could not bew linked to UserAccount")]
    [TzErrorLevel(TzErrorLevel.ErrorProtocol)]
    ORDER_FIELD_LINK_USER = 713,
    OrderFieldNotFoundUser = ORDER_FIELD_LINK_USER,

    ///<summary>
    /// OrderField could not bew linked to Client
    ///</summary>
    [TzLocalization(501718, "OrderField could not bew linked to Client")]
    [TzErrorLevel(TzErrorLevel.ErrorProtocol)]
    ORDER_FIELD_LINK_CLIENT = 714,

    ///<summary>
    /// CriteriaField could not bew linked to Client
    ///</summary>
    [TzLocalization(501719, "CriteriaField could not bew linked to Client")]
    [TzErrorLevel(TzErrorLevel.ErrorProtocol)]
    CRITERIA_FIELD_LINK_CLIENT = 715,

    ///<summary>
    /// You has no license for using this feature
    ///</summary>
    [TzLocalization(501240, "You has no license for using this feature")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_USER_HAS_NO_LICENSE = 801,
    ActionNotLicensed = LICENSE_USER_HAS_NO_LICENSE,
    ModuleNotLicensed = LICENSE_USER_HAS_NO_LICENSE,
    NotLicensed = LICENSE_USER_HAS_NO_LICENSE,

    ///<summary>
    /// System is already in emergency mode.
    ///</summary>
    [TzLocalization(501241, "System is already in emergency mode.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_ALREADY_IN_EMERGENCY = 802,
    ecATLAS_EMERGENCY_IS_ALREADY_ACTIVATED = LICENSE_ALREADY_IN_EMERGENCY,

    ///<summary>
    /// Wrong emergency code.
    ///</summary>
    [TzLocalization(501242, "Wrong emergency code.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_WRONG_EMERGENCY_CODE = 803,
    ecATLAS_INVALID_EMERGENCY_CODE = LICENSE_WRONG_EMERGENCY_CODE,

    ///<summary>
    /// Wrong license.
    ///</summary>
    [TzLocalization(501243, "Wrong license.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_WRONG_LICENSE = 804,

    ///<summary>
    /// The restriction amount of instance(s) are reached with your license.
    ///</summary>
    [TzLocalization(501244, "The restriction amount of instance(s) are reached with your license.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_RESTRICTION_COUNT = 805,
    ClientsDBOverflow = LICENSE_RESTRICTION_COUNT,
    ERROR_SERVER_RESTRICTION_USERS_COUNT_EXCEEDED = LICENSE_RESTRICTION_COUNT,
    LicenceRestriction = LICENSE_RESTRICTION_COUNT,
    c_user_limit = LICENSE_RESTRICTION_COUNT,

    ///<summary>
    /// The current user should use his own license
    ///</summary>
    [TzLocalization(501265, "The current user should use his own license")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_USER_LICENSE = 806,

    ///<summary>
    /// There are problems with your license.Application started in Demo Mode.
    ///</summary>
    [TzLocalization(501266, "There are problems with your license.Application started in Demo Mode.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_STARTED_IN_DEMO_MODE = 807,

    ///<summary>
    /// Can't start network server with mobility license. Please run Server as Standalone
    ///</summary>
    [TzLocalization(501267, "Can't start network server with mobility license. Please run Server as Standalone")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_CANT_START_NETWORK_SERVER = 808,

    ///<summary>
    /// Last synchronisation date expiered. Please synchronize with network server
    ///</summary>
    [TzLocalization(501268, "Last synchronisation date expiered. Please synchronize with network server")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_MOBILE_SYNC_DATE_EXPIERED = 809,

    ///<summary>
    /// You register more mobile users than you can with you license. Unregister please.
    ///</summary>
    [TzLocalization(501278, "You register more mobile users than you can with you license. Unregister please.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_MOBILE_USER_RESTRICTION_COUNT = 810,

    ///<summary>
    /// Emergency date expiered
    ///</summary>
    [TzLocalization(501269, "Emergency date expiered")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_EMERGENCY_DATE_EXPIERED = 811,

    ///<summary>
    /// Wrong product node
    ///</summary>
    [TzLocalization(501270, "Wrong product node")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_WRONG_PRODUCT_NODE = 812,

    ///<summary>
    /// Wrong installation node
    ///</summary>
    [TzLocalization(501271, "Wrong installation node")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_WRONG_INSTALLATION_NODE = 813,

    ///<summary>
    /// In some of the clients there are features used which are not licensed. Please erase such features or whole client(s).
    ///</summary>
    [TzLocalization(501272, "In some of the clients there are features used which are not licensed. Please erase such features or whole client(s).")]
    [TzErrorLevel(TzErrorLevel.Information)]
    [TzLicenseRestrictionError()]
    LICENSE_GLOBAL_RESTRICTION_COUNT_CHECK = 814,

    ///<summary>
    /// Wrong installation code
    ///</summary>
    [TzLocalization(501273, "Wrong installation code")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_WRONG_INSTALLATION_CODE = 815,

    ///<summary>
    /// You have no license at all
    ///</summary>
    [TzLocalization(501274, "You have no license at all")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_NO_LICENSE = 816,

    ///<summary>
    /// Another user already registered. Please unregister first
    ///</summary>
    [TzLocalization(501275, "Another user already registered. Please unregister first")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_MOBILE_USER_ALREADY_REGISTERED = 817,
    ecATLAS_ACCOUNT_ALREADY_ATTACHED_TO_DEVICE = LICENSE_MOBILE_USER_ALREADY_REGISTERED,

    ///<summary>
    /// User not registered
    ///</summary>
    [TzLocalization(501276, "User not registered")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_MOBILE_USER_NOT_REGISTERED = 818,
    ecATLAS_CANNOT_DETACH_INVALID_DEVICE = LICENSE_MOBILE_USER_NOT_REGISTERED,

    ///<summary>
    /// License Error
    ///</summary>
    [TzLocalization(501277, "License Error")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_ERROR = 819,

    ///<summary>
    /// User license cannot be used because it the same as server license 
    ///</summary>
    [TzLocalization(501353, "User license cannot be used because it the same as server license")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_UUL_SAME_INSTALL_KEY = 820,
    
    ///<summary>
    /// License already used by another user. Please remove user or set him to inactive
    ///</summary>
    [TzLocalization(501354, "License already used by another user. Please remove user or set him to inactive")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_ALREADY_USED_BY_ANOTHER_UUL = 821,

    ///<summary>
    /// Empty user license
    ///</summary>
    [TzLocalization(501355, "Empty user license")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_UUL_EMPTY = 822,

    ///<summary>
    /// Invalid company license name, this name is reserved. Please choose another name
    ///</summary>
    [TzLocalization(501428, "Invalid company license name, this name is reserved. Please choose another name")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_INVALID_COMPANY_LICESE_NAME = 823,

    ///<summary>
    /// Empty company license name, please select license for this user
    ///</summary>
    [TzLocalization(501429, "Empty company license name, please select license for this user")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_EMPTY_LICENSE_NAME = 824,

    ///<summary>
    /// Can't remove copmany license, it is used.
    ///</summary>
    [TzLocalization(501430, "Can't remove copmany license, it is used.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_COMPANY_LICENSE_USED = 825,

    ///<summary>
    /// There are company licenses with same license code. Please remove duplication
    ///</summary>
    [TzLocalization(501431, "There are company licenses with same license code. Please remove duplication")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_COMPANY_LICENSE_KEY_DUPLICATED = 826,

    ///<summary>
    /// You are not licensed to create foreign currency postings
    ///</summary>
    [TzLocalization(501451, "You are not licensed to create foreign currency postings")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_FC_POSTING = 827,

    ///<summary>
    /// You are not licensed to create cost center postings
    ///</summary>
    [TzLocalization(501464, "You are not licensed to create cost center postings")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_CC_POSTING = 828,

    ///<summary>
    /// Licese is expired
    ///</summary>
    [TzLocalization(501597, "Licese is expired")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_EXPIRED = 829,

    ///<summary>
    /// There are server instances licensed with same license code. Please remove duplication
    ///</summary>
    [TzLocalization(501598, "There are server instances licensed with same license code. Please remove duplication")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_SERVER_INSTANCE_LICENSE_KEY_DUPLICATED = 830,

    ///<summary>
    /// You have reached restriction for this feature. Please erase such features.
    ///</summary>
    [TzLocalization(501625, "You have reached restriction for this feature. Please erase such features.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    [TzLicenseClientRestrictionError()]
    LICENSE_GLOBAL_CLIENT_RESTRICTION_COUNT_CHECK = 831,

    ///<summary>
    /// The restriction amount of licensed client features are reached.
    ///</summary>
    [TzLocalization(501626, "The restriction amount of licensed client features are reached.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_CLIENT_RESTRICTION_COUNT = 832,
    EXLIC_AllowedClients = LICENSE_CLIENT_RESTRICTION_COUNT,
    OverflowInfo = LICENSE_CLIENT_RESTRICTION_COUNT,

    ///<summary>
    /// License Data is corrupted. Please restart server
    ///</summary>
    [TzLocalization(501627, "License Data is corrupted. Please restart server")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_DATA_CORRUPTED = 833,

    ///<summary>
    /// Unknown license code
    ///</summary>
    [TzLocalization(501628, "Unknown license code")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_UNKNOWN_CODE = 834,

    ///<summary>
    /// The restriction amount of activation of client feature is reached.
    ///</summary>
    [TzLocalization(501629, "The restriction amount of activation of client feature is reached.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_CLIENT_ACTIVATION_COUNT = 835,

    ///<summary>
    /// The Web Solution is not licensed.
    ///</summary>
    [TzLocalization(501654, "The Web Solution is not licensed.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_WEB_SOLUTION = 836,

    ///<summary>
    /// You are trying to use DMS which is not licensed.
    ///</summary>
    [TzLocalization(501657, "You are trying to use DMS which is not licensed.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_DMS_NOT_LICENSED = 837,
    e_837_NO_DMS_LICENSE = LICENSE_DMS_NOT_LICENSED,

    
    ///<summary>
    /// License proxy initialization error
    ///</summary>
    [TzLocalization(501671, "License proxy initialization error")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_PROXY_INIT_ERROR = 838,
    
    ///<summary>
    /// Web solution is not licensed
    ///</summary>
    [TzLocalization(501702, "Web solution is not licensed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_WEB_APPLICATION_NOT_LICENSED = 839,

    ///<summary>
    /// Can't login from web - user is not marked as web user
    ///</summary>
    [TzLocalization(501703, "Can't login from web - user is not marked as web user")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_WEB_APPLICATION_NOT_WEB_USER = 840,
    ThisUserDoesNotWorkAsWebUser = LICENSE_WEB_APPLICATION_NOT_WEB_USER,

    ///<summary>
    /// The restriction amount of web users are reached with your license.
    ///</summary>
    [TzLocalization(501704, "The restriction amount of web users are reached with your license.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_WEB_USER_RESTRICTION_COUNT = 841,
    ERROR_SERVER_RESTRICTION_WEB_USERS_COUNT_EXCEEDED = LICENSE_WEB_USER_RESTRICTION_COUNT,

    ///<summary>
    /// User can login only from web application
    ///</summary>
    [TzLocalization(501726, "User can login only from web application")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_WEB_USER_ONLY = 842,

    ///<summary>
    /// User can login only from web application
    ///</summary>
    [TzLocalization(501727, "User can login only from web application")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_NOT_WEB_USER = 843,
    
    ///<summary>
    /// The restriction amount of api users are reached with your license
    ///</summary>
    [TzLocalization(501728, "The restriction amount of api users are reached with your license")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LICENSE_API_USER_RESTRICTION_COUNT = 844,
    ERROR_SERVER_RESTRICTION_API_USERS_COUNT_EXCEEDED = LICENSE_API_USER_RESTRICTION_COUNT,

    ///<summary>
    /// Localization string allready exist
    ///</summary>
    [TzLocalization(501253, "Localization string allready exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LOCALIZATION_ALLREADY_EXIST = 901,

    ///<summary>
    /// Warning! Error in Localization TreeView
    ///</summary>
    [TzLocalization(501254, "Warning! Error in Localization TreeView")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LOCALIZATION_WRONG_TREE = 902,

    ///<summary>
    /// Localization type not exist
    ///</summary>
    [TzLocalization(501255, "Localization type not exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LOCALIZATION_WRONG_TYPE = 903,

    ///<summary>
    /// Cannot create localization tree item or group
    ///</summary>
    [TzLocalization(501256, "Cannot create localization tree item or group")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LOCALIZATION_CANT_INSERT = 904,

    ///<summary>
    /// Can't insert new item in RESERVED group
    ///</summary>
    [TzLocalization(501257, "Can't insert new item in RESERVED group")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LOCALIZATION_CANT_INSERT_IN_RESERVED = 905,

    ///<summary>
    /// Can't insert second RESERVED group
    ///</summary>
    [TzLocalization(501258, "Can't insert second RESERVED group")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LOCALIZATION_CANT_INSERT_SECOND_RESERVED = 906,

    ///<summary>
    /// Can't change syze of type. Localization type is allready used in tree item
    ///</summary>
    [TzLocalization(501452, "Can't change syze of type. Localization type is allready used in tree item")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LOCALIZATION_TYPE_CANT_CHANGE_SIZE_ITEM = 907,

    ///<summary>
    /// Can't change syze of type. Localization type is allready used in tree group
    ///</summary>
    [TzLocalization(501453, "Can't change syze of type. Localization type is allready used in tree group")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LOCALIZATION_TYPE_CANT_CHANGE_SIZE_GROUP = 908,

    ///<summary>
    /// Can't delete localization type. Type is allready used in tree item
    ///</summary>
    [TzLocalization(501454, "Can't delete localization type. Type is allready used in tree item")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LOCALIZATION_TYPE_CANT_DELETE_SIZE_ITEM = 909,

    ///<summary>
    /// Can't delete localization type. Type is allready used in tree group
    ///</summary>
    [TzLocalization(501455, "Can't delete localization type. Type is allready used in tree group")]
    [TzErrorLevel(TzErrorLevel.Information)]
    LOCALIZATION_TYPE_CANT_DELETE_SIZE_GROUP = 910,


    ///<summary>
    /// There is no such directory
    ///</summary>
    [TzLocalization(501301, "There is no such directory")]
    [TzErrorLevel(TzErrorLevel.Information)]
    UPDATE_MANAGER_DIR_NOT_FOUND = 1001,

    ///<summary>
    /// There is no such file
    ///</summary>
    [TzLocalization(501302, "There is no such file")]
    [TzErrorLevel(TzErrorLevel.Information)]
    UPDATE_MANAGER_FILE_NOT_FOUND = 1002,
    ECFileNotFound = UPDATE_MANAGER_FILE_NOT_FOUND,
    FileNotFound = UPDATE_MANAGER_FILE_NOT_FOUND,

    ///<summary>
    /// There is no update on the server
    ///</summary>
    [TzLocalization(501595, "There is no update on the server")]
    [TzErrorLevel(TzErrorLevel.Information)]
    UPDATE_MANAGER_NO_UPDATE = 1003,

    ///<summary>
    /// Invalid input filter string
    ///</summary>
    [TzLocalization(501303, "Invalid input filter string")]
    [TzErrorLevel(TzErrorLevel.Information)]
    DATA_VIEW_INVALID_VALUE = 1101,
    DataFilterNotCorrect = DATA_VIEW_INVALID_VALUE,
    InvalidFilterRange = DATA_VIEW_INVALID_VALUE,

    ///<summary>
    /// User has no client. Please contact your obbenix administrator
    ///</summary>
    [TzLocalization(501015, "User has no client. Please contact your obbenix administrator")]
    [TzErrorLevel(TzErrorLevel.Information)]
    USER_HAS_NO_CLIENT = 1201,
    NoDBStoragesToAccess = USER_HAS_NO_CLIENT,
    NotExistsActiveClient = USER_HAS_NO_CLIENT,

    ///<summary>
    /// The current user is not logined
    ///</summary>
    [TzLocalization(501245, "The current user is not logined")]
    [TzErrorLevel(TzErrorLevel.Information)]
    USER_NOT_LOGINED = 1202,

    ///<summary>
    /// Password is wrong
    ///</summary>
    [TzLocalization(501101, "Password is wrong")]
    [TzErrorLevel(TzErrorLevel.Information)]
    USER_ACCOUNT_CHANGE_PASSWORD_PASSWORD_WRONG = 1203,
    c_check_password = USER_ACCOUNT_CHANGE_PASSWORD_PASSWORD_WRONG,

    ///<summary>
    /// The passwords you typed do no match. Type the password for this account in both text boxes
    ///</summary>
    [TzLocalization(501102, "The passwords you typed do no match. Type the password for this account in both text boxes")]
    [TzErrorLevel(TzErrorLevel.Information)]
    USER_ACCOUNT_CHANGE_PASSWORD_PASSWORD_NO_MATCH = 1204,
    c_password_does_not_match = USER_ACCOUNT_CHANGE_PASSWORD_PASSWORD_NO_MATCH,

    ///<summary>
    /// User account with this login name already exists
    ///</summary>
    [TzLocalization(501259, "User account with this login name already exists")]
    [TzErrorLevel(TzErrorLevel.Information)]
    USER_ACCOUNT_LOGIN_ALREADY_EXISTS = 1205,
    UserAlreadyExists = USER_ACCOUNT_LOGIN_ALREADY_EXISTS,

    ///<summary>
    /// User Account cannot be deleted. At list one aministrator user should be presented in the system
    ///</summary>
    [TzLocalization(501279, "User Account cannot be deleted. At list one aministrator user should be presented in the system")]
    [TzErrorLevel(TzErrorLevel.Information)]
    USER_ACCOUNT_DELETE_LAST_ADMIN = 1206,
    ERROR_SERVER_USER_ADMIN_DELETE = USER_ACCOUNT_DELETE_LAST_ADMIN,
    dbeUserAccountLastAdmin = USER_ACCOUNT_DELETE_LAST_ADMIN,

    ///<summary>
    /// User Account rights cannot be changed. At list one administrator user should be presented in the system
    ///</summary>
    [TzLocalization(501280, "User Account rights cannot be changed. At list one administrator user should be presented in the system")]
    [TzErrorLevel(TzErrorLevel.Information)]
    USER_ACCOUNT_CHANGE_LAST_ADMIN = 1207,

    ///<summary>
    /// User Account cannot be deleted, user is logged in
    ///</summary>
    [TzLocalization(501319, "User Account cannot be deleted, user is logged in")]
    [TzErrorLevel(TzErrorLevel.Information)]
    USER_ACCOUNT_DELETE_ALLREADY_LOGINED = 1208,
    dbeUserIsOnline = USER_ACCOUNT_DELETE_ALLREADY_LOGINED,

    ///<summary>
    /// User Group cannot be deleted, it is used by user account(s) rights
    ///</summary>
    [TzLocalization(501321, "User Group cannot be deleted, it is used by user account(s) rights")]
    [TzErrorLevel(TzErrorLevel.Information)]
    USER_GROUP_USED_IN_USER_ACCOUNT = 1209,
    dbeUserGroupNotEmpty = USER_GROUP_USED_IN_USER_ACCOUNT,

    ///<summary>
    /// User Group cannot be deleted, it is used by client account(s) rights
    ///</summary>
    [TzLocalization(501322, "User Group cannot be deleted, it is used by client account(s) rights")]
    [TzErrorLevel(TzErrorLevel.Information)]
    USER_GROUP_USED_IN_USER_CLIENT = 1210,

    ///<summary>
    /// User Account cannot be saved. User Group not exist
    ///</summary>
    [TzLocalization(501352, "User Account cannot be saved. User Group not exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    USER_ACCOUNT_WRONG_USER_GROUP = 1211,

    ///<summary>
    /// Certificate already used for another user
    ///</summary>
    [TzLocalization(501642, "Certificate already used for another user")]
    [TzErrorLevel(TzErrorLevel.Information)]
    USER_ACCOUNT_CERTIFICATE_ALREADY_USED = 1212,
    dbeUserCertificateDuplicated = USER_ACCOUNT_CERTIFICATE_ALREADY_USED,

    ///<summary>
    /// There is no user account with this login
    ///</summary>
    [TzLocalization(501705, "There is no user account with this login")]
    [TzErrorLevel(TzErrorLevel.Information)]
    USER_ACCOUNT_NOT_EXISTS = 1213,
    MCMD_SLIB_USERNOTEXISTS = USER_ACCOUNT_NOT_EXISTS,
    dbeRowNotFound = USER_ACCOUNT_NOT_EXISTS,
    dbeUserAccountNotFound = USER_ACCOUNT_NOT_EXISTS,
    dbeUserLoginNotFound = USER_ACCOUNT_NOT_EXISTS,
    geMasterDBNoUser = USER_ACCOUNT_NOT_EXISTS,
    login_is_nonexist = USER_ACCOUNT_NOT_EXISTS,
    sec_int_user_is_nonexist = USER_ACCOUNT_NOT_EXISTS,

    ///<summary>
    /// User group with this name not exists
    ///</summary>
    [TzLocalization(501706, "User group with this name not exists")]
    [TzErrorLevel(TzErrorLevel.Information)]
    USER_GROUP_NOT_EXISTS = 1214,
    group_is_nonexist = USER_GROUP_NOT_EXISTS,

    ///<summary>
    /// User account type not selected
    ///</summary>
    [TzLocalization(501729, "User account type not selected")]
    [TzErrorLevel(TzErrorLevel.Information)]
    USER_INVALID_TYPE = 1215,

    ///<summary>
    /// User group with this name already exists
    ///</summary>
    [TzLocalization(501735, "User group with this name already exists")]
    [TzErrorLevel(TzErrorLevel.Information)]
    USER_GROUP_ALREADY_EXISTS = 1216,
    ExistsGroupName = USER_GROUP_ALREADY_EXISTS,

    ///<summary>
    /// Require a minimal password length of 8 characters
    ///</summary>
    [TzLocalization(501750, "Require a minimal password length of 8 characters")]
    [TzErrorLevel(TzErrorLevel.Information)]
    USER_PASSWORD_LENGTH = 1217,

    ///<summary>
    /// Password does not match the requirements of current password policy. Please change password
    ///</summary>
    [TzLocalization(501751, "Password does not match the requirements of current password policy. Please change password")]
    [TzErrorLevel(TzErrorLevel.Information)]
    USER_PASSWORD_POLICY_FAILED = 1218,

    ///<summary>
    /// Import internal error: element in hashtable contains more then one
    ///</summary>
    [TzLocalization(501106, "Import internal error: element in hashtable contains more then one")]
    [TzErrorLevel(TzErrorLevel.Information)]
    IMPORT_INTERNAL_ERROR_HASH = 1301,
    ErrorInsertInHashTable = IMPORT_INTERNAL_ERROR_HASH,

    ///<summary>
    /// Problem with preprocess import
    ///</summary>
    [TzLocalization(501107, "Problem with preprocess import")]
    [TzErrorLevel(TzErrorLevel.Information)]
    IMPORT_PREPROCESS = 1302,

    ///<summary>
    /// Can't continue Import witout PayTerms
    ///</summary>
    [TzLocalization(501247, "Can't continue Import witout PayTerms")]
    [TzErrorLevel(TzErrorLevel.Information)]
    IMPORT_NEED_PAYTERM = 1303,


    ///<summary>
    /// Duplicated row exists
    ///</summary>
    [TzLocalization(501398, "Duplicated row exists")]
    [TzErrorLevel(TzErrorLevel.Information)]
    IMPORT_DUPLICATED_ROW_EXISTS = 1304,
    W1304SameRecordExists = IMPORT_DUPLICATED_ROW_EXISTS,
    WARNING_SL_CoincedenceDataTable = IMPORT_DUPLICATED_ROW_EXISTS,

    ///<summary>
    /// Duplicated row deleted
    ///</summary>
    [TzLocalization(501399, "Duplicated row deleted")]
    [TzErrorLevel(TzErrorLevel.Information)]
    IMPORT_DUPLICATED_ROW_DELETED = 1305,
    WARNING_SL_CoincidenceRowRemoved = IMPORT_DUPLICATED_ROW_DELETED,
    csmciRedundantICRow = IMPORT_DUPLICATED_ROW_DELETED,

    ///<summary>
    /// Reminder Details duplicated rows deleted
    ///</summary>
    [TzLocalization(501400, "Reminder Details duplicated rows deleted")]
    [TzErrorLevel(TzErrorLevel.Information)]
    IMPORT_REMINDER_DETAILS_DUPLICATE_ROWS_DELETED = 1306,
    DuplicatedReminderDetailIgnored = IMPORT_REMINDER_DETAILS_DUPLICATE_ROWS_DELETED,

    ///<summary>
    /// Import canceled. User confirmation required
    ///</summary>
    [TzLocalization(501448, "Import canceled. User confirmation required")]
    [TzErrorLevel(TzErrorLevel.Information)]
    IMPORT_ATTENTION_USER_REQUIRED = 1307,
    JS_ImportCanceled = IMPORT_ATTENTION_USER_REQUIRED,

    ///<summary>
    /// UserFiscalYear can't be linked to FiscalYear
    ///</summary>
    [TzLocalization(501583, "UserFiscalYear can't be linked to FiscalYear")]
    [TzErrorLevel(TzErrorLevel.Information)]
    IMPORT_USERFISCALYEAR_LINK_FISCALYEAR = 1308,

    ///<summary>
    /// UserFiscalYear can't be linked to UserAccount
    ///</summary>
    [TzLocalization(501584, "UserFiscalYear can't be linked to UserAccount")]
    [TzErrorLevel(TzErrorLevel.Information)]
    IMPORT_USERFISCALYEAR_LINK_USERACCOUNT = 1309,

    ///<summary>
    /// Import cancelled. Errors exits
    ///</summary>
    [TzLocalization(501707, "Import cancelled. Errors exits")]
    [TzErrorLevel(TzErrorLevel.Information)]
    IMPORT_CANCELLED_ERRORS_EXISTS = 1310,
    JS_ImportWithError = IMPORT_CANCELLED_ERRORS_EXISTS,

    ///<summary>
    /// UserClient can't be linked to UserAccount
    ///</summary>
    [TzLocalization(501720, "UserClient can't be linked to UserAccount")]
    [TzErrorLevel(TzErrorLevel.Information)]
    IMPORT_USERCLIENT_LINK_USERACCOUNT = 1311,
    UserClientWrongUserFID = IMPORT_USERCLIENT_LINK_USERACCOUNT,

    ///<summary>
    /// Row to be skipped/not imported
    ///</summary>
    [TzLocalization(0, "Row to be skipped/not imported")]
    [TzErrorLevel(TzErrorLevel.Information)]
    IMPORT_SKIP_ROW = 1312,
    ERROR_SL_SkipRow = IMPORT_SKIP_ROW,
    GoodSkip = IMPORT_SKIP_ROW,
    INFO_SL_RowSkip = IMPORT_SKIP_ROW,

    ///<summary>
    /// Can't import because names of current client and imported client are different
    ///</summary>
    [TzLocalization(501108, "Can't import because names of current client and imported client are different")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CLIENT_IMPORT_DIFFERENT_NAME = 1401,

    ///<summary>
    /// Can't import because count of client more than one
    ///</summary>
    [TzLocalization(501109, "Can't import because count of client more than one")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CLIENT_IMPORT_MORE_ONE = 1402,
    ParamNotSupported = CLIENT_IMPORT_MORE_ONE,

    ///<summary>
    /// Can't import because there is no client
    ///</summary>
    [TzLocalization(501110, "Can't import because there is no client")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CLIENT_IMPORT_NOT_EXISTS = 1403,
    geNoClient = CLIENT_IMPORT_NOT_EXISTS,

    ///<summary>
    /// Default currency cannot be changed because transaction(s) already exists
    ///</summary>
    [TzLocalization(501356, "Default currency cannot be changed because transaction(s) already exists")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CLIENT_CANT_CHANGE_KC_TRANSACTION = 1404,
    DocumentsExist = CLIENT_CANT_CHANGE_KC_TRANSACTION,

    ///<summary>
    /// Default currency cannot be changed because invoice(s) already exists
    ///</summary>
    [TzLocalization(501357, "Default currency cannot be changed because invoice(s) already exists")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CLIENT_CANT_CHANGE_KC_INVOICE = 1405,
    OpenItemsExist = CLIENT_CANT_CHANGE_KC_INVOICE,

    ///<summary>
    /// Default currency cannot be changed because automatic transaction(s) already exists
    ///</summary>
    [TzLocalization(501358, "Default currency cannot be changed because automatic transaction(s) already exists")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CLIENT_CANT_CHANGE_KC_AUTOMATIC_TRANSACTION = 1406,
    RecurrentDocumentsExist = CLIENT_CANT_CHANGE_KC_AUTOMATIC_TRANSACTION,

    ///<summary>
    /// Default currency cannot be changed because balance of some account(s) is not zero
    ///</summary>
    [TzLocalization(501359, "Default currency cannot be changed because balance of some account(s) is not zero")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CLIENT_CANT_CHANGE_KC_ACC_BALANCE = 1407,

    ///<summary>
    /// Default currency cannot be changed because vat official report was saved
    ///</summary>
    [TzLocalization(501360, "Default currency cannot be changed because vat official report was saved")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CLIENT_CANT_CHANGE_KC_VAT_OFFICIAL_REPORT = 1408,

    ///<summary>
    /// Client has no Fiscal Year
    ///</summary>
    [TzLocalization(501404, "Client has no Fiscal Year")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CLIENT_HAS_NO_FISCALYEAR = 1409,
    CannotInitializeFiscalYear = CLIENT_HAS_NO_FISCALYEAR,

    ///<summary>
    /// Client verify passkey timeout
    ///</summary>
    [TzLocalization(501575, "Client verify passkey timeout")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CLIENT_VERIFY_PASSKEY_TIMEOUT = 1410,

    ///<summary>
    /// Client verify passkey failed
    ///</summary>
    [TzLocalization(501576, "Client verify passkey failed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CLIENT_VERIFY_PASSKEY_FAILED = 1411,
    PasswordIncorrect = CLIENT_VERIFY_PASSKEY_FAILED,

    ///<summary>
    /// Template Settings with this name allready exist
    ///</summary>
    [TzLocalization(501615, "Template Settings with this name allready exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CLIENT_TEMPLATE_SETTINGS_EXIST_NAME = 1412,
    er_1412_TemplateSettingsDuplicate = CLIENT_TEMPLATE_SETTINGS_EXIST_NAME,

    ///<summary>
    /// Only admins are allowed to change 'Allow to book in closed fiscal year' client property
    ///</summary>
    [TzLocalization(501669, "Only admins are allowed to change 'Allow to book in closed fiscal year' client property")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CLIENT_CANT_CHANGE_ALLOW_FY_PROPERTY = 1413,

    ///<summary>
    /// Client config version is not as expected. Please reopen window.
    ///</summary>
    [TzLocalization(501721, "Client config version is not as expected. Please reopen window.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CLIENT_CONFIG_NOT_EXPECTED_VERSION = 1414,
    er_1414_ClientConfigVersionMissmatch = CLIENT_CONFIG_NOT_EXPECTED_VERSION,

    ///<summary>
    /// Client name allready exists
    ///</summary>
    [TzLocalization(501708, "Client name allready exists")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CLIENT_NAME_ALLREADY_EXISTS = 1415,

    ///<summary>
    /// Can't find default debtor party
    ///</summary>
    [TzLocalization(501732, "Can't find default debtor party")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CLIENT_ISDEFAULT_CANT_FIND_DEFAULT_DEBTOR_PARTY = 1416,
    NoDefaultsSet = CLIENT_ISDEFAULT_CANT_FIND_DEFAULT_DEBTOR_PARTY,

    ///<summary>
    /// Can't set client vat required. VAT(s) without account exists
    ///</summary>
    [TzLocalization(501742, "Can't set client vat required. VAT(s) without account exists")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CLIENT_VAT_REQUIRED_NO_VAT_ACCOUNT = 1417,

    ///<summary>
    /// Access to password protected client denied
    ///</summary>
    [TzLocalization("Access to password protected client denied")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CLIENT_PASS_ACCESS_DENIED = 1418,

    ///<summary>
    /// Access to password protected client denied
    ///</summary>
    [TzLocalization("Access to password protected client denied")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CLIENT_SETTINGS_NOT_FOUND = 1419,
    ClientSettingsNotFound = CLIENT_SETTINGS_NOT_FOUND,
    SettingNotFound = CLIENT_SETTINGS_NOT_FOUND,
    er_1419_ClientConfig_CustomSettings_NotFound = CLIENT_SETTINGS_NOT_FOUND,

    ///<summary>
    /// Date from must be less then date until
    ///</summary>
    [TzLocalization(501018, "Date from must be less then date until")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FISCAL_YEAR_INVALID_DATES = 1501,
    DateFromBMoreThanDateUntilError = FISCAL_YEAR_INVALID_DATES,

    ///<summary>
    /// Document dates must be within fiscal year period
    ///</summary>
    [TzLocalization(501019, "Document dates must be within fiscal year period")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FISCAL_YEAR_INVALID_DOC_DATES = 1502,

    ///<summary>
    /// Fiscal year imported is not continuous to the last fiscal year
    ///</summary>
    [TzLocalization(501111, "Fiscal year imported is not continuous to the last fiscal year")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FISCAL_YEAR_INVALID_FISCAL_YEARS = 1503,
    DateRangeFYError = FISCAL_YEAR_INVALID_FISCAL_YEARS,
    INCONSISTENT_FISCALYEAR = FISCAL_YEAR_INVALID_FISCAL_YEARS,
    INVALID_FISCALYEAR_CHAIN = FISCAL_YEAR_INVALID_FISCAL_YEARS,

    ///<summary>
    /// Can't change document dates because transaction exist out of period
    ///</summary>
    [TzLocalization(501020, "Can't change document dates because transaction exist out of period")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FISCAL_YEAR_POSTING_EXIST_OUT_OF_PERIOD = 1504,
    FYExistsOutOfActual = FISCAL_YEAR_POSTING_EXIST_OUT_OF_PERIOD,

    ///<summary>
    /// Date from could be changed only in first fiscal year
    ///</summary>
    [TzLocalization(501282, "Date from could be changed only in first fiscal year")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FISCAL_YEAR_CANT_CHANGE_DATE_FROM = 1505,
    NotAllowModifyDateFromNotFirstFY = FISCAL_YEAR_CANT_CHANGE_DATE_FROM,

    ///<summary>
    /// Date until could be changed only in last fiscal year
    ///</summary>
    [TzLocalization(501283, "Date until could be changed only in last fiscal year")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FISCAL_YEAR_CANT_CHANGE_DATE_UNTIL = 1506,
    NotAllowModifyDateUntilNotLastFY = FISCAL_YEAR_CANT_CHANGE_DATE_UNTIL,

    ///<summary>
    /// Can't add/update/delete transaction in closed fiscal year
    ///</summary>
    [TzLocalization(501021, "Can't add/update/delete transaction in closed fiscal year")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FISCAL_YEAR_CLOSED = 1507,
    FiscalYearClosed = FISCAL_YEAR_CLOSED,
    SLIB_1507 = FISCAL_YEAR_CLOSED,

    ///<summary>
    /// Can't delete fiscal year
    ///</summary>
    [TzLocalization(501022, "Can't delete fiscal year")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FISCAL_YEAR_DELETE = 1508,

    ///<summary>
    /// Can't open fiscal year. Opening FYs have to be done backwards and closing FYs forwards
    ///</summary>
    [TzLocalization(501112, "Can't open fiscal year. Opening FYs have to be done backwards and closing FYs forwards")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FISCAL_YEAR_OPEN_DISALLOW = 1509,

    ///<summary>
    /// Can't close fiscal year. Opening FYs have to be done backwards and closing FYs forwards
    ///</summary>
    [TzLocalization(501113, "Can't close fiscal year. Opening FYs have to be done backwards and closing FYs forwards")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FISCAL_YEAR_CLOSE_DISALLOW = 1510,

    ///<summary>
    /// Fiscal Year can't be linked to account
    ///</summary>
    [TzLocalization(501260, "Fiscal Year can't be linked to account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FISCAL_YEAR_LINK_ACCOUNT = 1511,

    ///<summary>
    /// Can't change fiscal year period while budget exists. Remove budget(s) first
    ///</summary>
    [TzLocalization(501361, "Can't change fiscal year period while budget exists. Remove budget(s) first")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FISCAL_YEAR_CANT_CHANGE_DATE_WITH_BUDGET = 1512,
    NotAllowModifyFYBudgetExists = FISCAL_YEAR_CANT_CHANGE_DATE_WITH_BUDGET,

    ///<summary>
    /// Fiscal year already exist in this client. This is not allowed in Fiscal Year import
    ///</summary>
    [TzLocalization(501386, "Fiscal year already exist in this client. This is not allowed in Fiscal Year import")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FISCAL_YEAR_IMPORT_ALLREADY_EXIST = 1513,
    
    ///<summary>
    /// Can't delete fiscal year(s). Must stay at least one
    ///</summary>
    [TzLocalization(501499, "Can't delete fiscal year(s). Must stay at least one")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FISCAL_YEAR_DELETE_ALL_FAILED = 1514,
    OldFYError = FISCAL_YEAR_DELETE_ALL_FAILED,
    
    ///<summary>
    /// Can't delete fiscal year(s). Removed fiscal year(s) must be in sequence
    ///</summary>
    [TzLocalization(501500, "Can't delete fiscal year(s). Removed fiscal year(s) must be in sequence")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FISCAL_YEAR_DELETE_NOT_SEQUENCE = 1515,
    NotAllowNewFYDeleteDateFromInterruption = FISCAL_YEAR_DELETE_NOT_SEQUENCE,
    
    ///<summary>
    /// Can't delete fiscal year(s). You can remove only last fiscal year(s)
    ///</summary>
    [TzLocalization(501501, "Can't delete fiscal year(s). You can remove only last fiscal year(s)")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FISCAL_YEAR_DELETE_ONLY_LAST_ALLOW = 1516,
    NewFYError = FISCAL_YEAR_DELETE_ONLY_LAST_ALLOW,

    ///<summary>
    /// Can't archive fiscal year
    ///</summary>
    [TzLocalization(501604, "Can't archive fiscal year")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FISCAL_YEAR_CANT_ARCHIVE = 1517,
    eObbenix_ArchFiscalYear = FISCAL_YEAR_CANT_ARCHIVE,

    ///<summary>
    /// Can't archive not confirmed payment run
    ///</summary>
    [TzLocalization(501605, "Can't archive not confirmed payment run")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FISCAL_YEAR_ARCHIVE_NOT_CONFIRMED = 1518,

    ///<summary>
    /// Can't archive payment of invoice of following fiscal year
    ///</summary>
    [TzLocalization(501606, "Can't archive payment of invoice of following fiscal year")]
    [TzErrorLevel(TzErrorLevel.ErrorProtocol)]
    FISCAL_YEAR_ARCHIVE_PREPAID_INVOICE = 1519,

    ///<summary>
    /// Can't archive last fiscal year
    ///</summary>
    [TzLocalization(501607, "Can't archive last fiscal year")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FISCAL_YEAR_CANT_ARCHIVE_LAST_FY= 1520,
    eObbenix_ArchInvalidArchiveRange = FISCAL_YEAR_CANT_ARCHIVE_LAST_FY,

    ///<summary>
    /// Can't change fiscal year period while invoices without transactions exists
    ///</summary>
    [TzLocalization(501630, "Can't change fiscal year period while invoices without transactions exists.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FISCAL_YEAR_CANT_CHANGE_DATE_INVOICE_EXISTS = 1521,
    NotAllowModifyFYInvoiceExistsBeforeDateFrom = FISCAL_YEAR_CANT_CHANGE_DATE_INVOICE_EXISTS,

    ///<summary>
    /// Can't set fiscal year of another client
    ///</summary>
    [TzLocalization(501673, "Can't set fiscal year of another client")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FISCAL_YEAR_CANT_SET_FY_OF_ANOTHER_CLIENT= 1522,

    ///<summary>
    /// Fiscal year not exist
    ///</summary>
    [TzLocalization(501674, "Fiscal year not exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FISCAL_YEAR_NOT_EXIST= 1523,
    E_INVALID_FQ_FYID = FISCAL_YEAR_NOT_EXIST,
    HasNoNextFiscalYear = FISCAL_YEAR_NOT_EXIST,
    Import_FiscalYear_NotFound = FISCAL_YEAR_NOT_EXIST,
    TableRowsNotFound = FISCAL_YEAR_NOT_EXIST,

    ///<summary>
    /// Bank can't be linked to country
    ///</summary>
    [TzLocalization(501234, "Bank can't be linked to country")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_BANK_LINK_COUNTRY = 1601,
    tzBANK_COUNTRY_NOT_FOUND = MD_BANK_LINK_COUNTRY,

    ///<summary>
    /// Can't delete bank, because it linked to Transaction Method
    ///</summary>
    [TzLocalization(501114, "Can't delete bank, because it linked to Transaction Method")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_DELETE_BANK_LINKED_TO_PAYMETHOD = 1602,

    ///<summary>
    /// Can't delete bank, because it linked to Bank Account
    ///</summary>
    [TzLocalization(501115, "Can't delete bank, because it linked to Bank Account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_DELETE_BANK_LINKED_TO_BANK_ACCOUNT = 1603,

    ///<summary>
    /// SWIFT code has to be 11 character length
    ///</summary>
    [TzLocalization(501542, "SWIFT code has to be 11 character length")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_BANK_SWIFT_LENGTH = 1604,
    
    ///<summary>
    /// Problem with preprocess import bankaccount
    ///</summary>
    [TzLocalization(501116, "Problem with preprocess import bankaccount")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_BANKACCOUNT_PREIMPORT = 1701,

    ///<summary>
    /// Bankaccount can't be linked to bank
    ///</summary>
    [TzLocalization(501117, "Bankaccount can't be linked to bank")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_BANKACCOUNT_LINK_BANK = 1702,
    tzBANKACCOUNT_BANK_NOT_FOUND = MD_BANKACCOUNT_LINK_BANK,

    ///<summary>
    /// Bankaccount can't be linked to account
    ///</summary>
    [TzLocalization(501118, "Bankaccount can't be linked to account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_BANKACCOUNT_LINK_ACCOUNT = 1703,
    tzBANKACCOUNT_KONTO_NOT_FOUND = MD_BANKACCOUNT_LINK_ACCOUNT,

    ///<summary>
    /// Bankaccount can't be linked to bank connection settings
    ///</summary>
    [TzLocalization(501678, "Bankaccount can't be linked to bank connection settings")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_BANKACCOUNT_LINK_CONNECTION_SETTINGS = 1705,
    tzBANKACCOUNT_BANKCONNECTION_NOT_FOUND = MD_BANKACCOUNT_LINK_CONNECTION_SETTINGS,

    ///<summary>
    /// There are duplications in bank accounts: bank account number and IBAN must be unique
    ///</summary>
    [TzLocalization(0, "There are duplications in bank accounts: bank account number and IBAN must be unique")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_BANKACCOUNT_ACCOUNT_NUM_IBAN_DUPLICATIONS = 1706,
    tzBANKACCOUNT_DUPLICATED = MD_BANKACCOUNT_ACCOUNT_NUM_IBAN_DUPLICATIONS,

    ///<summary>
    /// Currency can't be linked to account
    ///</summary>
    [TzLocalization(501119, "Currency can't be linked to account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_CURRENCY_LINK_ACCOUNT = 1801,
    ecCurrencyCouldNotFindReferencedProfitAccountFID = MD_CURRENCY_LINK_ACCOUNT,

    ///<summary>
    /// Please set difference account for currency
    ///</summary>
    [TzLocalization(501397, "Please set difference account for currency")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_CURRENCY_NEED_DIFFERENCE_ACCOUNT = 1802,
    CurrencyHasNoDifferenceAccount = MD_CURRENCY_NEED_DIFFERENCE_ACCOUNT,
    TZ_WARNING_NEED_PAYMENT_TO_VALUE_CURRENCY_DIFFERENCE = MD_CURRENCY_NEED_DIFFERENCE_ACCOUNT,

    ///<summary>
    /// Rate can't be linked to currency
    ///</summary>
    [TzLocalization(501544, "Rate can't be linked to currency")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_CURRENCY_RATE_LINK_CURRENCY = 1803,
    ecCurrencyRateCouldNotFindReferencedCurrencyFID = MD_CURRENCY_RATE_LINK_CURRENCY,

    ///<summary>
    /// Currency code was converted
    ///</summary>
    [TzLocalization(501546, "Currency code was converted")]
    [TzErrorLevel(TzErrorLevel.Warning)]
    MD_CURRENCY_CODE_WAS_CONVERTED = 1804,
    ISOCode_Corrected = MD_CURRENCY_CODE_WAS_CONVERTED,
    ecCurrencyIsoCodeConversionSucceeded = MD_CURRENCY_CODE_WAS_CONVERTED,

    ///<summary>
    /// Can't convert invalid currency code. Please convert it manualy in Master Data
    ///</summary>
    [TzLocalization(501547, "Can't convert invalid currency code. Please convert it manualy in Master Data")]
    [TzErrorLevel(TzErrorLevel.Warning)]
    MD_CURRENCY_CODE_WAS_NOT_CONVERTED = 1805,
    ISOCode_NotMatchedMyData = MD_CURRENCY_CODE_WAS_NOT_CONVERTED,
    ecCurrencyCouldNotConvertIsoCode = MD_CURRENCY_CODE_WAS_NOT_CONVERTED,

    ///<summary>
    /// Problem with preprocess import interest rate
    ///</summary>
    [TzLocalization(501120, "Problem with preprocess import interest rate")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_INTEREST_RATE_PREIMPORT = 1901,

    ///<summary>
    /// Interest rate can't be linked to interest
    ///</summary>
    [TzLocalization(501121, "Interest rate can't be linked to interest")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_INTEREST_RATE_LINK_INTEREST = 1902,
    RefInterestNotFound = MD_INTEREST_RATE_LINK_INTEREST,

    ///<summary>
    /// Problem with preprocess import number range
    ///</summary>
    [TzLocalization(501122, "Problem with preprocess import number range")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_NUMRANGE_PREIMPORT = 2001,

    ///<summary>
    /// Num range can't be linked to fiscal year
    ///</summary>
    [TzLocalization(501123, "Num range can't be linked to fiscal year")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_NUMRANGE_LINK_FISCALYEAR = 2002,
    err_numrangemanager_finding_foreign_id = MD_NUMRANGE_LINK_FISCALYEAR,

    ///<summary>
    /// The number of current number range already used
    ///</summary>
    [TzLocalization(501023, "The number of current number range already used")]
    [TzErrorLevel(TzErrorLevel.Information)]
    NUMRANGE_NUMBER_ALREADY_USED = 2003,

    ///<summary>
    /// Can't change start number. Please set lower start number
    ///</summary>
    [TzLocalization(501024, "Can't change start number. Please set lower start number")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_NUMRANGE_CANT_CHANGE_START_NUMBER = 2004,

    ///<summary>
    /// Can't edit current number. Current number not editable
    ///</summary>
    [TzLocalization(501025, "Can't edit current number. Current number not editable")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_NUMRANGE_CANT_CHANGE_CURRENT_NUMBER = 2005,

    ///<summary>
    /// Current number cannot be less then start number
    ///</summary>
    [TzLocalization(501124, "Current number cannot be less then start number")]
    [TzErrorLevel(TzErrorLevel.Information)]
    NUMRANGE_CURR_LESS_THEN_START = 2006,
    err_numrangemanager_invalid_curr_num_value = NUMRANGE_CURR_LESS_THEN_START,

    ///<summary>
    /// Current number cannot be less then start number. Number fixed
    ///</summary>
    [TzLocalization(501401, "Current number cannot be less then start number. Number fixed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    NUMRANGE_CURR_LESS_THEN_START_FIXED = 2007,
    warn_numrangemanager_invalid_curr_num_value = NUMRANGE_CURR_LESS_THEN_START_FIXED,


    ///<summary>
    /// Problem with preprocess import pay term detail
    ///</summary>
    [TzLocalization(501125, "Problem with preprocess import pay term detail")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_PAYTERM_DETAIL_PREIMPORT = 2107,

    ///<summary>
    /// Payterm detail can't be linked to payterm
    ///</summary>
    [TzLocalization(501126, "Payterm detail can't be linked to payterm")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_PAYTERM_DETAIL_LINK_PAYTERM = 2108,
    PayTermDetailNotFindMasterTable = MD_PAYTERM_DETAIL_LINK_PAYTERM,

    ///<summary>
    /// Payterm detail with same discount days already exists
    ///</summary>
    [TzLocalization(501387, "Payterm detail with same discount days already exists")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_PAYTERM_DETAIL_WITHINDAYS_EXISTS = 2109,
    PayTermDetailDuplicatedLevelNo = MD_PAYTERM_DETAIL_WITHINDAYS_EXISTS,

    ///<summary>
    /// Payterm detail discount days more then payment term due days
    ///</summary>
    [TzLocalization(501388, "Payterm detail discount days more then payment term due days")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_PAYTERM_DETAIL_WITHINDAYS_OUT = 2110,
    ExceedingTermDetailsNotAllowed = MD_PAYTERM_DETAIL_WITHINDAYS_OUT,

    ///<summary>
    /// Payment Term can't be saved. There are discount days more then due days.
    ///</summary>
    [TzLocalization(501389, "Payment Term can't be saved. There are discount days more then due days.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_PAYTERM_WRONG_DUEDAYS = 2112,

    ///<summary>
    /// Can't delete used vat code
    ///</summary>
    [TzLocalization(501026, "Can't delete used vat code")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_USED = 2201,

    ///<summary>
    /// Can't save VAT with empty code
    ///</summary>
    [TzLocalization(501027, "Can't save VAT with empty code")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_EMPTY_CODE = 2202,
    VAT_SLIB_INVALIDSYMBOL = MD_VAT_EMPTY_CODE,

    ///<summary>
    /// VAT can't be linked to account
    ///</summary>
    [TzLocalization(501127, "VAT can't be linked to account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_LINK_ACCOUNT = 2203,

    ///<summary>
    /// VAT can't be saved without account
    ///</summary>
    [TzLocalization(501410, "VAT can't be saved without account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_SAVE_WITHOUT_ACCOUNT = 2204,

    ///<summary>
    /// VAT with such code already exists
    ///</summary>
    [TzLocalization(501473, "VAT with such code already exists")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_CODE_ALREADY_EXITS = 2205,

    ///<summary>
    /// VAT without account
    ///</summary>
    [TzLocalization(501743, "VAT without account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_WITHOUT_ACCOUNT = 2206,
    W2206ImportTemplateVatRateOrAccountNoNotSet = MD_VAT_WITHOUT_ACCOUNT,

    ///<summary>
    /// Can't delete VAT period
    ///</summary>
    [TzLocalization(501028, "Can't delete VAT period")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_PERIOD_DELETE = 2301,
    RM_VATPeriodDetails_CannotDelete = MD_VAT_PERIOD_DELETE,

    ///<summary>
    /// Can't recognize VAT period
    ///</summary>
    [TzLocalization(501374, "Can't recognize VAT period")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_PERIOD_FIND = 2302,
    D_COULDNT_FIND_VATPERIOD = MD_VAT_PERIOD_FIND,
    RM_VATPeriodRulenotOrMultipleExist = MD_VAT_PERIOD_FIND,

    ///<summary>
    /// VAT Period for such date already exists
    ///</summary>
    [TzLocalization(501474, "VAT Period for such date already exists")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_PERIOD_ALREADY_EXISTS = 2303,
    VATReportPeriodDoesAlreadyExist = MD_VAT_PERIOD_ALREADY_EXISTS,

    ///<summary>
    /// Target client has VAT Period with date higher than you're trying to import
    ///</summary>
    [TzLocalization(501484, "Target client has VAT Period with date higher than you're trying to import")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_EXPORT_VAT_PERIOD_TARGET_CLIENT_DATE = 2304,

    ///<summary>
    /// There is a differnce between target and source VAT Period
    ///</summary>
    [TzLocalization(501485, "There is a differnce between target and source VAT Period")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_EXPORT_VAT_PERIOD_DIFFERENCE = 2305,

    ///<summary>
    /// Source client must have a previous VAT-Period
    ///</summary>
    [TzLocalization(501486, "Source client must have a previous VAT-Period")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_EXPORT_VAT_PERIOD_NO_PREVIOUS_PERIOD = 2306,

    ///<summary>
    /// Can't remove first VAT period
    ///</summary>
    [TzLocalization(501491, "Can't remove first VAT period")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_PERIOD_CANT_REMOVE_FIRST = 2307,
    RM_VATPeriodDetails_EmptyDelNotPossible = MD_VAT_PERIOD_CANT_REMOVE_FIRST,

    ///<summary>
    /// Target client don't have such VAT account
    ///</summary>
    [TzLocalization(501504, "Target client don't have such VAT account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_PERIOD_CANT_INSERT_ACCOUNT = 2308,

    ///<summary>
    /// Can't set vat period of another client
    ///</summary>
    [TzLocalization(501675, "Can't set vat period of another client")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_PERIOD_CANT_SET_PERIOD_OF_ANOTHER_CLIENT = 2309,

    ///<summary>
    /// Vat period not exist
    ///</summary>
    [TzLocalization(501676, "Vat period not exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_PERIOD_NOT_EXIST = 2310,
    D_INVALID_VATPERIOD = MD_VAT_PERIOD_NOT_EXIST,
    E2403VATPeriodIDNotFound = MD_VAT_PERIOD_NOT_EXIST,
    VATPeriodNotFound = MD_VAT_PERIOD_NOT_EXIST,

    ///<summary>
    /// Problem with preprocess import vat rate
    ///</summary>
    [TzLocalization(501128, "Problem with preprocess import vat rate")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_RATE_PREIMPORT = 2401,
    E2401VATPeriodIncompletePackage = MD_VAT_RATE_PREIMPORT,

    ///<summary>
    /// Vat rate can't be linked to vat
    ///</summary>
    [TzLocalization(501129, "Vat rate can't be linked to vat")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_RATE_LINK_VAT = 2402,
    RM_VatRateFK_Reference = MD_VAT_RATE_LINK_VAT,

    ///<summary>
    /// Vat rate can't be linked to vat period
    ///</summary>
    [TzLocalization(501130, "Vat rate can't be linked to vat period")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_RATE_LINK_VAT_PERIOD = 2403,

    ///<summary>
    /// Can't recognize VAT rate
    ///</summary>
    [TzLocalization(501375, "Can't recognize VAT rate")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_RATE_FIND = 2404,
    Import_VATRate_NotFound = MD_VAT_RATE_FIND,


    ///<summary>
    /// Problem with preprocess import vat group detail
    ///</summary>
    [TzLocalization(501131, "Problem with preprocess import vat group detail")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_GROUP_DETAIL_PREIMPORT = 2501,

    ///<summary>
    /// Vat group detail can't be linked to vat
    ///</summary>
    [TzLocalization(501132, "Vat group detail can't be linked to vat")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_GROUP_DETAIL_LINK_VAT = 2502,
    VATGRPENTRY_SLIB_VATNOTEXIST = MD_VAT_GROUP_DETAIL_LINK_VAT,

    ///<summary>
    /// VAT period groups can't be linked to VAT period
    ///</summary>
    [TzLocalization(501475, "VAT period groups can't be linked to VAT period")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_PERIOD_GROUP_LINK_VAT_PERIOD = 2503,
    E2503VATPeriodIDNotFound = MD_VAT_PERIOD_GROUP_LINK_VAT_PERIOD,
    RM_PeriodGroup_InputNotCorrect = MD_VAT_PERIOD_GROUP_LINK_VAT_PERIOD,

    ///<summary>
    /// VAT period groups can't be linked to VAT group
    ///</summary>
    [TzLocalization(501476, "VAT period groups can't be linked to VAT group")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_PERIOD_GROUP_LINK_VAT_GROUP = 2504,
    E2504VATGroupIDNotFound = MD_VAT_PERIOD_GROUP_LINK_VAT_GROUP,

    ///<summary>
    /// Vat group detail can't be linked to VAT period groups
    ///</summary>
    [TzLocalization(501477, "Vat group detail can't be linked to VAT period groups")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_GROUP_DETAIL_LINK_VAT_PERIOD_GROUP = 2505,
    VATGRPENTRY_SLIB_DATENOTEXIST = MD_VAT_GROUP_DETAIL_LINK_VAT_PERIOD_GROUP,

    ///<summary>
    /// Can't save Vat group. It is not used in period
    ///</summary>
    [TzLocalization(501478, "Can't save Vat group. It is not used in period")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_GROUP_NOT_USED_IN_PERIOD = 2506,

    ///<summary>
    /// Can't save vat group.There is another vat group with such code
    ///</summary>
    [TzLocalization(501479, "Can't save vat group.There is another vat group with such code")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_GROUP_CODE_DUPLICATED = 2507,
    RM_VATPeriodDetails_VatGroupCodeIsNotUnique = MD_VAT_GROUP_CODE_DUPLICATED,

    ///<summary>
    /// There is no rate for VAT used in VAT Group
    ///</summary>
    [TzLocalization(501480, "There is no rate for VAT used in VAT Group")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_GROUP_NO_RATE = 2508,
    RM_Naming_NoVATRateCode = MD_VAT_GROUP_NO_RATE,

    ///<summary>
    /// Can't remove VAT rate from period. It is used in VAT Group
    ///</summary>
    [TzLocalization(501481, "Can't remove VAT rate from period. It is used in VAT Group")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_VAT_RATE_USED_IN_GROUP = 2509,
    RM_VATRateIsReferenced = MD_VAT_RATE_USED_IN_GROUP,


    ///<summary>
    /// Reminder level cannot be removed, there is a reminder with this level exists
    ///</summary>
    [TzLocalization(501365, "Reminder level cannot be removed, there is a reminder with this level exists")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_REMINDER_LEVEL_EXISTS = 2601,


    ///<summary>
    /// Participation should be between 0% and 100%
    ///</summary>
    [TzLocalization(501411, "Participation should be between 0% and 100%")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_PARTNER_PARTICIPATION_WRONG_VALUE = 2701,
    err_partnermanager_too_large_partner_participation = MD_PARTNER_PARTICIPATION_WRONG_VALUE,

    ///<summary>
    /// Participation should be between 0% and 100%. It was fixed
    ///</summary>
    [TzLocalization(501412, "Participation should be between 0% and 100%. It was fixed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_PARTNER_PARTICIPATION_WRONG_VALUE_FIXED = 2702,
    warn_partnermanager_too_large_partner_participation = MD_PARTNER_PARTICIPATION_WRONG_VALUE_FIXED,

    ///<summary>
    /// Total participation should be less or equal 100%. 
    ///</summary>
    [TzLocalization(501445, "Total participation should be less or equal 100%. ")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_PARTNER_TOTAL_PARTICIPATION_WRONG_VALUE = 2703,
    err_partnermanager_bad_total_partner_participation = MD_PARTNER_TOTAL_PARTICIPATION_WRONG_VALUE,

    ///<summary>
    /// Total participation should be less or equal 100%. It was fixed
    ///</summary>
    [TzLocalization(501446, "Total participation should be less or equal 100%. It was fixed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_PARTNER_TOTAL_PARTICIPATION_WRONG_VALUE_FIXED = 2704,
    warn_partnermanager_bad_total_partner_participation = MD_PARTNER_TOTAL_PARTICIPATION_WRONG_VALUE_FIXED,


    ///<summary>
    /// Can't remove ZIP because it linked to Party
    ///</summary>
    [TzLocalization(501437, "Can't remove ZIP because it linked to Party")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_ZIP_LINKED_TO_PARTY = 2801,

    ///<summary>
    /// Country code was converted
    ///</summary>
    [TzLocalization(501548, "Country code was converted")]
    [TzErrorLevel(TzErrorLevel.Warning)]
    MD_COUNTRY_CODE_WAS_CONVERTED = 2901,
    csmciISOFileCountryNewValue = MD_COUNTRY_CODE_WAS_CONVERTED,

    ///<summary>
    /// Can't convert invalid country code. Please convert it manually in Master Data
    ///</summary>
    [TzLocalization(501549, "Can't convert invalid country code. Please convert it manually in Master Data")]
    [TzErrorLevel(TzErrorLevel.Warning)]
    MD_COUNTRY_CODE_WAS_NOT_CONVERTED = 2902,
    csmciISOFileCountryOldValue = MD_COUNTRY_CODE_WAS_NOT_CONVERTED,

    ///<summary>
    /// Language code was converted
    ///</summary>
    [TzLocalization(501550, "Language code was converted")]
    [TzErrorLevel(TzErrorLevel.Warning)]
    MD_LANGUAGE_CODE_WAS_CONVERTED = 3001,

    ///<summary>
    /// Can't convert invalid language code. Please convert it manually in Master Data
    ///</summary>
    [TzLocalization(501551, "Can't convert invalid language code. Please convert it manually in Master Data")]
    [TzErrorLevel(TzErrorLevel.Warning)]
    MD_LANGUAGE_CODE_WAS_NOT_CONVERTED = 3002,

    ///<summary>
    /// Zip code empty
    ///</summary>
    [TzLocalization(501733, "Zip code empty")]
    [TzErrorLevel(TzErrorLevel.Warning)]
    ZIP_EMPTY = 3100,

    ///<summary>
    /// Zip code empty deleted
    ///</summary>
    [TzLocalization(501734, "Zip code empty deleted")]
    [TzErrorLevel(TzErrorLevel.Warning)]
    ZIP_EMPTY_DELETED = 3101,
    W3101SomeValuesAreMissing = ZIP_EMPTY_DELETED,


    ///<summary>
    /// Coa name should be unique
    ///</summary>
    [TzLocalization(501235, "Coa name should be unique")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COA_NAME_SHOULD_BE_UNIQUE = 5001,
    DoppeltUnique = COA_NAME_SHOULD_BE_UNIQUE,
    coaAlreadyExistError = COA_NAME_SHOULD_BE_UNIQUE,

    ///<summary>
    /// Can't delete master COA
    ///</summary>
    [TzLocalization(501029, "Can't delete master COA")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COA_MASTERCOA_DELETE = 5002,
    coaCannotDeletePermanentCategory = COA_MASTERCOA_DELETE,

    ///<summary>
    /// Can't delete master COA view
    ///</summary>
    [TzLocalization(501030, "Can't delete master COA view")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COA_MASTERCOAVIEW_DELETE = 5003,
    LastCOAView = COA_MASTERCOAVIEW_DELETE,

    ///<summary>
    /// CoaView not exist
    ///</summary>
    [TzLocalization(501284, "CoaView not exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COAVIEW_NOT_EXIST = 5004,
    COATreeViewFrnRowNotExist = COAVIEW_NOT_EXIST,
    VerifyError_COAWVNotExsit = COAVIEW_NOT_EXIST,

    ///<summary>
    /// Problem with preprocess import coa view
    ///</summary>
    [TzLocalization(501133, "Problem with preprocess import coa view")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COAVIEW_PREIMPORT = 5005,

    ///<summary>
    /// Coa view can't be linked to coa
    ///</summary>
    [TzLocalization(501134, "Coa view can't be linked to coa")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COAVIEW_LINK_COA = 5006,

    ///<summary>
    /// Can't delete account. Please delete there postings first
    ///</summary>
    [TzLocalization(501031, "Can't delete account. Please delete there postings first")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COA_TREE_ACCOUNT_DELETE_USING_IN_POSTINGS = 5007,
    AccountHasBookings = COA_TREE_ACCOUNT_DELETE_USING_IN_POSTINGS,

    ///<summary>
    /// Can't delete account. Please change account in VAT or remove them
    ///</summary>
    [TzLocalization(501138, "Can't delete account. Please change account in VAT or remove them")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COA_TREE_ACCOUNT_DELETE_USING_IN_VAT = 5008,
    AccountUsed = COA_TREE_ACCOUNT_DELETE_USING_IN_VAT,

    ///<summary>
    /// Can't delete account. Please change account in BankAccount or remove them
    ///</summary>
    [TzLocalization(501139, "Can't delete account. Please change account in BankAccount or remove them")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COA_TREE_ACCOUNT_DELETE_USING_IN_BANKACCOUNT = 5009,
    AccountUsedByBankAccount = COA_TREE_ACCOUNT_DELETE_USING_IN_BANKACCOUNT,

    ///<summary>
    /// Can't add result. Already exist
    ///</summary>
    [TzLocalization(501032, "Can't add result. Already exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COA_TREE_HAVE_RESULT = 5010,
    COA_AdvSumAlreadyExists = COA_TREE_HAVE_RESULT,

    ///<summary>
    /// Can't add account copy. Already exist
    ///</summary>
    [TzLocalization(501135, "Can't add account copy. Already exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COA_TREE_HAVE_ACCOUNT_COPY = 5011,

    ///<summary>
    /// Can't find COA item
    ///</summary>
    [TzLocalization(501136, "Can't find COA item")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COA_TREE_CANT_FIND_ITEM = 5012,
    ASA09_ID_INVALID = COA_TREE_CANT_FIND_ITEM,
    COA_ParentNotFound = COA_TREE_CANT_FIND_ITEM,
    ItemNotFound = COA_TREE_CANT_FIND_ITEM,
    RtNoDataFound = COA_TREE_CANT_FIND_ITEM,
    StatementTreeItemNotFound = COA_TREE_CANT_FIND_ITEM,
    cmNotFound = COA_TREE_CANT_FIND_ITEM,

    ///<summary>
    /// Can't change account area type
    ///</summary>
    [TzLocalization(501033, "Can't change account area type")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COA_ACCOUNTAREA_CHANGE_TYPE = 5013,
    COA_TREE_ACCOUNT_AREA_TYPE = COA_ACCOUNTAREA_CHANGE_TYPE,

    ///<summary>
    /// Can't create account. Accout with the same code already exist
    ///</summary>
    [TzLocalization(501137, "Can't create account. Accout with the same code already exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COA_TREE_CANT_DUPLICATE_ACC_CODE = 5014,
    TZ_DOCUMENT_CODE_DUPLICATE_NOTIFY = COA_TREE_CANT_DUPLICATE_ACC_CODE,

    ///<summary>
    /// Can't delete Result in Master Chart of Accounts
    ///</summary>
    [TzLocalization(501042, "Can't delete Result in Master Chart of Accounts")]
    [TzErrorLevel(TzErrorLevel.Information)]
    RESULT_DELETION_ERROR = 5015,

    ///<summary>
    /// Can't instert Account Copy into Master COA
    ///</summary>
    [TzLocalization(501285, "Can't instert Account Copy into Master COA")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COA_CANT_SAVE_ACCOUNT_COPY = 5016,

    ///<summary>
    /// Can’t inactivate account which is used as contra account in debtor/creditor
    ///</summary>
    [TzLocalization(501760, "Can’t inactivate account which is used as contra account in debtor/creditor")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COA_TREE_ACCOUNT_INACTIVE_USING_IN_DEBTOR_CREDITOR = 5017,
    MasterData_AccountAlreadyInUseInCOAStructureWithDebtorOrCreditorInTransactions = COA_TREE_ACCOUNT_INACTIVE_USING_IN_DEBTOR_CREDITOR,

    ///<summary>
    /// COA does not exist
    ///</summary>
    [TzLocalization("COA does not exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COA_DOES_NOT_EXIST = 5019,
    NotExistCOARecord = COA_DOES_NOT_EXIST,
    tzCOANotForClient = COA_DOES_NOT_EXIST,

    ///<summary>
    /// Can't add to counter. Self link
    ///</summary>
    [TzLocalization(501034, "Can't add to counter. Self link")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COA_COUNTER_MODE_SELF_LINK =  5101,
    COA_SelfParent = COA_COUNTER_MODE_SELF_LINK,

    ///<summary>
    /// Counter could not include such item
    ///</summary>
    [TzLocalization(501035, "Counter could not include such item")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COA_COUNTER_ADD_ITEM = 5102,
    COA_ParentIsNoGroup = COA_COUNTER_ADD_ITEM,

    ///<summary>
    /// Can't add to counter. Cyclical link
    ///</summary>
    [TzLocalization(501036, "Can't add to counter. Cyclical link")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COA_COUNTER_MODE_CYCLICAL_LINK = 5103,
    COA_ParentAsChildIsNotPossible = COA_COUNTER_MODE_CYCLICAL_LINK,

    ///<summary>
    /// Problem with preprocess import coa counter
    ///</summary>
    [TzLocalization(501140, "Problem with preprocess import coa counter")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COA_COUNTER_PREIMPORT = 5104,

    ///<summary>
    /// Coa counter detail can't be linked to counter. Counter not exist
    ///</summary>
    [TzLocalization(501141, "Coa counter detail can't be linked to counter. Counter not exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COA_COUNTER_DET_LINK_COUNTER = 5105,

    ///<summary>
    /// Coa counter detail can't be linked to coatreeview. Chart of account element not exist
    ///</summary>
    [TzLocalization(501142, "Coa counter detail can't be linked to coatreeview. Chart of account element not exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COA_COUNTER_DET_LINK_COATREEVIEW = 5106,

    ///<summary>
    /// There are cyclical link in counter
    ///</summary>
    [TzLocalization(501691, "There are cyclical link in counter")]
    [TzErrorLevel(TzErrorLevel.ErrorProtocol)]
    COA_COUNTER_CICLICAL_LINK = 5107,
    cmCOACounterReferensed = COA_COUNTER_CICLICAL_LINK,

    ///<summary>
    /// Problem with preprocess import coatreeview
    ///</summary>
    [TzLocalization(501143, "Problem with preprocess import coatreeview")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COATREEVIEW_PREIMPORT = 5201,
    Import_COATreeView_NotFound = COATREEVIEW_PREIMPORT,

    [TzErrorLevel(TzErrorLevel.Information)]
    COATREEVIEW_IMPORT_TEMP = 5202,

    [TzErrorLevel(TzErrorLevel.Information)]
    COATREEVIEW_IMPORT_TEMP2 = 5203,

    ///<summary>
    /// Can't linked coatreeview to coa
    ///</summary>
    [TzLocalization(501144, "Can't linked coatreeview to coa")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COATREEVIEW_LINK_COA = 5204,


    ///<summary>
    /// Can't linked coatreeview to account area
    ///</summary>
    [TzLocalization(501145, "Can't linked coatreeview to account area")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COATREEVIEW_LINK_ACCOUNT_AREA = 5205,

    ///<summary>
    /// Coatreeview can't be linked to account
    ///</summary>
    [TzLocalization(501146, "Coatreeview can't be linked to account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COATREEVIEW_LINK_ACCOUNT = 5206,

    ///<summary>
    /// CoaTreeViewState can't be linked to coaView
    ///</summary>
    [TzLocalization(501379, "CoaTreeViewState can't be linked to coaView")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COATREEVIEWSTATE_LINK_COAVIEW = 5207,
    VerifyError_COATVSNotExistViewId = COATREEVIEWSTATE_LINK_COAVIEW,
    VerifyError_COATVSNotViewID = COATREEVIEWSTATE_LINK_COAVIEW,

    ///<summary>
    /// CoaTreeViewState can't be linked to coaTreeView
    ///</summary>
    [TzLocalization(501380, "CoaTreeViewState can't be linked to coaTreeView")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COATREEVIEWSTATE_LINK_COATREEVIEW = 5208,

    ///<summary>
    /// CoaTreeViewState can't be linked to accountArea
    ///</summary>
    [TzLocalization(501381, "CoaTreeViewState can't be linked to accountArea")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COATREEVIEWSTATE_LINK_ACCOUNT_AREA = 5209,

    ///<summary>
    /// Coatreeview not linked to account area exist
    ///</summary>
    [TzLocalization(501405, "Coatreeview not linked to account area exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COATREEVIEW_LINK_ACCOUNT_AREA_EMPTY_EXIST = 5210,

    ///<summary>
    ///Coatreeview link to account area fixed
    ///</summary>
    [TzLocalization(501406, "Coatreeview link to account area fixed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COATREEVIEW_LINK_ACCOUNT_AREA_EMPTY_FIXED = 5211,

    ///<summary>
    /// Can't fix coatreeview link to account area
    ///</summary>
    [TzLocalization(501407, "Can't fix coatreeview link to account area")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COATREEVIEW_LINK_ACCOUNT_AREA_EMPTY_FIXED_FAIL= 5212,

    ///<summary>
    ///Position of coatreeview element was fixed
    ///</summary>
    [TzLocalization(501466, "Position of coatreeview element was fixed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COATREEVIEW_POSITION_FIXED= 5213,
    SLIB_COATREEVIEW_RECORD_CHANGED = COATREEVIEW_POSITION_FIXED,

    ///<summary>
    ///Coatreeview link to account fixed
    ///</summary>
    [TzLocalization(501523, "Coatreeview link to account fixed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COATREEVIEW_LINK_ACCOUNT_FIXED= 5214,

    ///<summary>
    ///Coatreeview element with the same code allready exists
    ///</summary>
    [TzLocalization(501585, "Coatreeview element with the same code allready exists")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COATREEVIEW_SAME_CODE= 5215,
    COA_ItemNameAlreadyUsed = COATREEVIEW_SAME_CODE,
    SameRecordAlreadyExists = COATREEVIEW_SAME_CODE,

    ///<summary>
    ///Coatreeview elements have wrong positions
    ///</summary>
    [TzLocalization(501650, "Coatreeview elements have wrong positions")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COATREEVIEW_HAVE_ERRORS= 5216,
    PtErrorCoaTreeView = COATREEVIEW_HAVE_ERRORS,

    ///<summary>
    /// Coatreeview can't be linked to compared item
    ///</summary>
    [TzLocalization(501651, "Coatreeview can't be linked to compared item")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COATREEVIEW_LINK_COMPARED_ITEM= 5217,

    ///<summary>
    ///Coatreeview element with the same code allready exists. New code is assigned
    ///</summary>
    [TzLocalization(501655, "Coatreeview element with the same code allready exists. New code is assigned")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COATREEVIEW_SAME_CODE_FIXED= 5218,
    datCOA_CodeID_Renamed = COATREEVIEW_SAME_CODE_FIXED,


    ///<summary>
    ///Coatreeview account has wrong account type
    ///</summary>
    [TzLocalization(501695, "Coatreeview account has wrong account type")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COATREEVIEW_ACCOUNT_ACCOUNT_TYPE_WRONG= 5219,
    COA_TypeAndAccAreaMismatch = COATREEVIEW_ACCOUNT_ACCOUNT_TYPE_WRONG,
    SLIB_COATREEVIEW_WRONG_TYPE_ACCOUNTS = COATREEVIEW_ACCOUNT_ACCOUNT_TYPE_WRONG,

    ///<summary>
    ///Unknown COA item
    ///</summary>
    [TzLocalization(501752, "Unknown COA item")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COATREEVIEW_UNKNOWN_ITEM= 5220,
    COA_UnknownItem = COATREEVIEW_UNKNOWN_ITEM,

    ///<summary>
    ///Unknown COA tree item type
    ///</summary>
    [TzLocalization("Unknown COA tree item type")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COATREEVIEW_UNKNOWN_TYPE= 5220,

    ///<summary>
    ///Number of lines prior the element is too high
    ///</summary>
    [TzLocalization("Number of lines prior the element is too high")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COATREEVIEW_LINE_BEFORE_ITEM_IS_TOO_HIGH =5221,
    COA_LinesBeforeMaxValue = COATREEVIEW_LINE_BEFORE_ITEM_IS_TOO_HIGH,


    ///<summary>
    ///Assignment can't be linked to coatreeview
    ///</summary>
    [TzLocalization(501337, "Assignment can't be linked to coatreeview")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ASSIGNMENT_LINK_COATREEVIEW= 5301,

    ///<summary>
    ///Assignment can't be linked to depreciation
    ///</summary>
    [TzLocalization(501338, "Assignment can't be linked to depreciation")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ASSIGNMENT_LINK_DEPRECIATION= 5302,


    ///<summary>
    ///Assignment can't be linked to capital partner
    ///</summary>
    [TzLocalization(501339, "Assignment can't be linked to capital partner")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ASSIGNMENT_LINK_CAPITAL_PARTNER= 5303,

    ///<summary>
    ///Assignment can't be linked to private partner
    ///</summary>
    [TzLocalization(501340, "Assignment can't be linked to private partner")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ASSIGNMENT_LINK_PRIVATE_PARTNER= 5304,

    ///<summary>
    ///Assignment can't be linked to interest
    ///</summary>
    [TzLocalization(501341, "Assignment can't be linked to interest")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ASSIGNMENT_LINK_INTEREST= 5305,

    ///<summary>
    ///Formula can't be linked to tree
    ///</summary>
    [TzLocalization(501366, "Formula can't be linked to tree")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FCR_FORMULA_WRONG_FRTREEVIEW_LINK= 5306,
    RefFRTreeViewNotFoundForFormula = FCR_FORMULA_WRONG_FRTREEVIEW_LINK,

    ///<summary>
    ///Formula can't be linked to group
    ///</summary>
    [TzLocalization(501367, "Formula can't be linked to group")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FCR_TREEVIEW_WRONG_FRTREEVIEW_GROUP_LINK= 5307,

    ///<summary>
    ///Item can't be linked to tree
    ///</summary>
    [TzLocalization(501372, "Item can't be linked to tree")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FCR_TREEVIEW_WRONG_FRTREE_LINK= 5308,
    FRTreeViewItemUndefined = FCR_TREEVIEW_WRONG_FRTREE_LINK,
    RefFRTreeNotFoundForView = FCR_TREEVIEW_WRONG_FRTREE_LINK,
    RefFRTreeViewNotFound = FCR_TREEVIEW_WRONG_FRTREE_LINK,

    ///<summary>
    ///Group can't be linked to tree
    ///</summary>
    [TzLocalization(501373, "Group can't be linked to tree")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FCR_GROUP_WRONG_FRTREEVIEW_LINK= 5309,

    ///<summary>
    ///Item should have unique name
    ///</summary>
    [TzLocalization(501376, "Item should have unique name")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FCR_TREEVIEW_ITEM_UNIQUE_NAME= 5310,
    FRTreeViewItemCodeValueTypeAlreadyExists = FCR_TREEVIEW_ITEM_UNIQUE_NAME,

    ///<summary>
    ///Found more then one formula elements
    ///</summary>
    [TzLocalization(501677, "Found more then one formula elements")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FCR_FOUND_MORE_ONE= 5311,

    ///<summary>
    /// Problem with preprocess import account
    ///</summary>
    [TzLocalization(501147, "Problem with preprocess import account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ACCOUNT_PREIMPORT = 5601,
    Import_Account_Corrupted = ACCOUNT_PREIMPORT,

    ///<summary>
    /// Account can't be linked to vat
    ///</summary>
    [TzLocalization(501148, "Account can't be linked to vat")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ACCOUNT_LINK_VAT = 5602,
    VAT_VATIDNotFound = ACCOUNT_LINK_VAT,

    ///<summary>
    /// Account can't be linked to currency
    ///</summary>
    [TzLocalization(501149, "Account can't be linked to currency")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ACCOUNT_LINK_CURRENCY = 5603,
    COA_CurrencyIDNotFound = ACCOUNT_LINK_CURRENCY,

    ///<summary>
    /// Account can't be linked to coatreeview
    ///</summary>
    [TzLocalization(501150, "Account can't be linked to coatreeview")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ACCOUNT_LINK_COATREEVIEW = 5604,
    Import_Account_NotLinked = ACCOUNT_LINK_COATREEVIEW,

    ///<summary>
    /// Account can't be linked to costcenter
    ///</summary>
    [TzLocalization(501151, "Account can't be linked to costcenter")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ACCOUNT_LINK_COSTCENTER = 5605,

    ///<summary>
    /// There is no account(s)
    ///</summary>
    [TzLocalization(501152, "There is no account(s)")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ACCOUNT_LIST_EMPTY = 5606,

    ///<summary>
    /// Starting balance differnce should be zero
    ///</summary>
    [TzLocalization(501153, "Starting balance differnce should be zero")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ACCOUNT_STARTING_BALANCE_DIFFERENCE = 5607,

    ///<summary>
    /// Only Liabilities account could be result account
    ///</summary>
    [TzLocalization(501261, "Only Liabilities account could be result account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ACCOUNT_RESULT_WRONG_TYPE = 5608,
    ResultAccountUnavailable = ACCOUNT_RESULT_WRONG_TYPE,

    ///<summary>
    /// Can't change account type because account used as result account
    ///</summary>
    [TzLocalization(501262, "Can't change account type because account used as result account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ACCOUNT_RESULT_CHANGE_TYPE = 5609,

    ///<summary>
    /// Duplicated account exist. Please verify client
    ///</summary>
    [TzLocalization(501516, "Duplicated account exist. Please verify client")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ACCOUNT_DUPLICATED_EXIST = 5610,

    ///<summary>
    /// Duplicated account removed
    ///</summary>
    [TzLocalization(501517, "Duplicated account removed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ACCOUNT_DUPLICATED_REMOVED = 5611,

    ///<summary>
    /// Can't make Account inactive while it linked to active Bank Account
    ///</summary>
    [TzLocalization(501518, "Can't make Account inactive while it linked to active Bank Account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ACCOUNT_IS_INACTIVE_LINK_TO_BANK_ACCOUNT =5612,

    ///<summary>
    ///Account type unknown
    ///</summary>
    [TzLocalization(501536, "Account type unknown")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ACCOUNT_TYPE_UNKNOWN=5613,
    TZ_YOU_MUST_DEFINE_ACCOUNT_TYPE_IN_INTERVAL = ACCOUNT_TYPE_UNKNOWN,

    ///<summary>
    ///Can't create new account. COA not exist
    ///</summary>
    [TzLocalization(501537, "Can't create new account. COA not exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ACCOUNT_COA_NOT_EXIST=5614,
    TZ_PRIMARY_COA_DOESNT_EXIST = ACCOUNT_COA_NOT_EXIST,

    ///<summary>
    ///Can't create new account. Account Area not exist
    ///</summary>
    [TzLocalization(501538, "Can't create new account. Account Area not exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ACCOUNT_AREA_NOT_EXIST=5615,
    COA_AccountAreaNotFound = ACCOUNT_AREA_NOT_EXIST,
    TZ_MAIN_ACCOUNTING_AREA_DOESNT_EXIST = ACCOUNT_AREA_NOT_EXIST,

    /// <summary>
    /// Invalid account code
    /// </summary>
    [TzLocalization(501552, "Invalid account code")]
    [TzErrorLevel(TzErrorLevel.ErrorProtocol)]
    ACCOUNT_INVALID_CODE = 5616,

    ///<summary>
    /// Can't make Account inactive while it's balance is not zero
    ///</summary>
    [TzLocalization(501672, "Can't make Account inactive while it's balance is not zero")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ACCOUNT_IS_INACTIVE_LINK_NOT_ZERO_BALANCE=5617,

    ///<summary>
    /// Can't create account in non master COA
    ///</summary>
    [TzLocalization("Can't create account in non master COA")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ACCOUNT_CANT_CREATE_IN_NON_MASTER = 5618,

    ///<summary>
    ///Invalid account or user has no right to see it
    ///</summary>
    [TzLocalization("Invalid account or user has no right to see it")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVALID_ACCOUNT_ID_OR_HAS_NO_RIGHTS = 5619,

    /// <summary>
    /// Percentage too large
    /// </summary>
    [TzLocalization(501048, "Percentage too large")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COST_CENTER_PERCENTAGE_TOO_LARGE = 5701,
    CostMethodPercentageExceeded = COST_CENTER_PERCENTAGE_TOO_LARGE,

    /// <summary>
    /// Can't delete single cost center method
    /// </summary>
    [TzLocalization(501049, "Can't delete single cost center method")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COST_CENTER_CANT_DELETE_SINGLE_METHOD = 5702,

    /// <summary>
    /// Cost Center already exist in methods
    /// </summary>
    [TzLocalization(501050, "Cost Center already exist in methods")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COST_CENTER_ALREADY_EXIST = 5703,
    CostMethodExist = COST_CENTER_ALREADY_EXIST,

    /// <summary>
    /// Can't add method to method
    /// </summary>
    [TzLocalization(501051, "Can't add method to method")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COST_CENTER_CANT_ADD_METHOD_TO_METHOD = 5704,
    CostMethodIsMethod = COST_CENTER_CANT_ADD_METHOD_TO_METHOD,

    /// <summary>
    /// Can't create method from cost center which is in another method
    /// </summary>
    [TzLocalization(501052, "Can't create method from cost center which is in another method")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COST_CENTER_CANT_CREATE_METHOD = 5705,

    /// <summary>
    /// Can't create self link
    /// </summary>
    [TzLocalization(501053, "Can't create self link")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COST_CENTER_CANT_CREATE_SELF_LINK = 5706,
    CostMethodCirculate = COST_CENTER_CANT_CREATE_SELF_LINK,

    /// <summary>
    /// Problem with preprocess import cost center method
    /// </summary>
    [TzLocalization(501181, "Problem with preprocess import cost center method")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COST_CENTER_METHOD_PREIMPORT = 5707,

    /// <summary>
    /// Cost center method can't be linked to cost center
    /// </summary>
    [TzLocalization(501182, "Cost center method can't be linked to cost center")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COST_CENTER_METHOD_LINK_COST_CENTER = 5708,

    /// <summary>
    /// Cost center with same code already exists
    /// </summary>
    [TzLocalization(501438, "Cost center with same code already exists")]
    [TzErrorLevel(TzErrorLevel.Information)]
    COST_CENTER_CODE_DUPLICATION = 5709,
    ProjectCodeAlreadyExists = COST_CENTER_CODE_DUPLICATION,

    /// <summary>
    /// Can't modify project dates because transaction exists out of project range
    /// </summary>
    [TzLocalization(501442, "Can't modify project dates because transaction exists out of project range")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PROJECT_TRANSACTION_OUT_OF_RANGE = 5710,

    /// <summary>
    /// Transaction out of project range
    /// </summary>
    [TzLocalization(501443, "Transaction out of project range")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PROJECT_SAVE_TRANSACTION_OUT_OF_RANGE = 5711,

    /// <summary>
    /// Build cost center Tree: group unknown
    /// </summary>
    [TzLocalization(501553, "Build cost center Tree: group unknown")]
    [TzErrorLevel(TzErrorLevel.Error)]
    CC_BUILD_GROUP_UNKNOWN = 5712,
    csmciCostCenterInvalidGroupFID = CC_BUILD_GROUP_UNKNOWN,

    /// <summary>
    /// Build cost center Tree: parent unknown
    /// </summary>
    [TzLocalization(501554, "Build cost center Tree: parent unknown")]
    [TzErrorLevel(TzErrorLevel.Error)]
    CC_BUILD_PARENT_UNKNOWN = 5713,
    csmciCostCenterInvalidParentFID = CC_BUILD_PARENT_UNKNOWN,

    /// <summary>
    /// Build cost center Tree: parent duplicated problem
    /// </summary>
    [TzLocalization(501555, "Build cost center Tree: parent duplicated problem")]
    [TzErrorLevel(TzErrorLevel.Error)]
    CC_BUILD_PARENT_DUPLICATED = 5714,
    csmciCostCenterAmbiguousParent = CC_BUILD_PARENT_DUPLICATED,

    /// <summary>
    /// Cost center Tree is invalid. Fixed
    /// </summary>
    [TzLocalization(501556, "Cost center Tree is invalid. Fixed")]
    [TzErrorLevel(TzErrorLevel.Error)]
    CC_BUILD_FIXED = 5715,
    csmciParentTreeBreak = CC_BUILD_FIXED,

    /// <summary>
    /// Can't save cost center method without cost centers
    /// </summary>
    [TzLocalization(501567, "Can't save cost center method without cost centers")]
    [TzErrorLevel(TzErrorLevel.Error)]
    CC_METHOD_WITHOUT_CC = 5716,
    CostCenterMethodCostCenterMethodsExpected = CC_METHOD_WITHOUT_CC,

    /// <summary>
    /// Can't add an inactive cost center to a method
    /// </summary>
    [TzLocalization(501599, "Can't add an inactive cost center to a method")]
    [TzErrorLevel(TzErrorLevel.Error)]
    COST_CENTER_CANT_ADD_INACTIVE_CC_TO_METHOD = 5717,

    /// <summary>
    /// Can't set cost senter inactive while it used in method
    /// </summary>
    [TzLocalization(501600, "Can't set cost senter inactive while it used in method")]
    [TzErrorLevel(TzErrorLevel.Error)]
    COST_CENTER_CANT_SET_INACTIVE_CC_IT_IS_USED_IN_METHOD = 5718,

    /// <summary>
    /// Can't save inactive group
    /// </summary>
    [TzLocalization("Can't save inactive group")]
    [TzErrorLevel(TzErrorLevel.Error)]
    COST_CENTER_CANT_ADD_INACTIVE_GROUP = 5719,

    /// <summary>
    /// Can't save group to projects
    /// </summary>
    [TzLocalization("Can't save group to projects")]
    [TzErrorLevel(TzErrorLevel.Error)]
    COST_CENTER_CANT_ADD_PROJECT_GROUP = 5720,

    /// <summary>
    /// Party not found
    /// </summary>
    [TzLocalization(501286, "Party not found")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_NOT_FOUND = 5801,
    PartyNotFindMasterTable = PARTY_NOT_FOUND,
    PartyNotFound = PARTY_NOT_FOUND,

    /// <summary>
    /// Party found more then one
    /// </summary>
    [TzLocalization(501287, "Party found more then one")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_FOUND_MORE_ONE = 5802,

    /// <summary>
    /// Can't delete this party, because it used in invoices
    /// </summary>
    [TzLocalization(501037, "Can't delete this party, because it used in invoices")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_USED_IN_INVOICE = 5803,

    /// <summary>
    /// Problem with preprocess import party
    /// </summary>
    [TzLocalization(501154, "Problem with preprocess import party")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_PREIMPORT = 5804,
    err_import_invalid_party_uid = PARTY_PREIMPORT,

    /// <summary>
    /// Party can't be linked to country
    /// </summary>
    [TzLocalization(501155, "Party can't be linked to country")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_LINK_COUNTRY = 5805,
    err_partymanager_finding_country = PARTY_LINK_COUNTRY,

    /// <summary>
    ///    Party can't be linked to language
    /// </summary>
    [TzLocalization(501156, "Party can't be linked to language")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_LINK_LANGUAGE = 5806,
    err_partymanager_finding_language = PARTY_LINK_LANGUAGE,

    /// <summary>
    /// Problem with preprocess import person
    /// </summary>
    [TzLocalization(501157, "Problem with preprocess import person")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_PERSON_PREIMPORT = 5807,

    /// <summary>
    /// Person can't be linked to party
    /// </summary>
    [TzLocalization(501158, "Person can't be linked to party")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_PERSON_LINK = 5808,

    /// <summary>
    /// Problem with preprocess import party debtor
    /// </summary>
    [TzLocalization(501159, "Problem with preprocess import party debtor")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_DEBTOR_PREIMPORT = 5809,

    /// <summary>
    /// Party debtor can't be linked to party
    /// </summary>
    [TzLocalization(501160, "Party debtor can't be linked to party")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_DEBTOR_LINK = 5810,
    ecDebtorViewHaveNoPartnerExisting = PARTY_DEBTOR_LINK,

    /// <summary>
    /// Can't find debtor
    /// </summary>
    [TzLocalization(501161, "Can't find debtor")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_CANT_FIND_DEBTOR = 5811,
    DebtorNotFindMasterTable = PARTY_CANT_FIND_DEBTOR,
    ecDebtorViewHaveNoMainDebtorExisting = PARTY_CANT_FIND_DEBTOR,

    /// <summary>
    /// Can't find creditor
    /// </summary>
    [TzLocalization(501162, "Can't find creditor")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_CANT_FIND_CREDITOR = 5812,
    CreditorNotFindMasterTable = PARTY_CANT_FIND_CREDITOR,
    ecCreditorViewHaveNoMainCreditorExisting = PARTY_CANT_FIND_CREDITOR,

    /// <summary>
    /// Party debtor can't be linked to payTerm
    /// </summary>
    [TzLocalization(501163, "Party debtor can't be linked to payTerm")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_DEBTOR_LINK_PAYTERM = 5813,
    ecDebtorViewHaveNoPayTermExisting = PARTY_DEBTOR_LINK_PAYTERM,

    /// <summary>
    /// Party debtor can't be linked to contra account
    /// </summary>
    [TzLocalization(501164, "Party debtor can't be linked to contra account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_DEBTOR_LINK_ACCOUNT = 5814,

    /// <summary>
    /// Party debtor can't be linked to paymethod
    /// </summary>
    [TzLocalization(501165, "Party debtor can't be linked to paymethod")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_DEBTOR_LINK_PAYMETHOD = 5815,

    /// <summary>
    /// Problem with preprocess import party creditor
    /// </summary>
    [TzLocalization(501166, "Problem with preprocess import party creditor")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_CREDITOR_PREIMPORT = 5816,

    /// <summary>
    /// Party creditor can't be linked to party
    /// </summary>
    [TzLocalization(501167, "Party creditor can't be linked to party")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_CREDITOR_LINK = 5817,
    ecCreditorViewHaveNoPartnerExisting = PARTY_CREDITOR_LINK,

    /// <summary>
    /// Party creditor can't be linked to payTerm
    /// </summary>
    [TzLocalization(501168, "Party creditor can't be linked to payTerm")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_CREDITOR_LINK_PAYTERM = 5818,
    ecCreditorViewHaveNoPayTermExisting = PARTY_CREDITOR_LINK_PAYTERM,

    /// <summary>
    /// Party creditor can't be linked to contra account
    /// </summary>
    [TzLocalization(501169, "Party creditor can't be linked to contra account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_CREDITOR_LINK_ACCOUNT = 5819,

    /// <summary>
    /// Party creditor can't be linked to paymethod
    /// </summary>
    [TzLocalization(501170, "Party creditor can't be linked to paymethod")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_CREDITOR_LINK_PAYMETHOD = 5820,

    /// <summary>
    /// Wrong country
    /// </summary>
    [TzLocalization(501171, "Wrong country")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_WRONG_COUNTRY = 5821,

    /// <summary>
    /// Can't import payMethod because default debtor account not exist
    /// </summary>
    [TzLocalization(501248, "Can't import payMethod because default debtor account not exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_IMPORT_PAYMETHOD_DEF_DEBTOR_ACCOUNT = 5822,
    E_NEED_PARTIE_ACC = PARTY_IMPORT_PAYMETHOD_DEF_DEBTOR_ACCOUNT,
    NoDefaultDebtorBookAccountFound = PARTY_IMPORT_PAYMETHOD_DEF_DEBTOR_ACCOUNT,


    /// <summary>
    /// Can't import payMethod because default creditor account not exist
    /// </summary>
    [TzLocalization(501249, "Can't import payMethod because default creditor account not exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_IMPORT_PAYMETHOD_DEF_CREDITOR_ACCOUNT = 5823,
    NoDefaultCreditorBookAccountFound = PARTY_IMPORT_PAYMETHOD_DEF_CREDITOR_ACCOUNT,

    /// <summary>
    /// Party without person. New party person created
    /// </summary>
    [TzLocalization(501393, "Party without person. New party person created")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_PERSON_NEW_CREATED = 5824,
    PersonCommonPersonPartyDefault = PARTY_PERSON_NEW_CREATED,

    /// <summary>
    /// Debtor without person. New debtor person created
    /// </summary>
    [TzLocalization(501394, "Debtor without person. New debtor person created")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_DEBTOR_PERSON_NEW_CREATED = 5825,
    PersonDebtorPartyDefault = PARTY_DEBTOR_PERSON_NEW_CREATED,

    /// <summary>
    /// Creditor without person. New creditor person created
    /// </summary>
    [TzLocalization(501395, "Creditor without person. New creditor person created")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_CREDITOR_PERSON_NEW_CREATED = 5826,
    PersonCreditorPartyDefault = PARTY_CREDITOR_PERSON_NEW_CREATED,

    /// <summary>
    /// Wrong person deleted
    /// </summary>
    [TzLocalization(501396, "Wrong person deleted")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_PERSON_WRONG_DELETED = 5827,

    /// <summary>
    /// Person can't be linked to debtor
    /// </summary>
    [TzLocalization(501449, "Person can't be linked to debtor")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_DEBTOR_PERSON_LINK = 5828,

    /// <summary>
    /// Person can't be linked to creditor
    /// </summary>
    [TzLocalization(501450, "Person can't be linked to creditor")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTY_CREDITOR_PERSON_LINK = 5829,

    /// <summary>
    /// You must set bank account number for this payment type
    /// </summary>
    [TzLocalization(501038, "You must set bank account number for this payment type")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMETHOD_EMPTY_BANK_ACCOUNT = 5901,
    NoIdentifierGiven = PAYMETHOD_EMPTY_BANK_ACCOUNT,

    /// <summary>
    ///  You must set bank for this payment type
    /// </summary>
    [TzLocalization(501039, "You must set bank  for this payment type")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMETHOD_EMPTY_BANK = 5902,
    NoBankGiven = PAYMETHOD_EMPTY_BANK,

    /// <summary>
    /// Can't save transaction method without account
    /// </summary>
    [TzLocalization(501095, "Can't save transaction method without account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMETHOD_CANT_SAVE_WITHOUT_ACCOUNT = 5903,
    TransactionPaymethodNoAccountAvailable = PAYMETHOD_CANT_SAVE_WITHOUT_ACCOUNT,

    /// <summary>
    /// Problem with preprocess import pay method
    /// </summary>
    [TzLocalization(501172, "Problem with preprocess import pay method")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMETHOD_PREIMPORT = 5904,

    /// <summary>
    /// Pay method can't be linked to account
    /// </summary>
    [TzLocalization(501173, "Pay method can't be linked to account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMETHOD_LINK_ACCOUNT = 5905,
    TransactionPaymentMethodAccountCouldNotBeFound = PAYMETHOD_LINK_ACCOUNT,

    /// <summary>
    /// Pay method can't be linked to bankaccount
    /// </summary>
    [TzLocalization(501174, "Pay method can't be linked to bankaccount")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMETHOD_LINK_BANKACCOUNT = 5906,

    /// <summary>
    /// Pay method can't be linked to bank
    /// </summary>
    [TzLocalization(501175, "Pay method can't be linked to bank")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMETHOD_LINK_BANK = 5907,

    /// <summary>
    /// Pay method can't be linked to party
    /// </summary>
    [TzLocalization(501176, "Pay method can't be linked to party")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMETHOD_LINK_PARTY = 5908,
    cmde_NoPayMethodWithGivenPartyNum = PAYMETHOD_LINK_PARTY,
    cmde_NoPaymentMethodForThisParty = PAYMETHOD_LINK_PARTY,

    /// <summary>
    /// Pay method can't be linked to paytype
    /// </summary>
    [TzLocalization(501177, "Pay method can't be linked to paytype")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMETHOD_LINK_PAYTYPE = 5909,

    /// <summary>
    /// Can't change account of paymenthod. There is invoice linked to paymenthod
    /// </summary>
    [TzLocalization(501178, "Can't change account of paymenthod. There is invoice linked to paymenthod")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMETHOD_CANT_CHANGE_ACCOUNT_INVOICES_EXIST = 5910,
    PayMethodValueNotChangable = PAYMETHOD_CANT_CHANGE_ACCOUNT_INVOICES_EXIST,

    /// <summary>
    /// Can't save paymethod. Wrong payment type
    /// </summary>
    [TzLocalization(501288, "Can't save paymethod. Wrong payment type")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMETHOD_WRONG_PAYTYPE = 5911,
    NoPaymentTypeGiven = PAYMETHOD_WRONG_PAYTYPE,
    NotSupportedPaymentMethodOnClientDefaultSet = PAYMETHOD_WRONG_PAYTYPE,

    /// <summary>
    /// Can't save transaction method. It neither creditor no debtor method
    /// </summary>
    [TzLocalization(501289, "Can't save transaction method. It neither creditor no debtor method")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMETHOD_WRONG_PERSON_ROLE = 5912,
    HolderPersonRoleNotApplicable = PAYMETHOD_WRONG_PERSON_ROLE,
    PayMethodInvalidPersonType = PAYMETHOD_WRONG_PERSON_ROLE,
    PaymentTypeNotAssignedPersonRole = PAYMETHOD_WRONG_PERSON_ROLE,


    /// <summary>
    /// There should be at least one transaction method for debtor
    /// </summary>
    [TzLocalization(501414, "There should be at least one transaction method for debtor")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMETHOD_DEBTOR_NO_METHODS = 5914,
    DebtorPayMethodMissing = PAYMETHOD_DEBTOR_NO_METHODS,
    ecDebtorViewHaveNoPaymethodEligible = PAYMETHOD_DEBTOR_NO_METHODS,


    /// <summary>
    /// There should be at least one transaction method for creditor
    /// </summary>
    [TzLocalization(501415, "There should be at least one transaction method for creditor")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMETHOD_CREDITOR_NO_METHODS = 5915,
    CreditorPayMethodMissing = PAYMETHOD_CREDITOR_NO_METHODS,
    ecCreditorViewHaveNoPaymethodEligible = PAYMETHOD_CREDITOR_NO_METHODS,

    /// <summary>
    /// Banks SWIFT should not be empty for IBAN transaction method
    /// </summary>
    [TzLocalization(501509, "Banks SWIFT should not be empty for IBAN transaction method")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMETHOD_IBANK_BANK_SWIFT = 5916,
    tzIBAN_FORMAT_FUER_SWIFT_EMPFOHLEN = PAYMETHOD_IBANK_BANK_SWIFT,

    /// <summary>
    /// You must set account number for this payment type
    /// </summary>
    [TzLocalization(501745, "You must set account number for this payment type")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMETHOD_EMPTY_ACCOUNT = 5917,
    NoAccountGiven = PAYMETHOD_EMPTY_ACCOUNT,

    ///<summary>
    /// Transaction not found
    ///</summary>
    [TzLocalization(501290, "Transaction not found")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_NOT_FOUND= 6001,
    TRANSACTION_NOT_FOUND = AT_TRANSACTION_NOT_FOUND,
    TransactionNotFound = AT_TRANSACTION_NOT_FOUND,
    ceCannotReadTransaction = AT_TRANSACTION_NOT_FOUND,
    defErrCodeNoRecordsFound = AT_TRANSACTION_NOT_FOUND,
    e_6001_TRANSACTION_NOT_FOUND = AT_TRANSACTION_NOT_FOUND,

    ///<summary>
    /// Transaction found more then one
    ///</summary>
    [TzLocalization(501291, "Transaction found more then one")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_FOUND_MORE_ONE= 6002,
    defErrCodeMultipleRecordsFound = AT_TRANSACTION_FOUND_MORE_ONE,

    /// <summary>
    /// Invalid input account. Probably problem is a different currencies
    /// </summary>
    [TzLocalization(501054, "Invalid input account. Probably problem is a different currencies")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_INVALID_ACCOUNTS = 6003,

    /// <summary>
    /// Posting count must be more then one
    /// </summary>
    [TzDescription("Posting count must be more then one")]
    [TzLocalization(501055, "Posting count must be more then one")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_INVALID_POSTING_COUNT = 6004,
    SLIB_6004 = AT_INVALID_POSTING_COUNT,

    /// <summary>
    /// Posting amount equal zero
    /// </summary>
    [TzDescription("Posting amount equal zero")]
    [TzLocalization(501183, "Posting amount equal zero")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_POSTING_INVALID_AMOUNT = 6005,

    /// <summary>
    /// Account can't be linked to posting
    /// </summary>
    [TzDescription("Account can't be linked to posting")]
    [TzLocalization(501184, "Account can't be linked to posting")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_POSTING_LINK_ACCOUNT = 6006,
    SLIB_6006 = AT_POSTING_LINK_ACCOUNT,

    /// <summary>
    /// Cost center can't be linked to posting
    /// </summary>
    [TzLocalization(501185, "Cost center can't be linked to posting")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_POSTING_LINK_COSTCENTER= 6007,
    csmciInvalidCostCenteraFID = AT_POSTING_LINK_COSTCENTER,

    /// <summary>
    /// Can't link vat to posting
    /// </summary>
    [TzLocalization(501186, "Can't link vat to posting")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_POSTING_LINK_VAT = 6008,

    /// <summary>
    /// Can't link vat account to posting
    /// </summary>
    [TzLocalization(501187, "Can't link vat account to posting")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_POSTING_LINK_VAT_ACCOUNT = 6009,

    /// <summary>
    /// Transaction difference must be equal to zero
    /// </summary>
    [TzLocalization(501056, "Transaction difference must be equal to zero")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_INVALID_TRANSACTION_DIFFERENCE = 6010,

    /// <summary>
    /// Transaction have no postings
    /// </summary>
    [TzLocalization(501057, "Transaction have no postings")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_HAVE_NO_POSTINGS = 6011,
    TRANSACTION_CONTAINS_NO_POSTINGS = AT_TRANSACTION_HAVE_NO_POSTINGS,

    /// <summary>
    /// Can't save invoice transaction because there is no linked invoice
    /// </summary>
    [TzLocalization(501188, "Can't save invoice transaction because there is no linked invoice")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_WITHOUT_INVOICE = 6012,
    SLIB_6012 = AT_TRANSACTION_WITHOUT_INVOICE,
    SourceDocInvoiceIsEmpty = AT_TRANSACTION_WITHOUT_INVOICE,

    /// <summary>
    /// Can't save payment transaction because there is no linked payment
    /// </summary>
    [TzLocalization(501189, "Can't save payment transaction because there is no linked payment")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_WITHOUT_PAYMENT = 6013,

    /// <summary>
    /// Payment was not created for this transaction
    /// </summary>
    [TzLocalization(501190, "Payment was not created for this transaction")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_STORED_WITHOUT_PAYMENT = 6014,

    /// <summary>
    /// Can't save payment transaction because there is no linked payment run
    /// </summary>
    [TzLocalization(501191, "Can't save payment transaction because there is no linked payment run")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_WITHOUT_PAYMENT_RUN = 6015,

    /// <summary>
    /// Payment run was not created for this transaction
    /// </summary>
    [TzLocalization(501192, "Payment run was not created for this transaction")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_STORED_WITHOUT_PAYMENT_RUN = 6016,

    /// <summary>
    /// Can't save transaction out of fiscal years dates period
    /// </summary>
    [TzLocalization(501058, "Can't save transaction out of fiscal years dates period")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_CANT_SAVE_OUT_OF_PERIOD = 6017,
    PostingDateOutOfRange = AT_CANT_SAVE_OUT_OF_PERIOD,
    TransactionNewBadPostingDate = AT_CANT_SAVE_OUT_OF_PERIOD,

    /// <summary>
    /// Date is beyond the range Post From/Until
    /// </summary>
    [TzLocalization(501310, "Date is beyond the range Post From/Until")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_CANT_SAVE_BEYOUND_OF_POST_PERIOD = 6018,
    DateBeyondRange = AT_CANT_SAVE_BEYOUND_OF_POST_PERIOD,
    SLIB_6018 = AT_CANT_SAVE_BEYOUND_OF_POST_PERIOD,

    /// <summary>
    /// Can't delete. Please delete there postings first
    /// </summary>
    [TzLocalization(501017, "Can't delete. Please delete there postings first")]
    [TzErrorLevel(TzErrorLevel.Information)]
    DELETE_NOT_ALLOW_POSTINGS_EXIST = 6019,

    /// <summary>
    /// Wrong transaction type
    /// </summary>
    [TzLocalization(501193, "Wrong transaction type")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_WRONG_TRANSACTION_TYPE = 6020,
    SLIB_6020 = AT_WRONG_TRANSACTION_TYPE,

    /// <summary>
    /// Document date of transaction out of fiscal year date range. Create fiscal year please.
    /// </summary>
    [TzLocalization(501292, "Document date of transaction out of fiscal year date range. Create fiscal year please.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_DOCUMENT_DATE_OUT_OF_RANGE = 6021,
    ERROR_6021 = AT_DOCUMENT_DATE_OUT_OF_RANGE,
    ErrorDocDateOutOfRange = AT_DOCUMENT_DATE_OUT_OF_RANGE,
    INVALID_FISCALYEAR_TRANSDATE = AT_DOCUMENT_DATE_OUT_OF_RANGE,

    /// <summary>
    /// Can't reverse invisible posting
    /// </summary>
    [TzLocalization(501293, "Can't reverse invisible posting")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_CANT_REVERSE_INVISIBLE_POSTING = 6022,
    InvisiblePostingFound = AT_CANT_REVERSE_INVISIBLE_POSTING,

    /// <summary>
    /// Reversing error
    /// </summary>
    [TzLocalization(501294, "Reversing error")]
    [TzErrorLevel(TzErrorLevel.ErrorProtocol)]
    AT_REVERSE_ERROR = 6023,

    ///<summary>
    /// Exist invoice
    ///</summary>
    [TzLocalization(501194, "Exist invoice")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_EXIST_INVOICE= 6024,

    ///<summary>
    /// Wrong transaction
    ///</summary>
    [TzLocalization(501195, "Wrong transaction")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_WRONG= 6025,

    ///<summary>
    /// Problem with preprocess import transactions
    ///</summary>
    [TzLocalization(501196, "Problem with preprocess import transactions")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_PREIMPORT= 6026,

    ///<summary>
    /// Can't save postings without transaction
    ///</summary>
    [TzLocalization(501197, "Can't save postings without transaction")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_POSTING_WITHOUT_TRANSACTION= 6027,

    ///<summary>
    /// Can't save posting: VAT without account
    ///</summary>
    [TzLocalization(501198, "Can't save posting: VAT without account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_POSTING_VAT_WITHOUT_ACCOUNT= 6028,

    ///<summary>
    /// Can't save posting: linked invoice was not found
    ///</summary>
    [TzLocalization(501199, "Can't save posting: linked invoice was not found")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_POSTING_LINKED_INVOICE= 6029,

    ///<summary>
    /// Transaction allready linked to another invoice
    ///</summary>
    [TzLocalization(501343, "Transaction allready linked to another invoice")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_ALLREADY_LINKED_TO_ANOTHER_INVOICE= 6030,

    ///<summary>
    /// Please select transactions with same date
    ///</summary>
    [TzLocalization(501369, "Please select transactions with same date")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_REVERSE_DIFFERENT_DATES= 6031,
    PostingsNotOnSameDate = AT_REVERSE_DIFFERENT_DATES,
    ReverseDatesNotEqual = AT_REVERSE_DIFFERENT_DATES,

    ///<summary>
    /// Transaction has been ignored
    ///</summary>
    [TzLocalization(501370, "Transaction has been ignored")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_HAS_BEEN_IGNORED= 6032,
    Ignore = AT_TRANSACTION_HAS_BEEN_IGNORED,
    SLIB_6032 = AT_TRANSACTION_HAS_BEEN_IGNORED,

    ///<summary>
    /// Posting is linked to a wrong VAT account. Default VAT account has been set.
    ///</summary>
    [TzLocalization(501377, "Posting is linked to a wrong VAT account. Default VAT account has been set.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_POSTING_WRONG_VAT_ACCOUNT_LINK= 6033,

    ///<summary>
    /// Wrong Posting FCAmount was fixed
    ///</summary>
    [TzLocalization(501384, "Wrong Posting FCAmount was fixed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_POSTING_INVALID_FC_AMOUNT= 6034,

    ///<summary>
    /// Contra account can't be linked to posting
    ///</summary>
    [TzLocalization(501402, "Contra account can't be linked to posting")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_POSTING_LINK_CONTRA_ACCOUNT= 6035,

    ///<summary>
    /// Transaction with such docNum allready exists. New number assigned
    ///</summary>
    [TzLocalization(501409, "Transaction with such docNum allready exists. New number assigned")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_DOCNUM_CHANGED = 6036,
    SLIB_6036 = AT_TRANSACTION_DOCNUM_CHANGED,

    ///<summary>
    /// There are different account of VAT within group
    ///</summary>
    [TzLocalization(501439, "There are different account of VAT within group")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_VAT_GROUP_DIFF_ACCOUNT = 6037,

    ///<summary>
    /// Can't link backposting transaction to original transaction
    ///</summary>
    [TzLocalization(501457, "Can't link backposting transaction to original transaction")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_ORIGINAL_WRONG = 6038,
    InvalidSourceDoc = AT_TRANSACTION_ORIGINAL_WRONG,
    TransactionLinkInvalidTransactionFIDA = AT_TRANSACTION_ORIGINAL_WRONG,

    ///<summary>
    /// Can't link original transaction  to backposting transaction
    ///</summary>
    [TzLocalization(501458, "Can't link original transaction  to backposting transaction")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_LINKED_WRONG = 6039,
    TransactionLinkInvalidTransactionFIDB = AT_TRANSACTION_LINKED_WRONG,

    ///<summary>
    /// Can't clone transaction of this transaction type
    ///</summary>
    [TzLocalization(501460, "Can't clone transaction of this transaction type")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_CANT_CLONE_TYPE_WRONG = 6040,
    errWrongTransactionType = AT_TRANSACTION_CANT_CLONE_TYPE_WRONG,

    ///<summary>
    /// Datatable Transaction does not contain column 'docDate'
    ///</summary>
    [TzLocalization(501468, "Datatable Transaction does not contain column 'docDate'")]
    [TzErrorLevel(TzErrorLevel.Information)]
    TRANSACTION_FIELD_NOT_EXIST_DOCDATE = 6041,

    ///<summary>
    /// Datatable Transaction does not contain column 'transactionTypeFID'
    ///</summary>
    [TzLocalization(501469, "Datatable Transaction does not contain column 'transactionTypeFID'")]
    [TzErrorLevel(TzErrorLevel.Information)]
    TRANSACTION_FIELD_NOT_EXIST_TYPE = 6042,

    ///<summary>
    ///There is no group with such code in report
    ///</summary>
    [TzLocalization(501482, "There is no group with such code in report")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_VAT_GROUP_REPORT_NO_SUCH_CODE = 6043,

    ///<summary>
    ///Can't create transaction by VAT report. There is no posting
    ///</summary>
    [TzLocalization(501483, "Can't create transaction by VAT report. There is no posting")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_BY_REPORT_NO_POSTINGS = 6044,
    NoAmountToPost = AT_TRANSACTION_BY_REPORT_NO_POSTINGS,

    ///<summary>
    ///Document date is not within current VAT Period.
    ///</summary>
    [TzLocalization(501489, "Document date is not within current VAT Period.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_CURRENT_VAT_PERIOD_NOT_FIT = 6045,

    ///<summary>
    /// Is not allowed to enter a lower number then the start number
    ///</summary>
    [TzLocalization(501490, "Is not allowed to enter a lower number then the start number")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_DOCNUM_LESS_STARTNUM = 6046,
    ERROR_6046 = AT_TRANSACTION_DOCNUM_LESS_STARTNUM,
    PastDocNumber = AT_TRANSACTION_DOCNUM_LESS_STARTNUM,

    ///<summary>
    /// Transaction with such docNum allready exists.
    ///</summary>
    [TzLocalization(501495, "Transaction with such docNum allready exists.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_DOCNUM_EXIST = 6047,
    SLIB_6047 = AT_TRANSACTION_DOCNUM_EXIST,

    ///<summary>
    /// Importer error. Number range not found
    ///</summary>
    [TzLocalization(501502, "Importer error. Number range not found")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_IMPORTER_NUMBERS_IS_NULL = 6048,
    SLIB_6048 = AT_IMPORTER_NUMBERS_IS_NULL,

    ///<summary>
    /// Can't post on inactive account
    ///</summary>
    [TzLocalization(501510, "Can't post on inactive account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_POSTING_ON_INACTIV_ACCOUNT = 6049,

    ///<summary>
    /// Fiscal Year cannot be linked to Balance sheet column
    ///</summary>
    [TzLocalization(501514, "Fiscal Year cannot be linked to Balance sheet column")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_BALANCE_SHEET_LINK_FISCAL_YEAR = 6050,

    ///<summary>
    /// Budget cannot be linked to Balance sheet column
    ///</summary>
    [TzLocalization(501515, "Budget cannot be linked to Balance sheet column")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_BALANCE_SHEET_LINK_BUDGET = 6051,

    /// <summary>
    /// Date off the selected Fiscal Year
    /// </summary>
    [TzLocalization(501311, "Date off the selected Fiscal Year")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_DOCUMENT_DATE_OFF_SELECTED_FY = 6052,

    /// <summary>
    /// Cost center/Project Posting should link to same account as main posting
    /// </summary>
    [TzLocalization(501557, "Cost center/Project Posting should link to same account as main posting")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_POSTING_COST_CENTER_POSTING_WRONG_ACCOUNT_ID = 6053,

    /// <summary>
    /// Cost center/Project Posting should have main posting
    /// </summary>
    [TzLocalization(501558, "Cost center/Project Posting should have main posting")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_POSTING_COST_CENTER_POSTING_COULDNT_BE_FIRST = 6054,

    /// <summary>
    /// Cost center/Project posting amount can't exceed main posting amount
    /// </summary>
    [TzLocalization(501578, "Cost center/Project posting amount can't exceed main posting amount")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_POSTING_COST_CENTER_EXCEED_AMOUNT = 6055,
    CostCenterAmountExceeded = AT_POSTING_COST_CENTER_EXCEED_AMOUNT,

    /// <summary>
    /// Cost center/Project posting should have a link to cost center or project
    /// </summary>
    [TzLocalization(501579, "Cost center/Project posting should have a link to cost center or project")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_POSTING_COST_CENTER_POSTING_HAS_NO_COST_CENTER = 6056,
    NoCostCenter = AT_POSTING_COST_CENTER_POSTING_HAS_NO_COST_CENTER,

    /// <summary>
    /// Document already deleted
    /// </summary>
    [TzLocalization(501587, "Document already deleted")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_DOCUMENT_ALREADY_DELETED = 6057,

    /// <summary>
    /// Can't save posting with zero amounts. Removed from transaction.
    /// </summary>
    [TzLocalization(501609, "Can't save posting with zero amounts. Removed from transaction.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_POSTING_ZERO_REMOVED = 6058,

    /// <summary>
    /// Can't save posting on invoice account when posting is not first. Collected with first posting
    /// </summary>
    [TzLocalization(501610, "Can't save posting on invoice account when posting is not first. Collected with first posting")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_POSTING_INVOICE_COLLECTED = 6059,

    /// <summary>
    /// There is a VAT amount but no VAT. The VAT amounts was combined with net amount.
    /// </summary>
    [TzLocalization(501611, "There is a VAT amount but no VAT. The VAT amounts was combined with net amount.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_POSTING_VAT_MISSING = 6060,
    D_MISSING_VAT = AT_POSTING_VAT_MISSING,

    /// <summary>
    /// Can't edit backposting transaction
    /// </summary>
    [TzLocalization(501613, "Can't edit backposting transaction")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_CANT_EDIT_LINKED_TRANSACTION = 6061,
    IsLinkedTransaction = AT_CANT_EDIT_LINKED_TRANSACTION,

    /// <summary>
    /// Can't edit origin transaction
    /// </summary>
    [TzLocalization(501614, "Can't edit origin transaction")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_CANT_EDIT_ORIGIN_TRANSACTION = 6062,
    TransactionLink = AT_CANT_EDIT_ORIGIN_TRANSACTION,

    /// <summary>
    /// There is a document linked to transaction. Do you want to remove it?
    /// </summary>
    [TzLocalization(501616, "There is a document linked to transaction. Do you want to remove it?")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_CANT_DELETE_WITH_LINKED_DOCUMENT = 6063,
    TransactionIsLinkedToDocument = AT_CANT_DELETE_WITH_LINKED_DOCUMENT,
    TransactionLinkedWithDocument = AT_CANT_DELETE_WITH_LINKED_DOCUMENT,

    /// <summary>
    /// Transaction docNum duplicated
    /// </summary>
    [TzLocalization(501645, "Transaction docNum duplicated")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_DOCNUM_DUPLICATED = 6064,

    /// <summary>
    /// Can't remove transaction because there is linked backpostings. Remove backpostings first
    /// </summary>
    [TzLocalization(501646, "Can't remove transaction because there is linked backpostings. Remove backpostings first")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_DELETE_ORIGINAL = 6065,
    CannotDeleteBackPosting = AT_TRANSACTION_DELETE_ORIGINAL,
    LinkedTransactionExists = AT_TRANSACTION_DELETE_ORIGINAL,

    /// <summary>
    /// Payment transaction has wrong posting type. Changed to payment posting type
    /// </summary>
    [TzLocalization(501652, "Payment transaction has wrong posting type. Changed to payment posting type")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_PAYMENT_FIX_POSTING_TYPE = 6066,

    /// <summary>
    /// Can't save bank link. There is no corresponding transaction or postings
    /// </summary>
    [TzLocalization(501679, "Can't save bank link. There is no corresponding transaction or postings")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_BANK_LINK_NO_LINKED_ITEM = 6067,

    /// <summary>
    /// Can't modify deleted transaction
    /// </summary>
    [TzLocalization(501680, "Can't modify deleted transaction")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_CANT_MODIFY_DELETED = 6068,
    SLIB_6068 = AT_TRANSACTION_CANT_MODIFY_DELETED,

    /// <summary>
    /// No direct bookings allowed on this account. Uncheck option in Account Settings, if bookings required
    /// </summary>
    [TzLocalization(501722, "No direct bookings allowed on this account. Uncheck option in Account Settings, if bookings required")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_NO_DIRECT_POSTING = 6069,

    /// <summary>
    /// Can't save bank link. The bank entry ID is empty
    /// </summary>
    [TzLocalization(501730, "Can't save bank link. The bank entry ID is empty")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_BANK_LINK_NO_ENPTY_LINK = 6070,

    /// <summary>
    /// Some invoices are allready in payment
    /// </summary>
    [TzLocalization(501761, "Some invoices are allready in payment")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_TRANSACTION_VALUATION_IN_PAYMENT = 6071,
    IllegalValuation = AT_TRANSACTION_VALUATION_IN_PAYMENT,

    /// <summary>
    /// There is only one posting after invoice postings were collected
    /// </summary>
    [TzLocalization(501762, "There is only one posting after invoice postings were collected")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_INVOICE_POSTING_COLLECTED = 6072,

    /// <summary>
    /// Invalid exchange rate. It must more than zero
    /// </summary>
    [TzLocalization("Invalid exchange rate. It must more than zero")]
    [TzErrorLevel(TzErrorLevel.Information)]
    AT_POSTING_INVALID_EXCHANGE_RATE = 6073,

    ///<summary>
    /// Invoice not found
    ///</summary>
    [TzLocalization(501295, "Invoice not found")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_NOT_FOUND = 6201,
    ErrorPaymentInvoiceDoesNotExist = INVOICE_NOT_FOUND,
    InvoiceNotFound = INVOICE_NOT_FOUND,
    NoInvoiceFound = INVOICE_NOT_FOUND,
    PreferedInvoiceNotFound = INVOICE_NOT_FOUND,
    e_6045_INVOICE_CANNOT_BE_FOUND = INVOICE_NOT_FOUND,
    errNotFound = INVOICE_NOT_FOUND,

    ///<summary>
    /// Invoice found more then one
    ///</summary>
    [TzLocalization(501296, "Invoice found more then one")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_FOUND_MORE_ONE = 6202,
    MultipleInvoicesFound = INVOICE_FOUND_MORE_ONE,

    /// <summary>
    /// Can't delete invoice(s) because it's allready payed
    /// </summary>
    [TzLocalization(501060, "Can't delete invoice(s) because it's allready payed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_USED_IN_PAYMENT = 6203,

    /// <summary>
    /// Can't save invoice with wrong transaction
    /// </summary>
    [TzLocalization(501200, "Can't save invoice with wrong transaction")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_WITH_WRONG_TRANSACTION = 6204,

    /// <summary>
    /// Can't save invoice without transaction
    /// </summary>
    [TzLocalization(501201, "Can't save invoice without transaction")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_WITHOUT_TRANSACTION = 6205,

    /// <summary>
    /// Invoice with wrong person role
    /// </summary>
    [TzLocalization(501202, "Invoice with wrong person role")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_WITH_WRONG_PERSON_ROLE = 6206,
    PersonNotSupportedRole = INVOICE_WITH_WRONG_PERSON_ROLE,
    TransactionInvalidPaymentPartnerPersonType = INVOICE_WITH_WRONG_PERSON_ROLE,

    /// <summary>
    /// Can't link party to invoice
    /// </summary>
    [TzLocalization(501203, "Can't link party to invoice")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_LINK_PARTY = 6207,
    SLIB_6207 = INVOICE_LINK_PARTY,

    /// <summary>
    /// Can't link payMethod to invoice
    /// </summary>
    [TzLocalization(501204, "Can't link payMethod to invoice")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_LINK_PAYMETHOD= 6208,

    /// <summary>
    /// Can't link payTerm to invoice
    /// </summary>
    [TzLocalization(501205, "Can't link payTerm to invoice")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_LINK_PAYTERM= 6209,
    TransactionInvalidPaymentTerm = INVOICE_LINK_PAYTERM,

    /// <summary>
    /// Can't link VAT to invoice
    /// </summary>
    [TzLocalization(501206, "Can't link VAT to invoice")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_LINK_VAT= 6210,
    TransactionInvalidVatCode = INVOICE_LINK_VAT,

    /// <summary>
    /// Can't delete invoice transaction. You must delete the invoice
    /// </summary>
    [TzLocalization(501207, "Can't delete invoice transaction. You must delete the invoice")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_CANT_DELETE_FROM_GL = 6211,
    ZVW_InvoiceExists = INVOICE_CANT_DELETE_FROM_GL,

    /// <summary>
    /// Can't save invoice out of invoice date period
    /// </summary>
    [TzLocalization(501263, "Can't save invoice out of invoice date period")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_CANT_SAVE_OUT_OF_PERIOD = 6212,

    /// <summary>
    /// Wrong invoice kind - neither sales nor purchase
    /// </summary>
    [TzLocalization(501297, "Wrong invoice kind - neither sales nor purchase")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_WRONG_PERSON_ROLE = 6213,
    TransactionInvalidPersonRole = INVOICE_WRONG_PERSON_ROLE,

    /// <summary>
    /// Wrong party. There is no debtor
    /// </summary>
    [TzLocalization(501298, "Wrong party. There is no debtor")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_WRONG_DEBTOR = 6214,
    TransactionInvalidPaymentPartnerDebitor = INVOICE_WRONG_DEBTOR,

    /// <summary>
    /// Wrong party. There is no creditor
    /// </summary>
    [TzLocalization(501299, "Wrong party. There is no creditor")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_WRONG_CREDITOR = 6215,
    TransactionInvalidPaymentPartnerCreditor = INVOICE_WRONG_CREDITOR,

    ///<summary>
    /// Invoice allready linked to another transaction
    ///</summary>
    [TzLocalization(501344, "Invoice allready linked to another transaction")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_ALLREADY_LINKED_TO_ANOTHER_TRANSACTION= 6217,

    ///<summary>
    /// Can't link PayMethod to Invoice. Invoice PayMethod not exist. Default PayMethod was set
    ///</summary>
    [TzLocalization(501345, "Can't link PayMethod to Invoice. Invoice PayMethod not exist. Default PayMethod was set")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_LINK_PAYMETHOD_NOT_EXIST_SET_DEFAULT= 6218,

    ///<summary>
    /// Can't link PayMethod to Invoice. Invoice PayMethod.partyFID not equal to Invoice.partyFID. Default PayMethod was set
    ///</summary>
    [TzLocalization(501346, "Can't link PayMethod to Invoice. Invoice PayMethod.partyFID not equal to Invoice.partyFID. Default PayMethod was set")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_LINK_PAYMETHOD_WRONG_PARTY_SET_DEFAULT= 6219,

    ///<summary>
    /// Several postings linked to invoice account was collected to one
    ///</summary>
    [TzLocalization(501391, "Several postings linked to invoice account was collected to one")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_COLLECT_POSTINGS= 6220,

    ///<summary>
    /// Invoice data values fixed according to invoice posting
    ///</summary>
    [TzLocalization(501392, "Invoice data values fixed according to invoice posting")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_VALUES_FIXED= 6221,

    ///<summary>
    /// Can't delete invoice with a date beyond Post from/Post until
    ///</summary>
    [TzLocalization(501413, "Can't delete invoice with a date beyond Post from/Post until")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_CANT_DELETE_BEYOND_POST_FY= 6222,

    ///<summary>
    /// Invoice with current freeInvoiceNum allready exists
    ///</summary>
    [TzLocalization(501440, "Invoice with current freeInvoiceNum allready exists")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_DUPPLICATE_FREE_INVOICE_NUM= 6223,

    ///<summary>
    /// Datatable Invoice does not contain column 'invoiceDate'
    ///</summary>
    [TzLocalization(501470, "Datatable Invoice does not contain column 'invoiceDate'")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_FIELD_NOT_EXIST_INVOICEDATE= 6224,

    ///<summary>
    /// Payslip code linked to a different party
    ///</summary>
    [TzLocalization(501505, "Payslip code linked to a different party")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_PAYSLIP_DIFFERENT_PARTY= 6225,

    ///<summary>
    /// Invoice date not equal to Transaction date. Invoice date fixed.
    ///</summary>
    [TzLocalization(501511, "Invoice date not equal to Transaction date. Invoice date fixed.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_DATE_DOC_DATE_DIFFERENT_FIXED= 6226,

    ///<summary>
    /// Invoice date and document date must be within the same FiscalYear
    ///</summary>
    [TzLocalization(501539, "Invoice date and document date must be within the same FiscalYear")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_DATE_DOC_DATE_DIFF_FY= 6227,
    TransactionRelatedFiscalYearNotEqual = INVOICE_DATE_DOC_DATE_DIFF_FY,

    ///<summary>
    /// Invoice date and document date must be within the same FiscalYear. Invoice date fixed.
    ///</summary>
    [TzLocalization(501540, "Invoice date and document date must be within the same FiscalYear. Invoice date fixed.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_DATE_DOC_DATE_DIFF_FY_FIXED= 6228,

    ///<summary>
    /// Invoice not imported. Unknown problem
    ///</summary>
    [TzLocalization(501545, "Invoice not imported. Unknown problem")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_NOT_IMPORTED= 6229,

    ///<summary>
    /// Can't link PayMethod to Invoice. Invoice PayMethod.partyFID not equal to Invoice.partyFID
    ///</summary>
    [TzLocalization(501559, "Can't link PayMethod to Invoice. Invoice PayMethod.partyFID not equal to Invoice.partyFID")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_LINK_PAYMETHOD_WRONG_PARTY= 6230,
    TransactionPaymethodIgnoredPartyFid = INVOICE_LINK_PAYMETHOD_WRONG_PARTY,

    ///<summary>
    /// Can't link PayMethod to Invoice. Invoice PayMethod.partyFID not equal to Invoice.partyFID. Fixed
    ///</summary>
    [TzLocalization(501560, "Can't link PayMethod to Invoice. Invoice PayMethod.partyFID not equal to Invoice.partyFID. Fixed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_LINK_PAYMETHOD_WRONG_PARTY_FIXED= 6231,
    TransactionPaymethodReplacementUsedPartyFidMatch = INVOICE_LINK_PAYMETHOD_WRONG_PARTY_FIXED,

    ///<summary>
    /// Can't link PayMethod to Invoice. Invoice person role not equal to PayMethod.person role
    ///</summary>
    [TzLocalization(501561, "Can't link PayMethod to Invoice. Invoice person role not equal to PayMethod.person role")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_LINK_PAYMETHOD_WRONG_PERSON_ROLE= 6232,

    ///<summary>
    /// Can't link PayMethod to Invoice. Invoice person role not equal to PayMethod.person role. Fixed
    ///</summary>
    [TzLocalization(501562, "Can't link PayMethod to Invoice. Invoice person role not equal to PayMethod.person role. Fixed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_LINK_PAYMETHOD_WRONG_PERSON_ROLE_FIXED= 6233,
    TransactionPaymethodReplacementUsedBuyerSellerMatch = INVOICE_LINK_PAYMETHOD_WRONG_PERSON_ROLE_FIXED,

    ///<summary>
    /// Can't link PayMethod to Invoice. Wrong PayMethod or PayMethod not exist
    ///</summary>
    [TzLocalization(501563, "Can't link PayMethod to Invoice. Wrong PayMethod or PayMethod not exist")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_LINK_PAYMETHOD_WRONG_PAYMETHOD= 6234,
    PayMethodNotFound = INVOICE_LINK_PAYMETHOD_WRONG_PAYMETHOD,
    TransactionPaymethodNotFound = INVOICE_LINK_PAYMETHOD_WRONG_PAYMETHOD,

    ///<summary>
    /// Can't link PayMethod to Invoice. Wrong PayMethod or PayMethod not exist. Fixed
    ///</summary>
    [TzLocalization(501564, "Can't link PayMethod to Invoice. Wrong PayMethod or PayMethod not exist. Fixed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_LINK_PAYMETHOD_WRONG_PAYMETHOD_FIXED= 6235,

    ///<summary>
    /// Can't link PayMethod to Invoice. Invoice accountFID not equal to PayMethod.accountFID
    ///</summary>
    [TzLocalization(501565, "Can't link PayMethod to Invoice. Invoice accountFID not equal to PayMethod.accountFID")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_LINK_PAYMETHOD_WRONG_ACCOUNT= 6236,

    ///<summary>
    /// Can't link PayMethod to Invoice. Invoice accountFID not equal to PayMethod.accountFID. Fixed
    ///</summary>
    [TzLocalization(501566, "Can't link PayMethod to Invoice. Invoice accountFID not equal to PayMethod.accountFID. Fixed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_LINK_PAYMETHOD_WRONG_ACCOUNT_FIXED= 6237,
    TransactionPaymethodReplacementUsedAccountMatch = INVOICE_LINK_PAYMETHOD_WRONG_ACCOUNT_FIXED,

    ///<summary>
    /// Can't link payment account to invoice
    ///</summary>
    [TzLocalization(501568, "Can't link payment account to invoice")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_LINK_PAYMENT_ACCOUNT= 6238,

    ///<summary>
    ///Can't save invoice. First invoice posting can't linked to VAT
    ///</summary>
    [TzLocalization(501569, "Can't save invoice. First invoice posting can't linked to VAT")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_POSTING_REFERENCE_VAT = 6239,

    ///<summary>
    ///First invoice posting linked to VAT. VAT reference removed.
    ///</summary>
    [TzLocalization(501570, "First invoice posting linked to VAT. VAT reference removed.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_POSTING_REFERENCE_VAT_REMOVED = 6240,

    ///<summary>
    ///Invoice free number duplication
    ///</summary>
    [TzLocalization(501571, "Invoice free number duplication")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_FREENUM_DUPLICATION= 6241,

    ///<summary>
    ///Can't make free numbers incrementical - there are duplications
    ///</summary>
    [TzLocalization(501572, "Can't make free numbers incrementical - there are duplications")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_FREENUM_DUPLICATION_PROTOCOL= 6242,

    ///<summary>
    ///Transaction linked to deleted invoice
    ///</summary>
    [TzLocalization(506433, "Transaction linked to deleted invoice")]
    [TzErrorLevel(TzErrorLevel.Information)]
    TRANSACTION_LINKED_TO_DELETED_INVOICE= 6243,
    TransactionIsDeleted = TRANSACTION_LINKED_TO_DELETED_INVOICE,

    ///<summary>
    ///Transaction linked to deleted invoice. Relinked to normal invoice
    ///</summary>
    [TzLocalization(506434, "Transaction linked to deleted invoice. Relinked to normal invoice")]
    [TzErrorLevel(TzErrorLevel.Information)]
    TRANSACTION_LINKED_TO_DELETED_INVOICE_RELINK_TO_NORMAL= 6244,
    TransactionNewFoundDeletedInvoice = TRANSACTION_LINKED_TO_DELETED_INVOICE_RELINK_TO_NORMAL,

    ///<summary>
    ///Transaction linked to deleted invoice. Relinked to restored invoice
    ///</summary>
    [TzLocalization(506435, "Transaction linked to deleted invoice. Relinked to restored invoice")]
    [TzErrorLevel(TzErrorLevel.Information)]
    TRANSACTION_LINKED_TO_DELETED_INVOICE_RESTORE= 6245,
    SLIB_6245 = TRANSACTION_LINKED_TO_DELETED_INVOICE_RESTORE,

    ///<summary>
    /// Invoice linked to deleted transaction
    ///</summary>
    [TzLocalization(506436, "Invoice linked to deleted transaction")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_LINKED_TO_DELETED_TRANSACTION= 6246,
    SLIB_6246 = INVOICE_LINKED_TO_DELETED_TRANSACTION,


    /// <summary>
    /// Invoice with such invoiceNum allready exists. New number assigned
    /// </summary>
    [TzLocalization(501601, "Invoice with such invoiceNum allready exists. New number assigned")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_INVOICENUM_CHANGED = 6247,
    TransactionInvoiceNumberChanged = INVOICE_INVOICENUM_CHANGED,

    /// <summary>
    /// Can't link PayMethod to Invoice. Wrong PayMethod or PayMethod not exist. Default was created
    /// </summary>
    [TzLocalization(501608, "Can't link PayMethod to Invoice. Wrong PayMethod or PayMethod not exist. Default was created")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_LINK_PAYMETHOD_WRONG_PAYMETHOD_CREATE_DEFAULT = 6248,
    TransactionPaymethodCreated = INVOICE_LINK_PAYMETHOD_WRONG_PAYMETHOD_CREATE_DEFAULT,

    /// <summary>
    /// Invoice linked to deleted transaction. Relinked to restored transaction
    /// </summary>
    [TzLocalization(501643, "Invoice linked to deleted transaction. Relinked to restored transaction")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_LINKED_TO_DELETED_TRANSACTION_RESTORE = 6249,
    SLIB_6249 = INVOICE_LINKED_TO_DELETED_TRANSACTION_RESTORE,

    /// <summary>
    ///  The first posting of Invoice is wrong. Fixed
    /// </summary>
    [TzLocalization(501647, "The first posting of Invoice is wrong. Fixed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_WRONG_FIRST_POSTING_FIXED = 6250,
    SLIB_6250 = INVOICE_WRONG_FIRST_POSTING_FIXED,


    /// <summary>
    ///  The first posting of Invoice is wrong. Please fix it manually
    /// </summary>
    [TzLocalization(501648, "The first posting of Invoice is wrong. Please fix it manually")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_WRONG_FIRST_POSTING= 6251,
    SLIB_6251 = INVOICE_WRONG_FIRST_POSTING,

    /// <summary>
    ///  Can't modify deleted invoice
    /// </summary>
    [TzLocalization(501681, "Can't modify deleted invoice")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_CANT_MODIFY_DELETED= 6252,
    InvoiceAlreadyDeleted = INVOICE_CANT_MODIFY_DELETED,

    /// <summary>
    ///  Invoice is not paid
    /// </summary>
    [TzLocalization(501741, "Invoice is not paid")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_NOT_PAID= 6253,

    
    /// <summary>
    ///  Can't delete invoice. An automatic transaction exists for this invoice
    /// </summary>
    [TzLocalization(501753, "Can't delete invoice. An automatic transaction exists for this invoice")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_CANT_DELETE_RECURRENT_EXISTS = 6254,

    /// <summary>
    ///  Can't edit invoice. This invoice is linked to an automatic transaction
    /// </summary>
    [TzLocalization(501754, "Can't edit invoice. This invoice is linked to an automatic transaction")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_CANT_EDIT_RECURRENT_EXISTS = 6255,
    RecurrentTransactionIsActive = INVOICE_CANT_EDIT_RECURRENT_EXISTS,
        
    /// <summary>
    ///  Changes can't be applied to a linked automatic transaction, which already has been generated. Please delete the generated transaction prior to adjustments on the invoice.
    /// </summary>
    [TzLocalization(501755, "Changes can't be applied to a linked automatic transaction, which already has been generated. Please delete the generated transaction prior to adjustments on the invoice.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_CANT_EDIT_RECURRENT_GENERATED = 6256,

    /// <summary>
    /// Automatic transaction already exists
    /// </summary>
    [TzLocalization(501763, "Automatic transaction already exists")]
    [TzErrorLevel(TzErrorLevel.Information)]
    INVOICE_RECURRENT_ALLREADY_EXISTS = 6257,

    /// <summary>
    /// Can't find payment account. Probably you must set internal bank account in pay method
    /// </summary>
    [TzLocalization(501063, "Can't find payment account. Probably you must set internal bank account in pay method")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_INVALID_ACCOUNT = 6401,
    paymentAccountFIDInvalid = PAYMENT_INVALID_ACCOUNT,

    /// <summary>
    /// Invalid input payment amount
    /// </summary>
    [TzLocalization(501064, "Invalid input payment amount")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_INVALID_PAYMENT_AMOUNT = 6402,

    /// <summary>
    /// Invalid difference account. Please set difference account for this currency
    /// </summary>
    [TzLocalization(501065, "Invalid difference account. Please set difference account for this currency")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_INVALID_DIFEERENCE_ACCOUNT = 6403,
    paymentPostingCurRateAccInvalid = PAYMENT_INVALID_DIFEERENCE_ACCOUNT,

    /// <summary>
    /// Invalid payment type
    /// </summary>
    [TzLocalization(501066, "Invalid payment type")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_INVALID_PAYMENT_TYPE = 6404,
    ceWrongPaymentType = PAYMENT_INVALID_PAYMENT_TYPE,

    /// <summary>
    /// Invalid payment bank
    /// </summary>
    [TzLocalization(501067, "Invalid payment bank")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_INVALID_BANK = 6405,
    paymentBankFIDInvalid = PAYMENT_INVALID_BANK,

    /// <summary>
    /// Can't pay in foreign currency with this payment type
    /// </summary>
    [TzLocalization(501068, "Can't pay in foreign currency with this payment type")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_CANT_PAY_IN_FC = 6406,

    /// <summary>
    /// For such payment type invoice must be in foreign currency
    /// </summary>
    [TzLocalization(501069, "For such payment type invoice must be in foreign currency")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_CANT_PAY_IN_KC = 6407,

    /// <summary>
    /// You must set discount account first
    /// </summary>
    [TzLocalization(501070, "You must set discount account first")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_INVALID_DISCOUNT_ACCOUNT = 6408,
    IDS_M_JE_DEB_DISCOUNT = PAYMENT_INVALID_DISCOUNT_ACCOUNT,
    InconsistentBalanceDiskontAccount = PAYMENT_INVALID_DISCOUNT_ACCOUNT,

    /// <summary>
    /// You must set write off account first
    /// </summary>
    [TzLocalization(501071, "You must set write off account first")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_INVALID_WRITE_OFF_ACCOUNT = 6409,
    IDS_M_JE_DEB_WRITE_OFF = PAYMENT_INVALID_WRITE_OFF_ACCOUNT,
    InconsistentBalanceWriteOffAccount = PAYMENT_INVALID_WRITE_OFF_ACCOUNT,

    /// <summary>
    /// You must set fee account first
    /// </summary>
    [TzLocalization(501072, "You must set fee account first")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_INVALID_FEE_ACCOUNT = 6410,
    IDS_M_JE_DEB_FEE = PAYMENT_INVALID_FEE_ACCOUNT,
    paymentBankFeeAccFIDInvalid = PAYMENT_INVALID_FEE_ACCOUNT,

    /// <summary>
    /// Invoice currency not exist, please set valid currency for invoice
    /// </summary>
    [TzLocalization(501073, "Invoice currency not exist, please set valid currency for invoice")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_INVALID_INVOICE_CURRENCY = 6411,
    CurrencyIDNotFound = PAYMENT_INVALID_INVOICE_CURRENCY,
    invalidInvoiceCurrency = PAYMENT_INVALID_INVOICE_CURRENCY,

    /// <summary>
    /// Invalid ESR file
    /// </summary>
    [TzLocalization(501074, "Invalid ESR file")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_INVALID_ESR_FILE = 6412,

    /// <summary>
    /// Invalid amount in ESR file
    /// </summary>
    [TzLocalization(501075, "Invalid amount in ESR file")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_INVALID_ESR_TOTAL_AMOUNT= 6413,

    /// <summary>
    /// Can't link party to payment
    /// </summary>
    [TzLocalization(501208, "Can't link party to payment")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_LINK_PARTY = 6414,

    /// <summary>
    /// Can't link account to payment
    /// </summary>
    [TzLocalization(501209, "Can't link account to payment")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_LINK_ACCOUNT = 6415,

    /// <summary>
    /// Can't link currency to payment
    /// </summary>
    [TzLocalization(501210, "Can't link currency to payment")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_LINK_CURRENCY = 6416,
    invalidCurrencyFID = PAYMENT_LINK_CURRENCY,

    /// <summary>
    /// Can't save payment without transaction
    /// </summary>
    [TzLocalization(501211, "Can't save payment without transaction")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_WITHOUT_TRANSACTION = 6417,

    /// <summary>
    /// Can't save payment run without transaction
    /// </summary>
    [TzLocalization(501212, "Can't save payment run without transaction")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_RUN_WITHOUT_TRANSACTION = 6418,

    /// <summary>
    /// Can't link bank account to payment run
    /// </summary>
    [TzLocalization(501213, "Can't link bank account to payment run")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_RUN_LINK_BANK_ACCOUNT= 6419,

    /// <summary>
    /// Payment run should be posted on money account
    /// </summary>
    [TzLocalization(501214, "Payment run should be posted on money account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_RUN_LINK_NOT_MONEY_ACCOUNT = 6420,

    /// <summary>
    /// Can't pay foreign currency invoice on another foreign currency. Please select another payment currency
    /// </summary>
    [TzLocalization(501264, "Can't pay foreign currency invoice on another foreign currency. Please select another payment currency")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_CANT_PAY_FC_ON_ANOTHER_FC = 6421,

    /// <summary>
    /// Invoice list is invalid or empty
    /// </summary>
    [TzLocalization(501362, "Invoice list is invalid or empty")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_INVALID_INVOICE_LIST = 6422,
    BankPaymentMissingInvoices = PAYMENT_INVALID_INVOICE_LIST,

    /// <summary>
    /// Invoice with manual payment type cannot be paid
    /// </summary>
    [TzLocalization(501363, "Invoice with manual payment type cannot be paid")]
    [TzErrorLevel(TzErrorLevel.ErrorProtocol)]
    PAYMENT_INVALID_INVOICE_PAY_TYPE = 6423,

    /// <summary>
    /// Wrong payment kind - neither sales nor purchase
    /// </summary>
    [TzLocalization(501378, "Wrong payment kind - neither sales nor purchase")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_WRONG_PERSON_ROLE = 6424,
    E_PAYMENTORDER_TYPE_ROLE = PAYMENT_WRONG_PERSON_ROLE,
    UnsupportedPersonRoleType = PAYMENT_WRONG_PERSON_ROLE,

    ///<summary>
    /// Invalid Bank Account type
    ///</summary>
    [TzLocalization(501441, "Invalid Bank Account type")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_INVALID_BANK_ACCOUNT_TPE= 6425,
    ceInvalidOrderSettings_CannotUseBankAccountAsDataMedia = PAYMENT_ORDER_INVALID_BANK_ACCOUNT_TPE,


    /// <summary>
    /// Invoice already in payment
    /// </summary>
    [TzLocalization(501496, "Invoice already in payment")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_INVOICE_ALREDY_IN_PAYMENT = 6426,
    PaymentInvoiceIsAlreadyLocked = PAYMENT_INVOICE_ALREDY_IN_PAYMENT,
    RC_APIDATA_INVOICE_ALREADY_IN_PAYMENT = PAYMENT_INVOICE_ALREDY_IN_PAYMENT,

    /// <summary>
    /// Invoice party is different to payment
    /// </summary>
    [TzLocalization(501497, "Invoice party is different to payment")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_INVOICE_PARTY_INVALID = 6427,
    RC_APIDATA_DIFF_VENDOR = PAYMENT_INVOICE_PARTY_INVALID,

    /// <summary>
    /// Invoice person role is different to payment
    /// </summary>
    [TzLocalization(501498, "Invoice person role is different to payment")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_INVOICE_PERSON_ROLE_INVALID = 6428,

    ///<summary>
    /// Can't delete payment run transaction. You must delete it from payment run
    ///</summary>
    [TzLocalization(501580, "Can't delete payment run transaction. You must delete it from payment run")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_RUN_CANT_DELETE_FROM_GL = 6429,
    ZVW_PaymentRunTransactionNotDeletable = PAYMENT_RUN_CANT_DELETE_FROM_GL,

    ///<summary>
    /// Can't delete ESR payment transaction. You must delete it from ESR payment
    ///</summary>
    [TzLocalization(501581, "Can't delete ESR payment transaction. You must delete it from ESR payment")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ESR_CANT_DELETE_FROM_GL = 6430,
    ZVW_ImportedPaymentNotDeletable = PAYMENT_ESR_CANT_DELETE_FROM_GL,

    ///<summary>
    ///Deleted invoice can not be paid
    ///</summary>
    [TzLocalization(501653, "Deleted invoice can not be paid")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_RUN_DELETED_INVOICE = 6431,
    InvoiceIsDeleted = PAYMENT_RUN_DELETED_INVOICE,

    ///<summary>
    ///Invalid invoice currency
    ///</summary>
    [TzLocalization(501746, "Invalid invoice currency")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_DEBTOR_INVALID_INVOICE_CURRENCY= 6432,

    ///<summary>
    ///Invalid bank account currency
    ///</summary>
    [TzLocalization(501747, "Invalid bank account currency")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_DEBTOR_INVALID_BA_CURRENCY= 6433,
    TPE_POSTFINANCE_PAYMENT_CURRENCY_MISMATCH_BA_EUR = PAYMENT_ORDER_DEBTOR_INVALID_BA_CURRENCY,


    ///<summary>
    ///Payment not found
    ///</summary>
    [TzLocalization("Payment not found")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_NOT_FOUND = 6434,
    PaymentNotFound = PAYMENT_NOT_FOUND,
    csTransNotFoundPayment = PAYMENT_NOT_FOUND,

    /// <summary>
    /// Can't create payment order because Credit note amount too high
    /// </summary>
    [TzLocalization(501076, "Can't create payment order because Credit note amount too high")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_HIGH_CREDIT_NOTE_AMOUNT = 6601,
    CreditAmountTooBig = PAYMENT_ORDER_HIGH_CREDIT_NOTE_AMOUNT,

    /// <summary>
    /// Can't create payment order because it has no records
    /// </summary>
    [TzLocalization(501077, "Can't create payment order because it has no records")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_HAS_NO_RECORDS = 6602,

    /// <summary>
    /// The payments within order should have same date
    /// </summary>
    [TzLocalization(501236, "The payments within order should have same date")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_DIFF_DATE = 6603,
    DDLMDueDateDoesNotMatch = PAYMENT_ORDER_DIFF_DATE,

    /// <summary>
    /// Bank should have country code for this payment type
    /// </summary>
    [TzLocalization(501237, "Bank should have country code for this payment type")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_DBANK_COUNTRY = 6604,
    ceCountryNotFoundInBankAdress = PAYMENT_ORDER_DBANK_COUNTRY,

    /// <summary>
    /// Payment Order Errors
    /// </summary>
    [TzLocalization(501403, "Payment Order Errors")]
    [TzErrorLevel(TzErrorLevel.ErrorProtocol)]
    PAYMENT_ORDER_PROTOCOL_ERROR = 6605,

    /// <summary>
    /// Invoice reference number is empty or its length is not 27
    /// </summary>
    [TzLocalization(501506, "Invoice reference number is empty or its length is not 27")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_INVOICE_REFERENCE_NUM = 6606,

    ///<summary>
    /// All payment shuld have same currency
    ///</summary>
    [TzLocalization(501507, "All payment shuld have same currency")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_DIFFERENT_CURRENCIES = 6607,
    DifferentCurrenciesNotAllowed = PAYMENT_ORDER_DIFFERENT_CURRENCIES,

   /// <summary>
    /// Empty IBAN of Bank Account
    /// </summary>
    [TzLocalization(501508, "Empty IBAN of Bank Account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_EMPTY_IBAN = 6608,
    ceInvalidOrderSettings_NoBankAccountIBAN = PAYMENT_ORDER_EMPTY_IBAN,
    ceInvalidOrderSettings_NoIBANForESR = PAYMENT_ORDER_EMPTY_IBAN,

    /// <summary>
    /// The Ibannumber is not yet supported by Postfinance. Please provide the account number in the master data.
    /// </summary>
    [TzLocalization(501534, "The Ibannumber is not yet supported by Postfinance. Please provide the account number in the master data.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_EZAG_EMPTY_ACCOUNT_NUM = 6609,

    /// <summary>
    /// There is emtpy ESR-Party# in Bank Account.
    /// </summary>
    [TzLocalization(501541, "There is emtpy ESR-Party# in Bank Account.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_EMPTY_BANKACCOUNT_PARTY_ESR = 6610,
    ceInvalidOrderSettings_UsingESRMissingTeilnehmernummer = PAYMENT_EMPTY_BANKACCOUNT_PARTY_ESR,

    /// <summary>
    /// Can't link payment order details to payment order.
    /// </summary>
    [TzLocalization(501682, "Can't link payment order details to payment order.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_DETAIL_LINK_PAYMENT_ORDER = 6611,

    /// <summary>
    /// Can't link payment run to payment order detail.
    /// </summary>
    [TzLocalization(501683, "Can't link payment run to payment order detail.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_DETAIL_LINK_PAYMENT_RUN = 6612,
    E_PAYMENTORDERDETAIL_BAD_PAYMENTRUN = PAYMENT_ORDER_DETAIL_LINK_PAYMENT_RUN,
    E_PAYMENTORDER_BAD_PAYMENTRUN = PAYMENT_ORDER_DETAIL_LINK_PAYMENT_RUN,

    /// <summary>
    /// Can't link invoice to payment order invoice.
    /// </summary>
    [TzLocalization(501684, "Can't link invoice to payment order invoice.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_INVOICE_LINK_INVOICE = 6613,
    E_PAYMENTORDERINVOICE_BAD_INVOICE = PAYMENT_ORDER_INVOICE_LINK_INVOICE,

    /// <summary>
    /// Invalid payment order type.
    /// </summary>
    [TzLocalization(501685, "Invalid payment order type.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_INVALID_ORDER_TYPE = 6614,
    ceInvalidOrderSettings_UnsupportedPaymentType = PAYMENT_ORDER_INVALID_ORDER_TYPE,

    /// <summary>
    ///  Payment order can't be linked to fiscal year
    /// </summary>
    [TzLocalization(501686, "Payment order can't be linked to fiscal year")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_LINK_FISCAL_YEAR = 6615,

    /// <summary>
    ///  Can't pay such different payment types in same payment
    /// </summary>
    [TzLocalization(501687, "Can't pay such different payment types in same payment")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_CANT_PAY_UNMIXABLE_PAYMENT_TYPES =6616,
    ChequeCanNotBeCombined = PAYMENT_ORDER_CANT_PAY_UNMIXABLE_PAYMENT_TYPES,

    /// <summary>
    ///  Problem with preprocess import payment order
    /// </summary>
    [TzLocalization(501688, "Problem with preprocess import payment order")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_PREIMPORT =6617,

    /// <summary>
    ///  Can't create batch booking with such account type (SIA)
    /// </summary>
    [TzLocalization(501689, "Can't create batch booking with such account type (SIA)")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_CANT_BATCH_WITH_THIS_TYPE =6618,
    BankAccountBatchBookingNotSupported = PAYMENT_ORDER_CANT_BATCH_WITH_THIS_TYPE,

    /// <summary>
    ///  Can't create without batch booking with such account type (CND)
    /// </summary>
    [TzLocalization(501690, "Can't create without batch booking with such account type (CND)")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_CANT_NO_BATCH_WITH_THIS_TYPE =6619,

    /// <summary>
    ///  Can't create payment order with different currencies
    /// </summary>
    [TzLocalization(501740, "Can't create payment order with different currencies")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_DD_DIFFERENT_CURRENCIES = 6620,

    /// <summary>
    ///  Can't delete payment order with confirmed payment runs
    /// </summary>
    [TzLocalization(501744, "Can't delete payment order with confirmed payment runs")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_DELETE_CONFIRMED = 6621,
    CannotDeletePostedPaymentOrderDetails = PAYMENT_ORDER_DELETE_CONFIRMED,

    /// <summary>
    ///  Can't create payment order with SEPA and non-SEPA payments
    /// </summary>
    [TzLocalization(501748, "Can't create payment order with SEPA and non-SEPA payments")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_DD_SEPA_NON_SEPA = 6622,

    /// <summary>
    ///  You must define correct IBAN number for SEPA payments
    /// </summary>
    [TzLocalization(501749, "You must define correct IBAN number for SEPA payments")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PAYMENT_ORDER_INVALID_IBAN = 6623,

    /// <summary>
    /// Invalid reference number
    /// </summary>
    [TzLocalization(501215, "Invalid reference number")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ESR_INVALID_REFERENCE_NUM = 6701,
    RIS_6701 = ESR_INVALID_REFERENCE_NUM,
    ceInvalidRfReference = ESR_INVALID_REFERENCE_NUM,

    /// <summary>
    /// Invalid payment slip code
    /// </summary>
    [TzLocalization(501061, "Invalid payslip code")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ESR_INVALID_PAYSLIP_CODE = 6702,

    /// <summary>
    /// Invalid payslip code
    /// </summary>
    [TzLocalization(501061, "Invalid payslip code")]
    [TzErrorLevel(TzErrorLevel.ErrorProtocol)]
    ESR_PROTOCOL_INVALID_PAYSLIP_CODE = 6703,

    /// <summary>
    /// Invalid payment slip code length
    /// </summary>
    [TzLocalization(501062, "Invalid payslip code length")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ESR_INVALID_PAYSLIP_LENGTH = 6704,

    /// <summary>
    /// Starting index of reference number must be higher
    /// </summary>
    [TzLocalization(501078, "Starting index of reference number must be higher")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ESR_INDEX_TOO_LOW= 6705,
    eESRInputNumIndexNotValid = ESR_INDEX_TOO_LOW,

    /// <summary>
    /// Reference number must be lower
    /// </summary>
    [TzLocalization(501079, "Reference number must be lower")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ESR_LENGHT_TOO_HIGH = 6706,
    eESRInputNumLengthNotValid = ESR_LENGHT_TOO_HIGH,

    /// <summary>
    /// Length of party# and invoice# couldn't be less then one
    /// </summary>
    [TzLocalization(501080, "Length of party# and invoice# couldn't be less then one")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ESR_LENGHT_LESS_THEN_ZERO = 6707,
    ESR_WRONG_PARTY_AND_INVOICE_LENGTH = ESR_LENGHT_LESS_THEN_ZERO,
    eESRInputNumsNotDefined = ESR_LENGHT_LESS_THEN_ZERO,

    /// <summary>
    /// Party# and invoice# couldn't make an intersection
    /// </summary>
    [TzLocalization(501081, "Party# and invoice# couldn't make an intersection")]
    [TzErrorLevel(TzErrorLevel.Information)]
    ESR_NUMBER_INTERSECTION = 6708,
    ESR_WRONG_INVOICE_LENGTH_OVERLAP_PARTY = ESR_NUMBER_INTERSECTION,
    eESRInputNumsOverlap = ESR_NUMBER_INTERSECTION,

    // ------------------------------------
    // For calculation of Check Digit
    /// <summary>
    /// Check Digit: Invalid reference number
    /// </summary>
    [TzLocalization(501529, "Check Digit: Invalid reference number")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CHECK_DIGIT_INVALID_REFERENCE_NUM = 6751,
    cmde_CreditorReferenceISO11649_isInvalid = CHECK_DIGIT_INVALID_REFERENCE_NUM,

    /// <summary>
    /// Check Digit: Invalid Sender ID
    /// </summary>
    [TzLocalization(501530, "Check Digit: Invalid Sender ID")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CHECK_DIGIT_INVALID_SENDER_ID = 6752,

    /// <summary>
    /// Check Digit: Invalid Party Number
    /// </summary>
    [TzLocalization(501531, "Check Digit: Invalid Party Number")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CHECK_DIGIT_INVALID_PARTY_NUM = 6753,

    /// <summary>
    /// Check Digit: Invalid Amount
    /// </summary>
    [TzLocalization(501532, "Check Digit: Invalid Amount")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CHECK_DIGIT_INVALID_AMOUNT = 6754,

    /// <summary>
    /// Check Digit: Invalid Clearing number
    /// </summary>
    [TzLocalization(501533, "Check Digit: Invalid Clearing number")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CHECK_DIGIT_INVALID_CLEARING_NUM = 6755,


    /// <summary>
    /// Reminder can't be linked to currency
    /// </summary>
    [TzLocalization(501216, "Reminder can't be linked to currency")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REMINDER_LINK_CURRENCY = 6801,

    /// <summary>
    /// Reminder can't be linked to party
    /// </summary>
    [TzLocalization(501217, "Reminder can't be linked to party")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REMINDER_LINK_PARTY = 6802,
    ReminderNotFindMasterPartyTable = REMINDER_LINK_PARTY,

    /// <summary>
    /// Problem with preprocess import reminder detail
    /// </summary>
    [TzLocalization(501218, "Problem with preprocess import reminder detail")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REMINDER_DETAIL_PREIMPORT = 6803,

    /// <summary>
    /// Reminder detail can't be linked to reminder
    /// </summary>
    [TzLocalization(501219, "Reminder detail can't be linked to reminder")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REMINDER_DETAIL_LINK_REMINDER = 6804,
    ReminderDetailNotFindMasterReminderTable = REMINDER_DETAIL_LINK_REMINDER,

    /// <summary>
    /// Reminder detail can't be linked to invoice
    /// </summary>
    [TzLocalization(501220, "Reminder detail can't be linked to invoice")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REMINDER_DETAIL_LINK_INVOICE = 6805,
    ReminderDetailNotFindMasterInvoiceTable = REMINDER_DETAIL_LINK_INVOICE,

    /// <summary>
    /// Reminder message can't be linked to language
    /// </summary>
    [TzLocalization(501221, "Reminder message can't be linked to language")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REMINDER_MESSAGE_LINK_LANGUAGE = 6806,
    ReminderMessageNotFindMasterLanguageTable = REMINDER_MESSAGE_LINK_LANGUAGE,

    /// <summary>
    /// Reminder message can't be linked to reminder fee
    /// </summary>
    [TzLocalization(501222, "Reminder message can't be linked to reminder fee")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REMINDER_MESSAGE_LINK_REMINDER_FEE = 6807,
    ReminderMessageNotFindMasterReminderFeeTable = REMINDER_MESSAGE_LINK_REMINDER_FEE,

    /// <summary>
    /// Reminder message title can't be linked to language
    /// </summary>
    [TzLocalization(501320, "Reminder message title can't be linked to language")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REMINDER_MESSAGE_TITLE_LINK_LANGUAGE = 6808,
    ReminderMessageTitleNotFindMasterLanguageTable = REMINDER_MESSAGE_TITLE_LINK_LANGUAGE,

    /// <summary>
    /// Reminder level is higher than defined in Master Data. Please create according reminder level first.
    /// </summary>
    [TzLocalization(501364, "Reminder level is higher than defined in Master Data. Please create according reminder level first.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REMINDER_LEVEL_TO_HIGH = 6809,

    /// <summary>
    /// Reminder total amount of invoices should be more then zero.
    /// </summary>
    [TzLocalization(501385, "Reminder total amount of invoices should be more then zero.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REMINDER_TOTAL_AMOUNT_ZERO = 6810,
    OpenAmountCannotBeNull = REMINDER_TOTAL_AMOUNT_ZERO,

    /// <summary>
    /// Can't delete reminder. Level is not highest
    /// </summary>
    [TzLocalization(501513, "Can't delete reminder. Level is not highest")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REMINDER_CANT_REMOVE_NOT_HIGHEST = 6811,
    ReminderLevelConflict = REMINDER_CANT_REMOVE_NOT_HIGHEST,

    /// <summary>
    /// Can't create new remider for invoice which is in not confirmed reminder
    /// </summary>
    [TzLocalization(501612, "Can't create new remider for invoice which is in not confirmed reminder")]
    [TzErrorLevel(TzErrorLevel.ErrorProtocol)]
    REMINDER_CANT_CREATE_REMINDER_NOT_CONFIRMED = 6812,
    InvoiceIsInUseByReminder = REMINDER_CANT_CREATE_REMINDER_NOT_CONFIRMED,

    /// <summary>
    /// Account already exist in this budget
    /// </summary>
    [TzLocalization(501083, "Account already exist in this budget")]
    [TzErrorLevel(TzErrorLevel.Information)]
    BUDGET_ACCOUNT_ALREADY_EXIST = 6901,

    /// <summary>
    /// Problem with preprocess import budget
    /// </summary>
    [TzLocalization(501223, "Problem with preprocess import budget")]
    [TzErrorLevel(TzErrorLevel.Information)]
    BUDGET_PREIMPORT = 6902,

    /// <summary>
    /// Budget can't be linked to fiscal year
    /// </summary>
    [TzLocalization(501224, "Budget can't be linked to fiscal year")]
    [TzErrorLevel(TzErrorLevel.Information)]
    BUDGET_LINK_FISCALYEAR = 6903,
    tzBUDGET_UNKNOWN_FISCALYEAR = BUDGET_LINK_FISCALYEAR,

    /// <summary>
    /// Problem with preprocess import budget period
    /// </summary>
    [TzLocalization(501225, "Problem with preprocess import budget period")]
    [TzErrorLevel(TzErrorLevel.Information)]
    BUDGET_PERIOD_PREIMPORT = 6904,

    /// <summary>
    /// Budget period can't be linked to budget
    /// </summary>
    [TzLocalization(501226, "Budget period can't be linked to budget")]
    [TzErrorLevel(TzErrorLevel.Information)]
    BUDGET_PERIOD_LINK_BUDGET = 6905,
    tzBUDGET_PERIOD_UNKNOWN_PARENT = BUDGET_PERIOD_LINK_BUDGET,

    /// <summary>
    /// Budget period can't be linked to account
    /// </summary>
    [TzLocalization(501227, "Budget period can't be linked to account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    BUDGET_PERIOD_LINK_ACCOUNT = 6906,
    AccountImportNotExistingError = BUDGET_PERIOD_LINK_ACCOUNT,
    NonExistentAccountIn = BUDGET_PERIOD_LINK_ACCOUNT,
    tzBUDGET_UNKNOWN_ACCOUNT = BUDGET_PERIOD_LINK_ACCOUNT,

    /// <summary>
    /// Can't find template budget
    /// </summary>
    [TzLocalization(501228, "Can't find template budget")]
    [TzErrorLevel(TzErrorLevel.Information)]
    BUDGET_CANT_FIND_TEMPLATE = 6907,

    /// <summary>
    /// Budget period can't be linked to cost center
    /// </summary>
    [TzLocalization(501512, "Budget period can't be linked to cost center")]
    [TzErrorLevel(TzErrorLevel.Information)]
    BUDGET_PERIOD_LINK_COSTCENTER= 6908,
    tzBUDGET_UNKNOWN_COST_CENTER = BUDGET_PERIOD_LINK_COSTCENTER,

    /// <summary>
    /// There are some errors in report
    /// </summary>
    [TzLocalization(501043, "There are some errors in report")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORTS_ERROR = 7001,
    ReportInvalid = REPORTS_ERROR,

    /// <summary>
    /// Current report don't have a properties
    /// </summary>
    [TzLocalization(501046, "Current report don't have a properties")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_TYPE_DO_NOT_HAVE_FILTER = 7002,
    FilterTypeNotMatch = REPORT_TYPE_DO_NOT_HAVE_FILTER,

    /// <summary>
    /// Vat report must have one and only one template
    /// </summary>
    [TzLocalization(501047, "Vat report must have one and only one template")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_VAT_TEMPLATE_MUST_BE_ONE = 7003,

    [TzErrorLevel(TzErrorLevel.Warning)]
    REP_LANGUAGE_EDIT_SYSTEM = 7004,

    /// <summary>
    /// Can't find source report for import
    /// </summary>
    [TzLocalization(501179, "Can't find source report for import")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_CANT_FIND_SOURCE = 7005,
    SourceReportNotFound = REPORT_CANT_FIND_SOURCE,

    /// <summary>
    /// Can't find report. Try to find it in another set or restore from template
    /// </summary>
    [TzLocalization(501180, "Can't find report. Try to find it in another set or restore from template")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_CANT_FIND_REPORT = 7006,
    ReportNotFound = REPORT_CANT_FIND_REPORT,

    /// <summary>
    /// Can't import report which is not VAT official
    /// </summary>
    [TzLocalization(501313, "Can't import report which is not VAT official")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_IMPORT_ANOTHER = 7007,

    /// <summary>
    /// Report can't be linked to fiscal year
    /// </summary>
    [TzLocalization(501314, "Report can't be linked to fiscal year")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_LINK_FISCALYEAR = 7008,
    REPORT_IMPORT_ERROR_REPORTING_YEAR_NOT_EXISTS = REPORT_LINK_FISCALYEAR,

    /// <summary>
    /// Report body can't be linked to report
    /// </summary>
    [TzLocalization(501315, "Report body can't be linked to report")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_BODY_LINK_REPORT = 7009,
    REPORT_BODY_IMPORT_ERROR_REPORT_NOT_EXISTS = REPORT_BODY_LINK_REPORT,

    /// <summary>
    /// Report filter can't be linked to report
    /// </summary>
    [TzLocalization(501316, "Report filter can't be linked to report")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_FILTER_LINK_REPORT = 7010,
    REPORT_FILTER_IMPORT_ERROR_REPORT_NOT_EXISTS = REPORT_FILTER_LINK_REPORT,

    /// <summary>
    /// Report filter can't be linked to fiscal year
    /// </summary>
    [TzLocalization(501317, "Report filter can't be linked to fiscal year")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_FILTER_LINK_FISCALYEAR = 7011,
    REPORT_FILTER_BODY_IMPORT_ERROR_REPORTING_YEAR_NOT_EXISTS = REPORT_FILTER_LINK_FISCALYEAR,

    /// <summary>
    /// Report filter 'party from' should be less or equal to 'party to'
    /// </summary>
    [TzLocalization(501408, "Report filter 'party from' should be less or equal to 'party to'")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_FILTER_PARTY_FROM_HIGHER = 7012,

    /// <summary>
    /// Can't find report document template
    /// </summary>
    [TzLocalization(501461, "Can't find report document template")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_DOCUMENT_TEMPALTE_NOT_EXISTS = 7013,
    NeedTemplateDocument = REPORT_DOCUMENT_TEMPALTE_NOT_EXISTS,
    ReportTemplateNotFound = REPORT_DOCUMENT_TEMPALTE_NOT_EXISTS,

    /// <summary>
    /// Invalid Report Job item
    /// </summary>
    [TzLocalization(501462, "Invalid Report Job item")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_COLLECTION_INVALID_ITEM = 7014,

    /// <summary>
    /// There is no VAT Official Report tempalte
    /// </summary>
    [TzLocalization(501487, "There is no VAT Official Report tempalte")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_VAT_TEMPLATE_NOT_EXISTS = 7015,

    /// <summary>
    /// The Report is not compatible with saved periods.
    /// </summary>
    [TzLocalization(501503, "The Report is not compatible with saved periods.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_VAT_REPORT_NOT_COMPATIBLE = 7016,
    VATReportIsIncompatibleToVATPeriod = REPORT_VAT_REPORT_NOT_COMPATIBLE,

    /// <summary>
    /// DocuWare settings are not valid. Please set up them
    /// </summary>
    [TzLocalization(501522, "DocuWare settings are not valid. Please set up them")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_CC_INVOICE_DW_SETTINGS = 7017,
    DWIntegrationNotConfigured = REPORT_CC_INVOICE_DW_SETTINGS,

    /// <summary>
    /// You can't print foreign invoice
    /// </summary>
    [TzLocalization(501524, "You can't print foreign invoice")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_CANT_PRINT_FC_INVOICE = 7018,

    /// <summary>
    /// You can't print invoice with several VAT
    /// </summary>
    [TzLocalization(501525, "You can't print invoice with several VAT")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_CANT_PRINT_INVOICE_DIFF_VAT = 7019,

    /// <summary>
    /// Invalid report filter
    /// </summary>
    [TzLocalization(501528, "Invalid report filter")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_INVALID_REPORT_FILTER_ID = 7020,

    /// <summary>
    /// Report Transaction can't be linked to transaction
    /// </summary>
    [TzLocalization(501665, "Report Transaction can't be linked to transaction")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_TRANSACTION_LINK_TRANSACTION = 7021,
    WrongReportTransactionFID = REPORT_TRANSACTION_LINK_TRANSACTION,

    /// <summary>
    /// Report Transaction can't be linked to report
    /// </summary>
    [TzLocalization(501666, "Report Transaction can't be linked to report")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_TRANSACTION_LINK_REPORT = 7022,
    WrongReportTransactionReportFID = REPORT_TRANSACTION_LINK_REPORT,

    /// <summary>
    /// Transaction for this report already exists
    /// </summary>
    [TzLocalization(501667, "Transaction for this report already exists")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_TRANSACTION_ALREADY_EXISTS = 7023,

    /// <summary>
    ///  Only one filter can be saved for such report
    /// </summary>
    [TzLocalization(501694, "Only one filter can be saved for such report")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_SINGLE_FILTER = 7024,
    SavedFilterAlreadyExists = REPORT_SINGLE_FILTER,

    /// <summary>
    ///  Report string can't be linked to report
    /// </summary>
    [TzLocalization(501731, "Report string can't be linked to report")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_STRING_LINK_REPORT = 7025,

    /// <summary>
    ///  The Report Date does not correspond with the current VAT Period
    /// </summary>
    [TzLocalization(501736, "The Report Date does not correspond with the current VAT Period")]
    [TzErrorLevel(TzErrorLevel.Information)]
    REPORT_VAT_SAVED_REPORT_WRONG_VAT_PERIOD= 7026,
    VATReportLikePeriodAlreadySaved = REPORT_VAT_SAVED_REPORT_WRONG_VAT_PERIOD,

    /// <summary>
    /// End date should not be less then begin date
    /// </summary>
    [TzLocalization(501323, "End date should not be less then begin date")]
    [TzErrorLevel(TzErrorLevel.Information)]
    RECURRENT_TRANSACTION_END_DATE = 7101,

    /// <summary>
    /// Date should be within begin/end date period 
    /// </summary>
    [TzLocalization(501324, "Date should be within begin/end date period ")]
    [TzErrorLevel(TzErrorLevel.Information)]
    RECURRENT_TRANSACTION_DATE = 7102,

    /// <summary>
    /// Recurent transaction cannot be linked to fiscal year
    /// </summary>
    [TzLocalization(501325, "Recurent transaction cannot be linked to fiscal year")]
    [TzErrorLevel(TzErrorLevel.Information)]
    RECURRENT_TRANSACTION_LINK_FISCAL_YEAR = 7103,

    /// <summary>
    /// Recurrent transaction dates are out of fiscal year period
    /// </summary>
    [TzLocalization(501326, "Recurrent transaction dates are out of fiscal year period")]
    [TzErrorLevel(TzErrorLevel.Information)]
    RECURRENT_TRANSACTION_DATES_OUT_OF_PERIOD = 7104,

    /// <summary>
    /// Recurrent posting cannot be linked to account
    /// </summary>
    [TzLocalization(501327, "Recurrent posting cannot be linked to account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    RECURRENT_POSTING_LINK_ACCOUNT = 7105,

    /// <summary>
    /// Recurrent posting cannot be linked to cost center
    /// </summary>
    [TzLocalization(501328, "Recurrent posting cannot be linked to cost center")]
    [TzErrorLevel(TzErrorLevel.Information)]
    RECURRENT_POSTING_LINK_COST_CENTER = 7106,

    /// <summary>
    /// Execution date out of period. It should be within begin-end period or not lower then value date
    /// </summary>
    [TzLocalization(501334, "Execution date out of period. It should be within begin-end period or not lower then value date")]
    [TzErrorLevel(TzErrorLevel.Information)]
    RECURRENT_EXCEUTION_DATE_OUT_OF_PERIOD = 7107,

    /// <summary>
    /// Account cannot be linked to recurrent transaction
    /// </summary>
    [TzLocalization(501335, "Account cannot be linked to recurrent transaction")]
    [TzErrorLevel(TzErrorLevel.Information)]
    RECURRENT_TRANSACTION_LINK_ACCOUNT = 7108,

    /// <summary>
    /// Link to deferral account is wrong, default account was set
    /// </summary>
    [TzLocalization(501382, "Link to deferral account is wrong, default account was set")]
    [TzErrorLevel(TzErrorLevel.Information)]
    RECURRENT_TRANSACTION_DEFERRAL_LINK_ACCOUNT_RESOLVED = 7109,

    /// <summary>
    /// Link to accrual account is wrong, default account was set
    /// </summary>
    [TzLocalization(501383, "Link to accrual account is wrong, default account was set")]
    [TzErrorLevel(TzErrorLevel.Information)]
    RECURRENT_TRANSACTION_ACCRUAL_LINK_ACCOUNT_RESOLVED = 7110,

    /// <summary>
    /// Can't find recurrent transaction which is linked to transaction
    /// </summary>
    [TzLocalization(501692, "Can't find recurrent transaction which is linked to transaction")]
    [TzErrorLevel(TzErrorLevel.Information)]
    RECURRENT_TRANSACTION_LINK_RECURRENT_TRANSACTION = 7111,

    /// <summary>
    /// Can't find  transaction which is linked to recurrent transaction
    /// </summary>
    [TzLocalization(501693, "Can't find  transaction which is linked to recurrent transaction")]
    [TzErrorLevel(TzErrorLevel.Information)]
    RECURRENT_TRANSACTION_LINK_TRANSACTION = 7112,

    /// <summary>
    /// Recurrent posting cannot be linked to invoice
    /// </summary>
    [TzLocalization(501756, "Recurrent posting cannot be linked to invoice")]
    [TzErrorLevel(TzErrorLevel.Information)]
    RECURRENT_POSTING_LINK_INVOICE = 7113,

    /// <summary>
    /// Cannot create recurrent transaction from invoices with different dates
    /// </summary>
    [TzLocalization(501757, "Cannot create recurrent transaction from invoices with different dates")]
    [TzErrorLevel(TzErrorLevel.Information)]
    RECURRENT_TRANSACTION_DIFF_INVOICES_DATES = 7114,

    /// <summary>
    /// Recurrent transaction has allready been generated in this period/day
    /// </summary>
    [TzLocalization(501758, "Recurrent transaction has allready been generated in this period/day")]
    [TzErrorLevel(TzErrorLevel.Information)]
    RECURRENT_TRANSACTION_ALLREADY_GENERATED = 7115,

    /// <summary>
    /// Template record can't be linked to template
    /// </summary>
    [TzLocalization(501336, "Template record can't be linked to template")]
    [TzErrorLevel(TzErrorLevel.Information)]
    TEMPLATE_RECORD_LINK_TEMPLATE= 7201,
    TemplateRecordWrongTemplateFID = TEMPLATE_RECORD_LINK_TEMPLATE,

    /// <summary>
    /// Template with empty code. Code changed
    /// </summary>
    [TzLocalization(501664, "Template with empty code. Code changed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    TEMPLATE_EMPTY_CODE_CHANGED= 7202,
    TemplateNameEmpty = TEMPLATE_EMPTY_CODE_CHANGED,

    /// <summary>
    /// Client already consolidating
    /// </summary>
    [TzLocalization(501416, "Client already consolidating")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CONSOLIDATION_CLIENT_ALREADY_EXISTS = 7301,
    tcConsolidatedChildAlreadyAdded = CONSOLIDATION_CLIENT_ALREADY_EXISTS,

    /// <summary>
    /// Consolidated client not compatible
    /// </summary>
    [TzLocalization(501417, "Consolidated client not compatible")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CONSOLIDATION_CLIENT_NOT_COMPATIBLE = 7302,

    /// <summary>
    /// Last transaction of previous fiscal year is not at the end of fiscal year.
    /// </summary>
    [TzLocalization(501418, "Last transaction of previous fiscal year is not at the end of fiscal year.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CONSOLIDATION_LAST_TRANSACTION = 7303,
    tcConsolidationTransactionDateUsed = CONSOLIDATION_LAST_TRANSACTION,

    /// <summary>
    /// There is no such account in consolidation client
    /// </summary>
    [TzLocalization(501419, "There is no such account in consolidation client")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CONSOLIDATION_MASTER_CLIENT_DONT_HAVE_ACCOUNT = 7304,
    tcConsolidationChildAccountNotFound = CONSOLIDATION_MASTER_CLIENT_DONT_HAVE_ACCOUNT,

    /// <summary>
    /// The currency of consolidation client account is different
    /// </summary>
    [TzLocalization(501420, "The currency of consolidation client account is different")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CONSOLIDATION_MASTER_CLIENT_ACCOUNT_CURRENCY = 7305,

    /// <summary>
    /// There are errors in consolidation
    /// </summary>
    [TzLocalization(501421, "There are errors in consolidation")]
    [TzErrorLevel(TzErrorLevel.ErrorProtocol)]
    CONSOLIDATION_ERROR_PROTOCOL = 7306,
    tcValidationFailed = CONSOLIDATION_ERROR_PROTOCOL,

    /// <summary>
    /// There key currency are different
    /// </summary>
    [TzLocalization(501422, "There key currency are different")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CONSOLIDATION_KEY_CURRENCY = 7307,

    /// <summary>
    /// The current fiscal year is not available in the member client
    /// </summary>
    [TzLocalization(501423, "The current fiscal year is not available in the member client")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CONSOLIDATION_FISCAL_YEAR = 7308,
    tcConsolidationClientFiscalYearMismatch = CONSOLIDATION_FISCAL_YEAR,

    /// <summary>
    /// Cant add new client because  transactions already exists
    /// </summary>
    [TzLocalization(501424, "Cant add new client because  transactions already exists")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CONSOLIDATION_ADD_CONSOLIDATION_WAS_PROCESSED = 7309,
    tcConsolidationMasterClientCantHaveTransaction = CONSOLIDATION_ADD_CONSOLIDATION_WAS_PROCESSED,

    /// <summary>
    /// Cant remove client because transactions already exists
    /// </summary>
    [TzLocalization(501425, "Cant remove client because transactions already exists")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CONSOLIDATION_REMOVE_CONSOLIDATION_WAS_PROCESSED = 7310,
    tcConsolidatedClientHaveTransaction = CONSOLIDATION_REMOVE_CONSOLIDATION_WAS_PROCESSED,

    /// <summary>
    /// There is nothing to consolidate. Please add client first
    /// </summary>
    [TzLocalization(501426, "There is nothing to consolidate. Please add client first")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CONSOLIDATION_NO_CLIENT = 7311,
    tcConsolidatedClientNotFound = CONSOLIDATION_NO_CLIENT,
    tcConsolidationHaveNoChild = CONSOLIDATION_NO_CLIENT,

    /// <summary>
    /// Automatic text with same name already exits
    /// </summary>
    [TzLocalization(501456, "Automatic text with same name already exits")]
    [TzErrorLevel(TzErrorLevel.Information)]
    CANT_AUTOTEXT_NAME_DUPLICATION = 7401,

    /// <summary>
    /// File(s) not found
    /// </summary>
    [TzLocalization(501617, "File(s) not found")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FILE_MANAGER_FILE_NOT_FOUND = 7451,
    e_7451_DOCFILE_NOT_FOUND = FILE_MANAGER_FILE_NOT_FOUND,

    /// <summary>
    /// File already linked
    /// </summary>
    [TzLocalization(501618, "File already linked")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FILE_MANAGER_DOCUMENT_ALREADY_LINKED = 7452,
    e_7452_DOCUMENT_FILE_EXISTS = FILE_MANAGER_DOCUMENT_ALREADY_LINKED,

    /// <summary>
    /// Can't access to DMS.It is not activated for this client
    /// </summary>
    [TzLocalization(501619, "Can't access to DMS.It is not activated for this client")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FILE_MANAGER_DMS_IS_NOT_ACTIVATED = 7453,
    e_7453_CLIENT_DENIED = FILE_MANAGER_DMS_IS_NOT_ACTIVATED,

    /// <summary>
    /// Can't activate Obbenix DMS. There is  another client with same name already use Obbenix DMS.
    /// </summary>
    [TzLocalization(501620, "Can't activate Obbenix DMS. There is  another client with same name already use Obbenix DMS.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FILE_MANAGER_DMS_IS_ALREADY_ACTIVATED = 7454,
    e_7454_CLIENTNAME_ALREADY_EXISTS = FILE_MANAGER_DMS_IS_ALREADY_ACTIVATED,

    /// <summary>
    /// There is no active profile to perform this operation
    /// </summary>
    [TzLocalization(501656, "There is no active profile to perform this operation")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FILE_MANAGER_DMS_NO_SUCH_SETTINGS = 7455,
    e_7455_DMS_RESULTSET_IS_NULL = FILE_MANAGER_DMS_NO_SUCH_SETTINGS,

    /// <summary>
    /// Can't link document. There is no according entity
    /// </summary>
    [TzLocalization(501658, "Can't link document. There is no according entity")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FILE_MANAGER_LINK_DOCUMENT_NO_ACCORDING_ENTITY = 7456,
    e_7456_DOCUMENTS_NOT_MATCH = FILE_MANAGER_LINK_DOCUMENT_NO_ACCORDING_ENTITY,
    
    /// <summary>
    /// Transaction has no document. Fixed
    /// </summary>
    [TzLocalization(501696, "Transaction has no document. Fixed")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FILE_MANAGER_LINK_DOCUMENT_TRANSACTION_HAS_NO_DOCUMENT= 7457,
    e_7457_DOCUMENT_LINKED = FILE_MANAGER_LINK_DOCUMENT_TRANSACTION_HAS_NO_DOCUMENT,

    /// <summary>
    /// The root path cannot be used as archive path
    /// </summary>
    [TzLocalization("The root path cannot be used as archive path")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FILE_MANAGER_ROOT_ARCHIVE_PATH_ERROR= 7458,
    e_7458_ARCHIVE_PATH_INVALID = FILE_MANAGER_ROOT_ARCHIVE_PATH_ERROR,
    
    /// <summary>
    /// Can't access to DMS. It is not activated for this user
    /// </summary>
    [TzLocalization("Can't access to DMS. It is not activated for this user")]
    [TzErrorLevel(TzErrorLevel.Information)]
    FILE_MANAGER_DMS_IS_NOT_ACTIVATED_FOR_USER= 7459,
    e_7459_TARGET_DMS_DISABLED = FILE_MANAGER_DMS_IS_NOT_ACTIVATED_FOR_USER,

    /// <summary>
    /// Product can't be linked to account
    /// </summary>
    [TzLocalization(501621, "Product can't be linked to account")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_PARTYPRODUCT_LINK_ACCOUNT= 7501,

    /// <summary>
    /// Product can't be linked to party
    /// </summary>
    [TzLocalization(501622, "Product can't be linked to party")]
    [TzErrorLevel(TzErrorLevel.Information)]
    MD_PARTYPRODUCT_LINK_PARTY= 7502,
    PartyProductNotFindMasterPartyTable = MD_PARTYPRODUCT_LINK_PARTY,
    ProductNotFindMasterTable = MD_PARTYPRODUCT_LINK_PARTY,

    /// <summary>
    /// There is already product linked to such account for the party
    /// </summary>
    [TzLocalization(501623, "There is already product linked to such account for the party")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTYPRODUCT_ACCOUNT_DUPLICATION= 7503,

    /// <summary>
    /// There is already product with same name.
    /// </summary>
    [TzLocalization(501624, "There is already product with same name.")]
    [TzErrorLevel(TzErrorLevel.Information)]
    PARTYPRODUCT_PRODUCT_DUPLICATION= 7504,
    PartyProductContainsDuplicateRow = PARTYPRODUCT_PRODUCT_DUPLICATION,
    
    /// <summary>
    /// DMS/Automation error. There are more than one client with same name
    /// </summary>
    [TzLocalization(501631, "DMS/Automation error. There are more than one client with same name")]
    [TzErrorLevel(TzErrorLevel.Information)]
    DMS_AUTOMATION_CLIENT_DUPLICATION= 7551,

    /// <summary>
    /// DMS/Automation error. Client not found
    /// </summary>
    [TzLocalization(501632, "DMS/Automation error. Client not found")]
    [TzErrorLevel(TzErrorLevel.Information)]
    DMS_AUTOMATION_CLIENT_NOT_FOUND= 7552,

    /// <summary>
    /// DMS/Automation error. Storage not found. Check task settings
    /// </summary>
    [TzLocalization(501659, "DMS/Automation error. Storage not found. Check task settings")]
    [TzErrorLevel(TzErrorLevel.Information)]
    DMS_AUTOMATION_STORAGE_NOT_FOUND= 7553,
    DestinationNotSet = DMS_AUTOMATION_STORAGE_NOT_FOUND,

    /// <summary>
    /// DMS/Automation error. Get ReportCollection exception
    /// </summary>
    [TzLocalization(501660, "DMS/Automation error. Get ReportCollection exception")]
    [TzErrorLevel(TzErrorLevel.Information)]
    DMS_AUTOMATION_GET_REPORT_COLLECTION_EXCEPTION= 7554,
    ReportCollectionReadFailed = DMS_AUTOMATION_GET_REPORT_COLLECTION_EXCEPTION,

    /// <summary>
    /// DMS/Automation error. Get Report exception
    /// </summary>
    [TzLocalization(501661, "DMS/Automation error. Get Report exception")]
    [TzErrorLevel(TzErrorLevel.Information)]
    DMS_AUTOMATION_GET_REPORT_EXCEPTION= 7555,

    /// <summary>
    /// DMS/Automation error. Save report exception
    /// </summary>
    [TzLocalization(501662, "DMS/Automation error. Save report exception")]
    [TzErrorLevel(TzErrorLevel.Information)]
    DMS_AUTOMATION_SAVE_REPORT_EXCEPTION= 7556,

    /// <summary>
    /// DMS/Automation error. Report was not generated
    /// </summary>
    [TzLocalization(501663, "DMS/Automation error. Report was not generated")]
    [TzErrorLevel(TzErrorLevel.Information)]
    DMS_AUTOMATION_REPORT_WAS_NOT_GENERATED= 7557,

    // Fehler, die Aufrufer nutzen und diese Liste nicht hat: Wert aus der Zwillingsliste 025 TelneZa.TzCommandError
    SERVER_SETTINGS_NOT_EXIST = 105,
    DBSettingsNotLoaded = SERVER_SETTINGS_NOT_EXIST,
    InvalidDBSettings = SERVER_SETTINGS_NOT_EXIST,

    // Fehler, die Aufrufer nutzen, ohne Gegenstück: neue Werte nach dem letzten
    DB_LOW_SPACE = 7558,
    MAX_LINE_BEFORE = DB_LOW_SPACE,
    DBAlreadyExists = 7559,
    FailToSaveServerSettings = 7560,
    RestoreDatabaseDocsFailed = 7561,
    ERR_TOPALANYWHERE_NOT_FOUND = 7562,
    ceBroadcastCleanMarkerPath = 7563,
    c_dms_user_does_not_exists = 7565,
    c_dms_group_does_not_exists = 7566,
    c_dms_group_exists = 7567,
    c_dms_last_admin_in_group = 7568,
    c_dms_license_does_not_exists = 7569,
    c_dms_user_exists = 7570,
    c_dms_user_group_does_not_exists = 7571,
    c_group_license_can_not_use_default_file = 7572,
    ecATLAS_CANNOT_REGISTER_DEVICE = 7573,
    COA_TREE_ERROR_CI_NOT_RESPECTED = 7574,
    BALANCE_DATE_RANGE_OVERLAPPED = 7575,
    csErrorWrongClosingMode = 7576,
    TooMuchCostCenterSelected = 7577,
    FYExistsMoreAhead = 7578,
    c_prtSetACRequried = 7579,
    eObbenix_ArchPostingTransactionLinkOverYears = 7580,
    eObbenix_ArchPostingsBalanceIncorrect = 7581,
    eObbenix_ArchPostingsError = 7582,
    RegistrationFailed = 7583,
    e_7460_DOCUMENT_DUPLICATED = 7584,
    e_7461_REMOVE_LINKED_DOCUMENTS_NOT_SPECIFIED = 7585,
    e_7462_REMOVE_DUPLICATED_DOCUMENTS_NOT_SPECIFIED = 7586,
    All = 7587,
    IntegrityFailure = 7588,
    NetworkError = 7589,
    NetProblem = NetworkError,
    NoNetwork = NetworkError,
    NoResult = 7590,
    CHPostCashGiroAccNumberOnlyForCHBank = 7591,
    CannotDelete = 7592,
    Import_Element_NotFound = 7593,
    TransactionPaymethodIgnoredAccount = 7594,
    datWrongDependenceFID = 7595,
    AccountNotFound = 7596,
    BookAccountNotFound = AccountNotFound,
    COA_AccountNotFound = AccountNotFound,
    E2203AccountNoNotFound = AccountNotFound,
    UNDEFINED_ACCOUNT = AccountNotFound,
    AlreadyPosted = 7597,
    BankAccountNotFound = 7598,
    COA_TitleNameNotSet = 7599,
    CanNotDoThis = 7600,
    Client_NameWasAutomaticallyChanged = 7601,
    DependentManagerMissing = 7602,
    E2402VATIDNotFound = 7603,
    ErrorNoPosition = 7604,
    INVALID_FISCALYEAR_DEFDATE = 7605,
    Import_ClientBankAccount_NotFound = 7606,
    Import_Currency_NotFound = 7607,
    Import_Currency_NotMapped = Import_Currency_NotFound,
    Import_UpdateNotSupported = 7608,
    Import_VATCode_NotFound = 7609,
    LargeInstanceError = 7611,
    MCMD_SLIB_WRONGKEY = 7612,
    NoReportLaytouts = 7613,
    NoTraceInfo = 7614,
    NotAllCompaniesUsingSamePain001Version = 7615,
    NotChecked = 7616,
    PayTermDetailLeveLNoGreateThanMaxLevelNo = 7617,
    PaymentOrderNotFound = 7618,
    RESTORING = 7619,
    ReportTypeUnknown = 7620,
    TPE_PAYMENT_CURRENCY_NOT_SUPPORTED = 7621,
    TransactionInvalidPaymentTermIgnored = 7622,
    TransactionPaymethodIgnoredBuyerSeller = 7623,
    ceInstantPaymentWrongPaymentMethod = 7624,
    ceInvalidOrderSettings_NoClientBankAccount = 7625,
    coaProcessingExpected = 7626,
    confirmDelete_error_ytpe_2 = 7627,
    datCOA_Using_NextID_from_tree = 7628,
    datMissingOrWrongDependenceFID = 7629,
    datMissingOrWrongDependenceFID_2 = datMissingOrWrongDependenceFID,
    datMissingOrWrongDependenceFID_7 = datMissingOrWrongDependenceFID,
    eESRCouldNotGetBankCurrency = 7630,
    ecPayTermViewHaveNoValue = 7631,
    errConfirmedTransaction = 7632,
    AccountIsLocked = 7633,
    AccountUserLocked = 7634,
    ArchivedProjectLocked = 7635,
    BankAccountIPOnotSupported = 7636,
    BankNotFound = 7637,
    BillingProvisionRejected = 7638,
    COA_AccMechsAlreadyUsed = 7639,
    COA_AccUsedForManualPosting = 7640,
    COA_AccountIDNotSet = 7641,
    COA_FAExistsInFY = 7642,
    COA_TitleExists = 7643,
    COA_UpdateSubTitle = 7644,
    CostCenterMethodContraCCExpected = 7645,
    CostCenterMethodContraValueExpected = 7646,
    CostCenterMethodPercentsMustAdd = 7647,
    CostCenterMethodSalaryOrRSvExpected = 7648,
    CostCenterMethodSameCCExpected = 7649,
    DBInUse = 7650,
    DVDataViewNotFound = 7651,
    DatabaseClosed = 7652,
    DirectDialog = 7653,
    DuplicatedReminderIgnored = 7654,
    E2204FileInvalidValue = 7655,
    E3100GBMissingCode = 7656,
    ERROR_LICENSE_MIXED_WEB_NAMED_USERS = 7657,
    ERROR_SL_IDConflict = 7658,
    ERROR_USER_NAME_INVALID = 7659,
    ERROR_USER_NAME_IS_NOT_UNIQUE = 7660,
    ESR_WRONG_INVOICE_LENGTH_OR_FREE = 7661,
    ESR_WRONG_INVOICE_LENGTH_OR_FREE_MAX = 7662,
    ErrorInvoiceIsDeferred = 7663,
    ErrorNegativeInfo = 7664,
    ExportDocError = 7665,
    ImportDocError = 7666,
    FORMULA_FILTER_ERROR = 7667,
    FR_NOT_FOUND = 7668,
    FnInTmpFolderDenied = 7669,
    FourEyes_AllInvoicesPaymentRun = 7670,
    HolderPersonNotFound = 7671,
    ID_ACCOUNT_MONEY_INACTIVE = 7672,
    INV_CREDITOR_REFERENCE = 7673,
    Import_Account_Nolonger_Corrupted = 7674,
    Import_Account_NotSet = 7675,
    Import_BankAccount_NotFound = 7676,
    Import_CouldNotHookToRelatedTable = 7677,
    Import_CreatingNewBalance = 7678,
    Import_NameCheck_AlreadyUsedName = 7679,
    InstantPaymentIsCompleted = 7680,
    InvalidInvoice = 7681,
    InvalidPostingType = 7682,
    ItemRemoved = 7683,
    LastPeriodAlreadySettled = 7684,
    LocalError = 7685,
    LockedFinalized = 7686,
    MCMD_SLIB_SELFREFERENCE = 7687,
    ManySession = 7688,
    MixtureOfV1andV2RecurrencesDetected = 7689,
    NO_SQL_TRANSACTION = 7690,
    NoInvoicesReference = 7691,
    NoPartySelectedForPlanned = 7692,
    None_Ext = 7693,
    ObbenixProfileInUse = 7694,
    ObjectWasDisposed = 7695,
    PermanentOpenItemsExist = 7696,
    ReportFilterExists = 7697,
    OperatingWithProjectNotPossible = 7698,
    PartyWithSameNumberAlreadyExists = 7699,
    RC_APIDATA_NORM_GIRO = 7700,
    PaymentRunChangedInstantPayment = 7701,
    PaymentTransactionTypeNotFound = 7702,
    Payment_Run_Instant_Payment_Not_Possible = 7703,
    Payment_Run_Total_Amount_Is_Higher_Than_Allowed = 7704,
    PaymentleavePaymentIsLockedForDeletion = 7705,
    REPORT_IMPORT_ERROR_IS_OUT_OF_REPORTING = 7706,
    RM_VATRateExistAllready = 7707,
    RecurrentTransaction02miltipleFilterMissMatch = 7708,
    RecurrentTransaction1000FilterMissMatch = 7709,
    RecurrentTransaction30701FilterMissMatch = 7710,
    ReminderDayOrderExceeded = 7711,
    ReminderKeyDate = 7712,
    ReminderNone = 7713,
    ReminderNotFindMasterReminderTemplateTable = 7714,
    ReminderValueDate = 7715,
    ReportDataFileReadError = 7716,
    ReportDisabled = 7717,
    ReportExportFailed = 7718,
    ResetUser = 7719,
    SLIB_COATREEVIEW_ACCOUNT_TYPE_CHANGED = 7720,
    SLIB_COATREEVIEW_ACCOUNT_WITHOUT_FIELDS = 7721,
    STANDING_ORDER_BEYOND_FISCAL_YEAR = 7722,
    SendReportFailed = 7723,
    StandingOrderInvoiceWrongInvoiceFID = 7724,
    StandingOrderInvoiceWrongStandingOrderFID = 7725,
    TZ_NEXT = 7726,
    TransactionInvalidPaymentPartner = 7727,
    TransactionInvalidPrePaymentAccount = 7728,
    TransactionInvalidTransactiondateUseOriginal = 7729,
    TransactionIsModified_Amount = 7730,
    TransactionIsModified_Currency = 7731,
    TransactionPaymethodReplacementCreated = 7732,
    TransactionReplaceInvoiceNotNew = 7733,
    VerifyError_COAGridColumnNotExistColumnGroup = 7734,
    VerifyError_COAGridColumnNotExistColumnType = 7735,
    WrongReportTitleFID = 7736,
    ZVW_BookedInvoiceExpected = 7737,
    _cErr_OA_TST_BadGroup = 7738,
    _cErr_WhtCAF_NotFoundROWithWhtCAF_fromCalc = 7739,
    ceInvalidInvoiceSettingsAndOrderSettings_ESRAndESRAsPaymentDoesNotMatch = 7740,
    ceInvalidOrderSettings_UnknownCity = 7741,
    cmCOACounterResultDetected = 7742,
    cmcrInvalidStatementAFID = 7743,
    cmcrInvalidStatementBFID = cmcrInvalidStatementAFID,
    cmcrStatementMethodDeleted = 7744,
    confirmDelete_error_yntype_1s = 7745,
    confirmDelete_error_ytype_DeleteAllPic = 7746,
    csmciNewClientTableUpdateNotSupported = 7747,
    csmcimStatementMethodErrorImportRejected = 7748,
    datCOA_NextID_from_tree_position_Not_found = 7749,
    datMissingIntegrity = 7750,
    datWrongDublets = 7751,
    database_needs_check = 7752,
    eFile = 7753,
    eHalt = 7754,
    errContainsTransactions = 7755,
    err_QrBillIANKeyNotFound = 7756,
    err_import_modify_party = 7757,
    ex_cantDelete_bookingPeriod = 7758,
    geExportFail = 7759,
    paymentInvalidBalance = 7760,
    sec_int_conn_usermode = 7761,
    sec_var_init = 7762,
    sfxFIDNotFound = 7763,
    tcConsolidationChildAccountNumberMismatch = 7764,
    tcConsolidationClientNameMismatch = 7765,
    tzBGRZUORDNUNG_UNBEKANNTER_BELEG = 7766,
    tzBGRZUORDNUNG_UNBEKANNTER_FIBUDOKUMENTTYP = 7767,
    tzBGRZUORDNUNG_UNBEKANNTE_BEZAHLUNGSPOSITION = 7768,
    tzBGRZUORDNUNG_UNBEKANNTE_DEBITORENPOSITION = 7769,
    tzBGRZUORDNUNG_UNBEKANNTE_KREDITORENPOSITION = 7770,
    tzSET_DEFAULT_ABRBEREICH_FAIL = 7771,
    tzUnknownNumber = 7772,
    tzcMultipleVat = 7773,
    warn_partymanager_foreign_to_default_party = 7774,
    TransactionIsLocked = 7775,
  } ;

}
