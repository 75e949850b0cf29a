/*
 * Contract returning a type's PropertyInfo objects in a string-keyed dictionary.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace IxtaVik.E_VAT.XML
{
    public interface IPropertiesProvider
    {
        Dictionary<string, PropertyInfo> GetTypeProperties(Type type);
    }
}
