/*
 * Describes one number range as a COM-visible data row. Its ID lives in the TzDataRow<int> base
 * under the numRangeID column, and ToString joins Code and Name, so code SR with name Sales gives
 * "SR - Sales".
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [Guid("32A04EEA-DAB3-42E1-9F6E-26CBA918DC99")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [MapAttribute("NumRange")]
    public class NumRange : TzDataRow<int>, INumRange
    {
        [Map("numRangeID")]
        public override int ID { get { return base.ID; } set { base.ID = value; } }
        [Map("code")]
        public string Code { get; set; }
        [Map("name")]
        public string Name { get; set; }
        [Map("fiscalYearFID")]
        public int FiscalYearFID { get; set; }
        [Map("startNum")]
        public int StartNum { get; set; }
        [Map("currNum")]
        public int CurrNum { get; set; }
        /// <summary>
        /// IsDefault can only be changed by code inside this assembly.
        /// </summary>
        [Map("isDefault")]
        public bool IsDefault { get; internal set; }

        public override string ToString()
        {
            return Code + " - " + Name;
        }
    }
}
