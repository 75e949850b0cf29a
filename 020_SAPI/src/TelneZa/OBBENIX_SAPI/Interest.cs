/*
 * Represents an interest row exposed to COM, holding only a name and the ID.
 */
using System;
using System.Runtime.InteropServices;
using IxtaVik;

namespace DradaVel
{
    /// <summary>
    /// Summary description for Interest.
    /// </summary>
    [Guid("08AB9C41-834C-4A3D-B015-B3ED0D070E8C"),
    ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class Interest : TzDataRow, IInterest
    {
        public Interest() : base(TzTable.Interest){}
        
        public string Name
        {
            get { return this[TzInterestFilter.Name].StringTrimValue; }
            set { this[TzInterestFilter.Name].Value = value; }
        }

        /// <summary>
        /// Reads and writes of the ID through the interface go straight to the base row.
        /// </summary>
        int IInterest.ID { get { return base.ID; } set { base.ID = value; } }
    }
}
