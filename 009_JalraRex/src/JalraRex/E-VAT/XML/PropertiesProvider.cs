/*
 * Reflects over a type's properties once and caches, in a static table shared by all instances, a
 * case-insensitive map from lower-camel-case names to PropertyInfo for XML serialization. Access
 * is under a lock, and each caller receives the cached dictionary itself.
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
        public const string INGNORE_PROPERTY_PREFIX = "ShouldIgnore";
        public Dictionary<string, PropertyInfo> GetTypeProperties(Type type)
        {
            lock (Properties)
            {
                Dictionary<string, PropertyInfo> value;
                if (!Properties.TryGetValue(type, out value))
                {
                    // Keeps properties with a non-private getter and setter, plus any property
                    // named with the ShouldIgnore prefix whatever its access, since && binds
                    // tighter than ||. They are sorted by XmlElementAttribute.Order, 0 without
                    // one; OrderBy is stable, so ties keep reflection order.
                    var allProperties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .Where(property => property.CanWrite && property.CanRead && !property.GetMethod.IsPrivate && !property.SetMethod.IsPrivate || property.Name.StartsWith(INGNORE_PROPERTY_PREFIX))
                        .OrderBy(p =>
                        {
                            var attr = p.GetCustomAttributes(typeof(XmlElementAttribute), true).FirstOrDefault() as XmlElementAttribute;
                            if (attr != null)
                            {
                                return attr.Order;
                            }
                            return 0;
                        })
                        .ToList();


                    value = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);
                    foreach (var property in allProperties)
                    {
                        // Keys are case-insensitive, so two properties differing only in case,
                        // such as Total and total, throw here.
                        if (value.ContainsKey(property.Name))
                        {
                            throw new ArgumentException(string.Format("Can map only unique case insensitive properties. Please ignore one of it {0}", property.Name));
                        }
                        var propName = property.Name;
                        // Lowercases only the first letter: TaxAmount becomes taxAmount, which
                        // serves as the element name.
                        if (char.IsUpper(propName[0]))
                        {
                            var camelCaseName = new StringBuilder(propName);
                            camelCaseName[0] = char.ToLower(propName[0]);
                            propName = camelCaseName.ToString();
                        }
                        value.Add(propName, property);
                    }
                    Properties.Add(type, value);
                }
                return value;
            }
        }
        private static readonly Dictionary<Type, Dictionary<string, PropertyInfo>> Properties = new Dictionary<Type, Dictionary<string, PropertyInfo>>();

    }
}
