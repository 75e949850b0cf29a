using System;

namespace ObbenixHelp
{
    /// <summary>
    /// Verbindungsangaben, die der Agent als QR-Code für die mobile App ausgibt (als JSON): Adresse des Servers
    /// und eine neue Kennung der Verbindung.
    /// </summary>
    public class ObbenixConnectionSettings
    {
        public string Server { get; set; }

        public Guid ID { get; set; }
    }
}
