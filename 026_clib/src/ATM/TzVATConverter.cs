/*
 * Converts tax (VAT) codes for import and export by document date, and maps group names to lists
 * of VAT codes that hold from a given date. The constructor fills both a TzVATFileConverter and a
 * date-sorted list of VatPeriodGroup, from a given file or from the settings file or built-in
 * defaults. It also records code descriptions and registers each code from a VAT table with the
 * converter. The lookup methods can open a dialog on the shared converter when a code is unknown;
 * codes the user declined are kept and then yield null without asking again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using IxtaVik;
using System.Text.RegularExpressions;

namespace ATM
{
    public class TzVATConverter
    {

        /// <summary>
        /// Stays null with DoNotConvert; each public method that uses it checks conversionKind
        /// first.
        /// </summary>
        private TzVATFileConverter converter;
        /// <summary>
        /// Sorted ascending by Date, which the date lookup in GetGroups(DateTime) needs.
        /// </summary>
        private List<VatPeriodGroup> _vatPeriodsGoups;

        private const int PROFILE_BUF_LENGTH = 8096;
        private TzImportVatConversionKind conversionKind;

        /// <summary>
        /// Codes whose dialog was cancelled, shared by import and export, so declining in one
        /// direction also silences the other.
        /// </summary>
        private ArrayList nullValues = new ArrayList();

        //--- Dictionary für VAT includes description.
        private Dictionary<string, string> vatDict = new Dictionary<string,string>();


        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="dt_VAT"></param>
        public TzVATConverter(TzImportVatConversionKind conversionKind, string fileName, DataTable dt_VAT)
        {
            this.conversionKind = conversionKind;
            // Returning early leaves converter and the period groups null; GetGroups(DateTime)
            // then yields an empty dictionary.
            if (this.conversionKind == TzImportVatConversionKind.DoNotConvert)
            {
                return;
            }

            if (fileName != string.Empty)
            {
                converter = new TzVATFileConverter(fileName);
                // The same file feeds both the converter and the [vatgroup] sections.
                _vatPeriodsGoups = GetGroups(File.ReadAllText(fileName));
            }
            else
            {
                converter = new TzVATFileConverter();
                this.SetDefaultVATConversion();
            }

            if (dt_VAT != null)
            {
                foreach (DataRow row in dt_VAT.Rows)
                {
                    TzDataRow dataRow = new TzDataRow(row);
                    string exportVat = dataRow.Cells[TzVATFilter.VatCode].StringTrimValue;
                    string exportVatUppr = exportVat.ToUpper();
                    string vatDescription = dataRow.Cells[TzVATFilter.Name].StringTrimValue;

                    // Keys are upper case, and only the first description of a code is kept.
                    if (!vatDict.ContainsKey(exportVatUppr))
                    {
                        vatDict.Add(exportVatUppr, vatDescription);
                    }
                    // Each code is passed as both arguments of AddImportValue, with the row's
                    // start date.
                    converter.AddImportValue(exportVat, exportVat, dataRow.Cells[TzVATFrnFilter.DateFrom].DateValue);
                }
            }
        }

        public string GetDescriptionByCode(string vatCode)
        {
            // Upper-casing matches the keys in vatDict, so "ustn" finds "UStn"; an unknown code is
            // returned as its own description.
            vatCode = vatCode.ToUpper();
            if (vatDict.ContainsKey(vatCode)) return vatDict[vatCode];
            return vatCode;
        }

        /// <summary>
        /// Funktion versucht den Steuerschlüssel mit Hilfe der Textdarstellung zu ermitteln.
        /// </summary>
        /// <param name="vatCode">Vat code</param>
        /// <param name="toAskUserForConvertion">Set true if user should be asked for convertion when code not found in converter.  False if not.</param>
        /// <returns></returns>
        public string GetVATConverted(string vatCode, bool toAskUserForConvertion, DateTime docDate)
        {
            if (vatCode == null || vatCode == "") { return null; }

            if (this.conversionKind == TzImportVatConversionKind.DoNotConvert) {
                return vatCode;
            }

            // A code the user declined earlier returns null without querying the converter.
            if (nullValues.Contains(vatCode)) {
                return null;
            }

            string result = converter.Import(vatCode, docDate);
            // The dialog works on the same converter, so the lookup is retried only after OK; on
            // cancel the code goes to nullValues.
            if (result == null & toAskUserForConvertion) {
                TzFormVATConversion formConvertion = new TzFormVATConversion(converter, true, TzConversionType.Import);
                formConvertion.tb_From.Text = vatCode;

                if (formConvertion.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    result = converter.Import(vatCode, docDate);
                }
                else { nullValues.Add(vatCode); }

                formConvertion.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Die Funktion gibt alle in der Datei eingerichteten Stichtage aus.
        /// </summary>
        /// <returns>IEnumerable</returns>
        public IEnumerable<DateTime> GetDates(string vatCode)
        {
            if (this.conversionKind == TzImportVatConversionKind.DoNotConvert)
            {
                return Enumerable.Empty<DateTime>();
            }
            return converter.GetDates(vatCode);
        }

        /// <summary>
        /// Die Funktion versucht die Steuerschlüssel nach der Textdarstellung abzugleichen.
        /// </summary>
        /// <param name="vatCode"></param>
        /// <param name="toAskUserForConvertion"></param>
        /// <returns></returns>
        public string GetVATConvertedExport(string vatCode, bool toAskUserForConvertion, DateTime docDate)
        {
            if (string.IsNullOrEmpty(vatCode)) { return null; }

            if (this.conversionKind == TzImportVatConversionKind.DoNotConvert) {
                return vatCode;
            }

            if (nullValues.Contains(vatCode)) {
                return null;
            }

            // Mirrors GetVATConverted, but goes through converter.Export and opens the dialog in
            // export mode.
            string result = converter.Export(vatCode, docDate);
            if (result == null & toAskUserForConvertion) {
                TzFormVATConversion formConvertion = new TzFormVATConversion(converter, true, TzConversionType.Export);
                formConvertion.tb_From.Text = vatCode;

                if (formConvertion.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    result = converter.Export(vatCode, docDate);
                }
                else { nullValues.Add(vatCode); }

                formConvertion.Dispose();
            }

            return result;
        }

        public ICollection<string> GetVATGroupCodes(DateTime docDate)
        {
            return this.GetGroups(docDate).Keys;
        }

        public string[] GetVATCodesByVATGroup(string vatGroup, DateTime docDate)
        {
            // Splits a rule such as "Di + Exp" into ["Di", "Exp"]; the group name must exist for
            // the period, as the dictionary indexer throws otherwise.
            return this.GetGroups(docDate)[vatGroup].Split('+').Select(code => code.Trim()).ToArray();
        }

        private IDictionary<string, string> GetGroups(DateTime docDate)
        {
            if (_vatPeriodsGoups == null || _vatPeriodsGoups.Count == 0)
            {
                return new Dictionary<string,string>();
            }

            // Starts from the earliest group, so a docDate before every period still gets the
            // first one.
            IDictionary<string, string> groupsToReturn = _vatPeriodsGoups[0].Groups;

            foreach (var group in _vatPeriodsGoups)
            {
                // With periods dated MinValue and 01.01.2020, docDate 15.06.2019 stops at the
                // second and keeps the first; docDate 01.03.2021 takes the second.
                if (group.Date > docDate)
                {
                    break;
                }

                groupsToReturn = group.Groups;
            }
            return groupsToReturn;
        }


        private void SetDefaultVATConversion()
        {
            // A settings file replaces the built-in table below entirely.
            if (File.Exists(TzTypesSettings.VATConvertionsFileName))
            {
                _vatPeriodsGoups = GetGroups(File.ReadAllText(TzTypesSettings.VATConvertionsFileName));
                return;
            }

            // Built-in table: one period valid from DateTime.MinValue, so it applies to any
            // document date.
            _vatPeriodsGoups = new List<VatPeriodGroup>
            {
                new VatPeriodGroup { Date = DateTime.MinValue }
            };
            _vatPeriodsGoups[0].Groups.Add("g_010", "Di + Exp + frei + Mot + UStg + UStn + UStr");
            _vatPeriodsGoups[0].Groups.Add("g_020", "EVn");
            _vatPeriodsGoups[0].Groups.Add("g_040", "Di + Exp");
            _vatPeriodsGoups[0].Groups.Add("g_042", "Mot");
            _vatPeriodsGoups[0].Groups.Add("g_043", "frei");
            _vatPeriodsGoups[0].Groups.Add("g_070", "EVn + UStn");
            _vatPeriodsGoups[0].Groups.Add("g_071", "EVr + UStr");
            _vatPeriodsGoups[0].Groups.Add("g_074", "UStg");
            _vatPeriodsGoups[0].Groups.Add("g_090", "VDL");
            _vatPeriodsGoups[0].Groups.Add("g_110", "VSMn + VSMr");
            _vatPeriodsGoups[0].Groups.Add("g_111", "VSBn + VSBr + VSSg + VSSn + VSSr");

        }

        public static List<VatPeriodGroup> GetGroups(string input)
        {
            List<VatPeriodGroup> result = new List<VatPeriodGroup>();
            // Matches a "[vatgroup]" header followed either by a line break or by a bracketed
            // date, then takes the following run of word characters, '=', '+' and whitespace as
            // the rules block.
            Regex vatGroupPartRegex = new Regex(@"\[vatgroup\]\s*(([\n\r])|(\[(?<date>\d{2}.\d{2}.\d{4})\]))(?<rules>[\n\r\w\d\=\s+]*)");

            foreach (Match match in vatGroupPartRegex.Matches(input))
            {
                VatPeriodGroup vatGroup = new VatPeriodGroup();
                result.Add(vatGroup);
                // Sections without a date keep DateTime.MinValue and sort first.
                if (match.Groups["date"].Success)
                {
                    // ParseExact throws if the text is not a valid dd.MM.yyyy date.
                    vatGroup.Date = DateTime.ParseExact(match.Groups["date"].Value, "dd.MM.yyyy", null);
                }

                if (match.Groups["rules"].Success)
                {
                    // In Multiline mode $ matches only before '\n', so a value can end with '\r',
                    // and it can run on over following lines that contain no '='.
                    Regex ruleRegex = new Regex(@"(?<groupName>[\w\d]*)\s*=\s*(?<value>[\w\d\+\s]*)$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                    foreach (Match ruleMatch in ruleRegex.Matches(match.Groups["rules"].Value))
                    {
                        string groupName = ruleMatch.Groups["groupName"].Value;
                        // Removing line breaks drops that trailing '\r' and joins continued lines,
                        // e.g. "Di + Exp\r\n + frei" becomes "Di + Exp + frei".
                        string value = ruleMatch.Groups["value"].Value.Replace("\r\n", "").Replace("\r","").Replace("\n","");
                        // A repeated group name within one section overwrites the earlier value.
                        vatGroup.Groups[groupName] = value;
                    }
                }
            }

            // Uses VatPeriodGroup.CompareTo, ordering the sections by Date for
            // GetGroups(DateTime).
            result.Sort();

            return result;
        }
    }

    /// <summary>
    /// One [vatgroup] section: the date from which it applies, and group names mapped to "+"-joined
    /// VAT code lists.
    /// </summary>
    public class VatPeriodGroup : IComparable<VatPeriodGroup>
    {
        public int CompareTo(VatPeriodGroup other)
        {
            return this.Date.CompareTo(other.Date);
        }

        public DateTime Date { get; set; } = DateTime.MinValue;

        public IDictionary<string, string> Groups { get; set; } = new Dictionary<string, string>();

    }
}
