/*
 * Splits a date range into month-by-month [start, end] pairs and converts DateTime to and from
 * Unix milliseconds. For a positive monthCount the list holds exactly monthCount pairs, with the
 * last real month clipped to dateUntil and any unused slots filled with MinValue pairs.
 */
using System;
using System.Collections.Generic;

namespace IxtaVik
{
	public static class DateHelper
	{
		public static List<DateTime[]> GetDateColumns(DateTime dateFrom, DateTime dateUntil)
		{
			return GetDateColumns(monthCount, dateFrom, dateUntil);
		}

		public static List<DateTime[]> GetDateColumns(int monthCount, DateTime dateFrom, DateTime dateUntil)
		{
			List<DateTime[]> dateColumns = new List<DateTime[]>();

			// Long ranges fold their early part into one leading column. With 12 and a 17-month
			// span, that column ends with the month 11 months before dateUntil's month, and 11
			// monthly columns follow.
			if (MonthDifference(dateFrom, dateUntil) >= monthCount)
			{
				var beginDate = new DateTime(dateUntil.AddMonths(-(monthCount - 2)).Year, dateUntil.AddMonths(-(monthCount - 2)).Month, 1);
				var fDate = beginDate.AddDays(-1);
				dateColumns.Add(new[] { dateFrom, fDate });
				dateFrom = fDate.AddDays(1);
				monthCount--;
			}

			var date = dateFrom;
			for (int i = 1; i <= monthCount; i++)
			{
				if (date > dateUntil)
				{
					dateColumns.Add(new[] { DateTime.MinValue, DateTime.MinValue });
				}
				else
				{
					var lastDayOfMonth = new DateTime(date.AddMonths(1).Year, date.AddMonths(1).Month, 1).AddDays(-1);
					if (lastDayOfMonth >= dateUntil)
					{
						lastDayOfMonth = dateUntil;
					}
					dateColumns.Add(new[] { date, lastDayOfMonth });
					if (lastDayOfMonth == dateUntil)
					{
						// MaxValue sends every remaining iteration to the padding branch.
						date = DateTime.MaxValue;
					}
					else
					{
						date = lastDayOfMonth.AddDays(1);
					}
				}
			}

			return dateColumns;
		}

		public static int MonthDifference(DateTime lValue, DateTime rValue)
		{
			return Math.Abs((lValue.Month - rValue.Month) + (12 * (lValue.Year - rValue.Year)));
		}

		static int monthCount = 12;
		public static long ToUnixEpoch(this DateTime date)
		{
			var dto = new DateTimeOffset(date);
			dto = dto.ToLocalTime();
			return dto.ToUnixTimeMilliseconds();
		}

		public static DateTime ToDateTime(this long date)
		{
			var dto = DateTimeOffset.FromUnixTimeMilliseconds(date);
			dto = dto.ToLocalTime();
			// Drops the time of day after converting to local time.
			return dto.Date;
		}
	}
}
