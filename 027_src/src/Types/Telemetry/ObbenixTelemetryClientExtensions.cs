using System.Collections.Generic;

namespace IxtaVik.Telemetry
{
    /// <summary>
    /// Ereignisse der Telemetrie mit festen Namen und Eigenschaften.
    /// </summary>
    public static class ObbenixTelemetryClientExtensions
    {
        /// <summary>Verbindung zu einer Bank (EBICS/SFTP) aufgebaut oder gescheitert.</summary>
        public static void TrackBankConnection(this IObbenixTelemetryClient client, string clientName, string connection, bool success)
        {
            if (client == null)
                return;
            client.TrackEvent("BankConnection", new Dictionary<string, string>
            {
                { "Client", clientName ?? string.Empty },
                { "Connection", connection ?? string.Empty },
                { "Success", success ? "true" : "false" },
            });
        }
    }
}
