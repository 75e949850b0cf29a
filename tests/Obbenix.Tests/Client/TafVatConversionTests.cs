using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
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
				// mit dem Satz der Datei
				Assert.All(rates.Rows.Cast<DataRow>(), r => Assert.Equal(8.1m, Convert.ToDecimal(r[TzAttributProvider.GetShortName(TzVATRateFilter.rate)])));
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
			/// <summary>
		/// Ruft TzVATConverter.GetVATConverted für einen Code ohne Regel auf, wie die TAF-Objekte es tun; der Dialog
		/// TzFormVATConversion, der sich dann öffnet, wird von answer bedient (null: ohne Wahl schliessen).
		/// </summary>
		static string ConvertAsking(TzVATConverter converter, string vatCode, Func<TzFormVATConversion, string> answer, out int dialogs)
		{
			int shown = 0;
			Exception failure = null;
			string result;
			using (Timer driver = new Timer { Interval = 200 })
			{
				driver.Tick += (s, e) =>
				{
					foreach (TzFormVATConversion dialog in Application.OpenForms.OfType<TzFormVATConversion>().Where(f => f.Visible).ToList())
					{
						shown++;
						try
						{
							string target = answer(dialog);
							if (target == null)
								dialog.Close();
							else
							{
								((ComboBox)dialog.Controls.Find("cmb_To", true).Single()).SelectedItem = target;
								((Button)dialog.Controls.Find("btn_Add", true).Single()).PerformClick();
							}
						}
						catch (Exception ex)
						{
							failure = ex;
							dialog.Close();
						}
					}
				};
				driver.Start();
				result = converter.GetVATConverted(vatCode, true, new DateTime(2026, 1, 1));
			}
			Assert.Null(failure);
			dialogs = shown;
			return result;
		}

		[Fact]
		public void AnUnknownCodeIsAskedForOnceAndGetsTheTargetChosenAmongTheFilesTargets()
		{
			string conversion = Path.Combine(folder, "vatconv.txt");
			File.WriteAllText(conversion, "[vat]\nUSt81 = N81\nVSt81 = V81\n");
			TzVATConverter converter = new TzVATConverter(TzImportVatConversionKind.File, conversion, null);
			string[] offered = null;

			int dialogs;
			Assert.Equal("N81", ConvertAsking(converter, "UStn", dialog =>
			{
				Assert.Equal("UStn", dialog.tb_From.Text);
				offered = ((ComboBox)dialog.Controls.Find("cmb_To", true).Single()).Items.Cast<string>().ToArray();
				return "N81";
			}, out dialogs));
			Assert.Equal(1, dialogs);
			Assert.Equal(new[] { "N81", "V81" }, offered);

			// die gewählte Regel gilt für die weiteren Sätze der Datei: kein zweiter Dialog
			Assert.Equal("N81", ConvertAsking(converter, "UStn", dialog => "V81", out dialogs));
			Assert.Equal(0, dialogs);
		}

		[Fact]
		public void ACodeLeftWithoutChoiceStaysUnconvertedAndIsNotAskedAgain()
		{
			string conversion = Path.Combine(folder, "vatconv.txt");
			File.WriteAllText(conversion, "[vat]\nUSt81 = N81\n");
			TzVATConverter converter = new TzVATConverter(TzImportVatConversionKind.File, conversion, null);

			int dialogs;
			Assert.Null(ConvertAsking(converter, "VSMn", dialog => null, out dialogs));
			Assert.Equal(1, dialogs);
			Assert.Null(ConvertAsking(converter, "VSMn", dialog => "N81", out dialogs));
			Assert.Equal(0, dialogs);
		}
	}
}
