using System;
using System.Data;
using IxtaVik;
using Obbenix.Tests.Server;
using PelvaTor;
using Xunit;
using static Obbenix.Tests.Client.TzFormClientSelectionTests;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Daten eines Mandanten für die Mandanteneigenschaften (CMD_CLIENT_GET, wie 015 TzClientDVManager.GetClient und
	/// TzFormClientDetail.FillData sie lesen) von einem im Test gestarteten TzServer.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzClientGetTests
	{
		readonly TzServerFixture fixture;

		public TzClientGetTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		static TzQuery GetClient(TzClient client, Guid guid)
		{
			using (TzQuery query = new TzQuery(client, TzCommand.GetClient))
			{
				TzClientDataRow info = new TzClientDataRow();
				info[TzClientFilter.GUID].Value = guid;
				query.DS.Tables.Add(info.ExportToDataTable());
				return client.ProcessQuery(query);
			}
		}

		[Fact]
		public void AClientIsReadWithItsDefaultsAndFiscalYears()
		{
			using (TzClient client = new TzClient())
			{
				LoginTopUser(client, "127.0.0.1:" + fixture.Server.Port);

				// ein Mandant des Servers, wie ihn die Mandantenliste des Clients führt
				Assert.Equal(TzCommandError.OK, client.LoadClients());
				DradaVel.Client listed = client.Clients[0];
				Guid guid = listed.GUID;

				using (TzQuery answer = GetClient(client, guid))
				{
					string caption, message, description;
					answer.GetErrorMessage(out caption, out message, out description);
					Assert.True(answer.Result == TzCommandError.OK, message + " / " + description);
					// die Tabellen, die TzFormClientDetail.FillData liest
					TzClientDataRow info = new TzClientDataRow();
					info.Import(answer.DS.Tables["Client"].Rows[0], false);
					Assert.Equal(guid, info.GUID);
					Assert.Equal(listed.Name.Trim(), info[TzClientFilter.Name].StringTrimValue);
					DataRow fy = answer.DS.Tables["FiscalYearInfo"].Rows[0];
					Assert.True((DateTime)fy["docdateFrom"] < (DateTime)fy["docdateUntil"]);
					Assert.Equal(1, new TzDataTable(TzTable.IsDefault, answer.DS).Rows.Count);
					Assert.NotNull(answer.DS.Tables["Current"].Rows[0]["clientConfigString"]);
					Assert.NotNull(answer.DS.Tables["Currency"]);
				}
				client.Disconnect();
			}
		}

		[Fact]
		public void AnUnknownClientIsRefused()
		{
			using (TzClient client = new TzClient())
			{
				LoginTopUser(client, "127.0.0.1:" + fixture.Server.Port);
				using (TzQuery answer = GetClient(client, Guid.NewGuid()))
					Assert.Equal(TzCommandError.NotExistsActiveClient, answer.Result);
				client.Disconnect();
			}
		}
	}
}
