// Stand-in for edtFTPnet's IFileTransferClient/IExFileTransferClient: the members that FTPConnection,
// ExFTPConnection and the recursive operations call on the active client (FTP: ExFTPClient, HTTP: HttpClient).
using System.Text;

namespace IxtaVik.Ftp
{
	public interface IFileTransferClient
	{
		string RemoteHost { get; set; }

		int ControlPort { get; set; }

		string UserName { get; set; }

		string Password { get; set; }

		bool IsConnected { get; }

		Encoding DataEncoding { get; set; }

		bool DeleteOnFailure { get; set; }

		int TransferBufferSize { get; set; }

		long TransferNotifyInterval { get; set; }

		FTPTransferType TransferType { get; set; }

		void Connect();

		void Quit();

		void CancelTransfer();

		string Pwd();

		void ChDir(string dir);

		void CdUp();

		string[] Dir();

		FTPFile[] DirDetails(string dirname);

		void MkDir(string dir);

		void RmDir(string dir);

		void Delete(string remoteFile);

		void Get(string localPath, string remoteFile);

		void Put(string localPath, string remoteFile);
	}

	public interface IExFileTransferClient : IFileTransferClient
	{
		IxtaVik.Proxy.ProxySettings ProxySettings { get; set; }

		IxtaVik.Util.Socks.SocksContext SocksContext { get; set; }
	}
}
