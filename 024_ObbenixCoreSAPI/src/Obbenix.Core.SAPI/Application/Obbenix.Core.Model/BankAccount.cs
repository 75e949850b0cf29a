/*
 * Represents a bank account record backed by a TzDataRow. Most properties read and write columns
 * keyed by TzBankAccountFilter, and three read-only codes are keyed by TzBankAccountFrnFilter.
 * AccountFID, BankFID and BankAccountTypeFID are plain integer columns. BankAccountType is a typed
 * enum view over BankAccountTypeFID, not a column of its own. The class is COM-visible through
 * IBankAccount only.
 */
namespace DradaVel
{
    using System.Runtime.InteropServices;
    using IxtaVik;

    /// <summary>
    /// Class BankAccount
    /// </summary> 
    [ClassInterface(ClassInterfaceType.None)]
    [Guid(CGuid.BankAccount)]
    [ComVisible(true)]
    public class BankAccount : TzDataRow, IBankAccount
    {
        /// <summary>
        /// Constructor BankAccount
        /// </summary>
        public BankAccount():base(TzTable.BankAccount)
        {
        }

        /// <summary>
        /// Shows only the account name, unlike Bank, which prefixes its code.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Property Name
        /// </summary>
        public string Name
        {
            get { return this[TzBankAccountFilter.name].StringValue; }
            set { this[TzBankAccountFilter.name].Value = value; }
        }

        /// <summary>
        /// Property Iban
        /// </summary>
        public string Iban
        {
            get { return this[TzBankAccountFilter.iban].StringValue; }
            set { this[TzBankAccountFilter.iban].Value = value; }
        }

        /// <summary>
        /// Property AccountNum
        /// </summary>
        public string AccountNum
        {
            get { return this[TzBankAccountFilter.accountNum].StringValue; }
            set { this[TzBankAccountFilter.accountNum].Value = value; }
        }

        /// <summary>
        /// Property CreditLine
        /// </summary>
        public decimal CreditLine
        {
            // Kept as a decimal through DecimalValue, so the amount is not held in a binary
            // floating-point type.
            get { return this[TzBankAccountFilter.creditLine].DecimalValue; }
            set { this[TzBankAccountFilter.creditLine].Value = value; }
        }

        /// <summary>
        /// Property AccountFID
        /// </summary>
        public int AccountFID
        {
            get { return this[TzBankAccountFilter.accountFID].IntValue; }
            set { this[TzBankAccountFilter.accountFID].Value = value; }
        }

        /// <summary>
        /// Property BankFID
        /// </summary>
        public int BankFID
        {
            get { return this[TzBankAccountFilter.bankFID].IntValue; }
            set { this[TzBankAccountFilter.bankFID].Value = value; }
        }

        /// <summary>
        /// Property BankAccountTypeFID
        /// </summary>
        public int BankAccountTypeFID
        {
            get { return this[TzBankAccountFilter.bankAccountTypeFID].IntValue; }
            set { this[TzBankAccountFilter.bankAccountTypeFID].Value = value; }
        }

        /// <summary>
        /// Property BankAccountType
        /// </summary>
        public TzBankAccountType BankAccountType
        {
            // Casts the stored integer straight to the enum without a range check. An ID with no
            // matching TzBankAccountType member comes back as an unnamed enum value. The setter
            // writes through BankAccountTypeFID, so both properties always share one column.
            get { return (TzBankAccountType)BankAccountTypeFID; }
            set { BankAccountTypeFID = (int)value; }
        }

        /// <summary>
        /// Property AccountCode
        /// </summary>
        public string AccountCode
        {
            // Has no setter, unlike the columns above. Through this class, AccountCode, BankCode
            // and CurrencyCode can only be read from whatever filled the row.
            get { return this[TzBankAccountFrnFilter.accountCode].StringValue; }
        }

        /// <summary>
        /// Property BankCode
        /// </summary>
        public string BankCode
        {
            get { return this[TzBankAccountFrnFilter.bankCode].StringValue; }
        }

        /// <summary>
        /// Property CurrencyCode
        /// </summary>
        public string CurrencyCode
        {
            get { return this[TzBankAccountFrnFilter.currencyCode].StringValue; }
        }


        /// <summary>
        /// Property SenderID
        /// </summary>
        public string SenderID
        {
            get { return this[TzBankAccountFilter.senderID].StringValue; }
            set { this[TzBankAccountFilter.senderID].Value = value; }
        }
    }
}
