using System;

namespace IxvaLia
{
    /// <summary>
    /// Protokoll des REST-Servers auf der Konsole: Zeit, Stufe, Meldung (Fehler rot).
    /// </summary>
    internal static class Logger
    {
        private static readonly object sync = new object();

        public static void LogInfo(string format, params object[] args)
        {
            Write("INFO ", null, format, args);
        }

        public static void LogInfo(string format, ConsoleColor color, params object[] args)
        {
            Write("INFO ", color, format, args);
        }

        public static void LogError(string format, params object[] args)
        {
            Write("ERROR", ConsoleColor.Red, format, args);
        }

        public static void LogException(string source, Exception ex)
        {
            ex = ex.GetBaseException();
            Write("ERROR", ConsoleColor.Red, "{0}: {1}\n\t{2}", new object[] { source, ex.Message, ex.StackTrace });
        }

        private static void Write(string level, ConsoleColor? color, string format, object[] args)
        {
            string text = args == null || args.Length == 0 ? format : string.Format(format, args);
            lock (sync)
            {
                if (color.HasValue)
                    Console.ForegroundColor = color.Value;
                Console.WriteLine("{0:HH:mm:ss.fff} {1} {2}", DateTime.Now, level, text);
                if (color.HasValue)
                    Console.ResetColor();
            }
        }
    }
}
