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
	/// Debitoren und Kreditoren unter der Demo-Lizenz (ohne Lizenzbibliothek, README "Licensing"): die Lizenzgruppen der
	/// Debitoren und Kreditoren haben einen Code und sind gesperrt. Die Sperre liegt im Datenzugriff (TzDBManager prüft
	/// die Lizenz der Rechnungstabelle je Rolle, TzInvoiceTableLicense): jeder Handler, auch im Prozess des Servers, trifft sie.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class InvoiceLicenceTests
	{
		readonly TzServerFixture fixture;
		public InvoiceLicenceTests(TzServerFixture fixture) { this.fixture = fixture; }

		static TzCommandError InsertInvoice(TzNetClient c, TzPersonRole role)
		{
			var dbm = new TzDBManager(c, false, null);
			dbm.Table = TzTable.Invoice;
			dbm.DataRow[TzInvoiceFilter.clientFID].Value = c.ClientID;
			dbm.DataRow[TzInvoiceFilter.personRoleFID].Value = (int)role;
			dbm.DataRow[TzInvoiceFilter.invoiceNum].Value = 1;
			dbm.DataRow[TzInvoiceFilter.invoiceDate].Value = new DateTime(2026, 3, 1);
			dbm.DataRow[TzInvoiceFilter.totalAmount].Value = 1081m;
			return dbm.dbInsert(out DataTable _);
		}

		static TzDataTable SelectInvoices(TzNetClient c, Guid invoice, TzPersonRole? role)
		{
			var select = new TzDBManager(c, false, null);
			select.Table = TzTable.Invoice;
			select.SelFlt = select.SelFlt.Empty | TzInvoiceFilter.invoiceID;
			select.Criteria.Add(TzInvoiceFilter.invoiceID, TzSQLOperator.Equal, invoice);
			if (role != null)
				select.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.Equal, (int)role.Value);
			Assert.Equal(TzCommandError.OK, select.dbSelect(out TzDataTable invoices));
			return invoices;
		}

		[Fact]
		public void DemoLicenceRefusesSalesAndPurchaseInvoicesInTheServer()
		{
			var c = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				LoginTopUser(c);
				DataSet ds;
				Guid clientGuid;
				using (TzQuery answer = Ask(c, TzCommand.C_READ_A_CLIENT_LIST))
					clientGuid = (Guid)answer.DS.Tables["Client"].Rows.Cast<DataRow>()
						.First(r => ((string)r["name"]).Trim() == TzServerFixture.ClientName)["GUID"];
				ds = new DataSet("DS");
				DataTable current = ds.Tables.Add("Current");
				current.Columns.Add("currClientGUID", typeof(Guid));
				current.Rows.Add(clientGuid);
				using (TzQuery answer = Ask(c, TzCommand.CMD_GLOBAL_CLIENT_SET, ds))
					Assert.Equal(TzCommandError.OK, answer.Result);
				// die Arbeit unten läuft ausserhalb eines Befehls: sie braucht die Sitzung des Mandanten
				CommandSession.Open(c);

				Assert.Equal(TzLicenseStatus.Demo, TzLicenseManager.GetInstance(c.Login).Status);
				Assert.Equal(TzCommandError.LICENSE_NO_LICENSE, InsertInvoice(c, TzPersonRole.DebtorPerson));
				Assert.Equal(TzCommandError.LICENSE_NO_LICENSE, InsertInvoice(c, TzPersonRole.CreditorPerson));

				// eine Debitorenrechnung, an der Lizenz vorbei in die Datenbank geschrieben: Lesen meldet die Sperre nicht
				// (HideLicenseError), mit der Rolle als Kriterium kommt sie nicht, ohne Rolle (keine Lizenzposition) schon
				Guid invoice = Guid.NewGuid();
				using (var cmd = new SqlCommand("INSERT INTO [Invoice] ([invoiceID], [clientFID], [personRoleFID], [invoiceNum], [invoiceDate], " +
					"[totalAmount], [isDeleted]) VALUES (@id, @client, 2, 1, '2026-03-01', 1081, 0)", c.SQLConnection, c.SQLTransaction))
				{
					cmd.Parameters.AddWithValue("@id", invoice);
					cmd.Parameters.AddWithValue("@client", c.ClientID);
					cmd.ExecuteNonQuery();
				}
				Assert.Empty(SelectInvoices(c, invoice, TzPersonRole.DebtorPerson).Rows);
				Assert.Single(SelectInvoices(c, invoice, null).Rows);
			}
			finally
			{
				c.Close();
			}
		}
	}
}
