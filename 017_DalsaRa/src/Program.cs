using System;

namespace DalsaRa
{
partial class ObbenixLicenseHost
{
    /// <summary>
    /// Start des Lizenzdienstes "OBBENIX License": stellt den Dienst unter net.pipe://localhost/DalsaRa (unter Mono
    /// net.tcp://127.0.0.1:TzTypesSettings.LicensePort/DalsaRa) bereit, wie TzLicenseProxyManager ihn sucht, und läuft,
    /// bis der letzte Client Done() gerufen hat (LicenseService.exit) oder der Host ausfällt.
    /// </summary>
    static void Main()
    {
        StartHost();
        while (isHosted && !LicenseService.exit && !syncEvent.WaitOne(1000))
        {
        }
        StopHost();
    }
}
}
