using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using ATM;
using IxtaVik;
using TelbeNix;
using Xunit;
using static Obbenix.Tests.Client.ImportIntoClientTests;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Import einer TAF-Datei aus Sage Sesam und ihrer CSV-Form (015 TAFParser): aus den TAF-Objekten werden die Zeilen
	/// des DataSets, das TzFormImport mit TzCommand.UpdateData an den Server schickt.
	/// </summary>
	public class TafImportTests : IDisposable
	{
		readonly string folder = Path.Combine(Path.GetTempPath(), "obbenix-taf-" + Guid.NewGuid().ToString("N"));

		public TafImportTests()
		{
			Directory.CreateDirectory(folder);
		}

		public void Dispose()
		{
			Directory.Delete(folder, true);
		}

		[Fact]
		public void TafAccountsBecomeAccountsAndCostCentres()
		{
			string path = Path.Combine(folder, "mandant.taf");
			File.WriteAllLines(path, new[]
			{
				"// Sesam-Export: Sachkonten und eine Kostenstelle",
				"{FCur CurId=EUR Rate=0.95 Unit=1}",
				"{Acc AccId=1000 Text=\"Kasse\" Type=0}",
				"{Acc AccId=2000 Text=\"Kreditoren\" Type=1}",
				"{Acc AccId=3200 Text=\"Warenertrag\" Type=3}",
				"{Acc AccId=4000 Text=\"Materialaufwand\" Type=2 CurId=EUR}",
				"{Acc AccId=K10 Text=\"Verwaltung\" Type=4}",
			});

			using (TAFParser parser = new TAFParser(Settings(), path, TAFParserSource.TAF))
			{
				Assert.Null(Parse(parser));

				DataSet ds = parser.ResultDS;
				DataTable accounts = ds.Tables[TzTableProvider.Instance[TzTable.Account].TableName];
				DataTable currencies = ds.Tables[TzTableProvider.Instance[TzTable.Currency].TableName];
				DataTable costCentres = ds.Tables[TzTableProvider.Instance[TzTable.CostCenter].TableName];
				string code = TzAttributProvider.GetShortName(TzAccountFrnFilter.code);
				string name = TzAttributProvider.GetShortName(TzAccountFrnFilter.name);
				string type = TzAttributProvider.GetShortName(TzAccountFilter.accTypeFID);
				string money = TzAttributProvider.GetShortName(TzAccountFilter.isMoneyAcc);
				string currency = TzAttributProvider.GetShortName(TzAccountFilter.currencyFID);
				Func<string, DataRow> account = c => accounts.Select(code + " = '" + c + "'").Single();

				Assert.Equal(4, accounts.Rows.Count);
				// TAF-Kontotypen: aktiv, passiv, Ertrag, Aufwand
				Assert.Equal((int)TzAccountTypeEnum.Assets, Convert.ToInt32(account("1000")[type]));
				Assert.Equal((int)TzAccountTypeEnum.Liabilities, Convert.ToInt32(account("2000")[type]));
				Assert.Equal((int)TzAccountTypeEnum.Revenue, Convert.ToInt32(account("3200")[type]));
				Assert.Equal((int)TzAccountTypeEnum.Cost, Convert.ToInt32(account("4000")[type]));
				Assert.Equal("Kasse", account("1000")[name]);
				// Konten 1000-1080 sind flüssige Mittel
				Assert.True(Convert.ToBoolean(account("1000")[money]));
				Assert.NotEqual(true, account("2000")[money] as bool?);

				// das Fremdwährungskonto zeigt auf die Währung aus FCur
				DataRow eur = currencies.Select(TzAttributProvider.GetShortName(TzCurrencyFilter.isoCode) + " = 'EUR'").Single();
				Assert.Equal(0.95m, Convert.ToDecimal(eur[TzAttributProvider.GetShortName(TzCurrencyFilter.rate)]));
				Assert.Equal(Convert.ToInt32(eur[TzAttributProvider.GetShortName(TzCurrencyFilter.currencyID)]), Convert.ToInt32(account("4000")[currency]));

				// Typ 4 ist keine Kontoart: daraus wird eine Kostenstelle
				DataRow centre = costCentres.Rows.Cast<DataRow>().Single();
				Assert.Equal("K10", centre[TzAttributProvider.GetShortName(TzCostCenterFilter.code)]);
				Assert.Equal("Verwaltung", centre[TzAttributProvider.GetShortName(TzCostCenterFilter.name)]);
			}
		}

		[Fact]
		public void ACsvLineWithMoreValuesThanTheHeaderIsRefusedWithTheParsersMessage()
		{
			File.WriteAllLines(Path.Combine(folder, "sfbkto.csv"), new[]
			{
				"AccId,Text,Type",
				"1000,\"Kasse\",0",
				"1020,\"Bank\",0,überzählig",
			});

			using (TAFParser parser = new TAFParser(Settings(), folder, TAFParserSource.CSV))
			{
				Assert.Equal("Line:3 Parsing Error '1020,\"Bank\",0,überzählig'", Parse(parser));
			}
		}

		[Fact]
		public void ACsvFileWithAnUnknownNameIsSplitAtTheSeparatorDetectedInIt()
		{
			string path = Path.Combine(folder, "konten.csv");
			File.WriteAllLines(path, new[] { "AccId;Text;Type", "1000;\"Kasse\";0" });

			using (TAFParser parser = new TAFParser(Settings(), path, TAFParserSource.CSV))
			{
				Assert.Null(Parse(parser));
				DataTable accounts = parser.ResultDS.Tables[TzTableProvider.Instance[TzTable.Account].TableName];
				Assert.Equal("Kasse", accounts.Rows.Cast<DataRow>().Single()[TzAttributProvider.GetShortName(TzAccountFrnFilter.name)]);
			}
		}

		// TAFBlg sortiert die Buchungen eines Belegs, damit die markierte (Flags=1) vorne steht: von ihr nimmt der offene Posten die Beträge
		[Fact]
		public void TheFlaggedBookingOfAVoucherIsSortedFirst()
		{
			using (TAFParser parser = new TAFParser(Settings(), Path.Combine(folder, "mandant.taf"), TAFParserSource.TAF))
			{
				var bookings = new[] { 0, 1, 0 }.Select(flags =>
				{
					var bk = (TAFBkObject)parser.GetTableInfo(TAFTable.Bk).CreateTAFObject();
					bk[TAFBkEnum.Flags].Value = flags;
					return bk;
				}).ToList();
				bookings.Sort(new TAFBkObjectComparer());
				Assert.Equal(1, bookings[0][TAFBkEnum.Flags].IntValue);
			}
		}
	}
}
