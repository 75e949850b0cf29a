// Stand-in for edtFTPnet's FTPClient and FTPControlSocket: the FTP client that ExFTPClient extends, with the
// members that ExFTPClient, FTPConnection and ExFTPConnection call. The control and data connections are
// handed on to FluentFTP (served package); edtFTPnet's own socket layer is not built.
using System;
using System.Collections.Generic;
using System.Text;
using FluentFTP;

namespace IxtaVik.Ftp
{
	/// <summary>The control channel: one FluentFTP client, connected at login.</summary>
	public class FTPControlSocket
	{
		internal readonly FtpClient client;

		/// <summary>Raised when a command fails on the control channel.</summary>
		public event FTPErrorEventHandler CommandError;

		public FTPControlSocket(string remoteHost, int controlPort, int timeout, Encoding encoding)
		{
			client = new FtpClient(remoteHost) { Port = controlPort };
			if (timeout > 0)
			{
				client.Config.ConnectTimeout = timeout;
				client.Config.ReadTimeout = timeout;
				client.Config.DataConnectionConnectTimeout = timeout;
				client.Config.DataConnectionReadTimeout = timeout;
			}
			if (encoding != null)
			{
				client.Encoding = encoding;
			}
		}

		internal T Run<T>(Func<T> command)
		{
			try
			{
				return command();
			}
			catch (Exception ex)
			{
				FTPException fex = ex as FTPException ?? new FTPException(ex.Message, ex);
				CommandError?.Invoke(this, new FTPErrorEventArgs(fex));
				throw fex;
			}
		}
	}

	public class FTPClient : IFileTransferClient
	{
		protected string remoteHost;
		protected int controlPort = 21;
		protected int timeout;
		protected internal FTPControlSocket control;
		private FTPTransferType transferType = FTPTransferType.ASCII;
		private volatile bool cancelTransfer;

		/// <summary>Raised for every reply of the server.</summary>
		public event FTPMessageHandler ReplyReceived;

		/// <summary>Raised while bytes are transferred, every TransferNotifyInterval bytes.</summary>
		public event BytesTransferredHandler BytesTransferred;

		public string RemoteHost
		{
			get { return remoteHost; }
			set { CheckConnection(false); remoteHost = value; }
		}

		public int ControlPort
		{
			get { return controlPort; }
			set { CheckConnection(false); controlPort = value; }
		}

		public int Timeout
		{
			get { return timeout; }
			set { timeout = value; }
		}

		public string UserName { get; set; }

		public string Password { get; set; }

		public Encoding ControlEncoding { get; set; }

		public Encoding DataEncoding { get; set; }

		public bool DeleteOnFailure { get; set; } = true;

		public int TransferBufferSize { get; set; } = 4096;

		public long TransferNotifyInterval { get; set; } = 4096;

		/// <summary>Seconds between NOOPs during long transfers (0 = off).</summary>
		public int ServerWakeupInterval { get; set; }

		public FTPConnectMode ConnectMode { get; set; } = FTPConnectMode.PASV;

		public FTPTransferType TransferType
		{
			get { return transferType; }
			set { transferType = value; }
		}

		public bool IsConnected
		{
			get { return control != null && control.client.IsConnected; }
		}

		/// <summary>Whether the last transfer was cancelled by CancelTransfer.</summary>
		public bool LastTransferCancelled { get; private set; }

		/// <summary>Throws if the connection state is not the expected one.</summary>
		protected void CheckConnection(bool shouldBeConnected)
		{
			if (shouldBeConnected && !IsConnected)
			{
				throw new FTPException("The FTP client has not yet connected to the server.");
			}
			if (!shouldBeConnected && IsConnected)
			{
				throw new FTPException("The FTP client has already been connected to the server.");
			}
		}

		public virtual void Connect()
		{
			CheckConnection(false);
			if (remoteHost == null)
			{
				throw new FTPException("RemoteHost not set.");
			}
			Initialize(new FTPControlSocket(remoteHost, controlPort, timeout, ControlEncoding));
		}

		/// <summary>Takes over the control channel.</summary>
		protected void Initialize(FTPControlSocket sock)
		{
			control = sock;
			control.client.Config.DataConnectionType = ConnectMode == FTPConnectMode.ACTIVE
				? FtpDataConnectionType.PORT : FtpDataConnectionType.PASV;
			control.client.Config.NoopInterval = ServerWakeupInterval * 1000;
		}

		/// <summary>Logs in; FluentFTP opens the connection here, with the credentials.</summary>
		public virtual void Login(string user, string password)
		{
			UserName = user;
			Password = password;
			control.client.Credentials = new System.Net.NetworkCredential(user, password);
			control.Run(() => { control.client.Connect(); return 0; });
			Reply("230 " + user + " logged in");
		}

		private void Reply(string message)
		{
			ReplyReceived?.Invoke(this, new FTPMessageEventArgs(message));
		}

		private FtpClient Client
		{
			get
			{
				if (control == null || !control.client.IsConnected)
				{
					throw new FTPException("The FTP client has not yet connected to the server.");
				}
				return control.client;
			}
		}

		public string Pwd()
		{
			FtpClient c = Client;
			string dir = control.Run(() => c.GetWorkingDirectory());
			Reply("257 \"" + dir + "\"");
			return dir;
		}

