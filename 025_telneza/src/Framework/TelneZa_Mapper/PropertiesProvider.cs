/*
 * Caches per-type reflection results in two static dictionaries, each locked on itself, so all
 * instances share them. A type's name comes from its MapAttribute alias, or from Type.Name if it
 * has none. The property map is case-insensitive, skips MapHide properties and is keyed by alias
 * or name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TelneZa.Mapper
{
    /// <summary>
    /// Take case about caching of reflection types
    /// </summary>
    internal class PropertiesProvider : IPopertiesProvider
    {
        private static readonly Dictionary<Type, Dictionary<string, PropertyInfo>> Properties = new Dictionary<Type, Dictionary<string, PropertyInfo>>();
        private static readonly Dictionary<Type, string> TypeNames = new Dictionary<Type, string>();

        public string GetTypeName(Type type)
        {
            lock (TypeNames)
            {
                string name;
                // The name is computed once per type. Later calls return the stored value.
                if (TypeNames.TryGetValue(type, out name) == false)
                {
                    var key = type.GetCustomAttribute<MapAttribute>();
                    if (key != null)
                    {
                        name = key.Alias;
                    }
                    else
                    {
                        name = type.Name;
                    }
                    TypeNames.Add(type, name);
                }
                return name;
            }
        }

        public Dictionary<string, PropertyInfo> GetTypeProperties(Type type)
        {
            lock (Properties)
            {
                Dictionary<string, PropertyInfo> result;
                if (!Properties.TryGetValue(type, out result))
                {
                    // Keeps properties that are both readable and writable and whose getter and
                    // setter are not private, so internal and protected ones are included.
                    var properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(property => property.CanWrite && property.CanRead && !property.GetMethod.IsPrivate && !property.SetMethod.IsPrivate).ToList();
                    result = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);

                    foreach (var property in properties)
                    {
                        if (property.GetCustomAttribute<MapHideAttribute>() == null)
                        {
                            // Properties differing only in case, such as "Name" and "name", throw.
                            // An alias that repeats an existing key also fails, in Dictionary.Add.
                            if (result.ContainsKey(property.Name))
                            {
                                throw new ArgumentException($"Can map only unique case insensitive properties. Please ignore one of it {property.Name}");
                            }
                            var name = property.Name;
                            var key = property.GetCustomAttribute<MapAttribute>();
                            if (key != null) name = key.Alias;
                            result.Add(name, property);
                        }
                    }

                    // The entry is stored only after the loop completes. A throwing type stays
                    // uncached and throws again on every call.
                    Properties.Add(type, result);
                }
                return result;
            }
        }
    }
}
