namespace IxtaVik
{
    /// <summary>
    /// Quelle der Protokolldateien für LogViewerControl: lokal (LocalLogRetreiver) oder über den Server (ServerLogRetreiver).
    /// </summary>
    public interface ILogRetreiver
    {
        /// <summary>Die vorhandenen (aktuellen) Protokolle.</summary>
        LogInfo[] GetExistingLogs();

        /// <summary>Die archivierten Teile eines Protokolls.</summary>
        LogInfo[] GetLogArchives(LogInfo log);

        /// <summary>Inhalt eines Protokolls.</summary>
        string GetLogContent(LogInfo log);

        /// <summary>Leert ein Protokoll.</summary>
        void ClearLog(LogInfo log);
    }
}
