/*
 * Sets the currency's rate from the latest daily rate starting on or before the given day's date.
 * If no rate qualifies, the currency's rate is left as it is.
 */
using System;
using System.Linq;
using IxvaLia.TelneZa;
using NorteNix.Models;

namespace IxvaLia.TelneZa.Helpers {
	public static class CurrencyHelper {
		public static void SetRatesUpToDate (this Currency currency, DateTime date) {
			CurrencyRate actRate = null;
			foreach (var r in currency.dailyRates.OrderBy (r => r.dateFrom)) {
				if (r.dateFrom > date.Date) {
					break;
				}
				actRate = r;
			}
			if (actRate != null) {
				currency.rate = actRate.rate;
			}
		}
	}
}
