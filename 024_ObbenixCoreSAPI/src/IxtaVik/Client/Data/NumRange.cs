/*
 * Wraps one row of the TzTable.NumRange table as a COM-visible INumRange. Each property reads and
 * writes through the base row's indexer, keyed by a TzNumRangeFilter column. IsDefault alone comes
 * from TzNumRangeFrnFilter and has no setter.
 */
using System.Runtime.InteropServices;
using IxtaVik;


namespace DradaVel
{
    /// <summary>
    /// COM clients bind to this class by this GUID, so changing it breaks existing registrations.
    /// ClassInterfaceType.None means they reach it only through INumRange.
    /// </summary>
    [Guid("5BCEC19B-BE99-4ee6-925B-CD87DB744AD9")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class NumRange: TzDataRow, INumRange
    {
        #region Constructor

        public NumRange()
        : base(TzTable.NumRange)
        {
            
        }

        /// <summary>
        /// Joins code and name with " - ", for example code "A" and name "Sales" give "A - Sales".
        /// </summary>
        public override string ToString()
        {
            return Code + " - " + Name;
        }

        #endregion Constructor
        #region Properties

        public string Code
        {
            get { return this[TzNumRangeFilter.code].StringValue; }
            set { this[TzNumRangeFilter.code].Value = value; }
        }

        public string Name
        {
            get { return this[TzNumRangeFilter.name].StringValue; }
            set { this[TzNumRangeFilter.name].Value = value; }
        }

        public int FiscalYearFID
        {
            get { return this[TzNumRangeFilter.fiscalYearFID].IntValue; }
            set { this[TzNumRangeFilter.fiscalYearFID].Value = value; }
        }

        public int StartNum
        {
            get { return this[TzNumRangeFilter.startNum].IntValue; }
            set { this[TzNumRangeFilter.startNum].Value = value; }
        }

        public int CurrNum
        {
            get { return this[TzNumRangeFilter.currNum].IntValue; }
            set { this[TzNumRangeFilter.currNum].Value = value; }
        }

        #region Frn
        public bool IsDefault
        {
            get
            {
                return this[TzNumRangeFrnFilter.isDefault].BooleanValue;
            }
        }
        #endregion Frn

        #endregion Properties
    }
}
