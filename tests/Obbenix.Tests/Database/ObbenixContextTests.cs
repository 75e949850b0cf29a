using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using IxtaVik;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Obbenix.Core.Application;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using Obbenix.Core.Data.Model;
using Obbenix.Core.Infrastructure;
using Obbenix.Core.Infrastructure.Providers;
using Obbenix.Tests.SqlServer;
using Xunit;
using DTO = Obbenix.Core.Server.Domain.CamtReports.DTO;

namespace Obbenix.Tests.Database
{
	/// <summary>EF Core (009 ObbenixContext) über Microsoft.Data.SqlClient auf einer Firmendatenbank aus dem Skript (014) im SQL-Server-Stand-in.</summary>
	public class ObbenixContextTests : IClassFixture<SqlStandInFixture>
	{
		readonly SqlStandInFixture server;
		public ObbenixContextTests(SqlStandInFixture server) { this.server = server; }

		/// <summary>Mandant und Geschäftsjahr, wie sie der Server dem Kontext gibt.</summary>
		sealed class ClientContext : IClientContextAccessor
		{
			public ClientContext(int clientId) { ClientId = clientId; }
			public Guid ClientGuid => Guid.Empty;
			public int ClientId { get; }
			public int FiscalYearId => 1;
			public int ReportLanguageId => 1;
		}

		ObbenixContext Context(string database) => Context(database, false, out _);

		/// <summary>Firmendatenbank aus dem Skript; der Kontext wie im Server über die offene Verbindung (System.Data.SqlClient),
		/// auf Wunsch mit einer Transaktion der Verbindung (ObbenixContextProvider setzt sie mit UseTransaction ein).</summary>
		ObbenixContext Context(string database, bool begin, out ConnectionAccessor accessor)
		{
			using (var manager = new TzSQLManager())
			{
				Assert.Null(manager.Connect("127.0.0.1," + server.Port, false, "sa", "sa"));
				Assert.Null(manager.CreateDradeRen(database, true, true, null, null, true));
				manager.Disconnect();
			}
			// wie im Server: die offene Verbindung der Sitzung (System.Data.SqlClient) über den ObbenixContextProvider
			SqlConnection connection = server.Open(database);
			accessor = new ConnectionAccessor(connection);
			if (begin) accessor.Transaction = connection.BeginTransaction();
			return new ObbenixContextProvider(accessor, new LoggerFactory()).GetContext();
		}

		internal sealed class ConnectionAccessor : IDbContextAccessor
		{
			public ConnectionAccessor(DbConnection connection) { Connection = connection; }
			public DbConnection Connection { get; }
			public DbTransaction Transaction { get; set; }
		}

		[Fact]
		public void CamtReportsSavedInOneBatchComeBackThroughTheRepository()
		{
			using (ObbenixContext context = Context("EfCamt"))
			{
				var day = new DateTime(2024, 3, 1);
				// fünf Auszüge in einem SaveChanges: EF Core sendet sie als MERGE ... OUTPUT INTO @inserted0
				var rows = Enumerable.Range(0, 5).Select(i => new CamtReport
				{
					ClientId = i < 4 ? 7 : 8, DateFrom = day.AddDays(i * 10), DateUntil = day.AddDays(i * 10 + 9),
					IBAN = "CH93007620116238529" + i, BankAccountNumber = "", AltIban = "", FileId = "camt053-" + i, Type = 53, Processed = i == 0
				}).ToList();
				context.CamtReports.AddRange(rows);
				Assert.Equal(5, context.SaveChanges());
				Assert.Equal(5, rows.Select(r => r.CamtReportId).Distinct().Count());
				Assert.All(rows, r => Assert.True(r.CamtReportId > 0));

				var repository = new CamtReportRepository(context, new ClientContext(7));
				DTO.CamtReport second = repository.GetById(rows[1].CamtReportId, CancellationToken.None).Result;
				Assert.Equal("CH930076201162385291", second.IBAN);
				Assert.Equal("camt053-1", second.FileId);
				Assert.Equal(day.AddDays(10), second.DateFrom);
				Assert.False(second.Processed);
				Assert.True(repository.GetById(rows[0].CamtReportId, CancellationToken.None).Result.Processed);
				// Auszug eines anderen Mandanten bleibt verborgen
				Assert.Null(repository.GetById(rows[4].CamtReportId, CancellationToken.None).Result);
				Assert.Equal(4, repository.GetAll(CancellationToken.None).Result.Count());

				// Zeitraum 15.3.-5.4. überschneidet die Auszüge 11.3.-20.3., 21.3.-30.3. und 31.3.-9.4.
				var found = repository.GetReports(null, null, null, day.AddDays(14), day.AddDays(35), 53, null, CancellationToken.None).Result
					.Select(r => r.FileId).OrderBy(f => f).ToArray();
				Assert.Equal(new[] { "camt053-1", "camt053-2", "camt053-3" }, found);
				var byIban = repository.GetReports(null, "CH930076201162385292", null, day, day.AddYears(1), null, null, CancellationToken.None).Result;
				Assert.Equal("camt053-2", Assert.Single(byIban).FileId);
			}
		}

