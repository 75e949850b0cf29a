// Stand-in for edtFTPnet's FTPConnection, the component that ExFTPConnection extends: connection settings,
// connect/login/close, the server and local working directories, and the single-file operations, all handed on to
// the active client (FTPClient over FluentFTP, or HttpClient); only the members that ExFTPConnection,
// ConnRecursiveOperations and FTPSynchronizer use.
using System;
using System.ComponentModel;
using System.IO;
using System.Text;

namespace IxtaVik.Ftp
{
	public class FTPConnection : Component
	{
		protected internal FTPClient ftpClient;
		protected string localDir;
		protected bool isTransferringData;
		private IFileTransferClient activeClient;
		private string serverDir;

		/// <summary>Occurs every TransferNotifyInterval bytes during a transfer.</summary>
		public event BytesTransferredHandler BytesTransferred;

		/// <summary>Occurs when a property has changed.</summary>
		public event PropertyChangedEventHandler PropertyChanged;

		public FTPConnection(FTPClient ftpClient)
		{
			this.ftpClient = ftpClient;
			activeClient = ftpClient;
			ftpClient.BytesTransferred += ftpClient_BytesTransferred;
		}

		protected internal IFileTransferClient ActiveClient
		{
			get { return activeClient; }
			set { activeClient = value; }
		}

		/// <summary>Log in automatically on Connect.</summary>
		public bool AutoLogin { get; set; } = true;

		public string UserName
		{
			get { return ActiveClient.UserName; }
			set { ftpClient.UserName = value; ActiveClient.UserName = value; }
		}

		public virtual string Password
		{
			get { return ActiveClient.Password; }
			set { ftpClient.Password = value; ActiveClient.Password = value; }
		}

		public virtual FileTransferProtocol Protocol { get; set; }

		public virtual string ServerAddress
		{
			get { return ActiveClient.RemoteHost; }
			set { ActiveClient.RemoteHost = value; }
		}

		public virtual int ServerPort
		{
			get { return ActiveClient.ControlPort; }
			set { ActiveClient.ControlPort = value; }
		}

		public virtual Encoding CommandEncoding
		{
			get { return ftpClient.ControlEncoding; }
			set { ftpClient.ControlEncoding = value; }
		}

		public virtual Encoding DataEncoding
		{
			get { return ActiveClient.DataEncoding; }
			set { ActiveClient.DataEncoding = value; }
		}

		public virtual bool DeleteOnFailure
		{
			get { return ActiveClient.DeleteOnFailure; }
			set { ActiveClient.DeleteOnFailure = value; }
		}

		public virtual int TransferBufferSize
		{
			get { return ActiveClient.TransferBufferSize; }
			set { ActiveClient.TransferBufferSize = value; }
		}

		public virtual long TransferNotifyInterval
		{
			get { return ActiveClient.TransferNotifyInterval; }
			set { ActiveClient.TransferNotifyInterval = value; }
		}

		public FTPTransferType TransferType
		{
			get { return ActiveClient.TransferType; }
			set { ActiveClient.TransferType = value; }
		}

		public bool IsConnected
		{
			get { return ActiveClient.IsConnected; }
		}

		public virtual bool IsTransferring
		{
			get { return isTransferringData; }
		}

		/// <summary>Whether the times of the server's listings include seconds (machine listings, MLST/MLSD).</summary>
		public bool TimeIncludesSeconds
		{
			get { return ActiveClient == ftpClient && IsConnected && ftpClient.control.client.HasFeature(FluentFTP.FtpCapability.MLST); }
		}

		public bool LastTransferCancelled
		{
			get { return ActiveClient == ftpClient && ftpClient.LastTransferCancelled; }
		}

		/// <summary>The local working directory; relative local paths are taken from here.</summary>
		public string LocalDirectory
		{
			get { return localDir ?? Directory.GetCurrentDirectory(); }
			set { localDir = value; OnPropertyChanged("LocalDirectory"); }
		}

