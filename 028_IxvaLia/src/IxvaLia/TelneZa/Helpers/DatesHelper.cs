/*
 * Splits the time up to a date into consecutive reporting periods of a named kind, bounded by
 * fiscal years. A period name maps to an enum value through its Description attribute. Each kind
 * has a calculator for a period's first day and its number. GetPeriods walks backwards from the
 * date, one period per step, and returns the periods oldest first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using NorteNix.Models;

namespace IxvaLia.TelneZa.Helpers {
	public static class DatesHelper {
		public enum PeriodType {
			[Description ("none")]
			none,
			// Name der Aufrufer (FenvaVikManager) für "keine Periode"
			[Description ("none")]
			None = none,
			[Description ("year")]
			Year,
			[Description ("half-year")]
			HalfYear,
			[Description ("quarter")]
			Quarter,
			[Description ("month")]
			Month,
			[Description ("day")]
			Day
		}
		/// <summary>
		/// There is no entry for none, so GetPeriods throws for it.
		/// </summary>
		private static readonly IDictionary<PeriodType, PeriodCalculator> _periodCalculators = new Dictionary<PeriodType, PeriodCalculator> () {
			{PeriodType.Day, new DayPeriodCalculator()},
			{PeriodType.Month, new MonthPeriodCalculator()},
			{PeriodType.Quarter, new QuarterPeriodCalculator()},
			{PeriodType.HalfYear, new HalfYearPeriodCalculator()},
			{PeriodType.Year, new YearPeriodCalculator()}
		};

		/// <summary>
		/// An unknown name gives default(PeriodType), which is none, the same result as "none".
		/// </summary>
		public static PeriodType GetPeriodByName (string name) {
			// Distinct: ein Alias steht in GetValues ein zweites Mal mit demselben Wert
			return Enum.GetValues (typeof(PeriodType)).Cast<PeriodType> ().Distinct ().SingleOrDefault (p => {
				// For the shared value 0, ToString may yield either alias name, which is why both
				// aliases carry the same Description.
				var fieldInfo = typeof(PeriodType).GetField (p.ToString ());
				var da = fieldInfo.GetCustomAttributes (typeof(DescriptionAttribute), false) [0] as DescriptionAttribute;
				return da.Description == name;
			});
		}

		/// <summary>
		/// Expects fiscalYears ordered by date. Example with Month, the 15th of month 3, count 2,
		/// and a fiscal year starting on the 1st of month 1: the first period runs from the 1st to
		/// the 15th of month 3 with number 3. The date then becomes the last day of month 2, which
		/// gives that whole month with number 2.
		/// </summary>
		public static List<Period> GetPeriods (PeriodType type, DateTime date, IList<FiscalYear> fiscalYears, int periodsCount) {
			var periods = new List<Period> ();
			PeriodCalculator calc;
			if (!_periodCalculators.TryGetValue (type, out calc)) {
				throw new ArgumentException (String.Format ("Unknown period {0}", type));
			}

			// do not request statement too far in the future
			if (date > fiscalYears.Last().dateUntil) {
				date = fiscalYears.Last().dateUntil;
			}

			while (date >= fiscalYears[0].dateFrom && periods.Count < periodsCount) {
				DateTime dateFrom = calc.CalcDateFrom (date);
				var fy = fiscalYears.FirstOrDefault (f => f.dateFrom <= date && f.dateUntil >= date);
				// A period never starts before its fiscal year. With a fiscal year starting in
				// month 7, Year's start in month 1 is moved up to month 7.
				if (fy.dateFrom > dateFrom) {
					dateFrom = fy.dateFrom;
				}
				periods.Insert (0, new Period () { dateFrom = dateFrom, dateUntil = date, number = calc.GetNumber (date) });
				date = dateFrom.AddDays (-1);
			}

			return periods;
		}

		private abstract class PeriodCalculator {
			public abstract DateTime CalcDateFrom (DateTime dateUntil);
			public abstract int GetNumber (DateTime date);
		}

		private class DayPeriodCalculator : PeriodCalculator {
			public override DateTime CalcDateFrom (DateTime dateUntil) {
				return dateUntil;
			}

			public override int GetNumber (DateTime date) {
				return date.Day;
			}
		}

		private class MonthPeriodCalculator : PeriodCalculator {
			public override DateTime CalcDateFrom (DateTime dateUntil) {
				return new DateTime (dateUntil.Year, dateUntil.Month, 1);
			}

			public override int GetNumber (DateTime date) {
				return date.Month;
			}
		}

		private class QuarterPeriodCalculator : PeriodCalculator {
			public override DateTime CalcDateFrom (DateTime dateUntil) {
				// Month 5 gives quarter (5+2)/3 = 2, which starts at month 2*3-2 = 4.
				var month = GetNumber (dateUntil) * 3 - 2;
				return new DateTime (dateUntil.Year, month, 1);
			}

			public override int GetNumber (DateTime date) {
				return (date.Month + 2) / 3;
			}
		}

		private class YearPeriodCalculator : PeriodCalculator {
			public override DateTime CalcDateFrom (DateTime dateUntil) {
				return new DateTime (dateUntil.Year, 1, 1);
			}

			public override int GetNumber (DateTime date) {
				return date.Year;
			}
		}

		private class HalfYearPeriodCalculator : PeriodCalculator {
			public override DateTime CalcDateFrom (DateTime dateUntil) {
				var month = dateUntil.Month < 7 ? 1 : 7;
				return new DateTime (dateUntil.Year, month, 1);

			}
			public override int GetNumber (DateTime date) {
				return date.Month < 7 ? 1 : 2;
			}
		}
	}
}
