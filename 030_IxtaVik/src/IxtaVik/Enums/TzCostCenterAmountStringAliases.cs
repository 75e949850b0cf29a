namespace IxtaVik
{
	/// <summary>
	/// Cost center amount string aliases
	/// </summary>
	public enum TzCostCenterAmountStringAliases
	{
		/// <summary>
		/// Cost Center From
		/// </summary>
		[TzAliasLocName(534820, "CCfrom1")]
		[TzLocalization(534821, "Cost Center From 1", null)]
		[TzDSStringAlias(columnFrom1, "ReportFilter", "columnFrom1", new string[] { "CCfrom1" })]
		columnFrom1 = 0,

		/// <summary>
		/// Cost Center To
		/// </summary>
		[TzAliasLocName(534822, "CCto1")]
		[TzLocalization(534823, "Cost Center To 1", null)]
		[TzDSStringAlias(columnTo1, "ReportFilter", "columnTo1", new string[] { "CCto1" })]
		columnTo1 = 1,

		/// <summary>
		/// Cost Center From 2
		/// </summary>
		[TzAliasLocName(534824, "CCfrom2")]
		[TzLocalization(534825, "Cost Center From 2", null)]
		[TzDSStringAlias(columnFrom2, "ReportFilter", "columnFrom2", new string[] { "CCfrom2" })]
		columnFrom2 = 2,

		/// <summary>
		/// Cost Center To 2
		/// </summary>
		[TzAliasLocName(534826, "CCto2")]
		[TzLocalization(534827, "Cost Center To 2", null)]
		[TzDSStringAlias(columnTo2, "ReportFilter", "columnTo2", new string[] { "CCto2" })]
		columnTo2 = 3,

		/// <summary>
		/// Cost Center From 3
		/// </summary>
		[TzAliasLocName(534828, "CCfrom3")]
		[TzLocalization(534829, "Cost Center From 3", null)]
		[TzDSStringAlias(columnFrom3, "ReportFilter", "columnFrom3", new string[] { "CCfrom3" })]
		columnFrom3 = 4,

		/// <summary>
		/// Cost Center To 3
		/// </summary>
		[TzAliasLocName(534830, "CCto3")]
		[TzLocalization(534831, "Cost Center To 3", null)]
		[TzDSStringAlias(columnTo3, "ReportFilter", "columnTo3", new string[] { "CCto3" })]
		columnTo3 = 5,

		/// <summary>
		/// Cost Center From 4
		/// </summary>
		[TzAliasLocName(534832, "CCfrom4")]
		[TzLocalization(534833, "Cost Center From 4", null)]
		[TzDSStringAlias(columnFrom4, "ReportFilter", "columnFrom4", new string[] { "CCfrom4" })]
		columnFrom4 = 6,

		/// <summary>
		/// Cost Center To 4
		/// </summary>
		[TzAliasLocName(534834, "CCto4")]
		[TzLocalization(534835, "Cost Center To 4", null)]
		[TzDSStringAlias(columnTo4, "ReportFilter", "columnTo4", new string[] { "CCto4" })]
		columnTo4 = 7,

		/// <summary>
		/// Cost Center From 5
		/// </summary>
		[TzAliasLocName(534836, "CCfrom5")]
		[TzLocalization(534837, "Cost Center From 5", null)]
		[TzDSStringAlias(columnFrom5, "ReportFilter", "columnFrom5", new string[] { "CCfrom5" })]
		columnFrom5 = 8,

		/// <summary>
		/// Cost Center To 5
		/// </summary>
		[TzAliasLocName(534838, "CCto5")]
		[TzLocalization(534839, "Cost Center To 5", null)]
		[TzDSStringAlias(columnTo5, "ReportFilter", "columnTo5", new string[] { "CCto5" })]
		columnTo5 = 9,

		/// <summary>
		/// Cost Center From 6
		/// </summary>
		[TzAliasLocName(534840, "CCfrom6")]
		[TzLocalization(534841, "Cost Center From 6", null)]
		[TzDSStringAlias(columnFrom6, "ReportFilter", "columnFrom6", new string[] { "CCfrom6" })]
		columnFrom6 = 10,

		/// <summary>
		/// Cost Center To 6
		/// </summary>
		[TzAliasLocName(534842, "CCto6")]
		[TzLocalization(534843, "Cost Center To 6", null)]
		[TzDSStringAlias(columnTo6, "ReportFilter", "columnTo6", new string[] { "CCto6" })]
		columnTo6 = 11,

		/// <summary>
		/// Cost Center From 7
		/// </summary>
		[TzAliasLocName(534844, "CCfrom7")]
		[TzLocalization(534845, "Cost Center From 7", null)]
		[TzDSStringAlias(columnFrom7, "ReportFilter", "columnFrom7", new string[] { "CCfrom7" })]
		columnFrom7 = 12,

		/// <summary>
		/// Cost Center To 7
		/// </summary>
		[TzAliasLocName(534846, "CCto7")]
		[TzLocalization(534847, "Cost Center To 7", null)]
		[TzDSStringAlias(columnTo7, "ReportFilter", "columnTo7", new string[] { "CCto7" })]
		columnTo7 = 13,

		/// <summary>
		/// Cost Center From 8
		/// </summary>
		[TzAliasLocName(534848, "CCfrom8")]
		[TzLocalization(534849, "Cost Center From 8", null)]
		[TzDSStringAlias(columnFrom8, "ReportFilter", "columnFrom8", new string[] { "CCfrom8" })]
		columnFrom8 = 14,

		/// <summary>
		/// Cost Center To 8
		/// </summary>
		[TzAliasLocName(534850, "CCto8")]
		[TzLocalization(534851, "Cost Center To 8", null)]
		[TzDSStringAlias(columnTo8, "ReportFilter", "columnTo8", new string[] { "CCto8" })]
		columnTo8 = 15,

		/// <summary>
		/// Cost Center From 9
		/// </summary>
		[TzAliasLocName(534852, "CCfrom9")]
		[TzLocalization(534853, "Cost Center From 9", null)]
		[TzDSStringAlias(columnFrom9, "ReportFilter", "columnFrom9", new string[] { "CCfrom9" })]
		columnFrom9 = 16,

		/// <summary>
		/// Cost Center To 9
		/// </summary>
		[TzAliasLocName(534854, "CCto9")]
		[TzLocalization(534855, "Cost Center To 9", null)]
		[TzDSStringAlias(columnTo9, "ReportFilter", "columnTo9", new string[] { "CCto9" })]
		columnTo9 = 17,

		/// <summary>
		/// Cost Center From 10
		/// </summary>
		[TzAliasLocName(534856, "CCfrom10")]
		[TzLocalization(534857, "Cost Center From 10", null)]
		[TzDSStringAlias(columnFrom10, "ReportFilter", "columnFrom10", new string[] { "CCfrom10" })]
		columnFrom10 = 18,

		/// <summary>
		/// Cost Center To 10
		/// </summary>
		[TzAliasLocName(534858, "CCto10")]
		[TzLocalization(534859, "Cost Center To 10", null)]
		[TzDSStringAlias(columnTo10, "ReportFilter", "columnTo10", new string[] { "CCto10" })]
		columnTo10 = 19,

		/// <summary>
		/// Cost Center From 11
		/// </summary>
		[TzAliasLocName(534860, "CCfrom11")]
		[TzLocalization(534861, "Cost Center From 11", null)]
		[TzDSStringAlias(columnFrom11, "ReportFilter", "columnFrom11", new string[] { "CCfrom11" })]
		columnFrom11 = 20,

		/// <summary>
		/// Cost Center To 11
		/// </summary>
		[TzAliasLocName(534862, "CCto11")]
		[TzLocalization(534863, "Cost Center To 11", null)]
		[TzDSStringAlias(columnTo11, "ReportFilter", "columnTo11", new string[] { "CCto11" })]
		columnTo11 = 21,

		/// <summary>
		/// Cost Center From 12
		/// </summary>
		[TzAliasLocName(534864, "CCfrom12")]
		[TzLocalization(534865, "Cost Center From 12", null)]
		[TzDSStringAlias(columnFrom12, "ReportFilter", "columnFrom12", new string[] { "CCfrom12" })]
		columnFrom12 = 22,

		/// <summary>
		/// Cost Center To 12
		/// </summary>
		[TzAliasLocName(534866, "CCto12")]
		[TzLocalization(534867, "Cost Center To 12", null)]
		[TzDSStringAlias(columnTo12, "ReportFilter", "columnTo12", new string[] { "CCto12" })]
		columnTo12 = 23,

		/// <summary>
		/// Cost Center From N1
		/// </summary>
		[TzAliasLocName(534868, "CCNfrom1")]
		[TzLocalization(534869, "Cost Center Name From 1", null)]
		[TzDSStringAlias(columnNameFrom1, "ReportFilter", "columnNameFrom1", new string[] { "CCNfrom1" })]
		columnNameFrom1 = 24,

		/// <summary>
		/// Cost Center To N1
		/// </summary>
		[TzAliasLocName(534872, "CCNto1")]
		[TzLocalization(534873, "Cost Center Name To 1", null)]
		[TzDSStringAlias(columnNameTo1, "ReportFilter", "columnNameTo1", new string[] { "CCNto1" })]
		columnNameTo1 = 25,

		/// <summary>
		/// Cost Center From N2
		/// </summary>
		[TzAliasLocName(534870, "CCNfrom2")]
		[TzLocalization(534871, "Cost Center Name From 2", null)]
		[TzDSStringAlias(columnNameFrom2, "ReportFilter", "columnNameFrom2", new string[] { "CCNfrom2" })]
		columnNameFrom2 = 26,

		/// <summary>
		/// Cost Center To N2
		/// </summary>
		[TzAliasLocName(534874, "CCNto2")]
		[TzLocalization(534875, "Cost Center Name To 2", null)]
		[TzDSStringAlias(columnNameTo2, "ReportFilter", "columnNameTo2", new string[] { "CCNto2" })]
		columnNameTo2 = 27,

		/// <summary>
		/// Cost Center From N3
		/// </summary>
		[TzAliasLocName(534876, "CCNfrom3")]
		[TzLocalization(534877, "Cost Center Name From 3", null)]
		[TzDSStringAlias(columnNameFrom3, "ReportFilter", "columnNameFrom3", new string[] { "CCNfrom3" })]
		columnNameFrom3 = 28,

		/// <summary>
		/// Cost Center To N3
		/// </summary>
		[TzAliasLocName(534878, "CCNto3")]
		[TzLocalization(534879, "Cost Center Name To 3", null)]
		[TzDSStringAlias(columnNameTo3, "ReportFilter", "columnNameTo3", new string[] { "CCNto3" })]
		columnNameTo3 = 29,

		/// <summary>
		/// Cost Center From N4
		/// </summary>
		[TzAliasLocName(534880, "CCNfrom4")]
		[TzLocalization(534881, "Cost Center Name From 4", null)]
		[TzDSStringAlias(columnNameFrom4, "ReportFilter", "columnNameFrom4", new string[] { "CCNfrom4" })]
		columnNameFrom4 = 30,

		/// <summary>
		/// Cost Center To N4
		/// </summary>
		[TzAliasLocName(534882, "CCNto4")]
		[TzLocalization(534883, "Cost Center Name To 4", null)]
		[TzDSStringAlias(columnNameTo4, "ReportFilter", "columnNameTo4", new string[] { "CCNto4" })]
		columnNameTo4 = 31,

		/// <summary>
		/// Cost Center From N5
		/// </summary>
		[TzAliasLocName(534884, "CCNfrom5")]
		[TzLocalization(534885, "Cost Center Name From 5", null)]
		[TzDSStringAlias(columnNameFrom5, "ReportFilter", "columnNameFrom5", new string[] { "CCNfrom5" })]
		columnNameFrom5 = 32,

		/// <summary>
		/// Cost Center To N5
		/// </summary>
		[TzAliasLocName(534886, "CCNto5")]
		[TzLocalization(534887, "Cost Center Name To 5", null)]
		[TzDSStringAlias(columnNameTo5, "ReportFilter", "columnNameTo5", new string[] { "CCNto5" })]
		columnNameTo5 = 33,

		/// <summary>
		/// Cost Center From N6
		/// </summary>
		[TzAliasLocName(534888, "CCNfrom6")]
		[TzLocalization(534889, "Cost Center Name From 6", null)]
		[TzDSStringAlias(columnNameFrom6, "ReportFilter", "columnNameFrom6", new string[] { "CCNfrom6" })]
		columnNameFrom6 = 34,

		/// <summary>
		/// Cost Center To N6
		/// </summary>
		[TzAliasLocName(534890, "CCNto6")]
		[TzLocalization(534891, "Cost Center Name To 6", null)]
		[TzDSStringAlias(columnNameTo6, "ReportFilter", "columnNameTo6", new string[] { "CCNto6" })]
		columnNameTo6 = 35,

		/// <summary>
		/// Cost Center From N7
		/// </summary>
		[TzAliasLocName(534892, "CCNfrom7")]
		[TzLocalization(534893, "Cost Center Name From 7", null)]
		[TzDSStringAlias(columnNameFrom7, "ReportFilter", "columnNameFrom7", new string[] { "CCNfrom7" })]
		columnNameFrom7 = 36,

		/// <summary>
		/// Cost Center To N7
		/// </summary>
		[TzAliasLocName(534894, "CCNto7")]
		[TzLocalization(534895, "Cost Center Name To 7", null)]
		[TzDSStringAlias(columnNameTo7, "ReportFilter", "columnNameTo7", new string[] { "CCNto7" })]
		columnNameTo7 = 37,

		/// <summary>
		/// Cost Center From N8
		/// </summary>
		[TzAliasLocName(534896, "CCNfrom8")]
		[TzLocalization(534897, "Cost Center Name From 8", null)]
		[TzDSStringAlias(columnNameFrom8, "ReportFilter", "columnNameFrom8", new string[] { "CCNfrom8" })]
		columnNameFrom8 = 38,

		/// <summary>
		/// Cost Center To N8
		/// </summary>
		[TzAliasLocName(534898, "CCNto8")]
		[TzLocalization(534899, "Cost Center Name To 8", null)]
		[TzDSStringAlias(columnNameTo8, "ReportFilter", "columnNameTo8", new string[] { "CCNto8" })]
		columnNameTo8 = 39,

		/// <summary>
		/// Cost Center From N9
		/// </summary>
		[TzAliasLocName(534900, "CCNfrom9")]
		[TzLocalization(534901, "Cost Center Name From 9", null)]
		[TzDSStringAlias(columnNameFrom9, "ReportFilter", "columnNameFrom9", new string[] { "CCNfrom9" })]
		columnNameFrom9 = 40,

		/// <summary>
		/// Cost Center To N9
		/// </summary>
		[TzAliasLocName(534902, "CCNto9")]
		[TzLocalization(534903, "Cost Center Name To 9", null)]
		[TzDSStringAlias(columnNameTo9, "ReportFilter", "columnNameTo9", new string[] { "CCNto9" })]
		columnNameTo9 = 41,

		/// <summary>
		/// Cost Center From N10
		/// </summary>
		[TzAliasLocName(534904, "CCNfrom10")]
		[TzLocalization(534905, "Cost Center Name From 10", null)]
		[TzDSStringAlias(columnNameFrom10, "ReportFilter", "columnNameFrom10", new string[] { "CCNfrom10" })]
		columnNameFrom10 = 42,

		/// <summary>
		/// Cost Center To N10
		/// </summary>
		[TzAliasLocName(534906, "CCNto10")]
		[TzLocalization(534907, "Cost Center Name To 10", null)]
		[TzDSStringAlias(columnNameTo10, "ReportFilter", "columnNameTo10", new string[] { "CCNto10" })]
		columnNameTo10 = 43,

		/// <summary>
		/// Cost Center From N11
		/// </summary>
		[TzAliasLocName(534908, "CCNfrom11")]
		[TzLocalization(534909, "Cost Center Name From 11", null)]
		[TzDSStringAlias(columnNameFrom11, "ReportFilter", "columnNameFrom11", new string[] { "CCNfrom11" })]
		columnNameFrom11 = 44,

		/// <summary>
		/// Cost Center To N11
		/// </summary>
		[TzAliasLocName(534910, "CCNto11")]
		[TzLocalization(534911, "Cost Center Name To 11", null)]
		[TzDSStringAlias(columnNameTo11, "ReportFilter", "columnNameTo11", new string[] { "CCNto11" })]
		columnNameTo11 = 45,

		/// <summary>
		/// Cost Center From N12
		/// </summary>
		[TzAliasLocName(534912, "CCNfrom12")]
		[TzLocalization(534913, "Cost Center Name From 12", null)]
		[TzDSStringAlias(columnNameFrom12, "ReportFilter", "columnNameFrom12", new string[] { "CCNfrom12" })]
		columnNameFrom12 = 46,

		/// <summary>
		/// Cost Center To N12
		/// </summary>
		[TzAliasLocName(534914, "CCNto12")]
		[TzLocalization(534915, "Cost Center Name To 12", null)]
		[TzDSStringAlias(columnNameTo12, "ReportFilter", "columnNameTo12", new string[] { "CCNto12" })]
		columnNameTo12 = 47
	}
}
