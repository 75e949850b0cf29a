using System;
using System.Linq;
using System.Threading;
using IxtaVik;
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Application;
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

		ObbenixContext Context(string database)
		{
			using (var manager = new TzSQLManager())
			{
				Assert.Null(manager.Connect("127.0.0.1," + server.Port, false, "sa", "sa"));
				Assert.Null(manager.CreateDradeRen(database, true, true, null, null, true));
				manager.Disconnect();
			}
			var options = new DbContextOptionsBuilder<ObbenixContext>()
				.UseSqlServer($"Data Source=127.0.0.1,{server.Port};Initial Catalog={database};User ID=sa;Password=sa;Pooling=false").Options;
			return new ObbenixContext(options);
		}

		[Fact]
		public void CamtReportsSavedInOneBatchComeBackThroughTheRepository()
		{
			using (ObbenixContext context = Context("EfCamt"))
			{
				var day = new DateTime(2024, 3, 1);
				// fünf Auszüge in einem SaveChanges: EF Core sendet sie als MERGE ... OUTPUT INTO @inserted0
				var rows = Enumerable.Range(0, 5).Select(i => new Obbenix.Core.Data.Model.CamtReport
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
	}
}
