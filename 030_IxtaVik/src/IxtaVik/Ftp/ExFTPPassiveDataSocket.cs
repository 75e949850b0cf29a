using IxtaVik.Proxy;
using IxtaVik.Util.Debug;

namespace IxtaVik.Ftp
{
	/// <summary>
	/// Extension of the FTPPassiveDataSocket class to support additional
	/// exceptional features needed by ExFTP.
	/// </summary>
	internal class ExFTPPassiveDataSocket : FTPPassiveDataSocket
	{
		private Logger log = Logger.GetLogger("ExFTPPassiveDataSocket");

		protected ProxyConnector	proxyConnector;

		internal ExFTPPassiveDataSocket( ProxyConnector proxyConnector, BaseSocket sock )
			: base( sock )
		{
			this.proxyConnector = proxyConnector;

			if (log.DebugEnabled)
			{
				log.Debug("Created passive data-socket: ProxyConnector={0}", proxyConnector);
			}
		}
	}
}
