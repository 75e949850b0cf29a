/*
 * Holds one number-range row as a TzDataRow bound to TzTable.NumRange and exposes it to COM
 * through INumRange. Each property reads or writes one column through the base indexer, keyed by a
 * TzNumRangeFilter value. Reads go through the cell's typed accessor (StringValue, IntValue,
 * BooleanValue), and writes store the value as given.
 */
using System;
using System.Runtime.InteropServices;
using IxtaVik;

namespace DradaVel
{
	/// <summary>
	/// Summary description for NumRange.
	/// </summary>
	[Guid("5BCEC19B-BE99-4ee6-925B-CD87DB744AD9")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class NumRange: TzDataRow, INumRange
	{
		/// <summary>
		/// Binds the row to the NumRange table. No column values are set here.
		/// </summary>
		public NumRange():base(TzTable.NumRange)
		{
		}

        #region Object.ToString
        /// <summary>
        /// Joins Code and Name with a spaced hyphen. For example, code "INV" and name "Invoices"
        /// give "INV - Invoices".
        /// </summary>
        public override string ToString()
        {
            return Code + " - " + Name;
        }
        #endregion

        #region INumRange

        public string Code
        {
            get
            {
                return base[TzNumRangeFilter.NRCode].StringValue;
            }

            set
            {
                base[TzNumRangeFilter.NRCode].Value = value;
            }
        }

        public string Name
        {
            get
            {
                return base[TzNumRangeFilter.NRName].StringValue;
            }

            set
            {
                base[TzNumRangeFilter.NRName].Value = value;
            }
        }

        public int FiscalYearFID
        {
            get
            {
                return base[TzNumRangeFilter.flFiscalYearFID].IntValue;
            }

            set
            {
                base[TzNumRangeFilter.flFiscalYearFID].Value = value;
            }
        }

        public int StartNum
        {
            get
            {
                return base[TzNumRangeFilter.StartNum].IntValue;
            }

            set
            {
                base[TzNumRangeFilter.StartNum].Value = value;
            }
        }
        
        public int CurrNum
        {
            get
            {
                return base[TzNumRangeFilter.CurrNum].IntValue;
            }

            set
            {
                base[TzNumRangeFilter.CurrNum].Value = value;
            }
        }

        /// <summary>
        /// Keyed by TzNumRangeFrnFilter, not TzNumRangeFilter like the other columns, and has no
        /// setter, so it cannot be changed through this class.
        /// </summary>
        public bool IsDefault
        {
            get
            {
                return base[TzNumRangeFrnFilter.IsDefault].BooleanValue;
            }
        }

        /// <summary>
        /// Explicit implementation, so ID is reachable only through an INumRange reference. Both
        /// accessors go straight to base.ID.
        /// </summary>
        int INumRange.ID
        {
            get
            {
                return base.ID;
            }
            set
            {
                base.ID = value;
            }
        }
        #endregion
    }
}
