using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// ISO-Codes der Seite Stammdaten ▸ Land (015 TzISODataViewManager.ConvertMethod): CheckISOTable prüft die Codes gegen die
	/// Liste [iso] der Ressource CountryConv (030), der Dialog TzFormISOConvertion bietet diese Liste zur Umsetzung an.
	/// </summary>
	public class TzFormISOConvertionTests
	{
		static void Press(Control grid, Keys key)
		{
			typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new Message(), key });
		}

		[Fact]
		public void AnInvalidCountryCodeIsConvertedToACodeOfTheIsoList()
		{
			var converter = new TzCountryFileConverter();
			var countries = new DataTable("Country");
			countries.Columns.Add("code");
			countries.Columns.Add("name");
			countries.Rows.Add("CH", "Schweiz");
			countries.Rows.Add("SW", "Swasiland");
			countries.Rows.Add("SW", "Eswatini"); // derselbe ungültige Code in einer zweiten Zeile
			// ohne Fenster fragt CheckISOTable nicht: nur die ungültigen Codes, ohne Regel keine Umsetzung
			Dictionary<string, string> wrong = converter.CheckISOTable(countries, null);
			Assert.Equal(new[] { "SW" }, wrong.Keys);

			using (var form = new TzFormISOConvertion(wrong, converter.ISOValues, new Dictionary<string, string> { { "SW", "Swasiland" } }))
			{
				var grid = (TzGrid)typeof(TzFormISOConvertion).GetField("convertionGrid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				grid.ActivateCell(grid.Rows.Cast<TzRow>().Single(), "convertedCode");
				Press(grid, Keys.F2);
				((TzGridComboBox)grid.Columns["convertedCode"].EditControl).Value = "SZ";
				Press(grid, Keys.Enter);
				Assert.Equal("SZ", form.ConverionValues["SW"]);
			}
		}

		/// <summary>Stammdaten ▸ Sprache (015 TzLanguageDVManager): dieselbe Prüfung gegen die Liste [iso] von LanguageConv (ISO 639-1)</summary>
		[Fact]
		public void TheLanguagePageChecksLanguageCodesAgainstTheIso639List()
		{
			var converter = new TzLanguageFileConverter();
			var languages = new DataTable("Language");
			languages.Columns.Add("code");
			languages.Columns.Add("name");
			languages.Rows.Add("DE", "Deutsch");
			languages.Rows.Add("GE", "German");
			Assert.Equal(new[] { "GE" }, converter.CheckISOTable(languages, null).Keys);
			Assert.Contains("FR", converter.GetNewISOCodes(languages));
		}
	}
}
