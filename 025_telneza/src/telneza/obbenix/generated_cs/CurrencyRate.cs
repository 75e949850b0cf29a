/*
 * CurrencyRate is one dated rate of a currency, linked to its currency through CurrencyFID. Reset
 * gives new rows a rate of 1 starting today.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [Guid("60FD50F5-E27A-4DB1-B67F-ACA54E17226E")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Map("CurrencyRate")]
    public class CurrencyRate : TzDataRow<Int32>, ICurrencyRate
    {
        #region PROPERTIES

        [Map("currencyRateID")]
        public override Int32 ID
        {
            get { return base.ID; }
            set { base.ID = value; }
        }

        [Map("currencyFID")]
        public Int32 CurrencyFID { get; set; }

        [Map("rate")]
        public Decimal Rate { get; set; }

        [Map("dateFrom")]
        public DateTime DateFrom { get; set; }
        #endregion
        
        public override void Reset()
        {
            // The base reset runs first, so the defaults set below overwrite whatever it sets for
            // these properties.
            base.Reset();
            // CurrencyFID starts at -1 rather than 0 until a currency is assigned.
            CurrencyFID = -1;
            Rate = 1;
            // DateTime.Today has no time of day.
            DateFrom = DateTime.Today;
        }
    }
}
