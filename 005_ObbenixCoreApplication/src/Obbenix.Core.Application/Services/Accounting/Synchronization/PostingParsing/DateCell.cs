/*
 * Date cell that accepts any exact pattern known to the current culture, the invariant culture or
 * de-CH.
 */
using System;
using System.Globalization;
using System.Linq;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;


namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public class DateCell : Cell<DateTime>
    {
        /// <summary>
        /// Built once, when the type is first used, so the current culture at that moment stays
        /// fixed for the process; Union drops duplicate patterns.
        /// </summary>
        private static readonly string[] formats = CultureInfo.CurrentCulture.DateTimeFormat.GetAllDateTimePatterns()
            .Union(CultureInfo.InvariantCulture.DateTimeFormat.GetAllDateTimePatterns())
            .Union(new CultureInfo("de-CH").DateTimeFormat.GetAllDateTimePatterns())
            .ToArray();

        public DateCell(object inputValue) : base(inputValue, ColumnType.Date) { }

        protected override bool TryParse(object inputValue, out DateTime value)
        {
            var s = inputValue?.ToString() ?? string.Empty;
            // Null becomes an empty string and fails. The whole string must match one pattern,
            // such as de-CH's dd.MM.yyyy, and is taken as local time.
            return DateTime.TryParseExact(s, formats, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out value);
        }
    }
}
