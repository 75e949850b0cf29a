using System;
using System.Threading;
using System.ComponentModel.Design;
using System.IO;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using IxtaVik.Util.Debug;
using IxtaVik.Proxy;
using System.Collections;
using System.Security.Cryptography;
using IxtaVik.Ftp.Http;
using System.ComponentModel;
using System.Drawing.Design;
using IxtaVik.Util.Socks;
 
namespace IxtaVik.Ftp
{
	/// <summary>
	/// Extends FTPConnection implmenting some simple yet vital extra features
	/// </summary>
	public class ExFTPConnection : FTPConnection
	{
		private System.ComponentModel.Container components;
		private FTPSyncRules defaultSyncRules;
		private bool detectTransferMode;
		/// <summary>
		/// The type of transfer protocol used.
		/// </summary>
		protected FileTransferProtocol ftpType;
		/// <summary>
		/// HTTP client.
		/// </summary>
		protected HttpClient httpClient;
		private const int KEEP_ALIVE_PERIOD_WARN = 10;
		private bool keepAliveRunning;
		private System.Threading.Thread keepAliveThread;
		private static int keepAliveThreadCount;
		private static object keepAliveThreadCountMutex;
		private int keepAliveTime;
		private bool keepConnectionAliveIdle;
		private bool keepConnectionAliveTransfer;
		/// <summary>
		/// Used when performing password protected operations.
		/// </summary>
		protected string key;
		private DateTime lastReplyTime;
		/// <summary>
		/// Used to suppress certain events during setting of properties.
		/// </summary>
		protected bool loadingProperties;
		private Logger log;
		/// <summary>
		/// Used when performing password protected operations.
		/// </summary>
		protected string owner;
		private ConnRecursiveOperations rops;
		private static ArrayList simpleXmlProperties;
		private FTPSynchronizer synchronizer;
		/// <summary>
		/// Raised when local and remote directories have been synchronized.
		/// </summary>
		public event FTPSyncEventHandler Synchronized;
		/// <summary>
		/// Raised just before synchronizing.
		/// </summary>
		public event FTPSyncEventHandler Synchronizing;
		/// <summary>
		/// Raised just before the synchronization of a file. (i.e. transfer or delete)
		/// </summary>
		[Category("Transfer"), Description("Triggered when a decision is being made on how to synchronize a particular file (i.e. transfer, delete or skip).")]
		public event FTPSyncFileEventHandler SynchronizingFile;

