namespace IxtaVik
{
    /// <summary>
    /// Datenbank einer SQL-Server-Instanz, wie TzSQLManager.ListDatabases sie liefert.
    /// </summary>
    public class SqlDatabase
    {
        public SqlDatabase(string name, string primaryFilePath)
        {
            Name = name;
            PrimaryFilePath = primaryFilePath;
        }

        public string Name { get; }
        public string PrimaryFilePath { get; }
    }
}
