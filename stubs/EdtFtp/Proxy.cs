// Stand-in for edtFTPnet's proxy settings (IxtaVik.Proxy) and SOCKS context (IxtaVik.Util.Socks): plain holders of
// what the callers set. The transfers go through FluentFTP without a proxy; the edtFTPnet proxy/SOCKS connectors
// belong to the socket layer, which is left out (see build/parts/030_IxtaVik.props).
using System.ComponentModel;
using System.Net;

namespace IxtaVik.Proxy
{
	public enum ProxyType
	{
		NoProxy,
		Http,
		Socks4,
		Socks4A,
		Socks5,
		// Namen des Update-Managers (022 TzFtpUpdateFileProvider)
		CONNECT = Http,
		NONE = NoProxy,
		// Namen der Update-Anzeige (026 FtpFileProvider)
		PROXY_HTTP_CONNECT = Http,
		PROXY_NONE = NoProxy
	}

	public class ProxySettings
	{
		private ProxyType proxyType = ProxyType.NoProxy;
		private string proxyAddress;
		private int proxyPort;

		public PropertyChangedEventHandler PropertyChangeHandler { get; set; }

		public ProxyType ProxyType
		{
			get { return proxyType; }
			set { proxyType = value; Changed("ProxyType"); }
		}

		public string ProxyAddress
		{
			get { return proxyAddress; }
			set { proxyAddress = value; Changed("ProxyAddress"); }
		}

		public int ProxyPort
		{
			get { return proxyPort; }
			set { proxyPort = value; Changed("ProxyPort"); }
		}

		public string UserName { get; set; }

		public string Password { get; set; }

		private void Changed(string name)
		{
			PropertyChangeHandler?.Invoke(this, new PropertyChangedEventArgs(name));
		}
	}
}

namespace IxtaVik.Util.Socks
{
	public class SocksContext
	{
		public IPAddress ProxyAddress { get; set; }

		public int ProxyPort { get; set; }
	}
}
