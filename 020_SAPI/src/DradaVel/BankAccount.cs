/*
 * Wraps one row of the bank account table for COM clients through IBankAccount. Editable
 * properties read and write their columns through TzBankAccountFilter keys, while AccountCode,
 * BankCode and CurrencyCode read TzBankAccountFrnFilter keys and have no setter, so they can only
 * be read here. BankAccountType is a typed view over the same column as BankAccountTypeFID, so
 * changing either one changes both.
 */
namespace DradaVel
{
  using IxtaVik;
  using System;
  using System.Runtime.InteropServices;

 [Guid("04E75490-2CB4-412d-85AA-964219F776CF"), ComVisible(true), ClassInterface(ClassInterfaceType.None)]
  public class BankAccount : TzDataRow, IBankAccount
  {
    public BankAccount()
      : base(TzTable.TADC_TABLE_BANKACCOUNT)
    {
    }

    /// <summary>
    /// Returns only the account name, with no IBAN or account number.
    /// </summary>
    public override string ToString()
    {
      return this.Name;
    }

    public string Name
    {
      get { return this[TzBankAccountFilter.TADC_BNKA_NAME].StringValue; }
      set { this[TzBankAccountFilter.TADC_BNKA_NAME].Value = value; }
    }

    public string Iban
    {
      get { return this[TzBankAccountFilter.TADC_BNKA_IBAN].StringValue; }
      set { this[TzBankAccountFilter.TADC_BNKA_IBAN].Value = value; }
    }

    public string AccountNum
    {
      get { return this[TzBankAccountFilter.TADC_BNKA_ACCOUNT_NUM].StringValue; }
      set { this[TzBankAccountFilter.TADC_BNKA_ACCOUNT_NUM].Value = value; }
    }

    public decimal CreditLine
    {
      get { return this[TzBankAccountFilter.TADC_BNKA_CREDIT_LINE].DecimalValue; }
      set { this[TzBankAccountFilter.TADC_BNKA_CREDIT_LINE].Value = value; }
    }

    public int AccountFID
    {
      get { return this[TzBankAccountFilter.TADC_BNKA_ACCOUNT_FID].IntValue; }
      set { this[TzBankAccountFilter.TADC_BNKA_ACCOUNT_FID].Value = value; }
    }

    public int BankFID
    {
      get { return this[TzBankAccountFilter.TADC_BNKA_BANK_FID].IntValue; }
      set { this[TzBankAccountFilter.TADC_BNKA_BANK_FID].Value = value; }
    }

    public int BankAccountTypeFID
    {
      get { return this[TzBankAccountFilter.TADC_BNKA_TYPE_FID].IntValue; }
      set { this[TzBankAccountFilter.TADC_BNKA_TYPE_FID].Value = value; }
    }

    /// <summary>
    /// Plain casts in both directions with no range check: an integer in the column that matches no
    /// TzBankAccountType member still comes back as that number cast to the enum, and setting the
    /// enum stores its underlying integer.
    /// </summary>
    public TzBankAccountType BankAccountType
    {
      get { return (TzBankAccountType)this.BankAccountTypeFID; }
      set { this.BankAccountTypeFID = (int)value; }
    }

    /// <summary>
    /// Paired with AccountFID, which holds the integer key, while this returns a code string from a
    /// TzBankAccountFrnFilter column.
    /// </summary>
    public string AccountCode
    {
      get { return this[TzBankAccountFrnFilter.TADC_FTBA_ACCOUNT_CODE].StringValue; }
    }

    public string BankCode
    {
      get { return this[TzBankAccountFrnFilter.TADC_FTBA_BANK_CODE].StringValue; }
    }

    public string CurrencyCode
    {
      get { return this[TzBankAccountFrnFilter.TADC_FTBA_CURRENCY_CODE].StringValue; }
    }

    public string SenderID
    {
      get { return this[TzBankAccountFilter.TADC_BNKA_SENDERID].StringValue; }
      set { this[TzBankAccountFilter.TADC_BNKA_SENDERID].Value = value; }
    }

    /// <summary>
    /// Forwards to the inherited ID so interface callers and class callers share one value.
    /// </summary>
    int IBankAccount.ID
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
