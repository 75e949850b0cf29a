/*
 * Loads a text of dated code-conversion rules, either from a given file or from a settings file
 * with an embedded resource as fallback, and answers date-dependent lookups in both directions.
 * Each constructor reads the whole text into FileContent and immediately parses the sections
 * headed by the subclass tag into two tables: source to target and target to source. The ISO
 * subclass parses the same text again after the base constructor for an [iso] list of valid codes.
 * It uses that list to check a DataTable of codes and, when an owner form is given, lets the user
 * choose replacements for invalid codes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using TelbeNix.Properties;

namespace IxtaVik
{
    public abstract class TzFileConverter
    {
        /// <summary>
        /// Built per instance because it embeds the tag. It matches "[tag]", then either a line
        /// break or a "[dd.mm.yyyy]" date, then a rules block of word characters, '=' and
        /// whitespace that stops at the next '['.
        /// </summary>
        private string sectionExpresion ;
        private const string valuesExpresion = @"(?<vatCodeSource>[\w\d]*)\s*=\s*(?<vatCodeTagret>[\w\d]*)";
        /// <summary>
        /// Maps each source code to its target codes, each tagged with the date its section takes
        /// effect. The reverse table below maps each target back to its source, so Import and
        /// Export read separate tables.
        /// </summary>
        private Dictionary<string, List<VATValue>> vatConvertionTable = new Dictionary<string, List<VATValue>>();
        private Dictionary<string, List<VATValue>> vatReverseConvertionTable = new Dictionary<string, List<VATValue>>();

        public TzFileConverter(string fileName, string tagName)
        {
            // For example "[vat][01.01.2020]" followed by "A = B" stores A→B and B→A, both dated 1
            // January 2020. A header without a date gives DateTime.MinValue.
            sectionExpresion = @"\[" + tagName + @"\]\s*([\n\r]|(\[(?<date>\d{2}.\d{2}.\d{4})\]))(?<rules>[\n\r\w\d\=\s]*)";
            FileContent = File.ReadAllText(fileName);
            Parse(FileContent);
        }

        public TzFileConverter(string tagName, string resourceFileName, string resource)
        {
            sectionExpresion = @"\[" + tagName + @"\]\s*([\n\r]|(\[(?<date>\d{2}.\d{2}.\d{4})\]))(?<rules>[\n\r\w\d\=\s]*)";
            // A file at resourceFileName takes precedence, and the embedded resource string is
            // used only when no such file exists.
            if (File.Exists(resourceFileName))
            {
                FileContent = File.ReadAllText(resourceFileName);
            }
            else
            {
                FileContent = resource;
            }
            Parse(FileContent);
        }

        protected string FileContent { get; private set; }

        /// <summary>
        /// Every matching section is processed, so one code may collect several dated entries from
        /// different sections.
        /// </summary>
        private void Parse(string fileContent)
        {
            Regex regexVatSection = new Regex(sectionExpresion);
            Regex regexVatValues = new Regex(valuesExpresion, RegexOptions.Compiled);
            foreach (Match matchSection in regexVatSection.Matches(fileContent))
            {
                DateTime documentDate = DateTime.MinValue;
                if (matchSection.Groups["date"].Success)
                {
                    // Throws FormatException if the bracketed date is not a valid dd.MM.yyyy date.
                    documentDate = DateTime.ParseExact(matchSection.Groups["date"].Value, "dd.MM.yyyy", null);
                }

                if (matchSection.Groups["rules"].Success)
                {
                    foreach (Match matchValue in regexVatValues.Matches(matchSection.Groups["rules"].Value))
                    {
                        string sourceCode = matchValue.Groups["vatCodeSource"].Value;
                        string targetCode = matchValue.Groups["vatCodeTagret"].Value;

                        VATValue sourceValue = new VATValue(documentDate, targetCode);
                        AddValue(sourceCode, sourceValue, vatConvertionTable);

                        VATValue targetValue = new VATValue(documentDate, sourceCode);
                        AddValue(targetCode, targetValue, vatReverseConvertionTable);
                    }
                }
            }
        }

        /// <summary>
        /// Ordered only by DocDate, so after sorting each list runs from the earliest effective
        /// date to the latest.
        /// </summary>
        private class VATValue : IComparable<VATValue>
        {
            public readonly DateTime DocDate = DateTime.MinValue;
            public readonly string VATCode = string.Empty;

            public VATValue(DateTime docDate, string vatCode)
            {
                DocDate = docDate;
                VATCode = vatCode;
            }

            public int CompareTo(VATValue other)
            {
                return DocDate.CompareTo(other.DocDate);
            }
        }

        private void AddValue(string vatCodeSource, VATValue value, Dictionary<string, List<VATValue>> converionTable)
        {
            List<VATValue> list = null;

            if (converionTable.ContainsKey(vatCodeSource))
            {
                list = converionTable[vatCodeSource];
            }
            else
            {
                list = new List<VATValue>();
                converionTable.Add(vatCodeSource, list);
            }
            if (!list.Contains(value))
            {
                list.Add(value);
            }
            // Re-sorting after every insert keeps GetValue's early break valid.
            list.Sort();
        }

        /// <summary>
        /// Returns the entry with the latest date not after documnetDate, or the earliest entry if
        /// all are later. Null is returned only when the code has no entry. For example, with
        /// entries dated MinValue→"X" and 2020-01-01→"Y", a 2019 date gives "X" and a 2021 date
        /// gives "Y".
        /// </summary>
        private string GetValue(Dictionary<string, List<VATValue>> converionTable, string vatSourceCode, DateTime documnetDate)
        {
            if (!converionTable.ContainsKey(vatSourceCode))
            {
                return null;
            }
            VATValue valueResult = null;
            foreach (var item in converionTable[vatSourceCode])
            {
                if( valueResult == null )
                {
                    valueResult = item;
                }

                if(item.DocDate > documnetDate )
                {
                    break;
                }
                valueResult = item;
            }

            return valueResult.VATCode;
        }

        /// <summary>
        /// Adds only to the in-memory table and does not write to the file. It returns newCode so
        /// the caller can use the result directly.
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
        /// Returns the keys of the chosen table: source codes for import and target codes for
        /// export.
        /// </summary>
        public List<string> GetValues(bool isImport)
        {
            List<string> values = new List<string>();
            foreach (var item in isImport ? vatConvertionTable : vatReverseConvertionTable)
            {
                values.Add(item.Key);
            }

            return values;

        }

        /// <summary>
        /// Reads only the import table. The dictionary indexer throws KeyNotFoundException for an
        /// unknown code.
        /// </summary>
        public IEnumerable<DateTime> GetDates(string vatCode)
        {
            return vatConvertionTable[vatCode].Select(v => v.DocDate);
        }
    }

    public abstract class TzISOFileConverter : TzFileConverter
    {
        /// <summary>
        /// Matches every "[iso]" header whatever the subclass tag. The header must be followed by a
        /// line feed and then a block of word characters and whitespace.
        /// </summary>
        private const string isoExpression = @"\[iso\]\s*(\n)(?<codes>[\n\r\w\d\s]*)";
        private List<string> isoValues = new List<string>();

        public TzISOFileConverter(string fileName, string tagName)
            : base(fileName, tagName)
        {
            // Runs after the base constructor has set FileContent and built the conversion tables.
            ParseISOValues(FileContent);
        }

        public TzISOFileConverter(string tagName, string resourceFileName, string resource) 
            : base(tagName, resourceFileName, resource)
        {
            ParseISOValues(FileContent);
        }

        private void ParseISOValues(string fileContent)
        {
            Regex regexIsoSection = new Regex(isoExpression);
            // ISOSymbolsCount is virtual and is read here during construction, so the subclass
            // override applies. Longer words are split into consecutive chunks of that length.
            Regex regexIsoValue = new Regex(@"\w{" + ISOSymbolsCount + "}", RegexOptions.Compiled);
            foreach (Match matchSection in regexIsoSection.Matches(fileContent))
            {
                if (matchSection.Groups["codes"].Success)
                {
                    foreach (Match matchValue in regexIsoValue.Matches(matchSection.Groups["codes"].Value))
                    {
                        // Codes are stored upper-case, so lookups against ISOValues must
                        // upper-case their input.
                        isoValues.Add(matchValue.Value.ToUpper());
                    }
                }
            }
        }

        protected virtual string ISOCodeColumnName { get { return "code"; } }

        protected virtual string NameCodeColumnName { get { return "name"; } }

        protected virtual int ISOSymbolsCount { get { return 2;  } }

        public List<string> ISOValues { get { return isoValues; } }

        /// <summary>
        /// Upper-cases each table code and sorts it as valid or invalid against the [iso] list.
        /// Each invalid code is paired with its earliest import mapping, which may be null. A null
        /// owner returns that pairing without any dialog.
        /// </summary>
        public Dictionary<string, string> CheckISOTable(DataTable dtISO, Form owner)
        {
            Dictionary<string, string> invalid = new Dictionary<string, string>();
            Dictionary<string, string> invalid1 = new Dictionary<string, string>();
            Dictionary<string, string> allISO = new Dictionary<string, string>();
            List<string> validISO = new List<string>();
            foreach (DataRow row in dtISO.Rows)
            {
                string code = row[ISOCodeColumnName].ToString().ToUpper();
                string name = row[NameCodeColumnName].ToString();
                // Keeps the first name seen for each upper-cased code.
                if (!allISO.ContainsKey(code))
                {
                    allISO.Add(code, name);
                }
                if (!ISOValues.Contains(code))
                {
                    invalid[code] = Import(code, DateTime.MinValue);
                    invalid1[code] = Import(code, DateTime.MinValue);
                }
                else
                {
                    validISO.Add(code);
                }
            }

            // With an owner, declining the prompt or cancelling the form returns an empty
            // dictionary. Confirming the form returns whatever mapping the form produced.
            if (owner != null && invalid.Count > 0)
            {
                if (MessageBox.Show(owner, TzLocalization.CreateToolTipText(510150, "There are invalid ISO codes whould you like to convert them to valid?"), TzLocalization.CreateText(510150, "Invalid ISO code"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    // The form receives the invalid codes with their suggested conversions, the
                    // valid ISO list and the names of all codes.
                    using (TzFormISOConvertion form = new TzFormISOConvertion(invalid1, this.ISOValues, allISO))
                    {
                        if (form.ShowDialog(owner) == DialogResult.OK)
                        {
                            invalid = form.ConverionValues;
                        }
                        else
                        {
                            invalid.Clear();
                        }
                    }
                }
                else
                {
                    invalid.Clear();
                }
            }

            return invalid;
        }

        /// <summary>
        /// A code already in the ISO list is returned upper-cased. Any other code goes through
        /// Import with MinValue, which yields its earliest mapping, or null if it has none.
        /// </summary>
        public string GetISOValue(string sourceCode)
        {
            if (ISOValues.Contains(sourceCode.ToUpper()))
            {
                return sourceCode.ToUpper();
            }
            else
            {
                return Import(sourceCode, DateTime.MinValue);
            }
        }

        /// <summary>
        /// Returns the ISO codes from the file that have no row in dtISO. Each code is checked with
        /// a DataTable.Select filter on the code column.
        /// </summary>
        public List<string> GetNewISOCodes(DataTable dtISO)
        {
            List<string> newISO = new List<string>();
            foreach (string sourceISOValue in ISOValues)
            {
                if (dtISO.Select(string.Format("{0} = '{1}'", ISOCodeColumnName, sourceISOValue)).Length == 0)
                {
                    newISO.Add(sourceISOValue);
                }
            }

            return newISO;
        }
    }

    /// <summary>
    /// Reads "[vat]" sections only and has no ISO list.
    /// </summary>
    public class TzVATFileConverter : TzFileConverter
    {
        public TzVATFileConverter(string fileName)
            : base(fileName, "vat")
        { }
        public TzVATFileConverter()
            : base("vat", TzTypesSettings.VATConvertionsFileName, Resources.VATconv)
        { }
    }

    public class TzCurrencyFileConverter : TzISOFileConverter
    {
        public TzCurrencyFileConverter(string fileName)
            : base(fileName, "currency")
        { }
        public TzCurrencyFileConverter()
            : base("currency", TzTypesSettings.CurrencyConvertionsFileName, Resources.CurrencyConv)
        { }

        /// <summary>
        /// Currency tables keep their codes in an "isoCode" column, and the codes are three
        /// characters long.
        /// </summary>
        protected override string ISOCodeColumnName
        {
            get
            {
                return "isoCode";
            }
        }

        protected override int ISOSymbolsCount
        {
            get
            {
                return 3;
            }
        }
    }

    public class TzCountryFileConverter : TzISOFileConverter
    {
        public TzCountryFileConverter(string fileName)
            : base(fileName, "country")
        { }
        public TzCountryFileConverter()
            : base("country", TzTypesSettings.CountryConvertionsFileName, Resources.CountryConv)
        { }

        /// <summary>
        /// Returns the same column name as the base default. Country codes keep the default length
        /// of two characters.
        /// </summary>
        protected override string ISOCodeColumnName
        {
            get
            {
                return "code";
            }
        }
    }

    public class TzLanguageFileConverter : TzISOFileConverter
    {
        public TzLanguageFileConverter(string fileName)
            : base(fileName, "language")
        { }
        public TzLanguageFileConverter()
            : base("language", TzTypesSettings.LanguageConvertionsFileName, Resources.LanguageConv)
        { }

        /// <summary>
        /// Language codes also keep the default two-character length.
        /// </summary>
        protected override string ISOCodeColumnName
        {
            get
            {
                return "code";
            }
        }
    }

}
