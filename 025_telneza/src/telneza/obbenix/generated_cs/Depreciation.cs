/*
 * Depreciation is a plain record row keyed by an Int32 ID, holding a name and a decimal rate. It
 * has no other logic.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [Guid("D2575F58-905A-434F-80BF-DE40A714DB8D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Map("Depreciation")]
    public class Depreciation : TzDataRow<Int32>, IDepreciation
    {
        [Map("depreciationID")]
        public override Int32 ID
        {
            get { return base.ID; }
            set { base.ID = value; }
        }
        
        [Map("name")]
        public String Name { get; set; }

        [Map("rate")]
        public Decimal Rate { get; set; }

    }
}
