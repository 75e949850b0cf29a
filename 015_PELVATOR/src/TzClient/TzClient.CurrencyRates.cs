#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Kurse der Fremdwährungen für die Buchungsmasken: der gültige Kurs eines Datums (Kurstabelle des Mandanten)
	/// und die Kurse, die der Benutzer in einer Maske von Hand eingibt (gelten bis zum Wechsel des Mandanten).
	/// </summary>
	public partial class TzClient
	{
		#region Fields

		private readonly Dictionary<string, decimal> tempCurrencyRates = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase);
		private int tempCurrencyRatesClientID = -1;

		#endregion
		#region Methods

		/// <summary>
		/// Der Kurs der Währung (ISO-Code) am Datum: ein von Hand gesetzter Kurs dieses Tages, sonst der letzte Kurs der
		/// Kurstabelle bis zu diesem Datum (CMD_MD_CURRENCY_RATE_GET), sonst defaultRate.
		/// </summary>
		public decimal GetCurrencyRate(string isoCode, DateTime date, decimal defaultRate)
		{
			if (String.IsNullOrEmpty(isoCode))
				return defaultRate;
			isoCode = isoCode.Trim();
			decimal rate;
			if (TempCurrencyRates.TryGetValue(TempCurrencyRateKey(isoCode, date), out rate))
				return rate;

			int currencyID = FindCurrencyID(isoCode);
			if (currencyID == -1)
				return defaultRate;
			using (TzQuery query = new TzQuery(this, TzCommand.CMD_MD_CURRENCY_RATE_GET))
			{
				DataTable table = query.DS.Tables.Add("CurrencyRate");
				table.Columns.Add("currencyFID", typeof(int));
				table.Rows.Add(currencyID);
				using (TzQuery result = ProcessQuery(query))
				{
					if (result.Result != TzCommandError.NONE || result.DS == null)
						return defaultRate;
					DataTable rates = result.DS.Tables["CurrencyRate"];
					if (rates == null)
						return defaultRate;
					// die Antwort ist nach Datum absteigend geordnet: der erste Kurs bis zum Datum gilt
					foreach (DataRow row in rates.Rows)
					{
						if (row["dateFrom"] is DateTime && ((DateTime)row["dateFrom"]).Date <= date.Date && row["rate"] != DBNull.Value)
							return Convert.ToDecimal(row["rate"]);
					}
				}
			}
			return defaultRate;
		}
		/// <summary>
		/// Merkt den von Hand eingegebenen Kurs der Währung für das Datum; GetCurrencyRate liefert ihn bis zum Wechsel
		/// des Mandanten (ein Kurs 0 löscht ihn).
		/// </summary>
		public void SetTempCurrencyRate(string isoCode, DateTime date, decimal rate)
		{
			if (String.IsNullOrEmpty(isoCode))
				return;
			string key = TempCurrencyRateKey(isoCode.Trim(), date);
			if (rate == 0)
				TempCurrencyRates.Remove(key);
			else
				TempCurrencyRates[key] = rate;
		}
		/// <summary>Die von Hand gesetzten Kurse des gewählten Mandanten.</summary>
		private Dictionary<string, decimal> TempCurrencyRates
		{
			get
			{
				int clientID = Client == null ? -1 : Client.ID;
				if (clientID != tempCurrencyRatesClientID)
				{
					tempCurrencyRates.Clear();
					tempCurrencyRatesClientID = clientID;
				}
				return tempCurrencyRates;
			}
		}
		private static string TempCurrencyRateKey(string isoCode, DateTime date)
		{
			return isoCode + "|" + date.ToString("yyyyMMdd");
		}

		#endregion
	}
}
