/*
 * Wraps one row of the bank table so that COM clients can read and change a bank through IBank.
 * Each property maps to one column: getters read it through the inherited indexer as a string or
 * integer, and setters write the value back into the same column, so the object keeps no state of
 * its own beyond the row.
 */
namespace DradaVel
{
  using IxtaVik;
  using System;
  using System.Runtime.InteropServices;

 [Guid("E97A5128-EF5F-4d13-9524-E849D1CF059D"), ComVisible(true), ClassInterface(ClassInterfaceType.None)]
  public class Bank : TzDataRow, IBank
  {
    /// <summary>
    /// Ties this row to the bank table before any column is read or written.
    /// </summary>
    public Bank()
      : base(TzTable.TADC_TABLE_BANK)
    {
    }

    /// <summary>
    /// Joins code and name with a spaced dash; for example code B1 and name Main give "B1 - Main".
    /// </summary>
    public override string ToString()
    {
      return this.Code + " - " + this.Name;
    }

    public string Code
    {
      get { return this[TzBankFilter.TADC_BK_CODE].StringValue; }
      set { this[TzBankFilter.TADC_BK_CODE].Value = value; }
    }

    public string Name
    {
      get { return this[TzBankFilter.TADC_BK_NAME].StringValue; }
      set { this[TzBankFilter.TADC_BK_NAME].Value = value; }
    }

    public string Address
    {
      get { return this[TzBankFilter.TADC_BK_ADDRESS].StringValue; }
      set { this[TzBankFilter.TADC_BK_ADDRESS].Value = value; }
    }

    public string BankPC
    {
      get { return this[TzBankFilter.TADC_BK_PC].StringValue; }
      set { this[TzBankFilter.TADC_BK_PC].Value = value; }
    }

    public string City
    {
      get { return this[TzBankFilter.TADC_BK_CITY].StringValue; }
      set { this[TzBankFilter.TADC_BK_CITY].Value = value; }
    }

    public string PostAddress
    {
      get { return this[TzBankFilter.TADC_BK_POSTADDRESS].StringValue; }
      set { this[TzBankFilter.TADC_BK_POSTADDRESS].Value = value; }
    }

    public string Swift
    {
      get { return this[TzBankFilter.TADC_BK_SWIFT].StringValue; }
      set { this[TzBankFilter.TADC_BK_SWIFT].Value = value; }
    }

    public string ZipCode
    {
      get { return this[TzBankFilter.TADC_BK_ZIP].StringValue; }
      set { this[TzBankFilter.TADC_BK_ZIP].Value = value; }
    }

    /// <summary>
    /// Uses a TzBankFrnFilter key and a string value, whereas CountryFID below uses a TzBankFilter
    /// key and an integer value.
    /// </summary>
    public string CountryCode
    {
      get { return this[TzBankFrnFilter.TADC_FTBK_COUNTRY_CODE].StringValue; }
      set { this[TzBankFrnFilter.TADC_FTBK_COUNTRY_CODE].Value = value; }
    }

    public int CountryFID
    {
      get { return this[TzBankFilter.TADC_BK_COUNTRY_FID].IntValue; }
      set { this[TzBankFilter.TADC_BK_COUNTRY_FID].Value = value; }
    }

    /// <summary>
    /// Explicit interface member that forwards to the inherited ID, so IBank callers and code using
    /// the class directly see the same value.
    /// </summary>
    int IBank.ID
    {
      get
      {
        return ID;
      }
      set
      {
        ID = value;
      }
    }
  }
}
