/*
 * Extension methods that turn a DateTime's month number into a localized TzMonths name through the
 * given TzNetClient, either alone or followed by the year.
 */
using System;
using IxtaVik;


namespace JalraRex.Utils
{
    public static class DateHelper1
    {
        public static string LocalizeMonthWithYear(this DateTime date, TzNetClient TZ_CI)
        {
            // Month 3 is cast to TzMonths value 3; a null name leaves a leading space before the
            // year.
            return $"{TZ_CI.LocalizeEnum((TzMonths)date.Month)} {date.Year}";
        }

        public static string LocalizeMonth(this DateTime date, TzNetClient TZ_CI)
        {
            return TZ_CI.LocalizeEnum((TzMonths)date.Month)??"";
        }
    }
}