		public void ChDir(string dir)
		{
			FtpClient c = Client;
			control.Run(() => { c.SetWorkingDirectory(dir); return 0; });
			Reply("250 CWD " + dir);
		}

		public void CdUp()
		{
			ChDir("..");
		}

		public string[] Dir()
		{
			FtpClient c = Client;
			return control.Run(() => c.GetNameListing());
		}

		public FTPFile[] DirDetails()
		{
			return DirDetails(null);
		}

		public FTPFile[] DirDetails(string dirname)
		{
			FtpClient c = Client;
			FtpListItem[] items = control.Run(() => string.IsNullOrEmpty(dirname) ? c.GetListing() : c.GetListing(dirname));
			List<FTPFile> files = new List<FTPFile>();
			foreach (FtpListItem item in items)
			{
				if (item.Type == FtpObjectType.Link)
				{
					continue;
				}
				files.Add(new FTPFile(item.FullName, item.Size, item.Type == FtpObjectType.Directory, item.Modified));
			}
			return files.ToArray();
		}

		public void MkDir(string dir)
		{
			FtpClient c = Client;
			control.Run(() => c.CreateDirectory(dir, false));
		}

		public void RmDir(string dir)
		{
			FtpClient c = Client;
			control.Run(() => { c.DeleteDirectory(dir); return 0; });
		}

		public void Delete(string remoteFile)
		{
			FtpClient c = Client;
			control.Run(() => { c.DeleteFile(remoteFile); return 0; });
		}

		public DateTime ModTime(string remoteFile)
		{
			FtpClient c = Client;
			return control.Run(() => c.GetModifiedTime(remoteFile));
		}

		public long Size(string remoteFile)
		{
			FtpClient c = Client;
			return control.Run(() => c.GetFileSize(remoteFile));
		}

		public void Get(string localPath, string remoteFile)
		{
			FtpClient c = Client;
			c.Config.DownloadDataType = DataType();
			Transfer(remoteFile, localPath, true,
				progress => c.DownloadFile(localPath, remoteFile, FtpLocalExists.Overwrite, FtpVerify.None, progress) == FtpStatus.Success);
		}

		public void Put(string localPath, string remoteFile)
		{
			FtpClient c = Client;
			c.Config.UploadDataType = DataType();
			Transfer(remoteFile, localPath, false,
				progress => c.UploadFile(localPath, remoteFile, FtpRemoteExists.Overwrite, false, FtpVerify.None, progress) == FtpStatus.Success);
		}

		private FtpDataType DataType()
		{
			return transferType == FTPTransferType.ASCII ? FtpDataType.ASCII : FtpDataType.Binary;
		}

		private void Transfer(string remoteFile, string localPath, bool download, Func<Action<FtpProgress>, bool> transfer)
		{
			cancelTransfer = false;
			LastTransferCancelled = false;
			long notified = 0;
			Action<FtpProgress> progress = p =>
			{
				if (cancelTransfer)
				{
					throw new FTPTransferCancelledException("Transfer cancelled.");
				}
				if (BytesTransferred != null && p.TransferredBytes - notified >= TransferNotifyInterval)
				{
					notified = p.TransferredBytes;
					BytesTransferred(this, new BytesTransferredEventArgs(remoteFile, p.TransferredBytes, 0L));
				}
			};
			try
			{
				if (!control.Run(() => transfer(progress)))
				{
					throw new FTPException("Transfer of '" + remoteFile + "' failed.");
				}
				Reply("226 Transfer complete");
			}
			catch (FTPException ex) when (cancelTransfer || ex.InnerException is FTPTransferCancelledException)
			{
				LastTransferCancelled = true;
				if (download && DeleteOnFailure && System.IO.File.Exists(localPath))
				{
					System.IO.File.Delete(localPath);
				}
			}
			catch (FTPException)
			{
				if (download && DeleteOnFailure && System.IO.File.Exists(localPath))
				{
					System.IO.File.Delete(localPath);
				}
				throw;
			}
		}

		// Older edtFTPnet calls of the update providers (022 TzFtpUpdateFileProvider): User/Password log in
		// (Password in ExFTPClient), Get/Put with byte arrays go through a temporary file.
		public System.Globalization.CultureInfo ParsingCulture { get; set; }

		public bool Connected
		{
			get { return IsConnected; }
		}

		public void User(string user)
		{
			UserName = user;
		}

		public byte[] Get(string remoteFile)
		{
			string localPath = System.IO.Path.GetTempFileName();
			try
			{
				Get(localPath, remoteFile);
				return System.IO.File.ReadAllBytes(localPath);
			}
			finally
			{
				System.IO.File.Delete(localPath);
			}
		}

		public void Put(byte[] bytes, string remoteFile)
		{
			string localPath = System.IO.Path.GetTempFileName();
			try
			{
				System.IO.File.WriteAllBytes(localPath, bytes);
				Put(localPath, remoteFile);
			}
			finally
			{
				System.IO.File.Delete(localPath);
			}
		}

		public void CancelTransfer()
		{
			cancelTransfer = true;
		}

		public void Quit()
		{
			if (control != null)
			{
				FtpClient c = control.client;
				control.Run(() => { c.Disconnect(); return 0; });
				c.Dispose();
				control = null;
			}
		}
	}
}
