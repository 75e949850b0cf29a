using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Geschäftsjahre archivieren (CMD_FISCALYEAR_ARCHIVE, wie 015 TzClient.ArchiveFiscalYear es von der Seite Geschäftsjahre
	/// schickt; 009 SrvNetLib/TzNetClient_Components.cs Archive): das Jahr geht mit seinen Belegen, die Daten kommen als
	/// Datei, der Anfangsbestand übernimmt den Stand am Beginn des bleibenden Jahres, dessen Salden verlieren das Archivierte;
	/// das letzte Jahr bleibt.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class FiscalYearArchiveTests
	{
		readonly TzServerFixture fixture;
		public FiscalYearArchiveTests(TzServerFixture fixture) { this.fixture = fixture; }

		object Scalar(string sql)
		{
			using (var db = fixture.OpenDatabase())
				return new SqlCommand(sql, db).ExecuteScalar();
		}

		[Fact]
		public void AnArchivedYearLeavesItsBalanceAsStartingBalanceOfTheNext()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				int clientID, cashID, rentID, fy2026;
				Guid clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery("Archiv AG", "ARC", new DateTime(2026, 1, 1)), out clientID);
				using (var db = fixture.OpenDatabase())
				{
					var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
					int coaID = TzBooksTests.InsertChart(info, clientID);
					cashID = TzBooksTests.InsertAccount(info, coaID, "1000", "Kasse", TzAccountTypeEnum.Assets, 1000m);
					rentID = TzBooksTests.InsertAccount(info, coaID, "6000", "Miete", TzAccountTypeEnum.Cost, 0m);
					fy2026 = Convert.ToInt32(new SqlCommand("SELECT fiscalYearID FROM [FiscalYear] WHERE clientFID = " + clientID, db).ExecuteScalar());
				}
				using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, TzBooksTests.TransactionQuery(new DateTime(2026, 3, 1), (rentID, 200m, true), (cashID, 200m, false))))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				int fy2027;
				using (TzQuery answer = c.Ask(TzCommand.NewFiscalYear, FiscalYearCommandTests.NewYearQuery(new DateTime(2027, 1, 1))))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					fy2027 = (int)answer.DS.Tables["FiscalYear"].Rows[0]["fiscalYearID"];
				}

				// die Saldozeile 2027 der Kasse trägt die 200 des Vorjahrs (aufgelaufen)
				Assert.Equal(200m, Convert.ToDecimal(Scalar($"SELECT amountCredit FROM [Balance] WHERE fiscalYearFID = {fy2027} AND accountFID = {cashID}")));

				using (TzQuery answer = c.Ask(TzCommand.CMD_FISCALYEAR_ARCHIVE, FiscalYearCommandTests.YearQuery(fy2026)))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					TzQueryAttachment archive = answer.Attachments["archive"];
					Assert.NotNull(archive);
					Assert.True(new FileInfo(archive.filePath).Length > 0);
				}

				Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [FiscalYear] WHERE fiscalYearID = " + fy2026)));
				Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [Transaction] WHERE fiscalYearFID = " + fy2026)));
				Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [Posting] WHERE accountFID = " + rentID)));
				// Kasse: 1000 Anfangsbestand, 200 Miete bezahlt; 2027 beginnt bei 800 und hat selbst noch nichts gebucht
				Assert.Equal(800m, Convert.ToDecimal(Scalar("SELECT startingBalance FROM [Account] WHERE accountID = " + cashID)));
				Assert.Equal(0m, Convert.ToDecimal(Scalar($"SELECT amountCredit FROM [Balance] WHERE fiscalYearFID = {fy2027} AND accountFID = {cashID}")));

				// das letzte Jahr bleibt
				using (TzQuery answer = c.Ask(TzCommand.CMD_FISCALYEAR_ARCHIVE, FiscalYearCommandTests.YearQuery(fy2027)))
					Assert.Equal(TzCommandError.eObbenix_ArchInvalidArchiveRange, answer.Result);
			}
		}
	}
}
