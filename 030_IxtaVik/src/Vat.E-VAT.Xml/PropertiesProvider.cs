/*
 * Maps a type's read-write properties to a case-insensitive name lookup. Results are cached per
 * type in a static dictionary under a lock, so concurrent callers build each entry once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;

namespace IxtaVik.E_VAT.XML
{
    public class PropertiesProvider : IPropertiesProvider
    {
        private static readonly Dictionary<Type, Dictionary<string, PropertyInfo>> Properties = new Dictionary<Type, Dictionary<string, PropertyInfo>>();

        public Dictionary<string, PropertyInfo> GetTypeProperties(Type type)
        {
            lock (Properties)
            {
                Dictionary<string, PropertyInfo> cached;
                if (Properties.TryGetValue(type, out cached)) return cached;

                // Keeps properties whose getter and setter are both non-private, so protected and
                // internal ones count. They are sorted by XmlElement Order, with unattributed ones
                // treated as 0, and OrderBy keeps reflection order on ties.
                var typeProperties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(property => property.CanWrite &&
                                        property.CanRead &&
                                        !property.GetMethod.IsPrivate &&
                                        !property.SetMethod.IsPrivate)
                    .OrderBy(p =>
                    {
                        var attribute = p.GetCustomAttributes(typeof(XmlElementAttribute), true).FirstOrDefault() as XmlElementAttribute;
                        return attribute != null ? attribute.Order : 0;
                    })
                    .ToList();

                // Allow lowercase names and case insensitive
                var uniqueProperties = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);

                foreach (var propertyInfo in typeProperties)
                {
                    // Because the dictionary ignores case, "Name" and "name" on one type clash and
                    // throw. Nothing is cached then, so each later call throws again.
                    if (uniqueProperties.ContainsKey(propertyInfo.Name))
                        throw new ArgumentException($"Can map only unique case insensitive properties. Please ignore one of it {propertyInfo.Name}");

                    var propertyName = propertyInfo.Name;
                    // Stores the name with its first letter lowered, so "TaxRate" becomes
                    // "taxRate"; lookups still match either casing.
                    if (char.IsUpper(propertyName[0]))
                    {
                        var stringBuilder = new StringBuilder(propertyName);
                        stringBuilder[0] = char.ToLower(propertyName[0]);
                        propertyName = stringBuilder.ToString();
                    }

                    uniqueProperties.Add(propertyName, propertyInfo);
                }

                // The same dictionary instance is returned to every caller, so a change made by
                // one is seen by all.
                Properties.Add(type, uniqueProperties);
                return uniqueProperties;
            }
        }
    }
}