		static ExFTPConnection()
		{
			// Shared by every instance. The mutex exists before any instance can start a
			// keep-alive thread.
			ExFTPConnection.keepAliveThreadCount = 0;
			ExFTPConnection.keepAliveThreadCountMutex = new object();
			ExFTPConnection.simpleXmlProperties = new ArrayList();
			// These entries are property names held as strings. A renamed property will not match
			// until its entry here is changed too.
			ExFTPConnection.simpleXmlProperties.Add("AutoLogin");
			ExFTPConnection.simpleXmlProperties.Add("AutoPassiveIPSubstitution");
			ExFTPConnection.simpleXmlProperties.Add("CloseStreamsAfterTransfer");
			ExFTPConnection.simpleXmlProperties.Add("ConnectMode");
			ExFTPConnection.simpleXmlProperties.Add("DeleteOnFailure");
			ExFTPConnection.simpleXmlProperties.Add("DetectTransferMode");
			ExFTPConnection.simpleXmlProperties.Add("KeepAliveIdle");
			ExFTPConnection.simpleXmlProperties.Add("KeepAlivePeriodSecs");
			ExFTPConnection.simpleXmlProperties.Add("KeepAliveTransfer");
			ExFTPConnection.simpleXmlProperties.Add("LocalDirectory");
			ExFTPConnection.simpleXmlProperties.Add("MultiTransferCountBeforeSleep");
			ExFTPConnection.simpleXmlProperties.Add("MultiTransferSleepEnabled");
			ExFTPConnection.simpleXmlProperties.Add("MultiTransferSleepTime");
			ExFTPConnection.simpleXmlProperties.Add("Password");
			ExFTPConnection.simpleXmlProperties.Add("AccountInfo");
			ExFTPConnection.simpleXmlProperties.Add("SynchronizePassiveConnections");
			ExFTPConnection.simpleXmlProperties.Add("Protocol");
			ExFTPConnection.simpleXmlProperties.Add("PublicIPAddress");
			ExFTPConnection.simpleXmlProperties.Add("ServerAddress");
			ExFTPConnection.simpleXmlProperties.Add("ServerDirectory");
			ExFTPConnection.simpleXmlProperties.Add("ServerPort");
			ExFTPConnection.simpleXmlProperties.Add("ShowHiddenFiles");
			ExFTPConnection.simpleXmlProperties.Add("StrictReturnCodes");
			ExFTPConnection.simpleXmlProperties.Add("TimeDifference");
			ExFTPConnection.simpleXmlProperties.Add("Timeout");
			ExFTPConnection.simpleXmlProperties.Add("TransferBufferSize");
			ExFTPConnection.simpleXmlProperties.Add("TransferNotifyInterval");
			ExFTPConnection.simpleXmlProperties.Add("TransferType");
			ExFTPConnection.simpleXmlProperties.Add("UseGuiThreadIfAvailable");
			ExFTPConnection.simpleXmlProperties.Add("UserName");
			ExFTPConnection.simpleXmlProperties.Add("Version");
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		public ExFTPConnection() : this(new ExFTPClient())
		{
			// The chained constructor has already set components to null. Only this constructor
			// creates a Container, so Dispose must allow for null.
			this.components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// Called from the default constructor and from CreateRemoteCopy
		/// </summary>
		/// <param name="ftpClient"></param>
		protected ExFTPConnection(ExFTPClient ftpClient) : base(ftpClient)
		{
			// Instances built through this constructor alone keep components null.
			components = null;
			log = Logger.GetLogger(typeof(ExFTPConnection));
			ftpType = FileTransferProtocol.FTP;
			httpClient = new HttpClient();
			detectTransferMode = true;
			keepConnectionAliveIdle = true;
			keepConnectionAliveTransfer = false;
			keepAliveTime = 30;
			keepAliveThread = null;
			keepAliveRunning = false;
			lastReplyTime = DateTime.MinValue;
			loadingProperties = false;
			defaultSyncRules = new FTPSyncRules();
			rops = new ConnRecursiveOperations(this);
			synchronizer = new FTPSynchronizer(this);
			ftpClient.ReplyReceived += new FTPMessageHandler(ftpClient_ReplyReceived);
			// Only the proxy settings of the client active at construction get this handler. The
			// FTP client is active, since ftpType starts as FTP.
			ExActiveClient.ProxySettings.PropertyChangeHandler = new System.ComponentModel.PropertyChangedEventHandler(OnProxySettingsChanged);
			// HTTP progress goes to the same handler as FTP, so BytesTransferred is reported
			// whichever protocol is active.
			httpClient.BytesTransferred += new BytesTransferredHandler(ftpClient_BytesTransferred);
		}

		private void ftpClient_CommandError(object sender, FTPErrorEventArgs e)
		{
			// A failed command ends any transfer in progress, so the flag is cleared before
			// anything else runs.
			isTransferringData = false;
			log.Error("Command error", e.Exception);
			// Close only when the client itself reports it is disconnected. A server error on a
			// live connection leaves the session open.
			if (!ActiveClient.IsConnected)
			{
				try
				{
					// Exceptions are swallowed because this runs inside the client's error event,
					// and throwing would escape into the code that raised it.
					Close(true);
				}
				catch (Exception)
				{
				}
			}
		}

		private void ftpClient_ReplyReceived(object sender, FTPMessageEventArgs e)
		{
			lastReplyTime = DateTime.Now;
		}

		/// <summary>
		/// Cancel a transfer currently in progress.
		/// </summary>
		public override void CancelTransfer()
		{
			// Cancel the synchronizer before the current transfer, so a running synchronization
			// does not go on to the next file after base cancels this one.
			synchronizer.Cancel();
			base.CancelTransfer();
		}

		/// <summary>
		/// Open a connection to the server
		/// </summary>
		public override void Connect()
		{
			base.Connect();
		}

		/// <summary>
		/// Delete a directory and all of its subdirectories and files.
		/// </summary>
		/// <param name="remoteDirectory">Directory to delete</param>
		public virtual void DeleteDirectoryTree(string remoteDirectory)
		{
			// The lock on the active client keeps recursive operations on this connection from
			// interleaving their commands with each other.
			lock (ExActiveClient)
			{
				Exception ex = null;
				bool cancelled = false;
				try
				{
					if (OnDeletingDirectory(remoteDirectory))
					{
						rops.Delete(remoteDirectory);
					}
					else
					{
						cancelled = true;
					}
				}
				catch (Exception exception)
				{
					ex = exception;
					// A bare throw keeps the original stack trace while the finally block still
					// reports the exception.
					throw;
				}
				finally
				{
					// This is raised on every path. Cancelled is true only when a handler vetoed
					// the delete, and ex is set only when rops.Delete threw.
					OnDeletedDirectory(remoteDirectory, cancelled, ex);
				}
			}
		}


		/// <summary>
		/// Deletes files in the current server directory which match the speicfied filter.
		/// </summary>
		/// <param name="filter">The filter to apply</param>
		/// <remarks>If the operation fails at any stage an exception will be thrown.</remarks>
		public virtual void DeleteMultipleFiles(FileFilter filter)
		{
			lock (ExActiveClient)
			{
				rops.DeleteFilesCurrentDir(filter);
			}
		}

		/// <summary>
		/// Deletes files in the current server directory which match the speicfied wildcard.
		/// </summary>
		/// <param name="wildcard">Wildcard filter to apply</param>
		/// <remarks> - will match any number of any characters.  ? will match a single character only.
		/// Example: sales??.jan*.txt
		/// 
		/// If the operation fails at any stage an exception will be thrown.
		/// </remarks>
		public virtual void DeleteMultipleFiles(string wildcard)
		{
			lock (ExActiveClient)
			{
				rops.DeleteFilesCurrentDir(wildcard);
			}
		}

		/// <summary>
		/// Deletes the files in a server directory which match the specified filter.
		/// </summary>
		/// <param name="remoteDirectory">Server directory</param>
		/// <param name="filter">The filter to apply</param>
		/// <param name="includeSubDirs">Specifies whether or not subdirectories are to be included.</param>
		/// <remarks>If the operation fails at any stage an exception will be thrown.</remarks>
		public virtual void DeleteMultipleFiles(string remoteDirectory, FileFilter filter, bool includeSubDirs)
		{
			lock (ExActiveClient)
			{
				rops.DeleteFiles(remoteDirectory, filter, includeSubDirs);
			}
		}

		/// <summary>
		/// Deletes the files in the specified server directory which match the given wildcard.
		/// </summary>
		/// <param name="remoteDirectory">Server directory</param>
		/// <param name="wildcard">Wildcard filter to apply</param>
		/// <param name="includeSubDirs">Specifies whether or not subdirectories are to be included.</param>
		/// <remarks>* will match any number of any characters.
		/// ? will match a single character only.
		/// Example: sales??.jan*.txt
		/// 
		/// If the operation fails at any stage an exception will be thrown.
		/// </remarks>
		public virtual void DeleteMultipleFiles(string remoteDirectory, string wildcard, bool includeSubDirs)
		{
			lock (ExActiveClient)
			{
				rops.DeleteFiles(remoteDirectory, wildcard, includeSubDirs);
			}
		}

		/// <summary>
		/// Releases the associated unmanaged resources.
		/// </summary>
		/// <param name="disposing">Indicates whether both managed and unmanaged resources are to be released.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Close an open connection before the base class releases the clients.
				if (IsConnected)
				{
					Close(true);
				}
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Downloads a directory, and all subdirectories from the server to a local directory.
		/// </summary>
		/// <param name="localDirectory">Local directory to save files to.</param>
		/// <param name="remoteDirectory">Remote directory to retrieve from</param>
		/// <remarks>If the operation fails at any stage an exception will be thrown.</remarks>
		public virtual void DownloadDirectory(string localDirectory, string remoteDirectory)
		{
			// "*" with subdirectories included makes this a full recursive download.
			DownloadMultiple(localDirectory, remoteDirectory, "*", true);
		}


		/// <summary>
		/// Downloads all files in the current server directory which match the speicfied filter
		/// to the specified local directory.
		/// </summary>
		/// <param name="localDirectory">Local directory to copy files to.</param>
		/// <param name="filter">The filter to apply</param>
		/// <remarks>If the operation fails at any stage an exception will be thrown.</remarks>
		public void DownloadMultiple(string localDirectory, FileFilter filter)
		{
			lock (ExActiveClient)
			{
				string localDir = localDirectory;
				// A relative local path is resolved against this.localDir when one is set.
				// Otherwise the argument is passed on unchanged.
				if (this.localDir != null)
				{
					localDir = RelativePathToAbsolute(this.localDir, localDirectory);
				}
				rops.GetFilesFromCurrentDir(localDir, filter, detectTransferMode);
			}
		}

		/// <summary>
		/// Downloads all files in the current server directory which match the speicfied wildcard filter
		/// to the specified local directory.
		/// </summary>
		/// <param name="localDirectory">Local directory to copy files to.</param>
		/// <param name="wildcard">Wildcard filter to apply</param>
		/// <remarks>* - will match any number of any characters.
		/// ? will match a single character only.
		/// Example: sales??.jan*.txt
		/// 
		/// If the operation fails at any stage an exception will be thrown.
		/// </remarks>
		public void DownloadMultiple(string localDirectory, string wildcard)
		{
			lock (ExActiveClient)
			{
				string localDir = localDirectory;
				if (this.localDir != null)
				{
					localDir = RelativePathToAbsolute(this.localDir, localDirectory);
				}
				rops.GetFilesFromCurrentDir(localDir, wildcard, detectTransferMode);
			}
		}

		/// <summary>
		/// Downloads all files in the specified directory which match the specified filter to the specified local directory. 
		/// </summary>
		/// <param name="localDirectory">Local directory to transfer files to.</param>
		/// <param name="remoteDirectory">Remote directory to retrieve files from.</param>
		/// <param name="filter">The filter to apply</param>
		/// <param name="includeSubDirs">Specifies whether or not files in subdirectories are to be included.</param>
		/// <remarks>If the operation fails at any stage an exception will be thrown.</remarks>
		public void DownloadMultiple(string localDirectory, string remoteDirectory, FileFilter filter, bool includeSubDirs)
		{
			lock (ExActiveClient)
			{
				string localDir = localDirectory;
				if (this.localDir != null)
				{
					localDir = RelativePathToAbsolute(this.localDir, localDirectory);
				}
				rops.Get(localDir, remoteDirectory, filter, detectTransferMode, includeSubDirs);
			}
		}

		/// <summary>
		/// Downloads all files in the specified directory which match the given wildcard to the specified local directory. 
		/// </summary>
		/// <param name="localDirectory">Local directory to transfer files to.</param>
		/// <param name="remoteDirectory">Remote directory to retrieve files from.</param>
		/// <param name="wildcard">Wildcard filter to apply</param>
		/// <param name="includeSubDirs">Specifies whether or not files in subdirectories are to be included.</param>
		/// <remarks>* will match any number of any characters.
		/// ? will match a single character only.
		/// Example: sales??.jan*.txt
		/// 
		/// If the operation fails at any stage an exception will be thrown.
		/// </remarks>
		public void DownloadMultiple(string localDirectory, string remoteDirectory, string wildcard, bool includeSubDirs)
		{
			lock (ExActiveClient)
			{
				string localDir = localDirectory;
				if (this.localDir != null)
				{
					localDir = RelativePathToAbsolute(this.localDir, localDirectory);
				}
				rops.Get(localDir, remoteDirectory, wildcard, detectTransferMode, includeSubDirs);
			}
		}

		/// <summary>
		/// Perform a detailed listing of files and subdirectories, incuding subdirectories.
		/// </summary>
		/// <param name="directory">Directory to list.</param>
		/// <param name="includeSubdirectories">Specifies whether or not files in subdirectories are to be included.</param>
		public FTPFile[] GetFileInfos(string directory, bool includeSubdirectories)
		{
			if (includeSubdirectories)
			{
				// The recursive listing goes through rops. Otherwise the single-directory listing
				// of the base class is used.
				return rops.DirDetails(directory);
			}
			return GetFileInfos(directory);
		}

		private void KeepAliveRun()
		{
			log.Debug("Starting KeepAlive thread with period {0}s", keepAliveTime);
			keepAliveRunning = true;
			// Restart the idle timer so the first PWD waits a full period from thread start.
			// Otherwise a leftover DateTime.MinValue from construction would give a span of
			// thousands of years, and the test would fire on the first pass.
			lastReplyTime = DateTime.Now;
			while ((IsConnected && keepAliveRunning))
			{
				// lastReplyTime is refreshed by ftpClient_ReplyReceived on every server reply,
				// including the reply to the keep-alive PWD. Any traffic therefore postpones the
				// next test. Example: with a period of 30 and a last reply at 10:00:00, the test
				// runs at the first poll after 10:00:30, no more than 0.5 s late.
				TimeSpan span = (TimeSpan) (DateTime.Now - lastReplyTime);
				if (!IsTransferring && span.TotalSeconds > keepAliveTime)
				{
					log.Debug("KeepAlive - testing connection");
					TestConnection();
				}
				// Polling every 500 ms bounds how late a test can be. It also bounds how long the
				// thread keeps running after StopKeepAliveThread clears the flag.
				Thread.Sleep(500);
			}
			log.Debug("KeepAlive thread finished.");
			keepAliveRunning = false;
			// The field is cleared only once the loop has ended. Until then StartKeepAliveThread
			// sees a non-null thread and does not start another.
			keepAliveThread = null;
		}

		/// <summary>
		/// Called before the connection/control channel goes down.
		/// </summary>
		protected override void OnClosing()
		{
			// Stop the keep-alive thread first so it does not send a PWD while the control channel
			// is being torn down.
			StopKeepAliveThread();
			base.OnClosing ();
		}


		/// <summary>
		/// Called immediatly after the connection/control-channel goes up (Connect or AutoLogin).
		/// </summary>
		/// <param name="hasConnected">
		/// If true then a conection has been made otherwise the operation
		/// has been cancelled (so we want to disconnect).
		/// </param>
		protected override void OnConnected(bool hasConnected)
		{
			base.OnConnected(hasConnected);
			if (hasConnected && this.Protocol != FileTransferProtocol.HTTP)
			{
				// control belongs to the FTP client. HTTP has no control channel, so neither the
				// error handler nor the keep-alive thread is set up for it.
				ftpClient.control.CommandError += new FTPErrorEventHandler(this.ftpClient_CommandError);
				if (this.keepConnectionAliveIdle)
				{
					StartKeepAliveThread();
				}
			}
		}

		/// <summary>
		/// Raises the <see cref="PropertyChanged"/> event and updates
		/// the associated configuration, if this is enabled.
		/// </summary>
		/// <param name="propertyName">
		/// The name of the property that can be persistence.
		/// </param>
		protected override void OnPropertyChanged(string propertyName)
		{
			// While loadingProperties is true, property-change notifications are suppressed so
			// that applying stored settings raises no change events.
			if (!loadingProperties)
			{
				base.OnPropertyChanged(propertyName);
			}
		}

		/// <summary>
		/// Called when properties of the object referenced by ProxySettings changes.
		/// The changed name of the property will be OnPropertyChanged("ProxySettings."+e.PropertyName).
		/// </summary>
		protected virtual void OnProxySettingsChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Changes inside the proxy settings object are reported under a dotted name, e.g.
			// "ProxySettings.Port" for a change to its Port property.
			OnPropertyChanged("ProxySettings." + e.PropertyName);
		}

		/// <summary>
		/// Raises the <see cref="Synchronized"/> event.
		/// </summary>
		protected internal virtual void OnSynchronized(string localDirectory, string serverDirectory, bool cancelled, Exception ex)
		{
			if (Synchronized != null)
			{
				FTPSyncEventArgs e = new FTPSyncEventArgs(
					localDirectory, serverDirectory, false, cancelled, ex);
				Synchronized(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="Synchronizing"/> event.
		/// </summary>
		protected internal virtual bool OnSynchronizing(string localDirectory, string serverDirectory)
		{
			if (Synchronizing != null)
			{
				FTPSyncEventArgs e = new FTPSyncEventArgs(
					localDirectory, serverDirectory, true, false, null);
				Synchronizing(this, e);
				// A handler vetoes by setting Cancel. With no handlers attached, synchronization
				// always proceeds.
				return !e.Cancel;
			}
			return true;
		}

		/// <summary>
		/// Raises the <see cref="SynchronizingFile"/> event.
		/// </summary>
		protected internal virtual void OnTransferringFile(FTPSyncFileEventArgs e)
		{
			if (SynchronizingFile != null)
			{
				SynchronizingFile(this, e);
			}
		}

		/// <summary>Performs the automatic login.
		/// For HTTP only the login events are raised.
		/// </summary>
		/// <returns>
		/// True if logged in sucessfully, otherwise false.
		/// </returns>
		protected override bool PerformAutoLogin()
		{
			if (Protocol.Equals(FileTransferProtocol.HTTP))
			{
				// HTTP has no login exchange, so only the events are raised to give listeners the
				// same sequence as FTP. The result is always true.
				OnLoggingIn(UserName, Password, false);
				OnLoggedIn(UserName, Password, true);
				return true;
			}
			else
			{
				return base.PerformAutoLogin();
			}
		}

		private void StartKeepAliveThread()
		{
			if (this.keepAliveThread == null)
			{
				// keepAliveThread is set before Start, so a second call while this thread runs
				// finds it non-null and returns.
				this.keepAliveThread = new Thread(new ThreadStart(this.KeepAliveRun));
				// The counter is static and shared by every connection, so increments from
				// different instances are serialised on the shared mutex.
				lock (ExFTPConnection.keepAliveThreadCountMutex)
				{
					ExFTPConnection.keepAliveThreadCount++;
				}
				this.keepAliveThread.Start();
			}
		}

		private void StopKeepAliveThread()
		{
			// This only clears the flag and does not wait. The thread leaves its loop at its next
			// check, within about 500 ms.
			keepAliveRunning = false;
		}

		/// <summary>
		/// Synchronizes the current local directory, and its subdirectories, with the current server directory.
		/// </summary>
		/// <remarks>
		/// The local directory will be automatically set to <c>LocalDirectory</c>, if currently set.
		/// The server directory will be automatically set to <c>ServerDirectory</c>, if currently set.
		/// </remarks>
		public void Synchronize()
		{
			Synchronize(null, null, null);
		}

		/// <summary>
		/// Synchronizes the current local directory, and its subdirectories, with the current server directory.
		/// </summary>
		/// <param name="syncRules">Rules that control the synchronization.</param>
		/// <remarks>
		/// The local directory will be automatically set to <c>LocalDirectory</c>, if currently set.
		/// The server directory will be automatically set to <c>ServerDirectory</c>, if currently set.
		/// </remarks>
		public void Synchronize(FTPSyncRules syncRules)
		{
			Synchronize(null, null, syncRules);
		}

		/// <summary>
		/// Synchronizes the specified local and server directories, and their subdirectories.
		/// </summary>
		/// <param name="localDirectory">Local directory to use in the synchronization.  Defaults to LocalDirectory.</param>
		/// <param name="serverDirectory">Server directory to use in the synchronization.  Defaults to ServerDirectory.</param>
		public void Synchronize(string localDirectory, string serverDirectory)
		{
			Synchronize(localDirectory, serverDirectory, null);
		}

		/// <summary>
		/// Synchronizes the specified local and server directories, and their subdirectories.
		/// </summary>
		/// <param name="localDirectory">Local directory to use in the synchronization.  Defaults to LocalDirectory.</param>
		/// <param name="serverDirectory">Server directory to use in the synchronization.  Defaults to ServerDirectory.</param>
		/// <param name="syncRules">Rules that control the synchronization.</param>
		public void Synchronize(string localDirectory, string serverDirectory, FTPSyncRules syncRules)
		{
			// Each null argument falls back independently: the rules to DefaultSyncRules, and the
			// directories to LocalDirectory and ServerDirectory.
			synchronizer.Synchronize(
				(syncRules != null) ? syncRules : defaultSyncRules,
				(localDirectory != null) ? localDirectory : LocalDirectory,
				(serverDirectory != null) ? serverDirectory : ServerDirectory);
		}

		/// <summary>
		/// Test the connection and close it if this fails
		/// </summary>
		private void TestConnection()
		{
			try
			{
				log.Debug("Testing connection");
				// PWD is used as the probe because it changes no server state. Any exception, not
				// only a network error, is treated as a dead connection.
				ftpClient.Pwd();
			}
			catch (Exception exception)
			{
				log.Error("Connection test failed.  Closing...", exception);
				try
				{
					// A failure while closing is swallowed so the keep-alive thread survives and
					// its loop ends on IsConnected. The original test failure is logged again.
					Close(true);
				}
				catch
				{
					log.Error(exception);
				}
			}
		}

		/// <summary>
		/// Perform an password protected operation.
		/// </summary>
		/// <param name="owner">Owner of remote resource or unknown (string.Empty or null)</param>
		/// <param name="key">Key exchanged with the owner of the resource or null</param>
		public virtual void Unlock(string owner, string key)
		{
			this.owner = owner;
			this.key = key;
		}

		/// <summary>
		/// Uploads a directory, and all subdirectories to the server.
		/// </summary>
		/// <param name="localDirectory">Local directory to save files from.</param>
		/// <param name="remoteDirectory">Remote directory to save to.</param>
		/// <remarks>The process halts with an exception if any single directory cannot be created.</remarks>
		public virtual void UploadDirectory(string localDirectory, string remoteDirectory)
		{
			// "*" with subdirectories included makes this a full recursive upload.
			UploadMultiple(localDirectory, remoteDirectory, "*", true);
		}

		/// <summary>
		/// Uploads all files in the local directory which match the speicfied filter
		/// to the current sever directory.
		/// </summary>
		/// <param name="localDirectory">Local directory containing the desired files.</param>
		/// <param name="filter">The filter to apply</param>
		/// <remarks>If the operation fails at any stage an exception will be thrown.</remarks>
		public virtual void UploadMultiple(string localDirectory, FileFilter filter)
		{
			lock (ExActiveClient)
			{
				string localDir = localDirectory;
				if (this.localDir != null)
				{
					localDir = RelativePathToAbsolute(this.localDir, localDirectory);
				}
				rops.PutFilesIntoCurrentDir(localDir, filter, detectTransferMode);
			}
		}

		/// <summary>
		/// Uploads all files in the local directory which match the speicfied wildcard filter
		/// to the current server directory.
		/// </summary>
		/// <param name="localDirectory">Local directory containing the desired files.</param>
		/// <param name="wildcard">Wildcard filter to apply</param>
		/// <remarks> - will match any number of any characters.
		/// ? will match a single character only.
		/// Example: sales??.jan*.txt
		/// 
		/// If the operation fails at any stage an exception will be thrown.
		/// </remarks>
		public virtual void UploadMultiple(string localDirectory, string wildcard)
		{
			lock (ExActiveClient)
			{
				string localDir = localDirectory;
				if (this.localDir != null)
				{
					localDir = RelativePathToAbsolute(this.localDir, localDirectory);
				}
				rops.PutFilesIntoCurrentDir(localDir, wildcard, detectTransferMode);
			}
		}

		/// <summary>
		/// Uploads all files in the specified local directory which match the specified filter to the specified server directory. 
		/// </summary>
		/// <param name="localDirectory">Local directory to transfer files from.</param>
		/// <param name="remoteDirectory">Remote directory to save files to.</param>
		/// <param name="filter">The filter to apply</param>
		/// <param name="includeSubDirs">Specifies whether or not files in subdirectories are to be included.</param>
		/// <remarks>If te operation fails at any stage an exception will be thrown.</remarks>
		public virtual void UploadMultiple(string localDirectory, string remoteDirectory, FileFilter filter, bool includeSubDirs)
		{
			lock (ExActiveClient)
			{
				string localDir = localDirectory;
				if (this.localDir != null)
				{
					localDir = RelativePathToAbsolute(this.localDir, localDirectory);
				}
				rops.Put(localDir, remoteDirectory, filter, detectTransferMode, includeSubDirs);
			}
		}

		/// <summary>
		/// Uploads all files in the specified local directory which match the given wildcard to the specified server directory. 
		/// </summary>
		/// <param name="localDirectory">Local directory to transfer files from.</param>
		/// <param name="remoteDirectory">Remote directory to save files to.</param>
		/// <param name="wildcard">Wildcard filter to apply</param>
		/// <param name="includeSubDirs">Specifies whether or not files in subdirectories are to be included.</param>
		/// <remarks>* will match any number of any characters.
		/// ? will match a single character only.
		/// Example: sales??.jan*.txt
		/// 
		/// If the operation fails at any stage an exception will be thrown.
		/// </remarks>
		public virtual void UploadMultiple(string localDirectory, string remoteDirectory, string wildcard, bool includeSubDirs)
		{
			lock (ExActiveClient)
			{
				string localDir = localDirectory;
				if (this.localDir != null)
				{
					localDir = RelativePathToAbsolute(this.localDir, localDirectory);
				}
				rops.Put(localDir, remoteDirectory, wildcard, detectTransferMode, includeSubDirs);
			}
		}

		/// <summary>
		/// The character-encoding to use for FTP control commands.
		/// </summary>
		[Category("FTP/FTPS"), DefaultValue(null), Description("The character-encoding to use for FTP control commands.")]
		public override Encoding CommandEncoding
		{
			get
			{
				return base.CommandEncoding;
			}
			set
			{
				base.CommandEncoding = value;
			}
		}

		/// <summary>
		/// The character-encoding to use for data transfers in ASCII mode only.
		/// </summary>
		/// <remarks>Changeing this assigns the character encoding to both the FTP and HTTP clients.</remarks>
		[Category("FTP/FTPS/HTTP"), Description("The character-encoding to use for data transfers in ASCII mode only."), DefaultValue(null)]
		public override Encoding DataEncoding
		{
			get
			{
				return base.DataEncoding;
			}
			set
			{
				// Reference equality is used, so a different Encoding instance with the same
				// encoding still counts as a change and raises the event.
				bool changed = !object.ReferenceEquals(DataEncoding, value);
				// Both clients are written so the setting survives a later switch of Protocol.
				ftpClient.DataEncoding = value;
				httpClient.DataEncoding = value;
				if (changed)
				{
					OnPropertyChanged("DataEncoding");
				}
			}
		}

		/// <summary>
		/// Rules that are used during synchronization operations when no other rules are specified.
		/// </summary>
		[Category("Transfer"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Rules that are used during synchronization operations when no other rules are specified.")]
		public FTPSyncRules DefaultSyncRules
		{
			get
			{
				return defaultSyncRules;
			}
		}

		/// <summary>
		/// Controls whether or not a file is deleted when a failure occurs while it is transferred.
		/// </summary>
		[Category("Transfer"), DefaultValue(true), Description("Controls whether or not a file is deleted when a failure occurs while it is transferred.")]
		public override bool DeleteOnFailure
		{
			get
			{
				return base.DeleteOnFailure;
			}
			set
			{
				// changed is taken from the current value before either client is updated.
				bool changed = !(base.DeleteOnFailure == value);
				ftpClient.DeleteOnFailure = value;
				httpClient.DeleteOnFailure = value;
				if (changed)
				{
					OnPropertyChanged("DeleteOnFailure");
				}
			}
		}

		/// <summary>
		/// Whether transfer mode in operations involving multiple files is
		/// automatically changed between ASCII and binary as appropriate.
		/// </summary>
		/// <remarks>
		/// If false, the standard FTP TransferType is used instead.
		/// </remarks>
		[Category("Transfer"), Description("Determines whether the transfer mode in operations involving multiple files is automatically changed between ASCII and binary as appropriate."), DefaultValue(true)]
		public bool DetectTransferMode
		{
			get
			{
				return detectTransferMode;
			}
			set
			{
				bool changed = !(DetectTransferMode == value);
				detectTransferMode = value;
				if (changed)
				{
					OnPropertyChanged("DetectTransferMode");
				}
			}
		}

		/// <summary>
		/// The file transfer client being used.
		/// </summary>
		protected internal IExFileTransferClient ExActiveClient
		{
			get
			{
				return (IExFileTransferClient) ActiveClient;
			}
		}

		internal virtual bool IsControlChannelSecure
		{
			get
			{
				// Returns false here, so this class reports the control channel as not secure.
				return false;
			}
		}

		/// <summary>
		/// Is the connection currently transferring data ?
		/// </summary>
		[Browsable(false)]
		public override bool IsTransferring
		{
			get
			{
				return base.IsTransferring;
			}
		}

		/// <summary>
		/// If KeepAliveIdle is set then the client will periodically contact the 
		/// server in idle time so that the connection doesn't time out.
		/// </summary>
		[PropertyOrder(10), Category("Connection"), DefaultValue(true), Description("If KeepAliveIdle is set then the client will periodically contact the server in idle time so that the connection doesn't time out.")]
		public bool KeepAliveIdle
		{
			get
			{
				return keepConnectionAliveIdle;
			}
			set
			{
				bool changed = !(KeepAliveIdle == value);
				// The thread is started even when not connected. In that case KeepAliveRun finds
				// IsConnected false, ends at once and clears keepAliveThread, and OnConnected
				// starts it again after the next connect.
				if (value)
				{
					StartKeepAliveThread();
				}
				else
				{
					StopKeepAliveThread();
				}
				keepConnectionAliveIdle = value;
				if (changed)
				{
					OnPropertyChanged("KeepAliveIdle");
				}
			}
		}

		/// <summary>
		/// KeepAlivePeriodSecs is the period (in seconds) at which the client 
		/// contacts the server so that the connection doesn't time out.
		/// </summary>
		[DefaultValue(30), PropertyOrder(12), Category("Connection"), Description("KeepAlivePeriodSecs is the period (in seconds) at which the client contacts the server so that the connection doesn't time out.")]
		public int KeepAlivePeriodSecs
		{
			get
			{
				return keepAliveTime;
			}
			set
			{
				// Zero or negative periods are rejected. Values from 1 to 9 are accepted but
				// logged as a warning.
				if (value <= 0)
				{
					throw new ArgumentException("KeepAlivePeriodSecs must be greater that zero.");
				}
				if (value < KEEP_ALIVE_PERIOD_WARN)
				{
					log.Warn(string.Concat(new object[]{"Values of KeepAlivePeriodSecs less than ", KEEP_ALIVE_PERIOD_WARN, " seconds are not advised."}));
				}
				bool changed = !(KeepAlivePeriodSecs == value);
				keepAliveTime = value;
				if (changed)
				{
					OnPropertyChanged("KeepAlivePeriodSecs");
				}
			}
		}

		/// <summary>
		/// If KeepAliveTransfer is set then the client will periodically contact the 
		/// server during large transfers so that the connection doesn't time out.
		/// </summary>
		[DefaultValue(false), PropertyOrder(11), Category("Connection"), Description("If KeepAliveTransfer is set then the client will periodically contact the server during large transfers so that the connection doesn't time out.")]
		public bool KeepAliveTransfer
		{
			get
			{
				return keepConnectionAliveTransfer;
			}
			set
			{
				bool changed = !(KeepAliveTransfer == value);
				keepConnectionAliveTransfer = value;
				if (!keepConnectionAliveTransfer)
				{
					// A wakeup interval of 0 turns off server contact during transfers.
					ftpClient.ServerWakeupInterval = 0;
				}
				else
				{
					// The period is copied at the moment this is set. A later change to
					// KeepAlivePeriodSecs is not passed to ServerWakeupInterval until
					// KeepAliveTransfer is set again.
					ftpClient.ServerWakeupInterval = KeepAlivePeriodSecs;
				}
				if (changed)
				{
					OnPropertyChanged("KeepAliveTransfer");
				}
			}
		}

		/// <summary>
		/// Number of transfers before "sleeping" during multiple FTP/FTPS data transfers.
		/// </summary>
		/// <remarks>The FTP server may abort multiple transfers to prevent DOS attacks.</remarks>
		[DefaultValue(100), Category("FTP/FTPS"), Description("Number of transfers before \"sleeping\" during multiple FTP/FTPS data transfers.")]
		public virtual int MultiTransferCountBeforeSleep
		{
			get
			{
				return rops.CountBeforeSleep;
			}
			set
			{
				bool changed = !(rops.CountBeforeSleep == value);
				rops.CountBeforeSleep = value;
				if (changed)
				{
					OnPropertyChanged("MultiTransferCountBeforeSleep");
				}
			}
		}

		/// <summary>
		/// Determines whether or not "sleeping" is enabled during multiple FTP/FTPS data transfers.
		/// </summary>
		/// <remarks> Once set FTP/FTPS will "sleep" during multiple data transfers.</remarks>
		[DefaultValue(false), Category("FTP/FTPS"), Description("Determines whether or not \"sleeping\" is enabled during multiple FTP/FTPS data transfers.")]
		public virtual bool MultiTransferSleepEnabled
		{
			get
			{
				return rops.SleepEnabled;
			}
			set
			{
				bool changed = !(rops.SleepEnabled == value);
				rops.SleepEnabled = value;
				if (changed)
				{
					OnPropertyChanged("MultiTransferSleepEnabled");
				}
			}
		}

		/// <summary>
		/// Number of seconds spent "sleeping" during multiple FTP/FTPS data transfers.
		/// </summary>
		[DefaultValue(60), Category("FTP/FTPS"), Description("Number of seconds spent \"sleeping\" during multiple FTP/FTPS data transfers.")]
		public virtual int MultiTransferSleepTime
		{
			get
			{
				return rops.SleepTime;
			}
			set
			{
				bool changed = !(rops.SleepTime == value);
				rops.SleepTime = value;
				if (changed)
				{
					OnPropertyChanged("MultiTransferSleepTime");
				}
			}
		}

		/// <summary>
		/// Password of account on the server.
		/// </summary>
		[DefaultValue(null), PropertyOrder(4), Category("Connection"), Description("Password of account on the server.")]
		public override string Password
		{
			get
			{
				return base.Password;
			}
			set
			{
				base.Password = value;
			}
		}

		/// <summary>
		/// The type of file transfer protocol to use.
		/// </summary>
		[PropertyOrder(0), Category("Connection"), DefaultValue(0), Description("File transfer protocol to use.")]
		public override FileTransferProtocol Protocol
		{
			get
			{
				return ftpType;
			}
			set
			{
				CheckConnection(false);
				bool changed = !(ftpType == value);
				if (value == FileTransferProtocol.HTTP)
				{
					// Swapping ActiveClient also changes what ExActiveClient returns. Later locks,
					// ProxySettings and SocksProxySettings then go to the newly selected client.
					ActiveClient = httpClient;
				}
				else
				{
					ActiveClient = ftpClient;
				}
				// ftpType still holds the old protocol here, because it is only assigned further
				// down. So this branch means "leaving FTP", and the port moves from 21 to 80 only
				// if the user has not changed it from the FTP default. Leaving HTTP with port 80
				// moves it back to 21. Any other port is kept. Assigning ftpType before this test
				// would reverse both branches.
				if ((changed && ftpType.Equals(FileTransferProtocol.FTP)) 
					&& (ServerPort == 21))
				{
					ServerPort = 80;
				}
				else if ((changed && ftpType.Equals(FileTransferProtocol.HTTP))
					&& (ServerPort == 80))
				{
					ServerPort = 21;
				}
				ftpType = value;
				if (changed)
				{
					OnPropertyChanged("Protocol");
				}
			}
		}

		/// <summary>
		/// Settings for HTTP and SOCKS proxies.
		/// </summary>
		/// <remarks>
		/// Use <c>new ProxySettings()</c> instead of <c>null</c> to assign no proxy.
		/// </remarks>
		/// <seealso cref="ProxySettings"/>
		[DefaultValue(null), Category("Connection"), PropertyOrder(9), Description("Settings for HTTP and SOCKS proxies.")]
		public virtual ProxySettings ProxySettings
		{
			get
			{
				return ExActiveClient.ProxySettings;
			}
			set
			{
				// changed is read before assignment because the getter reads back from the active
				// client.
				bool changed = !object.ReferenceEquals(ProxySettings, value);
				ExActiveClient.ProxySettings = value;
				// value must not be null. It is dereferenced here, after it has already been
				// stored on the active client.
				value.PropertyChangeHandler = new PropertyChangedEventHandler(OnProxySettingsChanged);
				if (changed)
				{
					OnPropertyChanged("ProxySettings");
				}
			}
		}

		internal AbstractRecursiveOperations RecursiveOperations
		{
			get
			{
				return rops;
			}
		}

		/// <summary>
		/// The domain-name or IP address of the FTP server.
		/// </summary>
		[DefaultValue(null), Category("Connection"), Description("The domain-name or IP address of the FTP server.")]
		public override string ServerAddress
		{
			get
			{
				return base.ServerAddress;
			}
			set
			{
				// changed is read before the write because the getter reads from the active
				// client.
				bool changed = ServerAddress != value;
				// Both clients get the address so that switching Protocol does not lose it.
				ftpClient.RemoteHost = value;
				httpClient.RemoteHost = value;
				if (changed)
				{
					OnPropertyChanged("ServerAddress");
				}
			}
		}

		/// <summary>
		/// Port on the FTP server to which to connect the control-channel.
		/// </summary>
		/// <remarks>The default FTP control-channel port is 21.</remarks>
		[DefaultValue(21), Category("Connection"), Description("Port on the server to which to connect the control-channel.")]
		public override int ServerPort
		{
			get
			{
				return base.ServerPort;
			}
			set
			{
				bool changed = !(ServerPort == value);
				// Both clients get the port so that switching Protocol keeps the same value.
				ftpClient.ControlPort = value;
				httpClient.ControlPort = value;
				if (changed)
				{
					OnPropertyChanged("ServerPort");
				}
			}
		}


		/// <summary>
		/// Settings for SOCKS V4 and V5 proxies.
		/// </summary>
		/// <remarks>
		/// Use <c>new SocksContext(SocksType.NoSocks)</c> instead of <c>null</c> to assign 
		/// no SOCKS proxy.
		/// </remarks>
		/// <seealso cref="SocksContext"/>
		[Obsolete("Use ProxySettings"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public virtual SocksContext SocksProxySettings
		{
			get
			{
				return ExActiveClient.SocksContext;
			}
			set
			{
				ExActiveClient.SocksContext = value;
			}
		}


		/// <summary>
		/// The size of the buffers used in writing to and reading from the data sockets.
		/// </summary>
		/// <remarks>
		/// Default size is 4096.
		/// </remarks>
		[DefaultValue(4096), Category("Transfer"), Description("The size of the buffers used in writing to and reading from the data sockets.")]
		public override int TransferBufferSize
		{
			get
			{
				return base.TransferBufferSize;
			}
			set
			{
				bool changed = !(TransferBufferSize == value);
				// The buffer size is copied to both clients, independent of which one is active.
				ftpClient.TransferBufferSize = value;
				httpClient.TransferBufferSize = value;
				if (changed)
				{
					OnPropertyChanged("TransferBufferSize");
				}
			}
		}

		/// <summary>
		/// The number of bytes transferred between each notification of the <see cref="BytesTransferred"/> event.
		/// </summary>
		/// <remarks>Default is 4096.</remarks>
		[DefaultValue((long) 4096), Category("Transfer"), Description("The number of bytes transferred between each notification of the BytesTransferred event.")]
		public override long TransferNotifyInterval
		{
			get
			{
				return base.TransferNotifyInterval;
			}
			set
			{
				bool changed = !(TransferNotifyInterval == value);
				// The notify interval is copied to both clients, independent of which one is
				// active.
				ftpClient.TransferNotifyInterval = value;
				httpClient.TransferNotifyInterval = value;
				if (changed)
				{
					OnPropertyChanged("TransferNotifyInterval");
				}
			}
		}
	}
}
