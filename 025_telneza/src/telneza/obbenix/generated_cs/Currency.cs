/*
 * Currency is a record row for a currency, holding its ISO code, name, symbol, rate, unit and
 * separate profit and loss account references, and it keeps a list of CurrencyRate entries in
 * DailyRates. AccountFID and AccountCode present the two accounts as one when they match and as
 * "no single account" when they differ. ProfitAccountCode and LossAccountCode can be set only
 * inside the assembly. Reset gives every reset instance a new, empty rate list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [Guid("700F47B6-6AEF-4547-97F2-248B50021756")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Map("Currency")]
    public class Currency : TzDataRow<Int32>, ICurrency
    {
        #region PROPERTIES currency

        [Map("currencyID")]
        public override Int32 ID
        {
            get { return base.ID; }
            set { base.ID = value; }
        }
        
        [Map("profitAccountFID")]
        public Int32 ProfitAccountFID { get; set; }

        [Map("lossAccountFID")]
        public Int32 LossAccountFID { get; set; }

        [Map("isoCode")]
        public String IsoCode { get; set; }
        
        [Map("name")]
        public String Name { get; set; }

        [Map("symbol")]
        public String Symbol { get; set; }
        
        [Map("rate")]
        public Decimal Rate { get; set; }

        [Map("unit")]
        public Decimal Unit { get; set; }

        [Map("profitAccountCode")]
        public String ProfitAccountCode { get; internal set; }

        [Map("lossAccountCode")]
        public String LossAccountCode { get; internal set; }

        #endregion

        #region PROPERTIES additional

        [MapHide]
        public List<CurrencyRate> DailyRates { get; internal set; }

        /// <summary>
        /// This exposes the same DailyRates list as non-generic IList for the COM interface.
        /// </summary>
        [MapHide]
        IList ICurrency.DailyRates { get { return DailyRates; } }

        [MapHide]
        public Int32 AccountFID
        {
            get
            {
                // This yields one shared account only when both FIDs agree: profit 7 and loss 7
                // give 7, while profit 7 and loss 9 give -1.
                return ProfitAccountFID != LossAccountFID ? -1 : ProfitAccountFID;
            }
            set
            {
                // Writing sets both FIDs to the same value, so a later read returns that value.
                ProfitAccountFID = value;
                LossAccountFID = value;
            }
        }

        [MapHide]
        public String AccountCode
        {
            get
            {
                // The check compares the FIDs, not the codes, and returns ProfitAccountCode when
                // they match, which can be null if that code was never set.
                return ProfitAccountFID != LossAccountFID ? string.Empty : ProfitAccountCode;
            }
        }

        #endregion

        public override void Reset()
        {
            // The list is created before base.Reset runs.
            DailyRates = new List<CurrencyRate>();
            base.Reset();
        }

        #region METHODS 

        public override string ToString()
        {
            return IsoCode + " - " + Name;
        }

        #endregion
    }
}
