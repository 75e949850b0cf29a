/*
 * Converts between DateTime and Unix-epoch milliseconds. The reverse conversion shifts the instant
 * to local time and keeps only its date, dropping the time of day.
 */
using System;

namespace JalraRex.BizBus.Helpers {
    public static class DateHelper {
        public static Int64 ToUnixEpoch(this DateTime date) {
            DateTimeOffset dto = new DateTimeOffset(date);
            dto = dto.ToLocalTime();
            return dto.ToUnixTimeMilliseconds();
        }

        public static DateTime ToDateTime(this Int64 date) {
            DateTimeOffset dto = DateTimeOffset.FromUnixTimeMilliseconds(date);
            dto = dto.ToLocalTime();
            return dto.Date;
        }
    }
}
