/*
 * Wraps one currency row with ISO code, name, symbol, rate and unit, plus separate profit and loss
 * account keys. AccountFID and AccountCode present the two keys as one account: they report a
 * value only while both keys are equal, and setting AccountFID writes the same key to both.
 * DailyRates exposes an in-memory CurrencyRate list that starts empty and is not filled here.
 */
namespace DradaVel
{
  using System;
  using IxtaVik;
	using System.Runtime.InteropServices;


  [Guid("39AFD9D6-D61C-4857-892A-EC23464646F1")]
  [ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
  public class Currency : TzDataRow
    , ICurrency
    {
		private DataRowList<CurrencyRate> rateList = new DataRowList<CurrencyRate>();

    public Currency() : base(TzTable.Currency)
    {
    }

    public override string ToString()
    {
      // Uses "IsoCode - Name" unless a ToStringMethod has been set, in which case that formatter
      // builds the text.
      if (ToStringMethod == null)
      {
        return IsoCode + " - " + Name;
      }
      else
      {
        return ToStringMethod(this);
      }
    }

    #region Eigenschaften

    /// <summary>
    /// Foreign Key to TZ_Account
    /// </summary>
    public int AccountFID
    {
      get {
        // Profit 12 and loss 12 give 12; profit 12 and loss 15 give -1, so -1 means the two
        // accounts differ.
        if (this[TzCurrencyFilter.ProfitAccountFID].IntValue != 
            this[TzCurrencyFilter.LossAccountFID].IntValue)
        {
          return -1;
        }
        return this[TzCurrencyFilter.ProfitAccountFID].IntValue; 
      }
      set {
        // Both keys get the same value, so a following read of AccountFID returns it.
        this[TzCurrencyFilter.ProfitAccountFID].Value = value;
        this[TzCurrencyFilter.LossAccountFID].Value = value;
      }
    }
    /// <summary>
    /// Foreign Key to TZ_Account
    /// </summary>
    public int ProfitAccountFID
    {
      get { return this[TzCurrencyFilter.ProfitAccountFID].IntValue; }
      set { this[TzCurrencyFilter.ProfitAccountFID].Value = value; }
    }
    /// <summary>
    /// Foreign key to TZ_Account
    /// </summary>
    public int LossAccountFID
    {
      get { return this[TzCurrencyFilter.LossAccountFID].IntValue; }
      set { this[TzCurrencyFilter.LossAccountFID].Value = value; }
    }
    public string IsoCode
    {
      get { return this[TzCurrencyFilter.IsoCode].StringValue; }
      set { this[TzCurrencyFilter.IsoCode].Value = value; }
    }
    /// <summary>
    /// Name
    /// </summary>
    public string Name
    {
			get { return this[TzCurrencyFilter.Name].StringValue; }
      set { this[TzCurrencyFilter.Name].Value = value; }
    }
    public string Symbol
    {
			get { return this[TzCurrencyFilter.Symbol].StringValue; }
      set { this[TzCurrencyFilter.Symbol].Value = value; }
    }
    /// <summary>
    /// Exchange Rate
    /// </summary>
    public decimal Rate
    {
      get { return this[TzCurrencyFilter.Rate].DecimalValue; }
      set { this[TzCurrencyFilter.Rate].Value = value; }
    }
    public decimal Unit
    {
      get { return this[TzCurrencyFilter.Unit].DecimalValue; }
      set { this[TzCurrencyFilter.Unit].Value = value; }
    }

    ///Extensions

    public string AccountCode
    {
      get { 
			// Mirrors AccountFID: differing profit and loss keys give an empty string instead of
			// -1, otherwise the profit account's code is returned.
			if (this[TzCurrencyFilter.ProfitAccountFID].IntValue != 
            this[TzCurrencyFilter.LossAccountFID].IntValue)
        {
          return string.Empty;
        }
        return this[TzCurrencyFrnFilter.ProfitAccountCode].StringValue; 
      }
    }
    public string ProfitAccountCode
    {
      get { return this[TzCurrencyFrnFilter.ProfitAccountCode].StringValue; }
    }
    public string LossAccountCode
    {
      get { return this[TzCurrencyFrnFilter.LossAccountCode].StringValue; }
    }

    /// <summary>
    /// Typed as IData rather than the list type, so callers get only the IData cursor and
    /// add/remove members.
    /// </summary>
    public IData DailyRates
    {
      get { return this.rateList; }
    }
    #endregion

		#region ICurrency Members

		int ICurrency.ID
		{
			get { return base.ID; }
			set { base.ID = value; }
		}

		#endregion
	}
}
