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
	}
}
