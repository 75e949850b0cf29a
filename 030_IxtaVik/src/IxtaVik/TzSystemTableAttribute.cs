/*
 * Attribute marking whether a table is a system table; the parameterless form means true.
 */
using System;

namespace IxtaVik
{
    /// <summary>
    /// Summary description for TzSystemTableAttribute.
    /// </summary>
    public class TzSystemTableAttribute : Attribute
    {
        public readonly bool IsSystem;

        public TzSystemTableAttribute(bool isSystem)
        {
            this.IsSystem = isSystem;
        }

        public TzSystemTableAttribute()
        {
            this.IsSystem = true;
        }
    }
}
