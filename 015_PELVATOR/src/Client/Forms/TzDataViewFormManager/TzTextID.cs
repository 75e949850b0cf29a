namespace PelvaTor
{
	/// <summary>
	/// Text-IDs der Übersetzungen, die die Datenansichten mit Namen ansprechen (die Zahl im Namen ist die ID).
	/// </summary>
	public static class TzTextID
	{
		public const int T7900_DepreciationName = 7900;
		public const int T7901_DepreciationRate = 7901;
		public const int T255001_DataViewProperties = 255001;
		public const int T255008_PrintReport = 255008;
		public const int T255009_Views = 255009;
		public const int T255011_DefaultView = 255011;
	}
}
