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
	/// ESR-Datei der ESR-Zahlung (CMD_PARSE_ESR = ESRLoadPaymentFile, wie 015 TzPaymentESREditor.SendESRQuery sie schickt: Tabelle
	/// PaymentOrder mit orderString und bankAccountFID; 009 OnPayment.ESR.cs): je Gutschrift eine Zeile PaymentDetail mit
	/// Betrag, Datum und Status der Suche (Partei und Rechnung nach den Stellen der ESR-Einstellungen). Die Debitorenrechnungen
	/// liest die Suche mit der Rolle: unter der Demo-Lizenz bleiben sie verborgen (die Rechnung steht an der Lizenz vorbei in
	/// der Datenbank), die Gutschrift meldet ihre Rechnung als nicht gefunden.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class EsrFileTests
	{
		readonly TzServerFixture fixture;
		public EsrFileTests(TzServerFixture fixture) { this.fixture = fixture; }

		/// <summary>Eine Gutschrift (Typ 002) im Format der ESR-Datei: Referenz mit Partei an Stelle 26 und Rechnung an Stelle 32
		/// (die Vorgaben von ESRRecord), Betrag in Rappen an Stelle 39, Gutschriftdatum an Stelle 71</summary>
		static string Record(int party, int invoice, decimal amount, string date) =>
			"002" + "010000000" + new string('0', 14) + party.ToString("000000") + invoice.ToString("000000") + "0"
			+ ((long)(amount * 100)).ToString("0000000000") + new string('0', 10) + date + date + date + new string('0', 23);

		static string Total(decimal amount) =>
			"999" + "010000000" + new string('9', 27) + ((long)(amount * 100)).ToString("000000000000") + new string('0', 49);

		static DataSet Query(string file, int bankAccount)
		{
			var ds = new DataSet("DS");
			DataTable order = ds.Tables.Add("PaymentOrder");
			order.Columns.Add("orderString", typeof(string));
			order.Columns.Add("bankAccountFID", typeof(int));
			order.Rows.Add(file, bankAccount);
			return ds;
		}

		[Fact]
		public void CreditsComeWithTheirStatusAndTheHiddenInvoiceIsNotFound()
		{
			var c = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				LoginTopUser(c);
				int cl = NewCurrentClient(c, TzBooksTests.NewClientQuery("ESR Datei AG", "ESD", new DateTime(2025, 1, 1)));
				Open(c);
				int chf = Insert(c, $"INSERT INTO [Currency] ([clientFID], [isoCode], [name], [rate], [unit]) VALUES ({cl}, 'CHF', 'Franken', 1, 1)");
				int account = Insert(c, $"INSERT INTO [Account] ([currencyFID], [accTypeFID]) VALUES ({chf}, 1)");
				int bank = Insert(c, $"INSERT INTO [BankAccount] ([clientFID], [accountFID], [name]) VALUES ({cl}, {account}, 'Post')");
				int party = Insert(c, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name]) VALUES ({cl}, 100, 'K', 'Kunde AG')");
				Scalar(c, $"INSERT INTO [Debtor] ([partyFID]) VALUES ({party})");
				Scalar(c, "INSERT INTO [Invoice] ([invoiceID], [clientFID], [partyFID], [personRoleFID], [invoiceNum], [invoiceDate], [totalAmount], [totalAmountFC], " +
					$"[exchangeRate], [isDeleted]) VALUES (NEWID(), {cl}, {party}, 2, 1, '2025-03-01', 500, 500, 1, 0)");
				Done(c);

				string file = Record(100, 1, 500m, "250302") + "\r\n" + Record(200, 9, 20.5m, "250303") + "\r\n" + Total(520.5m);
				using (TzQuery answer = Ask(c, TzCommand.ESRLoadPaymentFile, Query(file, bank)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					DataRow[] details = answer.DS.Tables["PaymentDetail"].Rows.Cast<DataRow>().ToArray();
					Assert.Equal(2, details.Length);
					Assert.Equal(500m, (decimal)details[0]["toPay"]);
					Assert.Equal(new DateTime(2025, 3, 2), (DateTime)details[0]["paymentDate"]);
					// Partei 100 gibt es, ihre Rechnung ist unter der Demo-Lizenz verborgen; Partei 200 gibt es nicht
					Assert.Equal((int)TzInvoiceStatus.eInvNumNotFound, (int)details[0]["invoiceStatus"]);
					Assert.Equal((int)(TzInvoiceStatus.eInvNumNotFound | TzInvoiceStatus.ePartyNumNotFound), (int)details[1]["invoiceStatus"]);
					Assert.Equal(9, (int)details[1]["invoiceNum"]);
					Assert.Empty(answer.DS.Tables["Invoice"].Rows);
				}

				// die Summe der Gutschriften weicht vom Total ab
				using (TzQuery answer = Ask(c, TzCommand.ESRLoadPaymentFile, Query(Record(100, 1, 500m, "250302") + "\r\n" + Total(400m), bank)))
					Assert.Equal(TzCommandError.PAYMENT_INVALID_ESR_TOTAL_AMOUNT, answer.Result);
			}
			finally
			{
				c.Close();
			}
		}
	}
}
