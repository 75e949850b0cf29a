using System.Security.Authentication;
using EasyNetQ;

namespace BizBusMessagingAPI.Configuration
{
    /// <summary>
    /// Verbindung zum RabbitMQ-Broker des BizBus
    /// </summary>
    public interface IConnectionSettings
    {
        string Host { get; set; }
        int Port { get; set; }
        string VirtualHost { get; set; }
        string UserName { get; set; }
        string Password { get; set; }
        // 0: Vorgabe von EasyNetQ
        ushort PrefetchCount { get; set; }
        ushort Timeout { get; set; }
        ushort RequestedHeartbeat { get; set; }
        bool PublisherConfirms { get; set; }
        bool UseTls { get; set; }
        string ServerName { get; set; }
        SslProtocols SslVersion { get; set; }
    }

    public class ConnectionSettings : IConnectionSettings
    {
        public string Host { get; set; } = "localhost";
        public int Port { get; set; } = 5672;
        public string VirtualHost { get; set; } = "/";
        public string UserName { get; set; } = "guest";
        public string Password { get; set; } = "guest";
        public ushort PrefetchCount { get; set; }
        public ushort Timeout { get; set; }
        public ushort RequestedHeartbeat { get; set; }
        public bool PublisherConfirms { get; set; }
        public bool UseTls { get; set; }
        public string ServerName { get; set; }
        public SslProtocols SslVersion { get; set; }

        /// <summary>
        /// Überträgt die Einstellungen in die Verbindung von EasyNetQ
        /// </summary>
        public void Apply(ConnectionConfiguration configuration)
        {
            var host = new HostConfiguration(Host, (ushort)Port);
            if (UseTls)
            {
                host.Ssl.Enabled = true;
                host.Ssl.ServerName = string.IsNullOrEmpty(ServerName) ? Host : ServerName;
                if (SslVersion != SslProtocols.None)
                    host.Ssl.Version = SslVersion;
            }
            configuration.Hosts = new[] { host };
            configuration.VirtualHost = VirtualHost;
            configuration.UserName = UserName;
            configuration.Password = Password;
            configuration.PublisherConfirms = PublisherConfirms;
            if (PrefetchCount > 0)
                configuration.PrefetchCount = PrefetchCount;
            if (Timeout > 0)
                configuration.Timeout = System.TimeSpan.FromSeconds(Timeout);
            if (RequestedHeartbeat > 0)
                configuration.RequestedHeartbeat = System.TimeSpan.FromSeconds(RequestedHeartbeat);
        }
    }
}
