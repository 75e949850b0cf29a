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
	/// die Eigenschaften eines Dokuments (Bericht der Art Dokument) gespeichert sind; Kurs einer Währung über ihren
	/// ISO-Code (MWST-Abrechnung in Fremdwährung).
	/// </summary>
	public partial class TzClient
	{
		/// <summary>
		/// Der Kurs der Währung (ISO-Code) am Datum: ein von Hand gesetzter Kurs dieses Tages, sonst der jüngste der mit
		/// FillCurrencyRates geladenen Kurse bis zum Datum; false (rate bleibt), wenn es keinen gibt.
		/// </summary>
		public bool FindCurrencyRateIfExist(string isoCode, DateTime date, ref decimal rate)
		{
			if (String.IsNullOrEmpty(isoCode))
				return false;
			isoCode = isoCode.Trim();
			decimal found;
			if (TempCurrencyRates.TryGetValue(TempCurrencyRateKey(isoCode, date), out found))
			{
				rate = found;
				return true;
			}
			if (!TryGetLoadedCurrencyRate(FindCurrencyID(isoCode), date, out found))
				return false;
			rate = found;
			return true;
		}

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
