/*
 * Represents a depreciation row with a name and a decimal rate, exposed to COM through
 * IDepreciation.
 */
using System;
using System.Runtime.InteropServices;
using IxtaVik;

namespace DradaVel
{
    /// <summary>
    /// Summary description for Depreciation.
    /// </summary>
    [Guid("C8DB377B-D2A1-4EA8-8F30-6CF26A4C2B09"),
    ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class Depreciation : TzDataRow, IDepreciation
    {
        public Depreciation() : base(TzTable.Depreciation) { }
        
        public string Name
        {
            get { return this[TzDepreciationFilter.Name].StringTrimValue; }
            set { this[TzDepreciationFilter.Name].Value = value; }
        }
        
        public decimal Rate
        {
            get { return this[TzDepreciationFilter.Rate].DecimalValue; }
            set { this[TzDepreciationFilter.Rate].Value = value; }
        }

        /// <summary>
        /// The ID is reachable from COM only through the interface, which passes reads and writes
        /// to the base row.
        /// </summary>
        int IDepreciation.ID { get { return base.ID; } set { base.ID = value; } }
    }
}
