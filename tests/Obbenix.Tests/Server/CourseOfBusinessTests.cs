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
	/// Geschäftsverlauf der Parteien (CMD_COURSE_OF_BUSINESS_GET, wie 015 TzCourseOfBusinessNavPane.GetData ihn holt).
	/// Die Kreditorenrechnung steht an der Lizenz vorbei in der Datenbank; die Seite Parteien (ohne Rolle) zählt sie, die
	/// Seite Kreditoren (Rolle als Kriterium) sieht unter der Demo-Lizenz keine Rechnung.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class CourseOfBusinessTests
	{
		readonly TzServerFixture fixture;
		public CourseOfBusinessTests(TzServerFixture fixture) { this.fixture = fixture; }

		static DataRow Ask(TzNetClient c, TzPersonRole role)
		{
			var ds = new DataSet("DS");
			DataTable invoice = ds.Tables.Add("Invoice");
			invoice.Columns.Add("personRoleFID", typeof(int));
			invoice.Rows.Add((int)role);
			using (TzQuery answer = CommandSession.Ask(c, TzCommand.FetchPartyCourseOfBusiness, ds))
			{
				Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				return Assert.Single(answer.DS.Tables["Party"].Rows.Cast<DataRow>());
			}
		}

		[Fact]
		public void PartyViewCountsTheSuppliersInvoiceAndTheDemoLicenceHidesItInTheCreditorView()
		{
			var c = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				LoginTopUser(c);
				int cl = NewCurrentClient(c, TzBooksTests.NewClientQuery("Geschäftsverlauf AG", "GV", new DateTime(2025, 1, 1)));
				Open(c);
				int party = Insert(c, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name]) VALUES ({cl}, 100, 'Muster', 'Muster Holz AG')");
				Insert(c, $"INSERT INTO [Creditor] ([partyFID], [isInactiv]) VALUES ({party}, 0)");
				Scalar(c, "INSERT INTO [Invoice] ([invoiceID], [clientFID], [partyFID], [personRoleFID], [invoiceNum], [invoiceDate], [dueDate], " +
					$"[totalAmount], [totalAmountFC], [exchangeRate], [isDeleted]) VALUES (@id, {cl}, {party}, 3, 1, '2025-03-01', '2025-03-31', 500, 500, 1, 0)",
					new SqlParameter("@id", Guid.NewGuid()));
				Done(c);

				DataRow all = Ask(c, TzPersonRole.None);
				Assert.Equal((int)TzPersonRole.Creditor, (int)all["personRoleFID"]);
				Assert.Equal(1, Convert.ToInt32(all["invoiceCountCY"]));
				Assert.Equal(500m, Convert.ToDecimal(all["turnoverCY"]));
				Assert.Equal(500m, Convert.ToDecimal(all["currentBalance"]));

				DataRow creditor = Ask(c, TzPersonRole.Creditor);
				Assert.Equal("Muster Holz AG", ((string)creditor["name"]).Trim());
				Assert.Equal(0, Convert.ToInt32(creditor["invoiceCountCY"]));
			}
			finally
			{
				c.Close();
			}
		}
	}
}
