namespace IxtaVik
{
    /// <summary>
    /// Art der Anfrage im Kopf (Byte 24) einer TelneZa-Anfrage; dieselben Werte wie <see cref="TzQueryType"/> des Servers.
    /// </summary>
    public enum QueryType : byte
    {
        // Anfrage an die Datenbank mit einer Antwort
        Data = TzQueryType.Data,
        // Abbruch einer laufenden Anfrage
        Abort = TzQueryType.Abort,
        // Systemanfrage, die der Server von sich aus schickt
        System = TzQueryType.System,
        // Name in NetClient: die Antwort auf eine Datenanfrage
        Database = Data
    }
}
