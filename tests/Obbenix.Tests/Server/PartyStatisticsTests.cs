using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using JalraRex;
using Xunit;
using static Obbenix.Tests.Server.CommandSession;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Register "Details" des Kreditors im Parteifenster (015 TzFormParty.GetStatistics/GetInvoices, QuerySBUser und
	/// QuerySBInvoice = CMD_PARTY_GET_INVOICES): Kennzahlen nur der gewählten Partei, ihre Rechnungen. Die Rechnung steht an
	/// der Lizenz vorbei in der Datenbank; mit der Rolle als Kriterium sieht die Demo-Lizenz sie nicht.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class PartyStatisticsTests
	{
		readonly TzServerFixture fixture;
		public PartyStatisticsTests(TzServerFixture fixture) { this.fixture = fixture; }

		static DataSet PartyQuery(int party)
		{
			var ds = new DataSet("DS");
			DataTable t = ds.Tables.Add("Party");
			t.Columns.Add("partyID", typeof(int));
			t.Columns.Add("personRoleFID", typeof(int));
			t.Columns.Add("isOpen", typeof(bool));
			t.Columns.Add("invoiceID", typeof(Guid));
			t.Rows.Add(party, (int)TzPersonRole.CreditorPerson, true, Guid.Empty);
			return ds;
		}

		[Fact]
		public void DetailsTabGetsTheFiguresOfThePartyAndItsInvoiceListUnderTheDemoLicence()
		{
			var c = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				LoginTopUser(c);
				int cl = NewCurrentClient(c, TzBooksTests.NewClientQuery("Parteistatistik AG", "PS", new DateTime(2025, 1, 1)));
				Open(c);
				int party = 0;
				foreach (int num in new[] { 100, 101 })
				{
					party = Insert(c, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name]) VALUES ({cl}, {num}, 'P{num}', 'Partei {num}')");
					Insert(c, $"INSERT INTO [Creditor] ([partyFID], [isInactiv]) VALUES ({party}, 0)");
				}
				Scalar(c, "INSERT INTO [Invoice] ([invoiceID], [clientFID], [partyFID], [personRoleFID], [invoiceNum], [invoiceDate], [dueDate], " +
					$"[totalAmount], [totalAmountFC], [exchangeRate], [isDeleted]) VALUES (@id, {cl}, {party}, 3, 1, '2025-03-01', '2025-03-31', 500, 500, 1, 0)",
					new SqlParameter("@id", Guid.NewGuid()));
				Done(c);

				using (TzQuery answer = Ask(c, TzCommand.QuerySBUser, PartyQuery(party)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					DataRow figures = Assert.Single(answer.DS.Tables["PartyTurnover"].Rows.Cast<DataRow>());
					Assert.Equal(party, (int)figures["partyID"]);
					Assert.Equal(0, Convert.ToInt32(figures["invoiceCountAY"]));
					Assert.Empty(answer.DS.Tables["Invoice"].Rows);
				}
				using (TzQuery answer = Ask(c, TzCommand.QuerySBInvoice, PartyQuery(party)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Empty(answer.DS.Tables["Invoice"].Rows);
				}
				// ohne isOpen: Eingabe abgelehnt
				DataSet wrong = PartyQuery(party);
				wrong.Tables["Party"].Columns.Remove("isOpen");
				using (TzQuery answer = Ask(c, TzCommand.QuerySBUser, wrong))
					Assert.NotEqual(TzCommandError.OK, answer.Result);
			}
			finally
			{
				c.Close();
			}
		}
	}
}
