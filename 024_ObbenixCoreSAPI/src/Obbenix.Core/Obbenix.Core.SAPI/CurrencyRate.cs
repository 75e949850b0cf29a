/*
 * Exposes a currency rate row to COM: a rate, its DateFrom and the currency key CurrencyFID. Each
 * property reads or writes its own column through the TzDataRow indexer.
 */
namespace DradaVel
{
    using System;
    using System.Runtime.InteropServices;
    using IxtaVik;

    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach the members only through ICurrencyRate,
    /// under the fixed GUID given here.
    /// </summary>
    [
        ComVisible(true),
        Guid("98ADC40A-DB5C-4E44-8578-27CA339B8EE0"),
        ClassInterface(ClassInterfaceType.None)
    ]
    public class CurrencyRate : TzDataRow, ICurrencyRate
    {
        public CurrencyRate()
            : base(TzTable.CurrencyRate)
        { }

        public int CurrencyFID
        {
            get { return this[TzCurrencyRateFilter.currencyFID].IntValue; }
            set { this[TzCurrencyRateFilter.currencyFID].Value = value; }
        }

        public decimal Rate
        {
            get { return this[TzCurrencyRateFilter.rate].DecimalValue; }
            set { this[TzCurrencyRateFilter.rate].Value = value; }
        }

        public DateTime DateFrom
        {
            get { return this[TzCurrencyRateFilter.dateFrom].DateValue; }
            set { this[TzCurrencyRateFilter.dateFrom].Value = value; }
        }
    }
}
