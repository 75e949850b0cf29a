/*
 * Declares four enums: three attach a short alias, an English label and a field name tied to
 * "ReportFilter" to each date or fiscal-year value, and a fourth holds one tree-view criterion.
 * The three alias enums cover a current and previous fiscal year, three periods, and twelve
 * amounts. Each alias member carries three attributes. TzAliasLocNameAttribute takes a number and
 * one alias. TzLocalizationAttribute takes a number, a label and null. TzDSStringAlias repeats the
 * member, names "ReportFilter", gives the field name and lists the alias strings for that member.
 * Values are explicit and grouped by kind, so a member's number follows from its kind and index.
 * Alias texts such as "from1" recur across enums and map to different fields, so a bare alias
 * string doesn't say which field is meant without its enum.
 */
namespace IxtaVik
{
    /// <summary>
    /// Six members for a current and a previous fiscal year. FY1 maps to fiscalYearName, and the
    /// "2" members and FY2 map to prev-prefixed fields, so here a field name can't be derived from
    /// the member name.
    /// </summary>
    public enum TzCOAStringAliases
    {
        /// <summary>
        /// The first TzDSStringAlias argument is the very member it decorates; every member of the
        /// three alias enums keeps that match, so carry it along when adding or renaming a member.
        /// </summary>
        [TzAliasLocNameAttribute(534556, "from1")]
        [TzLocalizationAttribute(534551, "Date From", null)]
        [TzDSStringAlias(TzCOAStringAliases.dateFrom, "ReportFilter", "dateFrom", new string[] { "from1" })]
        dateFrom = 0,
        /// <summary>
        /// The alias "to1" appears both as the single alias name and as the only list entry; the
        /// period and amount enums additionally accept an "untilN" spelling for their end dates.
        /// </summary>
        [TzAliasLocNameAttribute(534557, "to1")]
        [TzLocalizationAttribute(534550, "Date Until", null)]
        [TzDSStringAlias(TzCOAStringAliases.dateUntil, "ReportFilter", "dateUntil", new string[] { "to1" })]
        dateUntil = 1,
        /// <summary>
        /// The alias "from2" selects prevDateFrom here, whereas the same text selects dateFrom2 in
        /// the period and amount enums.
        /// </summary>
        [TzAliasLocNameAttribute(534558, "from2")]
        [TzLocalizationAttribute(534552, "Previous Fiscal Year Date From", null)]
        [TzDSStringAlias(TzCOAStringAliases.dateFrom2, "ReportFilter", "prevDateFrom", new string[] { "from2" })]
        dateFrom2 = 2,
        /// <summary>
        /// Values pair up as 0-1 current year and 2-3 previous year, followed by the two year names
        /// at 4-5.
        /// </summary>
        [TzAliasLocNameAttribute(534559, "to2")]
        [TzLocalizationAttribute(534553, "Previous Fiscal Year Date Until", null)]
        [TzDSStringAlias(TzCOAStringAliases.dateUntil2, "ReportFilter", "prevDateUntil", new string[] { "to2" })]
        dateUntil2 = 3,
        /// <summary>
        /// The alias text "FY1" selects fiscalYearName here, but periodName1 in the period enum and
        /// a field named FY1 in the amount enum.
        /// </summary>
        [TzAliasLocNameAttribute(534560, "FY1")]
        [TzLocalizationAttribute(534554, "Fiscal Year", null)]
        [TzDSStringAlias(TzCOAStringAliases.FY1, "ReportFilter", "fiscalYearName", new string[] { "FY1" })]
        FY1 = 4,
        /// <summary>
        /// Highest value, 5; a new member needs the next free value and a matching alias in all
        /// three attributes.
        /// </summary>
        [TzAliasLocNameAttribute(534561, "FY2")]
        [TzLocalizationAttribute(534555, "Previous Fiscal Year", null)]
        [TzDSStringAlias(TzCOAStringAliases.FY2, "ReportFilter", "prevFiscalYearName", new string[] { "FY2" })]
        FY2 = 5
    }
    //
    public enum TzCOAPeriodsStringAliases
    {
        /// <summary>
        /// Nine members for three periods, grouped as all starts (0-2), all ends (3-5), then all
        /// names (6-8). For period n, dateFrom is n-1, dateUntil is n+2 and FY is n+5, so period 2
        /// gives 1, 4 and 7.
        /// </summary>
        [TzAliasLocNameAttribute(534506, "from1")]
        [TzLocalizationAttribute(534500, "Date From Period 1", null)]
        [TzDSStringAlias(TzCOAPeriodsStringAliases.dateFrom1, "ReportFilter", "dateFrom1", new string[] { "from1" })]
        dateFrom1 = 0,
        [TzAliasLocNameAttribute(534507, "from2")]
        [TzLocalizationAttribute(534501, "Date From Period 2", null)]
        [TzDSStringAlias(TzCOAPeriodsStringAliases.dateFrom2, "ReportFilter", "dateFrom2", new string[] { "from2" })]
        dateFrom2 = 1,
        [TzAliasLocNameAttribute(534508, "from3")]
        [TzLocalizationAttribute(534502, "Date From Period 3", null)]
        [TzDSStringAlias(TzCOAPeriodsStringAliases.dateFrom3, "ReportFilter", "dateFrom3", new string[] { "from3" })]
        dateFrom3 = 2,
        /// <summary>
        /// End members list two aliases, "toN" first and "untilN" second, while
        /// TzAliasLocNameAttribute carries only "toN"; the amount enum instead puts "untilN" in
        /// that attribute.
        /// </summary>
        [TzAliasLocNameAttribute(534509, "to1")]
        [TzLocalizationAttribute(534503, "Date To Period 1", null)]
        [TzDSStringAlias(TzCOAPeriodsStringAliases.dateUntil1, "ReportFilter", "dateUntil1", new string[] { "to1", "until1" })]
        dateUntil1 = 3,
        /// <summary>
        /// Here dateUntil2 has value 4 and maps to dateUntil2, while the single-year enum's
        /// dateUntil2 has value 3 and maps to prevDateUntil, so equal member names carry different
        /// values and fields across enums.
        /// </summary>
        [TzAliasLocNameAttribute(534510, "to2")]
        [TzLocalizationAttribute(534504, "Date To Period 2", null)]
        [TzDSStringAlias(TzCOAPeriodsStringAliases.dateUntil2, "ReportFilter", "dateUntil2", new string[] { "to2", "until2" })]
        dateUntil2 = 4,
        [TzAliasLocNameAttribute(534511, "to3")]
        [TzLocalizationAttribute(534505, "Date To Period 3", null)]
        [TzDSStringAlias(TzCOAPeriodsStringAliases.dateUntil3, "ReportFilter", "dateUntil3", new string[] { "to3", "until3" })]
        dateUntil3 = 5,
        /// <summary>
        /// FY members here map to periodName fields, so FY1 selects periodName1, not
        /// fiscalYearName.
        /// </summary>
        [TzAliasLocNameAttribute(534512, "FY1")]
        [TzLocalizationAttribute(534536, "Fiscal Year Period 1", null)]
        [TzDSStringAlias(TzCOAPeriodsStringAliases.FY1, "ReportFilter", "periodName1", new string[] { "FY1" })]
        FY1 = 6,
        [TzAliasLocNameAttribute(534513, "FY2")]
        [TzLocalizationAttribute(534537, "Fiscal Year Period 2", null)]
        [TzDSStringAlias(TzCOAPeriodsStringAliases.FY2, "ReportFilter", "periodName2", new string[] { "FY2" })]
        FY2 = 7,
        /// <summary>
        /// Because values are grouped by kind, a fourth period can't fit between the blocks without
        /// renumbering the until and FY members.
        /// </summary>
        [TzAliasLocNameAttribute(534514, "FY3")]
        [TzLocalizationAttribute(534538, "Fiscal Year Period 3", null)]
        [TzDSStringAlias(TzCOAPeriodsStringAliases.FY3, "ReportFilter", "periodName3", new string[] { "FY3" })]
        FY3 = 8
    }
    //---------------------------------------------------------------------------
    public enum TzCOAAmountStringAliases
    {
        /// <summary>
        /// Thirty-six members for twelve amounts, grouped like the period enum. For index n,
        /// dateFrom is n-1, dateUntil is n+11 and FY is n+23, so amount 5 gives 4, 16 and 28.
        /// </summary>
        [TzAliasLocNameAttribute(534670, "from1")]
        [TzLocalizationAttribute(534706, "Date From Amount 1", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateFrom1, "ReportFilter", "dateFrom1", new string[] { "from1" })]
        dateFrom1 = 0,
        [TzAliasLocNameAttribute(534671, "from2")]
        [TzLocalizationAttribute(534707, "Date From Amount 2", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateFrom2, "ReportFilter", "dateFrom2", new string[] { "from2" })]
        dateFrom2 = 1,
        [TzAliasLocNameAttribute(534672, "from3")]
        [TzLocalizationAttribute(534708, "Date From Amount 3", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateFrom3, "ReportFilter", "dateFrom3", new string[] { "from3" })]
        dateFrom3 = 2,
        [TzAliasLocNameAttribute(534673, "from4")]
        [TzLocalizationAttribute(534709, "Date From Amount 4", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateFrom4, "ReportFilter", "dateFrom4", new string[] { "from4" })]
        dateFrom4 = 3,
        /// <summary>
        /// from5 has value 4; the dateFrom block runs 0 to 11 in index order, so value plus one
        /// gives the amount index.
        /// </summary>
        [TzAliasLocNameAttribute(534674, "from5")]
        [TzLocalizationAttribute(534710, "Date From Amount 5", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateFrom5, "ReportFilter", "dateFrom5", new string[] { "from5" })]
        dateFrom5 = 4,
        [TzAliasLocNameAttribute(534675, "from6")]
        [TzLocalizationAttribute(534711, "Date From Amount 6", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateFrom6, "ReportFilter", "dateFrom6", new string[] { "from6" })]
        dateFrom6 = 5,
        [TzAliasLocNameAttribute(534676, "from7")]
        [TzLocalizationAttribute(534712, "Date From Amount 7", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateFrom7, "ReportFilter", "dateFrom7", new string[] { "from7" })]
        dateFrom7 = 6,
        [TzAliasLocNameAttribute(534677, "from8")]
        [TzLocalizationAttribute(534713, "Date From Amount 8", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateFrom8, "ReportFilter", "dateFrom8", new string[] { "from8" })]
        dateFrom8 = 7,
        [TzAliasLocNameAttribute(534678, "from9")]
        [TzLocalizationAttribute(534714, "Date From Amount 9", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateFrom9, "ReportFilter", "dateFrom9", new string[] { "from9" })]
        dateFrom9 = 8,
        [TzAliasLocNameAttribute(534679, "from10")]
        [TzLocalizationAttribute(534715, "Date From Amount 10", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateFrom10, "ReportFilter", "dateFrom10", new string[] { "from10" })]
        dateFrom10 = 9,
        [TzAliasLocNameAttribute(534680, "from11")]
        [TzLocalizationAttribute(534716, "Date From Amount 11", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateFrom11, "ReportFilter", "dateFrom11", new string[] { "from11" })]
        dateFrom11 = 10,
        [TzAliasLocNameAttribute(534681, "from12")]
        [TzLocalizationAttribute(534717, "Date From Amount 12", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateFrom12, "ReportFilter", "dateFrom12", new string[] { "from12" })]
        dateFrom12 = 11,
        /// <summary>
        /// This is the first end member, with value 12 (1 + 11). TzAliasLocNameAttribute carries
        /// "until1", while the alias list also accepts "to1", the text the other two enums use for
        /// end dates.
        /// </summary>
        [TzAliasLocNameAttribute(534682, "until1")]
        [TzLocalizationAttribute(534718, "Date Until Amount 1", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateUntil1, "ReportFilter", "dateUntil1", new string[] { "to1", "until1" })]
        dateUntil1 = 12,
        [TzAliasLocNameAttribute(534683, "until2")]
        [TzLocalizationAttribute(534719, "Date Until Amount 2", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateUntil2, "ReportFilter", "dateUntil2", new string[] { "to2", "until2" })]
        dateUntil2 = 13,
        [TzAliasLocNameAttribute(534684, "until3")]
        [TzLocalizationAttribute(534720, "Date Until Amount 3", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateUntil3, "ReportFilter", "dateUntil3", new string[] { "to3", "until3" })]
        dateUntil3 = 14,
        [TzAliasLocNameAttribute(534685, "until4")]
        [TzLocalizationAttribute(534721, "Date Until Amount 4", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateUntil4, "ReportFilter", "dateUntil4", new string[] { "to4", "until4" })]
        dateUntil4 = 15,
        [TzAliasLocNameAttribute(534686, "until5")]
        [TzLocalizationAttribute(534722, "Date Until Amount 5", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateUntil5, "ReportFilter", "dateUntil5", new string[] { "to5", "until5" })]
        dateUntil5 = 16,
        [TzAliasLocNameAttribute(534687, "until6")]
        [TzLocalizationAttribute(534723, "Date Until Amount 6", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateUntil6, "ReportFilter", "dateUntil6", new string[] { "to6", "until6" })]
        dateUntil6 = 17,
        /// <summary>
        /// until7 has value 18 (7 + 11). Its alias list puts "to7" before "until7", the same order
        /// used by every end member of the period and amount enums.
        /// </summary>
        [TzAliasLocNameAttribute(534688, "until7")]
        [TzLocalizationAttribute(534724, "Date Until Amount 7", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateUntil7, "ReportFilter", "dateUntil7", new string[] { "to7", "until7" })]
        dateUntil7 = 18,
        [TzAliasLocNameAttribute(534689, "until8")]
        [TzLocalizationAttribute(534725, "Date Until Amount 8", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateUntil8, "ReportFilter", "dateUntil8", new string[] { "to8", "until8" })]
        dateUntil8 = 19,
        [TzAliasLocNameAttribute(534690, "until9")]
        [TzLocalizationAttribute(534726, "Date Until Amount 9", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateUntil9, "ReportFilter", "dateUntil9", new string[] { "to9", "until9" })]
        dateUntil9 = 20,
        [TzAliasLocNameAttribute(534691, "until10")]
        [TzLocalizationAttribute(534727, "Date Until Amount 10", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateUntil10, "ReportFilter", "dateUntil10", new string[] { "to10", "until10" })]
        dateUntil10 = 21,
        [TzAliasLocNameAttribute(534692, "until11")]
        [TzLocalizationAttribute(534728, "Date Until Amount 11", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateUntil11, "ReportFilter", "dateUntil11", new string[] { "to11", "until11" })]
        dateUntil11 = 22,
        /// <summary>
        /// Value 23 closes the end block and FY1 starts at 24, so the three blocks of twelve cover
        /// 0 through 35 with no gap.
        /// </summary>
        [TzAliasLocNameAttribute(534693, "until12")]
        [TzLocalizationAttribute(534729, "Date Until Amount 12", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.dateUntil12, "ReportFilter", "dateUntil12", new string[] { "to12", "until12" })]
        dateUntil12 = 23,
        /// <summary>
        /// Here each FYn maps to a field literally named FYn, e.g. FY7 (value 30) maps to FY7.
        /// </summary>
        [TzAliasLocNameAttribute(534694, "FY1")]
        [TzLocalizationAttribute(534730, "Fiscal Year 1", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.FY1, "ReportFilter", "FY1", new string[] { "FY1" })]
        FY1 = 24,
        [TzAliasLocNameAttribute(534695, "FY2")]
        [TzLocalizationAttribute(534731, "Fiscal Year 2", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.FY2, "ReportFilter", "FY2", new string[] { "FY2" })]
        FY2 = 25,
        [TzAliasLocNameAttribute(534696, "FY3")]
        [TzLocalizationAttribute(534732, "Fiscal Year 3", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.FY3, "ReportFilter", "FY3", new string[] { "FY3" })]
        FY3 = 26,
        [TzAliasLocNameAttribute(534697, "FY4")]
        [TzLocalizationAttribute(534733, "Fiscal Year 4", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.FY4, "ReportFilter", "FY4", new string[] { "FY4" })]
        FY4 = 27,
        [TzAliasLocNameAttribute(534698, "FY5")]
        [TzLocalizationAttribute(534734, "Fiscal Year 5", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.FY5, "ReportFilter", "FY5", new string[] { "FY5" })]
        FY5 = 28,
        [TzAliasLocNameAttribute(534699, "FY6")]
        [TzLocalizationAttribute(534735, "Fiscal Year 6", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.FY6, "ReportFilter", "FY6", new string[] { "FY6" })]
        FY6 = 29,
        [TzAliasLocNameAttribute(534700, "FY7")]
        [TzLocalizationAttribute(534736, "Fiscal Year 7", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.FY7, "ReportFilter", "FY7", new string[] { "FY7" })]
        FY7 = 30,
        [TzAliasLocNameAttribute(534701, "FY8")]
        [TzLocalizationAttribute(534737, "Fiscal Year 8", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.FY8, "ReportFilter", "FY8", new string[] { "FY8" })]
        FY8 = 31,
        [TzAliasLocNameAttribute(534702, "FY9")]
        [TzLocalizationAttribute(534738, "Fiscal Year 9", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.FY9, "ReportFilter", "FY9", new string[] { "FY9" })]
        FY9 = 32,
        [TzAliasLocNameAttribute(534703, "FY10")]
        [TzLocalizationAttribute(534739, "Fiscal Year 10", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.FY10, "ReportFilter", "FY10", new string[] { "FY10" })]
        FY10 = 33,
        [TzAliasLocNameAttribute(534704, "FY11")]
        [TzLocalizationAttribute(534740, "Fiscal Year 11", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.FY11, "ReportFilter", "FY11", new string[] { "FY11" })]
        FY11 = 34,
        /// <summary>
        /// Highest alias value, 35 = 12 + 23.
        /// </summary>
        [TzAliasLocNameAttribute(534705, "FY12")]
        [TzLocalizationAttribute(534741, "Fiscal Year 12", null)]
        [TzDSStringAlias(TzCOAAmountStringAliases.FY12, "ReportFilter", "FY12", new string[] { "FY12" })]
        FY12 = 35
    }
    //---------------------------------------------------------------------------
    public enum TzCOATreeViewDataView
    {
        /// <summary>
        /// Only coaFID carries the TzItem and TzCriteriaField attributes. COAID below shares value
        /// 0 but has no attributes, so reading attributes from the COAID field finds none. Because
        /// both names share one value, Enum.ToString or GetName for 0 may return either name.
        /// </summary>
        [TzItem(TzCOATreeViewFilter.coaFID)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        coaFID = 0,
        // Name, unter dem der Kontenplan-Baum (015, Export des Kontenplans) das Kriterium setzt
        COAID = coaFID,
    }
}
