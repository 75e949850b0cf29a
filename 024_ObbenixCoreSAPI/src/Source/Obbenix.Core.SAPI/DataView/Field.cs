using System.Runtime.InteropServices;

namespace DradaVel.DataView
{
    /// <summary>
    /// Base class for fields in a dataview
    /// </summary>
    [ComVisible(false)]
    public abstract class Field : IField
    {
        /// <summary>
        /// Name of the property
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// returns the name of the property
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Parses a string into an <see cref="Field"/>
        /// </summary>
        public virtual void FromString(string value)
        {
            Name = value;
        }
    }
}
