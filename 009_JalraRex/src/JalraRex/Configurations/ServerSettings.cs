using System.Collections.Generic;
using IxtaVik;

namespace JalraRex.Configurations {
    public class ServerSettings : IServerSettings {
        #region Public Properties
        //--------------------------------------------------------------------------------
        /// <summary>
        /// Server response time to flush command before com port drop
        /// </summary>
        /// <remarks>
        /// When SERVER needs to close client connection it adds flush command to client queue and waits for some time.
        /// BizTalk executes flush commad and clears queue on receipt of it and then responds to server that is already can drop connection.
        /// Unfortunately, not always this happens. There are some factors, that could slow down BizTalk. For example, back-end processing of queue.
        /// To battle with this issue server will force connection drop if BizTalk has not respond for the time set by DropDelay, in milliseconds.
        /// </remarks>
        public int AbortDelay { get; set; }
        //--------------------------------------------------------------------------------
        // PUBLIC PROPERTIES
        //--------------------------------------------------------------------------------
        /// <summary>
        /// Password provided to access the Windows Service.
        /// </summary>
        public string MasterPassword { get; set; }
        //--------------------------------------------------------------------------------
        public List<ObbenixInstance> Instances { get { return new List<ObbenixInstance> { this.Current }; } }
        /// <summary>
        /// Server response time to close command before com port drop
        /// </summary>
        /// <remarks>
        /// When SERVER drops client connection, it adds close command to client queue and waits for some time. 
        /// BizTalk executes close command and clears queue on receipt of it, then responds to server that it is already can drop connection.
        /// Unfortunately, not always this happens. There are some factors, that could slow down BizTalk. For example, back-end processing of queue.
        /// To battle with this issue server will force connection drop if BizTalk has not respond for the time set by DropDelay, in milliseconds.
        /// </remarks>
        public int DropDelay { get; set; } = 1000;
        //--------------------------------------------------------------------------------
        /// <summary>
        /// Abilitates TCP Keep-alive packets
        /// </summary>
        /// <remarks>
        /// KeepAlive packets allow exchange control packets after any communication to ensure, 
        /// that connection between server and client is still alive and if it is indeed, BizTalk still running. 
        /// SlimServer does not uses KeepAlive packets and does not rely upon it because of two reasons - it requires administrator rights and does not detect BizTalk crashes or display print out of paper errors.
        /// </remarks>
        public bool KeepAlive { get; set; } = TzTypesSettings.KeepAlive;
        /// <summary>
        /// Timeout of inactivity before server send first keepalive packet
        /// </summary>
        /// <remarks>
        /// If TCP Keep-alive packets are enabled, server will send packets to ensure that client is still running.
        /// If client is still running but not response, than connection will be closed due to timeout
        /// </remarks>
        public int KeepAliveTime { get; set; } = TzTypesSettings.KeepAliveTime;
        /// <summary>
        /// Interval at which server will send consecutive Keep-alive packets
        /// </summary>
        /// <remarks>
        /// If client does not respond to first Keep-alive packet, server will send consecutive one with period
        /// set by KeepAliveInterval in order to acknowledge that client still detached
        /// </remarks>
        public int KeepAliveInterval { get; set; } = TzTypesSettings.KeepAliveInterval;
        /// <summary>
        /// Abilitates Nagle's algorithm (probably no need to change)
        /// </summary>
        /// <remarks>
        /// Option concerns glitch in TCP Winsock v. 1.1 that cause 200-500ms latency under specific conditions.
        /// Please refer to http://support.microsoft.com/default.aspx?scid=kb;en-us;214397&Product=wsk11
        /// </remarks>
        public bool UseNagleAlgorithm { get; set; } = TzTypesSettings.UseNagleAlgorithm;
        /// <summary>
        /// Timeout (in milliseconds) between journal updates in respective views.
        /// </summary>
        /// <remarks>
        /// Views tend to accumulate calls thinking that calls arrive have a burst-like nature. Thus to reduce screen flickering journal updates every LogInterval interval.
        /// </remarks>
        public int LogInterval { get; set; } = 200;
        /// <summary>
        /// Maximum size of EVENT_LOG text field in bytes
        /// </summary>
        public int MaxLogSize { get; set; } = 10485760;
        /// <summary>
        /// Amount of recent clients for bootpt portal
        /// </summary>
        public int MaxRecentClients { get; set; } = 10;
        /// <summary>
        /// Maximum number of users on WorkstationOperation portal
        /// </summary>
        public int MaxUsers { get; set; } = 1000;
        /// <summary>
        /// Maximum number of visible commands on WorkstationOperation portal
        /// </summary>
        public int MaxVisibleCommands { get; set; } = 1000;
        /// <summary>
        /// Minimum number of visible commands on WorkstationOperation portal
        /// </summary>
        public int MinVisibleCommands { get; set; } = 500;
        /// <summary>
        /// Timeout for reconnect with data request.
        /// </summary>
        /// <remarks>
        ///  ReceiveDataInitTimeout sets a timeout in seconds for workplace after which data transfer could be resumed (if it was interrupted on sql server side). 
        /// If such reconnect occurs before resend of initial data request, this property is ignored.
        /// </remarks>
        public int ReceiveDataInitTimeout { get; set; } = 60;
        /// <summary>
        /// Specifies compression level for SQL data
        /// </summary>
        /// <remarks>
        /// QueryCompression specifies level of data compression for data transfer with SQL server. Standart dictionary is used for compression. By default no compression is applied.
        /// </remarks>
        public byte QueryCompression { get; set; } = TzTypesSettings.CompressionLevel;
        /// <summary>
        /// Timeout between attempts to restore client connection
        /// </summary>
        /// <remarks>
        /// After SQL server sends command to close client, close command is added to client queue. If no BADOK is sent by workplace within RestoreDelay,
        /// SQL server will send "restore serial port" command to workplace to open new serial port. SQL server then will try to connect workplace to it five times without delay.
        /// If workplace still does not connect, SQL server will wait for RestoreDelay and will repeat tries to open connection and so on.
        /// If workplace connects during the RestoreDelay timeout after "restore serial port" command was sent, SQL server will close initial serial port and transfer new one to init procedure (see MR 8.5.2)
        /// Such procedure is done to battle the issue that caused workplace to stop responding after its queue was flushed by close command.
        /// This issue could be related to BizTalk behavior which can close connection assuming thay it is closed already.
        /// </remarks>
        public int RestoreDelay { get; set; } = 3000;
        /// <summary>
        /// Maximum number of printouts in ReverseSelect mode
        /// </summary>
        public int ReverseSelectionCount { get; set; } = 200;
        /// <summary>
        /// Number of retries for failed SQL connection.
        /// </summary>
        public int SqlConnectRetryCount { get; set; } = TzTypesSettings.SqlConnectRetryCount;
        /// <summary>
        /// Time interval in seconds between retries for failed SQL connection.
        /// </summary>
        /// <remarks>
        /// Only SQL connection with Azure Database is affected. On any serious SQL server failover period could be more than 10 seconds and connection might fail.
        /// </remarks>
        public int SqlConnectRetryInterval { get; set; } = TzTypesSettings.SqlConnectRetryInterval;
        /// <summary>
        /// Timeout for connection with sql server
        /// </summary>
        /// <remarks>
        /// ConnectTimeout specifies timeout in seconds during which server should connect to Sql server
        /// </remarks>
        public int SqlConnectTimeout { get; set; } = TzTypesSettings.SqlConnectTimeout;
        /// <summary>
        /// SQL data relative free space factor
        /// </summary>
        /// <remarks>
        /// SqlFreeSpaceFactor limits maximum relative free space that can be reserved during data transfer from server to workplace. 
        /// PACKET_LIMIT parameter is multiplied by this factor and used as a soft limit for reservation search. Such reservation is obtained only if serial port allocates space within this limit.
        /// </remarks>
        public int SqlFreeSpaceFactor { get; set; } = 2;
        /// <summary>
        /// Timeout for SQL locks
        /// </summary>
        public int SqlLockTimeout { get; set; } = TzTypesSettings.SqlLockTimeout;
        /// <summary>
        /// Maximum number of pooling connections
        /// </summary>
        /// <remarks>
        /// SqlMaxPoolSize specifies maximum number of pooled connections
        /// </remarks>
        public int SqlMaxPoolSize { get; set; } = TzTypesSettings.SqlMaxPoolSize;
        /// <summary>
        /// Allowes or disallowes connection pooling
        /// </summary>
        /// <remarks>
        /// SqlPooling, if set, enables connection pooling for SQL server . Pooling allows reduce overhead during connection procedure. 
        /// It is recommended to enable pooling unless SQL server's maximum pooled connections exceeded.
        /// </remarks>
        public bool SqlPooling { get; set; } = TzTypesSettings.SqlPooling;
        /// <summary>
        /// Timeout for SQL statements
        /// </summary>
        /// <remarks>
        /// SqlStatementTimeout specifies timeout in seconds during which server waits for Sql server to respond to query. 
        /// No need to change, if server database is on the same computer.
        /// </remarks>
        public int SqlStatementTimeout { get; set; } = TzTypesSettings.SqlStatementTimeout;
        /// <summary>
        /// Amount of time in seconds needed to resume scheduler since any client attach to server
        /// </summary>
        /// <remarks>
        /// StartindPeriod specifies timeout in seconds needed to stabilize traffic after client connection before server can power up some resource consuming but exchange independant tasks. 
        /// Such delay is needed to prevent overload while client is trying to receive massive downlod.
        /// </remarks>
        public int StartingPeriod { get; set; } = 300;
        /// <summary>
        /// Stabilization delay after opening port for serial monitor
        /// </summary>
        /// <remarks>
        /// StartingInterval specifies delay in seconds after port opening for serial monitor, to wait before starting monitor
        /// </remarks>
        public int StartingInterval { get; set; } = 5;
        /// <summary>
        /// Delay in milliseconds between remote system command execution and response on command completion in NextCommandMode
        /// </summary>
        /// <remarks>
        ///SysCmdWaitDelay specifies delay in milliseconds between execution of remote system command and response with command result
        ///This time is required to let any remote processes aquire first, as they might be in pending state due to antivirus activity.
        ///For example, in NextCommandMode remote process remains in "Starting" status for some time which results in server waiting for process to terminate instead
        ///of sending command result.
        /// </remarks>
        public int SysCmdWaitDelay { get; set; } = 1000;
		#endregion

		#region Protected and Private Properties

		/// <summary>
		/// Current instance
		/// </summary>
		public ObbenixInstance Current { get; private set; } = new ObbenixInstance(string.Empty, true, null);
		/// <summary>
		/// VVM communication amount of data allowed to be downvloaded in one exchange in bytes 
		/// </summary>
		/// <remarks>
		/// Server will not try to reserve more space than set by WorkingSetSize propery. If reservation limit is exceeded, data is split and submitted in several requests.
		/// </remarks>
		public int WorkingSetSize { get; set; } = TzTypesSettings.workingSetSize;
		
		/// <summary>
		/// Flag indicating to use HideTask
		/// </summary>
		public bool UseHiddenTasks { get; set; } = false;
		
		/// <summary>
		/// Flag indicating to use DMS Pending documents
		/// </summary>
		public bool UseDMSPendingDocuments { get; set; } = false;
		#endregion
	}
}
