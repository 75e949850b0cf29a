using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using IxtaVik;
using JalraRex;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Die SQL-Sitzung eines Server-Clients endet mit jedem Befehl (TzNetClient.Execute). Tests, die Teile des Servers
	/// ausserhalb eines Befehls im Prozess aufrufen (Berichte, Cache), öffnen sie so, wie Execute es vor einem Handler
	/// tut: die Datenbank des Mandanten (ohne Mandant die des Benutzers) mit Transaktion; Close/Dispose des Clients beendet sie.
	/// </summary>
	internal static class CommandSession
	{
		public static void Open(TzNetClient client)
		{
			var helper = (TzSQLHelper)typeof(TzNetClient).GetField("sqlHelper", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(client);
			Assert.Equal(TzCommandError.OK, helper.InitSQL(helper.GetDB(), withLock: false));
		}

		/// <summary>Beendet die Sitzung wie Execute nach einem Handler ohne Fehler: die Transaktion wird bestätigt, die
		/// folgenden Befehle sehen, was sie geschrieben hat</summary>
		public static void Done(TzNetClient client)
		{
			var helper = (TzSQLHelper)typeof(TzNetClient).GetField("sqlHelper", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(client);
			Assert.Equal(TzCommandError.OK, helper.DoneSQL(TzCommandError.OK));
		}
		/// <summary>Ein Befehl an den Server-Client im Prozess, wie ihn TzServer aus dem Netz weitergibt</summary>
		public static TzQuery Ask(TzNetClient client, TzCommand command, DataSet ds = null)
		{
			var query = new TzQuery(null, command) { DS = ds ?? new DataSet("DS") };
			return client.ProcessQuery(query, false);
		}

		/// <summary>Wie Ask, mit der Antwort des laufenden Befehls (sendQuery): an sie hängen die Handler ihre Dateien; in-process
		/// gibt es sie nur so</summary>
		public static TzQuery AskWithFiles(TzNetClient client, TzCommand command, DataSet ds)
		{
			client.sendQuery = new TzQuery(null, command);
			return Ask(client, command, ds);
		}

		/// <summary>Anmeldung als TopUser (leeres Passwort), wie 024 TzClientManager.Login sie sendet</summary>
		public static void LoginTopUser(TzNetClient client)
		{
			var login = new TzDataRow(TzTable.GlobalLogin);
			login[TzGlobalLoginFilter.login].Value = "TopUser";
			login[TzGlobalLoginFilter.password].Value = string.Empty;
			login[TzGlobalLoginFilter.isSysLogin].Value = false;
			login[TzGlobalLoginFilter.version].Value = TzTypesSettings.LoginVersion.ToString();
			var ds = new DataSet("DS");
			ds.Tables.Add(login.ExportToDataTable());
			using (TzQuery answer = Ask(client, TzCommand.CMD_GLOBAL_LOGIN, ds))
				Assert.Equal(TzCommandError.OK, answer.Result);
		}

		/// <summary>Neuer Mandant (CMD_CLIENT_NEW mit der Anfrage von TzBooksTests.NewClientQuery), als aktueller Mandant
		/// der Sitzung gewählt (CMD_GLOBAL_CLIENT_SET); zurück seine ID</summary>
		public static int NewCurrentClient(TzNetClient client, DataSet newClientQuery)
		{
			Guid clientGuid;
			int clientID;
			using (TzQuery answer = Ask(client, TzCommand.CMD_CLIENT_NEW, newClientQuery))
			{
				Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				clientGuid = (Guid)answer.DS.Tables["Client"].Rows[0]["GUID"];
				clientID = (int)answer.DS.Tables["Client"].Rows[0]["clientID"];
			}
			using (TzQuery answer = Ask(client, TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
				Assert.Equal(TzCommandError.OK, answer.Result);
			return clientID;
		}

		/// <summary>SQL über die Verbindung der Sitzung</summary>
		public static object Scalar(TzNetClient c, string sql, params SqlParameter[] pars)
		{
			using (var cmd = new SqlCommand(sql, c.SQLConnection, c.SQLTransaction))
			{
				cmd.Parameters.AddRange(pars);
				return cmd.ExecuteScalar();
			}
		}

		public static int Insert(TzNetClient c, string sql, params SqlParameter[] pars) =>
			Convert.ToInt32(Scalar(c, sql + "; SELECT SCOPE_IDENTITY()", pars));
	}
}
