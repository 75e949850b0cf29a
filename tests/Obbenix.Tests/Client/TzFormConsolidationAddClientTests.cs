using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using IxtaVik;
using Obbenix.Tests.Server;
using PelriDor;
using PelvaTor;
using Xunit;
using static Obbenix.Tests.Client.TzFormClientSelectionTests;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Mandanten zur Konsolidierung hinzufügen (015 TzGridConsolidation.AddClient): die Anfrage GetAddressPlaceholders
	/// (Alias von CMD_CLIENTS_GET) an einen im Test gestarteten TzServer, ihre Antwort in TzFormConsolidationAddClient.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzFormConsolidationAddClientTests
	{
		readonly TzServerFixture fixture;

		public TzFormConsolidationAddClientTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void TheOtherClientsOfTheServerAreOfferedWithoutTheOpenOne()
		{
			string name = "Konsolidierung " + Guid.NewGuid().ToString("N").Substring(0, 6);
			using (TzClient client = new TzClient())
			{
				LoginTopUser(client, "127.0.0.1:" + fixture.Server.Port);
				using (TzQuery query = new TzQuery(client, TzCommand.CMD_CLIENT_NEW))
				{
					foreach (DataTable table in TzBooksTests.NewClientQuery(name, "KO", null).Tables)
						query.DS.Tables.Add(table.Copy());
					using (TzQuery answer = client.ProcessQuery(query))
						Assert.Equal(TzCommandError.OK, answer.Result);
				}
				Assert.Equal(TzCommandError.OK, client.SetGlobalClientByName(TzServerFixture.ClientName));

				using (TzQuery query = new TzQuery(client, TzCommand.GetAddressPlaceholders))
				using (TzQuery answer = client.ProcessQuery(query))
				using (var form = new TzFormConsolidationAddClient())
				{
					Assert.Equal(TzCommandError.OK, answer.Result);
					form.FillData(new List<Guid>(), answer.DS);
					var grid = (TzGrid)typeof(TzFormConsolidationAddClient).GetField("grid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
					List<string> names = grid.Rows.Cast<TzRow>().Select(r => Convert.ToString(r["Name"].Value)).ToList();
					Assert.Contains(name, names);
					Assert.DoesNotContain(TzServerFixture.ClientName, names);
				}
				client.Disconnect();
			}
		}
	}
}
