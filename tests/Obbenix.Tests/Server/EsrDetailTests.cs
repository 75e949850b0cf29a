using System;
using System.Data;
using System.Linq;
using IxtaVik;
using JalraRex;
using Xunit;
using static Obbenix.Tests.Server.CommandSession;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// ESR-Einstellungen des Mandanten (CMD_ESR_DETAIL_GET, wie 015 TzPaymentESREditor sie vor dem Einstellungsfenster liest):
	/// ohne gespeicherte Zeile die Vorgaben von ESRRecord (Stellen ab dem Anfang der Referenz). Die Tabelle ESRDetail gehört zur
	/// Lizenzposition ESR: unter der Demo-Lizenz bleibt eine gespeicherte Zeile verborgen, es kommen die Vorgaben.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class EsrDetailTests
	{
		readonly TzServerFixture fixture;
		public EsrDetailTests(TzServerFixture fixture) { this.fixture = fixture; }

		static DataRow Lookup(TzNetClient c)
		{
			using (TzQuery answer = Ask(c, TzCommand.ESRDetailLookup))
			{
				Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				return Assert.Single(answer.DS.Tables["ESRDetail"].Rows.Cast<DataRow>());
			}
		}

		[Fact]
		public void DefaultsAndTheDemoLicenceHidesStoredEsrSettings()
		{
			var c = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				LoginTopUser(c);
				int cl = NewCurrentClient(c, TzBooksTests.NewClientQuery("ESR Einstellungen AG", "ESE", new DateTime(2025, 1, 1)));
				DataRow defaults = Lookup(c);
				Assert.Equal(14, (int)defaults["partyNumIndex"]);
				Assert.Equal(6, (int)defaults["partyNumLength"]);

				Open(c);
				Scalar(c, "INSERT INTO [ESRDetail] ([clientFID], [partyNumIndex], [partyNumLength], [invoiceNumIndex], [invoiceNumLength]) " +
					$"VALUES ({cl}, 20, 4, 24, 2)");
				Done(c);
				Assert.Equal(14, (int)Lookup(c)["partyNumIndex"]);
			}
			finally
			{
				c.Close();
			}
		}
	}
}
