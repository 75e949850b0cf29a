namespace PelvaTor
{
	/// <summary>
	/// Werte der Benutzerkonfiguration (TzUserConfig), die als Zahl gespeichert werden.
	/// </summary>
	public static class TzUserCfg
	{
		#region ReportZoomLevel

		/// <summary>Zoom der Berichtsvorschau (TzUserConfig.reportZoom), in der Reihenfolge des Menüs.</summary>
		public static class ReportZoomLevel
		{
			public const int WholePage = 0;
			public const int PageWidth = 1;
			public const int Zoom50 = 2;
			public const int Zoom100 = 3;
			public const int Zoom150 = 4;
			public const int Zoom300 = 5;
		}

		#endregion
	}
}
