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
	/// Eigener Export der Rechnungsliste (CMD_INVOICE_GET_CUSTOM_EXPORT mit der Ansicht, wie 015 TzInvoiceDVManager.CustomExport
	/// sie mit DataView.PrepareDataSet sendet): die Tabellen "Invoice" und "Party". Die Kreditorenrechnung steht an der
	/// Lizenz vorbei in der Datenbank.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class InvoiceCustomExportTests
	{
		readonly TzServerFixture fixture;
		public InvoiceCustomExportTests(TzServerFixture fixture) { this.fixture = fixture; }

		[Fact]
		public void PayablesListIsReadForTheCustomExport()
		{
			var c = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				LoginTopUser(c);
				int cl = NewCurrentClient(c, TzBooksTests.NewClientQuery("Eigener Export AG", "EEX", new DateTime(2025, 1, 1)));
				Open(c);
				int party = Insert(c, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name]) VALUES ({cl}, 100, 'L', 'Lieferant AG')");
				Scalar(c, "INSERT INTO [Invoice] ([invoiceID], [clientFID], [partyFID], [personRoleFID], [invoiceNum], [invoiceDate], [dueDate], " +
					$"[totalAmount], [totalAmountFC], [exchangeRate], [isDeleted]) VALUES (@id, {cl}, {party}, 3, 1, '2025-03-01', '2025-03-31', 500, 500, 1, 0)",
					new SqlParameter("@id", Guid.NewGuid()));
				Done(c);

				var view = new DataTable("DataView");
				view.Columns.Add("dataViewEnumFID", typeof(int));
				view.Rows.Add((int)TzDataViewEnum.PayablesInvoice);
				var ds = new DataSet("DS");
				ds.Tables.Add(view);
				// die Ansicht der Kreditorenrechnungen hat die Rolle als Kriterium: die Demo-Lizenz verbirgt die Rechnung
				DataSet again = new DataSet("DS");
				using (TzQuery answer = Ask(c, TzCommand.SelectForCustomExport, ds))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Empty(answer.DS.Tables["Invoice"].Rows);
					Assert.Empty(answer.DS.Tables["Party"].Rows);
					foreach (string name in new[] { "DataView", "DataViewInfo", "SelectField", "CriteriaField", "OrderField" })
						again.Tables.Add(answer.DS.Tables[name].Copy());
				}
				// ohne das Kriterium der Rolle (keine Lizenzposition) liest der Handler sie mit ihrer Partei
				foreach (DataRow r in again.Tables["CriteriaField"].Select("itemFID = 1"))
					r["singleValue"] = DBNull.Value;
				using (TzQuery answer = Ask(c, TzCommand.SelectForCustomExport, again))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					DataRow invoice = Assert.Single(answer.DS.Tables["Invoice"].Rows.Cast<DataRow>());
					Assert.Equal("Lieferant AG", ((string)invoice["partyName"]).Trim());
					Assert.Equal(500m, Convert.ToDecimal(invoice["balance"]));
					DataRow partyRow = Assert.Single(answer.DS.Tables["Party"].Rows.Cast<DataRow>());
					Assert.Equal(100, Convert.ToInt32(partyRow["partyNum"]));
					// der offene Saldo der Partei liest ihre Rechnungen mit der Rolle: verborgen
					Assert.Equal(0m, Convert.ToDecimal(partyRow["invoicesBalance"]));
				}
			}
			finally
			{
				c.Close();
			}
		}
	}
}
