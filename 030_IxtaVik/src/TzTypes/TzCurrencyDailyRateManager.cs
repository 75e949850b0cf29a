/*
 * Stores currency rows and their dated exchange rates, and returns the rate in force for a
 * currency at a given moment. AddData fills three per-currency views of the same rates: a date
 * lookup for exact hits, a list sorted by date for searching between dates, and the currency rows
 * that supply a fallback rate. GetRate reads these views in that order. It caches the rates it had
 * to search for in dictDerivedRates, and AddData empties that cache whenever it receives a rate
 * table.
 */
using System;
using System.Collections.Generic;

namespace IxtaVik
{
	public class TzCurrencyDailyRateManager
	{
		/// <summary>
		/// Currency rows by ID; a row's own rate is returned when no dated rate applies.
		/// </summary>
		Dictionary<Int32, TzDataRow> dictCurrency = new Dictionary<int, TzDataRow>();
		Dictionary<Int32, Dictionary<DateTime, Decimal>> dictCurrencyRates = new Dictionary<int, Dictionary<DateTime, decimal>>();
		/// <summary>
		/// Holds the same rates as dictCurrencyRates, kept in ascending Date order so GetRate can
		/// find the last rate before a moment.
		/// </summary>
		Dictionary<Int32, List<CurrenyRate>> dictCurrencyRateList = new Dictionary<int, List<CurrenyRate>>();
		/// <summary>
		/// Cache of searched results, keyed by the full requested DateTime with its time part; it
		/// is cleared on new rates because they can change earlier answers.
		/// </summary>
		Dictionary<Int32, Dictionary<DateTime, Decimal>> dictDerivedRates = new Dictionary<int, Dictionary<DateTime, decimal>>();

		public void AddData(TzDataTable dtCurrency, TzDataTable dtCurrencyRate)
		{
			foreach (TzDataRow row in dtCurrency.Rows)
			{
				// A repeated ID replaces the earlier row, so the latest table wins.
				if (!dictCurrency.ContainsKey(row.ID)) dictCurrency.Add(row.ID, row);
				else dictCurrency[row.ID] = row;
			}

			if (dtCurrencyRate != null)
			{
				dictDerivedRates.Clear();
				foreach (TzDataRow row in dtCurrencyRate.Rows)
				{
					Int32 currencyID = row[TzCurrencyRateFilter.currencyFID].IntValue;
					DateTime date = row[TzCurrencyRateFilter.dateFrom].DateValue;
					Decimal rate = row[TzCurrencyRateFilter.rate].DecimalValue;

					// The currency must already be known from this call or an earlier one; rate
					// rows processed before the failing row stay stored.
					if (!dictCurrency.ContainsKey(currencyID)) throw new ArgumentException("There is a rate of unknown currency");
					Dictionary<DateTime, Decimal> dictDateRate;
					if (!dictCurrencyRates.ContainsKey(currencyID))
					{
						dictDateRate = new Dictionary<DateTime, Decimal>();
						dictCurrencyRates.Add(currencyID, dictDateRate);
					}
					else dictDateRate = dictCurrencyRates[currencyID];
					dictDateRate[date] = rate;

					List<CurrenyRate> listRates;
					if (!dictCurrencyRateList.ContainsKey(currencyID))
					{
						listRates = new List<CurrenyRate>();
						dictCurrencyRateList.Add(currencyID, listRates);
					}
					else listRates = dictCurrencyRateList[currencyID];

					CurrenyRate currRate = new CurrenyRate() { Date = date, Rate = rate };
					Boolean inserted = false;
					// An equal date replaces the entry; otherwise the rate goes before the first
					// later date, or at the end when none is later, so the list stays ascending.
					for (int i = 0; i < listRates.Count; i++)
					{
						if (listRates[i].Date == date)
						{
							inserted = true;
							listRates[i] = currRate;
							break;
						}
						else if (listRates[i].Date > date)
						{
							inserted = true;
							listRates.Insert(i, currRate);
							break;
						}
					}
					if (!inserted) listRates.Add(currRate);
				}
			}

		}

		public Decimal GetRate(int currencyID, DateTime dateTime)
		{
			if (!dictCurrency.ContainsKey(currencyID)) throw new ArgumentException("Unknown currency ID");
			if (!dictCurrencyRates.ContainsKey(currencyID)) return dictCurrency[currencyID][
			  TzCurrencyFilter.rate].DecimalValue;

			Dictionary<DateTime, Decimal> dictRates = dictCurrencyRates[currencyID];
			// Exact hits compare only the calendar day, so a query at 14:30 on a rate day returns
			// that day's rate.
			if (dictRates.ContainsKey(dateTime.Date)) 
				return dictRates[dateTime.Date];
			Dictionary<DateTime, Decimal> dictDerived;
			if (dictDerivedRates.TryGetValue(currencyID, out dictDerived) && dictDerived.ContainsKey(dateTime))
				return dictDerived[dateTime];
			
			List<CurrenyRate> rateList = dictCurrencyRateList[currencyID];

			// With no rates, or before the first rate date, the currency row's own rate applies.
			if (rateList.Count == 0 || rateList[0].Date > dateTime)
				return dictCurrency[currencyID][TzCurrencyFilter.rate].DecimalValue; // return value when it created

			// Past the last rate day, the last known rate stays in force.
			if (rateList.Count > 0 && dateTime.Date > rateList[rateList.Count - 1].Date)
				return rateList[rateList.Count - 1].Rate;

			// The first entry on or after dateTime closes the gap, and the entry before it holds
			// the rate in force. Example: rates day 1 = 1.5 and day 10 = 1.7, query day 5: no
			// exact hit, day 1 is not later, day 5 is not past day 10, the loop stops at i = 1,
			// returns 1.5 and caches it under day 5.
			for (int i = 0; i < rateList.Count; i++)
				if (rateList[i].Date >= dateTime)
				{
					if (!dictDerivedRates.TryGetValue(currencyID, out dictDerived))
					{
						dictDerived = new Dictionary<DateTime, Decimal>();
						dictDerivedRates.Add(currencyID, dictDerived);
					}
					dictDerived[dateTime] = rateList[i-1].Rate;
					return rateList[i-1].Rate;
				}

			throw new Exception("Something goes wrong can't find rate");
		}

	}


	/// <summary>
	/// Orders rates by Date only.
	/// </summary>
	class CurrenyRate : IComparable<CurrenyRate> // of day
	{
		public Decimal Rate { get; set; }
		public DateTime Date { get; set; }

		public Int32 CompareTo(CurrenyRate other)
		{
			return Date.CompareTo(other.Date);
		}
	}
}
