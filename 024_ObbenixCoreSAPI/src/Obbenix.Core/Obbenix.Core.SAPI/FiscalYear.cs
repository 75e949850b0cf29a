/*
 * Exposes a fiscal year row to COM and seeds a new one with the current calendar year. The
 * constructor sets Name and both date pairs from the current time; Closed and ResultAccountFID are
 * left as the row yields them. ToString returns Name, so lists show the year text.
 */
using System;
using System.Runtime.InteropServices;

using IxtaVik;

namespace DradaVel
{
    [Guid("2A659BE5-1064-4625-8F3B-BA000629495F")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class FiscalYear : TzDataRow, IFiscalYear
    {
        public FiscalYear()
            : base(TzTable.FiscalYear)
        {
            // The clock is read once, so the name and all four dates come from the same year even
            // if the year turns during construction.
            DateTime dt = DateTime.Now;

            this.Name = dt.Year.ToString();
            DateFrom = new DateTime(dt.Year, 1, 1);
            // Document dates start equal to the booking dates. Each is its own column, so setting
            // DateFrom or DateUntil later does not move them.
            DocDateFrom = DateFrom;
            DateUntil = new DateTime(dt.Year, 12, 31);
            DocDateUntil = DateUntil;
        }

        public override string ToString()
        {
            return Name;
        }

        #region IFiscalYear Members

        public string Name
        {
            get { return this[TzFiscalYearFilter.name].StringValue; }
            set { this[TzFiscalYearFilter.name].Value = value; }
        }

        public DateTime DateFrom
        {
            get { return this[TzFiscalYearFilter.dateFrom].DateValue; }
            set { this[TzFiscalYearFilter.dateFrom].Value = value; }
        }

        public DateTime DateUntil
        {
            get { return this[TzFiscalYearFilter.dateUntil].DateValue; }
            set { this[TzFiscalYearFilter.dateUntil].Value = value; }
        }

        public DateTime DocDateFrom
        {
            get { return this[TzFiscalYearFilter.docdateFrom].DateValue; }
            set { this[TzFiscalYearFilter.docdateFrom].Value = value; }
        }

        public DateTime DocDateUntil
        {
            get { return this[TzFiscalYearFilter.docdateUntil].DateValue; }
            set { this[TzFiscalYearFilter.docdateUntil].Value = value; }
        }

        public bool Closed
        {
            get { return this[TzFiscalYearFilter.closedFlag].BooleanValue; }
            set { this[TzFiscalYearFilter.closedFlag].Value = value; }
        }
        public int ResultAccountFID
        {
            get { return this[TzFiscalYearFilter.resultAccountFID].IntValue; }
            set { this[TzFiscalYearFilter.resultAccountFID].Value = value; }

        }
        #endregion
    }
}
