/*
 * Static helpers for the Priterel clients. They parse dates leniently, falling back to the culture
 * named by the login's language, and they map field type names and filter values to .NET type
 * names and operation strings.
 */
using System;
using System.Globalization;
using TelbeNix;

namespace RenvaVex
{
    internal static class PriterelHelper
    {
        /// <summary>
        /// Tries to get date.
        /// </summary>
        /// <returns><c>true</c>, if get date was tryed, <c>false</c> otherwise.</returns>
        /// <param name="date">Datum.</param>
        /// <param name="value">Wert.</param>
        public static bool TryGetDate(PriterelLoginSettings setting, string value, out DateTime date)
        {
            // Parsing is tried with the current culture first, and only text that fails there is
            // retried with the culture from setting.Language.
            if (DateTime.TryParse(value, out date))
            {
                return true;
            }
            else
            {
                date = DateTime.MinValue;
                // This catches an invalid culture name, a null setting or a null language, and
                // returns false with date left at MinValue.
                try
                {
                    var culture = new CultureInfo(setting.Language);
                    return DateTime.TryParse(value, culture, DateTimeStyles.None, out date);
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets the type of the field.
        /// </summary>
        /// <returns>The field type.</returns>
        /// <param name="typeEnum">Type enum.</param>
        public static string GetFieldType(string typeEnum)
        {
            // Matching is exact and case-sensitive, so a null or unknown name such as "date" falls
            // to default and yields System.String.
            switch (typeEnum)
            {
                case "Date":
                case "DateTime":
                    return typeof(DateTime).FullName;
                case "Number":
                    return typeof(decimal).FullName;
                case "String":
                default:
                    return typeof(string).FullName;

            }
        }
        /// <summary>
        /// Gets the operation.
        /// </summary>
        /// <returns>The operation.</returns>
        /// <param name="flt">Flt.</param>
        public static string GetOperation(FilterEnum flt)
        {
            switch (flt)
            {
                case FilterEnum.Equal:
                    return "Equals";
                case FilterEnum.GreaterThan:
                    return "GreaterEquals";
                case FilterEnum.LessThan:
                    return "LessEquals";
                case FilterEnum.NotEqual:
                    return "NotEquals";
            }
            // Any FilterEnum value not listed above yields Equals.
            return "Equals";
        }
    }
}
