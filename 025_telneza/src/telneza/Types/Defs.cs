/*
 * Map attaches a name, kept in Alias, to a type or property; MapHide is a bare marker.
 */
using System;

namespace TelneZa
{
    internal class MapAttribute : Attribute
    {
        public readonly string Alias;

        public MapAttribute(string name)
        {
            Alias = name;
        }
    }

    internal class MapHideAttribute : Attribute
    {
    }
}
