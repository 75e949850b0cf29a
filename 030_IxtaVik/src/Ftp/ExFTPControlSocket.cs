/*
 * Opens an FTP control connection and its data connections, either directly or through a SOCKS or
 * HTTP proxy. Initialize picks a proxy connector and stores the proxy endpoint, and every later
 * connect reads those two fields. ConnectSocket either connects straight to the server or connects
 * to the proxy and asks it to reach the server, and passive data sockets reuse that path. Active
 * data sockets either listen locally or ask a SOCKS proxy to listen, and HTTP proxies are refused
 * for active mode.
 */
using System;
using System.Net;
using System.Text;
using System.Net.Sockets;
using IxtaVik.Util.Debug;
using IxtaVik.Proxy;
using IxtaVik.Util.Socks;

namespace IxtaVik.Ftp
{
	/// <summary>
	/// FTP control socket that can connect directly or through a SOCKS or HTTP proxy.
	/// </summary>
	internal class ExFTPControlSocket : FTPControlSocket
	{
		private Logger	log;
		/// <summary>
		/// A null connector means direct connections; both fields stay null unless Initialize finds
		/// a proxy.
		/// </summary>
		protected	ProxyConnector	proxyConnector;
		protected	IPEndPoint		proxyEndPoint;

		
		protected ExFTPControlSocket() : base()
		{
			log	= Logger.GetLogger("ExFTPControlSocket");
			proxyConnector	= null;
			proxyEndPoint	= null;
		}

		internal ExFTPControlSocket(SocksContext socksContext,
			ProxySettings proxySettings,
			IPAddress remoteHost,
			int controlPort,
			int timeout,
			Encoding encoding) : base()
		{
			log	= Logger.GetLogger("ExFTPControlSocket");
			proxyConnector	= null;
			proxyEndPoint	= null;
			Initialize(new StandardSocket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp), socksContext, proxySettings, remoteHost, controlPort, timeout, encoding);
		}

		/// <summary>
		/// With a proxy, the TCP connect to the proxy must come first, because
		/// proxyConnector.Connect sends its request naming the real target over that already open
		/// socket.
		/// </summary>
		internal override void ConnectSocket(BaseSocket socket, IPAddress address, int port)
		{
			if (null == proxyConnector)
			{
				if (log.DebugEnabled)
				{
					log.Debug("Connecting directly to ftp-server " + address + ":" + port);
				}
				socket.Connect(new IPEndPoint(address, port));
			}
			else
			{
				// Connect to proxy
				if (log.DebugEnabled)
				{
					log.Debug("Connecting to proxy " + proxyEndPoint.Address + ":" + proxyEndPoint.Port);
				}
				socket.Connect(proxyEndPoint);
				// Send proxy connect request
				if (log.DebugEnabled)
				{
					log.Debug("Sending proxy connect request " + address + ":" + port);
				}
				proxyConnector.Connect(socket, address, port);
			}
		}

		protected void InitActiveDataSocket(int port, BaseSocket sock)
		{
			try
			{
				if (null == proxyConnector)
				{
					if (log.DebugEnabled)
					{
						log.Debug("Binding " + ((IPEndPoint) controlSock.LocalEndPoint).Address?.ToString());
					}
					// Binds to the same local address the control socket uses, so the address
					// reported to the server is one it already reaches this host on.
					IPEndPoint localEP = new IPEndPoint(((IPEndPoint) controlSock.LocalEndPoint).Address, port);
					sock.Bind(localEP);
					sock.Listen(5);
					// Reads LocalEndPoint back after Bind, so an OS-chosen port (when port is 0)
					// is the one reported.
					SetDataPort((IPEndPoint) sock.LocalEndPoint);
				}
				else
				{
					if (proxyConnector.ProxySettings.ProxyType == ProxyType.Http)
					{
						throw new FTPException("HTTP proxy will not work for active (PORT) mode. Switch to passive (PASV) mode");
					}
					else
					{
						// The timeout is set before the proxy connect, so that connect and the
						// listen request are bounded by it.
						SetSocketTimeout(sock, this.timeout);

						
						//	Connect to proxy server.
						log.Debug("Connecting to proxy");
						sock.Connect(proxyEndPoint);

						//	Wait for incommming connections
						if (log.DebugEnabled)
						{
							log.Debug("Requesting proxy to listen to connections from "+remoteHost?.ToString());
						}
						proxyConnector.Listen( sock, remoteHost);

						//	get local endpoint to pass to ftp-server
						SetDataPort(((SocksConnector)proxyConnector).BindingEndPoint);
					}
				}
			}
			catch (Exception ex)
			{
				// The socket is closed before rethrowing, so a failed setup leaves no open socket
				// and the caller sees the original exception.
				log.Error("Failed to create listening socket", ex);
				sock.Close();
				throw;
			}
		}

		protected void Initialize(BaseSocket socket,
			SocksContext socksContext, 
			ProxySettings proxySettings, 
			IPAddress remoteHost,
			int controlPort,
			int timeout,
			Encoding encoding)
		{
			// A SOCKS context takes precedence over proxySettings, and settings of type NoProxy
			// leave both proxy fields null.
			if (null != socksContext)
			{
				proxyConnector	= ProxyConnectorFactory.CreateProxyConnector(socksContext);
				proxyEndPoint	= new IPEndPoint(socksContext.ProxyAddress, socksContext.ProxyPort);
				proxyConnector.ProxyEndPoint	= proxyEndPoint;
			}
			else if (null != proxySettings && proxySettings.ProxyType != ProxyType.NoProxy)
			{
				proxyConnector	= ProxyConnectorFactory.CreateProxyConnector(proxySettings);
				// The proxy host name is resolved once here, and this endpoint is reused for every
				// later connection.
				proxyEndPoint	= new IPEndPoint(HostNameResolver.GetAddress(proxySettings.ProxyAddress), proxySettings.ProxyPort);
				proxyConnector.ProxyEndPoint	= proxyEndPoint;
			}
			Initialize(socket, remoteHost, controlPort, timeout, encoding);
			if (log.DebugEnabled)
			{
				log.Debug(string.Format("Created control-socket: SocksContext={0}, ProxySettings={1}, RemoteHost={2}, controlPort={3}, timeout={4}", socksContext, proxySettings, remoteHost, controlPort, timeout));
			}
		}

		protected void InitPassiveDataSocket(string ipAddress, int port, BaseSocket sock)
		{
			try
			{
				SetSocketTimeout(sock, timeout);
				// Passive data connections go through ConnectSocket, so they use the proxy exactly
				// as the control connection does.
				ConnectSocket(sock, IPAddress.Parse(ipAddress), port);
			}
			catch (Exception ex)
			{
				log.Error("Failed to create connecting socket", ex);
				sock.Close();
				throw;
			}
		}

		internal override FTPDataSocket NewActiveDataSocket(int port)
		{
			log.Debug("NewActiveDataSocket(" + port + ")");
			BaseSocket sock = new StandardSocket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			InitActiveDataSocket(port, sock);
			// The connector, which may be null, is handed to the data socket together with the
			// prepared socket.
			return new ExFTPActiveDataSocket(proxyConnector, sock);
		}

		internal override FTPDataSocket NewPassiveDataSocket(string ipAddress, int port)
		{
			log.Debug("NewPassiveDataSocket(" + ipAddress + "," + port + ")");
			BaseSocket sock = new StandardSocket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			InitPassiveDataSocket(ipAddress, port, sock);
			return new ExFTPPassiveDataSocket(proxyConnector, sock);
		}
	}
}
