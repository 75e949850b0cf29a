/*
 * Converts VAT codes between external and internal form, and supplies VAT groups that apply from a
 * given document date. The constructor stores the conversion kind. Unless that kind is None, it
 * builds a TzVATFileConverter and the dated group sections, either from the given file or through
 * SetDefaultVATConversion. It then loads each row of the VAT table into a description lookup and
 * into the converter. The import and export lookups may open a dialog for codes they can't
 * resolve. Codes the user declines there are remembered, so later calls return null for them
 * without asking again.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data;
using System.IO;
using IxtaVik;

namespace ATM
{
    public class TzVATConverter
    {
        public TzVATConverter(TzImportVatConversionKind conversionKind, string fileName, DataTable dt_VAT)
        {
            // With None the method returns early, so converter and _vatPeriodsGoups stay null. The
            // public methods either test conversionKind first or reach GetGroups, which treats a
            // null list as empty.
            this.conversionKind = conversionKind;
            if (this.conversionKind == TzImportVatConversionKind.None)
                return;
            
            if (fileName != string.Empty)
            {
                // A named file feeds both the converter and the group sections; an empty name
                // falls back to the default settings file or the built-in table.
                converter = new TzVATFileConverter(fileName);
                _vatPeriodsGoups = GetGroups(File.ReadAllText(fileName));
            }
            else
            {
                converter = new TzVATFileConverter();
                SetDefaultVATConversion();
            }

            if (dt_VAT != null)
            {
                foreach (DataRow r in dt_VAT.Rows)
                {
                    TzDataRow row = new TzDataRow(r);
                    string vatCode = row[TzVATFilter.TaxISOCountry].StringTrimValue;
                    string vatCodeToUpper = vatCode.ToUpper();
                    string vatDescr = row[TzVATFilter.TaxISOCountryName].StringTrimValue;

                    // The description lookup is keyed by the upper-cased code, and the first row
                    // wins when codes repeat in different case or with other valid-from dates.
                    if (!this.vatDict.ContainsKey(vatCodeToUpper))
                        this.vatDict.Add(vatCodeToUpper, vatDescr);

                    // Each code is registered with itself as both values, together with the row's
                    // valid-from date.
                    converter.AddImportValue(vatCode, vatCode, row[TzVATFrnFilter.ValidFromDate].DateValue);
                }
            }
        }

        public string GetDescriptionByCode(string vatCode)
        {
            // vatCode must not be null. Upper-casing makes the lookup case-insensitive, and an
            // unknown code comes back upper-cased rather than as given.
            vatCode = vatCode.ToUpper();

            if (this.vatDict.ContainsKey(vatCode))
                return this.vatDict[vatCode];
            return vatCode;
        }

        public string GetVATConverted(string vatCode, bool toAskUserForConvertion, DateTime docDate)
        {
            if (vatCode == null || vatCode == "")
                return null;

            if (this.conversionKind == TzImportVatConversionKind.None)
                return vatCode;

            // A code the user once declined in the dialog yields null at once, without another
            // prompt.
            if (nullValues.Contains(vatCode))
                return null;

            string res = converter.Import(vatCode, docDate);
            if (res == null && toAskUserForConvertion)
            {
                // The dialog gets the same converter, and the lookup is run again only after OK.
                // Cancel puts the code on nullValues for this instance's lifetime.
                TzFormVATConversion frm = new TzFormVATConversion(converter, true, TzConversionType.Import); frm.tb_From.Text = vatCode;
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    res = converter.Import(vatCode, docDate);
                else
                    nullValues.Add(vatCode);
                frm.Dispose();
            }

            return res;
        }

        public IEnumerable<DateTime> GetDates(string vatCode)
        {
            if (this.conversionKind == TzImportVatConversionKind.None)
                return Enumerable.Empty<DateTime>();
            return converter.GetDates(vatCode);
        }

        public string GetVATConvertedExport(string vatCode, bool toAskUserForConvertion, DateTime docDate)
        {
            if (String.IsNullOrEmpty(vatCode))
                return null;

            if (this.conversionKind == TzImportVatConversionKind.None)
                return vatCode;

            if (nullValues.Contains(vatCode))
                return null;

            string res = converter.Export(vatCode, docDate);
            if (res == null && toAskUserForConvertion)
            {
                // Mirrors the import path, but it uses Export and opens the dialog in export mode.
                TzFormVATConversion frm = new TzFormVATConversion(converter, true, TzConversionType.Export); frm.tb_From.Text = vatCode;
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    res = converter.Export(vatCode, docDate);
                else
                    nullValues.Add(vatCode);
                frm.Dispose();
            }

            return res;
        }

        public ICollection<string> GetVATGroupCodes(DateTime docDate)
        {
            return this.GetGroups(docDate).Keys;
        }

        public string[] GetVATCodesByVATGroup(string vatGroup, DateTime docDate)
        {
            // vatGroup must be a key of GetVATGroupCodes for the same date, or the indexer throws.
            // The stored string "Di + Exp" yields the codes "Di" and "Exp".
            return this.GetGroups(docDate)[vatGroup].Split('+').Select(code => code.Trim()).ToArray();
        }

        /// <summary>
        /// Relies on the list being sorted by Date. It takes the last section whose Date is not
        /// after docDate, and falls back to the first section when docDate precedes them all. With
        /// sections at MinValue and at date D, any docDate before D gets the first section, and D
        /// or later gets the second.
        /// </summary>
        private IDictionary<string, string> GetGroups(DateTime docDate)
        {
            if (this._vatPeriodsGoups == null || this._vatPeriodsGoups.Count == 0)
                return new Dictionary<string, string>();

            IDictionary<string, string> groups = this._vatPeriodsGoups[0].Groups;
            foreach (VatPeriodGroup vpg in this._vatPeriodsGoups)
            {
                if (vpg.Date > docDate)
                    break;

                groups = vpg.Groups;
            }

            return groups;
        }

        private void SetDefaultVATConversion()
        {
            if (File.Exists(TzTypesSettings.VATConvertionsFileName))
            {
                this._vatPeriodsGoups = GetGroups(File.ReadAllText(TzTypesSettings.VATConvertionsFileName));
                return;
            }

            // The built-in table is a single section dated MinValue, so it applies to every
            // document date.
            this._vatPeriodsGoups = new List<VatPeriodGroup>() { new VatPeriodGroup() { Date = DateTime.MinValue } };
            this._vatPeriodsGoups[0].Groups.Add("g_010", "Di + Exp + frei + Mot + UStg + UStn + UStr");
            this._vatPeriodsGoups[0].Groups.Add("g_020", "EVn");
            this._vatPeriodsGoups[0].Groups.Add("g_040", "Di + Exp");
            this._vatPeriodsGoups[0].Groups.Add("g_042", "Mot");
            this._vatPeriodsGoups[0].Groups.Add("g_043", "frei");
            this._vatPeriodsGoups[0].Groups.Add("g_070", "EVn + UStn");
            this._vatPeriodsGoups[0].Groups.Add("g_071", "EVr + UStr");
            this._vatPeriodsGoups[0].Groups.Add("g_074", "UStg");
            this._vatPeriodsGoups[0].Groups.Add("g_090", "VDL");
            this._vatPeriodsGoups[0].Groups.Add("g_110", "VSMn + VSMr");
            this._vatPeriodsGoups[0].Groups.Add("g_111", "VSBn + VSBr + VSSg + VSSn + VSSr");
        }

        private TzVATFileConverter converter;
        private List<VatPeriodGroup> _vatPeriodsGoups;
        private TzImportVatConversionKind conversionKind;
        /// <summary>
        /// Holds the codes rejected in the conversion dialog. It is shared by import and export.
        /// </summary>
        ArrayList nullValues = new ArrayList();
        private Dictionary<string, string> vatDict = new Dictionary<string, string>();


        /// <summary>
        /// Parses every "[vatgroup]" header that is followed either by a line break or by a
        /// "[dd.MM.yyyy]" date. The rules block after it runs up to the next character outside word
        /// characters, digits, whitespace, '=' and '+', such as the '[' of the next header.
        /// Sections without a date keep DateTime.MinValue and sort first.
        /// </summary>
        public static List<VatPeriodGroup> GetGroups(string input)
        {
            List<VatPeriodGroup> vatPeriodsGoups = new List<VatPeriodGroup>();
            
            Regex r = new Regex(@"\[vatgroup\]\s*(([\n\r])|(\[(?<date>\d{2}.\d{2}.\d{4})\]))(?<rules>[\n\r\w\d\=\s+]*)");
            MatchCollection matches = r.Matches(input);

            foreach (Match mTable in matches)
            {
                VatPeriodGroup periodGroup = new VatPeriodGroup();
                vatPeriodsGoups.Add(periodGroup);

                if (mTable.Groups["date"].Success)
                    periodGroup.Date = DateTime.ParseExact(mTable.Groups["date"].Value, "dd.MM.yyyy", null);

                if (mTable.Groups["rules"].Success)
                {
                    // Multiline mode lets '$' end each rule at its line, so one match covers one
                    // "name = code + code" line.
                    Regex r2 = new Regex(@"(?<groupName>[\w\d]*)\s*=\s*(?<value>[\w\d\+\s]*)$", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                    MatchCollection matches2 = r2.Matches(mTable.Groups["rules"].Value);

                    foreach (Match mRule in matches2)
                    {
                        string groupName = mRule.Groups["groupName"].Value;
                        // The whitespace class can take a line-break character into the value, so
                        // those characters are stripped. When a name repeats within a section, the
                        // later line wins.
                        string value = mRule.Groups["value"].Value.Replace("\r\n", "").Replace("\r", "").Replace("\n", "");
                        periodGroup.Groups[groupName] = value;
                    }
                }
            }

            // The sort by Date is what GetGroups(DateTime) depends on when it scans for the
            // applicable section.
            vatPeriodsGoups.Sort();
            return vatPeriodsGoups;
        }
    }

    /// <summary>
    /// Holds one dated section of group definitions. Instances compare by Date alone, which gives
    /// the chronological order used by the lookup.
    /// </summary>
    public class VatPeriodGroup : IComparable<VatPeriodGroup>
    {
        public DateTime Date { get; set; }

        public IDictionary<string, string> Groups { get; set; }

        public VatPeriodGroup()
        {
            this.Date = DateTime.MinValue;
            this.Groups = new Dictionary<string, string>();
        }

        public int CompareTo(VatPeriodGroup other)
        {
            return this.Date.CompareTo(other.Date);
        }
    }
}
