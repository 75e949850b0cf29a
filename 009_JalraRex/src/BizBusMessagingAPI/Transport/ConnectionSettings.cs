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
    }

    public class ConnectionSettings : IConnectionSettings
    {
        public string Host { get; set; } = "localhost";
        public int Port { get; set; } = 5672;
        public string VirtualHost { get; set; } = "/";
        public string UserName { get; set; } = "guest";
        public string Password { get; set; } = "guest";

        /// <summary>
        /// Verbindungszeichenfolge für EasyNetQ
        /// </summary>
        public string ToConnectionString()
        {
            return $"host={Host}:{Port};virtualHost={VirtualHost};username={UserName};password={Password}";
        }
    }
}
