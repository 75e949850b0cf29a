/*
 * Attribute carrying one read-only name string, set only through its constructor.
 */
using System;

namespace ZALVILIX
{
    public class SpecificationNameAttribute : Attribute
    {
        public string Name
        {
            get;
        }
        public SpecificationNameAttribute(string name)
        {
            // Stored as given; null or empty names are not rejected.
            Name = name;
        }
    }
}
