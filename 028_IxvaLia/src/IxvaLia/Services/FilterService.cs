using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using NorteNix.Models;

namespace IxvaLia.Services
{
    /// <summary>
    /// Wendet eine DataView (Filter, Sortierung, Ausschnitt) auf eine Liste im Speicher an, mit den Regeln der
    /// Datenansichten des Servers: Filter derselben Gruppe (groupId &gt; 0) gelten mit ODER, die Gruppen und die
    /// Filter ohne Gruppe mit UND. Operationen: = != &lt; &lt;= &gt; &gt;= starts-with ends-with in empty.
    /// </summary>
    public class FilterService
    {
        public void ApplyDataView<T>(DataView<T> dataView, IList<T> items)
        {
            IEnumerable<T> result = items.Where(item => Matches(dataView.FilterFields, item));

            IOrderedEnumerable<T> ordered = null;
            foreach (OrderField order in dataView.OrderFields)
            {
                Func<T, object> key = item => GetValue(item, order.name);
                if (ordered == null)
                    ordered = order.isAsc ? result.OrderBy(key, ValueComparer.Instance) : result.OrderByDescending(key, ValueComparer.Instance);
                else
                    ordered = order.isAsc ? ordered.ThenBy(key, ValueComparer.Instance) : ordered.ThenByDescending(key, ValueComparer.Instance);
            }
            List<T> list = (ordered ?? result).ToList();

            dataView.totalItemsCount = list.Count;
            IEnumerable<T> page = list.Skip(Math.Max(0, dataView.startIndex));
            if (dataView.itemsCount > 0)
                page = page.Take(dataView.itemsCount);
            dataView.data = page.ToList();
            dataView.itemsCount = dataView.data.Count;
        }

        private static bool Matches<T>(IEnumerable<FilterField> filters, T item)
        {
            foreach (var group in filters.GroupBy(f => f.groupId > 0 ? f.groupId : 0))
            {
                if (group.Key > 0)
                {
                    if (!group.Any(f => Matches(f, item)))
                        return false;
                }
                else if (!group.All(f => Matches(f, item)))
                    return false;
            }
            return true;
        }

        private static bool Matches<T>(FilterField filter, T item)
        {
            object value = GetValue(item, filter.name);
            string text = value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
            string wanted = filter.value == null ? null : Convert.ToString(filter.value, CultureInfo.InvariantCulture);
            switch (filter.operation)
            {
                case "=": return Compare(value, filter.value) == 0;
                case "!=": return Compare(value, filter.value) != 0;
                case "<": return Compare(value, filter.value) < 0;
                case "<=": return Compare(value, filter.value) <= 0;
                case ">": return Compare(value, filter.value) > 0;
                case ">=": return Compare(value, filter.value) >= 0;
                case "starts-with": return text != null && wanted != null && text.StartsWith(wanted, StringComparison.OrdinalIgnoreCase);
                case "ends-with": return text != null && wanted != null && text.EndsWith(wanted, StringComparison.OrdinalIgnoreCase);
                case "in":
                    var values = filter.value as IEnumerable;
                    return values != null && !(filter.value is string) && values.Cast<object>().Any(v => Compare(value, v) == 0);
                case "empty": return string.IsNullOrEmpty(text);
                default: throw new DradaVelException("Unknown operation: " + filter.operation);
            }
        }

        private static object GetValue(object item, string name)
        {
            PropertyInfo property = item.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (property == null)
                throw new DradaVelException("Unknown field: " + name);
            return property.GetValue(item, null);
        }

        /// <summary>
        /// Vergleicht einen Wert der Liste mit einem Wert des Filters (aus JSON: Text, Zahl, Datum) im Typ des Listenwerts.
        /// </summary>
        private static int Compare(object value, object wanted)
        {
            if (wanted is Newtonsoft.Json.Linq.JValue)
                wanted = ((Newtonsoft.Json.Linq.JValue)wanted).Value;
            if (value == null || wanted == null)
                return (value == null ? 0 : 1) - (wanted == null ? 0 : 1);
            if (value is string)
                return string.Compare((string)value, Convert.ToString(wanted, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
            Type type = value.GetType();
            object converted;
            if (type == typeof(Guid))
                converted = wanted is Guid ? wanted : Guid.Parse(wanted.ToString());
            else if (type.IsEnum)
                converted = Enum.ToObject(type, Convert.ToInt32(wanted, CultureInfo.InvariantCulture));
            else
                converted = Convert.ChangeType(wanted, type, CultureInfo.InvariantCulture);
            return ((IComparable)value).CompareTo(converted);
        }

        private class ValueComparer : IComparer<object>
        {
            public static readonly ValueComparer Instance = new ValueComparer();

            public int Compare(object x, object y)
            {
                if (x is string || y is string)
                    return string.Compare(x as string, y as string, StringComparison.OrdinalIgnoreCase);
                return Comparer.Default.Compare(x, y);
            }
        }
    }
}
