using System;
using IxtaVik;
using System.Runtime.InteropServices;

namespace DradaVel
{
  /// <summary>
  /// Currency row whose profit and loss accounts can be set separately, or together through
  /// AccountFID.
  /// </summary>
  [Guid("39AFD9D6-D61C-4857-892A-EC23464646F1"),
    ClassInterface(ClassInterfaceType.None),
    ComVisible(true)]
  public class Currency : TzDataRow, ICurrency
  {
    DataRowList<CurrencyRate> rateList = new DataRowList<CurrencyRate>();

    public Currency()
      :
      base(TzTable.Currency)
    {
    }
    public override string ToString()
    {
      // IsoCode "CHF" and Name "Swiss franc" give "CHF - Swiss franc".
      return this.IsoCode + " - " + this.Name;
    }
    /// <summary>
    /// Returns or sets the unique marked account of the currency.
    /// </summary>
    public int AccountFID
    {
      get
      {
        // A single account ID exists only when the profit and loss accounts match: 3200/3200 gives
        // 3200, while 3200/4200 gives -1. Callers must read -1 as "different accounts", not as an
        // ID.
        if (this[TzCurrencyFilter.profitAccountFID].IntValue !=
          this[TzCurrencyFilter.lossAccountFID].IntValue)
          return -1;
        return this[TzCurrencyFilter.profitAccountFID].IntValue;
      }
      set
      {
        // Writes both columns so that a later read of AccountFID returns this value instead of -1.
        this[TzCurrencyFilter.profitAccountFID].Value = value;
        this[TzCurrencyFilter.lossAccountFID].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the unique marked profit account of the currency.
    /// </summary>
    public int ProfitAccountFID
    {
      get
      {
        return this[TzCurrencyFilter.profitAccountFID].IntValue;
      }
      set
      {
        this[TzCurrencyFilter.profitAccountFID].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the unique marked loss account of the currency.
    /// </summary>
    public int LossAccountFID
    {
      get
      {
        return this[TzCurrencyFilter.lossAccountFID].IntValue;
      }
      set
      {
        this[TzCurrencyFilter.lossAccountFID].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the marked unique isoCode of the currency.
    /// </summary>
    public string IsoCode
    {
      get
      {
        return this[TzCurrencyFilter.isoCode].StringValue;
      }
      set
      {
        this[TzCurrencyFilter.isoCode].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the name of the currency.
    /// </summary>
    public string Name
    {
      get
      {
        return this[TzCurrencyFilter.name].StringValue;
      }
      set
      {
        this[TzCurrencyFilter.name].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the symbol of the currency: $, Lei etc.
    /// </summary>
    public string Symbol
    {
      get
      {
        return this[TzCurrencyFilter.symbol].StringValue;
      }
      set
      {
        this[TzCurrencyFilter.symbol].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the conversion rate used for converting FCR to HCR.
    /// </summary>
    public decimal Rate
    {
      get
      {
        return this[TzCurrencyFilter.rate].DecimalValue;
      }
      set
      {
        this[TzCurrencyFilter.rate].Value = value;
      }
    }
    /// <summary>
    /// Returns or sets the calculation unit of conversion rate used for converting FCR to HCR.
    /// </summary>
    public decimal Unit
    {
      get
      {
        return this[TzCurrencyFilter.unit].DecimalValue;
      }
      set
      {
        this[TzCurrencyFilter.unit].Value = value;
      }
    }
    /// <summary>
    /// Returns the code of the common (same) account, is there is one.
    /// </summary>
    public string AccountCode
    {
      get
      {
        // Same rule as AccountFID: differing profit and loss accounts give an empty string instead
        // of a code.
        if (this[TzCurrencyFilter.profitAccountFID].IntValue !=
          this[TzCurrencyFilter.lossAccountFID].IntValue)
          return string.Empty;
        // With both IDs equal, the profit account code stands for the shared account.
        return this[TzCurrencyFrnFilter.profitAccountCode].StringValue;
      }
    }
    /// <summary>
    /// Returns the code of the profit account.
    /// </summary>
    public string ProfitAccountCode
    {
      get
      {
        return this[TzCurrencyFrnFilter.profitAccountCode].StringValue;
      }
    }
    /// <summary>
    /// Returns the code of the loss account.
    /// </summary>
    public string LossAccountCode
    {
      get
      {
        return this[TzCurrencyFrnFilter.lossAccountCode].StringValue;
      }
    }
    /// <summary>
    /// Returns a DataRowList of all attributes of the foreign DailyCurrencyRateAdministration.
    /// </summary>
    public IData DailyRates
    {
      get
      {
        // Every call returns the same list instance, so all callers share it.
        return rateList;
      }
    }
  }
}
