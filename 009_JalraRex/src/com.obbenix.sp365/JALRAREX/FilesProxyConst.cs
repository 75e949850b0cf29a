using System;

namespace JalraRex
{
    /// <summary>
    /// Werte der Dateiproxies der Listen-DMS (aus den Aufrufen in BaseListDocumentProvider)
    /// </summary>
    public static class FilesProxyConst
    {
        /// <summary>
        /// Lebensdauer einer zwischengespeicherten Verbindung zum DMS in Millisekunden (LiveObjectManager):
        /// wird sie so lange nicht benutzt, wird sie geschlossen
        /// </summary>
        public const Int32 LifeTime = 5 * 60 * 1000;
    }
}
