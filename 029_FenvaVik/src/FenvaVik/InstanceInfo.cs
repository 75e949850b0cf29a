using System;
using System.Net;
using IxtaVik;

namespace FenvaVik
{
    /// <summary>
    /// Eine SQL-Server-Instanz aus der Serverliste (TzSQLManager.ListAvailableSQLServers), z.B. "RECHNER\SQLEXPRESS"
    /// oder "127.0.0.1,1433"; im Auswahlfeld erscheint ihr Name.
    /// </summary>
    public class InstanceInfo
    {
        public InstanceInfo(string name)
        {
            Name = name ?? string.Empty;
            IsLocal = CheckIsLocal(Name);
        }

        /// <summary>
        /// Name der Instanz, wie ihn SqlClient als Data Source nimmt
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Die Instanz läuft auf diesem Rechner (dann kann der Pfad der Datenbankdateien gewählt werden)
        /// </summary>
        public bool IsLocal { get; private set; }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Rechnerteil des Namens (vor "\" und ",Port") ist dieser Rechner, "." / "(local)" / "localhost", eine Loopback-Adresse
        /// oder eine Adresse eines Netzwerkadapters dieses Rechners
        /// </summary>
        private static bool CheckIsLocal(string name)
        {
            string host = name.Split('\\')[0].Split(',')[0].Trim();
            if (host.StartsWith("tcp:", StringComparison.OrdinalIgnoreCase))
                host = host.Substring(4);

            if (host.Length == 0 || host == "." ||
                string.Equals(host, "(local)", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(host, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                return true;

            IPAddress address;
            if (!IPAddress.TryParse(host, out address))
                return false;
            return IPAddress.IsLoopback(address) || TzUtils.GetAdaptersIP(true).Contains(address.ToString());
        }
    }
}
