using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using IxtaVik;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Listener auf 127.0.0.1, der wie der Server die Rechte der Benutzergruppe liefert (CMD_GLOBAL_SAR_GET: die Zeile
	/// der Gruppe mit der Spalte sar); alle anderen Anfragen leer mit NONE.
	/// </summary>
	public sealed class SarServer : IDisposable
	{
		public static readonly string Sar = GroupRights();

		readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

		public SarServer()
		{
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

		/// <summary>Die Gruppe darf importieren, aber nicht exportieren.</summary>
		static string GroupRights()
		{
			SaR sar = new SaR();
			sar[TzAccessArea.IMPORT].access = TzAccessMethod.SELECT | TzAccessMethod.INSERT;
			return sar.SarToString();
		}

		void Serve()
		{
			try
			{
				while (true)
				{
					using (TcpClient client = listener.AcceptTcpClient())
					{
						NetworkStream stream = client.GetStream();
						var query = new TzQuery();
						while (query.WaitData(stream, null) && query.Read(stream, null))
						{
							using (var answer = new TzQuery(null, query.Cmd) { CmdGUID = query.CmdGUID, QueryType = query.QueryType })
							{
								answer.Result = TzCommandError.NONE;
								if (query.Cmd == TzCommand.CMD_GLOBAL_SAR_GET)
								{
									var t = answer.DS.Tables.Add("USRGroups");
									t.Columns.Add("name", typeof(string));
									t.Columns.Add("sar", typeof(string));
									t.Rows.Add("Buchhaltung", Sar);
								}
								else
									answer.Empty = true;
								answer.Send(stream, null);
							}
							query = new TzQuery();
						}
					}
				}
			}
			catch (SocketException)
			{
				// Listener gestoppt
			}
		}

		public void Dispose() => listener.Stop();
	}

	/// <summary>Rechte des Benutzers nach der Anmeldung: der Client holt die Rechte seiner Gruppe.</summary>
	public class TzClientAccessTests : IClassFixture<SarServer>
	{
		readonly SarServer server;

		public TzClientAccessTests(SarServer server)
		{
			this.server = server;
		}

		[Fact]
		public void AfterLoginTheClientTakesTheRightsOfTheUsersGroupFromTheServer()
		{
			bool updated = false;
			NullEventHandler onUpdate = () => updated = true;
			TzAccessManager.Instance.AccessUpdated += onUpdate;
			try
			{
				using (TzClient client = new TzClient())
				{
					string message;
					Assert.True(client.Connect("127.0.0.1:" + server.Port, out message), message);
					Assert.Same(client, TzClient.Instance);
					Assert.False(client.SaR.Access(TzAccessArea.IMPORT));

					Assert.Equal(TzCommandError.NONE, client.UpdateAccess());

					// die Rechte der Gruppe gehen an den TzAccessManager (Menüs, Seiten, Karteireiter)
					Assert.True(updated);
					Assert.True(client.SaR.Access(TzAccessArea.IMPORT));
					Assert.False(client.SaR.Access(TzAccessArea.EXPORT));
					Assert.Equal(SarServer.Sar, client.SaR.SarToString());
				}
				Assert.Null(TzClient.Instance);
			}
			finally
			{
				TzAccessManager.Instance.AccessUpdated -= onUpdate;
				TzAccessManager.Instance.UpdateAccess(new TzSarInfo[0]);
			}
		}
	}
}
