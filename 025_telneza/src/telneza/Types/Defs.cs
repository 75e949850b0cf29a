using System;

namespace TelneZa
{
    internal class MapAttribute : Attribute
    {
        public readonly string Alias;

        public MapAttribute(string alias)
        {
            Alias = alias;
        }
    }

    internal class MapHideAttribute : Attribute
    {
    }
}
