using SelviRel;

namespace PelvaTor.Features.BC
{
    /// <summary>
    /// Hilfen für die EBICS-Verbindung einer Bankverbindung (Schlüssel senden, Bankschlüssel holen).
    /// </summary>
    public static class EbicsUtils
    {
        /// <summary>
        /// Verbindung zum EBICS-Server der Bankverbindung: ein mit deren Einstellungen verbundener EBICSServerManager
        /// (INI, HIA, HPB, HCS und andere Aufträge).
        /// </summary>
        public static EBICSServerManager CreateServer(BankConnectionSettings settings)
        {
            var server = new EBICSServerManager();
            server.Connect(settings.PrivateSettings, settings.PublicSettings ?? new PublicSettings());
            return server;
        }
    }
}
