// Stand-in für Microsoft.SqlServer.Management.Common.ServerConnection (SMO). SMO lässt sich für net48 nicht
// wiederherstellen; diese Klasse führt dasselbe über System.Data.SqlClient aus. Nur die Mitglieder, die
// TzSQLManager (014) aufruft.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace Microsoft.SqlServer.Management.Common
{
    public class ServerConnection
    {
        public string ApplicationName { get; set; }
        public string ServerInstance { get; set; }
        public bool LoginSecure { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public string DatabaseName { get; set; }
        public int ConnectTimeout { get; set; } = 15;
        /// <summary>Sekunden; -1 wartet unbegrenzt.</summary>
        public int LockTimeout { get; set; } = -1;
        public int StatementTimeout { get; set; } = 600;
        public int MaxPoolSize { get; set; } = 100;

        public SqlConnection SqlConnectionObject { get; private set; }

        public string ConnectionString
        {
            get
            {
                var b = new SqlConnectionStringBuilder
                {
                    DataSource = ServerInstance,
                    InitialCatalog = string.IsNullOrEmpty(DatabaseName) ? "master" : DatabaseName,
                    IntegratedSecurity = LoginSecure,
                    ConnectTimeout = ConnectTimeout,
                    MaxPoolSize = MaxPoolSize,
                    ApplicationName = ApplicationName ?? "SMO",
                };
                if (!LoginSecure)
                {
                    b.UserID = Login ?? "";
                    b.Password = Password ?? "";
                }
                return b.ConnectionString;
            }
        }

        public void Connect()
        {
            if (SqlConnectionObject != null && SqlConnectionObject.State == ConnectionState.Open)
                return;
            SqlConnectionObject = new SqlConnection(ConnectionString);
            SqlConnectionObject.Open();
            if (LockTimeout >= 0)
                ExecuteNonQuery("SET LOCK_TIMEOUT " + LockTimeout * 1000);
        }

        public void Disconnect()
        {
            if (SqlConnectionObject == null)
                return;
            SqlConnectionObject.Dispose();
            SqlConnectionObject = null;
        }

        SqlCommand CreateCommand(string sql)
        {
            Connect();
            return new SqlCommand(sql, SqlConnectionObject) { CommandTimeout = StatementTimeout };
        }

        /// <summary>Wie SMO: eine Zeile "GO" trennt die Batches des Skripts.</summary>
        public int ExecuteNonQuery(string sql)
        {
            int rows = 0;
            foreach (string batch in Regex.Split(sql, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                if (batch.Trim().Length > 0)
                    using (SqlCommand cmd = CreateCommand(batch))
                        rows += cmd.ExecuteNonQuery();
            return rows;
        }

        public object ExecuteScalar(string sql)
        {
            using (SqlCommand cmd = CreateCommand(sql))
                return cmd.ExecuteScalar();
        }

        /// <summary>Führt action in der Datenbank database aus und kehrt danach in die bisherige zurück.</summary>
        internal T InDatabase<T>(string database, Func<T> action)
        {
            Connect();
            string current = SqlConnectionObject.Database;
            SqlConnectionObject.ChangeDatabase(database);
            try { return action(); }
            finally { SqlConnectionObject.ChangeDatabase(current); }
        }

        public DataSet ExecuteWithResults(string sql)
        {
            var ds = new DataSet();
            using (SqlCommand cmd = CreateCommand(sql))
            using (var da = new SqlDataAdapter(cmd))
                da.Fill(ds);
            return ds;
        }
    }
}
