/*
 * Keeps one client connection to the server. It parses the configured address, opens a TCP socket
 * with optional TLS, logs in and exchanges TzQuery messages. Connect hands the actual connect to a
 * background receive thread, which then loops: it reads replies and passes each one to ReadQuery.
 * ReadQuery queues replies for a pool-thread handler, which gives each one to a registered
 * callback, to the system-query events, or to the queryItems that a blocking ProcessQuery waits
 * on. Every send goes through SendQuery and its single send token. Read failures lead to
 * CheckNetwork, which may post Reconnect, and Disconnect and Done tear the connection down.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DradaVel;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Hidden from COM and without a generated class interface; the parameterless constructor
	/// initialises at once in non-GUI mode.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(false)]
	[Guid("7CC32659-0EA8-4F4B-A80D-DDF50616F3D3")]
	public class TzBaseClientManager : IDisposable, IQueryManager
	{
		public TzBaseClientManager() : this(true, false)
		{
		}

		/// <summary>
		/// With autoInit false the caller must call InitManager before connecting, because only
		/// Init creates the settings when unset, creates the reply queue and switches the handler
		/// loops on, and most properties here dereference Settings.
		/// </summary>
		public TzBaseClientManager(bool autoInit, bool withGUI)
		{
			this.withGUI = withGUI;
			if (autoInit)
			{
				this.Init();
			}
			// The TzQuery log hooks are assigned through the type name, so they are shared: the
			// manager constructed last receives every TzQuery log call, including calls from other
			// managers' queries.
			TzQuery.OnLogMessage = new LogMessageHandler(this.OnLogMessage);
			TzQuery.OnLogException = new LogExceptionHandler(this.OnLogException);
		}

		public event NullEventHandler Disposed;

		public event QueryEventHandler QueryProcessed;

		public event QueryEventHandler SystemQueryProcessed;

		public event QueryEventHandler ErrorProcessed;

		public event QueryEventHandler OnReadData;

		public event QueryEventHandler OnSendData;

		public event TimeSpanEventHandler OnWaitData;

		/// <summary>
		/// Reconnect holds this lock from its first pass until its finally block, so code that
		/// takes UserLocker waits until a reconnect has finished.
		/// </summary>
		public TzEventLocker UserLocker { get; private set; } = new TzEventLocker(true);

		public TzClientManagerSettings Settings
		{
			get
			{
				return this.clientSettings;
			}
			set
			{
				// A null assignment is ignored, so once Init has created settings the property
				// never becomes null again.
				if (value != null)
				{
					this.clientSettings = value;
				}
			}
		}

		public string ServerIP
		{
			get
			{
				// AddressProcessing rewrites ServerIP from ServerAddress on every connect, so a
				// value set directly here lasts only until the next connect.
				return this.Settings.ServerIP;
			}
			set
			{
				this.Settings.ServerIP = value;
			}
		}

		public string ServerAddress
		{
			get
			{
				return this.Settings.ServerAddress;
			}
			set
			{
				this.Settings.ServerAddress = value;
			}
		}

		public string ServerAddress1
		{
			get
			{
				return TzTypesSettings.GetServerAddress(this.Settings.ServerIP, this.Settings.ServerPort);
			}
		}

		public string ServerAddress2
		{
			get
			{
				// Uses the instance name the server reported at login: host srv1 with instance A
				// gives srv1\A. Without one it falls back to ServerAddress1, which is built from
				// IP and port.
				if (string.IsNullOrEmpty(this.serverInstance))
				{
					return this.ServerAddress1;
				}
				return string.Format("{0}\\{1}", this.Settings.ServerIP, this.serverInstance);
			}
		}

		public int ServerPort
		{
			get
			{
				// AddressProcessing also rewrites the port on every connect, from the address or
				// from TzTypesSettings.ServerPort.
				return this.Settings.ServerPort;
			}
			set
			{
				this.Settings.ServerPort = value;
			}
		}

		public string PassKey
		{
			get
			{
				// A non-empty PassKey replaces the password in the login data; FillLoginInfo may
				// overwrite it from the server's reply, and Disconnect clears it unless
				// SavePassword is set.
				return this.Settings.PassKey;
			}
			set
			{
				this.Settings.PassKey = value;
			}
		}

		public string LoginName
		{
			get
			{
				return this.Settings.LoginName;
			}
			set
			{
				this.Settings.LoginName = value;
			}
		}

		public string Password
		{
			get
			{
				return this.Settings.Password;
			}
			set
			{
				this.Settings.Password = value;
			}
		}

		public bool IsSysLogin
		{
			get
			{
				return this.Settings.IsSysLogin;
			}
			set
			{
				this.Settings.IsSysLogin = value;
			}
		}

		public bool IsSSO
		{
			get
			{
				return this.Settings.IsSSO;
			}
			set
			{
				this.Settings.IsSSO = value;
			}
		}

		public bool SavePassword
		{
			get
			{
				return this.Settings.SavePassword;
			}
			set
			{
				this.Settings.SavePassword = value;
			}
		}

		public bool ClientSelectionOnLogin
		{
			get
			{
				return this.Settings.ClientSelectionOnLogin;
			}
			set
			{
				this.Settings.ClientSelectionOnLogin = value;
			}
		}

		public bool IsAutoLogin
		{
			get
			{
				return this.Settings.IsAutoLogin;
			}
			set
			{
				this.Settings.IsAutoLogin = value;
			}
		}

		public ConnectionStatus ConnectionStatus
		{
			get
			{
				// Moves through UNKNOWN (in CheckNetwork), RECONNECTING, CONNECTED (only in
				// Connect, which a successful Reconnect also calls), DISCONNECT_REQUIRED and
				// DISCONNECTED (in Disconnect).
				return this.connStatus;
			}
		}

		public Guid ID
		{
			get
			{
				return this.id;
			}
		}

		public bool IsLogined
		{
			get
			{
				return this.m_isLogined;
			}
		}

		public bool IsConnected
		{
			get
			{
				return this.m_isConnected;
			}
		}

		public bool IsConnecting
		{
			get
			{
				return this.isConnecting;
			}
		}

		public bool IsProcessing
		{
			// Counts only queries registered on the blocking ProcessQuery path; callback queries
			// from QueryWithCallback and TaskQuery are not included.
			get
			{
				return this.queryItems.IsProcessing;
			}
		}

		public bool IsQueryProcessing
		{
			get
			{
				bool processing = false;
				// Locks the current buffer's SyncRoot, the same lock ResetData holds while it
				// replaces m_query.
				lock (this.m_query.SyncRoot)
				{
					if (this.m_query != null)
					{
						processing = this.m_query.isProcessing;
					}
				}
				return processing;
			}
		}

		public bool IsDropUser
		{
			get
			{
				// Sent as the isDropUser login flag; Reconnect sets it to true before its
				// reconnect query, and it stays true for later logins.
				return this.isDropUser;
			}
			set
			{
				this.isDropUser = value;
			}
		}

		public bool IsDisposed
		{
			get
			{
				return this.isDisposed;
			}
			set
			{
				// Setting it true from outside makes Done skip its teardown and makes the waits in
				// Connect and Login give up.
				this.isDisposed = value;
			}
		}

		public bool IsStandaloneAllow
		{
			get
			{
				return this.isStandaloneAllow;
			}
			set
			{
				this.isStandaloneAllow = value;
			}
		}

		public bool UseWaitCursor
		{
			get
			{
				return this.useWaitCursor;
			}
			set
			{
				this.useWaitCursor = value;
			}
		}

		public bool UseReconnecting
		{
			get
			{
				// Same field as UseAutoReconnect. When false, a lost link ends the receive loop
				// and the manager disconnects instead of posting Reconnect.
				return this.useReconnecting;
			}
			set
			{
				this.useReconnecting = value;
			}
		}

		public bool UseAppDoEvents
		{
			get
			{
				return this.useAppDoEvents;
			}
			set
			{
				this.useAppDoEvents = value;
			}
		}

		public bool UseDefaults
		{
			get
			{
				return this.useDefaults;
			}
			set
			{
				this.useDefaults = value;
			}
		}

		public bool UseSSL
		{
			get
			{
				// Read by InitSSL; when false the connection stays on the plain network stream.
				return this.Settings.UseSSL;
			}
			set
			{
				this.Settings.UseSSL = value;
			}
		}

		public bool UseMessageFiltering
		{
			get
			{
				return this.useMessageFiltering;
			}
			set
			{
				this.useMessageFiltering = value;
			}
		}

		public bool IsSSL
		{
			get
			{
				// True only after AuthenticateAsClient succeeded, and cleared for each new socket
				// in ConnectCore; NetStream picks its stream by this flag.
				return this.isSSL;
			}
		}

		public bool IsKicked
		{
			get
			{
				// Set when a CMD_SYSTEM_MESSAGE arrives with result KICKED or DISCONNECT; Login
				// refuses while it is set, and Connect and ConnectCore clear it.
				return this.kicked;
			}
		}

		public string KickedMessage
		{
			get
			{
				return this.kickedMessage;
			}
		}

		public bool UseCertificateValidation
		{
			get
			{
				return this.useCertificateValidation;
			}
			set
			{
				this.useCertificateValidation = value;
			}
		}

		public bool AutoSetContraAccount
		{
			get
			{
				return this.autoSetContraAccount;
			}
			set
			{
				this.autoSetContraAccount = value;
			}
		}

		public bool AllowNonCompatibleLogin
		{
			get
			{
				return this.Settings.AllowNonCompatibleLogin;
			}
			set
			{
				this.Settings.AllowNonCompatibleLogin = value;
			}
		}

		public bool IsDisconnectRequired
		{
			get
			{
				// Set once by OnDisconnectRequired and cleared by Disconnect; while it is set,
				// SendQuery and the ProcessQuery wait loop give up.
				return this.m_isDisconnectRequired;
			}
		}

		public bool WithConciliator
		{
			get
			{
				// True when AddressProcessing recognised a conciliator address; Connect clears it
				// before each connect.
				return this.withConciliator;
			}
		}

		public bool IsReconnecting
		{
			get
			{
				// True for the whole run of Reconnect; while it is set, CheckNetwork returns
				// early, so a check made during a reconnect schedules no second one.
				return this.isReconnecting;
			}
		}

		public int CompatibleResult
		{
			get
			{
				// Positive means the client is newer than the server and negative means older, as
				// Login reports; Login sets 0 first, and FillLoginInfo takes the server's value or
				// TzUtils.VersionCompatible of both version strings.
				return this.compatibleResult;
			}
			set
			{
				this.compatibleResult = value;
			}
		}

		/// <summary>
		///   Gets or sets the localization ID.
		///   If changed than reconnect to get proper localized data.
		///   <param>0 - Default.</param>
		///   <param>1 - English.</param>
		///   <param>2 - German.</param>
		/// </summary>
		public int LocalizationID
		{
			get
			{
				// Stored in TzTypesSettings, so the value is shared by every manager in the
				// process.
				return TzTypesSettings.LocalizationID;
			}
			set
			{
				TzTypesSettings.LocalizationID = value;
			}
		}

		/// <summary>
		///   Gets the version of Obbenix Server.
		/// </summary>
		/// <returns>
		///   Version of Obbenix Server.
		/// </returns>
		public Version ServerVersion
		{
			get
			{
				// Null until FillLoginInfo sees an Info table with exactly one row.
				return this.currServerVersion;
			}
		}

		public string ServerInstance
		{
			get
			{
				// The instance name from the login reply; Settings.ServerInstance, which
				// AddressProcessing parses out of the address, is a separate value.
				return this.serverInstance;
			}
		}

		/// <summary>
		///   Gets the caption of last API error.
		/// </summary>
		/// <returns>
		///   The caption of last API error.
		/// </returns>
		public string ErrorCaption
		{
			get
			{
				return this.errorCaption;
			}
		}

		/// <summary>
		///   Gets the message of last API error.
		/// </summary>
		/// <returns>
		///   The message of last API error.
		/// </returns>
		public string ErrorMessage
		{
			get
			{
				return this.errorMessage;
			}
		}

		/// <summary>
		///   Gets the description of last API error.
		/// </summary>
		/// <returns>
		///   The description of last API error.
		/// </returns>
		public string ErrorDescription
		{
			get
			{
				return this.errorDescription;
			}
		}

		public string ServerInstallationCode
		{
			get
			{
				return this.serverInsallationCode;
			}
		}

		public string InstallationCode
		{
			get
			{
				return this.insallationCode;
			}
		}

		public string LoginMsg
		{
			get
			{
				return this.loginMsg;
			}
		}

		/// <summary>
		/// The last command sent through ProcessQuery. CancelQueryItems(TzQuery) sets it to
		/// CMD_ERROR, which makes Abort(bool) interrupt instead of sending an abort; CheckNetwork
		/// and Reconnect test it for CMD_GLOBAL_LOGIN.
		/// </summary>
		public TzCommand Cmd { get; private set; }

		public TzCommandError CmdError
		{
			get
			{
				return this.cmdError;
			}
			set
			{
				this.cmdError = value;
			}
		}

		public string CertThumbprint
		{
			get
			{
				return this.Settings.CertThumbprint;
			}
			set
			{
				this.Settings.CertThumbprint = value;
			}
		}

		public bool CheckCertRevocation
		{
			get
			{
				return this.Settings.CheckCertRevocation;
			}
			set
			{
				this.Settings.CheckCertRevocation = value;
			}
		}

		public string ServerCertThumbprint
		{
			get
			{
				// Captured from the server certificate during the TLS handshake, including when
				// validation rejects that certificate.
				return this.serverCertThumbprint;
			}
		}

		public string ClientName
		{
			get
			{
				// Reads the trimmed name column of the Client record held in the client field.
				return this.client[TzClientFilter.name].StringTrimValue;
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

		#region Anmeldemaske (DradaVel.TzFormLogin)

		private System.Windows.Forms.Form activeForm;

		/// <summary>
		/// Das Formular, dem Meldungen des Managers gehören (die Anmeldemaske, solange sie offen ist); ohne GUI null
		/// </summary>
		public System.Windows.Forms.Form ActiveForm
		{
			get
			{
				// Without GUI there is never an owner form: the getter returns null and the setter
				// is ignored.
				if (!this.withGUI)
				{
					return null;
				}
				lock (this.syncActiveForm)
				{
					// A form that was closed after it was stored is forgotten here, so callers
					// never receive a disposed form as owner.
					if (this.activeForm != null && this.activeForm.IsDisposed)
					{
						this.activeForm = null;
					}
					return this.activeForm;
				}
			}
			set
			{
				if (!this.withGUI)
				{
					return;
				}
				lock (this.syncActiveForm)
				{
					this.activeForm = value;
				}
			}
		}

		/// <summary>
		/// Das Control (z. B. Abbrechen) bleibt bedienbar, während eine Anfrage läuft
		/// </summary>
		public void AllowHandle(System.Windows.Forms.Control control)
		{
			TzHandleUtils.AllowHandle(control);
		}

		/// <summary>
		/// Das Control ist während einer Anfrage nicht mehr bedienbar (Gegenstück zu AllowHandle)
		/// </summary>
		public void DeniedHandle(System.Windows.Forms.Control control)
		{
			TzHandleUtils.DeniedHandle(control);
		}

		/// <summary>
		/// Der Server verlangt einen neueren Client: die Meldung zeigen; aktualisiert wird hier nicht (false)
		/// </summary>
		public virtual bool Update(string message)
		{
			// Always returns false, so callers never see an update as done; without GUI nothing is
			// shown.
			if (!this.withGUI)
			{
				return false;
			}
			System.Windows.Forms.Form form = this.ActiveForm;
			// The owner may be null when no form is registered; the message is shown either way.
			if (form != null)
			{
				TzUtils.SetForegroundWindow(form);
			}
			InvisibleForm.ShowMessage(form, message, TzLocalization.CreateText(252012, "Login message"),
				System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			return false;
		}

		/// <summary>
		/// Bricht die laufende Anfrage oder den Verbindungsaufbau ab, nach Rückfrage im Fenster owner
		/// </summary>
		public bool Abort(System.Windows.Forms.IWin32Window owner)
		{
			// When nothing is running, Abort(false) only logs and returns false, and no question
			// is asked.
			if (!this.IsProcessing && !this.IsConnecting)
			{
				return this.Abort(false);
			}
			// The question defaults to No (Button2). Without GUI no question is asked and the
			// abort goes ahead.
			if (this.withGUI && System.Windows.Forms.MessageBox.Show(owner, TzLocalization.CreateText(520032, "Abort command ?"),
				TzLocalization.GetEnumText(this.Cmd), System.Windows.Forms.MessageBoxButtons.YesNo,
				System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes)
			{
				return false;
			}
			// While connecting there is no command to cancel, so the socket is closed and the
			// receive loop stopped instead.
			if (this.IsConnecting)
			{
				this.AbortNetwork();
				return true;
			}
			return this.Abort(false);
		}

		#endregion

		public bool WithMessages
		{
			get
			{
				return this.withMessages;
			}
			set
			{
				this.withMessages = value;
			}
		}

		public bool UseAutoReconnect
		{
			get
			{
				// Same field as UseReconnecting.
				return this.useReconnecting;
			}
			set
			{
				this.useReconnecting = value;
			}
		}

		/// <summary>
		/// When set, OnLogMessage and OnLogException also append to this file.
		/// </summary>
		public string LogFilePath { get; set; }

		/// <summary>
		/// Init resets it to false. When true, ProcessQuery may send read-only commands through
		/// TaskQuery.
		/// </summary>
		public bool IsAsyncCommands { get; set; }

		/// <summary>
		/// Filled from the setupX64 and setupX86 columns of the login reply; FillLoginData sets
		/// both to zero before each login.
		/// </summary>
		public int SetupX64FileLength { get; private set; }

		public int SetupX86FileLength { get; private set; }

		private string CertificatesPath
		{
			get
			{
				// InitSSL looks in this folder for a file named after LoginName with the extension
				// .pfx.
				return Path.Combine(TzTypesSettings.GetAppDataDirectory(null, default(bool?)), "Certificates");
			}
		}

		private bool IsConnectToLocalServer
		{
			get
			{
				// Example: a ServerIP of " LocalHost " is trimmed and lowercased to localhost and
				// matches; the machine name is compared without regard to case as well.
				string host = this.ServerIP.Trim().ToLower();
				return host == "localhost" || host == "127.0.0.1" || host == Environment.MachineName.ToLower();
			}
		}

		private int ReceiveTimeout
		{
			get
			{
				// Zero when no socket exists.
				if (this.tcpClient != null)
				{
					return this.tcpClient.ReceiveTimeout;
				}
				return 0;
			}
		}

		private string CancelledByUser
		{
			get
			{
				// Reuses the cancellation exception's text, so a cancelled connect reads like a
				// cancelled query.
				return new TzQueryCancelledException().Message;
			}
		}

		private string ReconnectingString
		{
			get
			{
				return TzLocalization.CreateText(510157, "Reconnecting...", new object[0]);
			}
		}

		private Stream NetStream
		{
			get
			{
				// SendQuery and the data reads both use this stream, so TLS applies only after
				// InitSSL has set isSSL.
				if (this.IsSSL)
				{
					return this.sslStream;
				}
				return this.networkStream;
			}
		}

		private CmdLockInfo LockInfo
		{
			get
			{
				// Get and set both wrap the value in a new CmdLockInfo, built under lockInfoObj.
				lock (this.lockInfoObj)
				{
					return new CmdLockInfo(this.lockInfo);
				}
			}
			set
			{
				lock (this.lockInfoObj)
				{
					this.lockInfo = new CmdLockInfo(value);
				}
			}
		}

		public void AddMessage(string msg, bool show = true, TzCommandError result = TzCommandError.NONE)
		{
			// The reading, sending and reconnect paths call this with status text; it returns at
			// once without GUI or after Done.
			if (!this.withGUI)
			{
				return;
			}
			if (this.isDisposed)
			{
				return;
			}
		}

		public Exception InternalException
		{
			get
			{
				// The last exception passed to OnLogException; GetErrorMessage reports its base
				// exception for INTERNAL_API_EXCEPTION.
				return this.internalException;
			}
		}

		protected virtual void OnDisconnectRequired()
		{
			this.OnLogMessage("TzClientManager.OnDisconnectRequired", "", 0);
			// The flag makes this idempotent until Disconnect clears it, so repeated failures post
			// only one Disconnect.
			if (this.m_isDisconnectRequired)
			{
				return;
			}
			this.m_isDisconnectRequired = true;
			this.connStatus = ConnectionStatus.DISCONNECT_REQUIRED;
			// After Done the status is still updated, but no Disconnect is queued, because Done
			// disconnects by itself.
			if (this.isDisposed)
			{
				return;
			}
			// Disconnect is posted rather than run inline because one caller is the receive
			// thread's finally block, and Disconnect joins that thread. The argument true skips
			// the logout, which needs a working link.
			if (this.synchronizationContext != null)
			{
				this.synchronizationContext.Post(delegate(object state)
				{
					this.Disconnect((bool)state);
				}, true);
				return;
			}
			ThreadPool.QueueUserWorkItem(delegate(object x)
			{
				this.Disconnect(true);
			});
		}

		/// <summary>
		///   Free memory. Disconnect from Obbenix Server.
		///   Do not use - use Done method.
		/// </summary>
		/// <param name="disposing">
		///   True if class called from class Dispose, otherwise false.
		/// </param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Disposed fires on every call, while Done runs its teardown only once.
				if (this.Disposed != null)
				{
					this.Disposed();
				}
				this.Done();
			}
		}

		/// <summary>
		///   Inits the manager.
		/// </summary>
		protected virtual void Init()
		{
			// Every call starts with async routing off and ends with a fresh reply queue, so
			// replies queued before a second Init are dropped.
			this.IsAsyncCommands = false;
			this.OnLogMessage("TzClientManager.Init", string.Format("Product Version: {0}\tTypes Version: {1}", TzTypesSettings.ProductVersion, TzUtils.GetFileVersion()), 0);
			// m_query exists from its field initializer, so ResetData can lock its SyncRoot this
			// early.
			this.ResetData();
			if (this.Settings == null)
			{
				// Runs only when no settings were assigned before; subclasses can override
				// OnCreateSettings to load different settings.
				this.Settings = this.OnCreateSettings();
			}
			// Done removes this subscription again.
			TzTypesSettings.OnDebugModeChanged += this.OnDebugModeChanged;
			// Localization is loaded once per process; later managers reuse the language that is
			// already loaded.
			if (TzLocalization.CurrentLanguage == null)
			{
				TzLocalization.Load(TzTypesSettings.Language);
			}
			// blockedMessages is a HashSet, so repeated Init calls add no duplicates.
			foreach (int item in TzBaseClientManager.messages)
			{
				this.blockedMessages.Add(item);
			}
			this._queryQueue = new ConcurrentQueue<TzQuery>();
			// Switches on the ReadQueryHandler and SysHandler loops; Done clears it to stop them.
			this.isSystemProcessing = true;
			// Sent in the login data and compared with the server version in FillLoginInfo.
			this.clientVersion = TzUtils.GetFileVersion();
		}

		/// <summary>
		///   Frees all not unmanaged resources.
		/// </summary>
		protected virtual bool Done()
		{
			if (this.isDisposed)
			{
				return false;
			}
			// Set first, so the wait loops in Connect and Login give up while teardown runs, and a
			// second call returns false.
			this.isDisposed = true;
			this.OnLogMessage("TzClientManager.Done", "Done...", 0);
			try
			{
				// Cleared before Disconnect, so a link failure that CheckNetwork sees during
				// teardown ends the receive loop instead of scheduling Reconnect.
				this.useReconnecting = false;
				this.Disconnect(false);
				this.isSystemProcessing = false;
				// Waits up to one second for the thread, then aborts it and waits for the abort to
				// finish; a call made from that thread itself skips this step.
				if (this.sysThread != null && this.sysThread != Thread.CurrentThread)
				{
					if (this.sysThread.IsAlive)
					{
						this.sysThread.Join(1000);
					}
					if (this.sysThread.IsAlive)
					{
						this.sysThread.Abort();
						this.sysThread.Join();
					}
					this.sysThread = null;
				}
				// Saved after disconnecting, which has already cleared PassKey and reset Password
				// when SavePassword is off.
				this.Settings.Save(false, null);
				TzTypesSettings.OnDebugModeChanged -= this.OnDebugModeChanged;
			}
			finally
			{
				this.OnLogMessage("TzClientManager.Done", "Done...OK", 0);
			}
			return true;
		}

		protected virtual void OnSystemQuery(TzQuery query)
		{
			// Default handling of unclaimed system replies: raise QueryProcessed and
			// SystemQueryProcessed.
			this.GenerateEvents(query);
		}

		protected virtual void OnLogined(TzQuery query)
		{
			this.OnLogMessage("TzClientManager.OnLogined", "", 0);
		}

		protected virtual void OnRelogined(TzQuery query)
		{
			this.OnLogMessage("TzClientManager.OnRelogined", "", 0);
			// Reconnect calls this after a successful CMD_GLOBAL_RECONNECT that did not interrupt
			// a login; it refreshes the login info from the reply and restores the logged-in flag.
			this.FillLoginInfo(query.DS);
			this.m_isLogined = true;
		}

		protected virtual void OnLogouted(TzQuery query)
		{
			this.OnLogMessage("TzClientManager.OnLogouted", "", 0);
		}

		protected virtual void OnLogouted2(TzQuery query)
		{
			this.OnLogMessage("TzClientManager.OnLogouted2", "", 0);
			// Logout calls this after the server confirmed; resetting the event parks the receive
			// loop, which reads only while the event is signalled.
			this.receiveThreadEvent.Reset();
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
			// Null means nothing to wait for, and Reconnect then continues at once.
			return null;
		}

		protected virtual void OnExceptionCatched(string source, Exception ex)
		{
			this.OnLogMessage(source, ex.Message, 0);
			this.OnLogException(source, ex);
		}

		protected virtual void SendData(TzQuery sendQuery)
		{
			// Called only on the blocking ProcessQuery path, right after sending.
			TzDelegateProvider.GenerateEvent(this.OnSendData, sendQuery);
		}

		protected virtual void ReadData(TzQuery readQuery)
		{
			// ProcessQuery calls this with the reply, also when sending failed and the result is
			// ABORT.
			TzDelegateProvider.GenerateEvent(this.OnReadData, readQuery);
		}

		protected virtual TzClientManagerSettings OnCreateSettings()
		{
			return TzSettings.LoadSettings<TzClientManagerSettings>(true, null, false);
		}

		protected virtual bool SaveSettings()
		{
			// False when no settings exist or saving fails.
			return this.Settings != null && this.Settings.Save(false, null);
		}

		/// <summary>
		/// Entry point for every reply read off the socket by the receive loop, CheckNetworkCore
		/// and InitSSL. It returns false only for an empty CmdGUID or an exception, and the receive
		/// loop then stops.
		/// </summary>
		protected virtual bool ReadQuery(TzQuery query)
		{
			try
			{
				// An empty CmdGUID marks a cancelled buffer; CheckNetwork sets it when nothing was
				// read. Every blocking query still waiting is released with an empty result.
				if (query.CmdGUID == Guid.Empty)
				{
					this.CancelQueryItems(query);
					return false;
				}
				object sender;
				// Restores the Sender that OnSendQuery recorded for this command ID; TryRemove
				// consumes it, so a later reply with the same ID carries none.
				if (this._dictSendersByCmdID.ContainsKey(query.CmdGUID) && this._dictSendersByCmdID.TryRemove(query.CmdGUID, out sender))
				{
					query.Sender = sender;
				}
				// Network checks, confirmations, processing notices and system commands are logged
				// only in debug mode or with LogLevel above 0; every other command is always
				// logged.
				bool lrrFlag = TzTypesSettings.isDebugMode || TzTypesSettings.LogLevel > 0;
				this.lastReadedResult = query.Result;
				if (query.Cmd != TzCommand.CMD_SYSTEM_CHECK_NETWORK && query.Cmd != TzCommand.CMD_SYSTEM_QUERY_PROCESSING && query.Cmd != TzCommand.CMD_SYSTEM_QUERY_CONFIRMED && query.Cmd != TzCommand.CMD_SYSTEM_COMMAND)
				{
					lrrFlag = true;
				}
				if (lrrFlag)
				{
					this.OnReadQuery(query);
				}
				if (query.QueryType == TzQueryType.System)
				{
					TzCommand cmd = query.Cmd;
					// Locked-command notices skip the special handling and are queued like any
					// other reply.
					if (cmd != TzCommand.CMD_LOCKED_COMMAND)
					{
						switch (cmd)
						{
						case TzCommand.CMD_SYSTEM_MESSAGE:
						{
							DataTable dataTable = query.DS.Tables["Message"];
							if (dataTable != null && dataTable.Rows.Count > 0)
							{
								string systemMessage = Convert.ToString(dataTable.Rows[0]["msg"]).Trim();
								this.AddMessage(string.Format("{0}: {1}", TzLocalization.GetEnumText(query.Cmd, false), systemMessage), this.withShowMessages, query.Result);
								this.OnLogMessage("TzClientManager..ReadQuery", "System message: " + systemMessage, 0);
								// Kept so that Login and CheckNetwork can report it after a kick.
								this.kickedMessage = systemMessage;
							}
							// Setting checkNetwork makes the receive loop run CheckNetwork, which
							// treats the kick as a lost login.
							if (query.Result == TzCommandError.KICKED || query.Result == TzCommandError.DISCONNECT)
							{
								this.kicked = true;
								this.checkNetwork = true;
							}
							break;
						}
						// Acknowledgements and progress notices end here and are never queued or
						// given to callbacks.
						case TzCommand.CMD_SYSTEM_QUERY_CONFIRMED:
							return true;
						case TzCommand.CMD_SYSTEM_QUERY_PROCESSING:
							return true;
						}
					}
				}
				this._queryQueue.Enqueue(query);
				// The event is signalled only while no handler runs, and the handler resets it on
				// entry. Example: three replies arriving in quick succession normally start one
				// handler, which drains all three.
				if (this.readQueryHandlerEvent.WaitOne(0, false))
				{
					ThreadPool.QueueUserWorkItem(new WaitCallback(this.ReadQueryHandler));
				}
				return true;
			}
			catch (Exception ex)
			{
				this.OnExceptionCatched("TzClientManager.ReadQuery", ex);
				// Stored so CheckNetwork can report the failure; returning false stops the receive
				// loop.
				this.netException = ex;
				this.netMessage = ex.Message;
				return false;
			}
		}

		/// <summary>
		/// Drains the reply queue on a pool thread and routes each reply: first to a registered
		/// callback with the same CmdGUID, otherwise system replies to OnSystemQuery, otherwise to
		/// the blocking query waiting in queryItems.
		/// </summary>
		private void ReadQueryHandler(object state)
		{
			TzQuery tzQuery = null;
			try
			{
				// Marks a handler as running, so ReadQuery queues new replies without starting
				// another handler.
				this.readQueryHandlerEvent.Reset();
				if (string.IsNullOrEmpty(Thread.CurrentThread.Name))
				{
					Thread.CurrentThread.Name = "ReadQueryHandlerThread";
				}
				do
				{
					tzQuery = null;
					this._queryQueue.TryDequeue(out tzQuery);
					// Stops when the queue is empty, or when Done has cleared isSystemProcessing,
					// which leaves the remaining replies in the queue.
					if (!this.isSystemProcessing || tzQuery == null)
					{
						break;
					}
					if (!tzQuery.IsDisposed)
					{
						CallbackData callbackData = null;
						lock (this.syncDictRegisteredQueries)
						{
							// Found and removed under the registry lock, so each reply reaches at
							// most one callback even while SysHandler or UnregisterCallbacks run
							// at the same time.
							callbackData = this.listRegisteredQueries.Find((CallbackData x) => x.ID == tzQuery.CmdGUID);
							if (callbackData != null)
							{
								callbackData.isReaded = true;
								callbackData.readQuery = tzQuery;
								this.listRegisteredQueries.Remove(callbackData);
							}
						}
						if (callbackData != null)
						{
							// A registration without a callback only needs its slot released.
							if (callbackData.callback == null)
							{
								callbackData.Dispose();
							}
							else if (callbackData.withInvoke && this.synchronizationContext != null)
							{
								// The reply must outlive this loop until the posted callback has
								// run, so auto-dispose is switched off here and switched back on
								// inside the posted delegate.
								tzQuery.AutoDisposingDS = false;
								this.synchronizationContext.Post(delegate(object obj)
								{
									CallbackData callbackData2 = obj as CallbackData;
									// A callback cancelled or disposed between posting and running
									// is skipped, but the reply is still released.
									if (!callbackData2.IsCancel && !callbackData2.isDisposed)
									{
										Action<TzQuery> action = callbackData2.callback;
										if (action != null)
										{
											action(callbackData2.readQuery);
										}
									}
									callbackData2.readQuery.AutoDisposingDS = true;
									callbackData2.Dispose();
								}, callbackData);
							}
							else
							{
								// Callbacks registered without withInvoke, or registered when no
								// synchronization context exists, run on this pool thread.
								Action<TzQuery> action = callbackData.callback;
								if (action != null)
								{
									action(tzQuery);
								}
								callbackData.Dispose();
							}
							// weitere Antworten in der Warteschlange: ReadQuery startet keinen Leser, solange dieser läuft
							continue;
						}
						else if (tzQuery.QueryType == TzQueryType.System)
						{
							if (this.synchronizationContext != null)
							{
								// Same deferral as for callbacks: the posted handler disposes the
								// reply itself after OnSystemQuery.
								tzQuery.AutoDisposingDS = false;
								Action<TzQuery> handler = delegate(TzQuery x)
								{
									this.OnSystemQuery(x);
									x.AutoDisposingDS = true;
									x.Dispose();
								};
								this.synchronizationContext.Post(delegate(object obj)
								{
									handler(obj as TzQuery);
								}, tzQuery);
							}
							else
							{
								this.OnSystemQuery(tzQuery);
							}
						}
						else
						{
							// A reply claimed neither by a callback nor as a system reply goes to
							// queryItems, where ProcessQuery polls WaitResult for it.
							this.queryItems.OnResult(tzQuery);
						}
						// Replies whose disposal was deferred to a posted delegate still have
						// AutoDisposingDS false and are skipped here.
						if (tzQuery.AutoDisposingDS)
						{
							tzQuery.Dispose();
						}
					}
					else
					{
						// A disposed reply ends the loop; the finally block starts a new handler
						// if replies remain.
						tzQuery = null;
					}
				}
				while (tzQuery != null);
			}
			catch (ThreadAbortException)
			{
				// The abort is cancelled so the pool thread survives; the finally block still
				// runs.
				Thread.ResetAbort();
			}
			catch (Exception ex)
			{
				this.OnExceptionCatched("TzClientManager.ReadQueryHandler", ex);
				// The reply being routed when the error occurred is disposed; replies still in the
				// queue wait for the next handler.
				if (tzQuery != null)
				{
					tzQuery.Dispose();
				}
			}
			finally
			{
				this.readQueryHandlerEvent.Set();
				// eine Antwort, die nach dem letzten Blick in die leere Warteschlange kam, hat keinen Leser gestartet
				if (this.isSystemProcessing && !this._queryQueue.IsEmpty && this.readQueryHandlerEvent.WaitOne(0, false))
				{
					ThreadPool.QueueUserWorkItem(new WaitCallback(this.ReadQueryHandler));
				}
			}
		}

		/// <summary>
		/// Runs on a pool thread started by QueryWithCallback and sends registered callback queries
		/// not yet sent. It keeps passing over the registry until nothing unsent remains or
		/// processing stops.
		/// </summary>
		private void SysHandler(object state)
		{
			try
			{
				// An unsignalled sysHandlerEvent means a sender is active, so QueryWithCallback
				// starts no second one.
				this.sysHandlerEvent.Reset();
				if (string.IsNullOrEmpty(Thread.CurrentThread.Name))
				{
					Thread.CurrentThread.Name = "SysHandlerThread";
				}
				do
				{
					// The list is built under the lock and sent outside it, so a blocking
					// SendQuery does not hold the registry lock that ReadQueryHandler needs.
					List<CallbackData> list = new List<CallbackData>();
					lock (this.syncDictRegisteredQueries)
					{
						int i = 0;
						while (i < this.listRegisteredQueries.Count)
						{
							if (!this.isSystemProcessing)
							{
								return;
							}
							CallbackData callbackData = this.listRegisteredQueries[i];
							// Disposed entries are dropped without another Dispose, and cancelled
							// ones are disposed and then dropped; i advances only when an entry
							// stays.
							if (callbackData.isDisposed)
							{
								this.listRegisteredQueries.RemoveAt(i);
							}
							else if (callbackData.IsCancel)
							{
								callbackData.Dispose();
								this.listRegisteredQueries.RemoveAt(i);
							}
							else
							{
								if (!callbackData.isSended)
								{
									// Each entry without delay goes to the front, ahead of the
									// ones already there, and delayed entries go to the back.
									// Example: A and B without delay, then C with delay, in that
									// order, give the send order B, A, C.
									if (callbackData.withDelay)
									{
										list.Add(callbackData);
									}
									else
									{
										list.Insert(0, callbackData);
									}
								}
								i++;
							}
						}
						// Nothing left to send ends the handler; the finally block marks it idle
						// for the next registration.
						if (list.Count == 0)
						{
							return;
						}
					}
					foreach (CallbackData callbackData2 in list)
					{
						if (!this.isSystemProcessing)
						{
							return;
						}
						if (!callbackData2.isDisposed)
						{
							if (callbackData2.IsCancel)
							{
								callbackData2.Dispose();
							}
							else
							{
								// A delayed entry whose Time is still below 100 ends this pass,
								// and the entries after it wait for the next pass.
								if (callbackData2.Time < 100 && callbackData2.withDelay)
								{
									break;
								}
								// Logging, sender bookkeeping and sendQueryGuid are handled before
								// the send.
								this.OnSendQuery(callbackData2.sendQuery);
								// Only a successful send is marked. A failed one is tried again on
								// the next pass, with no pause between passes.
								if (this.SendQuery(callbackData2.sendQuery))
								{
									callbackData2.isSended = true;
								}
								if (!this.isSystemProcessing)
								{
									return;
								}
							}
						}
					}
					if (!this.isSystemProcessing)
					{
						return;
					}
				}
				while (this.isSystemProcessing);
			}
			catch (ThreadAbortException)
			{
				Thread.ResetAbort();
			}
			catch (Exception ex)
			{
				this.OnExceptionCatched("TzClientManager.SysHandler", ex);
			}
			finally
			{
				// Marks that no sender is running, also after an exception, so the next
				// QueryWithCallback can start one.
				this.sysHandlerEvent.Set();
			}
		}

		/// <summary>
		///   Is called before NetAutoReconnectTimeout.
		/// </summary>
		protected virtual void OnBeforeReconnect()
		{
		}

		protected virtual bool IsAutoReconnectNeededAfterKick()
		{
			// False by default: after a kick, CheckNetwork passes this value to Reconnect, which
			// then makes no connect attempt and disconnects.
			return false;
		}

		protected virtual void OnBeforeLogin()
		{
		}

		protected virtual void OnProcessQueryFinish()
		{
		}

		private void AbortCore()
		{
			this.OnLogMessage("TzClientManager.AbortCore", "", 0);
			// Marks an abort as pending; Abort(bool) refuses another until a delivered reply or an
			// interruption clears the flag.
			this.isAbortProcessing = true;
			if (this.IsLogined)
			{
				// Carries the current command and the CmdGUID that OnSendQuery recorded for the
				// last non-system query sent.
				TzQuery tzQuery = new TzQuery(this, this.Cmd);
				tzQuery.CmdGUID = this.sendQueryGuid;
				tzQuery.Abort();
				this.SendQuery(tzQuery);
				return;
			}
			// When not logged in, only a connect in progress can be cancelled, by closing the
			// socket; in every other case only the flag is set.
			if (this.IsConnecting)
			{
				this.AbortNetwork();
			}
		}

		private TzQuery CreateReconnectQuery()
		{
			// Reconnect queries carry the full login data with fromReconnecting true, which forces
			// isAutoClient and isDropUser on.
			TzQuery tzQuery = new TzQuery(TzCommand.CMD_GLOBAL_RECONNECT);
			this.FillLoginData(tzQuery.DS, true);
			return tzQuery;
		}

		private void FillLoginData(DataSet ds, bool fromReconnecting)
		{
			// Set to zero so values from an earlier login never survive; FillLoginInfo sets them
			// again from the reply.
			this.SetupX64FileLength = 0;
			this.SetupX86FileLength = 0;
			string installCode = "";
			string lastComputerName = "";
			lock (TzBaseClientManager.syncLicenseServer)
			{
			}
			TzDataRow tzDataRow = new TzDataRow(TzTable.GlobalLogin);
			// Choice of credentials: SSO sends the process's user name and no secret, an empty
			// PassKey sends login and password, and otherwise login and passkey are sent, never
			// both secrets.
			if (this.IsSSO)
			{
				tzDataRow[TzGlobalLoginFilter.login].Value = Environment.UserName;
				tzDataRow[TzGlobalLoginFilter.isSSO].Value = true;
			}
			else if (string.IsNullOrEmpty(this.PassKey))
			{
				tzDataRow[TzGlobalLoginFilter.login].Value = this.LoginName;
				tzDataRow[TzGlobalLoginFilter.password].Value = this.Password;
			}
			else
			{
				tzDataRow[TzGlobalLoginFilter.login].Value = this.LoginName;
				tzDataRow[TzGlobalLoginFilter.passkey].Value = this.PassKey;
			}
			if (this.IsSSO)
			{
				tzDataRow[TzGlobalLoginFilter.isSSO].Value = true;
			}
			else
			{
				// IsSysLogin is sent only for non-SSO logins.
				tzDataRow[TzGlobalLoginFilter.isSysLogin].Value = this.IsSysLogin;
			}
			// Example: with useDefaults false, isDropUser false and no conciliator, a normal login
			// sends both flags false and a reconnect sends both true.
			tzDataRow[TzGlobalLoginFilter.isAutoClient].Value = (this.useDefaults | fromReconnecting);
			tzDataRow[TzGlobalLoginFilter.isDropUser].Value = ((this.isDropUser || this.withConciliator) | fromReconnecting);
			tzDataRow[TzGlobalLoginFilter.autoSetContraAccount].Value = this.autoSetContraAccount;
			tzDataRow[TzGlobalLoginFilter.isAPILogin].Value = this.isAPILogin;
			if (TzLocalization.CurrentLanguage != null)
			{
				tzDataRow[TzGlobalLoginFilter.locLanguage].Value = TzLocalization.CurrentLanguage.name;
				tzDataRow[TzGlobalLoginFilter.locVersion].Value = TzLocalization.CurrentLanguage.version;
			}
			tzDataRow[TzGlobalLoginFilter.version].Value = TzTypesSettings.LoginVersion.ToString();
			tzDataRow[TzGlobalLoginFilter.clientVersion].Value = this.clientVersion;
			// appID defaults to a fixed API identifier; subclasses can replace this protected
			// field.
			tzDataRow[TzGlobalLoginFilter.appID].Value = this.appID;
			tzDataRow[TzGlobalLoginFilter.appVersion].Value = TzUtils.GetFileVersion();
			tzDataRow[TzGlobalLoginFilter.PID].Value = this.Settings.PID;
			tzDataRow[TzGlobalLoginFilter.instance].Value = this.Settings.ServerInstance;
			// The login row becomes the first table of the dataset, followed by a LicenseInfo
			// table with one row of two string columns.
			ds.Tables.Add(tzDataRow.ExportToDataTable());
			DataTable dataTable = ds.Tables.Add("LicenseInfo");
			dataTable.Columns.Add("installCode", typeof(string));
			dataTable.Columns.Add("computerName", typeof(string));
			DataRow dataRow = dataTable.NewRow();
			dataRow["installCode"] = installCode;
			dataRow["computerName"] = lastComputerName;
			dataTable.Rows.Add(dataRow);
		}

		private void FillLoginInfo(DataSet ds)
		{
			DataTable dataTable = ds.Tables["Info"];
			// If the reply has no Info table with exactly one row, nothing else changes,
			// compatibleResult included.
			this.serverVersion = this.clientVersion;
			if (dataTable != null && dataTable.Rows.Count == 1)
			{
				DataRow dataRow = dataTable.Rows[0];
				// Each column is optional; an absent column leaves the current value.
				if (dataTable.Columns.Contains("login"))
				{
					this.Settings.LoginName = (string)dataRow["login"];
				}
				if (dataTable.Columns.Contains("isSysLogin"))
				{
					this.Settings.IsSysLogin = (bool)dataRow["isSysLogin"];
				}
				if (dataTable.Columns.Contains("passkey"))
				{
					this.Settings.PassKey = (string)dataRow["passkey"];
				}
				if (dataTable.Columns.Contains("productVersion"))
				{
					this.serverVersion = (string)dataRow["productVersion"];
				}
				if (dataTable.Columns.Contains("installationCode"))
				{
					this.serverInsallationCode = (string)dataRow["installationCode"];
				}
				if (dataTable.Columns.Contains("ID"))
				{
					this.id = (Guid)dataRow["ID"];
				}
				if (dataTable.Columns.Contains("instance"))
				{
					this.serverInstance = (string)dataRow["instance"];
				}
				// A compatibility result sent by the server wins; otherwise the client computes it
				// from both version strings.
				if (dataTable.Columns.Contains("compatibleResult"))
				{
					this.compatibleResult = (int)dataRow["compatibleResult"];
				}
				else
				{
					this.compatibleResult = TzUtils.VersionCompatible(this.clientVersion, this.serverVersion);
				}
				// A null setup length leaves the zero that FillLoginData set.
				if (dataTable.Columns.Contains("setupX64") && !dataTable.Rows[0].IsNull("setupX64"))
				{
					this.SetupX64FileLength = (int)dataRow["setupX64"];
				}
				if (dataTable.Columns.Contains("setupX86") && !dataTable.Rows[0].IsNull("setupX86"))
				{
					this.SetupX86FileLength = (int)dataRow["setupX86"];
				}
				// new Version throws on a version string it cannot parse, and the exception goes
				// on to the caller of FillLoginInfo.
				this.currServerVersion = new Version(this.serverVersion);
			}
		}

		/// <summary>
		/// Runs on the receive thread. It connects the socket for the current address, probes the
		/// server when a conciliator or instance is used, sets up TLS, and loops again when the
		/// probe answered with a redirect. It returns the connected state, and message explains a
		/// failure.
		/// </summary>
		private bool ConnectCore(out string message)
		{
			this.isConnecting = true;
			bool redirected = false;
			try
			{
				do
				{
					// Each pass starts clean: the redirect target is cleared, the receive buffer
					// is fresh, the old socket is closed and the address is parsed again.
					this.Settings.RedirectAddress = null;
					redirected = false;
					this.ResetData();
					this.DoneTCPClient();
					this.AddressProcessing();
					this.cmdError = TzCommandError.NOT_CONNECTED;
					this.lastReadedResult = TzCommandError.NOT_CONNECTED;
					this.kicked = false;
					this.kickedMessage = string.Empty;
					message = string.Empty;
					// breakEvent may still be set from DoneTCPClient; resetting it lets the
					// connect wait below run.
					lock (this.breakEventSync)
					{
						this.breakEvent.Reset();
					}
					this.OnLogMessage("TzClientManager.ConnectCore", string.Format("Connect to {0}:{1}", this.ServerIP, this.ServerPort), 0);
					this.tcpClient = new TcpClient(AddressFamily.InterNetwork);
					// The default timeouts are captured before anything changes them, so
					// SetSocketTimeouts(0) can restore the send timeout.
					this.DefReadTimeout = this.tcpClient.ReceiveTimeout;
					this.DefSendTimeout = this.tcpClient.SendTimeout;
					this.tcpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
					this.tcpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontLinger, true);
					this.tcpClient.Client.ReceiveBufferSize = TzTypesSettings.BufferSize;
					this.tcpClient.Client.SendBufferSize = TzTypesSettings.BufferSize;
					this.tcpClient.Client.ExclusiveAddressUse = true;
					this.SetSocketTimeouts(TzTypesSettings.NetTimeout);
					this.OnLogMessage("TzClientManager.ConnectCore", string.Format("ReceiveTimeout: {0} SendTimeout: {1}", this.tcpClient.ReceiveTimeout, this.tcpClient.SendTimeout), 0);
					this.OnLogMessage("TzClientManager.ConnectCore", string.Format("ReceiveBufferSize: {0} SendBufferSize: {1}", this.tcpClient.Client.ReceiveBufferSize, this.tcpClient.Client.SendBufferSize), 0);
					Exception loginException = null;
					ManualResetEvent connEvent = new ManualResetEvent(false);
					// The callback may run after ConnectCore has given up: it returns when the
					// socket is gone and skips Set once the event is closed.
					AsyncCallback requestCallback = delegate(IAsyncResult x)
					{
						if (this.isDisposed || this.tcpClient == null || this.tcpClient.Client == null)
						{
							return;
						}
						try
						{
							this.tcpClient.Client.EndConnect(x);
						}
						catch (Exception loginException2)
						{
							loginException = loginException2;
						}
						finally
						{
							if (!connEvent.SafeWaitHandle.IsClosed)
							{
								connEvent.Set();
							}
						}
					};
					this.tcpClient.Client.BeginConnect(this.ServerIP, this.ServerPort, requestCallback, connEvent);
					// Example: a NetConnectTimeout of 15 seconds gives a 15000 ms wait.
					int connectTimeout = (int)TimeSpan.FromSeconds(TzTypesSettings.NetConnectTimeout).TotalMilliseconds;
					WaitHandle.WaitAny(new WaitHandle[]
					{
						connEvent,
						this.breakEvent
					}, connectTimeout, false);
					// The checks run in this order: a user break wins over a finished connect, a
					// missing completion counts as a timeout, and only then is a connect error
					// reported.
					if (this.breakEvent.WaitOne(0, false))
					{
						message = this.CancelledByUser;
						this.OnLogMessage(1, "TzQuery.ConnectCore", message);
						return false;
					}
					if (!connEvent.WaitOne(0, false))
					{
						message = new TzQueryTimeoutException(connectTimeout).Message;
						return false;
					}
					if (loginException != null)
					{
						message = loginException.Message;
						this.OnLogMessage(1, "TzQuery.ConnectCore", message);
						return false;
					}
					this.OnLogMessage("TzClientManager.ConnectCore", string.Format("LocalEndPoint: {0} RemoteEndPoint: {1}", this.tcpClient.Client.LocalEndPoint.ToString(), this.tcpClient.Client.RemoteEndPoint.ToString()), 0);
					this.isSSL = false;
					// InitSSL layers TLS on top of this raw stream later, if TLS is used.
					this.networkStream = new NetworkStream(this.tcpClient.Client);
					this.m_isConnected = this.tcpClient.Connected;
					if (this.m_isConnected)
					{
						// sendingEvent is the single send token and starts unsignalled, so no
						// SendQuery can write before this point.
						this.sendingEvent.Set();
						this.cmdError = TzCommandError.NONE;
						this.lastReadedResult = TzCommandError.NONE;
						// A conciliator or instance address is first probed with a network check,
						// which may answer with a redirect.
						if (this.withConciliator || !string.IsNullOrEmpty(this.Settings.ServerInstance))
						{
							this.checkNetwork = true;
							if (!this.CheckNetwork(false))
							{
								this.DoneTCPClient();
								return false;
							}
							if (this.isRedirecting)
							{
								this.isRedirecting = false;
								redirected = true;
								// continue in a do-while jumps to the condition, which is now
								// true, so a fresh socket is opened after the redirect.
								continue;
							}
						}
						// TLS is negotiated only when no instance is named.
						if (string.IsNullOrEmpty(this.Settings.ServerInstance) && !this.InitSSL())
						{
							this.DoneTCPClient();
							return false;
						}
					}
				}
				while (redirected);
				return this.m_isConnected;
			}
			catch (ThreadAbortException)
			{
				message = (this.connectMessage = this.CancelledByUser);
				return false;
			}
			catch (Exception ex)
			{
				message = (this.connectMessage = (this.breakEvent.WaitOne(0, false) ? this.CancelledByUser : ex.Message));
				return false;
			}
			finally
			{
				this.isConnecting = false;
				// A failed connect takes the send token back, so later sends wait instead of
				// starting.
				if (!this.m_isConnected)
				{
					this.sendingEvent.Reset();
				}
				if (string.IsNullOrEmpty(this.connectMessage) && !string.IsNullOrEmpty(this.netMessage))
				{
					this.connectMessage = this.netMessage;
				}
				// The receive loop reads only while this event is signalled, so it resumes reading
				// exactly when the socket is connected.
				if (this.m_isConnected)
				{
					this.receiveThreadEvent.Set();
				}
				else
				{
					this.receiveThreadEvent.Reset();
				}
				// Connect waits on connectEvent. While a reconnect is pending the event is left
				// unset, so Connect keeps waiting until a later ConnectCore sets it or the manager
				// is disposed.
				if (!this.isReconnectNeeded)
				{
					this.connectEvent.Set();
				}
			}
		}

		private void SetSocketTimeouts(int timeoutSec)
		{
			if (this.tcpClient == null)
			{
				return;
			}
			// Example: 30 seconds gives 30000 ms for both send and receive. With 0 the default
			// send timeout is restored and the receive timeout becomes 0, which TcpClient treats
			// as no timeout.
			this.netTimeout = (int)TimeSpan.FromSeconds(timeoutSec).TotalMilliseconds;
			if (timeoutSec == 0)
			{
				if (this.tcpClient.SendTimeout != this.DefSendTimeout)
				{
					this.tcpClient.SendTimeout = this.DefSendTimeout;
				}
			}
			else
			{
				this.tcpClient.SendTimeout = this.netTimeout;
			}
			this.tcpClient.ReceiveTimeout = this.netTimeout;
		}

		private bool InitSSL()
		{
			// Being already on TLS, or not having TLS requested, counts as success.
			if (this.isSSL || !this.UseSSL)
			{
				return true;
			}
			try
			{
				this.OnLogMessage("TzClientManager.InitSSL", "", 0);
				X509Certificate2 x509Certificate = null;
				X509Certificate2Collection x509Certificate2Collection = null;
				if (Directory.Exists(this.CertificatesPath))
				{
					// Only a file named exactly after the login name is considered, and only the
					// first match is imported, using the login password.
					string[] files = Directory.GetFiles(this.CertificatesPath, this.LoginName + ".pfx", SearchOption.TopDirectoryOnly);
					if (files.Length != 0)
					{
						try
						{
							X509Certificate2Collection x509Certificate2Collection2 = new X509Certificate2Collection();
							x509Certificate2Collection2.Import(files[0], this.Password, X509KeyStorageFlags.PersistKeySet);
							// Picks the first certificate that has a private key and whose
							// enhanced key usage list contains the one OID checked; only the first
							// such extension of each certificate is examined.
							foreach (X509Certificate2 x509Certificate3 in x509Certificate2Collection2)
							{
								foreach (X509Extension x509Extension in x509Certificate3.Extensions)
								{
									X509EnhancedKeyUsageExtension x509EnhancedKeyUsageExtension = x509Extension as X509EnhancedKeyUsageExtension;
									if (x509EnhancedKeyUsageExtension != null)
									{
										foreach (Oid oid in x509EnhancedKeyUsageExtension.EnhancedKeyUsages)
										{
											if (oid.Value == "1.3.6.1.5.5.7.3.2" && x509Certificate3.HasPrivateKey)
											{
												x509Certificate = x509Certificate3;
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
								// The chosen certificate's thumbprint replaces the one stored in
								// settings, so it is sent to the server and saved later.
								this.CertThumbprint = x509Certificate.Thumbprint;
								x509Certificate2Collection = new X509Certificate2Collection(x509Certificate);
							}
						}
						catch (ThreadAbortException)
						{
							throw;
						}
						catch (Exception ex)
						{
							// An unreadable file is only logged; the handshake then falls back to
							// a certificate found by thumbprint.
							this.OnLogException("TzClientManager.InitSSL", ex);
						}
					}
				}
				using (TzQuery tzQuery = new TzQuery(TzCommand.CMD_SYSTEM_INIT_SSL))
				{
					// Without a thumbprint the request is sent empty; otherwise it carries a
					// Certificate table holding the thumbprint.
					tzQuery.Empty = string.IsNullOrEmpty(this.CertThumbprint);
					if (!tzQuery.Empty)
					{
						DataTable dataTable = tzQuery.DS.Tables.Add("Certificate");
						dataTable.Columns.Add("thumbprint", typeof(string));
						dataTable.Rows.Add(new object[]
						{
							this.CertThumbprint
						});
					}
					if (!this.SendQuery(tzQuery))
					{
						return false;
					}
					bool otherQueryRead;
					// Reads on this thread. Replies to other commands that arrive first are passed
					// through ReadQuery, and reading continues until the INIT_SSL reply arrives.
					do
					{
						otherQueryRead = false;
						this.OnReceiveData();
						if (!this.isReceive)
						{
							// The failure message prefers the network exception, then the reply's
							// error result, then a generic text, and a message already set is
							// kept.
							if (this.netException != null)
							{
								this.netMessage = this.netException.Message;
							}
							else if (this.m_query.Result != TzCommandError.NONE)
							{
								this.netMessage = TzLocalization.GetEnumText(this.m_query.Result, false);
							}
							else if (string.IsNullOrEmpty(this.netMessage))
							{
								this.netMessage = TzLocalization.CreateText(520084, "SSL Init failed. Obbenix network communication problem", new object[0]);
							}
							return false;
						}
						if (this.m_query.CmdGUID != tzQuery.CmdGUID)
						{
							this.ReadQuery(this.m_query);
							this.ResetData();
							otherQueryRead = true;
						}
					}
					while (otherQueryRead);
					TzCommandError result;
					this.cmdError = result = this.m_query.Result;
					this.lastReadedResult = result;
					if (this.cmdError != TzCommandError.NONE)
					{
						this.netMessage = this.GetErrorMessage(this.cmdError);
						return false;
					}
					DataTable certificateTable = this.m_query.DS.Tables["Certificate"];
					string certName;
					if (certificateTable == null || certificateTable.Rows.Count <= 0 || !certificateTable.Columns.Contains("name"))
					{
						certName = null;
					}
					else
					{
						certName = certificateTable.Rows[0]["name"].ToString();
					}
					// The server may name its certificate; otherwise the default serverCertName is
					// the target host for the handshake.
					if (!string.IsNullOrEmpty(certName))
					{
						this.serverCertName = certName;
					}
					// Wraps the network stream; false means that closing the TLS stream also
					// closes the network stream.
					this.sslStream = new SslStream(this.networkStream, false, new RemoteCertificateValidationCallback(this.ValidateServerCertificate), null);
					if (x509Certificate2Collection == null)
					{
						// Without a certificate from file, the client certificate is looked up by
						// thumbprint in the current user's personal store.
						x509Certificate2Collection = TzTypesSettings.FindCertificate(this.CertThumbprint, StoreName.My, StoreLocation.CurrentUser);
					}
					// Only TLS 1.2 is allowed, and revocation is checked only when
					// CheckCertRevocation is set.
					this.sslStream.AuthenticateAsClient(this.serverCertName, x509Certificate2Collection, SslProtocols.Tls12, this.CheckCertRevocation);
					this.isSSL = true;
					return true;
				}
			}
			catch (ThreadAbortException)
			{
				throw;
			}
			catch (Exception ex2)
			{
				this.OnLogMessage("TzClientManager.InitSSL", "Exception: " + ex2.Message, 0);
				this.OnLogException("TzClientManager.InitSSL", ex2);
				this.netException = ex2;
				this.netMessage = ex2.Message;
				return false;
			}
		}

		/// <summary>
		/// Expects a Redirect table whose first row has an address column; a missing table or row
		/// throws.
		/// </summary>
		private void OnRedirect(DataSet ds, out string message)
		{
			DataTable dataTable = ds.Tables["Redirect"];
			this.Settings.RedirectAddress = (string)dataTable.Rows[0]["address"];
			message = TzLocalization.CreateText(252016, "Automatic redirect failed. To connect to Obbenix Instance '{0}' please relogin with address '{1}'", new object[]
			{
				this.Settings.ServerInstance,
				this.Settings.RedirectAddress
			});
			// Clears the instance and runs AddressProcessing again on Settings.ServerAddress.
			this.Settings.ServerInstance = string.Empty;
			this.AddressProcessing();
		}

		/// <summary>
		///   This method is called by SslStream to validate a server
		///   certificate during authentication.
		/// </summary>
		/// <returns>Returns true if the certificate is accepted, otherwise false.</returns>
		private bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			X509Certificate2 x509Certificate = certificate as X509Certificate2;
			// Recorded before any decision, so ServerCertThumbprint is also set for rejected
			// certificates.
			this.serverCertThumbprint = ((x509Certificate == null) ? null : x509Certificate.Thumbprint);
			if (this.useCertificateValidation)
			{
				if (x509Certificate == null)
				{
					return false;
				}
				// Accepts a certificate that is present and valid in the current user's personal
				// store even when the chain has policy errors; validOnly true ignores invalid
				// copies in the store.
				X509Store x509Store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
				x509Store.Open(OpenFlags.ReadOnly);
				X509Certificate2Collection x509Certificate2Collection = x509Store.Certificates.Find(X509FindType.FindByThumbprint, x509Certificate.Thumbprint, true);
				x509Store.Close();
				return x509Certificate2Collection.Count > 0 || sslPolicyErrors == SslPolicyErrors.None;
			}
			// With validation off, only a chain without policy errors passes, so the flag adds the
			// store lookup rather than removing any check.
			return sslPolicyErrors == SslPolicyErrors.None;
		}

		/// <summary>
		///   Selects the first of the local certificates.
		/// </summary>
		private X509Certificate LocalCertificateSelection(object sender, string targetHost, X509CertificateCollection localCertificates, X509Certificate remoteCertificate, string[] acceptableIssuers)
		{
			// Returns the first certificate offered, or null when the list is empty.
			if (localCertificates.Count > 0)
			{
				return localCertificates[0];
			}
			return null;
		}

		private void OnReadQuery(TzQuery query)
		{
			this.OnLogMessage("TzClientManager.OnReadQuery", string.Format("CMD: '{0}' RESULT: '{1}'", query.Cmd, query.Result), 0);
			string enumText = TzLocalization.GetEnumText(query.Cmd, false);
			if (TzTypesSettings.isDebugMode || TzTypesSettings.LogLevel > 0)
			{
				this.AddMessage(string.Format("Read command: '{0}'", enumText), false, TzCommandError.INFO);
			}
		}

		/// <summary>
		/// Releases every blocking query still waiting: each reply takes the content of query, then
		/// OnResult(null) wakes its waiter, and the senders recorded for pending commands are
		/// discarded.
		/// </summary>
		private void CancelQueryItems(TzQuery query)
		{
			try
			{
				this.OnLogMessage(1, "TzClientManager.CancelQueryItems", "");
				List<TzQueryItem> list = this.queryItems.RemoveAll();
				if (list.Count > 0)
				{
					this.OnLogMessage(1, "TzClientManager.CancelQueryItems", "Count: " + list.Count.ToString());
				}
				foreach (TzQueryItem tzQueryItem in list)
				{
					if (tzQueryItem.ReadQuery != null)
					{
						this.OnLogMessage(1, "TzClientManager.CancelQueryItems", "Cancel: " + tzQueryItem.ReadQuery.Cmd.ToString());
						tzQueryItem.ReadQuery.Copy(query, true, false);
					}
					tzQueryItem.OnResult(null);
				}
				this._dictSendersByCmdID.Clear();
			}
			catch (Exception ex)
			{
				// Errors are reported only while receiving; during teardown they are dropped.
				if (this.isRecieving)
				{
					this.OnExceptionCatched("TzClientManager.CancelQueryItems", ex);
				}
			}
			finally
			{
				// CMD_ERROR marks the current command as cancelled, so Abort(bool) then interrupts
				// instead of sending an abort.
				this.Cmd = TzCommand.CMD_ERROR;
			}
		}

		/// <summary>
		/// Variant that empties the tables of each waiting reply and sets err as its result; it
		/// leaves the sender map and Cmd untouched.
		/// </summary>
		private void CancelQueryItems(TzCommandError err)
		{
			try
			{
				this.OnLogMessage(1, "TzClientManager.CancelQueryItems", "");
				List<TzQueryItem> list = this.queryItems.RemoveAll();
				if (list.Count > 0)
				{
					this.OnLogMessage(1, "TzClientManager.CancelQueryItems", "Count: " + list.Count.ToString());
				}
				foreach (TzQueryItem tzQueryItem in list)
				{
					if (tzQueryItem.ReadQuery != null)
					{
						this.OnLogMessage(1, "TzClientManager.CancelQueryItems", "Cancel: " + tzQueryItem.ReadQuery.Cmd.ToString());
						if (tzQueryItem.ReadQuery.DS != null)
						{
							tzQueryItem.ReadQuery.DS.Tables.Clear();
						}
						tzQueryItem.ReadQuery.Result = err;
					}
					tzQueryItem.OnResult(null);
				}
			}
			catch (Exception ex)
			{
				if (this.isRecieving)
				{
					this.OnExceptionCatched("TzClientManager.CancelQueryItems", ex);
				}
			}
		}

		private void OnSendQuery(TzQuery query)
		{
			this.OnLogMessage("TzClientManager.OnSendQuery", string.Format("CMD: '{0}'", query.Cmd), 0);
			string enumText = TzLocalization.GetEnumText(query.Cmd, false);
			if (TzTypesSettings.isDebugMode || TzTypesSettings.LogLevel > 0)
			{
				this.AddMessage(string.Format("Send command: '{0}'", enumText), false, TzCommandError.INFO);
			}
			if (query.Sender != null)
			{
				// Keyed by CmdGUID, so ReadQuery can attach the sender to the matching reply.
				this._dictSendersByCmdID[query.CmdGUID] = query.Sender;
			}
			if (query.QueryType != TzQueryType.System)
			{
				// System queries do not replace the GUID that AbortCore and Reconnect use for the
				// user's command.
				this.sendQueryGuid = query.CmdGUID;
			}
		}

		/// <summary>
		/// Body of the receive thread. Every 100 ms it checks receiveThreadEvent; when it is
		/// signalled, the thread either connects (if not connected) or reads one reply, dispatches
		/// it and checks the network when needed. It ends when isRecieving is cleared or a step
		/// fails.
		/// </summary>
		private void RecieveThreadMethod()
		{
			bool connected = true;
			try
			{
				this.OnLogMessage(1, "TzClientManager.RecieveThreadMethod", "");
				while (this.isRecieving)
				{
					// A reset event parks the loop without ending it, and isRecieving is checked
					// again at least every 100 ms.
					if (this.receiveThreadEvent.WaitOne(100, false))
					{
						if (!this.isRecieving)
						{
							break;
						}
						if (this.m_isConnected)
						{
							// False from OnReceiveData means a break, an interruption or an
							// unknown read state, and the thread ends.
							if (!this.OnReceiveData())
							{
								break;
							}
							if (!this.isRecieving)
							{
								break;
							}
							if (this.isReceive)
							{
								this.OnLogMessage(1, "TzClientManager.RecieveThreadMethod", "ReadQuery");
								if (!this.ReadQuery(this.m_query))
								{
									this.OnLogMessage(1, "TzClientManager.RecieveThreadMethod", "ReadQuery failed");
									break;
								}
								// A reply was read and no check was requested, so the loop goes on
								// to read the next one.
								if (!this.checkNetwork)
								{
									continue;
								}
							}
							// Reached when nothing was read or a check was requested; false ends
							// the thread.
							if (!this.CheckNetwork(true))
							{
								break;
							}
						}
						else
						{
							this.OnLogMessage(1, "TzClientManager.RecieveThreadMethod", "ConnectToServer");
							this.isReconnectNeeded = false;
							// Connect hands the connect to this thread; ConnectCore signals
							// connectEvent for the waiting Connect.
							if (!this.ConnectCore(out this.connectMessage))
							{
								connected = false;
								// A failed connect ends the thread unless a reconnect is pending
								// or running.
								if (!this.isReconnectNeeded && !this.isReconnecting)
								{
									break;
								}
							}
						}
					}
				}
			}
			catch (ThreadAbortException)
			{
				this.OnLogMessage(1, "TzClientManager.RecieveThreadMethod", "ThreadAbortException");
			}
			catch (Exception ex)
			{
				if (this.isRecieving)
				{
					this.OnExceptionCatched("TzClientManager.RecieveThreadMethod", ex);
				}
				else
				{
					this.OnLogMessage(1, "TzClientManager.RecieveThreadMethod", "Exception: " + ex.Message);
					this.OnLogException(1, "TzClientManager.RecieveThreadMethod", ex);
				}
			}
			finally
			{
				this.OnLogMessage(1, "TzClientManager.RecieveThreadMethod", "EXIT - " + (this.isRecieving ? ("ERROR: " + this.netMessage) : "OK"));
				// Any blocking query still waiting is released when the thread ends.
				this.CancelQueryItems(TzQuery.EmptyQuery);
				// An unexpected exit from a connected session requests a disconnect; a failed
				// connect, or a stop through isRecieving, does not.
				if (this.isRecieving & connected)
				{
					this.OnDisconnectRequired();
				}
			}
		}

		/// <summary>
		/// Decides how the receive side goes on after a kick, a requested check or a failed read:
		/// true keeps the loop going and false ends it. When a reconnect is needed, it marks the
		/// session logged out, cancels waiting queries and posts Reconnect.
		/// </summary>
		private bool CheckNetwork(bool withRelogin)
		{
			bool result = true;
			this.isReconnectNeeded = false;
			this.OnLogMessage(1, "TzClientManager.CheckNetwork", "CheckNetwork");
			this.connStatus = ConnectionStatus.UNKNOWN;
			// A kick ends the login; whether Reconnect tries to connect again depends on
			// IsAutoReconnectNeededAfterKick.
			if (this.kicked)
			{
				this.netMessage = this.kickedMessage;
				this.checkNetwork = false;
				this.m_isLogined = false;
				result = this.IsAutoReconnectNeededAfterKick();
				if (this.isReconnecting)
				{
					return withRelogin;
				}
				this.isReconnectNeeded = true;
			}
			// The probe runs only when a check was requested and the socket still reports
			// connected.
			if (this.checkNetwork && this.tcpClient != null && this.tcpClient.Connected && this.CheckNetworkCore())
			{
				if (!this.Settings.IsRedirectNeeded)
				{
					return true;
				}
				this.OnLogMessage(0, "TzClientManager.CheckNetwork", "Redirecting to: " + this.Settings.ServerAddress);
				this.netMessage = this.ReconnectingString;
				this.isRedirecting = true;
				// When called from ConnectCore (withRelogin false), the redirect is handled by
				// ConnectCore's connect loop, not by Reconnect.
				if (!withRelogin)
				{
					return true;
				}
				result = true;
				if (this.isReconnecting)
				{
					return withRelogin;
				}
				this.isReconnectNeeded = true;
			}
			if (!this.isRecieving)
			{
				return false;
			}
			// Nothing was read, so the buffer is marked as a cancelled reply with an empty CmdGUID
			// and result CANCEL.
			if (!this.isReceive)
			{
				this.m_query.CmdGUID = Guid.Empty;
				this.m_query.Result = TzCommandError.CANCEL;
				if (string.IsNullOrEmpty(this.netMessage))
				{
					if (this.netException != null)
					{
						this.netMessage = this.netException.Message;
					}
					else
					{
						this.netMessage = TzLocalization.CreateText(520085, "Obbenix Server closed connection", new object[0]);
					}
				}
				// With reconnecting disabled, false ends the receive loop, whose exit then
				// requests a disconnect.
				if (!this.useReconnecting)
				{
					return false;
				}
				if (this.isReconnecting)
				{
					return withRelogin;
				}
				this.isReconnectNeeded = true;
			}
			// A successful probe, or a read without trouble, keeps the loop running.
			if (!this.isReconnectNeeded)
			{
				return true;
			}
			this.m_isLogined = false;
			this.connStatus = ConnectionStatus.RECONNECTING;
			// A login in progress keeps its waiting query because Reconnect resends loginQuery,
			// and a command already cancelled needs no second cancel.
			if (this.Cmd != TzCommand.CMD_GLOBAL_LOGIN && this.Cmd != TzCommand.CMD_ERROR)
			{
				this.CancelQueryItems(TzQuery.EmptyQuery);
			}
			// Parks the receive loop until the reconnect's ConnectCore signals it again.
			this.receiveThreadEvent.Reset();
			this.OnLogMessage(1, "TzClientManager.CheckNetwork", "Reconnecting");
			// result is false only after a kick with IsAutoReconnectNeededAfterKick false, and
			// Reconnect then makes no connect attempt.
			Tuple<bool, bool> args = new Tuple<bool, bool>(result, withRelogin);
			if (this.synchronizationContext != null)
			{
				this.synchronizationContext.Post(delegate(object x)
				{
					this.Reconnect(((Tuple<bool, bool>)x).Item1, ((Tuple<bool, bool>)x).Item2);
				}, args);
			}
			else
			{
				ThreadPool.QueueUserWorkItem(delegate(object x)
				{
					this.Reconnect(((Tuple<bool, bool>)x).Item1, ((Tuple<bool, bool>)x).Item2);
				}, args);
			}
			// From the receive loop, true keeps the thread alive and parked, ready for the
			// reconnect to reuse.
			return withRelogin;
		}

		/// <summary>
		/// Sends a CMD_SYSTEM_CHECK_NETWORK probe and reads its reply on the calling thread; true
		/// means the server answered without error, or answered with a redirect.
		/// </summary>
		private bool CheckNetworkCore()
		{
			this.OnLogMessage(1, "TzClientManager.CheckNetworkCore", "");
			if (!this.isRecieving)
			{
				return false;
			}
			this.netMessage = string.Empty;
			this.isReceive = false;
			this.netException = null;
			using (TzQuery tzQuery = new TzQuery(TzCommand.CMD_SYSTEM_CHECK_NETWORK))
			{
				tzQuery.QueryType = TzQueryType.System;
				// Without an instance the probe is sent empty; with one, it names the instance in
				// a DATA table.
				if (string.IsNullOrEmpty(this.Settings.ServerInstance))
				{
					tzQuery.Empty = true;
				}
				else
				{
					tzQuery.Empty = false;
					DataTable dataTable = tzQuery.DS.Tables.Add("DATA");
					dataTable.Columns.Add("instance", typeof(string));
					dataTable.Rows.Add(new object[]
					{
						this.Settings.ServerInstance
					});
				}
				if (TzTypesSettings.isDebugMode || TzTypesSettings.LogLevel > 0)
				{
					this.OnSendQuery(tzQuery);
				}
				this.OnLogMessage(1, "TzClientManager.CheckNetworkCore", "Send query...");
				if (!this.SendQuery(tzQuery))
				{
					this.OnLogMessage(1, "TzClientManager.CheckNetworkCore", "Send query failed");
					return false;
				}
				if (!this.isRecieving)
				{
					return false;
				}
				this.OnLogMessage(1, "TzClientManager.CheckNetworkCore", "Send query OK");
				bool otherQueryRead;
				// Replies to other commands that arrive first are passed to ReadQuery, and a
				// failure there aborts the probe.
				do
				{
					otherQueryRead = false;
					this.OnLogMessage(1, "TzClientManager.CheckNetworkCore", "OnReceiveData...");
					this.OnReceiveData();
					if (!this.isReceive)
					{
						if (string.IsNullOrEmpty(this.netMessage))
						{
							this.netMessage = TzLocalization.CreateText(510164, "Check network failed", new object[0]);
						}
						this.OnLogMessage(1, "TzClientManager.CheckNetworkCore", this.netMessage);
						return false;
					}
					if (!this.isRecieving)
					{
						return false;
					}
					if (tzQuery.CmdGUID != this.m_query.CmdGUID)
					{
						this.OnLogMessage(1, "TzClientManager.CheckNetworkCore", "Read another query");
						if (!this.ReadQuery(this.m_query))
						{
							this.OnLogMessage(1, "TzClientManager.CheckNetworkCore", "ReadQuery failed");
							return false;
						}
						this.ResetData();
						otherQueryRead = true;
					}
					else
					{
						this.OnLogMessage(1, "TzClientManager.CheckNetworkCore", "OnReceiveData OK");
					}
				}
				while (otherQueryRead);
				if (!this.isRecieving)
				{
					return false;
				}
				TzCommandError result;
				this.cmdError = result = this.m_query.Result;
				this.lastReadedResult = result;
				try
				{
					if (this.cmdError == TzCommandError.GLOBAL_LOGIN_REDIRECT)
					{
						// A redirect counts as success; OnRedirect stores the target and writes
						// the user message into netMessage.
						this.OnRedirect(this.m_query.DS, out this.netMessage);
						return true;
					}
					if (this.cmdError != TzCommandError.NONE)
					{
						this.netMessage = this.GetErrorMessage(this.cmdError);
						return false;
					}
					return true;
				}
				finally
				{
					// After the result has been taken, the probe reply itself is always passed
					// through ReadQuery as well.
					this.ReadQuery(this.m_query);
				}
			}
		}

		/// <summary>
		/// Runs on the synchronization context or a pool thread, posted by CheckNetwork. Each pass
		/// waits, optionally restarts the conciliator, reconnects the socket and, with withRelogin,
		/// restores the login; any exit without success disconnects.
		/// </summary>
		private void Reconnect(bool isAutoReconnect, bool withRelogin)
		{
			this.isReconnecting = true;
			bool cancelled = false;
			bool reconnected = false;
			try
			{
				this.OnBeforeReconnect();
				bool connectAgain = true;
				bool waitedBefore = false;
				// Held until the finally block; see UserLocker.
				this.UserLocker.Lock();
				Stopwatch stopwatch = new Stopwatch();
				stopwatch.Start();
				// Example: a NetAutoReconnectTimeout of 60 gives 60000 ms, and 0 disables the
				// limit; the limit is checked only from the second pass on.
				int autoReconnectTimeout = (int)TimeSpan.FromSeconds(TzTypesSettings.NetAutoReconnectTimeout).TotalMilliseconds;
				bool afterFirstPass = false;
				while (!cancelled)
				{
					if (this.isDisposed)
					{
						return;
					}
					// Each pass starts with a 100 ms pause.
					Thread.Sleep(TzBaseClientManager.maxDelay);
					bool timedOut = false;
					string statusMessage = string.IsNullOrEmpty(this.netMessage) ? string.Empty : TzLocalization.CreateText(510154, "Network message: {0}", new object[]
					{
						this.netMessage
					});
					if (!string.IsNullOrEmpty(statusMessage))
					{
						this.AddMessage(statusMessage, false, TzCommandError.NONE);
					}
					if (autoReconnectTimeout > 0 && autoReconnectTimeout < stopwatch.ElapsedMilliseconds && afterFirstPass)
					{
						timedOut = true;
						if (this.withConciliator)
						{
							this.isRestartConciliatorNeeded = true;
						}
					}
					afterFirstPass = true;
					// A conciliator restart is awaited by polling its handle every 100 ms; if
					// another restart is requested meanwhile, the pass starts over.
					if (this.isRestartConciliatorNeeded)
					{
						this.OnLogMessage("TzClientManager.Reconnect", "Restart conciliator ...", 0);
						using (WaitHandle waitHandle = this.RestartClientConciliator())
						{
							this.isRestartConciliatorNeeded = false;
							if (waitHandle != null)
							{
								while (!waitHandle.WaitOne(100, false) && !cancelled && !this.isRestartConciliatorNeeded)
								{
								}
							}
							this.OnLogMessage("TzClientManager.Reconnect", "Conciliator restarted", 0);
							if (cancelled)
							{
								return;
							}
							if (this.isRestartConciliatorNeeded)
							{
								continue;
							}
						}
					}
					if (isAutoReconnect)
					{
						Stopwatch waitStopwatch = new Stopwatch();
						waitStopwatch.Start();
						// The first wait lasts one second and later waits last
						// NetWaitReconnectTimeout seconds. Example: with 10, the waits are 1 s and
						// then 10 s each.
						int waitSeconds = waitedBefore ? TzTypesSettings.NetWaitReconnectTimeout : 1;
						string waitMessage = TzLocalization.CreateText(520123, "Waiting {0} sec to auto reconnect", new object[]
						{
							waitSeconds
						});
						if (TzTypesSettings.isDebugMode || TzTypesSettings.LogLevel > 0)
						{
							this.OnLogMessage("TzClientManager.RecieveThreadMethod", waitMessage, 0);
						}
						this.AddMessage(waitMessage, false, TzCommandError.NONE);
						while (waitStopwatch.Elapsed.TotalSeconds < waitSeconds)
						{
							if (this.isDisposed)
							{
								return;
							}
							if (cancelled || this.isRestartConciliatorNeeded)
							{
								break;
							}
							Thread.Sleep(TzBaseClientManager.maxDelay);
						}
						if (!waitedBefore)
						{
							waitedBefore = true;
						}
						if (cancelled)
						{
							return;
						}
						if (this.isRestartConciliatorNeeded)
						{
							continue;
						}
					}
					// Without auto reconnect, or once the time limit has passed, the loop ends
					// after this pass and the finally block disconnects.
					if (!isAutoReconnect | timedOut)
					{
						return;
					}
					if (cancelled)
					{
						return;
					}
					if (!this.isRestartConciliatorNeeded)
					{
						// connectAgain is false after a reconnect query failed with a retryable
						// result, so the next pass retries on the same socket unless a conciliator
						// is used.
						if (connectAgain || !isAutoReconnect || this.withConciliator)
						{
							this.DoneTCPClient();
							// Connect runs the connect through the receive thread again; a failure
							// stores its message and starts another pass.
							if (!this.Connect(out statusMessage))
							{
								this.netMessage = statusMessage;
								continue;
							}
						}
						// Without relogin, the socket alone is enough.
						if (!withRelogin)
						{
							reconnected = true;
							return;
						}
						// A login interrupted by the outage is completed by resending its own
						// query, so the waiting Login receives the reply; if that send fails, the
						// loop ends and the manager disconnects.
						if (this.Cmd == TzCommand.CMD_GLOBAL_LOGIN && this.loginQuery != null)
						{
							if (this.SendQuery(this.loginQuery))
							{
								TzBaseClientManager.forceReconnect = false;
								reconnected = true;
								return;
							}
							connectAgain = true;
							break;
						}
						connectAgain = false;
						// isDropUser is set here and stays set, so later logins send it as well.
						this.isDropUser = true;
						using (TzQuery tzQuery = this.CreateReconnectQuery())
						{
							// Runs synchronously through ProcessQuery without events; the receive
							// loop is reading again after the successful Connect.
							using (TzQuery reply = this.ProcessQuery(tzQuery, false))
							{
								TzCommandError result = reply.Result;
								if (result == TzCommandError.NONE)
								{
									TzBaseClientManager.forceReconnect = false;
									reconnected = true;
									reply.AutoDisposingDS = false;
									// When the reconnect interrupted a login, the reply gets the
									// login's GUID; otherwise OnRelogined refreshes the login
									// info.
									if (this.Cmd == TzCommand.CMD_GLOBAL_LOGIN)
									{
										reply.CmdGUID = this.sendQueryGuid;
									}
									else
									{
										this.OnRelogined(reply);
									}
									return;
								}
								// CANCEL means the link dropped again: the message is recorded and
								// the loop ends, which disconnects.
								if (result == TzCommandError.CANCEL)
								{
									this.netMessage = ((this.netException != null) ? this.netException.Message : TzLocalization.CreateText(520085, "Obbenix Server closed connection", new object[0]));
									this.OnLogMessage("TzClientManager.CheckNetwork", "Message: " + this.netMessage, 0);
									connectAgain = true;
									break;
								}
								this.netMessage = this.GetErrorMessage(result);
								// Other errors stop further attempts, except SERVER_NOT_INITED,
								// INSTANCE_NOT_RUNNING and a cmdError of GLOBAL_LOGIN_BLOCKED,
								// which are retried on the next pass.
								if (result != TzCommandError.SERVER_NOT_INITED && this.cmdError != TzCommandError.GLOBAL_LOGIN_BLOCKED && result != TzCommandError.GLOBAL_LOGIN_INSTANCE_NOT_RUNNING)
								{
									isAutoReconnect = false;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				this.OnLogException("TzClientManager.Reconnect", ex);
			}
			finally
			{
				this.isReconnecting = false;
				this.UserLocker.Unlock();
				// Any exit without success, including exceptions and the time limit, sets
				// DISCONNECT_REQUIRED and disconnects without logout.
				if (!reconnected)
				{
					this.connStatus = ConnectionStatus.DISCONNECT_REQUIRED;
					this.Disconnect(true);
				}
			}
		}

		/// <summary>
		/// Closes the socket and clears the connection state; ConnectCore, Reconnect and
		/// AbortNetwork call it.
		/// </summary>
		private void DoneTCPClient()
		{
			// Cleared first, so SendQuery and the ProcessQuery wait loop give up at once.
			this.m_isConnected = false;
			try
			{
				lock (this.breakEvent)
				{
					// Wakes a connect wait or data wait blocked on breakEvent.
					this.breakEvent.Set();
				}
				this.receiveThreadEvent.Reset();
				// Pauses 100 ms between waking the waiters and disposing the buffer and the
				// socket.
				Thread.Sleep(TzBaseClientManager.maxDelay);
				if (!this.m_query.IsDisposed)
				{
					this.m_query.Dispose();
				}
				if (this.tcpClient != null)
				{
					this.tcpClient.Close();
				}
			}
			catch (Exception ex)
			{
				this.OnLogMessage("TzClientManager.DoneTCPClient", "Exception: " + ex.Message, 0);
				this.OnLogException("TzClientManager.DoneTCPClient", ex);
			}
			finally
			{
				// Set to null even when closing failed, so the next connect always builds a new
				// client.
				this.tcpClient = null;
			}
		}

		/// <summary>
		/// Derives ServerIP, ServerPort, Settings.ServerInstance and withConciliator from
		/// Settings.ServerAddress; the port defaults to TzTypesSettings.ServerPort and the instance
		/// to empty.
		/// </summary>
		private void AddressProcessing()
		{
			string serverAddress = this.Settings.ServerAddress;
			this.Settings.ServerPort = TzTypesSettings.ServerPort;
			this.Settings.ServerInstance = string.Empty;
			string address = serverAddress.ToLower();
			// Conciliator forms: "conciliator:26000" gives localhost with port 26000, and
			// "conciliator" alone gives localhost with port 25001; these forms also set the global
			// QueryMergeHeader flag.
			if (address == "conciliator" || address.StartsWith("conciliator:") || serverAddress.ToLower() == "localhost:25001" || serverAddress.ToLower() == "127.0.0.1:25001")
			{
				TzTypesSettings.QueryMergeHeader = true;
				this.withConciliator = true;
				this.Settings.ServerIP = "localhost";
				this.Settings.ServerPort = 25001;
				if (serverAddress.Contains(":"))
				{
					int colonIndex = serverAddress.IndexOf(':');
					int serverPort = this.Settings.ServerPort;
					// A port after the colon that does not parse keeps 25001.
					if (int.TryParse(serverAddress.Substring(colonIndex + 1), out serverPort))
					{
						this.Settings.ServerPort = serverPort;
						return;
					}
				}
			}
			else if (serverAddress.Contains(":"))
			{
				// The colon form is tested before the backslash forms. Example: "srv:25010" gives
				// IP srv and port 25010, and a port that does not parse keeps the default.
				int colonIndex = serverAddress.IndexOf(':');
				this.Settings.ServerIP = serverAddress.Substring(0, colonIndex);
				int serverPort2 = TzTypesSettings.ServerPort;
				if (int.TryParse(serverAddress.Substring(colonIndex + 1), out serverPort2))
				{
					this.Settings.ServerPort = serverPort2;
					return;
				}
			}
			else if (serverAddress.Contains("\\\\"))
			{
				// Two backslashes between host and name (srv, two backslashes, A1) give IP srv and
				// ServerInstance A1, which makes ConnectCore probe the server and skip TLS.
				int backslashIndex = serverAddress.IndexOf("\\\\");
				this.Settings.ServerIP = serverAddress.Substring(0, backslashIndex);
				this.Settings.ServerInstance = serverAddress.Substring(backslashIndex + 2);
			}
			else if (serverAddress.Contains("\\"))
			{
				// A single backslash instead maps the name to a port through
				// Settings.GetServerInstancePort and leaves the instance empty.
				int backslashIndex = serverAddress.IndexOf("\\");
				this.Settings.ServerIP = serverAddress.Substring(0, backslashIndex);
				string instance = serverAddress.Substring(backslashIndex + 1);
				this.Settings.ServerPort = this.Settings.GetServerInstancePort(instance);
			}
			else
			{
				// A bare address is used as the IP and keeps the default port.
				this.Settings.ServerIP = serverAddress;
			}
		}

		/// <summary>
		/// Replaces the receive buffer with a new TzQuery built from the old one, under the old
		/// buffer's SyncRoot, and clears the per-read results netException, isReceive, checkNetwork
		/// and netMessage.
		/// </summary>
		private void ResetData()
		{
			lock (this.m_query.SyncRoot)
			{
				this.m_query = new TzQuery(this.m_query);
			}
			this.netException = null;
			this.isReceive = false;
			this.checkNetwork = false;
			this.netMessage = string.Empty;
		}

		/// <summary>
		/// Reads one reply into a fresh m_query. It returns true to let the receive loop go on,
		/// with isReceive telling whether a reply arrived, and false to stop the loop.
		/// </summary>
		private bool OnReceiveData()
		{
			try
			{
				bool retryReadFlag = false;
				do
				{
					if (!this.isRecieving)
					{
						return false;
					}
					retryReadFlag = false;
					this.OnLogMessage(1, "TzClientManager.OnReceiveData", "Receive data");
					lock (this.breakEventSync)
					{
						this.breakEvent.Reset();
					}
					if (!this.isRecieving)
					{
						return false;
					}
					this.ResetData();
					this.resetEvent.Reset();
					// The wait polls the raw network stream, while the bytes are read through
					// NetStream, which is the TLS stream once TLS is set up.
					if (this.m_query.WaitData(this.networkStream, this.breakEvent, this.resetEvent))
					{
						this.isReceive = this.m_query.Read(this.NetStream, this._outOfMemoryHandler);
					}
					if (!this.isReceive)
					{
						// A failed wait during or just after one of our own sends (sendEvent, or
						// resetEvent set by SendQuery) is not an error, and the read starts again.
						if (this.sendEvent.WaitOne(0, false) || this.resetEvent.WaitOne(0, false))
						{
							retryReadFlag = true;
						}
						else
						{
							this.OnLogMessage(1, "TzClientManager.OnReceiveData", string.Format("State: {0}", this.m_query.state));
							this.netException = this.m_query.exception;
							if (this.netException != null)
							{
								this.netMessage = this.netException.Message;
							}
							if (!this.isRecieving)
							{
								return false;
							}
							switch (this.m_query.state)
							{
							// The peer is gone: waiting blocking queries are released, the login
							// counts as lost and the loop runs CheckNetwork.
							case TzQueryStateEnum.NODATA:
								this.CancelQueryItems(TzQuery.EmptyQuery);
								this.m_isLogined = false;
								this.checkNetwork = true;
								return true;
							case TzQueryStateEnum.WRONG_HEADER:
								this.AddMessage(this.netMessage, this.withShowMessages, TzCommandError.NONE);
								this.checkNetwork = true;
								return true;
							case TzQueryStateEnum.WRONG_VERSION:
								this.AddMessage(this.netMessage, this.withShowMessages, TzCommandError.NONE);
								this.checkNetwork = true;
								return true;
							case TzQueryStateEnum.TIMEOUT:
								this.checkNetwork = true;
								return true;
							// A user break ends the receive loop.
							case TzQueryStateEnum.BREAK:
								return false;
							// A reset only restarts reading, with no network check.
							case TzQueryStateEnum.RESET:
								this.checkNetwork = false;
								return true;
							default:
								return false;
							}
						}
					}
				}
				while (retryReadFlag);
				this.OnLogMessage(1, "TzClientManager.OnReceiveData", "Data received");
				if (!this.isRecieving)
				{
					return false;
				}
				// Interrupt set the flag: the reply is marked INTERRUPTION and false ends the
				// receive loop, with both flags cleared for the next connect.
				if (this.isInterruptProcessing)
				{
					this.OnLogMessage(1, "TzClientManager.OnReceiveData", "InterruptProcessing");
					this.isInterruptProcessing = false;
					this.isAbortProcessing = false;
					this.m_query.Result = TzCommandError.INTERRUPTION;
					return false;
				}
			}
			catch (ThreadAbortException)
			{
				throw;
			}
			catch (Exception ex)
			{
				this.OnLogMessage("TzClientManager.OnReceiveData", "Exception: " + ex.Message, 0);
				this.OnLogException("TzClientManager.OnReceiveData", ex);
				// An exception leaves isReceive false and returns true, so the receive loop goes
				// on to CheckNetwork; during an interruption it ends the loop instead.
				this.netException = ex;
				this.netMessage = ex.Message;
				if (this.isInterruptProcessing)
				{
					this.netException = null;
					this.isInterruptProcessing = false;
					this.isAbortProcessing = false;
					this.m_query.Result = TzCommandError.INTERRUPTION;
					return false;
				}
			}
			return true;
		}

		/// <summary>
		///   Closes the connection and frees all used resources.
		/// </summary>
		public virtual void Close()
		{
			// Same as Dispose.
			this.Dispose();
		}

		/// <summary>
		///   Closes the connection and stop app.
		/// </summary>
		public virtual void Exit()
		{
			this.isExitThreadProcessing = true;
			// isAppRunning is static, so from now on Login(Form, bool) returns false for every
			// manager.
			TzBaseClientManager.isAppRunning = false;
		}

		/// <summary>
		///   Connects to the Obbenix Server
		///   with network settings from Settings.
		/// </summary>
		/// <param name="message">
		///   The message (if method failed).
		/// </param>
		/// <returns>
		///   True if connected successfully.
		/// </returns>
		public virtual bool Connect(out string message)
		{
			try
			{
				// A live connection is dropped first, with logout.
				if (this.m_isConnected)
				{
					this.Disconnect(false);
				}
				// Clears the per-connection flags; AddressProcessing sets withConciliator again
				// when the address calls for it.
				message = (this.connectMessage = string.Empty);
				this.isAbortProcessing = false;
				this.isInterruptProcessing = false;
				this.withConciliator = false;
				// Re-arms Disconnect, which otherwise returns at once after its first call.
				this.isDisconnected = false;
				this.kicked = false;
				this._outOfMemoryHandler.Reset();
				this.receiveThreadEvent.Reset();
				// Must be true before the receive thread starts, or its loop exits immediately.
				this.isRecieving = true;
				// The thread is reused while it is alive, for example the one CheckNetwork parked
				// during a reconnect.
				if (this.receiveThread == null || !this.receiveThread.IsAlive)
				{
					this.receiveThread = new Thread(new ThreadStart(this.RecieveThreadMethod));
					this.receiveThread.Name = "TzClientManager.RecieveThreadMethod";
					this.receiveThread.IsBackground = true;
					this.receiveThread.SetApartmentState(ApartmentState.STA);
					this.receiveThread.Start();
				}
				// The event was just reset, so this loop waits only while another thread holds it
				// signalled, and it gives up after Done.
				while (this.receiveThreadEvent.WaitOne(100, false))
				{
					if (this.IsDisposed)
					{
						return false;
					}
				}
				this.connectEvent.Reset();
				// Hands the connect to the receive thread, which runs ConnectCore because
				// m_isConnected is false, then waits in 100 ms steps for connectEvent.
				this.receiveThreadEvent.Set();
				while (!this.connectEvent.WaitOne(100, false))
				{
					if (this.IsDisposed)
					{
						return false;
					}
				}
				message = this.connectMessage;
				// CONNECTED is set only here; the message comes from ConnectCore through
				// connectMessage.
				if (this.m_isConnected)
				{
					this.connStatus = ConnectionStatus.CONNECTED;
				}
				return this.m_isConnected;
			}
			catch (Exception ex)
			{
				this.OnLogException("TzClientManager.Connect", ex);
				message = ex.Message;
			}
			return false;
		}

		/// <summary>
		///   Disconnect from the Obbenix Server.
		/// </summary>
		public virtual void Disconnect(bool withExitContext = false)
		{
			// Runs once per Connect: isDisconnected blocks repeats until Connect clears it.
			if (this.isDisconnected)
			{
				return;
			}
			this.isDisconnected = true;
			this.OnLogMessage("TzClientManager.Disconnect", "Disconnect...", 0);
			try
			{
				// Logout needs a working link, so it is skipped when withExitContext is true, as
				// it is when called from OnDisconnectRequired and Reconnect.
				if (this.IsLogined && !withExitContext)
				{
					this.Logout();
				}
				// Without SavePassword, the passkey is cleared and the password is reset to
				// Settings.DefPassword.
				if (!this.SavePassword)
				{
					this.PassKey = string.Empty;
					this.Password = this.Settings.DefPassword;
				}
				this.m_isLogined = false;
				this.m_isDisconnectRequired = false;
				this.connStatus = ConnectionStatus.DISCONNECTED;
				this.AbortNetwork();
				if (this.receiveThreadEvent != null)
				{
					// Wakes the parked receive loop so it sees that isRecieving is false and ends.
					this.receiveThreadEvent.Set();
				}
				// Waits up to one second, then aborts the thread; a call made from the receive
				// thread itself skips the join.
				if (this.receiveThread != null && this.receiveThread != Thread.CurrentThread)
				{
					if (this.receiveThread.IsAlive)
					{
						this.receiveThread.Join(1000);
					}
					if (this.receiveThread.IsAlive)
					{
						this.receiveThread.Abort();
						this.receiveThread.Join();
					}
					this.receiveThread = null;
				}
			}
			catch (Exception ex)
			{
				this.OnLogException("TzClientManager.Disconnect", ex);
			}
			finally
			{
				this.OnLogMessage("TzClientManager.Disconnect", "Disconnect...OK", 0);
			}
		}

		public virtual void OnLogMessage(string source, string message, int skipFrames = 0)
		{
			// Always forwarded to TzTypesSettings; with LogFilePath set, it is also appended as
			// one tab-separated line under syncLog, so lines from different threads don't
			// interleave.
			TzTypesSettings.LogMessage(source, message);
			if (string.IsNullOrWhiteSpace(this.LogFilePath))
			{
				return;
			}
			lock (this.syncLog)
			{
				File.AppendAllText(this.LogFilePath, string.Format("{0}\t{1}{2}", source, message, Environment.NewLine));
			}
		}

		public virtual void OnLogMessage(int level, string source, string message)
		{
			// Example: LogLevel 0 drops messages of level 1, while LogLevel 1 writes them.
			if (TzTypesSettings.LogLevel < level)
			{
				return;
			}
			this.OnLogMessage(source, message, 0);
		}

		public virtual void OnLogException(string source, Exception ex)
		{
			TzTypesSettings.LogException(source, ex);
			// Recorded even without a log file, because GetErrorMessage reads it.
			this.internalException = ex;
			if (string.IsNullOrWhiteSpace(this.LogFilePath))
			{
				return;
			}
			lock (this.syncLog)
			{
				StringBuilder stringBuilder = new StringBuilder();
				string message = ex.Message;
				// Continuation lines of the message and the stack trace are indented with a tab,
				// so each entry stays grouped in the file.
				stringBuilder.Append(message.Replace(Environment.NewLine, Environment.NewLine + "\t"));
				if (!string.IsNullOrEmpty(ex.StackTrace))
				{
					stringBuilder.Append(string.Format("{0}\tSTACKTRACE:{0}\t{1}", Environment.NewLine, ex.StackTrace.Replace(Environment.NewLine, Environment.NewLine + "\t")));
				}
				stringBuilder.Append(Environment.NewLine);
				File.AppendAllText(this.LogFilePath, stringBuilder.ToString());
			}
		}

		public virtual void OnLogException(int level, string source, Exception ex)
		{
			if (TzTypesSettings.LogLevel < level)
			{
				return;
			}
			this.OnLogException(source, ex);
		}

		/// <summary>
		///   Generates the on query processed event.
		/// </summary>
		/// <param name="query">
		///   The requested query.
		/// </param>
		public virtual void GenerateEvents(TzQuery query)
		{
			// A disposed query raises no events.
			if (query.IsDisposed)
			{
				return;
			}
			// QueryProcessed fires for every query; data queries with an error also raise
			// ErrorProcessed, system queries also raise SystemQueryProcessed, and other types
			// raise nothing more.
			TzDelegateProvider.GenerateEvent(this.QueryProcessed, query);
			switch (query.QueryType)
			{
			case TzQueryType.Data:
				if (query.Result == TzCommandError.NONE)
				{
					return;
				}
				this.OnErrorProcessed(query);
				return;
			case TzQueryType.System:
				break;
			default:
				return;
			}
			TzDelegateProvider.GenerateEvent(this.SystemQueryProcessed, query);
		}

		public void AbortNetwork()
		{
			// Cleared before the socket closes, so the receive loop ends without requesting a
			// disconnect and CheckNetwork schedules no reconnect.
			this.isRecieving = false;
			this.isReconnecting = false;
			this.DoneTCPClient();
		}

		public void InitManager()
		{
			this.Init();
		}

		public void UseCertificate(string certThumbprint)
		{
			// An empty or null thumbprint turns TLS off; any other value turns it on.
			this.Settings.CertThumbprint = certThumbprint;
			this.Settings.UseSSL = !string.IsNullOrEmpty(certThumbprint);
		}

		/// <summary>
		///   Shows dialog for choosing certificate. 
		///   This function is now not supported.
		///   Use UseCertificate function to set certificate
		///   properties instead.
		///   <returns>
		///     True if certificate choose is successfull.
		///   </returns>
		/// </summary>
		public bool ChooseSSLCertificate()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Writes one query to the socket. It returns false when no connected socket exists, when
		/// the wait for the send token ends because of a required disconnect, a lost link or an
		/// interruption, when the write fails, or when receiving has stopped.
		/// </summary>
		public bool SendQuery(TzQuery query)
		{
			bool sent = false;
			bool holdsSendingEvent = false;
			try
			{
				if (this.tcpClient == null || this.tcpClient.Client == null || !this.tcpClient.Client.Connected)
				{
					return false;
				}
				Stopwatch stopwatch = new Stopwatch();
				stopwatch.Start();
				// sendingEvent is an AutoResetEvent, so a successful wait takes the only token and
				// one writer runs at a time; the finally block hands the token back only if it was
				// taken.
				while (!this.sendingEvent.WaitOne(100, false))
				{
					if (this.m_isDisconnectRequired || !this.m_isConnected || this.isInterruptProcessing)
					{
						return false;
					}
					if (Thread.CurrentThread != this.receiveThread && stopwatch.ElapsedMilliseconds > 1000L)
					{
						stopwatch.Restart();
					}
				}
				holdsSendingEvent = true;
				// sendEvent marks a write in progress and resetEvent marks its end, so
				// OnReceiveData retries a read that the write interrupted.
				this.sendEvent.Set();
				try
				{
					sent = query.Send(this.NetStream, this._outOfMemoryHandler);
				}
				finally
				{
					this.resetEvent.Set();
					this.sendEvent.Reset();
				}
				if (!sent)
				{
					this.OnLogMessage(1, "TzClientManager.OnSendingData", string.Format("State: {0}", query.state));
					this.netException = query.exception;
					if (this.netException != null)
					{
						this.netMessage = this.netException.Message;
					}
					if (!this.isRecieving)
					{
						return false;
					}
					// Same state handling as in OnReceiveData, except that each case fails the
					// send; RESET and unknown states fall through with sent still false.
					switch (query.state)
					{
					case TzQueryStateEnum.NODATA:
						this.m_isLogined = false;
						this.checkNetwork = true;
						return false;
					case TzQueryStateEnum.WRONG_HEADER:
						this.AddMessage(this.netMessage, this.withShowMessages, TzCommandError.NONE);
						this.checkNetwork = true;
						return false;
					case TzQueryStateEnum.WRONG_VERSION:
						this.AddMessage(this.netMessage, this.withShowMessages, TzCommandError.NONE);
						this.checkNetwork = true;
						return false;
					case TzQueryStateEnum.TIMEOUT:
						this.checkNetwork = true;
						return false;
					case TzQueryStateEnum.BREAK:
						return false;
					}
				}
				this.OnLogMessage(1, "TzClientManager.OnSendingData", "Data sended");
				if (!this.isRecieving)
				{
					return false;
				}
			}
			catch (ThreadAbortException ex)
			{
				if (TzTypesSettings.LogLevel > 0)
				{
					this.OnLogMessage("TzClientManager.OnSendingData", "Exception: " + ex.Message, 0);
					this.OnLogException("TzClientManager.OnSendingData", ex);
				}
				// Rethrown so the abort reaches the thread; the finally block still returns the
				// token.
				throw;
			}
			catch (Exception ex2)
			{
				this.OnLogMessage("TzClientManager.OnSendingData", "Exception: " + ex2.Message, 0);
				this.OnLogException("TzClientManager.OnSendingData", ex2);
				this.netException = ex2;
				this.netMessage = ex2.Message;
			}
			finally
			{
				if (holdsSendingEvent)
				{
					this.sendingEvent.Set();
				}
			}
			return sent;
		}

		/// <summary>
		/// Registers sendQuery together with a callback and lets SysHandler send it;
		/// ReadQueryHandler later gives the reply with the same CmdGUID to the callback, and
		/// nothing here waits.
		/// </summary>
		public void QueryWithCallback(ISynchronizeInvoke context, TzQuery sendQuery, Action<TzQuery> callback, TzQueryExecuteOptions options = null)
		{
			if (options == null)
			{
				options = TzQueryExecuteOptions.Default;
			}
			// isAsync travels with the query as toChild.
			sendQuery.toChild = options.isAsync;
			lock (this.syncDictRegisteredQueries)
			{
				// With unregister set, earlier registrations with the same context or callback are
				// cancelled under the same lock before the new one is added.
				if (options.unregister)
				{
					this.UnregisterCallbacksCore(context, callback);
				}
				CallbackData callbackData = new CallbackData(context, callback, sendQuery, options.withDelay, options.withInvoke);
				this.listRegisteredQueries.Add(callbackData);
			}
			// Starts a sender only when none is running; a running sender picks up the new entry
			// on its next pass.
			if (this.sysHandlerEvent.WaitOne(0, false))
			{
				ThreadPool.QueueUserWorkItem(new WaitCallback(this.SysHandler));
			}
			Thread.SpinWait(1);
		}

		/// <summary>
		/// Returns a task that completes with a clone of the reply. The callback runs wherever
		/// ReadQueryHandler delivers it, records the last error, copies the reply and optionally
		/// raises events.
		/// </summary>
		public Task<TzQuery> TaskQuery(TzQuery sendQuery, TzQueryExecuteOptions ExecuteOptions = null)
		{
			TzQueryExecuteOptions options = ExecuteOptions;
			if (options == null)
			{
				options = TzQueryExecuteOptions.Default;
			}
			QueryManualResetEvent queryMRE = new QueryManualResetEvent();
			Action<TzQuery> action = delegate(TzQuery x)
			{
				// Same last-error bookkeeping as ProcessQuery, so GetLastError also works after
				// TaskQuery.
				this.cmdError = x.GetErrorMessage(out this.errorCaption, out this.errorMessage, out this.errorDescription);
				queryMRE.Query = (TzQuery)x.Clone();
				queryMRE.Query.Copy(x, true, true);
				// die Anlagen (z. B. ein geladenes DMS-Dokument) gehören jetzt der Kopie: die Antwort x wird nach dem Rückruf entsorgt
				x.Attachments.Clear();
				if (options.withEvents)
				{
					if (this.synchronizationContext != null)
					{
						// Send rather than Post, so the events have run before the task completes.
						this.synchronizationContext.Send(delegate(object y)
						{
							this.GenerateEvents(queryMRE.Query);
						}, null);
					}
					else
					{
						this.GenerateEvents(queryMRE.Query);
					}
				}
				queryMRE.Set();
			};
			this.QueryWithCallback(null, sendQuery, action, options);
			return queryMRE.AsTaskQuery(default(TimeSpan));
		}

		/// <summary>
		///   Unregisters the callbacks.
		/// </summary>
		/// <param name="context">
		///   The context.
		/// </param>
		/// <param name="callback">
		///   The callback (Optional).
		/// </param>
		public void UnregisterCallbacks(ISynchronizeInvoke context, Action<TzQuery> callback = null)
		{
			// Takes the registry lock that the core method expects its caller to hold.
			lock (this.syncDictRegisteredQueries)
			{
				this.UnregisterCallbacksCore(context, callback);
			}
		}

		/// <summary>
		/// Cancels entries whose context matches, or whose callback matches when one is given; a
		/// null context matches entries registered without one, such as those from TaskQuery.
		/// Entries already sent but not yet answered also get an abort, sent under the registry
		/// lock.
		/// </summary>
		private void UnregisterCallbacksCore(ISynchronizeInvoke context, Action<TzQuery> callback = null)
		{
			foreach (CallbackData callbackData in this.listRegisteredQueries)
			{
				if (callbackData.context == context || (callback != null && callbackData.callback == callback))
				{
					callbackData.Cancel();
					if (callbackData.isSended && !callbackData.isReaded)
					{
						callbackData.sendQuery.Abort();
						this.SendQuery(callbackData.sendQuery);
					}
				}
			}
		}

		/// <summary>
		///   Bricht eine laufende Anfrage ab (Kennung CmdGUID der gesendeten Anfrage): ihr Rückruf entfällt; ist sie
		///   schon beim Server, geht ihr der Abbruch nach. False, wenn keine solche Anfrage läuft.
		/// </summary>
		public bool AbortQuery(Guid cmdGuid)
		{
			bool found = false;
			// Every entry with that GUID is cancelled; the abort is sent while the registry lock
			// is held, so the handlers wait meanwhile.
			lock (this.syncDictRegisteredQueries)
			{
				foreach (CallbackData callbackData in this.listRegisteredQueries)
				{
					if (callbackData.sendQuery == null || callbackData.sendQuery.CmdGUID != cmdGuid)
						continue;
					found = true;
					callbackData.Cancel();
					if (callbackData.isSended && !callbackData.isReaded)
					{
						callbackData.sendQuery.Abort();
						this.SendQuery(callbackData.sendQuery);
					}
				}
			}
			return found;
		}

		/// <summary>
		///   Processes a query.
		/// </summary>
		/// <param name="sendQuery">
		///   The send query.
		/// </param>
		/// <returns>
		///   The result of query.
		/// </returns>
		public TzCommandError Query(TzQuery sendQuery)
		{
			// Only the result survives; the reply is disposed on return.
			using (TzQuery tzQuery = this.ProcessQuery(sendQuery, true, null))
			{
				return tzQuery.Result;
			}
		}

		/// <summary>
		///   Processes a query as asynchronously task.
		/// </summary>
		/// <param name="sendQuery">
		///   The send query.
		/// </param>
		/// <returns>
		///   The result of query.
		/// </returns>
		public Task<TzCommandError> QueryAsync(TzQuery sendQuery)
		{
			// Runs the blocking ProcessQuery on a pool thread.
			return Task.Run<TzCommandError>(delegate()
			{
				using (TzQuery tzQuery = this.ProcessQuery(sendQuery, true, null))
				{
					return tzQuery.Result;
				}
			});
		}

		public TzQuery ProcessQuery(TzQuery sendQuery)
		{
			return this.ProcessQuery(sendQuery, true, null);
		}

		/// <summary>
		///   Processes the query.
		///   In asynchronous mode request is sent in own thread, after that method waits result or canceled state
		///   being checked between 10 msec loops.
		/// </summary>
		/// <param name="sendQuery">
		///   The send query.
		/// </param>
		/// <param name="withEvents">
		///   Fire events after process.
		/// </param>
		/// <returns>
		///   The result data of query.
		/// </returns>
		public TzQuery ProcessQuery(TzQuery sendQuery, bool withEvents)
		{
			return this.ProcessQuery(sendQuery, withEvents, null);
		}

		/// <summary>
		/// Blocking send-and-wait. A read-only command goes through TaskQuery when IsAsyncCommands
		/// is set, the manager is logged in and no blocking query holds the async lock. Otherwise
		/// the query is registered in queryItems, sent and polled every 10 ms until
		/// ReadQueryHandler delivers the reply, and a reply flagged RetryOnError triggers one
		/// resend.
		/// </summary>
		public TzQuery ProcessQuery(TzQuery sendQuery, bool withEvents, NullEventHandler handler)
		{
			TzCommandAttribute attribute = TzAttributProvider.GetAttribute<TzCommandAttribute>(sendQuery.Cmd);
			bool runAsync = false;
			TzQuery tzQuery = null;
			bool retry;
			do
			{
				retry = false;
				lock (this.syncAsyncLock)
				{
					// asyncEvent stays reset while any blocking query holds asyncLocker, so no
					// query takes the async route alongside it.
					runAsync = (this.IsAsyncCommands && !attribute.IsModify && this.asyncEvent.WaitOne(0, false) && this.IsLogined);
					if (!runAsync)
					{
						// Reset only when asyncLocker was free, that is, by the first blocking
						// query.
						if (this.asyncLocker.Unlocked)
						{
							this.asyncEvent.Reset();
						}
						this.asyncLocker.Lock();
					}
				}
				if (runAsync)
				{
					TzQueryExecuteOptions options = new TzQueryExecuteOptions
					{
						withInvoke = false,
						unregister = false,
						withDelay = false,
						isAsync = true
					};
					Task<TzQuery> task = this.TaskQuery(sendQuery, options);
					// Blocks on the task, so callers see the same synchronous behaviour on both
					// routes.
					return AsyncHelpers.RunSync<TzQuery>(() => task, null);
				}
				TzQueryItem tzQueryItem = null;
				this.syncProcessingEvent.Set();
				try
				{
					// The item's ReadQuery is the reply object this method returns;
					// ReadQueryHandler completes it through queryItems.OnResult.
					tzQueryItem = this.queryItems.Register(sendQuery);
					tzQuery = tzQueryItem.ReadQuery;
					Stopwatch stopwatch = new Stopwatch();
					stopwatch.Start();
					this.OnSendQuery(sendQuery);
					// Cmd is recorded before sending, so AbortCore and Abort(bool) see the running
					// command.
					this.Cmd = sendQuery.Cmd;
					bool sent = this.SendQuery(sendQuery);
					this.SendData(sendQuery);
					if (sent)
					{
						DateTime now = DateTime.Now;
						do
						{
							// A required disconnect, a lost link or an interruption abandons the
							// wait, and the reply is returned as it stands, without error
							// bookkeeping or events.
							if (this.m_isDisconnectRequired || !this.m_isConnected || this.isInterruptProcessing)
							{
								tzQueryItem.Cancel();
								return tzQuery;
							}
							// About once per second, OnWaitData reports the elapsed time and
							// handler runs.
							if (stopwatch.ElapsedMilliseconds > 1000L)
							{
								TimeSpan duration = DateTime.Now.Subtract(now);
								TzDelegateProvider.GenerateEvent(this.OnWaitData, new TimeSpanEventArgs(duration));
								if (handler != null)
								{
									handler();
								}
								stopwatch.Restart();
							}
						}
						while (!tzQueryItem.WaitResult(TzBaseClientManager.minDelay));
						TimeSpan duration2 = DateTime.Now.Subtract(now);
						TzDelegateProvider.GenerateEvent(this.OnWaitData, new TimeSpanEventArgs(duration2));
						tzQuery.AutoDisposingDS = true;
						// A delivered reply ends any pending abort or interruption.
						this.isAbortProcessing = false;
						this.isInterruptProcessing = false;
					}
					else
					{
						// A failed send yields ABORT without any waiting.
						tzQueryItem.ReadQuery.Result = TzCommandError.ABORT;
					}
					this.ReadData(tzQueryItem.ReadQuery);
				}
				catch (Exception ex)
				{
					this.OnExceptionCatched("TzClientManager.ProcessQuery.1", ex);
					if (tzQuery == null)
					{
						// An exception before registration leaves no reply object, so a clone of
						// the request carries INTERNAL_EXCEPTION instead.
						tzQuery = (TzQuery)sendQuery.Clone();
					}
					tzQuery.Result = TzCommandError.INTERNAL_EXCEPTION;
					return tzQuery;
				}
				finally
				{
					this.syncProcessingEvent.Reset();
					if (tzQueryItem != null)
					{
						// tzQueryItem.UnBlock runs on every exit once registration succeeded.
						tzQueryItem.UnBlock();
					}
					lock (this.syncAsyncLock)
					{
						// The last blocking query to finish reopens the async route.
						this.asyncLocker.Unlock();
						if (this.asyncLocker.Unlocked)
						{
							this.asyncEvent.Set();
						}
					}
				}
				// Example: a first reply flagged RetryOnError marks sendQuery and resends it; a
				// second flagged reply ends the loop, because sendQuery is already marked.
				if (tzQuery.RetryOnError)
				{
					if (sendQuery.RetryOnError)
					{
						retry = false;
					}
					else
					{
						sendQuery.RetryOnError = true;
						retry = true;
					}
				}
			}
			while (retry);
			try
			{
				this.OnProcessQueryFinish();
				if (handler != null)
				{
					handler();
				}
				// Stores the result, caption, message and description for GetLastError and
				// ErrorMessage.
				this.cmdError = tzQuery.GetErrorMessage(out this.errorCaption, out this.errorMessage, out this.errorDescription);
				if (withEvents)
				{
					if (this.synchronizationContext != null)
					{
						// Events run synchronously on the synchronization context when one exists.
						this.synchronizationContext.Send(delegate(object x)
						{
							this.GenerateEvents(tzQuery);
						}, null);
					}
					else
					{
						this.GenerateEvents(tzQuery);
					}
				}
			}
			catch (Exception ex2)
			{
				this.OnExceptionCatched("TzClientManager.ProcessQuery.2", ex2);
			}
			return tzQuery;
		}

		/// <summary>
		///   Cancels a query.
		/// </summary>
		/// <returns>
		///   True if query canceled.
		/// </returns>
		public bool Abort()
		{
			return this.Abort(true);
		}

		/// <summary>
		///   Cancels the current query.
		/// </summary>
		/// <param name="showDialog">
		///   True if need show question dialog.
		/// </param>
		/// <returns>True if query canceled.</returns>
		public bool Abort(bool showDialog)
		{
			// Returns false when nothing is running, while connecting, and when an abort is
			// already pending.
			bool isProcessing = this.IsProcessing;
			if (!isProcessing && !this.IsConnecting)
			{
				this.OnLogMessage("TzClientManager.Abort", "NOTHING", 0);
				return false;
			}
			if (!this.isAbortProcessing && !this.IsConnecting)
			{
				// After CancelQueryItems the command is CMD_ERROR, so the link itself is
				// interrupted; otherwise the server receives an abort for the current command.
				if (this.Cmd == TzCommand.CMD_ERROR)
				{
					this.Interrupt();
				}
				else
				{
					this.AbortCore();
				}
				return true;
			}
			return false;
		}

		/// <summary>
		///   Bricht die laufende Anfrage sofort ab, ohne Rückfrage (013 TzFormDBClientMigration beim Schliessen):
		///   der Server erhält den Abbruch des laufenden Befehls.
		/// </summary>
		public void AbortNow()
		{
			if (!this.IsProcessing && !this.IsConnecting)
			{
				return;
			}
			// Skips the pending-abort check of Abort(bool), so it can send a further abort.
			this.AbortCore();
		}

		/// <summary>
		///   Interrupts a current query.
		/// </summary>
		public void Interrupt()
		{
			this.OnLogMessage("TzClientManager.Interrupt", "", 0);
			// A second interrupt while the first is still pending escalates to a disconnect.
			if (this.isInterruptProcessing)
			{
				this.OnDisconnectRequired();
				return;
			}
			this.isInterruptProcessing = true;
			// Stops receiving and closes the socket; ProcessQuery's wait loop sees the flag and
			// returns.
			this.AbortNetwork();
			this.CancelQueryItems(TzQuery.EmptyQuery);
		}

		/// <summary>
		///   Gets the account information from the server.
		///   Needed by getting API-Error in MethodInvoker.Invoke with Inner Exception Account definition problem.
		///   Need to get exact definition from Server.
		/// </summary>
		public void Query_COAAccountInfoGet(int accountID)
		{
			using (TzQuery tzQuery = new TzQuery(this, TzCommand.CMD_COA_ACCOUNT_INFO_GET))
			{
				DataTable dataTable = tzQuery.DS.Tables.Add("AccountInfo");
				dataTable.Columns.Add("accountID", typeof(int));
				DataRow dataRow = dataTable.NewRow();
				dataRow["accountID"] = accountID;
				dataTable.Rows.Add(dataRow);
				// The reply is disposed; its outcome reaches callers only through the events and
				// GetLastError.
				this.ProcessQuery(tzQuery).Dispose();
			}
		}

		/// <summary>
		///    Anmeldung über die Anmeldemaske (DradaVel.TzFormLogin); nur mit GUI, sonst Login verwenden.
		/// </summary>
		/// <returns>
		///    True if login is successful.
		/// </returns>
		public bool LoginWindow()
		{
			if (!this.withGUI)
			{
				throw new NotSupportedException();
			}
			// Uses the registered owner form and the stored IsAutoLogin setting.
			return this.Login(this.ActiveForm, this.Settings.IsAutoLogin);
		}

		/// <summary>
		///    Zeigt die Anmeldemaske vor activeForm; isAutoLogin: sie meldet sich gleich mit den gespeicherten Daten an.
		///    Nach einer Anmeldung werden die Einstellungen gespeichert.
		/// </summary>
		public bool Login(System.Windows.Forms.Form activeForm, bool isAutoLogin)
		{
			if (!this.withGUI)
			{
				throw new Exception("Can't show login window in no GUI mode");
			}
			// Registers the owner so that messages from Update attach to it while the login form
			// is open.
			this.ActiveForm = activeForm;
			DradaVel.TzFormLogin loginForm = null;
			try
			{
				lock (this.syncLoginForm)
				{
					// Created under syncLoginForm, the same lock its disposal takes.
					loginForm = new DradaVel.TzFormLogin(this);
				}
				loginForm.Name = "FormLogin";
				loginForm.isAutoLogin = isAutoLogin;
				// Checked before and after the dialog, so an Exit or Done during login ends with
				// false.
				if (!TzBaseClientManager.isAppRunning || this.isDisposed)
				{
					return false;
				}
				loginForm.ShowDialog(activeForm);
				if (!TzBaseClientManager.isAppRunning || this.isDisposed)
				{
					return false;
				}
			}
			finally
			{
				if (loginForm != null)
				{
					// Settings are saved whenever the form reports a login, even if the method
					// returned early.
					if (loginForm.IsLogined)
					{
						this.Settings.Save(false, null);
					}
					lock (this.syncLoginForm)
					{
						loginForm.Dispose();
					}
				}
			}
			// The manager's own state decides the result, not the form's.
			return this.IsLogined;
		}

		/// <summary>
		///   Verbindet und meldet an (026 TzXMLWizard.SilentConnect); leitet der Server die Anmeldung an eine andere
		///   Instanz weiter (Redirect), wird neu verbunden.
		/// </summary>
		/// <param name="msg">Meldung, wenn Verbindung oder Anmeldung misslingen</param>
		/// <returns>True, wenn angemeldet</returns>
		public bool ConnectAndLogin(out string msg)
		{
			bool redirect;
			do
			{
				redirect = false;
				// A failed login disconnects, and only a redirect answer repeats the cycle, using
				// the address OnRedirect left in Settings; a failed Connect ends the loop at once.
				if (this.Connect(out msg) && !this.Login(out msg))
				{
					this.Disconnect(false);
					if (this.cmdError == TzCommandError.GLOBAL_LOGIN_REDIRECT)
						redirect = true;
				}
			} while (redirect);
			return IsLogined;
		}

		/// <summary>
		///   Logs in under the logged user.
		///   You must be connected. If logged in method returns true.
		/// </summary>
		/// <param name="msg">
		///   False - if login failed return proper error message.
		/// </param>
		/// <returns>
		///   True if login is successful..
		/// </returns>
		public bool Login(out string msg)
		{
			msg = string.Empty;
			bool result;
			try
			{
				// A kicked session cannot log in again until Connect clears the flag.
				if (this.kicked)
				{
					msg = this.kickedMessage;
					result = false;
				}
				else
				{
					this.OnBeforeLogin();
					this.compatibleResult = 0;
					using (TzQuery tzQuery = new TzQuery(this, TzCommand.CMD_GLOBAL_LOGIN))
					{
						// Asks for compression on the login query itself.
						tzQuery.UseCompression = true;
						this.FillLoginData(tzQuery.DS, false);
						// Published so that Reconnect can resend this exact query when the link
						// drops during login; the finally block clears it.
						this.loginQuery = tzQuery;
						using (TzQuery reply = this.ProcessQuery(tzQuery, false))
						{
							this.cmdError = reply.Result;
							if (this.cmdError == TzCommandError.GLOBAL_LOGIN_REDIRECT)
							{
								// Redirect: the session stays logged out, msg tells the user where
								// to log in, and Settings hold the new target.
								this.OnRedirect(reply.DS, out msg);
								this.m_isLogined = false;
							}
							else if (this.cmdError == TzCommandError.NONE)
							{
								this.m_isLogined = true;
								this.FillLoginInfo(reply.DS);
								// Saved before the compatibility check, so the credentials are
								// stored even if the versions then refuse the login.
								this.SaveSettings();
								if (!this.AllowNonCompatibleLogin)
								{
									// compatibleResult above 0 means the client is newer, below 0
									// older; either one clears the login with a matching error
									// unless AllowNonCompatibleLogin is set.
									if (this.compatibleResult > 0)
									{
										msg = TzLocalization.CreateText(252008, "The PelvaTor is a newer version ({0}) than the Obbenix Server ({1}) you want to connect to. Please ask your database administrator for installation of an actual Obbenix Server version.", new object[]
										{
											this.clientVersion,
											this.serverVersion
										});
										this.m_isLogined = false;
										this.cmdError = TzCommandError.GLOBAL_LOGIN_NOT_COMPATIBLE_CLIENT_NEWER;
									}
									if (this.compatibleResult < 0)
									{
										msg = TzLocalization.CreateText(252009, "The PelvaTor is an older version ({0}) than the Obbenix Server ({1}) you want to connect to. Please install an actual version of the PelvaTor.", new object[]
										{
											this.clientVersion,
											this.serverVersion
										});
										this.m_isLogined = false;
										this.cmdError = TzCommandError.GLOBAL_LOGIN_NOT_COMPATIBLE_CLIENT_OLDER;
									}
								}
								if (this.m_isLogined)
								{
									// Process-wide setting: compression is used when talking
									// through a conciliator or when the installation codes differ.
									TzQuery.WithCompression = (this.withConciliator || this.serverInsallationCode != this.InstallationCode);
									this.OnLogined(reply);
								}
							}
							else
							{
								this.m_isLogined = false;
								// ProcessQuery filled errorMessage from this reply; when it is
								// empty, the kick message or the error's name is used instead.
								msg = this.errorMessage;
								if (string.IsNullOrEmpty(msg))
								{
									if (this.kicked)
									{
										msg = this.kickedMessage;
									}
									else
									{
										msg = TzLocalization.GetEnumText(this.cmdError, false);
									}
								}
							}
							// Events are raised here directly because ProcessQuery ran without
							// them.
							this.GenerateEvents(reply);
						}
					}
					result = this.m_isLogined;
				}
			}
			finally
			{
				this.loginQuery = null;
				// loginMsg keeps the last message for LoginMsg, also when an exception occurs.
				this.loginMsg = msg;
			}
			return result;
		}

		public bool Login2(out string msg)
		{
			bool redirected;
			do
			{
				redirected = false;
				// Same cycle as ConnectAndLogin.
				if (this.Connect(out msg) && !this.Login(out msg))
				{
					this.Disconnect(false);
					if (this.cmdError == TzCommandError.GLOBAL_LOGIN_REDIRECT)
					{
						redirected = true;
					}
				}
			}
			while (redirected);
			return this.IsLogined;
		}

		/// <summary>
		///  Logins the specified address with credentials in settings.
		/// </summary>
		/// <param name="address">
		///   The address of server.
		///   it can be the following:
		///   server_IP
		///   server_IP:port - port usually is: 25000
		///   server_IP:port,instance_name - port can be skipped
		///   server_IP,instance_name
		/// </param>
		/// <param name="msg">
		///   The error message if logon is failed.
		/// </param>
		/// <returns>
		///   True if logged succesfuly.
		/// </returns>
		public bool Login2(string address, string userName, string password, out string msg)
		{
			this.Settings.ServerAddress = address;
			// A null PassKey makes FillLoginData send the login name and the password.
			this.Settings.PassKey = null;
			this.Settings.LoginName = userName;
			this.Settings.Password = password;
			this.Settings.IsSSO = false;
			return this.Login2(out msg);
		}

		public bool Login2(string address, string passKey, out string msg)
		{
			this.Settings.ServerAddress = address;
			this.Settings.PassKey = passKey;
			// Login name and password are cleared, so only the passkey is sent.
			this.Settings.LoginName = string.Empty;
			this.Settings.Password = string.Empty;
			this.Settings.IsSSO = false;
			return this.Login2(out msg);
		}

		/// <summary>
		///   Logouts this instance.
		/// </summary>
		/// <returns>
		///   Command error.
		/// </returns>
		public TzCommandError Logout()
		{
			TzCommandError result;
			using (TzQuery tzQuery = new TzQuery(this, TzCommand.CMD_GLOBAL_LOGOUT))
			{
				// OnLogouted runs before the request; OnLogouted2 runs only after the server has
				// confirmed.
				this.OnLogouted(tzQuery);
				using (TzQuery reply = this.ProcessQuery(tzQuery))
				{
					if (reply.Result == TzCommandError.NONE)
					{
						this.OnLogouted2(reply);
						this.m_isLogined = false;
					}
					result = reply.Result;
				}
			}
			return result;
		}

		/// <summary>
		///   Logouts and disconnect in one method.
		/// </summary>
		/// <returns>
		///   Command error.
		/// </returns>
		public TzCommandError Logout2()
		{
			// OK when there was nothing to log out; the logout result is returned even though a
			// disconnect follows.
			TzCommandError result = TzCommandError.OK;
			if (this.IsLogined)
			{
				result = this.Logout();
			}
			if (this.IsConnected)
			{
				this.Disconnect(false);
			}
			return result;
		}

		/// <summary>
		///   Gets the error message.
		/// </summary>
		/// <param name="err">
		///   Error.
		/// </param>
		/// <returns>
		///   Error message.
		/// </returns>
		public string GetErrorMessage(TzCommandError err)
		{
			// Example: INTERNAL_API_EXCEPTION with a recorded wrapper exception returns the
			// message of the innermost exception.
			if (this.internalException != null && err == TzCommandError.INTERNAL_API_EXCEPTION)
			{
				return this.internalException.GetBaseException().Message;
			}
			string message = TzErrorProvider.ErrorMessage(err);
			// ERROR_MESSAGE prefers the server-supplied text stored by the last query.
			if (err == TzCommandError.ERROR_MESSAGE && !string.IsNullOrEmpty(this.errorMessage))
			{
				message = this.errorMessage;
			}
			return message;
		}

		/// <summary>
		///   Gets the last error.
		/// </summary>
		/// <param name="caption">
		///   The caption.
		/// </param>
		/// <param name="message">
		///   The message.
		/// </param>
		/// <param name="description">
		///   The description.
		/// </param>
		/// <returns>
		/// </returns>
		public TzCommandError GetLastError(out string caption, out string message, out string description)
		{
			// Values from the last ProcessQuery, TaskQuery callback or Login.
			caption = this.errorCaption;
			message = this.errorMessage;
			description = this.errorDescription;
			return this.cmdError;
		}

		/// <summary>
		///   Frees all unmanaged resources used by this instance.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
		}

		public bool Abort(TzCommand cmd, Guid cmdGuid)
		{
			// Sends an abort for the given command and GUID directly; it is neither registered nor
			// awaited, and false means the send failed.
			TzQuery tzQuery = new TzQuery(this, cmd);
			tzQuery.CmdGUID = cmdGuid;
			tzQuery.Abort();
			return this.SendQuery(tzQuery);
		}

		/// <summary>
		/// Public and static; a successful reconnect clears it.
		/// </summary>
		public static bool forceReconnect = false;

		/// <summary>
		/// Polling step in milliseconds for the ProcessQuery wait.
		/// </summary>
		private static readonly int minDelay = 10;

		/// <summary>
		/// Pause in milliseconds used by Reconnect and DoneTCPClient.
		/// </summary>
		private static readonly int maxDelay = 100;

		/// <summary>
		/// Init copies these values into blockedMessages.
		/// </summary>
		private static readonly int[] messages = new int[]
		{
			260,
			262,
			256,
			513,
			515,
			516,
			518,
			519,
			521
		};

		/// <summary>
		/// Static, so Exit clears it for every manager in the process.
		/// </summary>
		protected static bool isAppRunning = true;

		protected TzClientManagerSettings clientSettings;

		protected Guid id = Guid.Empty;

		protected string appID = "OBBENIX API";

		protected bool isAPILogin;

		protected string loginMsg = string.Empty;

		/// <summary>
		/// TLS target host until the INIT_SSL reply names the server certificate.
		/// </summary>
		protected string serverCertName = "Obbenix Server";

		protected string clientVersion = string.Empty;

		protected string serverVersion = string.Empty;

		protected bool withShowMessages;

		protected bool withConciliator;

		protected string serverCertThumbprint;

		/// <summary>
		/// volatile because the receive and reconnect threads read it while callers write it.
		/// </summary>
		protected volatile bool useReconnecting = true;

		protected volatile TzCommandError lastReadedResult;

		protected volatile bool isExitThreadProcessing;

		protected Client client = new Client();

		protected FiscalYear fiscalYear = new FiscalYear();

		protected VATPeriod vatPeriod = new VATPeriod();

		protected RepLanguage repLanguage = new RepLanguage();

		protected object syncActiveForm = new object();

		protected volatile bool isConnecting;

		protected volatile bool isReconnectNeeded;

		protected volatile bool isDisposed;

		protected volatile bool isRecieving;

		protected volatile bool isReconnecting;

		protected volatile bool isRestartConciliatorNeeded;

		protected volatile bool isDisconnected;

		protected volatile bool isRedirecting;

		/// <summary>
		/// When set, Disconnect, Reconnect, callbacks and events are posted or sent through it;
		/// otherwise pool threads or the calling thread are used.
		/// </summary>
		protected SynchronizationContext synchronizationContext;

		protected bool withGUI;

		protected bool m_isLogined;

		protected bool withMessages = true;

		protected Exception internalException;

		protected TzQuery loginQuery;

		/// <summary>
		/// Receive buffer: OnReceiveData reads into it, ResetData replaces it, and ReadQuery is
		/// given it.
		/// </summary>
		private TzQuery m_query = new TzQuery();

		private readonly object breakEventSync = new object();

		private readonly object resetEventSync = new object();

		private Exception netException;

		private bool isReceive;

		private bool checkNetwork;

		private bool kicked;

		private string kickedMessage = string.Empty;

		private string netMessage;

		/// <summary>
		/// Set to cancel the connect wait and WaitData; reset before each connect and each read.
		/// </summary>
		private readonly ManualResetEvent breakEvent = new ManualResetEvent(false);

		/// <summary>
		/// Set after each send; OnReceiveData resets it before waiting and retries a failed wait
		/// when it finds it set.
		/// </summary>
		private readonly ManualResetEvent resetEvent = new ManualResetEvent(false);

		/// <summary>
		/// Set only while SendQuery is writing.
		/// </summary>
		private readonly ManualResetEvent sendEvent = new ManualResetEvent(false);

		/// <summary>
		/// The single send token; it starts unsignalled, so nothing is sent before ConnectCore
		/// connects.
		/// </summary>
		private readonly AutoResetEvent sendingEvent = new AutoResetEvent(false);

		private volatile bool isInterruptProcessing;

		private volatile bool isAbortProcessing;

		/// <summary>
		/// Keeps ReadQueryHandler and SysHandler running; Init sets it and Done clears it.
		/// </summary>
		private volatile bool isSystemProcessing;

		private volatile bool m_isDisconnectRequired;

		private volatile bool m_isConnected;

		private bool isDropUser;

		private bool isSSL;

		private string serverInstance = string.Empty;

		private bool isStandaloneAllow = true;

		private bool useAppDoEvents;

		private bool useMessageFiltering = true;

		private bool useDefaults = true;

		private bool useWaitCursor = true;

		private bool autoSetContraAccount = true;

		private bool useCertificateValidation = true;

		private int compatibleResult;

		private int netTimeout;

		private Version currServerVersion;

		private ConnectionStatus connStatus;

		private string errorCaption = string.Empty;

		private string errorMessage = string.Empty;

		private string errorDescription = string.Empty;

		private string insallationCode = string.Empty;

		private string serverInsallationCode = string.Empty;

		private TzCommandError cmdError;

		private TcpClient tcpClient;

		private NetworkStream networkStream;

		private SslStream sslStream;

		private Thread receiveThread;

		private Thread sysThread;

		private readonly object syncConObject = new object();

		private readonly object syncLoginStatusObject = new object();

		private readonly object syncDictRegisteredQueries = new object();

		private readonly object syncLoginForm = new object();

		/// <summary>
		/// Signalled means no SysHandler is running; it starts signalled.
		/// </summary>
		private readonly ManualResetEvent sysHandlerEvent = new ManualResetEvent(true);

		/// <summary>
		/// Signalled means no ReadQueryHandler is running; it starts signalled.
		/// </summary>
		private readonly ManualResetEvent readQueryHandlerEvent = new ManualResetEvent(true);

		private ConcurrentQueue<TzQuery> _queryQueue;

		/// <summary>
		/// Guarded by syncDictRegisteredQueries.
		/// </summary>
		private readonly List<CallbackData> listRegisteredQueries = new List<CallbackData>();

		private readonly HashSet<int> blockedMessages = new HashSet<int>();

		private readonly HashSet<IntPtr> allowedFormList = new HashSet<IntPtr>();

		/// <summary>
		/// CmdGUID of the last non-system query sent.
		/// </summary>
		private Guid sendQueryGuid = Guid.Empty;

		private readonly ManualResetEvent connectEvent = new ManualResetEvent(false);

		/// <summary>
		/// Gate for the receive loop: signalled means it may connect or read.
		/// </summary>
		private readonly ManualResetEvent receiveThreadEvent = new ManualResetEvent(false);

		private string connectMessage = string.Empty;

		private readonly ManualResetEvent syncProcessingEvent = new ManualResetEvent(false);

		private readonly TzEventLocker exceptionLocker = new TzEventLocker(true);

		private readonly List<Guid> interruptCommands = new List<Guid>();

		private readonly List<ManualResetEvent> waitQueries = new List<ManualResetEvent>();

		private readonly TzQueryItems queryItems = new TzQueryItems();

		/// <summary>
		/// Sender per CmdGUID, filled by OnSendQuery, consumed by ReadQuery and cleared by
		/// CancelQueryItems(TzQuery).
		/// </summary>
		private readonly ConcurrentDictionary<Guid, object> _dictSendersByCmdID = new ConcurrentDictionary<Guid, object>();

		/// <summary>
		/// -1 until ConnectCore records the socket's defaults.
		/// </summary>
		private int DefReadTimeout = -1;

		private int DefSendTimeout = -1;

		private readonly object lockInfoObj = new object();

		private CmdLockInfo lockInfo = new CmdLockInfo();

		private readonly object syncLog = new object();

		private readonly object syncAsyncLock = new object();

		private readonly TzEventLocker asyncLocker = new TzEventLocker(true);

		/// <summary>
		/// Signalled while no blocking ProcessQuery holds asyncLocker.
		/// </summary>
		private readonly ManualResetEvent asyncEvent = new ManualResetEvent(true);

		/// <summary>
		/// Passed to every Send and Read; Connect resets it.
		/// </summary>
		private readonly TzQueryOutOfMemoryHandler _outOfMemoryHandler = new TzQueryOutOfMemoryHandler();

		private static readonly object syncLicenseServer = new object();
	}
}
