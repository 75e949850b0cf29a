/*
 * Holds one dated exchange rate for a currency, keyed to it by CurrencyFID, and exposes the base
 * row's ID through ICurrencyRate.
 */
namespace DradaVel
{
  using System;
  using IxtaVik;
	using System.Runtime.InteropServices;


  [Guid("98ADC40A-DB5C-4E44-8578-27CA339B8EE0")]
  [ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
  public class CurrencyRate : TzDataRow
    , ICurrencyRate
    {
    public CurrencyRate()
      : base(TzTable.CurrencyRate)
    {
    }

    #region Eigenschaften

    /// <summary>
    /// Foreign Key to TZ_Currency
    /// </summary>
    public int CurrencyFID
    {
      // CurrencyFID is the only link back to the owning currency; the Currency class holds its own
      // list of rates separately.
      get { return this[TzCurrencyRateFilter.CurrencyFID].IntValue; }
      set { this[TzCurrencyRateFilter.CurrencyFID].Value = value; }
    }
    /// <summary>
    /// Exchange rate
    /// </summary>
    public decimal Rate
    {
      get { return this[TzCurrencyRateFilter.Rate].DecimalValue; }
      set { this[TzCurrencyRateFilter.Rate].Value = value; }
    }
    /// <summary>
    /// From-Date
    /// </summary>
    public DateTime DateFrom
    {
      // DateFrom has no column of its own: it reads and writes the Date column.
      get { return this[TzCurrencyRateFilter.Date].DateValue; }
      set { this[TzCurrencyRateFilter.Date].Value = value; }
    }

    #endregion

		#region ICurrencyRate Members

		int ICurrencyRate.ID
		{
			get { return base.ID; }
			set { base.ID = value; }
		}

		#endregion
	}
}
