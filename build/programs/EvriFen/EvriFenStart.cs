using System;

namespace EvriFen
{
    /// <summary>Einstieg der exe; der Start (EvriFen.Program) liegt in Obbenix, weil die Aktionen UpdateResult setzen.</summary>
    internal static class EvriFenStart
    {
        [STAThread]
        private static int Main(string[] args)
        {
            return Program.Main(args);
        }
    }
}
