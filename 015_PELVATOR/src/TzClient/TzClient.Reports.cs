#region Using directives

using System.Data;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Berichte: Meldung an die Berichtsliste (TzReportListView), dass die Eigenschaften eines Dokuments (Bericht der
	/// Art Dokument) gespeichert sind.
	/// </summary>
	public partial class TzClient
	{
		/// <summary>Die Eigenschaften eines Dokuments sind gespeichert (Antwort des Servers mit der Tabelle Report).</summary>
		public event DataSetEventHandler OnSaveDocument;

		/// <summary>Meldet das gespeicherte Dokument (OnSaveDocument).</summary>
		public void DocumentSaved(DataSet ds)
		{
			if (OnSaveDocument != null)
				OnSaveDocument(ds);
		}
	}
}
