using System;
using System.Collections.Generic;
using System.Linq;
using IxtaVik;
using Obbenix.Tests.Server;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Kontextmenü der Mandantenliste des PelvaTor (TzGridClients): "Clone Client" (TzClient.CloneClient) und "Delete Row"
	/// (TzClient.DeleteClients) gegen einen im Test gestarteten TzServer; beide schicken die GUID des Mandanten.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzClientDeleteCloneTests
	{
		readonly TzServerFixture fixture;

		public TzClientDeleteCloneTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void ClonedClientIsListedAndDeletedAgain()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Kopier AG", "KP", new DateTime(2026, 1, 1)), out _);
			}
			using (TzClient client = new TzClient())
			{
				TzFormClientSelectionTests.LoginTopUser(client, "127.0.0.1:" + fixture.Server.Port);
				client.LoadClients();
				Func<string, DradaVel.Client> listed = name => client.Clients.Cast<DradaVel.Client>().SingleOrDefault(x => x.Name.Trim() == name);

				Assert.Equal(TzCommandError.OK, client.CloneClient(listed("Kopier AG")));
				DradaVel.Client copy = listed("Kopier AG_copy");
				Assert.NotNull(copy);

				Assert.Equal(TzCommandError.OK, client.DeleteClients(new List<TzDataRow> { copy }, false));
				Assert.Null(listed("Kopier AG_copy"));
				client.Disconnect();
			}
		}
	}
}
