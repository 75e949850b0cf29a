using System;
using System.Linq;
using NLog;

namespace LanviRa.BCLogger
{
    /// <summary>
    /// Protokoll der Bankkommunikation (NLog-Logger "BCLogger")
    /// </summary>
    public static class Logger
    {
        private static readonly NLog.Logger _log = LogManager.GetLogger("BCLogger");

        /// <summary>
        /// Jeder Eintrag des Protokolls als Text (der Client zeigt ihn im Fehlersuchmodus in seinen Meldungen, z.B. beim Abgleich)
        /// </summary>
        public static event Action<string> OnLogMessage;

        public static void LogInfo(string message, params object[] args)
        {
            string text = args == null || args.Length == 0 ? message : string.Format(message, args);
            if (_log.IsInfoEnabled)
                _log.Info(text);
            OnLogMessage?.Invoke(text);
        }

        public static void LogException(Exception exception, params LogMessage[] messages)
        {
            string details = string.Join(Environment.NewLine, (messages ?? new LogMessage[0]).Select(m => m.ToString()));
            _log.Error(exception, details);
            OnLogMessage?.Invoke(exception.Message + (details.Length > 0 ? Environment.NewLine + details : string.Empty));
        }
    }

    /// <summary>
    /// Benannter Wert zu einem Protokolleintrag
    /// </summary>
    public class LogMessage
    {
        public LogMessage(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }

        public override string ToString()
        {
            return string.Format("{0}: {1}", Name, Value);
        }
    }
}
