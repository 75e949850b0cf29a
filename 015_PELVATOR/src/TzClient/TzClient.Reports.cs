#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Berichte: Fehler der Berichtsausgabe (TzReportManager); Meldung an die Berichtsliste (TzReportListView), dass
	/// die Eigenschaften eines Dokuments (Bericht der Art Dokument) gespeichert sind; Kurse der Währungen, die der
	/// Server mit den Eigenschaften eines Berichts liefert (MWST-Abrechnung in Fremdwährung).
	/// </summary>
	public partial class TzClient
	{
		// Kurse je Währung (ID): Beginn der Gültigkeit und Kurs, aus der Tabelle CurrencyRate eines Berichts
		private readonly Dictionary<int, List<KeyValuePair<DateTime, decimal>>> reportCurrencyRates =
			new Dictionary<int, List<KeyValuePair<DateTime, decimal>>>();

		/// <summary>
		/// Merkt die Kurse der Tabelle (currencyFID, dateFrom, rate) für FindCurrencyRateIfExist; mit currencies nur die
		/// Kurse dieser Währungen (null: alle).
		/// </summary>
		public void FillCurrencyRates(TzDataTable currencies, TzDataTable rates)
		{
			reportCurrencyRates.Clear();
			if (rates == null)
				return;
			HashSet<int> allowed = null;
			if (currencies != null)
			{
				allowed = new HashSet<int>();
				foreach (TzDataRow currency in currencies.Rows)
					allowed.Add(currency.ID);
			}
			foreach (TzDataRow row in rates.Rows)
			{
				int currencyID = row["currencyFID"].IntValue;
				if (allowed != null && !allowed.Contains(currencyID))
					continue;
				if (!(row["dateFrom"].Value is DateTime) || row["rate"].Value == null || row["rate"].Value == DBNull.Value)
					continue;
				List<KeyValuePair<DateTime, decimal>> list;
				if (!reportCurrencyRates.TryGetValue(currencyID, out list))
					reportCurrencyRates.Add(currencyID, list = new List<KeyValuePair<DateTime, decimal>>());
				list.Add(new KeyValuePair<DateTime, decimal>(((DateTime)row["dateFrom"].Value).Date, row["rate"].DecimalValue));
			}
		}

		/// <summary>
		/// Der Kurs der Währung (ISO-Code) am Datum: ein von Hand gesetzter Kurs dieses Tages, sonst der jüngste der mit
		/// FillCurrencyRates gemerkten Kurse bis zum Datum; false (rate bleibt), wenn es keinen gibt.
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
			List<KeyValuePair<DateTime, decimal>> list;
			if (!reportCurrencyRates.TryGetValue(FindCurrencyID(isoCode), out list))
				return false;
			bool exists = false;
			DateTime best = DateTime.MinValue;
			foreach (KeyValuePair<DateTime, decimal> entry in list)
			{
				if (entry.Key <= date.Date && (!exists || entry.Key > best))
				{
					best = entry.Key;
					found = entry.Value;
					exists = true;
				}
			}
			if (exists)
				rate = found;
			return exists;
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
