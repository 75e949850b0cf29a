/*
 * Reads one value from a type's attribute, counting inherited attributes. A missing attribute
 * yields default(TValue), e.g. null for strings. PayMethod with MapAttribute and a => a.Alias
 * gives "PayMethod".
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;

namespace TelneZa
{
    internal static class AttributeExtensions
    {
        public static TValue GetAttributeValue<TAttribute, TValue>(this Type type, Func<TAttribute, TValue> valueSelector)
            where TAttribute : Attribute
        {
            TAttribute attrib = type.GetCustomAttributes(typeof(TAttribute), true).FirstOrDefault() as TAttribute;
            return attrib != null ? valueSelector(attrib) : default(TValue);
        }
    }
}
