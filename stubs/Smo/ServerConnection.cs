// Stand-in für SQL Server Management Objects (SMO), Microsoft.SqlServer.Management.Common.ServerConnection:
// nur die Mitglieder, die 014 TzSQLManager ruft. SMO gibt es nicht für net48 zum Wiederherstellen; diese Klasse
// hält eine System.Data.SqlClient-Verbindung und schickt das T-SQL, das SMO schicken würde.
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
		public bool LoginSecure { get; set; } = true;
		public string Login { get; set; }
		public string Password { get; set; }
		public string DatabaseName { get; set; }
		public int ConnectTimeout { get; set; } = 15;
		/// <summary>Sekunden; -1 wartet unbegrenzt (SET LOCK_TIMEOUT).</summary>
		public int LockTimeout { get; set; } = -1;
		public int StatementTimeout { get; set; } = 600;
		public int MaxPoolSize { get; set; } = 100;

		public SqlConnection SqlConnectionObject { get; private set; }

		public void Connect()
		{
			var csb = new SqlConnectionStringBuilder
			{
				DataSource = ServerInstance,
				IntegratedSecurity = LoginSecure,
				ApplicationName = ApplicationName ?? "SMO",
				ConnectTimeout = ConnectTimeout,
				MaxPoolSize = MaxPoolSize
			};
			if (!LoginSecure)
			{
				csb.UserID = Login;
				csb.Password = Password;
			}
			if (!string.IsNullOrEmpty(DatabaseName))
				csb.InitialCatalog = DatabaseName;

			SqlConnectionObject = new SqlConnection(csb.ConnectionString);
			SqlConnectionObject.Open();
			if (LockTimeout >= 0)
				ExecuteNonQuery("SET LOCK_TIMEOUT " + LockTimeout * 1000);
		}

		public void Disconnect()
		{
			if (SqlConnectionObject != null)
				SqlConnectionObject.Close();
			SqlConnectionObject = null;
		}

		public DataSet ExecuteWithResults(string sql)
		{
			var ds = new DataSet();
			using (var da = new SqlDataAdapter(Command(sql)))
				da.Fill(ds);
			return ds;
		}

		/// <summary>Führt ein Skript aus; wie SMO trennt eine Zeile "GO" die Batches.</summary>
		public void ExecuteNonQuery(string sql)
		{
			foreach (string batch in Regex.Split(sql, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
				if (batch.Trim().Length > 0)
					using (SqlCommand cmd = Command(batch))
						cmd.ExecuteNonQuery();
		}

		internal object ExecuteScalar(string sql)
		{
			using (SqlCommand cmd = Command(sql))
				return cmd.ExecuteScalar();
		}

		/// <summary>Führt das Skript in einer anderen Datenbank aus und kehrt danach zur bisherigen zurück (wie USE in SMO).</summary>
		internal T InDatabase<T>(string database, Func<T> action)
		{
			string current = SqlConnectionObject.Database;
			SqlConnectionObject.ChangeDatabase(database);
			try { return action(); }
			finally { SqlConnectionObject.ChangeDatabase(current); }
		}

		SqlCommand Command(string sql)
		{
			if (SqlConnectionObject == null)
				throw new InvalidOperationException("ServerConnection is not connected.");
			return new SqlCommand(sql, SqlConnectionObject) { CommandTimeout = StatementTimeout };
		}
	}
}
