using System;
using System.Collections.Generic;
using System.Threading;
using IxtaVik;
using Obbenix.Core.Migration;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Budgets;
using Obbenix.Core.Migration.Model.Coas;
using Obbenix.Core.Migration.Model.Parties;
using Obbenix.Core.Migration.Model.Transactions;
using Obbenix.Core.Migration.Model.Vats;
using Obbenix.Tests.Server;
using Obbenix.Tests.SqlServer;
using PelvaTor;
using PelvaTor.Features.Migration;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Ziel der Sage-Migration: ImportTarget bildet das Modell des Sage-Mandanten mit den Mappern auf Tabellen ab, der
	/// Importer schickt sie über den Import des Servers (TzCommand.UpdateData) in den offenen Mandanten.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class SageMigrationImportTests
	{
		readonly TzServerFixture fixture;

		public SageMigrationImportTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>Protokoll der Migration, wie es der Assistent führt (hier nur gesammelt)</summary>
		class Log : IView
		{
			public readonly List<string> Errors = new List<string>();
			public bool HasErrors => Errors.Count > 0;
			public bool HasWarnings { get; private set; }
			public void ShowInfo(string caption, string message, object infoObject = null) { }
			public void ShowError(string caption, string message, Exception exception = null) { Errors.Add(message); }
			public void ShowWarning(string caption, string message) { HasWarnings = true; }
			public void ClearLog() { }
			public void SaveLog(string logPath) { }
		}

		class Progress : IProgressor
		{
			public int Value { get; set; }
			public string CustomText { get; set; }
		}

		/// <summary>Ein Modell ohne Daten ausser den Kontobereichen</summary>
		static ModelData ModelWithAccountAreas(params AccountArea[] areas)
		{
			return new ModelData
			{
				VatPeriods = new VatPeriod[0], Currencies = new Currency[0], Languages = new Language[0], Countries = new Country[0],
				NumRanges = new NumRange[0], Banks = new Bank[0], PayTerms = new PayTerm[0], Coas = new Coa[0], AccountAreas = areas,
				CostCenters = new CostCenter[0], Budgets = new Budget[0], BankAccounts = new BankAccount[0], Parties = new Party[0],
				Transactions = new Transaction[0], Invoices = new Invoice[0], Payments = new Payment[0], PaymentRuns = new PaymentRun[0]
			};
		}

		int AccountAreasNamed(string name)
		{
			using (var db = fixture.OpenDatabase())
				return Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT COUNT(*) FROM [AccountArea] a JOIN [Client] c ON c.[clientID] = a.[clientFID] " +
					"WHERE c.[name] = @c AND a.[name] = @n", null,
					new System.Data.SqlClient.SqlParameter("@c", TzServerFixture.ClientName), new System.Data.SqlClient.SqlParameter("@n", name)));
		}

		void Migrate(ModelData model, Log log, Progress progress)
		{
			using (TzClient client = ImportIntoClientTests.Login(fixture))
			{
				var importer = new Importer(client, log, progress, Guid.Empty, false, string.Empty, "SAGE");
				new ImportTarget(client, importer, "SAGE", new MappingSettings(false)).SetModelData(log, model, CancellationToken.None);
				client.Disconnect();
			}
		}

		[Fact]
		public void AnAccountAreaOfTheSageClientLandsInTheOpenClient()
		{
			string name = "Sage " + Guid.NewGuid().ToString("N").Substring(0, 8);
			var log = new Log();
			var progress = new Progress();

			Migrate(ModelWithAccountAreas(new AccountArea(name, true)), log, progress);

			Assert.Empty(log.Errors);
			Assert.Equal(100, progress.Value);
			Assert.Equal(1, AccountAreasNamed(name));
		}
	}
}