		/// <summary>The server working directory; setting it while connected changes directory (FTPException if it does not exist).</summary>
		public string ServerDirectory
		{
			get { return IsConnected ? ActiveClient.Pwd() : serverDir; }
			set
			{
				if (IsConnected)
				{
					ActiveClient.ChDir(value);
				}
				serverDir = value;
			}
		}

		protected void CheckConnection(bool shouldBeConnected)
		{
			if (shouldBeConnected != IsConnected)
			{
				throw new FTPException(shouldBeConnected ? "The connection has not been opened." : "The connection is already open.");
			}
		}

		public virtual void Connect()
		{
			CheckConnection(false);
			ActiveClient.Connect();
			bool loggedIn = !AutoLogin || PerformAutoLogin();
			if (loggedIn && !string.IsNullOrEmpty(serverDir))
			{
				ActiveClient.ChDir(serverDir);
			}
			OnConnected(loggedIn);
		}

		protected virtual bool PerformAutoLogin()
		{
			OnLoggingIn(UserName, Password, false);
			ftpClient.Login(UserName, Password);
			OnLoggedIn(UserName, Password, true);
			return true;
		}

		protected void OnLoggingIn(string userName, string password, bool hasLoggedIn)
		{
		}

		protected void OnLoggedIn(string userName, string password, bool hasLoggedIn)
		{
		}

		protected virtual void OnConnected(bool hasConnected)
		{
			if (!hasConnected)
			{
				Close(true);
			}
		}

		protected virtual void OnClosing()
		{
		}

		public void Close()
		{
			Close(false);
		}

		public void Close(bool abruptClose)
		{
			OnClosing();
			try
			{
				ActiveClient.Quit();
			}
			catch (Exception)
			{
				if (!abruptClose)
				{
					throw;
				}
			}
		}

		public virtual void CancelTransfer()
		{
			ActiveClient.CancelTransfer();
		}

		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		protected bool OnDeletingDirectory(string directory)
		{
			return true;
		}

		protected void OnDeletedDirectory(string directory, bool cancelled, Exception ex)
		{
		}

		protected internal void ftpClient_BytesTransferred(object sender, BytesTransferredEventArgs e)
		{
			BytesTransferred?.Invoke(this, e);
		}

		/// <summary>Resolves a local path against a directory (absolute paths stay as they are).</summary>
		protected string RelativePathToAbsolute(string absolutePath, string relativePath)
		{
			return Path.IsPathRooted(relativePath) ? relativePath : Path.Combine(absolutePath, relativePath);
		}

		public void ChangeWorkingDirectory(string directory)
		{
			ActiveClient.ChDir(directory);
		}

		public void ChangeWorkingDirectoryUp()
		{
			ActiveClient.CdUp();
		}

		public string[] GetFiles()
		{
			return ActiveClient.Dir();
		}

		public FTPFile[] GetFileInfos(string directory)
		{
			return ActiveClient.DirDetails(directory);
		}

		public void CreateDirectory(string directory)
		{
			ActiveClient.MkDir(directory);
		}

		public void DeleteDirectory(string directory)
		{
			ActiveClient.RmDir(directory);
		}

		public void DeleteFile(string remoteFile)
		{
			ActiveClient.Delete(remoteFile);
		}

		public void DownloadFile(string localPath, string remoteFile)
		{
			isTransferringData = true;
			try
			{
				ActiveClient.Get(RelativePathToAbsolute(LocalDirectory, localPath), remoteFile);
			}
			finally
			{
				isTransferringData = false;
			}
		}

		public void UploadFile(string localPath, string remoteFile)
		{
			isTransferringData = true;
			try
			{
				ActiveClient.Put(RelativePathToAbsolute(LocalDirectory, localPath), remoteFile);
			}
			finally
			{
				isTransferringData = false;
			}
		}
	}
}
