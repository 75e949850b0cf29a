using System.Net.Sockets;
using IxtaVik.Proxy;
using IxtaVik.Util.Debug;
using IxtaVik.Util.Socks;

namespace IxtaVik.Ftp
{
	/// <summary>
	/// Extended active data-socket for usage with proxies.
	/// </summary>
	internal class ExFTPActiveDataSocket : FTPActiveDataSocket
    {
        private ProxyConnector proxyConnector;
        private Logger log;

        /// <summary>
        /// Constructor for an active data-socket.
        /// </summary>
        /// <param name="proxyConnector">The proxy-connector that will handle the connection-process to the remote host. Can be null.</param>
        /// <param name="sock">The generated active data-socket.</param>
        internal ExFTPActiveDataSocket(ProxyConnector proxyConnector, BaseSocket sock)
            : base(sock)
        {
            log = Logger.GetLogger("ExFTPActiveDataSocket");
            this.proxyConnector = proxyConnector;
            if (log.DebugEnabled)
            {
                log.Debug(string.Format("Created active data-socket: ProxyConnector={0}", proxyConnector));
            }
        }

        internal override void AcceptConnection()
        {
            if (this.acceptedSock == null)
            {
                if (proxyConnector == null)
                {
                    log.Debug("Awaiting a direct connection on active data-channel.");
                    this.acceptedSock = this.sock.Accept(timeout);
                    log.Debug("Direct connection on active data-channel established.");
                    SetSocketTimeout(acceptedSock, timeout);
                }
                else
                {
                    log.Debug("Awaiting a connection via SOCKS server on active data-channel.");
                    proxyConnector.Accept(this.sock);
                    log.Debug("Connection via SOCKS server on active data-channel established.");
                    this.acceptedSock = this.sock;
                }
            }
        }
    }
}
