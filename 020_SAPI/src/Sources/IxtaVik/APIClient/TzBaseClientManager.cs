/*
 * Keeps one TCP connection, optionally upgraded to TLS, to a server and runs TzQuery commands over
 * it: login, synchronous and callback-based requests, aborts and automatic reconnection. Connect
 * starts a receive thread that calls ConnectCore, then reads each reply into m_query and passes it
 * to ReadQuery. ReadQuery flags waiting callbacks for SysHandler and queues the reply for
 * ReadQueryHandler, which completes a waiting ProcessQuery or raises system events. Any thread
 * sends through SendQuery, one sender at a time. Failed reads lead to CheckNetwork and possibly
 * Reconnect, which falls back to Disconnect. Init must run before Connect, and Connect before
 * Login.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DradaVel;
using IxtaVik;

namespace JalveTo
{
	[Guid("7CC32659-0EA8-4F4B-A80D-DDF50616F3D3")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(false)]
	public class TzBaseClientManager : IDisposable, IQueryManager
	{
		/// <summary>
		/// Cleared after a successful login re-send or ReconnectRequest in Reconnect; being static,
		/// it is shared by every manager in the process.
		/// </summary>
		public static bool forceReconnect = false;

		/// <summary>
		/// Sleep and poll step, in milliseconds for Thread.Sleep, used in DoneTCPClient and
		/// Reconnect and passed to WaitResult in ProcessQuery; the Delay setter keeps it between 1
		/// and 999.
		/// </summary>
		private static int delay = 1;

		protected static bool isAppRunning = true;

		private static readonly object syncLicenseServer = new object();

		protected TzClientManagerSettings clientSettings;

		protected bool isAPILogin;

		protected Guid id = Guid.Empty;

		protected string appID = "OBBENIX API";

		protected string loginMsg = string.Empty;

		protected bool withShowMessages = false;

		protected bool withConciliator;

		protected string serverCertName = "Obbenix Server";

		protected string serverCertThumbprint;

		protected string clientVersion = string.Empty;

		protected string serverVersion = string.Empty;

		protected volatile bool useReconnecting = true;

		/// <summary>
		/// Result of the last reply or probe, written by ReadQuery, InitSSL and CheckNetworkCore
		/// and reset at the start of each connect attempt.
		/// </summary>
		protected volatile TzCommandError lastReadedResult;

		protected volatile bool isExitThreadProcessing;

		protected volatile bool isConnecting;

		protected volatile bool isReconnectNeeded;

		protected volatile bool isDisposed;

		protected volatile bool isRecieving;

		protected volatile bool isReconnecting;

		protected volatile bool isRestartConciliatorNeeded;

		protected volatile bool isDisconnected;

		protected volatile bool isRedirecting;

		protected Client client = new Client();

		protected FiscalYear fiscalYear = new FiscalYear();

		protected VATPeriod vatPeriod = new VATPeriod();

		protected RepLanguage repLanguage = new RepLanguage();

		protected SynchronizationContext synchronizationContext;

		protected object syncActiveForm = new object();

		protected bool withMessages = true;

		protected bool m_isLogined;

		protected Exception internalException;

		/// <summary>
		/// Holds the ServerLogin query only while Login runs, so a Reconnect that happens during
		/// login can re-send it instead of a ReconnectRequest.
		/// </summary>
		protected TzQuery loginQuery;

		/// <summary>
		/// Copied into blockedMessages by Init.
		/// </summary>
		private static readonly int[] messages = new int[9] { 260, 262, 256, 513, 515, 516, 518, 519, 521 };

		/// <summary>
		/// Last network failure; its message becomes netMessage, which ConnectCore, CheckNetwork
		/// and Reconnect report.
		/// </summary>
		private Exception netException;

		/// <summary>
		/// Buffer for the reply being received; ResetData swaps in a fresh instance before each
		/// read, so the object handed to ReadQuery and queued stays intact.
		/// </summary>
		private TzQuery m_query = new TzQuery();

		private readonly object breakEventSync = new object();

		private readonly object resetEventSync = new object();

		/// <summary>
		/// True when the last OnReceiveData call read a complete reply into m_query.
		/// </summary>
		private bool isReceive;

		/// <summary>
		/// Set when a read or send fails or a kick arrives; tells the receive loop to run
		/// CheckNetwork.
		/// </summary>
		private bool checkNetwork;

		private bool kicked;

		private string kickedMessage = string.Empty;

		private string netMessage = string.Empty;

		/// <summary>
		/// Signalled by DoneTCPClient to cancel a pending connect or data wait; reset before each
		/// connect and each receive.
		/// </summary>
		private ManualResetEvent breakEvent = new ManualResetEvent(initialState: false);

		/// <summary>
		/// Set by SendQuery after every write so a pending WaitData in OnReceiveData returns and
		/// the read is retried.
		/// </summary>
		private ManualResetEvent resetEvent = new ManualResetEvent(initialState: false);

		/// <summary>
		/// Signalled while SendQuery writes to the stream; OnReceiveData then retries its read
		/// instead of treating the interruption as a failure.
		/// </summary>
		private ManualResetEvent sendEvent = new ManualResetEvent(initialState: false);

		/// <summary>
		/// Auto-reset gate that lets one SendQuery at a time write; ConnectCore opens it after
		/// connecting and closes it again when connecting fails.
		/// </summary>
		private AutoResetEvent sendingEvent = new AutoResetEvent(initialState: false);

		private string serverInstance = string.Empty;

		/// <summary>
		/// Set by Interrupt; makes SendQuery and ProcessQuery give up and turns the next received
		/// reply into UserAbort.
		/// </summary>
		private volatile bool isInterruptProcessing;

		private volatile bool isAbortProcessing;

		/// <summary>
		/// Enabled by Init and cleared by Done; the reply and callback handlers stop as soon as it
		/// is false.
		/// </summary>
		private volatile bool isSystemProcessing;

		/// <summary>
		/// Set once by OnDisconnectRequired until Disconnect clears it; waiting sends and queries
		/// give up while it is set.
		/// </summary>
		private volatile bool m_isDisconnectRequired;

		private volatile bool m_isConnected;

		private bool isStandaloneAllow = true;

		private bool isDropUser;

		private bool isSSL;

		protected bool withGUI = false;

		private bool useMessageFiltering = true;

		private bool useDefaults = true;

		private bool useWaitCursor = true;

		private bool useAppDoEvents;

		private bool autoSetContraAccount = true;

		private bool useCertificateValidation = true;

		private string errorCaption = string.Empty;

		private string errorMessage = string.Empty;

		private string errorDescription = string.Empty;

		private string insallationCode = string.Empty;

		private string serverInsallationCode = string.Empty;

		private int compatibleResult;

		private int netTimeout;

		private readonly object syncQueryQueue = new object();

		private readonly object syncConObject = new object();

		private readonly object syncLoginStatusObject = new object();

		private readonly object syncDictRegisteredQueries = new object();

		private readonly object syncLoginForm = new object();

		/// <summary>
		/// Callback requests from QueryWithCallback, guarded by syncDictRegisteredQueries;
		/// ReadQuery marks entries as read, and SysHandler sends, invokes and removes them.
		/// </summary>
		private List<CallbackData> listRegisteredQueries = new List<CallbackData>();

		private HashSet<int> blockedMessages = new HashSet<int>();

		private HashSet<IntPtr> allowedFormList = new HashSet<IntPtr>();

		/// <summary>
		/// GUID of the last non-system query sent, used by AbortCore to address the abort and by
		/// Reconnect to label a login reply.
		/// </summary>
		private Guid sendQueryGuid = Guid.Empty;

		/// <summary>
		/// Signalled at the end of ConnectCore so Connect, waiting on another thread, can read the
		/// outcome.
		/// </summary>
		private ManualResetEvent connectEvent = new ManualResetEvent(initialState: false);

		/// <summary>
		/// Run gate for the receive thread: set while connected so it keeps reading, reset to park
		/// it; Connect sets it to make the thread call ConnectCore.
		/// </summary>
		private ManualResetEvent receiveThreadEvent = new ManualResetEvent(initialState: false);

		private string connectMessage = string.Empty;

		/// <summary>
		/// Signalled while a synchronous ProcessQuery is in progress.
		/// </summary>
		private ManualResetEvent syncProcessingEvent = new ManualResetEvent(initialState: false);

		private readonly TzEventLocker exceptionLocker = new TzEventLocker(true);

		private readonly List<Guid> interruptCommands = new List<Guid>();

		private readonly List<ManualResetEvent> waitQueries = new List<ManualResetEvent>();

		/// <summary>
		/// Pending synchronous queries; ProcessQuery registers and waits on an item,
		/// ReadQueryHandler passes replies to it, and CancelQueryItems completes all of them at
		/// once.
		/// </summary>
		private TzQueryItems queryItems = new TzQueryItems();

		/// <summary>
		/// Maps a system query GUID to the object that sent it, so ReadQuery can put the Sender
		/// back on the reply; guarded by syncQueryQueue.
		/// </summary>
		private readonly Dictionary<Guid, object> dictSystemQueries = new Dictionary<Guid, object>();

		private Version currServerVersion;

		private ConnectionStatus connStatus;

		private int DefReadTimeout = -1;

		private int DefSendTimeout = -1;

		private TzCommandError cmdError;

		private readonly object lockInfoObj = new object();

		private CmdLockInfo lockInfo = new CmdLockInfo();

		private readonly object syncLog = new object();

		private readonly object syncAsyncLock = new object();

		/// <summary>
		/// Counts synchronous ProcessQuery calls in progress; together with asyncEvent it keeps the
		/// async shortcut closed while any of them runs.
		/// </summary>
		private TzEventLocker asyncLocker = new TzEventLocker(true);

		private ManualResetEvent asyncEvent = new ManualResetEvent(initialState: true);

		/// <summary>
		/// Signalled while no ReadQueryHandler runs; ReadQuery starts a new handler only when it is
		/// set.
		/// </summary>
		private ManualResetEvent readQueryHandlerEvent = new ManualResetEvent(initialState: true);

		private readonly ManualResetEvent sysQueryEvent = new ManualResetEvent(initialState: false);

		/// <summary>
		/// Signalled while no SysHandler runs; ReadQuery and QueryWithCallback start one only when
		/// it is set.
		/// </summary>
		private ManualResetEvent sysHandlerEvent = new ManualResetEvent(initialState: true);

		private TcpClient tcpClient;

		private Thread receiveThread;

		private Thread sysThread;

		/// <summary>
		/// Replies waiting for ReadQueryHandler; created by Init and guarded by syncQueryQueue.
		/// </summary>
		private Queue<TzQuery> queryQueue;

		private NetworkStream networkStream;

		private SslStream sslStream;

		public TzEventLocker UserLocker { get; private set; } = new TzEventLocker(true);

		public TzClientManagerSettings Settings
		{
			get
			{
				return clientSettings;
			}
			set
			{
				if (value != null)
				{
					clientSettings = value;
				}
			}
		}

		public string ServerIP
		{
			get
			{
				return clientSettings.ServerIP;
			}
			set
			{
				clientSettings.ServerIP = value;
			}
		}

		public string ServerAddress
		{
			get
			{
				return clientSettings.ServerAddress;
			}
			set
			{
				clientSettings.ServerAddress = value;
			}
		}

		public string ServerAddress1 => TzTypesSettings.GetServerAddress(clientSettings.ServerIP, clientSettings.ServerPort);

		/// <summary>
		/// Uses the ip\instance form once a login reply has named a server instance, otherwise the
		/// ip and port form of ServerAddress1.
		/// </summary>
		public string ServerAddress2
		{
			get
			{
				if (string.IsNullOrEmpty(serverInstance))
				{
					return ServerAddress1;
				}
				return string.Format("{0}\\{1}", clientSettings.ServerIP, serverInstance);
			}
		}

		public int ServerPort
		{
			get
			{
				return clientSettings.ServerPort;
			}
			set
			{
				clientSettings.ServerPort = value;
			}
		}

		public string PassKey
		{
			get
			{
				return clientSettings.PassKey;
			}
			set
			{
				clientSettings.PassKey = value;
			}
		}

		public string LoginName
		{
			get
			{
				return clientSettings.LoginName;
			}
			set
			{
				clientSettings.LoginName = value;
			}
		}

		public string Password
		{
			get
			{
				return clientSettings.Password;
			}
			set
			{
				clientSettings.Password = value;
			}
		}

		public bool IsSysLogin
		{
			get
			{
				return clientSettings.IsSysLogin;
			}
			set
			{
				clientSettings.IsSysLogin = value;
			}
		}

		public bool IsSSO
		{
			get
			{
				return clientSettings.IsSSO;
			}
			set
			{
				clientSettings.IsSSO = value;
			}
		}

		public bool SavePassword
		{
			get
			{
				return clientSettings.SavePassword;
			}
			set
			{
				clientSettings.SavePassword = value;
			}
		}

		public bool ClientSelectionOnLogin
		{
			get
			{
				return clientSettings.ClientSelectionOnLogin;
			}
			set
			{
				clientSettings.ClientSelectionOnLogin = value;
			}
		}

		public bool IsAutoLogin
		{
			get
			{
				return clientSettings.IsAutoLogin;
			}
			set
			{
				clientSettings.IsAutoLogin = value;
			}
		}

		public ConnectionStatus ConnectionStatus => connStatus;

		public Guid ID => id;

		public bool IsLogined => m_isLogined;

		public bool IsConnected => m_isConnected;

		public bool IsConnecting => isConnecting;

		public bool IsProcessing => queryItems.IsProcessing;

		public bool IsQueryProcessing
		{
			get
			{
				bool result = false;
				lock (m_query.SyncRoot)
				{
					if (m_query != null)
					{
						result = m_query.isProcessing;
					}
				}
				return result;
			}
		}

		public bool IsDropUser
		{
			get
			{
				return isDropUser;
			}
			set
			{
				isDropUser = value;
			}
		}

		public bool IsDisposed
		{
			get
			{
				return isDisposed;
			}
			set
			{
				isDisposed = value;
			}
		}

		public bool IsStandaloneAllow
		{
			get
			{
				return isStandaloneAllow;
			}
			set
			{
				isStandaloneAllow = value;
			}
		}

		public bool UseWaitCursor
		{
			get
			{
				return useWaitCursor;
			}
			set
			{
				useWaitCursor = value;
			}
		}

		public bool UseReconnecting
		{
			get
			{
				return useReconnecting;
			}
			set
			{
				useReconnecting = value;
			}
		}

		public bool UseAppDoEvents
		{
			get
			{
				return useAppDoEvents;
			}
			set
			{
				useAppDoEvents = value;
			}
		}

		public bool UseDefaults
		{
			get
			{
				return useDefaults;
			}
			set
			{
				useDefaults = value;
			}
		}

		public bool UseSSL
		{
			get
			{
				return clientSettings.UseSSL;
			}
			set
			{
				clientSettings.UseSSL = value;
			}
		}

		public bool UseMessageFiltering
		{
			get
			{
				return useMessageFiltering;
			}
			set
			{
				useMessageFiltering = value;
			}
		}

		public bool IsSSL => isSSL;

		public bool IsKicked => kicked;

		public string KickedMessage => kickedMessage;

		public bool UseCertificateValidation
		{
			get
			{
				return useCertificateValidation;
			}
			set
			{
				useCertificateValidation = value;
			}
		}

		public bool AutoSetContraAccount
		{
			get
			{
				return autoSetContraAccount;
			}
			set
			{
				autoSetContraAccount = value;
			}
		}

		public bool AllowNonCompatibleLogin
		{
			get
			{
				return clientSettings.AllowNonCompatibleLogin;
			}
			set
			{
				clientSettings.AllowNonCompatibleLogin = value;
			}
		}

		public bool IsDisconnectRequired => m_isDisconnectRequired;

		public bool WithConciliator => withConciliator;

		public bool IsReconnecting => isReconnecting;

		public int CompatibleResult
		{
			get
			{
				return compatibleResult;
			}
			set
			{
				compatibleResult = value;
			}
		}

		public int LocalizationID
		{
			get
			{
				return TzTypesSettings.LocalizationID;
			}
			set
			{
				TzTypesSettings.LocalizationID = value;
			}
		}

		public Version ServerVersion => currServerVersion;

		public string ServerInstance => serverInstance;

		public string ErrorCaption => errorCaption;

		public string ErrorMessage => errorMessage;

		public string ErrorDescription => errorDescription;

		public string ServerInstallationCode => serverInsallationCode;

		public string InstallationCode => insallationCode;

		public string LoginMsg => loginMsg;

		public TzCommand Cmd { get; private set; }

		public TzCommandError CmdError
		{
			get
			{
				return cmdError;
			}
			set
			{
				cmdError = value;
			}
		}

		public string CertThumbprint
		{
			get
			{
				return clientSettings.CertThumbprint;
			}
			set
			{
				clientSettings.CertThumbprint = value;
			}
		}

		public bool CheckCertRevocation
		{
			get
			{
				return clientSettings.CheckCertRevocation;
			}
			set
			{
				clientSettings.CheckCertRevocation = value;
			}
		}

		public string ServerCertThumbprint => serverCertThumbprint;

		public string ClientName => client[TzClientFilter.Name].StringTrimValue;

		public bool WithGUI
		{
			get
			{
				return withGUI;
			}
			set
			{
				withGUI = value;
			}
		}

		public bool WithMessages
		{
			get
			{
				return withMessages;
			}
			set
			{
				withMessages = value;
			}
		}

		/// <summary>
		/// Shares its field with UseReconnecting.
		/// </summary>
		public bool UseAutoReconnect
		{
			get
			{
				return useReconnecting;
			}
			set
			{
				useReconnecting = value;
			}
		}

		public string LogFilePath { get; set; }

		private string CertificatesPath => Path.Combine(TzTypesSettings.GetAppDataDirectory(), "Certificates");

		private bool IsConnectToLocalServer
		{
			get
			{
				string text = ServerIP.Trim().ToLower();
				if (text != "localhost" && text != "127.0.0.1")
				{
					return text == Environment.MachineName.ToLower();
				}
				return true;
			}
		}

		public System.Exception InternalException => internalException;

		public bool IsAsyncCommands { get; set; }

		private int ReceiveTimeout => tcpClient?.ReceiveTimeout ?? 0;

		private string CancelledByUser => new TzQueryCancelledException().Message;

		private string ReconnectingString => TzLocalization.CreateText(510157u, "Reconnecting...");

		/// <summary>
		/// Reads and writes go through the SslStream once InitSSL succeeded; OnReceiveData still
		/// waits for incoming data on the raw networkStream.
		/// </summary>
		private Stream NetStream
		{
			get
			{
				if (!IsSSL)
				{
					return networkStream;
				}
				return sslStream;
			}
		}

		/// <summary>
		/// Both accessors copy under lockInfoObj, so callers never share the stored instance.
		/// </summary>
		private CmdLockInfo LockInfo
		{
			get
			{
				lock (lockInfoObj)
				{
					return new CmdLockInfo(lockInfo);
				}
			}
			set
			{
				lock (lockInfoObj)
				{
					lockInfo = new CmdLockInfo(value);
				}
			}
		}

		public int SetupX64FileLength { get; private set; }

		public int SetupX86FileLength { get; private set; }

		/// <summary>
		/// Values outside 1 to 999 are ignored, so delay stays positive.
		/// </summary>
		public static int Delay
		{
			get
			{
				return delay;
			}
			set
			{
				if (value > 0 && value < 1000)
				{
					delay = value;
				}
			}
		}

		public event NullEventHandler Disposed;

		public event QueryEventHandler QueryProcessed;

		public event QueryEventHandler SystemQueryProcessed;

		public event QueryEventHandler ErrorProcessed;

		public event QueryEventHandler OnReadData;

		public event QueryEventHandler OnSendData;

		public event TimeSpanEventHandler OnWaitData;

		public TzBaseClientManager()
			: this(autoInit: true)
		{
		}

		/// <summary>
		/// With autoInit false, Init must be called later through InitManager; until then
		/// queryQueue is null and isSystemProcessing is false, so received replies cannot be
		/// queued. The TzQuery log hooks are static, so the most recently constructed manager
		/// receives TzQuery's log output.
		/// </summary>
		public TzBaseClientManager(bool autoInit)
		{
			if (autoInit)
			{
				Init();
			}
			TzQuery.OnLogMessage = OnLogMessage;
			TzQuery.OnLogException = OnLogException;
		}

		public void AddMessage(string msg, bool show = true, TzCommandError result = TzCommandError.NoResult)
		{
		}

		/// <summary>
		/// Acts only on the first request until Disconnect clears m_isDisconnectRequired.
		/// Disconnect is posted to the synchronization context or the thread pool with
		/// withExitContext true, so it skips the Logout round trip and does not run on the receive
		/// thread that usually calls this.
		/// </summary>
		protected virtual void OnDisconnectRequired()
		{
			OnLogMessage("TzClientManager.OnDisconnectRequired", "");
			if (!m_isDisconnectRequired)
			{
				m_isDisconnectRequired = true;
				connStatus = ConnectionStatus.DISCONNECT_REQUIRED;
				if (!isDisposed)
				{
					if (synchronizationContext != null)
					{
						synchronizationContext.Post(delegate(object state)
						{
							Disconnect((bool)state);
						}, true);
					}
					else
					{
						ThreadPool.QueueUserWorkItem(delegate
						{
							Disconnect(true);
						});
					}
				}
			}
		}

		/// <summary>
		/// Raises Disposed before Done disconnects and saves settings.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.Disposed?.Invoke();
				Done();
			}
		}

		/// <summary>
		/// Prepares the state needed before the first connect: settings are loaded only if none
		/// were assigned, the language only if none is current, and queryQueue plus
		/// isSystemProcessing enable the reply handlers. Calling it again subscribes
		/// OnDebugModeChanged once more and replaces the queue.
		/// </summary>
		protected virtual void Init()
		{
			IsAsyncCommands = false;
			OnLogMessage("TzClientManager.Init", string.Format("Product Version: {0}\tTypes Version: {1}", TzTypesSettings.ProductVersion, TzUtils.GetFileVersion()));
			ResetData();
			if (clientSettings == null)
			{
				clientSettings = OnCreateSettings();
			}
			TzTypesSettings.OnDebugModeChanged += OnDebugModeChanged;
			if (TzLocalization.CurrentLanguage == null)
			{
				TzLocalization.Load(TzTypesSettings.Language);
			}
			int[] array = messages;
			foreach (int item in array)
			{
				blockedMessages.Add(item);
			}
			TzHandleUtils.ClearAllowHandles();
			queryQueue = new Queue<TzQuery>();
			isSystemProcessing = true;
			clientVersion = TzUtils.GetFileVersion();
		}

		/// <summary>
		/// Runs once; isDisposed is set first so a repeated call returns false. Reconnecting is
		/// switched off before Disconnect so the teardown does not start a new attempt, then
		/// sysThread gets one second to end before it is aborted, and settings are saved.
		/// </summary>
		protected virtual bool Done()
		{
			if (isDisposed)
			{
				return false;
			}
			isDisposed = true;
			OnLogMessage("TzClientManager.Done", "Done...");
			try
			{
				useReconnecting = false;
				Disconnect();
				isSystemProcessing = false;
				if (sysThread != null && sysThread != Thread.CurrentThread)
				{
					if (sysThread.IsAlive)
					{
						sysThread.Join(1000);
					}
					if (sysThread.IsAlive)
					{
						sysThread.Abort();
						sysThread.Join();
					}
					sysThread = null;
				}
				clientSettings.Save();
				TzTypesSettings.OnDebugModeChanged -= OnDebugModeChanged;
				return true;
			}
			finally
			{
				OnLogMessage("TzClientManager.Done", "Done...OK");
			}
		}

		protected virtual void OnSystemQuery(TzQuery query)
		{
			GenerateEvents(query);
		}

		protected virtual void OnLogined(TzQuery query)
		{
			OnLogMessage("TzClientManager.OnLogined", "");
		}

		/// <summary>
		/// Called by Reconnect after a successful ReconnectRequest; restores login info from the
		/// reply and marks the session as logged in again.
		/// </summary>
		protected virtual void OnRelogined(TzQuery query)
		{
			OnLogMessage("TzClientManager.OnRelogined", "");
			FillLoginInfo(query.DS);
			m_isLogined = true;
		}

		protected virtual void OnLogouted(TzQuery query)
		{
			OnLogMessage("TzClientManager.OnLogouted", "");
		}

		/// <summary>
		/// Parks the receive thread after a successful logout.
		/// </summary>
		protected virtual void OnLogouted2(TzQuery query)
		{
			OnLogMessage("TzClientManager.OnLogouted2", "");
			receiveThreadEvent.Reset();
		}

		protected virtual void OnErrorProcessed(TzQuery query)
		{
			TzDelegateProvider.GenerateEvent(this.ErrorProcessed, query);
		}

		protected virtual void OnDebugModeChanged()
		{
		}

		protected virtual WaitHandle RestartClientConciliator()
		{
			return null;
		}

		protected virtual void OnExceptionCatched(string source, Exception ex)
		{
			OnLogMessage(source, ex.Message);
			OnLogException(source, ex);
		}

		protected virtual void SendData(TzQuery sendQuery)
		{
			TzDelegateProvider.GenerateEvent(this.OnSendData, sendQuery);
		}

		protected virtual void ReadData(TzQuery readQuery)
		{
			TzDelegateProvider.GenerateEvent(this.OnReadData, readQuery);
		}

		protected virtual TzClientManagerSettings OnCreateSettings()
		{
			return TzSettings.LoadSettings<TzClientManagerSettings>();
		}

		protected virtual bool SaveSettings()
		{
			if (Settings == null)
			{
				return false;
			}
			return Settings.Save();
		}

		/// <summary>
		/// Routes one received reply and returns false only when the receive loop should stop. An
		/// empty CmdGUID is the lost-connection marker: every pending synchronous query is
		/// completed with it and false is returned. ServerProgress and Ping replies stop here; a
		/// Kick records the server's message and, for SysReconnectNeeded or ManySession, marks the
		/// session kicked so CheckNetwork runs. Other replies go to a matching callback entry and
		/// into queryQueue.
		/// </summary>
		protected virtual bool ReadQuery(TzQuery query)
		{
			bool result = false;
			try
			{
				Guid cmdGUID = query.CmdGUID;
				if (cmdGUID == Guid.Empty)
				{
					CancelQueryItems(query);
					return false;
				}
				lastReadedResult = query.Result;
				// Replies to CheckNetworkNS, Ping, ServerProgress and GenerateSource skip
				// OnReadQuery's logging unless debug mode or a LogLevel above 0 is on.
				if ((query.Cmd != TzCommand.CheckNetworkNS && query.Cmd != TzCommand.Ping && query.Cmd != TzCommand.ServerProgress && query.Cmd != TzCommand.GenerateSource) || TzTypesSettings.isDebugMode || TzTypesSettings.LogLevel > 0)
				{
					OnReadQuery(query);
				}
				if (query.QueryType == TzQueryType.System)
				{
					switch (query.Cmd)
					{
					case TzCommand.Kick:
					{
						System.Data.DataTable dataTable = query.DS.Tables["Message"];
						if (dataTable != null && dataTable.Rows.Count > 0)
						{
							string text = Convert.ToString(dataTable.Rows[0]["msg"]).Trim();
							AddMessage(string.Format("{0}: {1}", TzLocalization.GetEnumText(query.Cmd), text), withShowMessages, query.Result);
							OnLogMessage("TzClientManager..ReadQuery", "System message: " + text);
							kickedMessage = text;
						}
						if (query.Result == TzCommandError.SysReconnectNeeded || query.Result == TzCommandError.ManySession)
						{
							kicked = true;
							checkNetwork = true;
						}
						break;
					}
					case TzCommand.ServerProgress:
						return true;
					case TzCommand.Ping:
						return true;
					}
				}
				// A reply for a live, uncancelled callback entry keeps its DataSet because the
				// callback reads it after this method returns; the finally block then starts
				// SysHandler if it is idle.
				lock (syncDictRegisteredQueries)
				{
					foreach (CallbackData listRegisteredQuery in listRegisteredQueries)
					{
						if (!(listRegisteredQuery.ID == cmdGUID))
						{
							continue;
						}
						if (!listRegisteredQuery.IsCancel && !listRegisteredQuery.isDisposed)
						{
							query.AutoDisposingDS = false;
							listRegisteredQuery.isReaded = true;
							listRegisteredQuery.readQuery = query;
							result = true;
						}
						break;
					}
				}
				// Enqueueing and the idle check happen under syncQueryQueue, the same lock the
				// handler holds when it finds the queue empty and signals idle, so a reply queued
				// just as the handler finishes starts a new handler.
				lock (syncQueryQueue)
				{
					if (dictSystemQueries.ContainsKey(query.CmdGUID))
					{
						query.Sender = dictSystemQueries[query.CmdGUID];
					}
					queryQueue.Enqueue(query);
					if (readQueryHandlerEvent.WaitOne(0, exitContext: false))
					{
						ThreadPool.QueueUserWorkItem(ReadQueryHandler);
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.ReadQuery", ex);
				netException = ex;
				netMessage = ex.Message;
				return false;
			}
			finally
			{
				if (result)
				{
					query.AutoDisposingDS = false;
					if (sysHandlerEvent.WaitOne(0, exitContext: false))
					{
						ThreadPool.QueueUserWorkItem(SysHandler);
					}
				}
			}
		}

		/// <summary>
		/// Thread-pool loop that drains queryQueue in arrival order. System replies go to
		/// OnSystemQuery, posted as a copy without its DataSet when a synchronization context
		/// exists; other replies are passed to queryItems.OnResult, which ProcessQuery waits on.
		/// Disposed replies are skipped.
		/// </summary>
		private void ReadQueryHandler(object state)
		{
			try
			{
				readQueryHandlerEvent.Reset();
				if (string.IsNullOrEmpty(Thread.CurrentThread.Name))
				{
					Thread.CurrentThread.Name = "ReadQueryHandlerThread";
				}
				TzQuery query = null;
				do
				{
					query = null;
					lock (syncQueryQueue)
					{
						if (queryQueue.Count > 0)
						{
							query = queryQueue.Dequeue();
						}
						else
						{
							readQueryHandlerEvent.Set();
						}
					}
					// The loop ends both when the queue is empty and when processing was switched
					// off, leaving any queued replies for a later handler.
					if (!isSystemProcessing || query == null)
					{
						return;
					}
					if (query.IsDisposed)
					{
						query = null;
						continue;
					}
					if (query.QueryType == TzQueryType.System)
					{
						if (synchronizationContext != null)
						{
							synchronizationContext.Post(delegate(object obj)
							{
								OnSystemQuery((TzQuery)obj);
							}, query.GetCopy(copyDS: false));
						}
						else
						{
							OnSystemQuery(query);
						}
						continue;
					}
					queryItems.OnResult(query);
				}
				while (query != null);
			}
			catch (ThreadAbortException)
			{
				// An abort of this pool thread is cancelled so the pool thread survives;
				// readQueryHandlerEvent is still set in the finally block.
				Thread.ResetAbort();
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.ReadQueryHandler", ex);
			}
			finally
			{
				readQueryHandlerEvent.Set();
			}
		}

		/// <summary>
		/// Drives callback requests from listRegisteredQueries. Each pass, under the list lock,
		/// drops disposed and cancelled entries, takes out answered entries that have a callback,
		/// and collects unsent ones. Outside the lock it runs the callbacks, posting them to the
		/// synchronization context when withInvoke is set, then sends the collected requests.
		/// Passes repeat until one finds nothing to do or isSystemProcessing turns false.
		/// </summary>
		private void SysHandler(object state)
		{
			try
			{
				sysHandlerEvent.Reset();
				if (string.IsNullOrEmpty(Thread.CurrentThread.Name))
				{
					Thread.CurrentThread.Name = "SysHandlerThread";
				}
				do
				{
					List<CallbackData> list = new List<CallbackData>();
					List<CallbackData> list2 = new List<CallbackData>();
					lock (syncDictRegisteredQueries)
					{
						int num = 0;
						while (num < listRegisteredQueries.Count)
						{
							if (!isSystemProcessing)
							{
								return;
							}
							CallbackData callbackData = listRegisteredQueries[num];
							if (callbackData.isDisposed)
							{
								listRegisteredQueries.RemoveAt(num);
								continue;
							}
							if (callbackData.IsCancel)
							{
								callbackData.Dispose(true, true);
								listRegisteredQueries.RemoveAt(num);
								continue;
							}
							if (callbackData.isReaded && callbackData.callback != null)
							{
								list.Add(callbackData);
								listRegisteredQueries.RemoveAt(num);
								continue;
							}
							if (!callbackData.isSended)
							{
								if (callbackData.withDelay)
								{
									list2.Add(callbackData);
								}
								else
								{
									// Inserting at 0 puts undelayed requests ahead of all delayed
									// ones; among undelayed entries the later one ends up first.
									list2.Insert(0, callbackData);
								}
							}
							num++;
						}
					}
					if (list.Count == 0 && list2.Count == 0)
					{
						break;
					}
					foreach (CallbackData item in list)
					{
						if (!isSystemProcessing)
						{
							return;
						}
						if (item.isDisposed)
						{
							continue;
						}
						if (item.IsCancel)
						{
							item.Dispose(true, true);
							continue;
						}
						if (item.withInvoke && synchronizationContext != null)
						{
							synchronizationContext.Post(delegate(object obj)
							{
								((CallbackData)obj).callback(((CallbackData)obj).readQuery);
							}, item);
						}
						else
						{
							item.callback(item.readQuery);
						}
						if (!isSystemProcessing)
						{
							return;
						}
					}
					foreach (CallbackData item2 in list2)
					{
						if (!isSystemProcessing)
						{
							return;
						}
						if (item2.isDisposed)
						{
							continue;
						}
						if (item2.IsCancel)
						{
							item2.Dispose(true, true);
							continue;
						}
						// A delayed request whose Time is below 100 ends this send pass, so it and
						// every request after it wait for a later pass.
						if (item2.Time < 100 && item2.withDelay)
						{
							break;
						}
						OnSendQuery(item2.sendQuery);
						// Only a successful send marks the entry as sent; a failed one stays
						// unsent and is tried again on a later pass.
						if (SendQuery(item2.sendQuery))
						{
							item2.isSended = true;
						}
						if (!isSystemProcessing)
						{
							return;
						}
					}
				}
				while (isSystemProcessing);
			}
			catch (ThreadAbortException)
			{
				Thread.ResetAbort();
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.SysHandler", ex);
			}
			finally
			{
				sysHandlerEvent.Set();
			}
		}

		protected virtual void OnBeforeReconnect()
		{
		}

		protected virtual bool IsAutoReconnectNeededAfterKick()
		{
			return false;
		}

		/// <summary>
		/// When logged in, sends an abort for the query whose GUID OnSendQuery last recorded, using
		/// the current Cmd; while only connecting, the network is torn down instead.
		/// </summary>
		private void AbortCore()
		{
			OnLogMessage("TzClientManager.AbortCore", "");
			isAbortProcessing = true;
			if (IsLogined)
			{
				TzQuery tzQuery = new TzQuery(this, Cmd);
				tzQuery.CmdGUID = sendQueryGuid;
				tzQuery.Abort();
				SendQuery(tzQuery);
			}
			else if (IsConnecting)
			{
				AbortNetwork();
			}
		}

		private TzQuery CreateReconnectQuery()
		{
			TzQuery tzQuery = new TzQuery(TzCommand.ReconnectRequest);
			FillLoginData(tzQuery.DS, fromReconnecting: true);
			return tzQuery;
		}

		/// <summary>
		/// Adds the GlobalLogin row and a one-row LicenseInfo table to ds. SSO logins send the
		/// Windows user name with the SSO flag; otherwise the login name goes with the PassKey when
		/// one is set and with the password when not. A reconnect forces the UseDefaults and
		/// Conciliator flags on. The local installation code is also stored in insallationCode,
		/// which Login later compares with the server's.
		/// </summary>
		private void FillLoginData(DataSet ds, bool fromReconnecting)
		{
			// Cleared so lengths from an earlier login do not survive when the next reply lacks
			// setupX64 or setupX86.
			SetupX64FileLength = 0;
			SetupX86FileLength = 0;
			string empty = string.Empty;
			string empty2 = string.Empty;
			lock (syncLicenseServer)
			{
			}
			TzDataRow tzDataRow = new TzDataRow(TzTable.GlobalLogin);
			if (IsSSO)
			{
				tzDataRow[TzGlobalLoginFilter.Login].Value = Environment.UserName;
				tzDataRow[TzGlobalLoginFilter.SSO].Value = true;
			}
			else
			{
				if (string.IsNullOrEmpty(PassKey))
				{
					tzDataRow[TzGlobalLoginFilter.Login].Value = LoginName;
					tzDataRow[TzGlobalLoginFilter.Password].Value = Password;
				}
				else
				{
					tzDataRow[TzGlobalLoginFilter.Login].Value = LoginName;
					tzDataRow[TzGlobalLoginFilter.PassKey].Value = PassKey;
				}
				tzDataRow[TzGlobalLoginFilter.SysLogin].Value = IsSysLogin;
			}
			tzDataRow[TzGlobalLoginFilter.UseDefaults].Value = useDefaults || fromReconnecting;
			tzDataRow[TzGlobalLoginFilter.Conciliator].Value = isDropUser || withConciliator || fromReconnecting;
			tzDataRow[TzGlobalLoginFilter.AutoSetContraAccount].Value = autoSetContraAccount;
			tzDataRow[TzGlobalLoginFilter.IsAPILogin].Value = isAPILogin;
			if (TzLocalization.CurrentLanguage != null)
			{
				tzDataRow[TzGlobalLoginFilter.LiveLanguage].Value = TzLocalization.CurrentLanguage.name;
				tzDataRow[TzGlobalLoginFilter.LiveVersion].Value = TzLocalization.CurrentLanguage.version;
			}
			tzDataRow[TzGlobalLoginFilter.InstallationCode].Value = insallationCode = TzLicenseManager.LicenseInstance.NativeInstallCode;
			tzDataRow[TzGlobalLoginFilter.LoginVersion].Value = TzTypesSettings.LoginVersion.ToString();
			tzDataRow[TzGlobalLoginFilter.ClientVersion].Value = clientVersion;
			tzDataRow[TzGlobalLoginFilter.AppID].Value = appID;
			tzDataRow[TzGlobalLoginFilter.TypesVersion].Value = TzUtils.GetFileVersion();
			tzDataRow[TzGlobalLoginFilter.PID].Value = clientSettings.PID;
			tzDataRow[TzGlobalLoginFilter.ServerInstance].Value = clientSettings.ServerInstance;
			ds.Tables.Add(tzDataRow.ExportToDataTable());
			DataTable dataTable = ds.Tables.Add("LicenseInfo");
			dataTable.Columns.Add("installCode", typeof(string));
			dataTable.Columns.Add("computerName", typeof(string));
			DataRow dataRow = dataTable.NewRow();
			dataRow["installCode"] = empty;
			dataRow["computerName"] = empty2;
			dataTable.Rows.Add(dataRow);
		}

		/// <summary>
		/// Reads the Info table of a login or reconnect reply; it acts only when the table has
		/// exactly one row, and each column is optional. Without a compatibleResult column the
		/// versions are compared locally. serverVersion starts as clientVersion, so a reply without
		/// productVersion is compared as the client's own version; the value must parse as a
		/// Version or the constructor throws.
		/// </summary>
		private void FillLoginInfo(DataSet ds)
		{
			System.Data.DataTable dataTable = ds.Tables["Info"];
			serverVersion = clientVersion;
			if (dataTable != null && dataTable.Rows.Count == 1)
			{
				DataRow dataRow = dataTable.Rows[0];
				if (dataTable.Columns.Contains("login"))
				{
					clientSettings.LoginName = (string)dataRow["login"];
				}
				if (dataTable.Columns.Contains("isSysLogin"))
				{
					clientSettings.IsSysLogin = (bool)dataRow["isSysLogin"];
				}
				if (dataTable.Columns.Contains("passkey"))
				{
					clientSettings.PassKey = (string)dataRow["passkey"];
				}
				if (dataTable.Columns.Contains("productVersion"))
				{
					serverVersion = (string)dataRow["productVersion"];
				}
				if (dataTable.Columns.Contains("installationCode"))
				{
					serverInsallationCode = (string)dataRow["installationCode"];
				}
				if (dataTable.Columns.Contains("ID"))
				{
					id = (Guid)dataRow["ID"];
				}
				if (dataTable.Columns.Contains("instance"))
				{
					serverInstance = (string)dataRow["instance"];
				}
				if (dataTable.Columns.Contains("compatibleResult"))
				{
					compatibleResult = (int)dataRow["compatibleResult"];
				}
				else
				{
					compatibleResult = TzUtils.VersionCompatible(clientVersion, serverVersion);
				}
				if (dataTable.Columns.Contains("setupX64") && !dataTable.Rows[0].IsNull("setupX64"))
				{
					SetupX64FileLength = (int)dataRow["setupX64"];
				}
				if (dataTable.Columns.Contains("setupX86") && !dataTable.Rows[0].IsNull("setupX86"))
				{
					SetupX86FileLength = (int)dataRow["setupX86"];
				}
				currServerVersion = new Version(serverVersion);
			}
		}

		/// <summary>
		/// Runs on the receive thread for each connect attempt and returns whether a socket is open
		/// and ready. It resets state, parses the address, and connects asynchronously, waiting up
		/// to NetConnectTimeout seconds or until breakEvent cancels. For a conciliator or named
		/// instance it then probes with CheckNetwork, which can ask for a redirect, and it starts
		/// TLS when no instance is named. A redirect repeats the whole loop; the finally block runs
		/// or parks the receive thread and signals connectEvent.
		/// </summary>
		private bool ConnectCore(out string message)
		{
			isConnecting = true;
			bool flag = false;
			try
			{
				do
				{
					clientSettings.RedirectAddress = null;
					flag = false;
					ResetData();
					DoneTCPClient();
					AddressProcessing();
					lastReadedResult = (cmdError = TzCommandError.NoResult);
					kicked = false;
					kickedMessage = string.Empty;
					message = string.Empty;
					lock (breakEventSync)
					{
						breakEvent.Reset();
					}
					OnLogMessage("TzClientManager.ConnectCore", $"Connect to {ServerIP}:{ServerPort}");
					tcpClient = new TcpClient();
					// Default timeouts are kept so SetSocketTimeouts can restore the send timeout
					// when NetTimeout is 0.
					DefReadTimeout = tcpClient.ReceiveTimeout;
					DefSendTimeout = tcpClient.SendTimeout;
					tcpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, optionValue: true);
					tcpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontLinger, optionValue: true);
					tcpClient.Client.ReceiveBufferSize = TzTypesSettings.BufferSize;
					tcpClient.Client.SendBufferSize = TzTypesSettings.BufferSize;
					tcpClient.Client.ExclusiveAddressUse = true;
					SetSocketTimeouts(TzTypesSettings.NetTimeout);
					OnLogMessage("TzClientManager.ConnectCore", $"ReceiveTimeout: {tcpClient.ReceiveTimeout} SendTimeout: {tcpClient.SendTimeout}");
					OnLogMessage("TzClientManager.ConnectCore", $"ReceiveBufferSize: {tcpClient.Client.ReceiveBufferSize} SendBufferSize: {tcpClient.Client.SendBufferSize}");
					Exception loginException = null;
					ManualResetEvent connEvent = new ManualResetEvent(initialState: false);
					// The callback ignores a completion that arrives after disposal or after
					// DoneTCPClient dropped tcpClient, and stores a connect error for the waiting
					// thread.
					AsyncCallback requestCallback = delegate(IAsyncResult x)
					{
						if (!isDisposed && tcpClient != null && tcpClient.Client != null)
						{
							try
							{
								tcpClient.Client.EndConnect(x);
							}
							catch (Exception ex3)
							{
								loginException = ex3;
							}
							finally
							{
								if (!connEvent.SafeWaitHandle.IsClosed)
								{
									connEvent.Set();
								}
							}
						}
					};
					tcpClient.Client.BeginConnect(ServerIP, ServerPort, requestCallback, connEvent);
					int num = (int)TimeSpan.FromSeconds(TzTypesSettings.NetConnectTimeout).TotalMilliseconds;
					// After the wait, cancellation is checked first, then a timeout, then a
					// connect error. Example: with NetConnectTimeout 15 the wait lasts at most
					// 15000 ms, and a host that never answers yields the timeout message.
					WaitHandle.WaitAny(new WaitHandle[2] { connEvent, breakEvent }, num);
					if (breakEvent.WaitOne(0, exitContext: false))
					{
						message = CancelledByUser;
						OnLogMessage(1, "TzQuery.ConnectCore", message);
						return false;
					}
					if (!connEvent.WaitOne(0, exitContext: false))
					{
						message = new TzQueryTimeoutException(num).Message;
						return false;
					}
					if (loginException != null)
					{
						message = loginException.Message;
						OnLogMessage(1, "TzQuery.ConnectCore", message);
						return false;
					}
					OnLogMessage("TzClientManager.ConnectCore", $"LocalEndPoint: {tcpClient.Client.LocalEndPoint} RemoteEndPoint: {tcpClient.Client.RemoteEndPoint}");
					isSSL = false;
					networkStream = new NetworkStream(tcpClient.Client);
					m_isConnected = tcpClient.Connected;
					if (m_isConnected)
					{
						// Opens the send gate before any query, since CheckNetwork and InitSSL
						// below already send over this connection.
						sendingEvent.Set();
						lastReadedResult = (cmdError = TzCommandError.NoError);
						if (withConciliator || !string.IsNullOrEmpty(Settings.ServerInstance))
						{
							checkNetwork = true;
							if (!CheckNetwork(withRelogin: false))
							{
								DoneTCPClient();
								return false;
							}
							if (isRedirecting)
							{
								isRedirecting = false;
								flag = true;
								// CheckNetwork flagged a redirect, so the loop connects again with
								// the updated settings.
								continue;
							}
						}
						// TLS is negotiated only for connections without a named server instance.
						if (string.IsNullOrEmpty(Settings.ServerInstance) && !InitSSL())
						{
							DoneTCPClient();
							return false;
						}
					}
				}
				while (flag);
				return m_isConnected;
			}
			catch (ThreadAbortException)
			{
				message = (connectMessage = CancelledByUser);
				return false;
			}
			catch (Exception ex2)
			{
				if (breakEvent.WaitOne(0, exitContext: false))
				{
					message = (connectMessage = CancelledByUser);
				}
				else
				{
					message = (connectMessage = ex2.Message);
				}
				return false;
			}
			finally
			{
				isConnecting = false;
				if (!m_isConnected)
				{
					sendingEvent.Reset();
				}
				if (string.IsNullOrEmpty(connectMessage) && !string.IsNullOrEmpty(netMessage))
				{
					connectMessage = netMessage;
				}
				if (m_isConnected)
				{
					receiveThreadEvent.Set();
				}
				else
				{
					receiveThreadEvent.Reset();
				}
				// When CheckNetwork asked for a reconnect, connectEvent stays unsignalled, so a
				// waiting Connect keeps waiting until a later ConnectCore finishes.
				if (!isReconnectNeeded)
				{
					connectEvent.Set();
				}
			}
		}

		/// <summary>
		/// Takes seconds. Example: 30 gives 30000 ms for both send and receive timeouts. 0 restores
		/// the default send timeout and sets the receive timeout to 0, which TcpClient treats as no
		/// timeout.
		/// </summary>
		private void SetSocketTimeouts(int timeoutSec)
		{
			if (tcpClient != null)
			{
				netTimeout = (int)TimeSpan.FromSeconds(timeoutSec).TotalMilliseconds;
				if (timeoutSec == 0)
				{
					if (tcpClient.SendTimeout != DefSendTimeout)
					{
						tcpClient.SendTimeout = DefSendTimeout;
					}
					tcpClient.ReceiveTimeout = netTimeout;
				}
				else
				{
					tcpClient.SendTimeout = netTimeout;
					tcpClient.ReceiveTimeout = netTimeout;
				}
			}
		}

		/// <summary>
		/// Upgrades the open socket to TLS 1.2 once per connection when UseSSL is on. A client
		/// certificate is looked up first as LoginName.pfx in the Certificates folder under the app
		/// data directory, opened with the login password, then by CertThumbprint in the current
		/// user's personal store. The StartSSL command is sent first and its reply may name the
		/// server certificate host, which the handshake uses as target host. Any failure returns
		/// false with netMessage set.
		/// </summary>
		private bool InitSSL()
		{
			if (isSSL || !UseSSL)
			{
				return true;
			}
			try
			{
				OnLogMessage("TzClientManager.InitSSL", "");
				X509Certificate2 x509Certificate = null;
				X509Certificate2Collection x509Certificate2Collection = null;
				if (Directory.Exists(CertificatesPath))
				{
					string[] files = Directory.GetFiles(CertificatesPath, LoginName + ".pfx", SearchOption.TopDirectoryOnly);
					if (files.Length != 0)
					{
						try
						{
							X509Certificate2Collection x509Certificate2Collection2 = new X509Certificate2Collection();
							// Only the first enhanced key usage extension of each certificate is
							// examined; a certificate qualifies when it lists OID
							// 1.3.6.1.5.5.7.3.2 (client authentication) and has a private key, and
							// the first such one wins.
							x509Certificate2Collection2.Import(files[0], Password, X509KeyStorageFlags.PersistKeySet);
							X509Certificate2Enumerator enumerator2 = x509Certificate2Collection2.GetEnumerator();
							while (enumerator2.MoveNext())
							{
								X509Certificate2 current = enumerator2.Current;
								X509ExtensionEnumerator enumerator3 = current.Extensions.GetEnumerator();
								while (enumerator3.MoveNext())
								{
									if (enumerator3.Current is X509EnhancedKeyUsageExtension x509EnhancedKeyUsageExtension)
									{
										OidEnumerator enumerator5 = x509EnhancedKeyUsageExtension.EnhancedKeyUsages.GetEnumerator();
										while (enumerator5.MoveNext())
										{
											if (enumerator5.Current.Value == "1.3.6.1.5.5.7.3.2" && current.HasPrivateKey)
											{
												x509Certificate = current;
												break;
											}
										}
										break;
									}
								}
								if (x509Certificate != null)
								{
									break;
								}
							}
							if (x509Certificate != null)
							{
								CertThumbprint = x509Certificate.Thumbprint;
								x509Certificate2Collection = new X509Certificate2Collection(x509Certificate);
							}
						}
						catch (ThreadAbortException)
						{
							throw;
						}
						catch (Exception ex)
						{
							// An unreadable pfx is only logged; the thumbprint lookup below is
							// tried instead.
							OnLogException("TzClientManager.InitSSL", ex);
						}
					}
				}
				using (TzQuery tzQuery = new TzQuery(TzCommand.StartSSL))
				{
					// An empty StartSSL query is sent when no thumbprint is known; otherwise the
					// thumbprint goes in a Certificate table.
					tzQuery.Empty = string.IsNullOrEmpty(CertThumbprint);
					if (!tzQuery.Empty)
					{
						System.Data.DataTable dataTable = tzQuery.DS.Tables.Add("Certificate");
						dataTable.Columns.Add("thumbprint", typeof(string));
						dataTable.Rows.Add(CertThumbprint);
					}
					if (!SendQuery(tzQuery))
					{
						return false;
					}
					bool flag;
					// Replies to other queries that arrive before the StartSSL answer are passed
					// to ReadQuery and skipped.
					do
					{
						flag = false;
						OnReceiveData();
						if (!isReceive)
						{
							if (netException != null)
							{
								netMessage = netException.Message;
							}
							else if (m_query.Result != TzCommandError.NoResult)
							{
								netMessage = TzLocalization.GetEnumText(m_query.Result);
							}
							else if (string.IsNullOrEmpty(netMessage))
							{
								netMessage = TzLocalization.CreateText(520084u, "SSL Init failed. Obbenix network communication problem");
							}
							return false;
						}
						if (m_query.CmdGUID != tzQuery.CmdGUID)
						{
							ReadQuery(m_query);
							ResetData();
							flag = true;
						}
					}
					while (flag);
					lastReadedResult = (cmdError = m_query.Result);
					if (cmdError != TzCommandError.NoError)
					{
						netMessage = GetErrorMessage(cmdError);
						return false;
					}
					System.Data.DataTable dataTable2 = m_query.DS.Tables["Certificate"];
					string text = ((dataTable2 == null || dataTable2.Rows.Count <= 0 || !dataTable2.Columns.Contains("name")) ? null : dataTable2.Rows[0]["name"].ToString());
					if (!string.IsNullOrEmpty(text))
					{
						serverCertName = text;
					}
					// leaveInnerStreamOpen false ties networkStream's lifetime to the SslStream.
					sslStream = new SslStream(networkStream, leaveInnerStreamOpen: false, ValidateServerCertificate, null);
					if (x509Certificate2Collection == null)
					{
						x509Certificate2Collection = TzTypesSettings.FindCertificate(CertThumbprint, StoreName.My, StoreLocation.CurrentUser);
					}
					sslStream.AuthenticateAsClient(serverCertName, x509Certificate2Collection, SslProtocols.Tls12, CheckCertRevocation);
					isSSL = true;
				}
			}
			catch (ThreadAbortException)
			{
				throw;
			}
			catch (Exception ex2)
			{
				OnLogMessage("TzClientManager.InitSSL", "Exception: " + ex2.Message);
				OnLogException("TzClientManager.InitSSL", ex2);
				netException = ex2;
				netMessage = ex2.Message;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Takes the first row of the Redirect table as the new address, builds the message that
		/// names the old instance and the new address, then clears the instance and parses the
		/// address again. The reply must contain that table with an address column.
		/// </summary>
		private void OnRedirect(DataSet ds, out string message)
		{
			System.Data.DataTable dataTable = ds.Tables["Redirect"];
			clientSettings.RedirectAddress = (string)dataTable.Rows[0]["address"];
			message = TzLocalization.CreateText(252016u, "Automatic redirect failed. To connect to Obbenix Instance '{0}' please relogin with address '{1}'", clientSettings.ServerInstance, clientSettings.RedirectAddress);
			clientSettings.ServerInstance = string.Empty;
			AddressProcessing();
		}

		/// <summary>
		/// Records the server thumbprint for ServerCertThumbprint. With validation on, a
		/// certificate whose thumbprint is present and valid in the current user's personal store
		/// is accepted even with chain or name errors, and any other needs a clean policy result.
		/// With validation off, a clean policy result is still required.
		/// </summary>
		private bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			X509Certificate2 x509Certificate = certificate as X509Certificate2;
			serverCertThumbprint = x509Certificate?.Thumbprint;
			if (useCertificateValidation)
			{
				if (x509Certificate == null)
				{
					return false;
				}
				X509Store x509Store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
				x509Store.Open(OpenFlags.ReadOnly);
				X509Certificate2Collection x509Certificate2Collection = x509Store.Certificates.Find(X509FindType.FindByThumbprint, x509Certificate.Thumbprint, validOnly: true);
				x509Store.Close();
				if (x509Certificate2Collection.Count > 0)
				{
					return true;
				}
				return sslPolicyErrors == SslPolicyErrors.None;
			}
			if (sslPolicyErrors != 0)
			{
				return false;
			}
			return true;
		}

		private X509Certificate LocalCertificateSelection(object sender, string targetHost, X509CertificateCollection localCertificates, X509Certificate remoteCertificate, string[] acceptableIssuers)
		{
			if (localCertificates.Count > 0)
			{
				return localCertificates[0];
			}
			return null;
		}

		private void OnReadQuery(TzQuery query)
		{
			OnLogMessage("TzClientManager.OnReadQuery", string.Format("CMD: '{0}' RESULT: '{1}'", query.Cmd, query.Result));
			string enumText = TzLocalization.GetEnumText(query.Cmd);
			if (TzTypesSettings.isDebugMode || TzTypesSettings.LogLevel > 0)
			{
				AddMessage($"Read command: '{enumText}'", show: false, TzCommandError.NoCommand);
			}
		}

		/// <summary>
		/// Completes every pending synchronous query at once: each read query takes the given
		/// query's content and result, and Cmd returns to NoCommand so Abort falls back to
		/// Interrupt. Errors are reported only while the receive loop is still meant to run.
		/// </summary>
		private void CancelQueryItems(TzQuery query)
		{
			try
			{
				OnLogMessage(1, "TzClientManager.CancelQueryItems", "");
				List<TzQueryItem> list = queryItems.RemoveAll();
				if (list.Count > 0)
				{
					OnLogMessage(1, "TzClientManager.CancelQueryItems", "Count: " + list.Count);
				}
				foreach (TzQueryItem item in list)
				{
					if (item.ReadQuery != null)
					{
						OnLogMessage(1, "TzClientManager.CancelQueryItems", "Cancel: " + item.ReadQuery.Cmd);
						item.ReadQuery.Copy(query, needQueryInfo: true);
					}
					item.OnResult(null);
				}
			}
			catch (Exception ex)
			{
				if (isRecieving)
				{
					OnExceptionCatched("TzClientManager.CancelQueryItems", ex);
				}
			}
			finally
			{
				Cmd = TzCommand.NoCommand;
			}
		}

		private void CancelQueryItems(TzCommandError err)
		{
			try
			{
				OnLogMessage(1, "TzClientManager.CancelQueryItems", "");
				List<TzQueryItem> list = queryItems.RemoveAll();
				if (list.Count > 0)
				{
					OnLogMessage(1, "TzClientManager.CancelQueryItems", "Count: " + list.Count);
				}
				foreach (TzQueryItem item in list)
				{
					if (item.ReadQuery != null)
					{
						OnLogMessage(1, "TzClientManager.CancelQueryItems", "Cancel: " + item.ReadQuery.Cmd);
						if (item.ReadQuery.DS != null)
						{
							item.ReadQuery.DS.Tables.Clear();
						}
						item.ReadQuery.Result = err;
					}
					item.OnResult(null);
				}
			}
			catch (Exception ex)
			{
				if (isRecieving)
				{
					OnExceptionCatched("TzClientManager.CancelQueryItems", ex);
				}
			}
		}

		/// <summary>
		/// Bookkeeping before a send: system queries with a Sender are recorded by GUID, a repeated
		/// GUID replacing the old sender, so ReadQuery can restore it on the reply; any other query
		/// becomes the target for AbortCore.
		/// </summary>
		private void OnSendQuery(TzQuery query)
		{
			OnLogMessage("TzClientManager.OnSendQuery", $"CMD: '{query.Cmd}'");
			string enumText = TzLocalization.GetEnumText(query.Cmd);
			if (TzTypesSettings.isDebugMode || TzTypesSettings.LogLevel > 0)
			{
				AddMessage($"Send command: '{enumText}'", show: false, TzCommandError.NoCommand);
			}
			if (query.QueryType == TzQueryType.System)
			{
				if (query.Sender == null)
				{
					return;
				}
				lock (syncQueryQueue)
				{
					if (dictSystemQueries.ContainsKey(query.CmdGUID))
					{
						dictSystemQueries[query.CmdGUID] = query.Sender;
					}
					else
					{
						dictSystemQueries.Add(query.CmdGUID, query.Sender);
					}
					return;
				}
			}
			sendQueryGuid = query.CmdGUID;
		}

		/// <summary>
		/// Body of the receive thread. It waits on receiveThreadEvent in 100 ms steps; when
		/// connected it reads a reply, routes it through ReadQuery and runs CheckNetwork after
		/// failures or kicks, and when not connected it calls ConnectCore. The loop ends when
		/// isRecieving is cleared, a read or ReadQuery fails, or a connect fails with no reconnect
		/// under way. On exit all pending queries are cancelled, and a disconnect is requested only
		/// if no connect ever failed and the stop was not deliberate.
		/// </summary>
		private void RecieveThreadMethod()
		{
			bool flag = true;
			try
			{
				OnLogMessage(1, "TzClientManager.RecieveThreadMethod", "");
				while (isRecieving)
				{
					if (!receiveThreadEvent.WaitOne(100, exitContext: false))
					{
						continue;
					}
					if (!isRecieving)
					{
						break;
					}
					if (m_isConnected)
					{
						if (!OnReceiveData())
						{
							break;
						}
						if (!isRecieving)
						{
							break;
						}
						if (isReceive)
						{
							OnLogMessage(1, "TzClientManager.RecieveThreadMethod", "ReadQuery");
							if (!ReadQuery(m_query))
							{
								OnLogMessage(1, "TzClientManager.RecieveThreadMethod", "ReadQuery failed");
								break;
							}
							if (!checkNetwork)
							{
								continue;
							}
						}
						if (CheckNetwork(withRelogin: true))
						{
							continue;
						}
						break;
					}
					OnLogMessage(1, "TzClientManager.RecieveThreadMethod", "ConnectToServer");
					isReconnectNeeded = false;
					if (!ConnectCore(out connectMessage))
					{
						// Once any connect attempt has failed, the exit path no longer requests a
						// disconnect.
						flag = false;
						if (!isReconnectNeeded && !isReconnecting)
						{
							break;
						}
					}
				}
			}
			catch (ThreadAbortException)
			{
				OnLogMessage(1, "TzClientManager.RecieveThreadMethod", "ThreadAbortException");
			}
			catch (Exception ex)
			{
				if (isRecieving)
				{
					OnExceptionCatched("TzClientManager.RecieveThreadMethod", ex);
				}
				else
				{
					OnLogMessage(1, "TzClientManager.RecieveThreadMethod", "Exception: " + ex.Message);
					OnLogException(1, "TzClientManager.RecieveThreadMethod", ex);
				}
			}
			finally
			{
				OnLogMessage(1, "TzClientManager.RecieveThreadMethod", "EXIT - " + (isRecieving ? ("ERROR: " + netMessage) : "OK"));
				CancelQueryItems(TzQuery.EmptyQuery);
				if (isRecieving && flag)
				{
					OnDisconnectRequired();
				}
			}
		}

		/// <summary>
		/// Decides, after a failed read, a kick or a requested probe, whether the connection is
		/// usable; true keeps the receive loop running. A kick ends the login. A successful probe
		/// via CheckNetworkCore returns true unless the server asked for a redirect. If a reconnect
		/// is needed and none is running, the receive thread is parked and Reconnect is posted to
		/// the synchronization context or thread pool; the return value is then withRelogin, so a
		/// call from ConnectCore (false) fails that connect.
		/// </summary>
		private bool CheckNetwork(bool withRelogin)
		{
			bool result = true;
			isReconnectNeeded = false;
			OnLogMessage(1, "TzClientManager.CheckNetwork", "CheckNetwork");
			connStatus = ConnectionStatus.UNKNOWN;
			if (kicked)
			{
				netMessage = kickedMessage;
				checkNetwork = false;
				m_isLogined = false;
				// The virtual hook decides whether Reconnect retries after a kick; the base
				// returns false, so Reconnect stops at once and disconnects.
				result = IsAutoReconnectNeededAfterKick();
				if (isReconnecting)
				{
					return withRelogin;
				}
				isReconnectNeeded = true;
			}
			if (checkNetwork && tcpClient != null && tcpClient.Connected && CheckNetworkCore())
			{
				if (clientSettings.IsRedirectNeeded)
				{
					OnLogMessage(0, "TzClientManager.CheckNetwork", "Redirecting to: " + clientSettings.ServerAddress);
					netMessage = ReconnectingString;
					isRedirecting = true;
					// From ConnectCore the redirect is handled by its own connect loop; from the
					// receive loop a Reconnect is started instead.
					if (!withRelogin)
					{
						return true;
					}
					result = true;
					if (isReconnecting)
					{
						return withRelogin;
					}
					isReconnectNeeded = true;
				}
				else
				{
					return true;
				}
			}
			if (!isRecieving)
			{
				return false;
			}
			if (!isReceive)
			{
				// An empty CmdGUID is the marker ReadQuery treats as a lost connection, with
				// NetworkError as the result carried along.
				m_query.CmdGUID = Guid.Empty;
				m_query.Result = TzCommandError.NetworkError;
				if (string.IsNullOrEmpty(netMessage))
				{
					if (netException != null)
					{
						netMessage = netException.Message;
					}
					else
					{
						netMessage = TzLocalization.CreateText(520085u, "Obbenix Server closed connection");
					}
				}
				if (!useReconnecting)
				{
					return false;
				}
				if (isReconnecting)
				{
					return withRelogin;
				}
				isReconnectNeeded = true;
			}
			if (isReconnectNeeded)
			{
				m_isLogined = false;
				connStatus = ConnectionStatus.RECONNECTING;
				// A pending login is not cancelled, so Reconnect can re-send it and Login's own
				// wait gets the answer; any other pending query is completed with the empty query.
				if (Cmd != TzCommand.ServerLogin && Cmd != TzCommand.NoCommand)
				{
					CancelQueryItems(TzQuery.EmptyQuery);
				}
				receiveThreadEvent.Reset();
				OnLogMessage(1, "TzClientManager.CheckNetwork", "Reconnecting");
				Tuple<bool, bool> state = new Tuple<bool, bool>(result, withRelogin);
				if (synchronizationContext != null)
				{
					synchronizationContext.Post(delegate(object x)
					{
						Reconnect(((Tuple<bool, bool>)x).Item1, ((Tuple<bool, bool>)x).Item2);
					}, state);
				}
				else
				{
					ThreadPool.QueueUserWorkItem(delegate(object x)
					{
						Reconnect(((Tuple<bool, bool>)x).Item1, ((Tuple<bool, bool>)x).Item2);
					}, state);
				}
				return withRelogin;
			}
			return true;
		}

		/// <summary>
		/// Round trip of a CheckNetworkNS system query, naming the server instance in a DATA table
		/// when one is configured. Replies to other queries that arrive first go through ReadQuery.
		/// A Redirect reply stores the new address via OnRedirect and counts as success; any other
		/// error fails with its message. The probe reply itself goes to ReadQuery in the finally
		/// block.
		/// </summary>
		private bool CheckNetworkCore()
		{
			OnLogMessage(1, "TzClientManager.CheckNetworkCore", "");
			if (!isRecieving)
			{
				return false;
			}
			netMessage = string.Empty;
			isReceive = false;
			netException = null;
			using (TzQuery tzQuery = new TzQuery(TzCommand.CheckNetworkNS))
			{
				tzQuery.QueryType = TzQueryType.System;
				if (string.IsNullOrEmpty(Settings.ServerInstance))
				{
					tzQuery.Empty = true;
				}
				else
				{
					tzQuery.Empty = false;
					System.Data.DataTable dataTable = tzQuery.DS.Tables.Add("DATA");
					dataTable.Columns.Add("instance", typeof(string));
					dataTable.Rows.Add(Settings.ServerInstance);
				}
				if (TzTypesSettings.isDebugMode || TzTypesSettings.LogLevel > 0)
				{
					OnSendQuery(tzQuery);
				}
				OnLogMessage(1, "TzClientManager.CheckNetworkCore", "Send query...");
				if (!SendQuery(tzQuery))
				{
					OnLogMessage(1, "TzClientManager.CheckNetworkCore", "Send query failed");
					return false;
				}
				if (!isRecieving)
				{
					return false;
				}
				OnLogMessage(1, "TzClientManager.CheckNetworkCore", "Send query OK");
				bool flag;
				do
				{
					flag = false;
					OnLogMessage(1, "TzClientManager.CheckNetworkCore", "OnReceiveData...");
					OnReceiveData();
					if (!isReceive)
					{
						if (string.IsNullOrEmpty(netMessage))
						{
							netMessage = TzLocalization.CreateText(510164u, "Check network failed");
						}
						OnLogMessage(1, "TzClientManager.CheckNetworkCore", netMessage);
						return false;
					}
					if (!isRecieving)
					{
						return false;
					}
					if (tzQuery.CmdGUID != m_query.CmdGUID)
					{
						OnLogMessage(1, "TzClientManager.CheckNetworkCore", "Read another query");
						if (!ReadQuery(m_query))
						{
							OnLogMessage(1, "TzClientManager.CheckNetworkCore", "ReadQuery failed");
							return false;
						}
						ResetData();
						flag = true;
						continue;
					}
					OnLogMessage(1, "TzClientManager.CheckNetworkCore", "OnReceiveData OK");
				}
				while (flag);
				if (!isRecieving)
				{
					return false;
				}
				lastReadedResult = (cmdError = m_query.Result);
				try
				{
					if (cmdError == TzCommandError.Redirect)
					{
						OnRedirect(m_query.DS, out netMessage);
						return true;
					}
					if (cmdError != TzCommandError.NoError)
					{
						netMessage = GetErrorMessage(cmdError);
						return false;
					}
				}
				finally
				{
					ReadQuery(m_query);
				}
				return true;
			}
		}

		/// <summary>
		/// Runs on the synchronization context or a pool thread while UserLocker is held. Each
		/// round sleeps briefly, restarts the conciliator when asked, and in auto mode waits 1
		/// second the first time and NetWaitReconnectTimeout seconds afterwards; it then reconnects
		/// and restores the session, either by re-sending the pending login or with a
		/// ReconnectRequest. Without auto mode, or once NetAutoReconnectTimeout has passed, it
		/// stops. Unless the session was restored, it ends with Disconnect(true).
		/// </summary>
		private void Reconnect(bool isAutoReconnect, bool withRelogin)
		{
			isReconnecting = true;
			bool flag = false;
			bool flag2 = false;
			try
			{
				OnBeforeReconnect();
				bool flag3 = true;
				bool value = false;
				UserLocker.Lock();
				Stopwatch stopwatch = new Stopwatch();
				stopwatch.Start();
				int num = (int)TimeSpan.FromSeconds(TzTypesSettings.NetAutoReconnectTimeout).TotalMilliseconds;
				bool flag4 = false;
				do
				{
					Thread.Sleep(delay);
					bool flag5 = false;
					string text = (string.IsNullOrEmpty(netMessage) ? string.Empty : TzLocalization.CreateText(510154u, "Network message: {0}", netMessage));
					if (!string.IsNullOrEmpty(text))
					{
						AddMessage(text, show: false, TzCommandError.NoResult);
					}
					// The timeout is checked only from the second round on. Example: with
					// NetAutoReconnectTimeout 60, a round starting after 60000 ms is the last one,
					// and with a conciliator it first requests a conciliator restart.
					if (num > 0 && stopwatch.ElapsedMilliseconds > num && flag4)
					{
						flag5 = true;
						if (withConciliator)
						{
							isRestartConciliatorNeeded = true;
						}
					}
					flag4 = true;
					if (isRestartConciliatorNeeded)
					{
						OnLogMessage("TzClientManager.Reconnect", "Restart conciliator ...");
						using (WaitHandle waitHandle = RestartClientConciliator())
						{
							isRestartConciliatorNeeded = false;
							if (waitHandle != null)
							{
								while (!waitHandle.WaitOne(100, exitContext: false) && !flag && !isRestartConciliatorNeeded)
								{
								}
							}
							OnLogMessage("TzClientManager.Reconnect", "Conciliator restarted");
							if (flag)
							{
								break;
							}
							if (isRestartConciliatorNeeded)
							{
								continue;
							}
						}
					}
					if (isAutoReconnect)
					{
						Stopwatch stopwatch2 = new Stopwatch();
						stopwatch2.Start();
						int num2 = (value ? TzTypesSettings.NetWaitReconnectTimeout : 1);
						string text2 = TzLocalization.CreateText(520123u, "Waiting {0} sec to auto reconnect", num2);
						if (TzTypesSettings.isDebugMode || TzTypesSettings.LogLevel > 0)
						{
							OnLogMessage("TzClientManager.RecieveThreadMethod", text2);
						}
						AddMessage(text2, show: false, TzCommandError.NoResult);
						while (stopwatch2.Elapsed.TotalSeconds < (double)num2 && !flag && !isRestartConciliatorNeeded)
						{
							Thread.Sleep(delay);
						}
						if (!value)
						{
							value = true;
						}
						if (flag)
						{
							break;
						}
						if (isRestartConciliatorNeeded)
						{
							continue;
						}
					}
					if (!isAutoReconnect || flag5)
					{
						break;
					}
					if (!flag && !isRestartConciliatorNeeded)
					{
						// A new TCP connection is made in the first round, after a failed Connect,
						// and in every round with a conciliator; after a ReconnectRequest that
						// failed with a server error, the next round re-sends it on the existing
						// connection.
						if (flag3 || !isAutoReconnect || withConciliator)
						{
							DoneTCPClient();
							if (!Connect(out text))
							{
								netMessage = text;
								continue;
							}
						}
						if (!withRelogin)
						{
							flag2 = true;
							break;
						}
						// If the lost connection interrupted Login, the pending login query is
						// re-sent so that Login's own wait receives the answer.
						if (Cmd == TzCommand.ServerLogin && loginQuery != null)
						{
							if (SendQuery(loginQuery))
							{
								forceReconnect = false;
								flag2 = true;
								break;
							}
							flag3 = true;
							break;
						}
						flag3 = false;
						// isDropUser makes FillLoginData set the Conciliator flag for this and
						// every later login.
						isDropUser = true;
						using TzQuery tzQuery = CreateReconnectQuery();
						using TzQuery tzQuery2 = ProcessQuery(tzQuery, withEvents: false);
						TzCommandError result = tzQuery2.Result;
						if (result == TzCommandError.NoError)
						{
							forceReconnect = false;
							flag2 = true;
							tzQuery2.AutoDisposingDS = false;
							// When a login was pending, the reply is given the pending query's
							// GUID and OnRelogined is not called.
							if (Cmd == TzCommand.ServerLogin)
							{
								tzQuery2.CmdGUID = sendQueryGuid;
							}
							else
							{
								OnRelogined(tzQuery2);
							}
							break;
						}
						if (result == TzCommandError.NetworkError)
						{
							netMessage = ((netException != null) ? netException.Message : TzLocalization.CreateText(520085u, "Obbenix Server closed connection"));
							OnLogMessage("TzClientManager.CheckNetwork", "Message: " + netMessage);
							flag3 = true;
							break;
						}
						netMessage = GetErrorMessage(result);
						// Only not-ready results keep auto mode on; any other error ends the loop
						// in the next round.
						if (result != TzCommandError.ServerNotReady && cmdError != TzCommandError.DatabaseNotReady && result != TzCommandError.InstanceNotReady)
						{
							isAutoReconnect = false;
						}
					}
				}
				while (!flag);
			}
			catch (Exception exception)
			{
				OnLogException("TzClientManager.Reconnect", exception);
			}
			finally
			{
				isReconnecting = false;
				UserLocker.Unlock();
				if (!flag2)
				{
					connStatus = ConnectionStatus.DISCONNECT_REQUIRED;
					Disconnect(withExitContext: true);
				}
			}
		}

		/// <summary>
		/// Drops the current socket: marks it disconnected, signals breakEvent to cancel a pending
		/// connect or wait, parks the receive thread, disposes the reply buffer and closes the
		/// client. tcpClient is nulled even if closing throws.
		/// </summary>
		private void DoneTCPClient()
		{
			m_isConnected = false;
			try
			{
				lock (breakEvent)
				{
					breakEvent.Set();
				}
				receiveThreadEvent.Reset();
				Thread.Sleep(delay);
				if (!m_query.IsDisposed)
				{
					m_query.Dispose();
				}
				tcpClient?.Close();
			}
			catch (Exception ex)
			{
				OnLogMessage("TzClientManager.DoneTCPClient", "Exception: " + ex.Message);
				OnLogException("TzClientManager.DoneTCPClient", ex);
			}
			finally
			{
				tcpClient = null;
			}
		}

		/// <summary>
		/// Splits ServerAddress into IP, port and instance, starting from the default port and no
		/// instance. Examples: "conciliator" gives localhost:25001 in conciliator mode,
		/// "conciliator:26000" the same on port 26000; "srv:7000" gives srv and port 7000, and a
		/// port that does not parse keeps the default. "srv", two backslashes and "A" gives srv
		/// with instance A; with one backslash the settings turn the instance name into a port.
		/// Anything else is taken as the IP.
		/// </summary>
		private void AddressProcessing()
		{
			string text = clientSettings.ServerAddress;
			clientSettings.ServerPort = TzTypesSettings.ServerPort;
			clientSettings.ServerInstance = string.Empty;
			if (text.ToLower() == "conciliator" || text.ToLower().StartsWith("conciliator:") || text.ToLower() == "localhost:25001" || text.ToLower() == "127.0.0.1:25001")
			{
				TzTypesSettings.QueryMergeHeader = true;
				withConciliator = true;
				clientSettings.ServerIP = "localhost";
				clientSettings.ServerPort = 25001;
				if (text.Contains(":"))
				{
					int num = text.IndexOf(':');
					int result = clientSettings.ServerPort;
					if (int.TryParse(text.Substring(num + 1), out result))
					{
						clientSettings.ServerPort = result;
					}
				}
			}
			else if (text.Contains(":"))
			{
				int num2 = text.IndexOf(':');
				clientSettings.ServerIP = text.Substring(0, num2);
				int result2 = TzTypesSettings.ServerPort;
				if (int.TryParse(text.Substring(num2 + 1), out result2))
				{
					clientSettings.ServerPort = result2;
				}
			}
			else if (text.Contains("\\\\"))
			{
				int num3 = text.IndexOf("\\\\");
				clientSettings.ServerIP = text.Substring(0, num3);
				clientSettings.ServerInstance = text.Substring(num3 + 2);
			}
			else if (text.Contains("\\"))
			{
				int num4 = text.IndexOf("\\");
				clientSettings.ServerIP = text.Substring(0, num4);
				string instance = text.Substring(num4 + 1);
				clientSettings.ServerPort = clientSettings.GetServerInstancePort(instance);
			}
			else
			{
				clientSettings.ServerIP = text;
			}
		}

		/// <summary>
		/// Starts a fresh reply buffer that carries the old query's settings but no DataSet, under
		/// the old buffer's SyncRoot, which IsQueryProcessing also takes, and clears the receive
		/// status.
		/// </summary>
		private void ResetData()
		{
			lock (m_query.SyncRoot)
			{
				m_query = new TzQuery(m_query, copyDS: false);
			}
			netException = null;
			isReceive = false;
			checkNetwork = false;
			netMessage = string.Empty;
		}

		/// <summary>
		/// Reads one reply into m_query. A wait ended by a send (sendEvent or resetEvent) is
		/// retried. Otherwise the failure state decides: timeout, read error, no data and
		/// not-connected set checkNetwork and return true so the loop runs CheckNetwork,
		/// not-connected also cancelling pending queries and ending the login; cancelled and other
		/// states return false and end the receive loop. A reply read while an interrupt is pending
		/// becomes UserAbort and returns false.
		/// </summary>
		private bool OnReceiveData()
		{
			try
			{
				bool flag = false;
				do
				{
					if (!isRecieving)
					{
						return false;
					}
					flag = false;
					OnLogMessage(1, "TzClientManager.OnReceiveData", "Receive data");
					lock (breakEventSync)
					{
						breakEvent.Reset();
					}
					if (!isRecieving)
					{
						return false;
					}
					ResetData();
					resetEvent.Reset();
					if (m_query.WaitData(networkStream, breakEvent, resetEvent))
					{
						isReceive = m_query.Read(NetStream);
					}
					if (isReceive)
					{
						continue;
					}
					if (sendEvent.WaitOne(0, exitContext: false) || resetEvent.WaitOne(0, exitContext: false))
					{
						flag = true;
						continue;
					}
					OnLogMessage(1, "TzClientManager.OnReceiveData", string.Format("State: {0}", m_query.state));
					netException = m_query.exception;
					if (netException != null)
					{
						netMessage = netException.Message;
					}
					if (!isRecieving)
					{
						return false;
					}
					switch (m_query.state)
					{
					case TzQueryStateEnum.TimeOut:
						AddMessage(netMessage, withShowMessages);
						checkNetwork = true;
						return true;
					case TzQueryStateEnum.ReadException:
						AddMessage(netMessage, withShowMessages);
						checkNetwork = true;
						return true;
					case TzQueryStateEnum.ReadNotConnected:
						CancelQueryItems(TzQuery.EmptyQuery);
						m_isLogined = false;
						checkNetwork = true;
						return true;
					case TzQueryStateEnum.ReadNoData:
						checkNetwork = true;
						return true;
					case TzQueryStateEnum.ReadCancelled:
						return false;
					case TzQueryStateEnum.Success:
						checkNetwork = false;
						return true;
					default:
						return false;
					}
				}
				while (flag);
				OnLogMessage(1, "TzClientManager.OnReceiveData", "Data received");
				if (!isRecieving)
				{
					return false;
				}
				if (isInterruptProcessing)
				{
					OnLogMessage(1, "TzClientManager.OnReceiveData", "InterruptProcessing");
					isInterruptProcessing = false;
					isAbortProcessing = false;
					m_query.Result = TzCommandError.UserAbort;
					return false;
				}
			}
			catch (ThreadAbortException)
			{
				throw;
			}
			catch (Exception ex)
			{
				OnLogMessage("TzClientManager.OnReceiveData", "Exception: " + ex.Message);
				OnLogException("TzClientManager.OnReceiveData", ex);
				netException = ex;
				netMessage = ex.Message;
				if (isInterruptProcessing)
				{
					netException = null;
					isInterruptProcessing = false;
					isAbortProcessing = false;
					m_query.Result = TzCommandError.UserAbort;
					return false;
				}
			}
			return true;
		}

		public virtual void Close()
		{
			Dispose();
		}

		public virtual void Exit()
		{
			isExitThreadProcessing = true;
			isAppRunning = false;
		}

		/// <summary>
		/// Starts or reuses the receive thread and lets it run ConnectCore, waiting in 100 ms steps
		/// and returning false if the manager is disposed meanwhile. It resets connectEvent, sets
		/// receiveThreadEvent to trigger the attempt, and waits for connectEvent. The returned
		/// message is the one ConnectCore stored.
		/// </summary>
		public virtual bool Connect(out string message)
		{
			try
			{
				if (m_isConnected)
				{
					Disconnect();
				}
				message = (connectMessage = string.Empty);
				isAbortProcessing = false;
				isInterruptProcessing = false;
				withConciliator = false;
				isDisconnected = false;
				kicked = false;
				receiveThreadEvent.Reset();
				isRecieving = true;
				if (receiveThread == null || !receiveThread.IsAlive)
				{
					receiveThread = new Thread(RecieveThreadMethod);
					receiveThread.Name = "TzClientManager.RecieveThreadMethod";
					receiveThread.IsBackground = true;
					// Background STA thread, so it does not keep the process alive.
					receiveThread.SetApartmentState(ApartmentState.STA);
					receiveThread.Start();
				}
				// Proceeds only while receiveThreadEvent stays reset, as it was set above; if
				// another thread sets it meanwhile, this waits until it is reset again.
				while (receiveThreadEvent.WaitOne(100, exitContext: false))
				{
					if (IsDisposed)
					{
						return false;
					}
				}
				connectEvent.Reset();
				receiveThreadEvent.Set();
				// ConnectCore signals connectEvent from its finally block, so this returns after
				// success, failure or cancellation alike, unless a reconnect was requested there.
				while (!connectEvent.WaitOne(100, exitContext: false))
				{
					if (IsDisposed)
					{
						return false;
					}
				}
				message = connectMessage;
				if (m_isConnected)
				{
					connStatus = ConnectionStatus.CONNECTED;
				}
				return m_isConnected;
			}
			catch (Exception ex)
			{
				OnLogException("TzClientManager.Connect", ex);
				message = ex.Message;
				return false;
			}
		}

		/// <summary>
		/// Runs once per connection, since Connect clears isDisconnected. Logs out first unless
		/// withExitContext is set, forgets the password or passkey when SavePassword is off, stops
		/// the receive loop and socket via AbortNetwork, and wakes the receive thread so it sees
		/// isRecieving false. The receive thread gets one second to end before it is aborted, and a
		/// call on the receive thread never joins itself.
		/// </summary>
		public virtual void Disconnect(bool withExitContext = false)
		{
			if (isDisconnected)
			{
				return;
			}
			isDisconnected = true;
			OnLogMessage("TzClientManager.Disconnect", "Disconnect...");
			try
			{
				if (IsLogined && !withExitContext)
				{
					Logout();
				}
				if (!SavePassword)
				{
					PassKey = string.Empty;
					Password = Settings.DefPassword;
				}
				m_isLogined = false;
				m_isDisconnectRequired = false;
				connStatus = ConnectionStatus.DISCONNECTED;
				AbortNetwork();
				if (receiveThreadEvent != null)
				{
					receiveThreadEvent.Set();
				}
				if (receiveThread != null && receiveThread != Thread.CurrentThread)
				{
					if (receiveThread.IsAlive)
					{
						receiveThread.Join(1000);
					}
					if (receiveThread.IsAlive)
					{
						receiveThread.Abort();
						receiveThread.Join();
					}
					receiveThread = null;
				}
			}
			catch (Exception ex)
			{
				OnLogException("TzClientManager.Disconnect", ex);
			}
			finally
			{
				OnLogMessage("TzClientManager.Disconnect", "Disconnect...OK");
			}
		}

		/// <summary>
		/// Forwards to the shared log and, when LogFilePath is set, appends a tab-separated line;
		/// syncLog keeps lines from different threads apart.
		/// </summary>
		public virtual void OnLogMessage(string source, string message)
		{
			TzTypesSettings.LogMessage(source, message);
			if (string.IsNullOrWhiteSpace(LogFilePath))
			{
				return;
			}
			lock (syncLog)
			{
				File.AppendAllText(LogFilePath, $"{source}\t{message}{Environment.NewLine}");
			}
		}

		/// <summary>
		/// Writes only when LogLevel is at least level; example: a level 1 message appears with
		/// LogLevel 1 or higher.
		/// </summary>
		public virtual void OnLogMessage(int level, string source, string message)
		{
			if (TzTypesSettings.LogLevel >= level)
			{
				OnLogMessage(source, message);
			}
		}

		/// <summary>
		/// Also remembers the exception for GetErrorMessage; in the file, continuation lines of the
		/// message and stack trace are indented with a tab.
		/// </summary>
		public virtual void OnLogException(string source, Exception ex)
		{
			TzTypesSettings.LogException(source, ex);
			internalException = ex;
			if (string.IsNullOrWhiteSpace(LogFilePath))
			{
				return;
			}
			lock (syncLog)
			{
				StringBuilder stringBuilder = new StringBuilder();
				string message = ex.Message;
				stringBuilder.Append(message.Replace(Environment.NewLine, Environment.NewLine + "\t"));
				if (!string.IsNullOrEmpty(ex.StackTrace))
				{
					stringBuilder.Append($"{Environment.NewLine}\tSTACKTRACE:{Environment.NewLine}\t{ex.StackTrace.Replace(Environment.NewLine, Environment.NewLine + "\t")}");
				}
				stringBuilder.Append(Environment.NewLine);
				File.AppendAllText(LogFilePath, stringBuilder.ToString());
			}
		}

		public virtual void OnLogException(int level, string source, Exception ex)
		{
			if (TzTypesSettings.LogLevel >= level)
			{
				OnLogException(source, ex);
			}
		}

		/// <summary>
		/// QueryProcessed fires for every query that is not disposed; ErrorProcessed follows only
		/// for ordinary queries with an error, and SystemQueryProcessed for system queries.
		/// </summary>
		public virtual void GenerateEvents(TzQuery query)
		{
			if (query.IsDisposed)
			{
				return;
			}
			TzDelegateProvider.GenerateEvent(this.QueryProcessed, query);
			switch (query.QueryType)
			{
			case TzQueryType.Query:
				if (query.Result != TzCommandError.NoError)
				{
					OnErrorProcessed(query);
				}
				break;
			case TzQueryType.System:
				TzDelegateProvider.GenerateEvent(this.SystemQueryProcessed, query);
				break;
			}
		}

		/// <summary>
		/// Clears isRecieving before closing the socket, so the receive loop and the send and read
		/// paths see a deliberate stop rather than a failure to recover from.
		/// </summary>
		public void AbortNetwork()
		{
			isRecieving = false;
			isReconnecting = false;
			DoneTCPClient();
		}

		public void InitManager()
		{
			Init();
		}

		/// <summary>
		/// A null or empty thumbprint turns SSL off; any other value turns it on.
		/// </summary>
		public void UseCertificate(string certThumbprint)
		{
			clientSettings.CertThumbprint = certThumbprint;
			clientSettings.UseSSL = !string.IsNullOrEmpty(certThumbprint);
		}

		public bool ChooseSSLCertificate()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Writes one query to the stream and returns whether it was sent while the receive loop
		/// runs. It needs a connected socket and waits in 100 ms steps for sendingEvent, giving up
		/// when a disconnect is required, the connection dropped or an interrupt is pending.
		/// sendEvent is set during the write and resetEvent afterwards, so a blocked OnReceiveData
		/// retries instead of failing. Failures record netMessage and, except for cancellation, set
		/// checkNetwork; sendingEvent is released only if this call took it.
		/// </summary>
		public bool SendQuery(TzQuery query)
		{
			bool result = false;
			bool flag = false;
			try
			{
				if (tcpClient == null || tcpClient.Client == null || !tcpClient.Client.Connected)
				{
					return false;
				}
				Stopwatch stopwatch = new Stopwatch();
				stopwatch.Start();
				while (!sendingEvent.WaitOne(100, exitContext: false))
				{
					if (m_isDisconnectRequired || !m_isConnected || isInterruptProcessing)
					{
						return false;
					}
					if (Thread.CurrentThread != receiveThread && stopwatch.ElapsedMilliseconds > 1000)
					{
						stopwatch.Restart();
					}
				}
				flag = true;
				sendEvent.Set();
				try
				{
					result = query.Send(NetStream);
				}
				finally
				{
					resetEvent.Set();
					sendEvent.Reset();
				}
				if (!result)
				{
					OnLogMessage(1, "TzClientManager.OnSendingData", $"State: {query.state}");
					netException = query.exception;
					if (netException != null)
					{
						netMessage = netException.Message;
					}
					if (!isRecieving)
					{
						return false;
					}
					switch (query.state)
					{
					case TzQueryStateEnum.TimeOut:
						AddMessage(netMessage, withShowMessages);
						checkNetwork = true;
						return false;
					case TzQueryStateEnum.ReadException:
						AddMessage(netMessage, withShowMessages);
						checkNetwork = true;
						return false;
					case TzQueryStateEnum.ReadNotConnected:
						m_isLogined = false;
						checkNetwork = true;
						return false;
					case TzQueryStateEnum.ReadNoData:
						checkNetwork = true;
						return false;
					case TzQueryStateEnum.ReadCancelled:
						return false;
					}
				}
				OnLogMessage(1, "TzClientManager.OnSendingData", "Data sended");
				if (!isRecieving)
				{
					return false;
				}
			}
			catch (ThreadAbortException ex)
			{
				if (TzTypesSettings.LogLevel > 0)
				{
					OnLogMessage("TzClientManager.OnSendingData", $"Exception: {ex.Message}");
					OnLogException("TzClientManager.OnSendingData", ex);
				}
				throw;
			}
			catch (Exception ex2)
			{
				OnLogMessage("TzClientManager.OnSendingData", $"Exception: {ex2.Message}");
				OnLogException("TzClientManager.OnSendingData", ex2);
				netException = ex2;
				netMessage = ex2.Message;
			}
			finally
			{
				if (flag)
				{
					sendingEvent.Set();
				}
			}
			return result;
		}

		/// <summary>
		/// Queues sendQuery for SysHandler, which sends it and later calls callback with the reply;
		/// nothing is sent on the calling thread. With unregister, earlier entries of the same
		/// context or callback are cancelled first, and isAsync becomes the query's toChild flag.
		/// </summary>
		public void QueryWithCallback(ISynchronizeInvoke context, TzQuery sendQuery, Action<TzQuery> callback, TzQueryExecuteOptions options)
		{
			sendQuery.toChild = options.isAsync;
			lock (syncDictRegisteredQueries)
			{
				if (options.unregister)
				{
					UnregisterCallbacksCore(context, callback);
				}
				CallbackData item = new CallbackData(context, callback, sendQuery, options.withDelay, options.withInvoke);
				listRegisteredQueries.Add(item);
			}
			if (sysHandlerEvent.WaitOne(0, exitContext: false))
			{
				ThreadPool.QueueUserWorkItem(SysHandler);
			}
			Thread.SpinWait(1);
		}

		/// <summary>
		/// Wraps QueryWithCallback in a task that completes when the callback delivers the reply;
		/// no context is given, so UnregisterCallbacks with a null context also cancels these.
		/// </summary>
		public Task<TzQuery> TaskQuery(TzQuery sendQuery, TzQueryExecuteOptions options)
		{
			QueryManualResetEvent queryMRE = new QueryManualResetEvent();
			Action<TzQuery> callback = delegate(TzQuery x)
			{
				queryMRE.Query = x;
				queryMRE.Set();
			};
			QueryWithCallback(null, sendQuery, callback, options);
			return queryMRE.AsTaskQuery(default(TimeSpan));
		}

		public void UnregisterCallbacks(ISynchronizeInvoke context, Action<TzQuery> callback = null)
		{
			lock (syncDictRegisteredQueries)
			{
				UnregisterCallbacksCore(context, callback);
			}
		}

		/// <summary>
		/// Cancels entries with the same context, or with the same callback when one is given;
		/// entries already sent but not yet answered also get an abort sent to the server. Callers
		/// must hold syncDictRegisteredQueries.
		/// </summary>
		private void UnregisterCallbacksCore(ISynchronizeInvoke context, Action<TzQuery> callback = null)
		{
			foreach (CallbackData listRegisteredQuery in listRegisteredQueries)
			{
				if (listRegisteredQuery.context == context || (callback != null && listRegisteredQuery.callback == callback))
				{
					listRegisteredQuery.Cancel();
					if (listRegisteredQuery.isSended && !listRegisteredQuery.isReaded)
					{
						listRegisteredQuery.sendQuery.Abort();
						SendQuery(listRegisteredQuery.sendQuery);
					}
				}
			}
		}

		/// <summary>
		/// Runs the query synchronously and returns only its result; the reply is disposed.
		/// </summary>
		public TzCommandError Query(TzQuery sendQuery)
		{
			using TzQuery tzQuery = ProcessQuery(sendQuery);
			return tzQuery.Result;
		}

		public Task<TzCommandError> QueryAsync(TzQuery sendQuery)
		{
			return Task.Run(() => Query(sendQuery));
		}

		public TzQuery ProcessQuery(TzQuery sendQuery)
		{
			return ProcessQuery(sendQuery, withEvents: true);
		}

		public Task<TzQuery> ProcessQueryAsync(TzQuery sendQuery)
		{
			return Task.Run(() => ProcessQuery(sendQuery));
		}

		public TzQuery ProcessQuery(TzQuery sendQuery, bool withEvents)
		{
			return ProcessQuery(sendQuery, withEvents, null);
		}

		/// <summary>
		/// Runs the query through the callback path and blocks in AsyncHelpers.RunSync until the
		/// task ends, passing waitHandler on.
		/// </summary>
		public TzQuery ProcessQueryAsyncTask(TzQuery sendQuery, Action waitHandler = null)
		{
			TzQueryExecuteOptions options = new TzQueryExecuteOptions
			{
				withInvoke = false,
				unregister = false,
				withDelay = false,
				isAsync = true
			};
			Task<TzQuery> task = TaskQuery(sendQuery, options);
			return AsyncHelpers.RunSync(() => task, waitHandler);
		}

		/// <summary>
		/// Synchronous send-and-wait. Read-only commands go through the callback path instead when
		/// IsAsyncCommands is on, the manager is logged in and no synchronous query is running.
		/// Otherwise the query is registered in queryItems, sent and awaited in delay-sized slices;
		/// about every second OnWaitData reports the elapsed time and handler runs. A disconnect or
		/// interrupt cancels the wait, a failed send gives DataSendError and an exception
		/// UnexpectedError. Afterwards the error texts for GetLastError are stored and, with
		/// withEvents, the events are raised.
		/// </summary>
		public TzQuery ProcessQuery(TzQuery sendQuery, bool withEvents, NullEventHandler handler)
		{
			TzCommandAttribute attribute = TzAttributProvider.GetAttribute<TzCommandAttribute>(sendQuery.Cmd);
			bool flag = false;
			TzQuery tzQuery = null;
			lock (syncAsyncLock)
			{
				// asyncEvent is set only while asyncLocker is unlocked, so this test and the lock
				// below, both under syncAsyncLock, keep the async path closed from the first
				// synchronous query until the last one finishes.
				flag = IsAsyncCommands && !attribute.IsModify && asyncEvent.WaitOne(0, exitContext: false) && IsLogined;
				if (!flag)
				{
					if (asyncLocker.Unlocked)
					{
						asyncEvent.Reset();
					}
					asyncLocker.Lock();
				}
			}
			if (flag)
			{
				return ProcessQueryAsyncTask(sendQuery);
			}
			TzQueryItem tzQueryItem = null;
			syncProcessingEvent.Set();
			try
			{
				tzQueryItem = queryItems.Register(sendQuery);
				tzQuery = tzQueryItem.ReadQuery;
				Stopwatch stopwatch = new Stopwatch();
				stopwatch.Start();
				OnSendQuery(sendQuery);
				Cmd = sendQuery.Cmd;
				bool flag2 = SendQuery(sendQuery);
				SendData(sendQuery);
				if (flag2)
				{
					DateTime now = DateTime.Now;
					do
					{
						if (m_isDisconnectRequired || !m_isConnected || isInterruptProcessing)
						{
							tzQueryItem.Cancel();
							return tzQuery;
						}
						if (stopwatch.ElapsedMilliseconds > 1000)
						{
							TimeSpan span = DateTime.Now.Subtract(now);
							TzDelegateProvider.GenerateEvent(this.OnWaitData, new TimeSpanEventArgs(span));
							handler?.Invoke();
							stopwatch.Restart();
						}
					}
					while (!tzQueryItem.WaitResult(delay));
					TimeSpan timeSpan = DateTime.Now.Subtract(now);
					TzDelegateProvider.GenerateEvent(this.OnWaitData, new TimeSpanEventArgs(timeSpan));
					tzQuery.AutoDisposingDS = true;
					isAbortProcessing = false;
					isInterruptProcessing = false;
				}
				else
				{
					tzQueryItem.ReadQuery.Result = TzCommandError.DataSendError;
				}
				ReadData(tzQueryItem.ReadQuery);
				handler?.Invoke();
			}
			catch (Exception ex)
			{
				OnExceptionCatched("TzClientManager.ProcessQuery.1", ex);
				if (tzQuery == null)
				{
					tzQuery = new TzQuery();
					tzQuery.Copy(sendQuery, needQueryInfo: true);
				}
				tzQuery.Result = TzCommandError.UnexpectedError;
				return tzQuery;
			}
			finally
			{
				syncProcessingEvent.Reset();
				tzQueryItem?.UnBlock();
				lock (syncAsyncLock)
				{
					asyncLocker.Unlock();
					if (asyncLocker.Unlocked)
					{
						asyncEvent.Set();
					}
				}
			}
			try
			{
				cmdError = tzQuery.GetErrorMessage(out var caption, out var message, out var description);
				errorCaption = caption;
				errorMessage = message;
				errorDescription = description;
				if (withEvents)
				{
					if (synchronizationContext != null)
					{
						// Events are raised on the context with a copy without the DataSet, so
						// they do not depend on the returned reply, which the caller may dispose
						// first.
						synchronizationContext.Post(delegate(object obj)
						{
							GenerateEvents((TzQuery)obj);
						}, tzQuery.GetCopy(copyDS: false));
					}
					else
					{
						GenerateEvents(tzQuery);
					}
				}
			}
			catch (Exception ex2)
			{
				OnExceptionCatched("TzClientManager.ProcessQuery.2", ex2);
			}
			return tzQuery;
		}

		public bool Abort()
		{
			return Abort(showDialog: true);
		}

		/// <summary>
		/// Returns false when nothing is running or while connecting. Otherwise, unless an abort is
		/// already under way, it interrupts the network when no command is recorded or sends an
		/// abort for the current command, and returns true.
		/// </summary>
		public bool Abort(bool showDialog)
		{
			if (!IsProcessing && !IsConnecting)
			{
				OnLogMessage("TzClientManager.Abort", "NOTHING");
				return false;
			}
			if (!isAbortProcessing && !IsConnecting)
			{
				if (Cmd == TzCommand.NoCommand)
				{
					Interrupt();
				}
				else
				{
					AbortCore();
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// A second call before the interrupt flag is cleared by a received reply or a finished
		/// ProcessQuery escalates to a full disconnect. The first call tears down the network and
		/// completes every pending synchronous query with the empty query.
		/// </summary>
		public void Interrupt()
		{
			OnLogMessage("TzClientManager.Interrupt", "");
			if (isInterruptProcessing)
			{
				OnDisconnectRequired();
				return;
			}
			isInterruptProcessing = true;
			AbortNetwork();
			CancelQueryItems(TzQuery.EmptyQuery);
		}

		/// <summary>
		/// Sends the account ID in an AccountInfo table and waits for the reply, which is disposed
		/// at once; only the raised events and the stored last error carry the outcome.
		/// </summary>
		public void Query_COAAccountInfoGet(int accountID)
		{
			using TzQuery tzQuery = new TzQuery(this, TzCommand.COAAccountInfoGet);
			DataTable dataTable = tzQuery.DS.Tables.Add("AccountInfo");
			dataTable.Columns.Add("accountID", typeof(int));
			DataRow dataRow = dataTable.NewRow();
			dataRow["accountID"] = accountID;
			dataTable.Rows.Add(dataRow);
			using (ProcessQuery(tzQuery))
			{
			}
		}

		public bool LoginWindow()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Fails at once with the kick message after a kick. Otherwise sends ServerLogin without
		/// events, keeping it in loginQuery so Reconnect can re-send it. Redirect stores the new
		/// address and fails; success reads the login info, saves settings and checks versions,
		/// where a positive compatibleResult means the client is newer and a negative one older,
		/// and either fails unless AllowNonCompatibleLogin is set. Other errors take the message
		/// from ProcessQuery's stored error, else the kick message, else the error's enum text.
		/// </summary>
		public bool Login(out string msg)
		{
			msg = string.Empty;
			try
			{
				if (kicked)
				{
					msg = kickedMessage;
					return false;
				}
				compatibleResult = 0;
				using (TzQuery tzQuery = new TzQuery(this, TzCommand.ServerLogin))
				{
					tzQuery.UseCompression = true;
					FillLoginData(tzQuery.DS, fromReconnecting: false);
					loginQuery = tzQuery;
					using (TzQuery tzQuery2 = ProcessQuery(tzQuery, withEvents: false))
					{
						cmdError = tzQuery2.Result;
						if (cmdError == TzCommandError.Redirect)
						{
							OnRedirect(tzQuery2.DS, out msg);
							m_isLogined = false;
						}
						else if (cmdError == TzCommandError.NoError)
						{
							m_isLogined = true;
							FillLoginInfo(tzQuery2.DS);
							SaveSettings();
							if (!AllowNonCompatibleLogin)
							{
								if (compatibleResult > 0)
								{
									msg = TzLocalization.CreateText(252008u, "The Obbenix Client is a newer version ({0}) than the Obbenix Server ({1}) you want to connect to. Please ask your database administrator for installation of an actual Obbenix Server version.", clientVersion, serverVersion);
									m_isLogined = false;
									cmdError = TzCommandError.CompatibleServerVersionLess;
								}
								if (compatibleResult < 0)
								{
									msg = TzLocalization.CreateText(252009u, "The Obbenix Client is an older version ({0}) than the Obbenix Server ({1}) you want to connect to. Please install an actual version of the Obbenix Client.", clientVersion, serverVersion);
									m_isLogined = false;
									cmdError = TzCommandError.CompatibleClientVersionLess;
								}
							}
							if (m_isLogined)
							{
								// Compression is switched on for all TzQuery traffic when going
								// through a conciliator or when the server's installation code
								// differs from the local one.
								TzQuery.WithCompression = withConciliator || serverInsallationCode != InstallationCode;
								OnLogined(tzQuery2);
							}
						}
						else
						{
							m_isLogined = false;
							msg = errorMessage;
							if (string.IsNullOrEmpty(msg))
							{
								msg = (kicked ? kickedMessage : TzLocalization.GetEnumText(cmdError));
							}
						}
						// Events are raised for the login reply here because ProcessQuery ran
						// without them.
						GenerateEvents(tzQuery2);
					}
				}
				return m_isLogined;
			}
			finally
			{
				loginQuery = null;
				loginMsg = msg;
			}
		}

		/// <summary>
		/// Connects and logs in, disconnecting after a failed login; a Redirect result from Login
		/// repeats connect and login. A failed Connect ends the loop, and false is returned.
		/// </summary>
		public bool Login2(out string msg)
		{
			bool flag;
			do
			{
				flag = false;
				if (Connect(out msg) && !Login(out msg))
				{
					Disconnect();
					if (cmdError == TzCommandError.Redirect)
					{
						flag = true;
					}
				}
			}
			while (flag);
			return IsLogined;
		}

		/// <summary>
		/// Clears the passkey so FillLoginData sends the login name with the password.
		/// </summary>
		public bool Login2(string address, string userName, string password, out string msg)
		{
			clientSettings.ServerAddress = address;
			clientSettings.PassKey = null;
			clientSettings.LoginName = userName;
			clientSettings.Password = password;
			clientSettings.IsSSO = false;
			return Login2(out msg);
		}

		/// <summary>
		/// Clears login name and password, so the passkey is sent with an empty login name.
		/// </summary>
		public bool Login2(string address, string passKey, out string msg)
		{
			clientSettings.ServerAddress = address;
			clientSettings.PassKey = passKey;
			clientSettings.LoginName = string.Empty;
			clientSettings.Password = string.Empty;
			clientSettings.IsSSO = false;
			return Login2(out msg);
		}

		/// <summary>
		/// OnLogouted runs before the request is sent; only a successful reply runs OnLogouted2,
		/// which parks the receive thread, and clears the login flag.
		/// </summary>
		public TzCommandError Logout()
		{
			using TzQuery tzQuery = new TzQuery(this, TzCommand.ServerLogout);
			OnLogouted(tzQuery);
			using TzQuery tzQuery2 = ProcessQuery(tzQuery);
			if (tzQuery2.Result == TzCommandError.NoError)
			{
				OnLogouted2(tzQuery2);
				m_isLogined = false;
			}
			return tzQuery2.Result;
		}

		public TzCommandError Logout2()
		{
			TzCommandError result = TzCommandError.NoError;
			if (IsLogined)
			{
				result = Logout();
			}
			if (IsConnected)
			{
				Disconnect();
			}
			return result;
		}

		/// <summary>
		/// For InternalError the stored exception's base message is returned instead of the generic
		/// error text.
		/// </summary>
		public string GetErrorMessage(TzCommandError err)
		{
			if (internalException != null && err == TzCommandError.InternalError)
			{
				return internalException.GetBaseException().Message;
			}
			return TzErrorProvider.ErrorMessage(err);
		}

		public TzCommandError GetLastError(out string caption, out string message, out string description)
		{
			caption = errorCaption;
			message = errorMessage;
			description = errorDescription;
			return cmdError;
		}

		public void Dispose()
		{
			Dispose(disposing: true);
		}

		/// <summary>
		/// Sends an abort for the given command GUID without waiting for any reply.
		/// </summary>
		public bool Abort(TzCommand cmd, Guid cmdGuid)
		{
			TzQuery tzQuery = new TzQuery(this, cmd);
			tzQuery.CmdGUID = cmdGuid;
			tzQuery.Abort();
			return SendQuery(tzQuery);
		}
	}
}
