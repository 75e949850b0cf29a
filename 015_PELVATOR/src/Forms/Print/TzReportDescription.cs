using System;
using System.Data;
using System.Windows.Forms;

using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Ein Bericht einer Berichtssammlung beim Druck der Sammlung (TzReportTotalControl): seine Zeile in der Liste,
	/// Bericht und Filter (oder die Datei eines Dokuments) und die Daten, die der Server dazu geliefert hat.
	/// </summary>
	public class TzReportDescription
	{
		/// <summary>Zeile des Berichts in der Liste der Sammlung</summary>
		public ListViewItem Item;
		/// <summary>ID des Berichts</summary>
		public Guid ID = Guid.Empty;
		/// <summary>Art des Berichts</summary>
		public TzReportType ReportType = TzReportType.NONE;
		/// <summary>Name des Berichts oder des Filters</summary>
		public string ReportName = string.Empty;
		/// <summary>Filter des Berichts (-1: ohne gespeicherten Filter)</summary>
		public int ReportFilterID = -1;
		/// <summary>Datei eines Dokuments (Eintrag ohne Bericht)</summary>
		public string FileName = string.Empty;
		/// <summary>Daten des Berichts vom Server</summary>
		public DataSet DS;
	}
}
