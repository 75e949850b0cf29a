namespace IxtaVik
{
    /// <summary>
    /// Systemwerte des Servers; hier die Kennungen der Texte, mit denen 009 CheckSqlInstance (TzNetClientCommands.cs) seine
    /// Fehler meldet (dieselben Texte und Kennungen wie in CheckDatabase)
    /// </summary>
    public static class TzTypesSystem
    {
        public static class TzTextId
        {
            public const int TZ_INTERNAL_EXCEPION_ERR = 260025;
            public const int TZ_UNABLE_CONNECTION_SQLSERVER_ERR = 260028;
        }
    }
}
