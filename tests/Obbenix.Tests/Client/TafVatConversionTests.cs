using System;
using System.Data;
using System.IO;
using System.Linq;
using ATM;
using IxtaVik;
using TelbeNix;
using Xunit;
using static Obbenix.Tests.Client.ImportIntoClientTests;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// MWST-Umschlüsselung beim TAF-Import (015 TzVATConverter mit IxtaVik.TzVATFileConverter): TAFParser legt die
	/// Steuersätze der Datei unter dem Code an, den die Umschlüsselungsdatei des Imports ("[vat]", Quelle = Ziel) nennt.
	/// </summary>
	public class TafVatConversionTests : IDisposable
	{
		readonly string folder = Path.Combine(Path.GetTempPath(), "obbenix-tafvat-" + Guid.NewGuid().ToString("N"));

		public TafVatConversionTests()
		{
			Directory.CreateDirectory(folder);
			File.WriteAllLines(Path.Combine(folder, "mandant.taf"), new[]
			{
				"{Acc AccId=2200 Text=\"Geschuldete MWST\" Type=1}",
				"{Tax TaxId=UStn Text=\"Umsatzsteuer normal\" AccId=2200 Rate=8.1 Quote=8.1 NetIn=1}",
				"{Tax TaxId=VSMn Text=\"Vorsteuer Material\" AccId=2200 Rate=8.1 Quote=8.1 NetIn=1}",
			});
		}

		public void Dispose()
		{
			Directory.Delete(folder, true);
		}

		TzImportSettings SettingsWithConversionFile(string path)
		{
			TzImportSettings settings = Settings();
			settings.ImportVatConversionKind = TzImportVatConversionKind.File;
			settings.VatConvertPath = path;
			// unbekannte Codes nicht im Dialog (TzFormVATConversion) nachfragen
			settings.IsVATConvert = false;
			return settings;
		}

		[Fact]
		public void TaxRatesGetTheCodesOfTheConversionFileAndUnknownCodesStay()
		{
			string conversion = Path.Combine(folder, "vatconv.txt");
			File.WriteAllText(conversion, "[vat]\nUStn = N81\nEVn = E81\n");

			using (TAFParser parser = new TAFParser(SettingsWithConversionFile(conversion), Path.Combine(folder, "mandant.taf"), TAFParserSource.TAF))
			{
				Assert.Null(Parse(parser));

				string code = TzAttributProvider.GetShortName(TzVATFilter.code);
				DataTable vat = parser.ResultDS.Tables[TzTableProvider.Instance[TzTable.Tax].TableName];
				string[] codes = vat.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[code])).OrderBy(c => c).ToArray();
				Assert.Equal(new[] { "N81", "VSMn" }, codes);

				// der Satz zum Steuercode trägt denselben umgeschlüsselten Code
				DataTable rates = parser.ResultDS.Tables[TzTableProvider.Instance[TzTable.VATRate].TableName];
				string rate = TzAttributProvider.GetShortName(TzVATRateFrnFilter.VATrate);
				Assert.Equal(new[] { "N81", "VSMn" }, rates.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[rate])).OrderBy(c => c).ToArray());
			}
		}

		[Fact]
		public void AMissingConversionFileBreaksTheParsingWithItsName()
		{
			string missing = Path.Combine(folder, "fehlt.txt");

			using (TAFParser parser = new TAFParser(SettingsWithConversionFile(missing), Path.Combine(folder, "mandant.taf"), TAFParserSource.TAF))
			{
				string message = Parse(parser);
				Assert.NotNull(message);
				Assert.Contains("fehlt.txt", message);
			}
		}
	}
}
