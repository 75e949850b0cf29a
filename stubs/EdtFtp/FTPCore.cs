// Stand-in for the edtFTPnet core types that the 030 IxtaVik.Ftp files and HttpClient.cs use: exceptions,
// transfer enums, the file filter, the event handlers and their arguments, PropertyOrder, HostNameResolver.
using System;
using System.IO;
using System.Net;

namespace IxtaVik.Ftp
{
	public class FTPException : Exception
	{
		public FTPException(string message) : base(message)
		{
		}

		public FTPException(string message, Exception inner) : base(message, inner)
		{
		}
	}

	public class FTPTransferCancelledException : FTPException
	{
		public FTPTransferCancelledException(string message) : base(message)
		{
		}
	}

	public enum FTPTransferType
	{
		ASCII = 1,
		BINARY = 2
	}

	public enum FTPConnectMode
	{
		ACTIVE = 1,
		PASV = 2
	}

	public enum FileTransferProtocol
	{
		FTP = 0,
		HTTP = 1
	}

	/// <summary>Accepts or rejects a file in multiple-file operations.</summary>
	public delegate bool FileFilter(FTPFile file);

	public delegate void FTPMessageHandler(object sender, FTPMessageEventArgs e);

	public delegate void FTPErrorEventHandler(object sender, FTPErrorEventArgs e);

	public delegate void BytesTransferredHandler(object sender, BytesTransferredEventArgs e);

	public delegate void TransferHandler(object sender, TransferEventArgs e);

	public delegate void ParseHtmlLinkHandler(object sender, ParseHtmlLinkEventArgs e);

	public delegate void FTPSyncEventHandler(object sender, FTPSyncEventArgs e);

	public delegate void FTPSyncFileEventHandler(object sender, FTPSyncFileEventArgs e);

	public class FTPMessageEventArgs : EventArgs
	{
		public FTPMessageEventArgs(string message)
		{
			Message = message;
		}

		public string Message { get; }
	}

	public class FTPErrorEventArgs : EventArgs
	{
		public FTPErrorEventArgs(Exception ex)
		{
			Exception = ex;
		}

		public Exception Exception { get; }
	}

	public class BytesTransferredEventArgs : EventArgs
	{
		public BytesTransferredEventArgs(string remoteFile, long byteCount, long resumeOffset)
		{
			RemoteFile = remoteFile;
			ByteCount = byteCount;
			ResumeOffset = resumeOffset;
		}

		public string RemoteFile { get; }

		public long ByteCount { get; }

		public long ResumeOffset { get; }
	}

	public class TransferEventArgs : EventArgs
	{
		public TransferEventArgs(string localPath, string remoteFile, TransferDirection direction, FTPTransferType transferType)
		{
			LocalFilePath = localPath;
			RemoteFile = remoteFile;
			Direction = direction;
			TransferType = transferType;
		}

		public TransferEventArgs(Stream stream, string remoteFile, TransferDirection direction, FTPTransferType transferType)
			: this((string) null, remoteFile, direction, transferType)
		{
			Stream = stream;
		}

		/// <summary>Local file; a TransferStarted handler may change it.</summary>
		public string LocalFilePath { get; set; }

		public Stream Stream { get; }

		public string RemoteFile { get; }

		public TransferDirection Direction { get; }

		public FTPTransferType TransferType { get; }
	}

	public class ParseHtmlLinkEventArgs : EventArgs
	{
		public ParseHtmlLinkEventArgs(FTPFile file, string url, string name)
		{
			File = file;
			Url = url;
			Name = name;
		}

		public FTPFile File { get; }

		public string Url { get; }

		public string Name { get; }
	}

	/// <summary>Order of a property in the property grid.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class PropertyOrderAttribute : Attribute
	{
		public PropertyOrderAttribute(int order)
		{
			Order = order;
		}

		public int Order { get; }
	}

	public static class HostNameResolver
	{
		/// <summary>Returns the IP address of a host name or of an address in text form.</summary>
		public static IPAddress GetAddress(string hostName)
		{
			IPAddress address;
			if (IPAddress.TryParse(hostName, out address))
			{
				return address;
			}
			foreach (IPAddress a in Dns.GetHostAddresses(hostName))
			{
				if (a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
				{
					return a;
				}
			}
			throw new FTPException("Cannot resolve host " + hostName);
		}
	}
}
