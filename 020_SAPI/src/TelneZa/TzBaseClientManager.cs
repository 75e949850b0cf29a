/*
 * Keeps one client connection to a request/response server over TCP, optionally wrapped in TLS,
 * and delivers each reply to the caller that is waiting for it. Connect starts a background
 * receive thread that runs ConnectCore. The thread then reads one message at a time into m_query
 * and passes it to ReadQuery, which queues ReadQueryHandler on the thread pool to complete
 * registered TzQueryItems, callbacks or system-query events. Callers send through ProcessQuery
 * (blocking while pumping the UI), QueryWithCallback or TaskQuery; every write goes through
 * SendQuery and every read through OnReceiveData, and netBusyEvent lets only one of them use the
 * stream at a time. When a read, send or ping fails, CheckNetwork decides whether to reconnect,
 * and Reconnect retries on the UI context by resending the pending login or an auto-reconnect
 * query. The expected order is construct (or InitManager), Connect, Login, queries, then Logout or
 * Disconnect; Done tears everything down on dispose or exit.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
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
using PelriDor;
using DradaVel;
using IxtaVik;
using IxtaVik.Features.Notifications;

namespace PelvaTor
{
  /// <summary>
  /// Connection manager that is also an ApplicationContext, so it can own a WinForms message loop.
  /// As an IMessageFilter it swallows the input messages in `messages` while a blocking query or a
  /// user lock is active. As an IQueryManager, TzQuery instances can be built against it, as
  /// AbortCore and Login do.
  /// </summary>
  [Guid("6CC32659-0EA8-4F4B-A80D-DDF50616F3D3")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(false)]
  public class TzBaseClientManager : ApplicationContext, IMessageFilter, IQueryManager
  {
    /// <summary>
    /// Client GUID; it stays empty until FillLoginInfo copies the "ID" column of a login reply, and
    /// FillLoginData sends it back as clientGUID on every later login or reconnect.
    /// </summary>
    protected Guid id = Guid.Empty;
    /// <summary>
    /// Sent to the server as the internalCode field of the login row.
    /// </summary>
    protected string appID = "OBBENIX API";
    /// <summary>
    /// Static and public; Reconnect sets it back to false once a resent login or an auto-reconnect
    /// query succeeds.
    /// </summary>
    public static bool forceReconnect = false;
    /// <summary>
    /// Exit clears this static flag, after which Login(Form, bool) returns false before and after
    /// showing its dialog.
    /// </summary>
    protected static bool isAppRunning = true;
    protected string loginMsg = string.Empty;
    /// <summary>
    /// Host name that SslStream.AuthenticateAsClient checks the server certificate against; InitSSL
    /// replaces it with the name from the SSLReq reply, or with ServerIP when no query is sent.
    /// </summary>
    protected string serverCertName = "Obbenix Server";
    /// <summary>
    /// clientVersion is the local file version taken in Init; FillLoginInfo first sets
    /// serverVersion to it and overwrites it only when the reply carries productVersion, so a
    /// missing column makes both equal.
    /// </summary>
    protected string clientVersion = string.Empty;
    protected string serverVersion = string.Empty;
    /// <summary>
    /// Backing field of UseAutoReconnect; it is volatile because the receive thread reads it in
    /// CheckNetwork while Done and ExitThreadCore clear it on other threads.
    /// </summary>
    protected volatile bool useReconnecting = true;
    protected Client client = new Client();
    protected RepLanguage repLanguage = new RepLanguage();
    protected object syncActiveForm = new object();
    protected bool withMessages = true;
    protected Form activeForm;
    protected TzFormMessages formMessages;
    private TzFormLogin loginForm;
    private TzFormLockedCommand formLockedCommand;
    protected TzClientManagerSettings clientSettings;
    protected bool isAPILogin;
    protected bool isSendDebugMode;
    protected bool withShowMessages;
    protected string serverCertThumbprint;
    /// <summary>
    /// Result of the last message read from the socket; ReadQuery, ConnectCore, InitSSL and
    /// CheckNetworkCore all update it.
    /// </summary>
    protected volatile TzCommandError lastReadedResult;
    protected volatile bool isExitThreadProcessing;
    protected volatile bool isConnecting;
    protected volatile bool isReconnectNeeded;
    protected volatile bool isDisposed;
    /// <summary>
    /// Run flag of the receive machinery: Connect sets it, AbortNetwork clears it, and every loop
    /// in RecieveThreadMethod, OnReceiveData, CheckNetworkCore and SendQuery checks it between
    /// steps so a disconnect stops them quickly.
    /// </summary>
    protected volatile bool isRecieving;
    /// <summary>
    /// True for the whole run of Reconnect; while set, PreFilterMessage lets every message through
    /// and CheckNetwork returns its withRelogin argument without acting.
    /// </summary>
    protected volatile bool isReconnecting;
    protected volatile bool isDisconnected;
    /// <summary>
    /// Raised by CheckNetwork when the settings ask for a redirect; ConnectCore consumes it to
    /// start another connect pass.
    /// </summary>
    protected volatile bool isRedirecting;
    /// <summary>
    /// Created only when withGUI is set in Init; wherever it is null, work that would be posted to
    /// the UI thread runs inline or on the thread pool instead.
    /// </summary>
    protected SynchronizationContext synchronizationContext;
    protected bool m_isLogined;
    protected Exception internalException;
    /// <summary>
    /// Holds the SessionOpen query only while Login(out string) is running, so Reconnect can resend
    /// the same query, with the same CmdGUID, if the link drops during login.
    /// </summary>
    protected TzQuery loginQuery;
    private Exception netException;
    /// <summary>
    /// Outcome of the last m_query.Read; false after a failed or skipped read, which CheckNetwork
    /// treats as a dead connection.
    /// </summary>
    private bool isReceive;
    /// <summary>
    /// Set when a send or read ends in a socket state, or when a kick message arrives; it makes the
    /// receive loop call CheckNetwork after the current message.
    /// </summary>
    private bool checkNetwork;
    /// <summary>
    /// Set by ReadQuery when a system message reports SessionKicked or DatabaseClosed; it makes
    /// CheckNetwork give up instead of reconnecting and makes Login(out string) refuse to run.
    /// </summary>
    private bool kicked;
    private string netMessage;
    /// <summary>
    /// Set at the end of Init and cleared in Done; SendQueryHandler drops queued sends once it is
    /// false.
    /// </summary>
    private volatile bool isSystemProcessing;
    /// <summary>
    /// Set once by OnDisconnectRequired and cleared by Disconnect; SendQuery, OnReceiveData and
    /// ProcessQuery stop waiting when they see it.
    /// </summary>
    private volatile bool m_isDisconnectRequired;
    private volatile bool m_isConnected;
    private bool isDropUser;
    private bool isSSL;
    protected bool withGUI;
    /// <summary>
    /// Sign of the client/server version comparison: positive means this client is newer and
    /// negative means it is older, as the messages in Login(out string) show; zero passes the
    /// check.
    /// </summary>
    private int compatibleResult;
    private int netTimeout;
    private Version currServerVersion;
    /// <summary>
    /// Coarse status exposed through ConnectionStatus; CheckNetwork, Reconnect, Connect, Disconnect
    /// and OnDisconnectRequired move it between states.
    /// </summary>
    private ConnectionStatus connStatus;
    private TzCommandError cmdError;
    private TcpClient tcpClient;
    private Thread receiveThread;
    private Thread sysThread;
    /// <summary>
    /// Raw stream over the socket. WaitData always polls this one, while reads and writes go
    /// through NetStream, which may be the TLS wrapper around it.
    /// </summary>
    private NetworkStream networkStream;
    private SslStream sslStream;
    /// <summary>
    /// Receive buffer for the message being read; ResetData swaps in a fresh TzQuery built from it
    /// before each read, and DoneTCPClient disposes it.
    /// </summary>
    private TzQuery m_query = new TzQuery();
    private readonly object breakEventSync = new object();
    private string kickedMessage = string.Empty;
    /// <summary>
    /// Manual-reset signal that cancels a pending connect wait or WaitData; DoneTCPClient sets it,
    /// and ConnectCore and OnReceiveData reset it under breakEventSync before they start waiting.
    /// </summary>
    private readonly ManualResetEvent breakEvent = new ManualResetEvent(false);
    /// <summary>
    /// Set only while SendQuery is writing; when a read fails during that window, OnReceiveData
    /// treats it as a collision and retries instead of reporting a network error.
    /// </summary>
    private readonly ManualResetEvent sendEvent = new ManualResetEvent(false);
    /// <summary>
    /// Auto-reset event used as the stream lock: it starts unsignalled, ConnectCore sets it once a
    /// socket is up, and SendQuery and OnReceiveData each take it and set it again in a finally, so
    /// only one of them touches the stream at a time.
    /// </summary>
    private readonly AutoResetEvent netBusyEvent = new AutoResetEvent(false);
    /// <summary>
    /// Instance name from the last login reply; ServerAddress2 uses it to build the
    /// IP-plus-instance form of the address.
    /// </summary>
    private string serverInstance = string.Empty;
    private bool isStandaloneAllow = true;
    private bool useMessageFiltering = true;
    private bool useDefaults = true;
    private bool useWaitCursor = true;
    private bool autoSetContraAccount = true;
    private bool useCertificateValidation = true;
    private bool useAppDoEvents = true;
    private string errorCaption = string.Empty;
    private string errorMessage = string.Empty;
    private string errorDescription = string.Empty;
    private string serverInsallationCode = string.Empty;
    private readonly object syncConObject = new object();
    private readonly object syncLoginStatusObject = new object();
    private readonly object syncLoginForm = new object();
    /// <summary>
    /// Filled from `messages` in Init; PreFilterMessage swallows messages whose ID is in this set.
    /// </summary>
    private readonly HashSet<int> blockedMessages = new HashSet<int>();
    private readonly HashSet<IntPtr> allowedFormList = new HashSet<IntPtr>();
    /// <summary>
    /// CmdGUID of the last non-system query sent; Reconnect stamps it onto a successful reconnect
    /// reply when a SessionOpen was in progress.
    /// </summary>
    private Guid sendQueryGuid = Guid.Empty;
    /// <summary>
    /// ConnectCore sets it when a connect attempt ends (unless a reconnect was scheduled); Connect
    /// resets it and then waits on it.
    /// </summary>
    private readonly ManualResetEvent connectEvent = new ManualResetEvent(false);
    /// <summary>
    /// Gate for the receive loop, which does work only while it is set: ConnectCore sets it after a
    /// successful connect, and it is reset on failure, by DoneTCPClient and by OnLogouted2.
    /// </summary>
    private readonly ManualResetEvent receiveThreadEvent = new ManualResetEvent(false);
    private string connectMessage = string.Empty;
    /// <summary>
    /// Set while ProcessQuery runs its blocking send-and-wait section; PreFilterMessage blocks
    /// input only while it is set or UserLocker is locked.
    /// </summary>
    private readonly ManualResetEvent syncProcessingEvent = new ManualResetEvent(false);
    private readonly TzEventLocker exceptionLocker = new TzEventLocker(true);
    private readonly List<Guid> interruptCommands = new List<Guid>();
    private readonly List<ManualResetEvent> waitQueries = new List<ManualResetEvent>();
    /// <summary>
    /// Registry of outstanding queries, matched to replies by CmdGUID in ReadQueryHandler,
    /// ProcessQuery, AbortQuery and UnregisterCallbacksCore.
    /// </summary>
    private readonly TzQueryItems queryItems = new TzQueryItems();
    /// <summary>
    /// Sender objects kept from OnSendQuery until ReadQuery restores them onto the reply with the
    /// same CmdGUID; CancelQueryItems(TzQuery) clears all of them.
    /// </summary>
    private readonly ConcurrentDictionary<Guid, object> _dictSendersByCmdID = new ConcurrentDictionary<Guid, object>();
    private readonly object lockInfoObj = new object();
    /// <summary>
    /// Lock details of the last CommandLocked message; read and written only through LockInfo,
    /// which copies under lockInfoObj.
    /// </summary>
    private CmdLockInfo lockInfo = new CmdLockInfo();
    private readonly object syncLog = new object();
    private readonly object syncAsyncLock = new object();
    /// <summary>
    /// asyncLocker and asyncEvent let ProcessQuery choose its path: asyncEvent is reset when a
    /// synchronous ProcessQuery takes the locker from the unlocked state and set again once Unlock
    /// leaves it unlocked, so the async path is refused while any synchronous query runs.
    /// </summary>
    private readonly TzEventLocker asyncLocker = new TzEventLocker(true);
    private readonly ManualResetEvent asyncEvent = new ManualResetEvent(true);
    /// <summary>
    /// Delays in milliseconds: minDelay is the WaitResult poll interval and the pause after a
    /// failed read; maxDelay is the sleep in DoneTCPClient, in the reconnect wait loop, after
    /// queuing a reconnect and between failed reconnect queries.
    /// </summary>
    private static readonly int minDelay = 10;
    private static readonly int maxDelay = 100;
    /// <summary>
    /// Windows message IDs that PreFilterMessage swallows for windows that are not allowed while
    /// input is blocked.
    /// </summary>
    private static readonly int[] messages = new int[9]
    {
      260, 262, 256, 513, 515,
      516, 518, 519, 521
    };

    /// <summary>
    /// Init sets it to whether the constructing thread already had a SynchronizationContext;
    /// ProcessQuery and TaskQuery raise events through synchronizationContext.Send only when both
    /// are present.
    /// </summary>
    protected virtual bool UseSyncContext { get; set; } = true;

    /// <summary>
    /// Locked for the whole run of Reconnect; while locked, PreFilterMessage blocks the listed
    /// input to windows that are not allowed.
    /// </summary>
    public TzEventLocker UserLocker { get; private set; } = new TzEventLocker(true);

    /// <summary>
    /// Login(out string) clears this for its whole run, so OnDisconnectRequired does nothing while
    /// a login is in progress.
    /// </summary>
    public bool CanForceDisconnect { get; set; } = true;
    

    /// <summary>
    /// Reads the installation code and the computer name once per process from the license
    /// instance, timing the call. If it throws, the error is only logged and the properties not yet
    /// assigned stay null; FillLoginData then sends whatever they hold.
    /// </summary>
    static TzBaseClientManager()
    {
      try
      {
        var sw = Stopwatch.StartNew();
        TzTypesSettings.LogMessage(nameof (TzBaseClientManager) + ".ctor", "Init license ...");
        InstallationCode = TzLicenseServer.LicenseInstance.GetStatusValue("currentinstallationcode");
        ComputerName = TzLicenseServer.LicenseInstance.GetRoleValue("server/computername");
        sw.Stop();
        TzTypesSettings.LogMessage(nameof (TzBaseClientManager) + ".ctor", string.Format("OK [{0}]", sw.Elapsed));
      }
      catch (Exception ex)
      {
        TzTypesSettings.LogException(nameof (TzBaseClientManager) + ".ctor", ex);
      }
    }

    public static string InstallationCode { get; private set; }

    public static string ComputerName { get; private set; }

    public event NullEventHandler Disposed;

    public event QueryEventHandler QueryProcessed;

    public event QueryEventHandler SystemQueryProcessed;

    public event QueryEventHandler ErrorProcessed;

    public event QueryEventHandler OnReadData;

    public event QueryEventHandler OnSendData;

    public event TimeSpanEventHandler OnWaitData;

    /// <summary>
    /// The setter ignores null, so once settings exist they cannot be cleared through this
    /// property; most other properties read clientSettings without a null check.
    /// </summary>
    public TzClientManagerSettings Settings
    {
      get
      {
        return clientSettings;
      }
      set
      {
        if (value == null)
          return;
        clientSettings = value;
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

    /// <summary>
    /// Address rebuilt from the current ServerIP and ServerPort, which AddressProcessing derived
    /// from ServerAddress; SaveSettings also stores the login profile under this form.
    /// </summary>
    public string ServerAddress1
    {
      get
      {
        return TzTypesSettings.GetServerAddress(clientSettings.ServerIP, clientSettings.ServerPort);
      }
    }

    /// <summary>
    /// IP-plus-instance form of the address when the last login reported an instance, for example
    /// IP "srv01" and instance "TEST" give srv01\TEST; otherwise it falls back to ServerAddress1.
    /// </summary>
    public string ServerAddress2
    {
      get
      {
        if (string.IsNullOrEmpty(serverInstance))
          return ServerAddress1;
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

    public ConnectionStatus ConnectionStatus
    {
      get
      {
        return connStatus;
      }
    }

    public Guid ID
    {
      get
      {
        return id;
      }
    }

    public bool IsLogined
    {
      get
      {
        return m_isLogined;
      }
    }

    public bool IsConnected
    {
      get
      {
        return m_isConnected;
      }
    }

    public bool IsConnecting
    {
      get
      {
        return isConnecting;
      }
    }

    /// <summary>
    /// True while queryItems holds work in progress; Abort and Interrupt use it to decide whether
    /// there is anything to cancel.
    /// </summary>
    public bool IsProcessing
    {
      get
      {
        return queryItems.IsProcessing;
      }
    }

    public TzQueryItem[] QueryItems
    {
      get
      {
        return queryItems.Items;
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

    public bool IsSSL
    {
      get
      {
        return isSSL;
      }
    }

    public bool IsKicked
    {
      get
      {
        return kicked;
      }
    }

    public string KickedMessage
    {
      get
      {
        return kickedMessage;
      }
    }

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

    public bool IsDisconnectRequired
    {
      get
      {
        return m_isDisconnectRequired;
      }
    }

    public bool IsReconnecting
    {
      get
      {
        return isReconnecting;
      }
    }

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

    public Version ServerVersion
    {
      get
      {
        return currServerVersion;
      }
    }

    public string ServerInstance
    {
      get
      {
        return serverInstance;
      }
    }

    public string ErrorCaption
    {
      get
      {
        return errorCaption;
      }
    }

    public string ErrorMessage
    {
      get
      {
        return errorMessage;
      }
    }

    public string ErrorDescription
    {
      get
      {
        return errorDescription;
      }
    }

    public string ServerInstallationCode
    {
      get
      {
        return serverInsallationCode;
      }
    }

    public string LoginMsg
    {
      get
      {
        return loginMsg;
      }
    }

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

    /// <summary>
    /// Returns null without a GUI. The getter drops a form that has since been disposed and
    /// detaches the message window from it, so dialogs never get a disposed owner.
    /// </summary>
    public Form ActiveForm
    {
      get
      {
        if (!withGUI)
          return null;

        lock (syncActiveForm)
        {
          if (activeForm != null && activeForm.IsDisposed)
          {
            formMessages?.SetOwner(null);
            activeForm = null;
          }

          return activeForm;
        }
      }
      set
      {
        if (!withGUI)
          return;

        lock (syncActiveForm)
        {
          activeForm = value;
          formMessages?.SetOwner(value);
        }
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

    public string ServerCertThumbprint
    {
      get
      {
        return serverCertThumbprint;
      }
    }

    public Icon StopIcon
    {
      get
      {
        return DradaVel.Properties.Resources.Stop;
      }
    }

    /// <summary>
    /// Only non-null while Login(Form, bool) shows the dialog; the lock pairs with the create and
    /// dispose steps there.
    /// </summary>
    public TzFormLogin LoginForm
    {
      get
      {
        lock (syncLoginForm)
          return loginForm;
      }
    }

    public string ClientName
    {
      get
      {
        return this.client[TzClientFilter.clientName].StringTrimValue;
      }
    }

    public bool WithGUI
    {
      get
      {
        return this.withGUI;
      }
      set
      {
        this.withGUI = value;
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

    public Exception InternalException
    {
      get
      {
        return internalException;
      }
    }

    public bool IsAsyncCommands { get; set; }

    private string CertificatesPath
    {
      get
      {
        return Path.Combine(TzTypesSettings.GetAppDataDirectory(), "Certificates");
      }
    }

    /// <summary>
    /// Compares the trimmed, lower-cased ServerIP with the loopback names and the machine name; for
    /// example " LocalHost " matches.
    /// </summary>
    private bool IsConnectToLocalServer
    {
      get
      {
        var address = this.ServerIP.Trim().ToLower();
        return address == "localhost" || address == "127.0.0.1" || address == Environment.MachineName.ToLower();
      }
    }

    private int ReceiveTimeout
    {
      get
      {
        if (this.tcpClient != null)
          return this.tcpClient.ReceiveTimeout;
        return 0;
      }
    }

    private string CancelledByUser
    {
      get
      {
        return new TzQueryCancelledException().Message;
      }
    }

    private string ReconnectingString
    {
      get
      {
        return TzLocalization.CreateText(510157, "Reconnecting...");
      }
    }

    /// <summary>
    /// TLS stream once InitSSL has authenticated, raw stream otherwise; SendQuery and the Read in
    /// OnReceiveData use it, so isSSL must only be set after sslStream exists.
    /// </summary>
    private Stream NetStream
    {
      get
      {
        if (IsSSL)
        {
          return sslStream;
        }
        return networkStream;
      }
    }

    private readonly TzQueryOutOfMemoryHandler _outOfMemoryHandler = new TzQueryOutOfMemoryHandler();

    /// <summary>
    /// Both accessors copy under lockInfoObj, so callers never share the stored instance.
    /// </summary>
    private CmdLockInfo LockInfo
    {
      get
      {
        lock (lockInfoObj)
          return new CmdLockInfo(lockInfo);
      }
      set
      {
        lock (lockInfoObj)
          lockInfo = new CmdLockInfo(value);
      }
    }

    /// <summary>
    /// Reset to 0 by FillLoginData on every login and set from the setupX64 and setupX86 columns of
    /// the login reply only when those are present and not null.
    /// </summary>
    public int SetupX64FileLength { get; private set; }

    public int SetupX86FileLength { get; private set; }

    /// <summary>
    /// Default construction initializes immediately and runs without a GUI.
    /// </summary>
    public TzBaseClientManager()
      : this(true, false)
    {
      
    }

    /// <summary>
    /// withGUI must be assigned before Init, which reads it. The log hooks are static on TzQuery,
    /// so the last manager constructed receives TzQuery's logging.
    /// </summary>
    public TzBaseClientManager(bool autoInit, bool withGUI)
    {
      this.withGUI = withGUI;
      if (autoInit)
        Init();

      TzQuery.OnLogMessage = new LogMessageHandler(OnLogMessage);
      TzQuery.OnLogException = new LogExceptionHandler(OnLogException);
    }

    /// <summary>
    /// Every call notifies NotificationService: Error and NoTraceInfo map to error status,
    /// LockedFinalized to success, anything else to none. The message window gets the entry only
    /// with GUI, messages enabled and the manager alive. With a UI context the entry is posted to
    /// the UI thread; without one it is added directly, with show forced to false.
    /// </summary>
    public void AddMessage(string caption, string msg, bool show = true, TzCommandError result = TzCommandError.Unknown)
    {
      NotificationService.Notify(new Notification()
      {
        Caption = caption,
        Message = msg,
        Status = (result == TzCommandError.Error || result == TzCommandError.NoTraceInfo) ? NotificationStatus.Error : (result == TzCommandError.LockedFinalized ? NotificationStatus.Succecss : NotificationStatus.None)
      });

      if (!withGUI || isDisposed || !withMessages)
        return;
      
      var msgData = new MessageData()
      {
        msg = msg, 
        time = DateTime.Now, 
        show = show, 
        result = result
      };

      if (formMessages == null || formMessages.IsDisposed)
        return;

      try
      {
        if (synchronizationContext != null)
          synchronizationContext.Post((state) =>
          {
            formMessages.AddMessage(state as MessageData);
          }, msgData);
        else
        {
          msgData.show = false;
          formMessages.AddMessage(msgData);
        }
      }
      catch (Exception ex)
      {
        this.OnLogException(nameof(TzBaseClientManager) + ".AddMessage", ex);
      }
    }

    /// <summary>
    /// Always logs the text. Without a GUI it returns false. For OKCancel it defaults to Cancel and
    /// returns true only on OK; any other button set is informational and returns true.
    /// </summary>
    protected bool ShowDialogMessage(string caption, string message, MessageBoxButtons mbButtons)
    {
      OnLogMessage(1, "TzClientManager.ShowDialogMessage", message);

      if (!withGUI)
        return false;

      if (mbButtons == MessageBoxButtons.OKCancel)
        return MessageBox.Show((IWin32Window)this.ActiveForm, message, caption, mbButtons, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK;

      MessageBox.Show((IWin32Window)this.ActiveForm, message, caption, mbButtons, MessageBoxIcon.Asterisk);
      return true;
    }

    /// <summary>
    /// Runs its work once until Disconnect clears m_isDisconnectRequired, and does nothing while
    /// CanForceDisconnect is false. Disconnect(true) is posted to the UI context or queued on the
    /// pool, so the caller (often the receive thread) returns before the disconnect joins that
    /// thread.
    /// </summary>
    protected virtual void OnDisconnectRequired()
    {
      OnLogMessage("TzClientManager.OnDisconnectRequired", "", 0);
      if (m_isDisconnectRequired)
        return;

      if (!CanForceDisconnect)
        return;

      m_isDisconnectRequired = true;
      connStatus = ConnectionStatus.DISCONNECT_REQUIRED;
      if (this.isDisposed) return;

      if (synchronizationContext != null)
        synchronizationContext.Post(state => { Disconnect((bool)state); }, true);
      else
        ThreadPool.QueueUserWorkItem((x) => { Disconnect(true); });
    }

    /// <summary>
    /// Turns reconnection off before Done, so that dropping the socket during teardown cannot
    /// schedule Reconnect.
    /// </summary>
    protected override void ExitThreadCore()
    {
      this.OnLogMessage("TzClientManager.ExitThreadCore", "", 0);
      this.UseAutoReconnect = false;
      this.Done();
      base.ExitThreadCore();
    }

    /// <summary>
    /// The Disposed event is raised before Done disconnects, so handlers still see the connection
    /// state.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (this.Disposed != null)
          this.Disposed();
        this.Done();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Order matters: settings must exist before the message filter and message window are set up,
    /// and isSystemProcessing is set near the end, which lets SendQueryHandler start sending.
    /// </summary>
    protected virtual void Init()
    {
      this.IsAsyncCommands = false;
      // Reflects whether the constructing thread already had a context, independent of withGUI;
      // withGUI alone decides whether a WindowsFormsSynchronizationContext is created.
      UseSyncContext = SynchronizationContext.Current != null;
      if (withGUI)
        synchronizationContext = new WindowsFormsSynchronizationContext();

      this.OnLogMessage("TzClientManager.Init", TzTypesSettings.FullProductVersion + "\tTypes Version: " + TzUtils.GetFileVersion(), 0);
      this.ResetData();
      if (this.clientSettings == null)
        this.clientSettings = this.OnCreateSettings();

      if (this.withGUI)
      {
        Application.EnableVisualStyles();
        if (this.useMessageFiltering)
          Application.AddMessageFilter((IMessageFilter)this);
      }

      TzTypesSettings.OnDebugModeChanged += OnDebugModeChanged;

      if (TzLocalization.CurrentLanguage == null)
        TzLocalization.Load(TzTypesSettings.Language);

      // Fills the blocked-ID set from `messages`; the set does not repeat IDs, so calling Init
      // twice adds nothing new.
      foreach (int message in messages)
        this.blockedMessages.Add(message);
      // Resets the allowed-window list before the message window is registered as allowed, so its
      // input is never blocked.
      TzHandleUtils.ClearAllowHandles();
      if (this.withGUI)
      {
        this.formMessages = new TzFormMessages();
        this.formMessages.Name = "FormMessages";
        this.formMessages.Disposed += new EventHandler(this.formMessages_Disposed);
        this.AllowHandle(this.formMessages);
      }
      this.isSystemProcessing = true;
      this.clientVersion = TzUtils.GetFileVersion();
      if (!this.withGUI)
        return;
      TzFormException.OnInitForm = OnInitFormException;
      TzFormException.OnDoneForm = OnDoneFormException;
    }

    /// <summary>
    /// Made one-shot by isDisposed. It disconnects without logging out, stops SendQueryHandler
    /// work, waits up to one second for sysThread before aborting it, disposes the message window
    /// on its own thread, saves settings, and unhooks the static callbacks set in Init.
    /// </summary>
    protected virtual bool Done()
    {
      if (isDisposed) return false;
      isDisposed = true;
      OnLogMessage("TzClientManager.Done", "Done...", 0);
      try
      {
        UseAutoReconnect = false;
        Disconnect(false);
        this.isSystemProcessing = false;
        if (this.sysThread != null && this.sysThread != Thread.CurrentThread)
        {
          if (this.sysThread.IsAlive)
            this.sysThread.Join(1000);
          if (this.sysThread.IsAlive)
          {
            this.sysThread.Abort();
            this.sysThread.Join();
          }
          this.sysThread = null;
        }
        if (this.formMessages != null)
        {
          // A form must be disposed on the thread that created it, so a call from another thread
          // goes through Invoke.
          if (this.formMessages.InvokeRequired)
          {
            TzFormMessages tzFormMessages = this.formMessages;
            this.formMessages.Invoke((Delegate)new NullEventHandler(((Component)tzFormMessages).Dispose));
          }
          else
            this.formMessages.Dispose();
          this.formMessages = null;
        }
        this.clientSettings.Save(false);
        TzTypesSettings.OnDebugModeChanged -= OnDebugModeChanged;
        if (this.withGUI)
        {
          if (this.useMessageFiltering)
            Application.RemoveMessageFilter((IMessageFilter)this);
          TzFormException.OnInitForm = (FormEventHandler)null;
          TzFormException.OnDoneForm = (FormEventHandler)null;
        }
      }
      finally
      {
        OnLogMessage("TzClientManager.Done", "Done...OK", 0);
      }
      return true;
    }

    protected virtual void OnSystemQuery(TzQuery query)
    {
      this.GenerateEvents(query);
    }

    protected virtual void OnLogined(TzQuery query)
    {
      OnLogMessage("TzClientManager.OnLogined", "", 0);
    }

    /// <summary>
    /// Called by Reconnect after a successful AutoReconnect outside a login: it refreshes session
    /// data from the reply and marks the client logged in again.
    /// </summary>
    protected virtual void OnRelogined(TzQuery query)
    {
      OnLogMessage("TzClientManager.OnRelogined", "", 0);
      FillLoginInfo(query.DS);
      m_isLogined = true;
    }

    protected virtual void OnLogouted(TzQuery query)
    {
      OnLogMessage("TzClientManager.OnLogouted", "", 0);
    }

    /// <summary>
    /// Resetting the gate parks the receive loop after a successful logout until something sets it
    /// again.
    /// </summary>
    protected virtual void OnLogouted2(TzQuery query)
    {
      OnLogMessage("TzClientManager.OnLogouted2", "", 0);
      receiveThreadEvent.Reset();
    }

    protected virtual void OnErrorProcessed(TzQuery query)
    {
      TzDelegateProvider.GenerateEvent(ErrorProcessed, query);
    }

    protected virtual void OnDebugModeChanged()
    {
    }

    protected virtual void OnExceptionCatched(string source, Exception ex)
    {
      OnLogMessage(source, ex.Message, 0);
      OnLogException(source, ex);
    }

    /// <summary>
    /// OnSendData is checked twice because a handler can be removed between posting and running.
    /// Handler exceptions are caught here only on the inline path; posted calls run later on the UI
    /// thread.
    /// </summary>
    protected virtual void SendData(TzQuery sendQuery)
    {
      try
      {
        if (this.OnSendData == null)
          return;
        if (this.synchronizationContext != null)
          this.synchronizationContext.Post((obj) =>
          {
            if (this.OnSendData == null)
              return;
            this.OnSendData(obj as TzQuery);
          }, (object) sendQuery);
        else
          this.OnSendData(sendQuery);
      }
      catch (Exception ex)
      {
        this.OnLogException("SendData", ex);
      }
    }

    /// <summary>
    /// Same pattern as SendData for OnReadData: the query is posted to the UI thread when a context
    /// exists, else the handler runs on the calling thread.
    /// </summary>
    protected virtual void ReadData(TzQuery readQuery)
    {
      try
      {
        if (this.OnReadData == null)
          return;
        if (this.synchronizationContext != null)
          this.synchronizationContext.Post((obj) =>
          {
            if (this.OnReadData == null)
              return;
            this.OnReadData(obj as TzQuery);
          }, (object) readQuery);
        else
          this.OnReadData(readQuery);
      }
      catch (Exception ex)
      {
        this.OnLogException("ReadData", ex);
      }
    }

    protected virtual TzClientManagerSettings OnCreateSettings()
    {
      return TzSettings.LoadSettings<TzClientManagerSettings>();
    }

    /// <summary>
    /// With a GUI, the login profile is stored under ServerAddress and then, if different, under
    /// ServerAddress1; only when ServerAddress equals ServerAddress1 is ServerAddress2 tried.
    /// Without settings nothing is saved and false is returned.
    /// </summary>
    protected virtual bool SaveSettings()
    {
      if (this.Settings != null)
      {
        if (this.withGUI)
        {
          this.Settings.AddSLP(this.ServerAddress, this.LoginName, this.PassKey, this.CertThumbprint, this.SavePassword, this.UseSSL, this.IsSysLogin);
          if (this.ServerAddress != this.ServerAddress1)
            this.Settings.AddSLP(this.ServerAddress1, this.LoginName, this.PassKey, this.CertThumbprint, this.SavePassword, this.UseSSL, this.IsSysLogin);
          else if (this.ServerAddress != this.ServerAddress2)
            this.Settings.AddSLP(this.ServerAddress2, this.LoginName, this.PassKey, this.CertThumbprint, this.SavePassword, this.UseSSL, this.IsSysLogin);
        }
        return this.Settings.Save(false);
      }
      return false;
    }

    /// <summary>
    /// Runs on the receive thread (or inside InitSSL and CheckNetworkCore) for every message read.
    /// An empty CmdGUID marks a connection-level failure and cancels every pending item. Otherwise
    /// it restores the sender, records the result, handles a few system commands inline, and hands
    /// the message to ReadQueryHandler on the pool. Returns false only for the empty-GUID case or
    /// an exception, which the receive loop treats as fatal.
    /// </summary>
    protected virtual bool ReadQuery(TzQuery query)
    {
      try
      {
        if (query.CmdGUID == Guid.Empty)
        {
          CancelQueryItems(query);
          return false;
        }

        // TryRemove both fetches and clears the stored sender, so each sender is restored onto at
        // most one reply.
        if (_dictSendersByCmdID.ContainsKey(query.CmdGUID) && _dictSendersByCmdID.TryRemove(query.CmdGUID, out var sender))
          query.Sender = sender;
        lastReadedResult = query.Result;
        // Ping, keep-alive and redirect traffic is logged only in debug mode or with a positive
        // log level; all other commands are always logged.
        if (query.Cmd != TzCommand.Redirect && query.Cmd != TzCommand.SendPing && query.Cmd != TzCommand.GetPing && query.Cmd != TzCommand.KeepAlive || (TzTypesSettings.isDebugMode || TzTypesSettings.LogLevel > 0))
          OnReadQuery(query);
        if (query.QueryType == TzQueryType.SystemQuery)
        {
          switch (query.Cmd)
          {
            case TzCommand.Message:
              DataTable table = query.DS.Tables["Message"];
              if (table != null && table.Rows.Count > 0)
              {
                DataRow row = table.Rows[0];
                string caption = TzLocalization.GetEnumText((Enum)query.Cmd);
                string message = Convert.ToString(row["msg"]).Trim();
                // A result other than NoErr or Unknown replaces the caption with that error's
                // text, so kick or shutdown notices are titled by their reason.
                if (query.Result != TzCommandError.NoErr && query.Result != TzCommandError.Unknown)
                  caption = TzLocalization.GetEnumText((Enum)query.Result);
                AddMessage(caption, message, withShowMessages, query.Result);
                OnLogMessage("TzClientManager.ReadQuery", "System message: " + message, 0);
                kickedMessage = message;
              }
              // Only these two results mark the session as kicked; checkNetwork then makes the
              // receive loop run CheckNetwork, which stops instead of reconnecting.
              if (query.Result != TzCommandError.SessionKicked && query.Result != TzCommandError.DatabaseClosed)
                break;

              kicked = true;
              checkNetwork = true;
              break;
            case TzCommand.Redirect:
              // Redirect and GetPing return before dispatch, so they never reach ReadQueryHandler;
              // the code waiting for them inspects m_query directly.
              return true;
            case TzCommand.GetPing:
              return true;
            case TzCommand.CommandLocked:
              // The lock window is shown only with a GUI and lock data in the reply; NoErr opens
              // or updates it and NetProblem closes it.
              if (!withGUI || !CmdLockInfo.Exists(query.DS))
                break;
              LockInfo = new CmdLockInfo(query.DS);
              if (query.Result == TzCommandError.NoErr)
                LockCommandProcessing();
              else if (query.Result == TzCommandError.NetProblem)
                LockCommandExit();
              break;
          }
        }
        else if (this.LockInfo.lockedCMDGuid == query.CmdGUID)
          LockCommandExit();

        // Handing off to the pool lets the receive thread go straight back to reading; if the
        // queue call fails the message is only logged.
        if (!ThreadPool.QueueUserWorkItem(new WaitCallback(ReadQueryHandler), query))
          OnLogMessage(nameof(ReadQuery), "QueueUserWorkItem fault", 0);
        return true;
      }
      catch (Exception ex)
      {
        OnExceptionCatched("TzClientManager.ReadQuery", ex);
        netException = ex;
        netMessage = ex.Message;
      }
      return false;

    }

    /// <summary>
    /// Three routes for a reply. If it matches an item with callback data, the callback runs,
    /// posted to the UI context when withInvoke is set. A system query goes to OnSystemQuery, also
    /// posted when a context exists. Anything else completes its item through queryItems.OnResult.
    /// While a post is pending, AutoDisposingDS is false so the dataset survives until the posted
    /// code disposes it.
    /// </summary>
    void ReadQueryHandler(object state)
    {
      TzQuery query = null;
      try
      {
        query = state as TzQuery;
        if (query.IsDisposed)
          return;
        if (string.IsNullOrEmpty(Thread.CurrentThread.Name))
          Thread.CurrentThread.Name = string.Format("{0} {1}", nameof(ReadQueryHandler) + "Thread", query.Cmd);
        // Looks up the registered item by CmdGUID; a reply with no registered item has null data
        // here and falls through to the other routes.
        TzQueryItem item = queryItems.Items.Where(i => i.ID == query.CmdGUID).FirstOrDefault();
        var data = item?.CallbackData;
        if (data != null)
        {
          data.isReaded = true;
          data.readQuery = query;
          // Without a callback there is nothing to deliver, so the callback data is released at
          // once.
          if (data.callback == null)
            data.Dispose();
          else if (data.options.withInvoke && synchronizationContext != null)
          {
            query.AutoDisposingDS = false;
            synchronizationContext.Post((obj) =>
            {
              CallbackData cb = obj as IxtaVik.CallbackData;
              if (!cb.IsCancel && !cb.isDisposed)
                cb.callback?.Invoke(cb.readQuery);

              cb.readQuery.AutoDisposingDS = true;
              cb.Dispose();
            }, data);
          }            
          else
          {
            data.callback?.Invoke(query);
            data.Dispose();
          }
          return;
        }
        else if (query.QueryType == TzQueryType.SystemQuery)
        {
          if (synchronizationContext != null)
          {
            query.AutoDisposingDS = false;
            Action<TzQuery> gcHandler = (x) =>
            {
              OnSystemQuery(x);
              x.AutoDisposingDS = true;
              x.Dispose();
            };
            synchronizationContext.Post(obj => gcHandler(obj as TzQuery), query);
          }
          else
            OnSystemQuery(query);
        }
        else
          queryItems.OnResult(query);

        // Only replies handled synchronously reach here; posted ones have AutoDisposingDS false
        // and are disposed by their posted code.
        if (query.AutoDisposingDS)
          query.Dispose();

      }
      catch (ThreadAbortException)
      {
        // Cancels a thread abort so the pool thread survives an abort that hits this handler.
        Thread.ResetAbort();
      }
      catch (Exception ex)
      {
        OnExceptionCatched("TzClientManager.ReadQueryHandler", ex);
        query?.Dispose();
      }
    }

    /// <summary>
    /// Pool work item queued by QueryWithCallback. It waits for the optional delay and then
    /// rechecks isSystemProcessing and cancellation, because the manager may have been torn down or
    /// the callback unregistered during the wait. isSended tells UnregisterCallbacksCore that the
    /// server must be sent an abort rather than just dropping the item.
    /// </summary>
    async void SendQueryHandler(object state)
    {
      try
      {
        var item = state as TzQueryItem;
        var data = item.CallbackData;
        if (data == null)
          return;
        if (string.IsNullOrEmpty(Thread.CurrentThread.Name))
          Thread.CurrentThread.Name = string.Format("{0} {1}", nameof(SendQueryHandler) + "Thread", item.SendQuery.Cmd);
        if (data.options.withDelay)
          await Task.Delay(data.options.delay);

        if (!this.isSystemProcessing)
          return;

        if (data.IsCancel || data.isDisposed)
          return;

        TzQuery query = data.sendQuery;
        OnSendQuery(query);
        if (SendQuery(query))
        {
          SendData(query);
          data.isSended = true;
        }

      }
      catch (ThreadAbortException)
      {
        Thread.ResetAbort();
      }
      catch (Exception ex)
      {
        OnExceptionCatched("TzClientManager.SendQueryHandler", ex);
      }
    }

    protected virtual void OnBeforeReconnect()
    {
    }

    /// <summary>
    /// Default false: after a kick, CheckNetwork stops the receive loop unless a subclass returns
    /// true here.
    /// </summary>
    protected virtual bool IsReconnectNeededAfterKick()
    {
      return false;
    }

    protected virtual void OnBeforeLogin()
    {
    }

    protected virtual void OnProcessQueryFinish()
    {
    }

    /// <summary>
    /// The lock window must be created on the UI thread, so the work is posted when a context
    /// exists.
    /// </summary>
    private void LockCommandProcessing()
    {
      if (!this.withGUI)
        return;

      if (this.synchronizationContext != null)
        this.synchronizationContext.Post((state) => { this.LockCommandProcessingCore(); }, (object)null);
      else
        this.LockCommandProcessingCore();
    }

    /// <summary>
    /// An open lock window only gets the new lock details; otherwise a new one is owned by the last
    /// open form, and its Closed handler clears the field so the next lock creates a fresh window.
    /// </summary>
    private void LockCommandProcessingCore()
    {
      if (!this.withGUI)
        return;

      if (this.formLockedCommand != null)
      {
        this.formLockedCommand.LockInfo = this.LockInfo;
      }
      else
      {
        this.formLockedCommand = new TzFormLockedCommand(this);
        this.formLockedCommand.Owner = Application.OpenForms.Count == 0 ? (Form) null : Application.OpenForms.Cast<Form>().Last<Form>();
        this.formLockedCommand.LockInfo = this.LockInfo;
        this.formLockedCommand.Show();
        this.formLockedCommand.Closed += (EventHandler) ((sender, args) => this.formLockedCommand = (TzFormLockedCommand) null);
      }
    }

    private void LockCommandExit()
    {
      if (!this.withGUI)
        return;

      if (this.synchronizationContext != null)
        this.synchronizationContext.Post((state) => { this.LockCommandExitCore(); }, (object)null);
      else
        this.LockCommandExitCore();
    }

    /// <summary>
    /// Hides the window and detaches its owner before closing it, then clears the field so a later
    /// lock opens a new one.
    /// </summary>
    private void LockCommandExitCore()
    {
      if (this.formLockedCommand == null)
        return;
      this.formLockedCommand.Hide();
      this.formLockedCommand.Owner = (Form) null;
      this.formLockedCommand.CloseForm(true);
      this.formLockedCommand = (TzFormLockedCommand) null;
    }

    /// <summary>
    /// When logged in, sends an abort for every item not already aborting and marks each one, so
    /// repeated calls do not resend; while still connecting it tears the socket down instead. In
    /// any other state it does nothing.
    /// </summary>
    private void AbortCore()
    {
      OnLogMessage("TzClientManager.AbortCore", "", 0);
      if (this.IsLogined)
      {
        foreach (var item in queryItems.Items.Where(i => !i.IsAborting))
        {
          item.IsAborting = true;
          // The abort query reuses the item's CmdGUID so the server can match it to the running
          // command; the using block disposes it right after sending.
          using (TzQuery query = new TzQuery((IQueryManager) this, item.SendQuery.Cmd))
          {
            query.CmdGUID = item.SendQuery.CmdGUID;
            query.Abort();
            SendQuery(query);
          }
        }
      }
      else if (this.IsConnecting)
        this.AbortNetwork();
    }

    /// <summary>
    /// Login data built with fromReconnecting true, which forces useDefaults and isDropUser on in
    /// the sent row.
    /// </summary>
    private TzQuery CreateReconnectQuery()
    {
      TzQuery tzQuery = new TzQuery(TzCommand.AutoReconnect);
      this.FillLoginData(tzQuery.DS, true);
      return tzQuery;
    }

    /// <summary>
    /// Builds the GlobalLogin row plus a LicenseInfo table. Credentials follow one of three paths:
    /// SSO sends the Windows user name; otherwise a non-empty PassKey is sent instead of the
    /// password. The setup lengths are zeroed here so that a reply without them reads as 0.
    /// </summary>
    private void FillLoginData(DataSet ds, bool fromReconnecting)
    {
      this.SetupX64FileLength = 0;
      this.SetupX86FileLength = 0;

      var installationCode = InstallationCode;
      var computerName = ComputerName;

      var dr = new TzDataRow(TzTable.GlobalLogin);
      if (IsSSO)
      {
        dr[TzGlobalLoginFilter.loginName].Value = Environment.UserName;
        dr[TzGlobalLoginFilter.isSSOLogin].Value = true;
      }
      else
      {
        if (string.IsNullOrEmpty(PassKey))
        {
          dr[TzGlobalLoginFilter.loginName].Value = LoginName;
          dr[TzGlobalLoginFilter.password].Value = Password;
        }
        else
        {
          dr[TzGlobalLoginFilter.loginName].Value = LoginName;
          dr[TzGlobalLoginFilter.passkey].Value = PassKey;
        }
        dr[TzGlobalLoginFilter.isSysLogin].Value = IsSysLogin;
      }

      dr[TzGlobalLoginFilter.useDefaults].Value = useDefaults || fromReconnecting;
      dr[TzGlobalLoginFilter.isDropUser].Value = isDropUser || fromReconnecting;
      dr[TzGlobalLoginFilter.autoSetContraAccount].Value = autoSetContraAccount;
      dr[TzGlobalLoginFilter.isAPILogin].Value = isAPILogin;
      if (TzLocalization.CurrentLanguage != null)
      {
        dr[TzGlobalLoginFilter.localizationName].Value = TzLocalization.CurrentLanguage.name;
        dr[TzGlobalLoginFilter.localizationVersion].Value = TzLocalization.CurrentLanguage.version;
      }
      dr[TzGlobalLoginFilter.installationCode].Value = installationCode;
      dr[TzGlobalLoginFilter.loginVersion].Value = TzTypesSettings.LoginVersion.ToString();
      dr[TzGlobalLoginFilter.clientVersion].Value = clientVersion;
      dr[TzGlobalLoginFilter.internalCode].Value = appID;
      dr[TzGlobalLoginFilter.clientFile].Value = Path.GetFileName(Application.ExecutablePath);
      dr[TzGlobalLoginFilter.clientFileVersion].Value = TzUtils.GetFileVersion();
      dr[TzGlobalLoginFilter.clientGUID].Value = id;
      dr[TzGlobalLoginFilter.PID].Value = clientSettings.PID;
      dr[TzGlobalLoginFilter.instance].Value = clientSettings.ServerInstance;

      // isSendDebugMode chooses which field carries the debug state: a "1"/"0" string in
      // debugMode, or a boolean in the other field.
      if (isSendDebugMode)
        dr[TzGlobalLoginFilter.debugMode].Value = (TzTypesSettings.isDebugMode ? "1" : "0");
      else
        dr[TzGlobalLoginFilter.navitronMode].Value = TzTypesSettings.isDebugMode;
      ds.Tables.Add(dr.ExportToDataTable());

      DataTable dtLicense = ds.Tables.Add("LicenseInfo");
      dtLicense.Columns.Add("installCode", typeof(string));
      dtLicense.Columns.Add("computerName", typeof(string));

      var rowLicense = dtLicense.NewRow();
      rowLicense["installCode"] = installationCode;
      rowLicense["computerName"] = computerName;
      dtLicense.Rows.Add(rowLicense);
    }

    /// <summary>
    /// Reads the "Info" table only when it has exactly one row, and each column is optional.
    /// Without a compatibleResult column, the result is computed locally from the two version
    /// strings. The final Version constructor throws to the caller if serverVersion is not in
    /// version format.
    /// </summary>
    private void FillLoginInfo(DataSet ds)
    {
      DataTable table = ds.Tables["Info"];
      this.serverVersion = this.clientVersion;
      if (table != null && table.Rows.Count == 1)
      {
        DataRow r = table.Rows[0];
        if (table.Columns.Contains("login"))
          this.clientSettings.LoginName = (string) r["login"];
        if (table.Columns.Contains("isSysLogin"))
          this.clientSettings.IsSysLogin = (bool) r["isSysLogin"];
        if (table.Columns.Contains("passkey"))
          this.clientSettings.PassKey = (string) r["passkey"];
        if (table.Columns.Contains("productVersion"))
          this.serverVersion = (string) r["productVersion"];
        if (table.Columns.Contains("installationCode"))
          this.serverInsallationCode = (string) r["installationCode"];
        if (table.Columns.Contains("ID"))
          this.id = (Guid) r["ID"];
        if (table.Columns.Contains("instance"))
          this.serverInstance = (string)r["instance"];
        if (table.Columns.Contains("compatibleResult"))
          this.compatibleResult = (int) r["compatibleResult"];
        else
          this.compatibleResult = TzUtils.VersionCompatible(this.clientVersion, this.serverVersion);

        if (table.Columns.Contains("setupX64") && !table.Rows[0].IsNull("setupX64"))
          this.SetupX64FileLength = (int)r["setupX64"];

        if (table.Columns.Contains("setupX86") && !table.Rows[0].IsNull("setupX86"))
          this.SetupX86FileLength = (int)r["setupX86"];

        this.currServerVersion = new Version(this.serverVersion);
      }
    }

    /// <summary>
    /// Runs on the receive thread. Each pass of the loop clears state, closes any old socket,
    /// parses the address and connects with a timeout. It then either checks the instance with a
    /// ping (which may redirect) or sets up TLS. TLS is tried once without and once with an SSLReq
    /// exchange. The finally block always clears isConnecting and opens or closes the receive gate
    /// to match the outcome.
    /// </summary>
    private bool ConnectCore(out string message)
    {
      isConnecting = true;
      bool redirecting = false;
      // Three states: null before any TLS attempt, false on the first attempt without the SSLReq
      // query, true on the retry with it.
      bool? withCert = null;// true - использовать сертификат
      try
      {
        do
        {
          clientSettings.RedirectAddress = null;
          redirecting = false;
          ResetData();
          DoneTCPClient();
          AddressProcessing();
          this.lastReadedResult = this.cmdError = TzCommandError.Unknown;
          kicked = false;
          kickedMessage = string.Empty;
          message = string.Empty;
          // The reset happens under breakEventSync, so a signal left by the DoneTCPClient call
          // just above does not cancel this attempt.
          lock (breakEventSync)
            breakEvent.Reset();

          OnLogMessage("TzClientManager.ConnectCore", string.Format("Connect to {0}:{1}", ServerIP, ServerPort), 0);
          ServicePointManager.UseNagleAlgorithm = Settings.UseNagleAlgorithm;
          ServicePointManager.SetTcpKeepAlive(Settings.KeepAlive, Settings.KeepAliveTime, Settings.KeepAliveInterval);
          this.tcpClient = new TcpClient(AddressFamily.InterNetwork);
          this.tcpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
          this.tcpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontLinger, true);
          this.tcpClient.Client.ReceiveBufferSize = TzTypesSettings.BufferSize;
          this.tcpClient.Client.SendBufferSize = TzTypesSettings.BufferSize;
          this.tcpClient.Client.ExclusiveAddressUse = true;

          OnLogMessage(1, "TzClientManager.ConnectCore", string.Format("ReceiveBufferSize: {0} SendBufferSize: {1}", tcpClient.Client.ReceiveBufferSize, tcpClient.Client.SendBufferSize));
          Exception loginException = null;
          ManualResetEvent connEvent = new ManualResetEvent(false);
          // Connect completion callback. It ignores a manager that is being disposed or a socket
          // already closed, records any EndConnect failure for the waiting code, and always
          // signals connEvent unless its handle is already closed.
          AsyncCallback cb = (x) =>
          {
            if (isDisposed || tcpClient == null || tcpClient.Client == null)
              return;

            try
            {
              tcpClient.Client.EndConnect(x);
            }
            catch (Exception ex)
            {
              loginException = ex;
            }
            finally
            {
              if (!connEvent.SafeWaitHandle.IsClosed)
                connEvent.Set();
            }
          };

          tcpClient.Client.BeginConnect(ServerIP, ServerPort, cb, connEvent);
          // NetConnectTimeout is in seconds; for example 15 becomes 15000 ms for the wait below.
          int timeout = (int)TimeSpan.FromSeconds(TzTypesSettings.NetConnectTimeout).TotalMilliseconds;
          string msg;
          WaitHandle.WaitAny(new[] { connEvent, breakEvent }, timeout, false);
          // Cancellation is checked before success, so a Disconnect that signals breakEvent wins
          // even if the connect finished at the same moment.
          if (breakEvent.WaitOne(0, false))
          {
            msg = message = CancelledByUser;
            OnLogMessage(1, nameof(TzQuery) + ".ConnectCore", msg);
            return false;
          }

          // Neither event was signalled, so the wait timed out; break leaves the loop with
          // m_isConnected still false from DoneTCPClient, and false is returned.
          if (!connEvent.WaitOne(0, false))
          {
            msg = message = new TzQueryTimeoutException(timeout).Message;
            break;
          }
          else if (loginException != null)
          {
            msg = message = loginException.Message;
            OnLogMessage(1, nameof(TzQuery) + ".ConnectCore", msg);
            break;
          }
          OnLogMessage("TzClientManager.ConnectCore", string.Format("LocalEndPoint: {0} RemoteEndPoint: {1}", tcpClient.Client.LocalEndPoint.ToString(), tcpClient.Client.RemoteEndPoint.ToString()), 0);

          isSSL = false;
          this.networkStream = new NetworkStream(this.tcpClient.Client);
          m_isConnected = this.tcpClient.Connected;
          if (m_isConnected)
          {
            // First release of the stream lock for this socket; until now every SendQuery or
            // OnReceiveData wait on it keeps blocking.
            netBusyEvent.Set();
            this.lastReadedResult = this.cmdError = TzCommandError.NoErr;
            if (!string.IsNullOrEmpty(Settings.ServerInstance))
            {
              // checkNetwork must be set, or CheckNetwork skips the ping. A Redirect reply makes
              // it flag isRedirecting, and the loop starts over with the address that OnRedirect
              // processed.
              checkNetwork = true;
              if (!CheckNetwork(false))
              {
                DoneTCPClient();
                return false;
              }
              if (isRedirecting)
              {
                isRedirecting = false;
                redirecting = true;
                continue;
              }
            }
            // TLS is set up only for connections without an instance name and only when the
            // settings ask for it.
            if (string.IsNullOrEmpty(Settings.ServerInstance) && !isSSL && UseSSL)
            {
              if (!withCert.HasValue)
              {
                redirecting = true;
                withCert = false;
              }
              try
              {
                // Success needs both the TLS handshake and a ping over the new stream.
                if (this.InitSSL(withCert.Value) && this.CheckNetworkCore())
                  return true;
              }
              catch (Exception ex)
              {
                OnLogMessage("TzClientManager.InitSSL", "Exception: " + ex.Message, 0);
                OnLogException("TzClientManager.InitSSL", ex);
                this.netException = ex;
                this.netMessage = ex.Message;

                // An authentication failure closes the socket and is rethrown to the outer catch,
                // which turns it into the message and returns false without the SSLReq retry.
                if (ex is AuthenticationException)
                {
                  DoneTCPClient();
                  throw;
                }
              }
              DoneTCPClient();
              // After the first failed attempt the loop repeats with the SSLReq exchange; after
              // the second it gives up.
              if (redirecting)
                withCert = true;
              else
                return false;
            }
          }
        } while (redirecting);

        // Reached for plain connections, for a successful instance check without TLS, or after a
        // timeout or connect error broke out of the loop.
        return m_isConnected;
      }
      catch (ThreadAbortException)
      {
        message = connectMessage = CancelledByUser;
        return false;
      }
      catch (Exception ex)
      {
        if (breakEvent.WaitOne(0, false))
          message = connectMessage = CancelledByUser;
        else
          message = connectMessage = ex.Message;
        return false;
      }
      finally
      {
        isConnecting = false;
        if (!m_isConnected)
          netBusyEvent.Reset();

        // Fills connectMessage from netMessage when the connect path left it empty, so Connect can
        // report why an instance check or TLS setup failed.
        if (string.IsNullOrEmpty(connectMessage) && !string.IsNullOrEmpty(netMessage))
          connectMessage = netMessage;
        // Opens the receive gate only on success, so the loop starts reading; on failure it stays
        // idle until the next connect.
        if (m_isConnected)
          receiveThreadEvent.Set();
        else
          receiveThreadEvent.Reset();
        // Left unsignalled when CheckNetwork scheduled a reconnect during this attempt, so a
        // caller waiting in Connect keeps waiting.
        if (!isReconnectNeeded)
          connectEvent.Set();
      }
    }

    /// <summary>
    /// Runs inside ConnectCore on the receive thread, so it reads replies itself. It looks for
    /// &lt;LoginName&gt;.pfx under the Certificates folder, opens it with the user's password, and
    /// takes the first certificate with a private key and the client-authentication usage. With
    /// useQuery it asks the server for its certificate name through SSLReq. It then authenticates
    /// the TLS stream and switches NetStream to it.
    /// </summary>
    private bool InitSSL(bool useQuery)
    {
      OnLogMessage("TzClientManager.InitSSL", "", 0);
      X509Certificate2 store = null;
      X509Certificate2Collection certificates = null;
      if (Directory.Exists(this.CertificatesPath))
      {
        string[] files = Directory.GetFiles(this.CertificatesPath, this.LoginName + ".pfx", SearchOption.TopDirectoryOnly);
        if (files.Length != 0)
        {
          try
          {
            X509Certificate2Collection _certificates = new X509Certificate2Collection();
            // Import failures are only logged, and the lookup then falls back to FindCertificate
            // by the saved thumbprint further down.
            _certificates.Import(files[0], this.Password, X509KeyStorageFlags.PersistKeySet);
            foreach (X509Certificate2 _cert in _certificates)
            {
              foreach (X509Extension extension in _cert.Extensions)
              {
                if (extension is X509EnhancedKeyUsageExtension)
                {
                  foreach (Oid oid in ((X509EnhancedKeyUsageExtension)extension).EnhancedKeyUsages)
                  {
                    // Accepts only a certificate that has the client-authentication key usage and
                    // its private key; the break below leaves the extension loop after the first
                    // key-usage extension, whether it matched or not.
                    if (oid.Value == "1.3.6.1.5.5.7.3.2" && _cert.HasPrivateKey)
                    {
                      store = _cert;
                      break;
                    }
                  }
                  break;
                }
              }

              if (store != null)
                break;
            }

            if (store != null)
            {
              // Stores the found thumbprint in the settings, so SSLReq and later connects use this
              // certificate.
              this.CertThumbprint = store.Thumbprint;
              certificates = new X509Certificate2Collection(store);
            }
          }
          catch (ThreadAbortException)
          {
            throw;
          }
          catch (Exception ex)
          {
            this.OnLogException("TzClientManager.InitSSL", ex);
          }
        }
      }
      if (useQuery)
      {
        using (TzQuery query = new TzQuery(TzCommand.SSLReq))
        {
          // The SSLReq body is empty when no client certificate thumbprint is known; otherwise it
          // carries a one-row Certificate table.
          query.Empty = string.IsNullOrEmpty(this.CertThumbprint);
          if (!query.Empty)
          {
            var dt = query.DS.Tables.Add("Certificate");
            dt.Columns.Add("thumbprint", typeof(string));
            dt.Rows.Add(this.CertThumbprint);
          }

          if (!SendQuery(query))
            return false;

          // Reads until the reply with the SSLReq CmdGUID arrives; any other message met in
          // between goes through ReadQuery, and the buffer is reset before reading again.
          bool loop;
          do
          {
            loop = false;
            if (useAppDoEvents && withGUI)
              Application.DoEvents();
            this.OnReceiveData();
            if (!isReceive)
            {
              if (this.netException != null)
                this.netMessage = this.netException.Message;
              else if (m_query.Result != TzCommandError.Unknown)
                this.netMessage = TzLocalization.GetEnumText((Enum)m_query.Result);
              else if (string.IsNullOrEmpty(this.netMessage))
                this.netMessage = TzLocalization.CreateText(520084, "SSL Init failed. Obbenix network communication problem");
              return false;
            }
            if (m_query.CmdGUID != query.CmdGUID)
            {
              this.ReadQuery(this.m_query);
              this.ResetData();
              loop = true;
            }
          } while (loop);

          this.lastReadedResult = this.cmdError = m_query.Result;
          if (this.cmdError != TzCommandError.NoErr)
          {
            this.netMessage = this.GetErrorMessage(this.cmdError);
            return false;
          }
          
          string name = null;
          var dtt = this.m_query.DS.Tables["Certificate"];
          if (dtt != null && dtt.Rows.Count > 0 && dtt.Columns.Contains("name"))
            name = this.m_query.DS.Tables["Certificate"].Rows[0]["name"].ToString();
          if (!String.IsNullOrEmpty(name))
            this.serverCertName = name;
        }
      }
      else
        this.serverCertName = this.ServerIP;
      // leaveInnerStreamOpen is false, so disposing the TLS stream also closes networkStream.
      sslStream = new SslStream(networkStream, false, new RemoteCertificateValidationCallback(this.ValidateServerCertificate), null);

      if (certificates == null)
      {
        certificates = IxtaVik.TzTypesSettings.FindCertificate(this.CertThumbprint);
      }

      // Throws AuthenticationException when the handshake or the certificate check fails;
      // ConnectCore catches it and does not retry.
      sslStream.AuthenticateAsClient(this.serverCertName, certificates, this.CheckCertRevocation);
      isSSL = true;

      return true;
    }

    /// <summary>
    /// Takes the "address" of the first Redirect row as the redirect target, builds the message
    /// telling the user to log in again at that address, clears the instance name and reparses the
    /// server address.
    /// </summary>
    private void OnRedirect(DataSet ds, out string message)
    {
      DataTable table = ds.Tables["Redirect"];
      clientSettings.RedirectAddress = (string)table.Rows[0]["address"];
      message = TzLocalization.CreateText(252016, "Automatic redirect failed. To connect to Obbenix Instance '{0}' please relogin with address '{1}'", new object[]
      {
        clientSettings.ServerInstance,
        clientSettings.RedirectAddress
      });
      clientSettings.ServerInstance = string.Empty;
      AddressProcessing();
    }

    /// <summary>
    /// Always records the server certificate's thumbprint. With validation on, a certificate that
    /// is not X509Certificate2 is refused and an error-free one is accepted. A certificate found in
    /// CurrentUser\My is accepted despite a host-name mismatch alone; every other case goes to
    /// TzFormCertificateManagement. With validation off, only error-free certificates pass.
    /// </summary>
    private bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
    {
      X509Certificate2 store = certificate as X509Certificate2;
      serverCertThumbprint = store == null ? null : store.Thumbprint;
      if (useCertificateValidation)
      {
        if (store == null)
          return false;

        if (sslPolicyErrors == SslPolicyErrors.None)
          return true;


        X509Store s = new X509Store(StoreName.My, StoreLocation.CurrentUser);
        s.Open(OpenFlags.ReadOnly);
        var cert = s.Certificates.Find(X509FindType.FindByThumbprint, store.Thumbprint, true);
        s.Close();

        if (cert.Count > 0)
        {
          if (sslPolicyErrors == SslPolicyErrors.RemoteCertificateNameMismatch)
            return true;
        }

        using (var f = new TzFormCertificateManagement())
        {
          f.WithGUI = withGUI;
          return f.ValidateServerCertificate(this.ActiveForm, this.serverCertName, store, chain, sslPolicyErrors, this.CheckCertRevocation);
        }
      }
      else
      {
        return sslPolicyErrors == SslPolicyErrors.None;
      }
    }

    /// <summary>
    /// Returns the first offered local certificate, or null when none was offered.
    /// </summary>
    private X509Certificate LocalCertificateSelection(object sender, string targetHost, X509CertificateCollection localCertificates, X509Certificate remoteCertificate, string[] acceptableIssuers)
    {
      if (localCertificates.Count > 0)
        return localCertificates[0];
      return null;
    }

    private void OnReadQuery(TzQuery query)
    {
      OnLogMessage("TzClientManager.OnReadQuery", string.Format("[{0:N}] CMD: '{1}' RESULT: '{2}'", query.CmdGUID, query.Cmd, query.Result), 0);

      string caption = TzLocalization.GetEnumText((Enum)query.Cmd);
      if (TzTypesSettings.isDebugMode || TzTypesSettings.LogLevel > 0)
        AddMessage("Read command", caption, false, TzCommandError.OK);

    }

    /// <summary>
    /// Completes every pending item with a copy of the given query (normally the empty query), so
    /// blocked ProcessQuery calls and callbacks wake up, and drops all stored senders. Cmd is reset
    /// to Nop even on failure; errors are logged only while the receive loop is running.
    /// </summary>
    private void CancelQueryItems(TzQuery query)
    {
      try
      {
        OnLogMessage(1, "TzClientManager.CancelQueryItems", "");
        List<TzQueryItem> removedItems = queryItems.RemoveAll();
        if (removedItems.Count > 0)
          OnLogMessage(1, "TzClientManager.CancelQueryItems", "Count: " + removedItems.Count);
        foreach (var item in removedItems)
        {
          if (item.ReadQuery != null)
          {
            OnLogMessage(1, "TzClientManager.CancelQueryItems", "Cancel: " + item.ReadQuery.Cmd);
            item.ReadQuery.Copy(query, true);
          }
          item.OnResult(null);
        }

        _dictSendersByCmdID.Clear();
      }
      catch (Exception ex)
      {
        if (this.isRecieving)
          OnExceptionCatched("TzClientManager.CancelQueryItems", ex);
      }
      finally
      {
        this.Cmd = TzCommand.Nop;
      }
    }

    /// <summary>
    /// Variant that clears each pending reply's tables and stamps the given error code instead of
    /// copying a query; unlike the other overload it keeps the senders and Cmd.
    /// </summary>
    private void CancelQueryItems(TzCommandError err)
    {
      try
      {
        OnLogMessage(1, "TzClientManager.CancelQueryItems", "");
        List<TzQueryItem> removedItems = queryItems.RemoveAll();
        if (removedItems.Count > 0)
          OnLogMessage(1, "TzClientManager.CancelQueryItems", "Count: " + removedItems.Count);
        foreach (var item in removedItems)
        {
          if (item.ReadQuery != null)
          {
            OnLogMessage(1, "TzClientManager.CancelQueryItems", "Cancel: " + item.ReadQuery.Cmd);
            if (item.ReadQuery.DS != null)
              item.ReadQuery.DS.Tables.Clear();
            item.ReadQuery.Result = err;
          }
          item.OnResult(null);
        }
      }
      catch (Exception ex)
      {
        if (this.isRecieving)
          OnExceptionCatched("TzClientManager.CancelQueryItems", ex);
      }
     
    }

    /// <summary>
    /// Records the sender for restoration in ReadQuery and, for non-system queries only, remembers
    /// the CmdGUID that Reconnect may reuse.
    /// </summary>
    private void OnSendQuery(TzQuery query)
    {
      OnLogMessage("TzClientManager.OnSendQuery", string.Format("[{0:N}] CMD: '{1}'", query.CmdGUID, query.Cmd), 0);

      string caption = TzLocalization.GetEnumText((Enum)query.Cmd);
      if (TzTypesSettings.isDebugMode || TzTypesSettings.LogLevel > 0)
        AddMessage("Send command", caption, false, TzCommandError.OK);

      if (query.Sender != null)
        _dictSendersByCmdID[query.CmdGUID] = query.Sender;
      
      if (query.QueryType != TzQueryType.SystemQuery)
        sendQueryGuid = query.CmdGUID;

    }

    /// <summary>
    /// Body of the receive thread. The thread waits on the gate; when connected it reads and
    /// dispatches one message and runs CheckNetwork when flagged, and when not connected it runs
    /// ConnectCore. It exits when isRecieving drops, a read or dispatch fails, or CheckNetwork
    /// gives up. On exit it cancels all pending items and, if still meant to be receiving and no
    /// connect failed, asks for a disconnect.
    /// </summary>
    private void RecieveThreadMethod()
    {
      bool alive = true;
      try
      {
        OnLogMessage(1, "TzClientManager.RecieveThreadMethod", "");
        while (this.isRecieving)
        {
          // The 100 ms timeout makes the loop recheck isRecieving even while the gate is closed.
          if (this.receiveThreadEvent.WaitOne(100, false))
          {
            if (!this.isRecieving)
            {
              return;
            }
            if (this.m_isConnected)
            {
              if (!OnReceiveData())
              {
                return;
              }
              
              if (!this.isRecieving)
              {
                return;
              }
              if (isReceive)
              {
                OnLogMessage(1, "TzClientManager.RecieveThreadMethod", "ReadQuery");
                if (!ReadQuery(m_query))
                {
                  OnLogMessage(1, "TzClientManager.RecieveThreadMethod", "ReadQuery failed");
                  return;
                }
                // A normal message leads to the next read unless it raised checkNetwork, for
                // example a kick notice; OnReceiveData returning true without a message (a socket
                // state) skips this and goes to CheckNetwork.
                if (!checkNetwork)
                  continue;
              }
              // While Reconnect is running, the loop keeps idling instead of checking; a false
              // CheckNetwork ends the thread.
              if (isReconnecting || CheckNetwork(true))
                continue;
              return;
            }
            else
            {
              OnLogMessage(1, "TzClientManager.RecieveThreadMethod", "ConnectToServer");
              this.isReconnectNeeded = false;
              if (!this.ConnectCore(out this.connectMessage))
              {
                // Marks a failed connect so the finally block does not request a disconnect; the
                // thread stays alive only when a reconnect is pending or running.
                alive = false;
                if (!this.isReconnectNeeded && !this.isReconnecting)
                {
                  return;
                }
              }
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
        if (this.isRecieving)
          OnExceptionCatched("TzClientManager.RecieveThreadMethod", ex);
        else
        {
          OnLogMessage(1, "TzClientManager.RecieveThreadMethod", "Exception: " +  ex.Message);
          OnLogException(1, "TzClientManager.RecieveThreadMethod", ex);
        }
      }
      finally
      {
        OnLogMessage(1, "TzClientManager.RecieveThreadMethod", "EXIT - " + (isRecieving ? "ERROR: " + netMessage : "OK"));

        // Wakes every caller still waiting for a reply with an empty result before the thread
        // ends.
        CancelQueryItems(TzQuery.EmptyQuery);
        if (this.isRecieving && alive)
          this.OnDisconnectRequired();
      }
    }

    /// <summary>
    /// Проверить состояние сетевого соединения, для этого шлём на сервер тестовый запрос.
    /// Если ответа нет, то переподключаемся
    /// </summary>
    private bool CheckNetwork(bool withRelogin)
    {
      // Decides after a problem whether to keep the receive loop. A kick ends it unless a
      // reconnect is running or the override asks to reconnect. A healthy ping keeps it, unless a
      // redirect is due, which schedules a reconnect when relogin is allowed. A missing reply
      // schedules a reconnect when UseAutoReconnect is on. A scheduled reconnect returns
      // withRelogin, so the thread stays alive only for the relogin path.
      bool autoReconnect = true;
      this.isReconnectNeeded = false;
      OnLogMessage(1, "TzClientManager.CheckNetwork", "CheckNetwork");  
      connStatus = ConnectionStatus.UNKNOWN;
      if (kicked)
      {
        netMessage = kickedMessage;
        checkNetwork = false;
        m_isLogined = false;
        this.isReconnectNeeded = true;
        autoReconnect = false;
        if (this.isReconnecting)
          return withRelogin;
        else if (!this.IsReconnectNeededAfterKick())
        {
          return false;
        }
      }
      // Pings only when a problem was flagged and the socket still reports connected; a missing
      // socket goes straight to the reconnect decision.
      if (this.checkNetwork && this.tcpClient != null && this.tcpClient.Connected && this.CheckNetworkCore())
      {
        if (clientSettings.IsRedirectNeeded)
        {
          OnLogMessage(0, "TzClientManager.CheckNetwork", "Redirecting to: " + clientSettings.ServerAddress);
          this.netMessage = ReconnectingString;
          isRedirecting = true;
          if (!withRelogin)
            return true;
          autoReconnect = true;
          if (isReconnecting)
            return withRelogin;
          isReconnectNeeded = true;
        }
        else
          return true;
      }
     
      if (!this.isRecieving)
        return false;

      if (!this.isReceive)
      {
        // Marks the buffer as a failed reply with an empty CmdGUID, the same shape that ReadQuery
        // treats as a connection failure.
        m_query.CmdGUID = Guid.Empty;
        m_query.Result = TzCommandError.NetProblem;
        if (string.IsNullOrEmpty(this.netMessage))
        {
          if (this.netException != null)
            this.netMessage = this.netException.Message;
          else
            this.netMessage = TzLocalization.CreateText(520085, "Obbenix Server closed connection");
        }
        OnLogMessage(0, "TzClientManager.CheckNetwork", this.netMessage);
        this.isReconnectNeeded = true;
      }
      if (this.isReconnecting)
        return withRelogin;
      if (this.isReconnectNeeded)
      {
        if (!this.UseAutoReconnect)
          return false;
        if (!this.isRecieving)
          return false;
        this.m_isLogined = false;
        connStatus = ConnectionStatus.RECONNECTING;
        // Pending items are cancelled only for a regular command; during SessionOpen they are
        // kept, so the resent login query can still complete the ProcessQuery waiting in Login.
        if (this.Cmd != TzCommand.SessionOpen && this.Cmd != TzCommand.Nop)
          CancelQueryItems(TzQuery.EmptyQuery);
        DoneTCPClient();

        if (!this.isRecieving)
          return false;

        OnLogMessage(0, "TzClientManager.CheckNetwork", "Reconnecting");
        var options = new ReconnectionOptions { isAutoReconnect = autoReconnect, withRelogin = withRelogin };
        // Queued to the pool and then posted to the UI context when there is one, so Reconnect
        // runs on the UI thread and can show its form; the sleep gives it a head start before the
        // loop continues.
        ThreadPool.QueueUserWorkItem((x) =>
        {
          if (synchronizationContext != null)
            synchronizationContext.Post((y) =>
            {
              Reconnect((ReconnectionOptions)y);
            }, x);
          else
            Reconnect((ReconnectionOptions)x);
        }, options);
        Thread.Sleep(maxDelay);
        return withRelogin;
      }
      return true;
    }

    /// <summary>
    /// Sends a SendPing system query, with the instance name when one is set, and reads replies on
    /// this thread until one with the ping's CmdGUID arrives, dispatching any others through
    /// ReadQuery. A Redirect result processes the new address and counts as success; any other
    /// error sets netMessage and fails. Once the read loop has finished, the ping reply is always
    /// passed through ReadQuery.
    /// </summary>
    private bool CheckNetworkCore()
    {
      OnLogMessage(1, "TzClientManager.CheckNetworkCore", "");
      if (!this.isRecieving)
        return false;

      bool again;
      // Clears the per-check state, so a stale message or exception cannot be taken as this ping's
      // outcome.
      this.netMessage = string.Empty;
      this.isReceive = false;
      this.netException = null;
      using (TzQuery query = new TzQuery(TzCommand.SendPing))
      {
        query.QueryType = TzQueryType.SystemQuery;
        if (string.IsNullOrEmpty(Settings.ServerInstance))
          query.Empty = true;
        else
        {
          query.Empty = false;
          var dt = query.DS.Tables.Add("DATA");
          dt.Columns.Add("instance", typeof(string));
          dt.Rows.Add(Settings.ServerInstance);
        }
        // Only for logging and debug display; as a system query the ping does not replace
        // sendQueryGuid.
        if (TzTypesSettings.isDebugMode || TzTypesSettings.LogLevel > 0)
          OnSendQuery(query);
        OnLogMessage(1, "TzClientManager.CheckNetworkCore", "Send query...");
        if (!SendQuery(query))
        {
          OnLogMessage(1, "TzClientManager.CheckNetworkCore", "Send query failed");
          return false;
        }
        if (!this.isRecieving)
          return false;

        OnLogMessage(1, "TzClientManager.CheckNetworkCore", "Send query OK");
        do
        {
          if (!this.isRecieving)
            return false;
          again = false;
          if (this.useAppDoEvents && this.withGUI)
            Application.DoEvents();
          OnLogMessage(1, "TzClientManager.CheckNetworkCore", "OnReceiveData...");
          this.OnReceiveData();
          if (!this.isReceive)
          {
            if (string.IsNullOrEmpty(netMessage))
              netMessage = TzLocalization.CreateText(510164, "Check network failed");
            OnLogMessage(1, "TzClientManager.CheckNetworkCore", netMessage);
            return false;
          }

          if (!this.isRecieving)
            return false;
          if (query.CmdGUID != m_query.CmdGUID)
          {
            OnLogMessage(1, "TzClientManager.CheckNetworkCore", "Read another query");
            if (!this.ReadQuery(this.m_query))
            {
              OnLogMessage(1, "TzClientManager.CheckNetworkCore", "ReadQuery failed");
              return false;
            }
            this.ResetData();
            again = true;
          }
          else
            OnLogMessage(1, "TzClientManager.CheckNetworkCore", "OnReceiveData OK");
        } while (again);
        if (!this.isRecieving)
          return false;
        this.lastReadedResult = this.cmdError = this.m_query.Result;
        try
        {
          if (this.cmdError == TzCommandError.Redirect)
          {
            this.OnRedirect(this.m_query.DS, out this.netMessage);
            return true;
          }
          if (this.cmdError != TzCommandError.NoErr)
          {
            this.netMessage = this.GetErrorMessage(this.cmdError);
            return false;
          }
        }
        finally
        {
          this.ReadQuery(this.m_query);
        }
      }
      return true;
    }

    /// <summary>
    /// Runs on the UI thread when a context exists and keeps input blocked through UserLocker. Each
    /// pass may show the progress form, waits (1 s the first time, then NetWaitReconnectTimeout),
    /// and may ask the user. It then reconnects and either resends the pending login or sends an
    /// AutoReconnect query. Any exit without success ends in Disconnect(true) from the finally
    /// block.
    /// </summary>
    private void Reconnect(ReconnectionOptions options)
    {
      isReconnecting = true;
      bool isReconnectCancelled = false;
      bool isDisconnectRequied = false;
      InfoForm infoForm = null;
      try
      {
        OnBeforeReconnect();
        bool messageCaption = true;
        bool waitReconnect = false;
        UserLocker.Lock();

        Stopwatch apauseElapsedTime = new Stopwatch();
        apauseElapsedTime.Start();
        // NetAutoReconnectTimeout is in seconds; for example 60 becomes 60000 ms, after which the
        // user is asked whether to go on.
        int timeout = (int)TimeSpan.FromSeconds(TzTypesSettings.NetAutoReconnectTimeout).TotalMilliseconds;
        bool isPaused = false;
        while (!isReconnectCancelled)
        {
          if (isDisposed)
            return;
          if (this.useAppDoEvents && this.withGUI)
            Application.DoEvents();
          bool showMessage = false;
          string caption = string.IsNullOrEmpty(netMessage) ? string.Empty : TzLocalization.CreateText(510154, "Network message: {0}", netMessage);
          if (!string.IsNullOrEmpty(caption))
            AddMessage("Network message", netMessage, false);
          OnLogMessage(0, "TzClientManager.Reconnecting", caption);
          if (infoForm == null)
          {
            if (options.isAutoReconnect)
            {
              if (this.withGUI)
              {
                infoForm = new InfoForm();
                this.AllowHandle(infoForm);
                infoForm.Text = ReconnectingString;
                infoForm.Message = caption == null ? infoForm.Text : caption;
                infoForm.Owner = this.ActiveForm;
                // The Stop button sets the cancel flag and closes the socket, so a Connect in
                // progress fails and the wait loops return.
                infoForm.Stoped += (() =>
                {
                  OnLogMessage("TzClientManager.InfoFormInit", "InfoForm stoped", 0);
                  isReconnectCancelled = true;
                  DoneTCPClient();
                });
                infoForm.FormClosed += ((obj, args) =>
                {
                  OnLogMessage("TzClientManager.InfoFormInit", "InfoForm closed", 0);
                  infoForm = null;
                });

                infoForm.Show();
              }
            }
          }
          else
            infoForm.Message = caption;

          // The question is shown only from the second pass on, once the elapsed time passes the
          // timeout; for example with 60000 ms, a pass that starts after 61 s asks the user.
          if (timeout > 0 && apauseElapsedTime.ElapsedMilliseconds > timeout && isPaused)
          {
            showMessage = true;
          }
          isPaused = true;

          if (options.isAutoReconnect)
          {
            Stopwatch waitElapsedTime = new Stopwatch();
            waitElapsedTime.Start();
            // The first wait is 1 s; every later pass waits NetWaitReconnectTimeout seconds, in
            // 100 ms steps that keep the UI pumping.
            int waitSeconds = waitReconnect ? TzTypesSettings.NetWaitReconnectTimeout : 1;
            string waitMessage = TzLocalization.CreateText(520123, "Waiting {0} sec to auto reconnect", waitSeconds);
            if (TzTypesSettings.isDebugMode || TzTypesSettings.LogLevel > 0)
              OnLogMessage("TzClientManager.RecieveThreadMethod", waitMessage, 0);
            AddMessage("Reconnecting", waitMessage, false);
            while (waitElapsedTime.Elapsed.TotalSeconds < waitSeconds)
            {
              if (isDisposed)
                return;
              if (this.useAppDoEvents && this.withGUI)
                Application.DoEvents();
              if (isReconnectCancelled)
                break;
              Thread.Sleep(maxDelay);
            }
            if (!waitReconnect)
              waitReconnect = true;
            if (isReconnectCancelled)
              return;
          }

          // In manual mode or after the timeout, the user must confirm. OK switches to automatic
          // mode and restarts the timers; Cancel returns, and the finally block disconnects.
          if (!options.isAutoReconnect || showMessage)
          {
            string title = messageCaption ? TzLocalization.CreateText(510142, "Network Connection Problem") : TzLocalization.CreateText(500002, "OBBENIX Server information");
            netMessage = TzLocalization.CreateToolTipText(510142, "{0}{x}Reconnect to server?", netMessage);
            if (!ShowDialogMessage(title, netMessage, MessageBoxButtons.OKCancel))
              return;

            options.isAutoReconnect = true;
            waitReconnect = false;
            apauseElapsedTime.Restart();

            netMessage = ReconnectingString;
            continue;
          }
          else
          {
            if (isReconnectCancelled)
              return;
            // Here automatic mode is always on, so the socket is rebuilt only when messageCaption
            // is set: on the first attempt and after a network failure. After a rejected
            // AutoReconnect query, the next pass reuses the existing connection.
            if (messageCaption || !options.isAutoReconnect)
            {
              DoneTCPClient();
              if (!Connect(out caption))
              {
                this.netMessage = caption;
                continue;
              }
            }
            // Without relogin, a restored connection alone counts as success.
            if (!options.withRelogin)
            {
              isDisconnectRequied = true;
              return;
            }
            // A login was in progress, so the same SessionOpen query is resent and counts as
            // success once it is sent; its reply completes the ProcessQuery still waiting in
            // Login.
            if (Cmd == TzCommand.SessionOpen && loginQuery != null)
            {
              if (SendQuery(loginQuery))
              {
                forceReconnect = false;

                isDisconnectRequied = true;
                return;
              }
              OnLogMessage("TzClientManager.Reconnect", "SendQuery error", 0);
              messageCaption = true;
              // A failed resend leaves the loop, and the finally block disconnects.
              break;
            }
            else
            {
              messageCaption = false;
              // Stays set after reconnecting, so later logins also send the drop-user flag.
              isDropUser = true;
              using (TzQuery query = CreateReconnectQuery())
              {
                using (TzQuery readQuery = ProcessQuery(query, false))
                {
                  TzCommandError err = readQuery.Result;
                  if (err == TzCommandError.NoErr)
                  {
                    forceReconnect = false;
                    isDisconnectRequied = true;
                    readQuery.AutoDisposingDS = false;
                    if (Cmd == TzCommand.SessionOpen)
                    {
                      // During a login, the reply is stamped with the CmdGUID of the last regular
                      // query instead of being treated as a relogin.
                      readQuery.CmdGUID = sendQueryGuid;
                    }
                    else
                      OnRelogined(readQuery);
                    return;
                  }
                  else
                  {
                    netMessage = GetErrorMessage(err);
                    OnLogMessage("TzClientManager.Reconnect", "Reconnect error: " + netMessage, 0);
                    // Network-level failures end the retry loop and disconnect; other login errors
                    // retry.
                    if (err == TzCommandError.NetProblem || err == TzCommandError.NoConnection)
                    {
                      OnLogMessage(1, "TzClientManager.Reconnect", "Break");
                      messageCaption = true;
                      break;
                    }

                    // A short pause between retries, skipped for the listed login errors.
                    if (err != TzCommandError.UserAlreadyExists && this.cmdError != TzCommandError.LoginTimeout && err != TzCommandError.ModuleNotLicensed && this.cmdError != TzCommandError.PasswordIncorrect)
                      Thread.Sleep(maxDelay);
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        OnLogException("TzClientManager.Reconnect", ex);
      }
      finally
      {
        if (infoForm != null)
        {
          this.DeniedHandle(infoForm);
          if (!infoForm.IsDisposed)
            infoForm.Close();
          infoForm = null;
        }
        isReconnecting = false;
        UserLocker.Unlock();
        // Without a successful reconnect, the status becomes DISCONNECT_REQUIRED and
        // Disconnect(true) runs without sending a logout.
        if (!isDisconnectRequied)
        {
          connStatus = ConnectionStatus.DISCONNECT_REQUIRED;
          this.Disconnect(true);
        }
      }
    }

    private void OnInitFormException(Form form)
    {
      this.AllowHandle(form, true);
    }

    private void OnDoneFormException(Form form)
    {
      this.DeniedHandle(form);
    }

    /// <summary>
    /// Marks the link down and signals breakEvent, so WaitData and connect waits return. It closes
    /// the receive gate, pauses maxDelay, disposes the receive buffer and closes the client;
    /// tcpClient is nulled even when closing throws.
    /// </summary>
    private void DoneTCPClient()
    {
      m_isConnected = false;
      try
      {
        lock (breakEvent)
          breakEvent.Set();
        receiveThreadEvent.Reset();
        Thread.Sleep(maxDelay);
        if (!m_query.IsDisposed)
          m_query.Dispose();
        if (this.tcpClient != null)
          this.tcpClient.Close();
      }
      catch (Exception ex)
      {
        OnLogMessage("TzClientManager.DoneTCPClient", "Exception: " + ex.Message, 0);
        OnLogException("TzClientManager.DoneTCPClient", ex);
      }
      finally
      {
        tcpClient = null;
      }
    }

    /// <summary>
    /// Splits ServerAddress into IP, port and instance, starting from the default port and no
    /// instance. A colon is checked first: the text after it becomes the port when it parses, for
    /// example "srv01:5001" gives port 5001 while "srv01:x" keeps the default. Two backslashes
    /// introduce an instance name; one backslash introduces a name whose port comes from
    /// GetServerInstancePort.
    /// </summary>
    private void AddressProcessing()
    {
      var serverAddress = clientSettings.ServerAddress;

      clientSettings.ServerPort = TzTypesSettings.ServerPort;
      clientSettings.ServerInstance = string.Empty;
      if (serverAddress.Contains(":"))
      {
        int pos = serverAddress.IndexOf(':');
        clientSettings.ServerIP = serverAddress.Substring(0, pos);
        int num = TzTypesSettings.ServerPort;
        if (int.TryParse(serverAddress.Substring(pos + 1), out num))
          clientSettings.ServerPort = num;
      }
      else if (serverAddress.Contains("\\\\"))
      {
        int pos = serverAddress.IndexOf("\\\\");
        clientSettings.ServerIP = serverAddress.Substring(0, pos);
        clientSettings.ServerInstance = serverAddress.Substring(pos + 2);
      }
      else if (serverAddress.Contains("\\"))
      {
        int pos = serverAddress.IndexOf("\\");
        clientSettings.ServerIP = serverAddress.Substring(0, pos);
        string name = serverAddress.Substring(pos + 1);
        clientSettings.ServerPort = clientSettings.GetServerInstancePort(name);
      }
      else
        clientSettings.ServerIP = serverAddress;
    }

    /// <summary>
    /// Gives each read a fresh buffer built from the previous one under its SyncRoot, and clears
    /// the outcome of the last read.
    /// </summary>
    private void ResetData()
    {
      lock (m_query.SyncRoot)
        m_query = new TzQuery(m_query);
      netException = null;
      isReceive = false;
      checkNetwork = false;
      netMessage = string.Empty;
    }

    /// <summary>
    /// Waits for data on the raw stream, takes the stream lock and reads one whole message into
    /// m_query through NetStream. Returns true with isReceive set for a message. Also returns true,
    /// with checkNetwork set, for a closed, disconnected, disposed or failed socket, so the caller
    /// runs CheckNetwork. Returns false for a local error, a stop or an exception.
    /// </summary>
    private bool OnReceiveData()
    {
      try
      {
        bool loop;
        do
        {
          if (!this.isRecieving)
            return false;
          loop = false;
          OnLogMessage(1, "TzClientManager.OnReceiveData", "Receive data");
          lock (this.breakEventSync)
            this.breakEvent.Reset();
          if (!this.isRecieving)
            return false;
          ResetData();

          // With keep-alive on, a read that stays idle past KeepAliveTime (milliseconds) times
          // out.
          if (Settings.KeepAlive)
            networkStream.ReadTimeout = Settings.KeepAliveTime;
          if (this.m_query.WaitData(networkStream, this.breakEvent))
          {
            if (!this.isRecieving)
              return false;

            bool isLocked = false;
            // Polls the stream lock every 100 ms and gives up when a disconnect is required or the
            // link is down.
            while (!netBusyEvent.WaitOne(100, false))
            {
              if (this.m_isDisconnectRequired || !this.m_isConnected)
                return false;
            }
            // Resets again after taking the lock, so the read starts from a clean buffer even if
            // the wait took long.
            ResetData();
            isLocked = true;
            try
            {
              this.isReceive = this.m_query.Read(NetStream, _outOfMemoryHandler);
            }
            catch
            {
              throw;
            }
            finally
            {
              if (isLocked)
                netBusyEvent.Set();
            }
          }
       
          if (!this.isRecieving)
            return false;
          if (!this.isReceive)
          {
            OnLogMessage(1, "TzClientManager.OnReceiveData", string.Format("State: {0}", m_query.state));
            // A failed read while a send is in progress is retried rather than reported.
            if (this.sendEvent.WaitOne(0, false))
              loop = true;
            else
            {
              this.netException = this.m_query.exception;
              if (this.netException != null)
                this.netMessage = isSSL ? this.netException.GetBaseException().Message : this.netException.Message;
              Thread.Sleep(minDelay);
              if (!this.isRecieving)//прекратились приём сообщений, поэтому выходим
                return false;
              switch (this.m_query.state)
              {
                case TzQueryStateEnum.TcpSocketClosed:
                  AddMessage("Network message", this.netMessage, this.withShowMessages);
                  this.checkNetwork = true;
                  return true;
                case TzQueryStateEnum.TcpSocketDisconnected:
                  AddMessage("Network message", this.netMessage, this.withShowMessages);
                  this.checkNetwork = true;
                  return true;
                case TzQueryStateEnum.TcpSocketDisposed:
                  // A disposed socket also fails every pending item and drops the login.
                  this.CancelQueryItems(TzQuery.EmptyQuery);
                  this.m_isLogined = false;
                  this.checkNetwork = true;
                  return true;
                case TzQueryStateEnum.TcpSocketError:
                  this.checkNetwork = true;
                  return true;
                case TzQueryStateEnum.LocalError:
                  return false;
                default:
                  return false;
              }
            }
          }
        } while (loop);
        OnLogMessage(1, "TzClientManager.OnReceiveData", "Data received");
        if (!this.isRecieving)
          return false;
        return true;
      }
      catch (ThreadAbortException)
      {
        throw;
      }
      catch (Exception ex)
      {
        if (!this.isRecieving)
          return false;
        OnLogMessage("TzClientManager.OnReceiveData", "Exception: " + ex.Message, 0);
        OnLogException("TzClientManager.OnReceiveData", ex);
        this.netException = ex;
        this.netMessage = ex.Message;
        Thread.Sleep(minDelay);
      }
      return false;
    }

    /// <summary>
    /// Disposes through ApplicationContext, which reaches Dispose(true) and therefore Done.
    /// </summary>
    public virtual void Close()
    {
      base.Dispose();
    }

    /// <summary>
    /// Clears the static running flag before leaving the message loop, so a login dialog about to
    /// open or close gives up.
    /// </summary>
    public virtual void Exit()
    {
      isExitThreadProcessing = true;
      isAppRunning = false;
      Application.ExitThread();
    }

    /// <summary>
    /// Disconnects first if already connected, then starts the receive thread (STA, background)
    /// when none is alive. Resetting connectEvent before opening the gate means only this attempt's
    /// completion ends the wait. Because ConnectCore runs on the receive thread, the caller only
    /// pumps the UI until connectEvent is set. The connectMessage that ConnectCore left is returned
    /// as the message.
    /// </summary>
    public virtual bool Connect(out string message)
    {
      try
      {
        if (this.m_isConnected)
          this.Disconnect(false);
        message = this.connectMessage = string.Empty;
        this.isDisconnected = false;
        this.kicked = false;

        _outOfMemoryHandler.Reset();
        this.receiveThreadEvent.Reset();
        this.isRecieving = true;
        if (this.receiveThread == null || !this.receiveThread.IsAlive)
        {
          this.receiveThread = new Thread(new ThreadStart(this.RecieveThreadMethod));
          this.receiveThread.Name = "TzClientManager.RecieveThreadMethod";
          this.receiveThread.IsBackground = true;
          this.receiveThread.SetApartmentState(ApartmentState.STA);
          this.receiveThread.Start();
        }
        // Waits while the gate is still open from an earlier run, pumping the UI; right after the
        // reset above this usually ends at once.
        while (receiveThreadEvent.WaitOne(100, false))
        {
          if (useAppDoEvents && withGUI)
            Application.DoEvents();
          if (IsDisposed)
            return false;
        }
        this.connectEvent.Reset();
        this.receiveThreadEvent.Set();
        while (!this.connectEvent.WaitOne(100, false))
        {
          if (this.useAppDoEvents && this.withGUI)
            Application.DoEvents();
          if (this.IsDisposed)
            return false;
        }
        message = this.connectMessage;
        if (this.m_isConnected)
          connStatus = ConnectionStatus.CONNECTED;
        return this.m_isConnected;
      }
      catch (Exception ex)
      {
        this.OnLogException("TzClientManager.Connect", ex);
        message = ex.Message;
        return false;
      }
    }

    /// <summary>
    /// Runs at most once per Connect, because isDisconnected is cleared only there. It logs out
    /// only when withExitContext is false, forgets credentials unless SavePassword is set, and
    /// stops the receive machinery. When the receive thread is someone else's, it waits up to one
    /// second for it and then aborts it.
    /// </summary>
    public virtual void Disconnect(bool withExitContext = false)
    {
      if (isDisconnected)
        return;
      isDisconnected = true;
      OnLogMessage("TzClientManager.Disconnect", "Disconnect...", 0);
      try
      {
        if (this.IsLogined && !withExitContext)
          this.Logout();

        if (!SavePassword)
        {
          PassKey = string.Empty;
          Password = this.Settings.DefPassword;
        }
        this.m_isLogined = false;
        this.m_isDisconnectRequired = false;
        connStatus = ConnectionStatus.DISCONNECTED;
        this.AbortNetwork();
        // Opens the gate so an idle receive loop wakes up, sees isRecieving false and exits.
        if (this.receiveThreadEvent != null)
          this.receiveThreadEvent.Set();
        if (this.receiveThread != null && this.receiveThread != Thread.CurrentThread)
        {
          if (this.receiveThread.IsAlive)
            this.receiveThread.Join(1000);
          if (this.receiveThread.IsAlive)
          {
            this.receiveThread.Abort();
            this.receiveThread.Join();
          }
          this.receiveThread = (Thread) null;
        }
      }
      catch (Exception ex)
      {
        this.OnLogException("TzClientManager.Disconnect", ex);
      }
      finally
      {
        OnLogMessage("TzClientManager.Disconnect", "Disconnect...OK", 0);
      }
    }

    /// <summary>
    /// Always writes to the global log; when LogFilePath is set it also appends a
    /// source-and-message line, with the lock keeping lines from interleaving between threads.
    /// </summary>
    public virtual void OnLogMessage(string source, string message, int skipFrames = 0)
    {
      TzTypesSettings.LogMessage(source, message);

      if (string.IsNullOrWhiteSpace(LogFilePath))
        return;
      lock (syncLog)
        System.IO.File.AppendAllText(LogFilePath, string.Format("{0}\t{1}{2}", source, message, Environment.NewLine));
    }

    public virtual void OnLogMessage(int level, string source, string message)
    {
      if (TzTypesSettings.LogLevel < level)
        return;
      OnLogMessage(source, message);
    }

    /// <summary>
    /// Records the exception for GetErrorMessage, then writes message and stack trace to the file
    /// with continuation lines indented by a tab.
    /// </summary>
    public virtual void OnLogException(string source, Exception ex)
    {
      TzTypesSettings.LogException(source, ex);

      internalException = ex;
      if (string.IsNullOrWhiteSpace(LogFilePath))
        return;

      lock (syncLog)
      {
        StringBuilder log = new StringBuilder();
        string message = ex.Message;

        log.Append(message.Replace(Environment.NewLine, Environment.NewLine + "\t"));

        if (!string.IsNullOrEmpty(ex.StackTrace))
          log.Append(string.Format("{0}\tSTACKTRACE:{0}\t{1}", Environment.NewLine, ex.StackTrace.Replace(Environment.NewLine, Environment.NewLine + "\t")));

        log.Append(Environment.NewLine);
        System.IO.File.AppendAllText(LogFilePath, log.ToString());
      }

    }

    public virtual void OnLogException(int level, string source, Exception ex)
    {
      if (TzTypesSettings.LogLevel < level)
        return;
      OnLogException(source, ex);
    }

    /// <summary>
    /// Brings the active form to the front and shows the message over it; it returns false with or
    /// without a GUI.
    /// </summary>
    public virtual bool Update(string message)
    {
      if (!this.withGUI)
        return false;

      Form activeForm = this.ActiveForm;
      if (activeForm != null)
        TzUtils.SetForegroundWindow(activeForm);

      InvisibleForm.ShowMessage((IWin32Window) activeForm, message, TzLocalization.CreateText(252012, "Login message"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

      return false;
    }

    /// <summary>
    /// OnProcessQueryFinish runs even for an already disposed query, and then nothing else happens.
    /// QueryProcessed fires for every live query, ErrorProcessed only for a failed read-only query,
    /// and SystemQueryProcessed for system queries.
    /// </summary>
    public virtual void GenerateEvents(TzQuery query)
    {
      this.OnProcessQueryFinish();
      if (query.IsDisposed)
        return;
      TzDelegateProvider.GenerateEvent(QueryProcessed, query);
      switch (query.QueryType)
      {
        case TzQueryType.ReadOnlyData:
          if (query.Result == TzCommandError.NoErr)
            break;
          OnErrorProcessed(query);
          break;
        case TzQueryType.SystemQuery:
          TzDelegateProvider.GenerateEvent(SystemQueryProcessed, query);
          break;
      }
    }

    /// <summary>
    /// Clears the run flags before closing the socket, so the loops woken by DoneTCPClient exit
    /// instead of reconnecting.
    /// </summary>
    public void AbortNetwork()
    {
      this.isRecieving = false;
      this.isReconnecting = false;
      this.DoneTCPClient();
    }

    public void InitManager()
    {
      this.Init();
    }

    /// <summary>
    /// Switches to the instance's system login: SSL is enabled from the instance's CertThumbprint,
    /// the client certificate comes from SysCertThumbprint, and the server address becomes the
    /// redirect address.
    /// </summary>
    public void UseInstanceSettings(ObbenixInstance instance)
    {
      this.IsAutoLogin = true;
      this.LoginName = instance.SysLogin;
      this.Password = instance.SysPassword;
      this.PassKey = string.Empty;
      this.CertThumbprint = instance.SysCertThumbprint;
      this.UseSSL = !string.IsNullOrEmpty(instance.CertThumbprint);
      this.clientSettings.RedirectAddress = instance.serverAddress;
      this.AllowNonCompatibleLogin = instance.Portable;
    }

    public void UseCertificate(string certThumbprint)
    {
      clientSettings.CertThumbprint = certThumbprint;
      clientSettings.UseSSL = !string.IsNullOrEmpty(certThumbprint);
    }

    /// <summary>
    /// The certificate manager writes the chosen thumbprint straight into the settings field
    /// through the ref argument.
    /// </summary>
    public bool ChooseSSLCertificate()
    {
      if (!withGUI)
        throw new NotSupportedException();
      return ((ICertificateManager)new ClientCertificateManager(this.ActiveForm)).SetCertificate(true, ref this.clientSettings.CertThumbprint);
    }

    /// <summary>
    /// Needs a UI context, because the window is shown from a posted callback.
    /// </summary>
    public void ShowMessages()
    {
      if (!this.withGUI || this.isDisposed || (this.formMessages == null || this.formMessages.IsDisposed || this.synchronizationContext == null))
        return;
      this.synchronizationContext.Post(state => { this.formMessages.ShowMessages(); }, (object) null);
    }

    public void AllowHandle(Form form)
    {
      TzHandleUtils.AllowHandle(form, false);
    }

    public void AllowHandle(Form form, bool allowClose)
    {
      TzHandleUtils.AllowHandle(form, allowClose);
    }

    public void AllowHandle(Control control)
    {
      TzHandleUtils.AllowHandle(control);
    }

    public void DeniedHandle(Form form)
    {
      TzHandleUtils.DeniedHandle(form);
    }

    public void DeniedHandle(Control control)
    {
      TzHandleUtils.DeniedHandle(control);
    }

    /// <summary>
    /// A form whose handle cannot be read counts as not allowed.
    /// </summary>
    public bool IsAllowedForm(Form form)
    {
      IntPtr num = IntPtr.Zero;
      try
      {
        num = form.Handle;
      }
      catch (Exception)
      {
        return false;
      }
      return allowedFormList.Contains(num);
    }

    /// <summary>
    /// Returns false at once without a connected socket. Otherwise it takes the stream lock,
    /// pumping the UI about once a second when not on the receive thread, and writes the query
    /// through NetStream with sendEvent set. sendError holds Send's return value: true means
    /// success, while false records the network error and flags checkNetwork for socket states.
    /// </summary>
    public bool SendQuery(TzQuery query)
    {
      bool sendError = false;
      bool isBusy = false;
      try
      {
        if (this.tcpClient == null || this.tcpClient.Client == null || !this.tcpClient.Client.Connected)
          return false;
        Stopwatch apauseElapsedTime = new Stopwatch();
        apauseElapsedTime.Start();
        while (!netBusyEvent.WaitOne(100, false))
        {
          if (this.m_isDisconnectRequired || !this.m_isConnected)
            return false;

          // The receive thread never pumps the UI; other threads do so at most about once per
          // second while waiting.
          if (Thread.CurrentThread != receiveThread && apauseElapsedTime.ElapsedMilliseconds > 1000)
          {
            if (this.useAppDoEvents && this.withGUI)
              Application.DoEvents();
            apauseElapsedTime.Restart();
          }
        }
        isBusy = true;
        sendEvent.Set();
        try
        {
          sendError = query.Send(NetStream, _outOfMemoryHandler);
        }
        catch
        {
          throw;
        }
        finally
        {
          sendEvent.Reset();
        }
        if (!sendError)
        {
          OnLogMessage(1, "TzClientManager.OnSendingData", string.Format("State: {0}", query.state));
          netException = query.exception;
          if (netException != null)
            netMessage = this.netException.Message;
          if (!this.isRecieving)//прекратились приём сообщений, поэтому выходим
            return false;
          switch (query.state)
          {
            case TzQueryStateEnum.TcpSocketClosed:
              AddMessage("Network message", this.netMessage, this.withShowMessages);
              this.checkNetwork = true;
              return false;
            case TzQueryStateEnum.TcpSocketDisconnected:
              AddMessage("Network message", this.netMessage, this.withShowMessages);
              this.checkNetwork = true;
              return false;
            case TzQueryStateEnum.TcpSocketDisposed:
              this.m_isLogined = false;
              this.checkNetwork = true;
              return false;//перелогиниться
            case TzQueryStateEnum.TcpSocketError:
              this.checkNetwork = true;
              return false;
            case TzQueryStateEnum.LocalError:
              return false;
          }
        }
        OnLogMessage(1, "TzClientManager.OnSendingData", "Data sended");
        if (!this.isRecieving)//прекратились приём сообщений, поэтому выходим
          return false;
      }
      catch (ThreadAbortException ex)
      {
        if (TzTypesSettings.LogLevel > 0)
        {
          this.OnLogMessage("TzClientManager.OnSendingData", "Exception: " + ex.Message, 0);
          this.OnLogException("TzClientManager.OnSendingData", ex);
        }
        throw;
      }
      catch (Exception ex)
      {
        this.OnLogMessage("TzClientManager.OnSendingData", "Exception: " + ex.Message, 0);
        this.OnLogException("TzClientManager.OnSendingData", ex);
        this.netException = ex;
        this.netMessage = ex.Message;
        return false;
      }
      finally
      {
        // Releases the stream lock only if this call took it.
        if (isBusy)
          netBusyEvent.Set();
      }
      return sendError;
    }

    /// <summary>
    /// Registers the query and queues SendQueryHandler. The reply comes back through
    /// ReadQueryHandler, which finds the CallbackData and runs the wrapper: the caller's callback,
    /// then item completion, then OnReadData. Exceptions in that chain are only logged.
    /// </summary>
    public void QueryWithCallback(System.ComponentModel.ISynchronizeInvoke context, TzQuery sendQuery, System.Action<TzQuery> callback, TzQueryExecuteOptions options = null)
    {
      if (options == null)
        options = TzQueryExecuteOptions.Default;
      sendQuery.toChild = options.isAsync;

      Action<TzQuery> overridedCallback = (x) =>
      {
        try
        {
          callback?.Invoke(x);
          queryItems.OnResult(x);
          ReadData(x);
        }
        catch (Exception ex)
        {
          this.OnLogException("QueryWithCallback.overridedCallback", ex);
        }
      };
      if (options.unregister)
      {
        // The wrapper is a new delegate and never equals an existing one, so in practice items
        // match by context, and a null context matches every item registered with a null context.
        UnregisterCallbacksCore(context, overridedCallback);
      }
      var item = queryItems.Register(sendQuery);
      item.CallbackData = new CallbackData(context, overridedCallback, sendQuery, options);
      if (!ThreadPool.QueueUserWorkItem(new WaitCallback(SendQueryHandler), item))
        OnLogMessage("SendQueryHandler", "QueueUserWorkItem fault", 0);
    }

    /// <summary>
    /// Wraps QueryWithCallback in a task that completes when the reply arrives. The reply is cloned
    /// and its data copied, because ReadQueryHandler disposes the original after the callback
    /// returns. The error text goes into the shared error fields, and events, if requested, are
    /// raised synchronously on the UI context before the task completes.
    /// </summary>
    public Task<TzQuery> TaskQuery(TzQuery sendQuery, TzQueryExecuteOptions options = null)
    {
      if (options == null)
        options = TzQueryExecuteOptions.Default;

      QueryManualResetEvent queryMRE = new QueryManualResetEvent();

      Action<TzQuery> callback = new Action<TzQuery>(((x) =>
      {
        cmdError = x.GetErrorMessage(out errorCaption, out errorMessage, out errorDescription);
        queryMRE.Query = (TzQuery)x.Clone();
        queryMRE.Query.Copy(x, true,true);

        if (options.withEvents)
        {
          if (synchronizationContext != null && UseSyncContext)
            synchronizationContext.Send(mre =>
            {
              GenerateEvents(queryMRE.Query);
            }, null);
          else
            GenerateEvents(queryMRE.Query);
        }
        queryMRE.Set();
      }));

      QueryWithCallback(null, sendQuery, callback, options);

      return queryMRE.AsTaskQuery();
    }

    public void UnregisterCallbacks(System.ComponentModel.ISynchronizeInvoke context, System.Action<TzQuery> callback = null)
    {
      UnregisterCallbacksCore(context, callback);
    }

    /// <summary>
    /// A callback whose query was sent but not answered gets an abort sent to the server with the
    /// original query; all others are cancelled and removed at once. The ToArray snapshot allows
    /// removal while looping.
    /// </summary>
    private void UnregisterCallbacksCore(System.ComponentModel.ISynchronizeInvoke context, System.Action<TzQuery> callback = null)
    {
      foreach (var data in queryItems.Items.Where((i) => {
        var d = i.CallbackData;
        return d != null && (d.context == context || d.callback == callback);
      }).Select(i => i.CallbackData).ToArray())
      {
        if (data.isSended && !data.isReaded)
        {
          data.sendQuery.Abort();
          SendQuery(data.sendQuery);
        }
        else
        {
          data.Cancel();
          queryItems.Remove(data.ID);
        }
      }
    }

    public TzCommandError Query(TzQuery sendQuery)
    {
      using (TzQuery query = ProcessQuery(sendQuery))
        return query.Result;
    }

    /// <summary>
    /// Runs the blocking ProcessQuery on a pool thread and returns only the result code; the reply
    /// itself is disposed.
    /// </summary>
    public Task<TzCommandError> QueryAsync(TzQuery sendQuery)
    {
      return Task.Run(() => {
        using (TzQuery query = ProcessQuery(sendQuery))
          return query.Result;
      });
    }

    public TzQuery ProcessQuery(TzQuery sendQuery)
    {
      return ProcessQuery(sendQuery, true, (NullEventHandler)null);
    }

    public TzQuery ProcessQuery(TzQuery sendQuery, bool withEvents)
    {      
      return ProcessQuery(sendQuery, withEvents, (NullEventHandler)null);
    }

    /// <summary>
    /// Blocking send-and-wait. When async commands are on, the command does not modify data, no
    /// synchronous query is running and the client is logged in, it goes through TaskQuery instead.
    /// Otherwise it registers the item, sends it and polls every minDelay ms while pumping the UI
    /// and raising OnWaitData about once a second. A reply flagged RetryOnError is sent once more.
    /// Finally it records the error text and raises events.
    /// </summary>
    public TzQuery ProcessQuery(TzQuery sendQuery, bool withEvents, NullEventHandler handler)
    {
      OnLogMessage(2, nameof(ProcessQuery), string.Format("CMD: {0}", sendQuery?.Cmd));

      TzCommandAttribute commandAttribute = sendQuery.Cmd.GetAttribute<TzCommandAttribute>();
      bool canUseAsync;
      bool tryIt;
      TzQuery actualReadQuery = null;
      do
      {
        tryIt = false;
        lock (syncAsyncLock)
        {
          // The decision and the locker update happen under one lock, so a synchronous query
          // cannot start between the check and the lock.
          canUseAsync = IsAsyncCommands && !commandAttribute.IsModify && asyncEvent.WaitOne(0, false) && IsLogined;

          if (!canUseAsync)
          {
            if (this.asyncLocker.Unlocked)
              this.asyncEvent.Reset();
            asyncLocker.Lock();
          }
        }

        if (canUseAsync)
        {
          var opt = new TzQueryExecuteOptions
          {
            withInvoke = false,
            unregister = false,
            withDelay = false,
            isAsync = true,
          };
          var _task = TaskQuery(sendQuery, opt);

          // Waits for the task here, so both paths return the reply to the caller.
          return AsyncHelpers.RunSync(() => _task);
        }

        TzQueryItem item = null;

        // Marks the blocking section for PreFilterMessage, which blocks input until the finally
        // block resets it.
        syncProcessingEvent.Set();
        try
        {
          OnLogMessage(2, nameof(ProcessQuery), "queryItems.Register");
          if (useWaitCursor && withGUI)
            Cursor.Current = Cursors.WaitCursor;
          item = this.queryItems.Register(sendQuery);
          actualReadQuery = item.ReadQuery;
          var sw = Stopwatch.StartNew();
          OnLogMessage(2, nameof(ProcessQuery), "OnSendQuery");
          this.OnSendQuery(sendQuery);
          this.Cmd = sendQuery.Cmd;
          OnLogMessage(2, nameof(ProcessQuery), "SendQuery");
          if (this.SendQuery(sendQuery))
          {

            OnLogMessage(2, nameof(ProcessQuery), "SendQuery ok");
            this.SendData(sendQuery);
            DateTime now = DateTime.Now;
            do
            {
              if (this.useAppDoEvents && this.withGUI)
                Application.DoEvents();

              // A forced disconnect or lost link cancels the item and returns the reply as it
              // stands, without raising events.
              if (this.m_isDisconnectRequired || !this.m_isConnected)
              {
                item.Cancel();
                return actualReadQuery;
              }

              if (sw.ElapsedMilliseconds > 1000)
              {
                if (useWaitCursor && withGUI)
                  Cursor.Current = Cursors.WaitCursor;
                TimeSpan timeSpan = DateTime.Now.Subtract(now);
                TzDelegateProvider.GenerateEvent(this.OnWaitData, new TimeSpanEventArgs(timeSpan));
                if (handler != null)
                  handler();
                sw.Restart();
              }
            } while (!item.WaitResult(minDelay));
            TimeSpan ts = DateTime.Now.Subtract(now);
            TzDelegateProvider.GenerateEvent(this.OnWaitData, new TimeSpanEventArgs(ts));

            actualReadQuery.AutoDisposingDS = true;
            ReadData(item.ReadQuery);
          }
          else
          {
            OnLogMessage(2, nameof(ProcessQuery), "SendQuery err");
            // An unsent query is reported as NoConnection, and events still run below.
            item.ReadQuery.Result = TzCommandError.NoConnection;
          }
        }
        catch (Exception ex)
        {     
          // A local exception yields LocalError, on a clone of the sent query if no reply object
          // exists yet, and returns without events.
          this.OnExceptionCatched("TzClientManager.ProcessQuery.1", ex);
          if (actualReadQuery == null)
            actualReadQuery = (TzQuery)sendQuery.Clone();
          actualReadQuery.Result = TzCommandError.LocalError;
          return actualReadQuery;
        }
        finally
        {
          this.syncProcessingEvent.Reset();
          // The cursor goes back to normal only when no other query is still processing.
          if (useWaitCursor && withGUI && !queryItems.IsProcessing)
            Cursor.Current = Cursors.Default;
          item?.UnBlock();
          lock (syncAsyncLock)
          {
            asyncLocker.Unlock();
            if (this.asyncLocker.Unlocked)
              this.asyncEvent.Set();
          }
        }

        // One retry at most: the first flagged reply marks sendQuery and loops again; a second
        // flagged reply stops, because sendQuery already carries the flag.
        if (actualReadQuery.RetryOnError)
        {
          if (sendQuery.RetryOnError)
            tryIt = false;
          else
          {
            sendQuery.RetryOnError = true;
            tryIt = true;
            OnLogMessage(2, nameof(ProcessQuery), "RetryOnError");
          }
        }
      } while (tryIt);

      try
      {
        OnLogMessage(2, nameof(ProcessQuery), "Before GenerateEvents");
        if (this.useAppDoEvents && this.withGUI)
          Application.DoEvents();

        if (handler != null)
          handler();

        // Fills the fields that GetLastError returns.
        this.cmdError = actualReadQuery.GetErrorMessage(out this.errorCaption, out this.errorMessage, out this.errorDescription);

        if (withEvents)
        {
          // Send is synchronous, so event handlers finish on the UI thread before ProcessQuery
          // returns.
          if (this.synchronizationContext != null && UseSyncContext)
            this.synchronizationContext.Send((x) => { this.GenerateEvents(actualReadQuery); }, null);
          else
            this.GenerateEvents(actualReadQuery);
        }
      }
      catch (Exception ex)
      {
        this.OnExceptionCatched("TzClientManager.ProcessQuery.2", ex);
      }
      OnLogMessage(2, nameof(ProcessQuery), "END");
      return actualReadQuery;
    }

    /// <summary>
    /// Works only for items registered with callback data and only while logged in; the abort query
    /// carries the same CmdGUID so the server can match it.
    /// </summary>
    public bool AbortQuery(Guid cmdID)
    {
      OnLogMessage("TzClientManager.AbortQuery", cmdID.ToString(), 0);
      if (IsLogined)
      {
        CallbackData data = queryItems.Items.Where(i => i.ID == cmdID).Select(i => i.CallbackData).FirstOrDefault();

        if (data != null)
        {
          using (TzQuery query = new TzQuery(this, data.sendQuery.Cmd))
          {
            query.CmdGUID = cmdID;
            query.Abort();
            return SendQuery(query);
          }
        }
      }
      return false;
    }

    public bool Abort()
    {
      return Abort((IWin32Window) null, true);
    }

    public bool AbortNow()
    {
      return Abort((IWin32Window) null, false);
    }

    public bool Abort(IWin32Window owner)
    {
      return Abort(owner, true);
    }

    /// <summary>
    /// With nothing running it only raises OnReadData with the empty query and returns false. With
    /// unprocessed items it asks (when shown) and calls AbortCore, returning true. Otherwise it
    /// asks whether to interrupt and returns false either way. The dialog caption names the first
    /// item's command, or Nop when there is none.
    /// </summary>
    public bool Abort(IWin32Window owner, bool showDialog)
    {
      if (!IsProcessing && !IsConnecting)
      {
        OnLogMessage("TzClientManager.Abort", "NOTHING", 0);
        ReadData(TzQuery.EmptyQuery);
        return false;
      }
      if (queryItems.IsUnprocessedExists)
      {
        DialogResult dialogResult = DialogResult.Yes;
        if (showDialog && this.withGUI)
        {
          TzQueryItem[] array = queryItems.Items.Where(i => !i.IsAborting).ToArray();
          TzCommand tzCommand = array.Length == 0 ? TzCommand.Nop : array[0].SendQuery.Cmd;
          dialogResult = MessageBox.Show((IWin32Window) Form.ActiveForm, TzLocalization.CreateText(520032, "Abort command ?"), TzLocalization.GetEnumText((Enum) tzCommand), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
        }
        if (dialogResult == DialogResult.Yes)
        {
          this.AbortCore();
          return true;
        }
      }
      else
      {
        DialogResult dialogResult = DialogResult.Yes;
        if (showDialog && this.withGUI)
        {
          TzQueryItem[] array = queryItems.Items.ToArray();
          TzCommand tzCommand = array.Length == 0 ? TzCommand.Nop : array[0].SendQuery.Cmd;
          dialogResult = MessageBox.Show((IWin32Window) Form.ActiveForm, TzLocalization.CreateText(520039, "To interrupt work?"), TzLocalization.GetEnumText((Enum) tzCommand), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
        }
        if (dialogResult == DialogResult.Yes)
          this.Interrupt();
      }
      return false;
    }

    /// <summary>
    /// With nothing processing it forces a disconnect; otherwise it fails every pending item with
    /// the empty reply and keeps the connection.
    /// </summary>
    public void Interrupt()
    {
      OnLogMessage("TzClientManager.Interrupt", "", 0);
      if (!this.queryItems.IsProcessing)
      {
        this.OnDisconnectRequired();
      }
      else
      {
        CancelQueryItems(TzQuery.EmptyQuery);
      }
    }

    /// <summary>
    /// The reply is used only through the events that ProcessQuery raises, then disposed at once.
    /// </summary>
    public void Query_COAAccountInfoGet(int accountID)
    {
      using (TzQuery query = new TzQuery(this, TzCommand.COAAccountInfoGet))
      {
        DataTable table = query.DS.Tables.Add("AccountInfo");
        table.Columns.Add("accountID", typeof (int));
        DataRow row = table.NewRow();
        row["accountID"] = accountID;
        table.Rows.Add(row);
        using (this.ProcessQuery(query))
          return;
      }
    }

    public bool LoginWindow()
    {
      if (!withGUI)
        throw new NotSupportedException();
      return this.Login(this.ActiveForm, this.clientSettings.IsAutoLogin);
    }

    /// <summary>
    /// Shows the modal login form; if the form reports a successful login, settings are saved
    /// before it is disposed. The result is the manager's own login state, not the dialog result.
    /// </summary>
    public bool Login(Form activeForm, bool isAutoLogin)
    {
      if (!withGUI)
        throw new Exception("Can't show login window in no GUI mode");
      ActiveForm = activeForm;

      try
      {
        lock (syncLoginForm)
          loginForm = new TzFormLogin(this);

        loginForm.Name = "FormLogin";
        loginForm.isAutoLogin = isAutoLogin;
        if (!isAppRunning || isDisposed)
          return false;
        loginForm.ShowDialog(activeForm);
        if (!isAppRunning || isDisposed)
          return false;
      }
      finally
      {
        if (loginForm != null)
        {
          if (loginForm.IsLogined)
            clientSettings.Save(false);
          lock (syncLoginForm)
          {
            loginForm.Dispose();
            loginForm = null;
          }
        }
      }
      return IsLogined;
    }

    /// <summary>
    /// Refuses at once after a kick. Otherwise it sends a compressed SessionOpen and keeps it in
    /// loginQuery for Reconnect. NoErr loads the session data, saves the settings and applies the
    /// version check unless non-compatible logins are allowed. Redirect prepares the new address
    /// and message. The reply's events are raised here even though ProcessQuery ran without them.
    /// </summary>
    public bool Login(out string msg)
    {
      msg = string.Empty;
      CanForceDisconnect = false;
      try
      {
        if (kicked)
        {
          msg = kickedMessage;
          return false;
        }
        OnBeforeLogin();
        this.compatibleResult = 0;
        using (TzQuery query = new TzQuery(this, TzCommand.SessionOpen))
        {
          query.UseCompression = true;
          FillLoginData(query.DS, false);
          loginQuery = query;
          using (TzQuery result = this.ProcessQuery(query, false))
          {
            this.cmdError = result.Result;

            if (this.cmdError == TzCommandError.Redirect)
            {
              OnRedirect(result.DS, out msg);
              m_isLogined = false;
            }
            else if (this.cmdError == TzCommandError.NoErr)
            {
              m_isLogined = true;
              FillLoginInfo(result.DS);
              this.SaveSettings();

              if (!this.AllowNonCompatibleLogin)
              {
                // For example compatibleResult 1 gives VersionIncompatible and -1 gives
                // VersionInvalid; both undo the login, and 0 keeps it.
                if (this.compatibleResult > 0)
                {
                  msg = TzLocalization.CreateText(252008, "The PelvaTor is a newer version ({0}) than the Obbenix Server ({1}) you want to connect to. Please ask your database administrator for installation of an actual Obbenix Server version.", clientVersion, serverVersion);
                  m_isLogined = false;
                  this.cmdError = TzCommandError.VersionIncompatible;
                }
                if (this.compatibleResult < 0)
                {
                  msg = TzLocalization.CreateText(252009, "The PelvaTor is an older version ({0}) than the Obbenix Server ({1}) you want to connect to. Please install an actual version of the PelvaTor.", clientVersion, serverVersion);
                  m_isLogined = false;
                  this.cmdError = TzCommandError.VersionInvalid;
                }
              }

              if (m_isLogined)
              {
                // Static for all queries: compression stays on unless the server reports the same
                // installation code as this process.
                TzQuery.WithCompression = this.serverInsallationCode != InstallationCode;
                this.OnLogined(result);
              }
            }
            else
            {
              m_isLogined = false;
              msg = this.errorMessage;
              if (string.IsNullOrEmpty(msg))
              {
                if (this.kicked)
                  msg = this.kickedMessage;
                else
                  msg = TzLocalization.GetEnumText((Enum)this.cmdError);
              }
            }
            this.GenerateEvents(result);
          }
        }
        return m_isLogined;
      }
      finally
      {
        this.loginQuery = null;
        this.loginMsg = msg;
        CanForceDisconnect = true;
      }
    }

    /// <summary>
    /// Retries as long as a login fails with Redirect; each retry disconnects and connects again to
    /// the address that OnRedirect prepared. A failed Connect ends the loop, with msg holding the
    /// connect error.
    /// </summary>
    public bool ConnectAndLogin(out string msg)
    {
      bool redirect;
      do
      {
        redirect = false;
        if (this.Connect(out msg) && !this.Login(out msg))
        {
          this.Disconnect(false);
          if (this.cmdError == TzCommandError.Redirect)
            redirect = true;
        }
      } while (redirect);
      return IsLogined;
    }

    /// <summary>
    /// Password login: the passkey is cleared so FillLoginData sends the password, and SSO is
    /// turned off.
    /// </summary>
    public bool ConnectAndLogin(string address, string userName, string password, out string msg)
    {
      clientSettings.ServerAddress = address;
      clientSettings.PassKey = null;
      clientSettings.LoginName = userName;
      clientSettings.Password = password;
      clientSettings.IsSSO = false;
      return ConnectAndLogin(out msg);
    }

    /// <summary>
    /// Passkey login: the name and password are cleared and SSO is turned off, so FillLoginData
    /// sends the passkey.
    /// </summary>
    public bool ConnectAndLogin(string address, string passKey, out string msg)
    {
      clientSettings.ServerAddress = address;
      clientSettings.PassKey = passKey;
      clientSettings.LoginName = string.Empty;
      clientSettings.Password = string.Empty;
      clientSettings.IsSSO = false;
      return ConnectAndLogin(out msg);
    }

    /// <summary>
    /// OnLogouted runs before the request is sent; only a NoErr reply pauses the receive loop and
    /// clears the login state.
    /// </summary>
    public TzCommandError Logout()
    {
      using (TzQuery query = new TzQuery(this, TzCommand.SessionClose))
      {
        this.OnLogouted(query);
        using (TzQuery readQuery = this.ProcessQuery(query))
        {
          if (readQuery.Result == TzCommandError.NoErr)
          {
            this.OnLogouted2(readQuery);
            this.m_isLogined = false;
          }
          return readQuery.Result;
        }
      }
    }
    
    /// <summary>
    /// Logs out only when logged in and disconnects only when connected; it returns the logout
    /// result, or NoErr when no logout was needed.
    /// </summary>
    public TzCommandError Logout2()
    {
      TzCommandError tzCommandError = TzCommandError.NoErr;
      if (IsLogined)
        tzCommandError = Logout();
      if (IsConnected)
        Disconnect(false);
      return tzCommandError;
    }

    /// <summary>
    /// InternalError reports the last logged exception's innermost message; NoTraceInfo prefers the
    /// server-provided error text when there is one; all other codes use the standard error text.
    /// </summary>
    public string GetErrorMessage(TzCommandError err)
    {
      if (internalException != null && err == TzCommandError.InternalError)
        return internalException.GetBaseException().Message;
      string message = TzErrorProvider.ErrorMessage(err);
      if (err == TzCommandError.NoTraceInfo && !string.IsNullOrEmpty(this.errorMessage))
        message = this.errorMessage;
      return message;
    }

    public TzCommandError GetLastError(out string caption, out string message, out string description)
    {
      caption = errorCaption;
      message = errorMessage;
      description = errorDescription;
      return cmdError;
    }

    /// <summary>
    /// Answers a server request only when it carries a CommandData table; that table is echoed back
    /// with the serialized response as a system query with the same command. It is sent directly
    /// without registration, so no reply is awaited.
    /// </summary>
    public void SendClientResponse<T>(T response, TzQuery requestQuery)
    {
      DataTable dataTable = requestQuery.DS.Tables["CommandData"];
      if (dataTable == null)
        return;
      using (TzQuery tzQuery = new TzQuery(requestQuery.Cmd))
      {
        tzQuery.QueryType = TzQueryType.SystemQuery;
        tzQuery.Result = TzCommandError.NoErr;
        tzQuery.DS.Tables.Add(dataTable.Copy());
        tzQuery.AddObject<T>(response);
        this.SendQuery(tzQuery);
      }
    }

    /// <summary>
    /// Unhooks the disposed message window and, unless the manager is shutting down or has no GUI,
    /// creates and registers a replacement.
    /// </summary>
    private void formMessages_Disposed(object sender, EventArgs e)
    {
      if (this.formMessages != null)
      {
        this.formMessages.Disposed -= new EventHandler(this.formMessages_Disposed);
        this.formMessages = (TzFormMessages) null;
      }
      if (this.isDisposed || !this.withGUI)
        return;
      this.formMessages = new TzFormMessages();
      this.formMessages.Name = "FormMessages";
      this.formMessages.Disposed += new EventHandler(this.formMessages_Disposed);
      this.AllowHandle(this.formMessages);
    }

    /// <summary>
    /// Returning true swallows the message. Everything passes during a reconnect. While UserLocker
    /// is locked or a blocking query runs, messages to allowed windows pass and the listed IDs are
    /// swallowed. During a blocking query one specific key message starts Abort instead. After an
    /// exception the filter removes itself.
    /// </summary>
    public virtual bool PreFilterMessage(ref Message m)
    {
      try
      {
        if (isReconnecting)
          return false;
        if (this.UserLocker.Locked)
        {
          if (TzHandleUtils.ContainsHandle(m.HWnd))
            return false;
          return this.blockedMessages.Contains(m.Msg);
        }
        if (this.syncProcessingEvent.WaitOne(0, false))
        {
          if (TzHandleUtils.ContainsHandle(m.HWnd))
            return false;
          if (m.Msg == 256 && (int) m.WParam == 3 && (int) m.LParam == 21364737)
            this.Abort();
          else
            return this.blockedMessages.Contains(m.Msg);
        }
      }
      catch (Exception ex)
      {
        this.OnLogException(nameof(TzBaseClientManager) + ".PreFilterMessage", ex);
        Application.RemoveMessageFilter((IMessageFilter)this);
      }
      return false;
    }

    /// <summary>
    /// Sends an abort for any command and GUID, without checking login state or registered items.
    /// </summary>
    public bool Abort(TzCommand cmd, Guid cmdGuid)
    {
      TzQuery query = new TzQuery((IQueryManager)this, cmd);
      query.CmdGUID = cmdGuid;
      query.Abort();
      return this.SendQuery(query);
    }

    /// <summary>
    /// isAutoReconnect is false after a kick, so Reconnect asks the user before retrying;
    /// withRelogin false makes a restored connection alone count as success.
    /// </summary>
    internal class ReconnectionOptions
    {
      internal bool isAutoReconnect = true;
      internal bool withRelogin = true;
    }
  }
}
