/*
 * Represents a fiscal year row exposed to COM, with its booking period, document date period,
 * closed flag and result account. A new instance starts as the current calendar year, so callers
 * only need to overwrite the fields that differ.
 */
using System;
using System.Runtime.InteropServices;
using IxtaVik;

namespace DradaVel
{
    /// <summary>
    /// Summary description for FiscalYear.
    /// </summary>
    [Guid("2A659BE5-1064-4625-8F3B-BA000629495F"),
    ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class FiscalYear : TzDataRow, IFiscalYear
    {
        public FiscalYear() : base(TzTable.FiscalYear)
        {
            // Read once so that all five defaults come from the same instant, even if the
            // constructor runs across a year change.
            DateTime now = DateTime.Now;
            
            // For a current year Y, both date ranges become 1 January to 31 December of Y and Name
            // becomes the text "Y"; DateTime.Now gives local time.
            DateFrom = new DateTime(now.Year, 1, 1);
            DocDateFrom = new DateTime(now.Year, 1, 1);
            
            DateUntil = new DateTime(now.Year, 12, 31);
            DocDateUntil = new DateTime(now.Year, 12, 31);
            
            Name = now.Year.ToString();
        }

        public override string ToString()
        {
            // Returns the Name column, which the constructor sets to the year number.
            return Name;
        }

        public string Name
        {
            get { return this[TzFiscalYearFilter.Name].StringValue; }
            set { this[TzFiscalYearFilter.Name].Value = value; }
        }
        
        public DateTime DateFrom
        {
            get { return this[TzFiscalYearFilter.DateFrom].DateValue; }
            set { this[TzFiscalYearFilter.DateFrom].Value = value; }
        }
        
        public DateTime DateUntil
        {
            get { return this[TzFiscalYearFilter.DateUntil].DateValue; }
            set { this[TzFiscalYearFilter.DateUntil].Value = value; }
        }
        
        public DateTime DocDateFrom
        {
            get { return this[TzFiscalYearFilter.DocDateFrom].DateValue; }
            set { this[TzFiscalYearFilter.DocDateFrom].Value = value; }
        }
        
        public DateTime DocDateUntil
        {
            get { return this[TzFiscalYearFilter.DocDateUntil].DateValue; }
            set { this[TzFiscalYearFilter.DocDateUntil].Value = value; }
        }
        
        public bool Closed
        {
            get { return this[TzFiscalYearFilter.Closed].BooleanValue; }
            set { this[TzFiscalYearFilter.Closed].Value = value; }
        }
        
        public int ResultAccountFID
        {
            get { return this[TzFiscalYearFilter.ResultAccountFID].IntValue; }
            set { this[TzFiscalYearFilter.ResultAccountFID].Value = value; }
        }

        /// <summary>
        /// The ID is settable only through the interface, where it goes straight to the base row.
        /// </summary>
        int IFiscalYear.ID { get { return base.ID; } set { base.ID = value; } }
    }
}
