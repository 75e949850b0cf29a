/*
 * Formats a date's month as a name from TZ_CI.LocalizeEnum over TzMonths, optionally followed by
 * the year. Only the month-only form maps null to an empty string.
 */
using System;
using IxtaVik;

namespace JalraRex.Utils {
    public static class DateHelper {
        public static String LocalizeMonthWithYear(this DateTime date, TzNetClient TZ_CI) {
            return $"{TZ_CI.LocalizeEnum((TzMonths)date.Month)} {date.Year}";
        }

        public static String LocalizeMonth(this DateTime date, TzNetClient TZ_CI) {
            return TZ_CI.LocalizeEnum((TzMonths)date.Month) ?? "";
        }
    }
}