		[Fact]
		public void CamtReportOfAnAccountWithOnlyAnAlternativeIbanIsFoundByIt()
		{
			using (ObbenixContext context = Context("EfCamtAlt"))
			{
				// Bankkonto nur mit QR-IBAN: der ReportSaver speichert IBAN und AltIban des Bankkontos
				var day = new DateTime(2024, 3, 1);
				context.CamtReports.Add(new CamtReport { ClientId = 7, DateFrom = day, DateUntil = day.AddDays(30), IBAN = "", BankAccountNumber = "",
					AltIban = "CH4431999123000889012", FileId = "camt053-qr", Type = 53 });
				context.SaveChanges();

				var found = new CamtReportRepository(context, new ClientContext(7))
					.GetReports("", "", "CH4431999123000889012", day, day.AddDays(30), 53, null, CancellationToken.None).Result;
				Assert.Equal("camt053-qr", Assert.Single(found).FileId);
			}
		}

		[Fact]
		public void AccountsSavedInATransactionAreFoundByCodeWithVatBalanceAndTemplate()
		{
			ConnectionAccessor accessor;
			using (ObbenixContext context = Context("EfKonten", true, out accessor))
			{
				var chf = new Currency { clientFID = 7, IsoCode = "CHF", Symbol = "Fr.", Name = "Franken", Rate = 1m, Unit = 1m };
				var vat = new Vat { clientFID = 7, code = "UN81", description = "Umsatzsteuer 8.1%" };
				var coa = new Coa { clientFID = 7, name = "KMU", isMaster = true, CoaTreeViews = new List<CoaTreeView>() };
				var other = new Coa { clientFID = 8, name = "Andere", CoaTreeViews = new List<CoaTreeView>() };
				Account Konto(Coa plan, string code, decimal start, Vat v) => new Account
				{
					AccTypeFID = 1, startingBalance = start, startingBalanceFC = start, Currency = chf, Vat = v,
					CoaTreeView = new CoaTreeView { Coa = plan, code = code, name = "Konto " + code, type = 1 }
				};
				var accounts = new[] { Konto(coa, "1000", 100m, null), Konto(coa, "1020", 2500.5m, null), Konto(coa, "3200", 0m, vat), Konto(coa, "6500", 0m, vat), Konto(other, "3200", 0m, null) };
				context.Accounts.AddRange(accounts);
				context.SaveChanges();
				context.Balances.Add(new Balance { AccountFID = accounts[1].AccountID, FiscalYearFID = 1, AmountDebit = 1200.25m, AmountCredit = 300m, NumDebit = 2, NumCredit = 1 });
				context.SaveChanges();

				var repository = new AccountRepository(context, new ClientContext(7));
				var sales = repository.GetByCode("3200", CancellationToken.None).Result;
				Assert.Equal(accounts[2].AccountID, sales.Id);
				Assert.Equal("UN81", sales.VatCode);
				var bank = repository.GetByCode("1020", CancellationToken.None).Result;
				Assert.Equal(2500.5m, bank.StartingBalance);
				Assert.Null(bank.VatCode);
				Assert.Null(repository.GetByCode("9999", CancellationToken.None).Result);
				Assert.Equal(accounts[4].AccountID, new AccountRepository(context, new ClientContext(8)).GetByCode("3200", CancellationToken.None).Result.Id);

				var balance = repository.GetAccountBalance("1020", 1, CancellationToken.None).Result;
				Assert.Equal(1200.25m, balance.AmountDebit);
				Assert.Equal(300m, balance.AmountCredit);

				var template = new Template { TemplateColumns = new[] { new TemplateColumn { Index = 0, Type = ColumnType.Date }, new TemplateColumn { Index = 3, Type = ColumnType.Amount } } };
				repository.SaveTemplate("1020", template, CancellationToken.None).Wait();
				accessor.Transaction.Commit();
			}
			// bestätigt: über eine neue Verbindung sichtbar
			using (ObbenixContext context = Context("EfKonten"))
			{
				Template saved = new AccountRepository(context, new ClientContext(7)).GetTemplate("1020", CancellationToken.None).Result;
				Assert.Equal(new[] { ColumnType.Date, ColumnType.Amount }, saved.TemplateColumns.Select(c => c.Type).ToArray());
				Assert.Equal(3, saved.TemplateColumns[1].Index);
			}
		}
	}
}
