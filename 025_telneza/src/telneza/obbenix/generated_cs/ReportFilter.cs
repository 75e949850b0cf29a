using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
	#region CLASS ReportFilter
	/// <summary>
	/// Basis der Berichtsfilter: was jeder Bericht kennt (Datum drucken, Zusatztitel).
	/// PrintReportFilter kopiert die Eigenschaften in den passenden TzReportFilter_*.
	/// </summary>
	[ComVisible(false)]
	public abstract class ReportFilter : IReportFilter
	{
		#region PROPERTIES

		public bool PrintCurrentDate { get; set; }
		public string AdditionalTitle { get; set; }

		#endregion

		protected ReportFilter()
		{
			PrintCurrentDate = false;
			AdditionalTitle = string.Empty;
		}
	}
	#endregion
}
