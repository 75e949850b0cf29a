using System;

namespace IxtaVik
{
    public static class DateHelper
    {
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
            return dto.Date;
        }
    }
}
