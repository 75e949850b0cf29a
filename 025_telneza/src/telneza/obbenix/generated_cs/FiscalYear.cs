/*
 * FiscalYear is a record row for a fiscal year, holding its date range, a separate document-date
 * range, a closed flag and a result account. Reset fills new rows with the current calendar year.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [Guid("32D926A2-B8D0-4F61-8567-DB90F5292E8E")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Map("FiscalYear")]
    public class FiscalYear : TzDataRow<Int32>, IFiscalYear
    {
        #region PROPERTIES

        [Map("fiscalYearID")]
        public override Int32 ID
        {
            get { return base.ID; }
            set { base.ID = value; }
        }
        
        [Map("name")]
        public String Name { get; set; }

        [Map("dateFrom")]
        public DateTime DateFrom { get; set; }

        [Map("dateUntil")]
        public DateTime DateUntil { get; set; }

        [Map("docdateFrom")]
        public DateTime DocDateFrom { get; set; }

        [Map("docdateUntil")]
        public DateTime DocDateUntil { get; set; }
        
        [Map("closedFlag")]
        public Boolean Closed { get; set; }

        [Map("resultAccountFID")]
        public Int32 ResultAccountFID { get; set; }

        /// <summary>
        /// clientFID and clientGUID are internal and have no Map attribute, unlike the mapped
        /// properties above.
        /// </summary>
        internal int clientFID { get; set; }
        internal Guid clientGUID { get; set; }

        #endregion

        public override void Reset()
        {
            base.Reset();

            // The year is read once, so all four dates and the name use the same year even if
            // Reset runs at a year boundary.
            DateTime now = DateTime.Now;
            // Both start dates become January 1 of the current year at midnight.
            DateFrom = new DateTime(now.Year, 1, 1);
            DocDateFrom = new DateTime(now.Year, 1, 1);

            // Both end dates become December 31 at midnight, not the end of that day.
            DateUntil = new DateTime(now.Year, 12, 31);
            DocDateUntil = new DateTime(now.Year, 12, 31);

            // The name is the year's digits, and ToString returns it.
            Name = now.Year.ToString();
        }

        #region METHODS 
        
        public override string ToString()
        {
            return Name;
        }

        #endregion
    }
}
