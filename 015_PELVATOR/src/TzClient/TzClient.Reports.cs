#region Using directives

using System;
using System.Data;
using System.Windows.Forms;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Berichte: Fehler der Berichtsausgabe (TzReportManager); Meldung an die Berichtsliste (TzReportListView), dass
	/// die Eigenschaften eines Dokuments (Bericht der Art Dokument) gespeichert sind.
	/// </summary>
	public partial class TzClient
	{
		/// <summary>Die Eigenschaften eines Dokuments sind gespeichert (Antwort des Servers mit der Tabelle Report).</summary>
		public event DataSetEventHandler OnSaveDocument;

		/// <summary>Zeigt einen Fehler der Berichtsausgabe mit eigenem Titel im Fehlerdialog (über dem aktiven Fenster).</summary>
		public static void ShowException(string caption, Exception ex)
		{
			LogException(caption, ex);
			TzFormException.ShowException(ex, Form.ActiveForm, caption);
		}

		/// <summary>Meldet das gespeicherte Dokument (OnSaveDocument).</summary>
		public void DocumentSaved(DataSet ds)
		{
			if (OnSaveDocument != null)
				OnSaveDocument(ds);
		}
	}
}
