namespace IxtaVik
{
    /// <summary>
    /// Eine Datenbank des SQL Servers, wie TzSQLManager.ListDatabases sie liefert: Name und Ordner der primären Datei.
    /// </summary>
    public class SqlDatabase
    {
        public SqlDatabase(string name, string primaryFilePath)
        {
            Name = name;
            PrimaryFilePath = primaryFilePath;
        }

        public string Name { get; private set; }

        public string PrimaryFilePath { get; private set; }
    }
}
