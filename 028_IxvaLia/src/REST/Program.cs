namespace IxvaLia
{
    /// <summary>
    /// Start des REST-Servers: App liest die Befehlszeile (INSTANCE= HTTP USESSL HOSTWEBAPP ADDRESS= PORT= PID=
    /// SERVERIP= SERVERPORT= CERTTHUMBPRINT=), Run hostet Web API, WaitExit wartet auf Ctrl+C oder EXIT über die Pipe.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            int pid = 0;
            foreach (string arg in args)
            {
                if (arg.StartsWith("PID=", System.StringComparison.OrdinalIgnoreCase))
                    int.TryParse(arg.Substring(4), out pid);
            }

            var app = new App();
            app.Run(pid);
            app.WaitExit();
        }
    }
}
