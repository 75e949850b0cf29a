namespace IxtaVik
{
    /// <summary>
    /// Angaben für die Registrierung einer Instanz bei BizBus.
    /// </summary>
    public interface IBizBusRegisterSettings
    {
        string url { get; set; }
        string platformId { get; set; }
        string integrationKey { get; set; }
        string activatingUser { get; set; }
        string bearer { get; set; }
    }

    /// <summary>
    /// BizBus-Einstellungen einer Serverinstanz (ObbenixInstance.BizBusSettings); die Registrierung liefert die Werte.
    /// </summary>
    public class BizBusSettings : Interfaces.BizBusRegisterSettings
    {
        // Verbindung zum BizBus-Nachrichtenserver (RabbitMQ), wie der Server-Agent sie zeigt und speichert
        public bool Enabled { get; set; }
        public string rabbitMqVhost { get; set; }
        public string rabbitMqHost { get; set; }
        public string rabbitMqUserName { get; set; }
        public string rabbitMqPassword { get; set; }
        public int rabbitMqPort { get; set; }
        public int rabbitMqPrefetchCount { get; set; }
        public int rabbitMqTimeout { get; set; }
        public int rabbitMqHeartBeat { get; set; }
        public bool rabbitMqPublisherConfirms { get; set; }
        public bool useTls { get; set; }
        public string serverName { get; set; }
        public System.Security.Authentication.SslProtocols sslVersion { get; set; }
    }
}
