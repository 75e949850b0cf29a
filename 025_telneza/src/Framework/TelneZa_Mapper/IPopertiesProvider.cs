using System;
using System.Collections.Generic;
using System.Reflection;

namespace TelneZa.Mapper
{
    /// <summary>
    /// Liefert die per [Map] abgebildeten Namen eines Typs und seiner Eigenschaften.
    /// </summary>
    internal interface IPopertiesProvider
    {
        string GetTypeName(Type type);

        Dictionary<string, PropertyInfo> GetTypeProperties(Type type);
    }
}
