/*
 * Parses tagged sections of a plain-text conversion file into two date-versioned lookup tables,
 * one mapping source codes to target codes and one mapping back. A constructor reads the text from
 * a file, or from an embedded resource when the settings file is absent, and calls Parse. Import
 * and Export then pick the code valid on a given document date. The ISO subclass also collects
 * bare fixed-length codes from an [iso] section. The concrete classes choose the section tag, the
 * default file and the code length.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
namespace IxtaVik
{
	/// <summary>
	/// Класс, отвечающий за разбор простого текстового формата файла и представление его содержимого
	/// в виде словаря значений. 
	/// </summary>
	public abstract class TzFileConverter
	{
		/// <summary>
		/// Keys are source codes; each list is kept sorted by DocDate so GetValue can scan it in
		/// date order.
		/// </summary>
		private Dictionary<string, List<VATValue>> vatConvertionTable = new Dictionary<string, List<VATValue>>();
		/// <summary>
		/// Same rules keyed by target code and holding source codes, filled in the same Parse pass.
		/// </summary>
		private Dictionary<string, List<VATValue>> vatReverseConvertionTable = new Dictionary<string, List<VATValue>>();

		public TzFileConverter(string fileName, string tagName)
		{
			FileContent = File.ReadAllText(fileName);
			Parse(FileContent, tagName, vatConvertionTable, vatReverseConvertionTable);
		}

		public TzFileConverter(string tagName, string resourceFileName, string resource)
		{
			// Falls back to the built-in resource text when no file exists at that path.
			if (File.Exists(resourceFileName))
			{
				FileContent = File.ReadAllText(resourceFileName);
			}
			else
			{
				FileContent = resource;
			}

			Parse(FileContent, tagName, vatConvertionTable, vatReverseConvertionTable);
		}

		/// <summary>
		/// Kept so subclasses can run further parsing over the same text after the base constructor
		/// has finished.
		/// </summary>
		protected string FileContent
		{
			get;
			private set;
		}

		/// <summary>
		/// Matches one 'source = target' rule; either side may be empty because both groups use *.
		/// </summary>
		private const string valuesExpresion = @"(?<vatCodeSource>[\w\d]*)\s*=\s*(?<vatCodeTagret>[\w\d]*)";

		#region static

		private static string GetExpression(string tagName)
		{
			// Matches '[tag]' followed either by a line break or by '[dd?mm?yyyy]', then captures
			// a rules block of letters, digits, '=' and whitespace. The tag name is inserted as
			// regex text, and the '.' in the date part matches any character.
			return @"\[" + tagName + @"\]\s*(([\n\r])|(\[(?<date>\d{2}.\d{2}.\d{4})\]))(?<rules>[\n\r\w\d\=\s]*)";
		}

		#region VATValue

		/// <summary>
		/// Разбор простого текстового формата файла. 
		/// </summary>
		public static void Parse(string fileContent, string tagName, Dictionary<string, List<VATValue>> vatConvertionTable, Dictionary<string, List<VATValue>> vatReverseConvertionTable)
		{
			Regex regEx = new Regex(GetExpression(tagName));
			Regex vatEx = new Regex(valuesExpresion, RegexOptions.Compiled);
			MatchCollection matches = regEx.Matches(fileContent);

			foreach (Match match in matches)
			{
				// Undated sections get DateTime.MinValue, so their rules apply to every date
				// unless a later-dated section overrides them.
				DateTime documentDate = DateTime.MinValue;

				if (match.Groups["date"].Success)
				{
					// Throws FormatException when the captured text does not fit dd.MM.yyyy
					// exactly, for example '31-12-2020', which the loose pattern still captures.
					documentDate = DateTime.ParseExact(match.Groups["date"].Value, @"dd.MM.yyyy", null);
				}

				if (match.Groups["rules"].Success)
				{
					MatchCollection vatMatches = vatEx.Matches(match.Groups["rules"].Value);

					foreach (Match vatMatch in vatMatches)
					{
						string vatSource = vatMatch.Groups["vatCodeSource"].Value;
						string vatTarget = vatMatch.Groups["vatCodeTagret"].Value;

						// Each rule is stored both ways: 'A = B' under date D adds (D, B) to A's
						// import list and (D, A) to B's export list.
						VATValue importvalue = new VATValue(documentDate, vatTarget);
						AddValue(vatSource, importvalue, vatConvertionTable);

						VATValue exportvalue = new VATValue(documentDate, vatSource);
						AddValue(vatTarget, exportvalue, vatReverseConvertionTable);
					}
				}
			}
		}

		/// <summary>
		/// Creates the list on the first use of a key, appends the value, and re-sorts by date
		/// after every add.
		/// </summary>
		private static void AddValue(string vatCodeSource, VATValue value, Dictionary<string, List<VATValue>> converionTable)
		{
			List<VATValue> values = null;
			if (converionTable.ContainsKey(vatCodeSource))
			{
				values = converionTable[vatCodeSource];
			}
			else
			{
				values = new List<VATValue>();
				converionTable.Add(vatCodeSource, values);
			}

			// VATValue does not override Equals, so Contains compares references and a freshly
			// created value is always added.
			if (!values.Contains(value))
			{
				values.Add(value);
			}

			// List.Sort is not stable, so entries with equal dates may end up in any order.
			values.Sort();
		}

		/// <summary>
		/// Returns the code of the last entry dated on or before the document date, or the first
		/// entry when all are later. For example, with 01.01.2019 -&gt; X and 01.01.2021 -&gt; Y,
		/// dates in 2018 and 2020 give X and a date in 2022 gives Y. An unknown code gives null.
		/// </summary>
		private static string GetValue(Dictionary<string, List<VATValue>> converionTable, string vatSourceCode, DateTime documnetDate)
		{
			if (!converionTable.ContainsKey(vatSourceCode))
			{
				return null;
			}

			List<VATValue> values = converionTable[vatSourceCode];
			VATValue result = values[0];
			foreach (VATValue mvalue in values)
			{
				// The list is sorted by date, so the first later entry ends the scan.
				if (mvalue.DocDate > documnetDate)
				{
					break;
				}
				result = mvalue;
			}

			return result.VATCode;
		}

		#endregion

		#endregion
		/// <summary>
		/// Updates only the import table; the export table gets no reverse entry. Returns newCode
		/// unchanged.
		/// </summary>
		public string AddImportValue(string vatCode, string newCode, DateTime documentDate)
		{
			AddValue(vatCode, new VATValue(documentDate, newCode), vatConvertionTable);

			return newCode;
		}

		public string AddExportValue(string vatCode, string newCode, DateTime documentDate)
		{
			AddValue(vatCode, new VATValue(documentDate, newCode), vatReverseConvertionTable);

			return newCode;
		}

		public string Import(string vatSourceCode, DateTime documnetDate)
		{
			return GetValue(vatConvertionTable, vatSourceCode, documnetDate);
		}

		public string Export(string vatTargetCode, DateTime documnetDate)
		{
			return GetValue(vatReverseConvertionTable, vatTargetCode, documnetDate);
		}

		/// <summary>
		/// Returns the import table's keys when isImport is true, otherwise the export table's
		/// keys.
		/// </summary>
		public List<string> GetValues(bool isImport)
		{
			List<string> result = new List<string>();

			foreach (string key in (isImport ? vatConvertionTable : vatReverseConvertionTable).Keys)
			{
				result.Add(key);
			}

			return result;
		}

		public IEnumerable<DateTime> GetDates(string vatCode)
		{
			// Throws KeyNotFoundException for a code that is not in the import table; dates come
			// out in the sorted list order.
			return vatConvertionTable[vatCode].Select(v => v.DocDate);
		}

		public class VATValue : System.IComparable<VATValue>
		{
			public readonly DateTime DocDate = DateTime.MinValue;
			public readonly string VATCode = string.Empty;

			public VATValue(DateTime docDate, string vatCode)
			{
				this.DocDate = docDate;
				this.VATCode = vatCode;
			}

			/// <summary>
			/// Orders by date only, which Sort and GetValue rely on; the code plays no part.
			/// </summary>
			public int CompareTo(VATValue other)
			{
				return DocDate.CompareTo(other.DocDate);
			}
		}
	}

	public abstract class TzISOFileConverter : TzFileConverter
	{
		#region static

		/// <summary>
		/// Requires a line break right after '[iso]', then captures letters, digits and whitespace
		/// up to the first other character, such as '['.
		/// </summary>
		private const string isoExpression = @"\[iso\]\s*(\n)(?<codes>[\n\r\w\d\s]*)";
		#endregion
		private List<string> isoValues = new List<string>();

		public TzISOFileConverter(string fileName, string tagName)
			: base(fileName, tagName)
		{
			ParseISOValues(FileContent);
		}

		public TzISOFileConverter(string tagName, string resourceFileName, string resource)
			: base(tagName, resourceFileName, resource)
		{
			ParseISOValues(FileContent);
		}

		private void ParseISOValues(string fileContent)
		{
			// For a length of 3 this builds '\w{3}'; the doubled braces are format escapes.
			string expression = string.Format(@"\w{{{0}}}", ISOSymbolsCount);

			Regex regEx = new Regex(isoExpression);
			Regex isoEx = new Regex(expression, RegexOptions.Compiled);

			MatchCollection matches = regEx.Matches(fileContent);
			foreach (Match match in matches)
			{
				if (match.Groups["codes"].Success)
				{
					// Runs of word characters are cut into consecutive chunks of the set length,
					// so 'ABCDEFG' with length 3 yields ABC and DEF, and the leftover G is
					// dropped.
					MatchCollection isoMatches = isoEx.Matches(match.Groups["codes"].Value);

					foreach (Match isoMatch in isoMatches)
					{
						// Stored upper-cased so that GetISOValue can match input regardless of
						// case.
						isoValues.Add(isoMatch.Value.ToUpper());
					}
				}
			}
		}

		public virtual string ISOCodeColumnName
		{
			get { return "code"; }
		}

		public virtual string NameCodeColumnName
		{
			get { return "name"; }
		}

		protected virtual int ISOSymbolsCount
		{
			get { return 2; }
		}

		public List<string> ISOValues
		{
			get { return isoValues; }
		}

		/// <summary>
		/// A code already in the ISO list comes back upper-cased. Any other code goes through the
		/// import table with DateTime.MinValue, which selects the earliest-dated mapping, or null
		/// if the code is unknown.
		/// </summary>
		public string GetISOValue(string sourceCode)
		{
			return ISOValues.Contains(sourceCode.ToUpper()) ? sourceCode.ToUpper() : Import(sourceCode, DateTime.MinValue);
		}

		/// <summary>
		/// Returns each ISO code that has no row in the table with that value in the overridable
		/// ISO code column.
		/// </summary>
		public List<string> GetNewISOCodes(System.Data.DataTable dtISO)
		{
			List<string> result = new List<string>();

			foreach (string iso in isoValues)
			{
				if (dtISO.Select(string.Format("{0} = '{1}'", ISOCodeColumnName, iso)).Length == 0)
				{
					result.Add(iso);
				}
			}

			return result;
		}
	}

	public class TzVATFileConverter : TzFileConverter
	{
		public TzVATFileConverter(string fileName)
			: base(fileName, "vat")
		{
		}

		/// <summary>
		/// Uses the file named in the settings if it exists, otherwise the embedded VATconv
		/// resource.
		/// </summary>
		public TzVATFileConverter()
			: base("vat", TzTypesSettings.VATConvertionsFileName, Properties.Resources.VATconv)
		{ }

	}

	public class TzCurrencyFileConverter : TzISOFileConverter
	{

		public TzCurrencyFileConverter(string fileName)
			: base(fileName, "currency")
		{
		}

		public TzCurrencyFileConverter()
			: base("currency", TzTypesSettings.CurrencyConvertionsFileName, Properties.Resources.currencyConv)
		{ }


		public override string ISOCodeColumnName
		{
			get { return "isoCode"; }
		}

		/// <summary>
		/// Currency codes are three characters long, so the [iso] section is cut into
		/// three-character chunks.
		/// </summary>
		protected override int ISOSymbolsCount
		{
			get { return 3; }
		}
	}

	public class TzCountryFileConverter : TzISOFileConverter
	{

		public TzCountryFileConverter(string fileName)
			: base(fileName, "country")
		{
		}

		public TzCountryFileConverter()
			: base("country", TzTypesSettings.CountryConvertionsFileName, Properties.Resources.CountryConv)
		{
		}

		public override string ISOCodeColumnName
		{
			get { return "code"; }
		}
	}

	public class TzLanguageFileConverter : TzISOFileConverter
	{

		public TzLanguageFileConverter(string fileName)
			: base(fileName, "language")
		{
		}

		public TzLanguageFileConverter()
			: base("language", TzTypesSettings.LanguageConvertionsFileName, Properties.Resources.LanguageConv)
		{ }

		public override string ISOCodeColumnName
		{
			get { return "code"; }
		}
	}
}
