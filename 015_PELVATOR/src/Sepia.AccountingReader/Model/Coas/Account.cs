/*
 * Ledger account record: code, names, a type number, behaviour flags, and starting and current
 * balances in base and foreign currency. Links to its chart item, currency, VAT code and cost
 * center are set after construction, since the constructor does not take them.
 */
namespace Obbenix.Core.Migration.Model.Coas
{
    public class Account
    {
        /// <summary>
        /// The nameIfNegativeBalance argument is stored as Name2usage.
        /// </summary>
        public Account(string code, string name, string name2, bool nameIfNegativeBalance, int accTypeFID, bool isMoneyAcc, bool noAccDetails, bool isCcRequired, bool noZeroPrint, bool noDirectPosting, decimal startingBalance, decimal startingBalanceFC, decimal balance, decimal balanceFC, bool noAccBalance)
        {
            Code = code;
            Name = name;
            Name2 = name2;
            Name2usage = nameIfNegativeBalance;
            AccTypeFID = accTypeFID;
            IsMoneyAcc = isMoneyAcc;
            NoAccDetails = noAccDetails;
            IsCcRequired = isCcRequired;
            NoZeroPrint = noZeroPrint;
            NoDirectPosting = noDirectPosting;
            StartingBalance = startingBalance;
            StartingBalanceFC = startingBalanceFC;
            Balance = balance;
            BalanceFC = balanceFC;
            NoAccBalance = noAccBalance;
        }

        public string Name { get; }
        public string Name2 { get; }
        public bool Name2usage { get; }
        public string Code { get; }
        public int AccTypeFID { get; }
        public bool IsMoneyAcc { get; }
        public bool NoAccDetails { get; }
        public bool IsCcRequired { get; }
        public bool NoZeroPrint { get; }
        public bool NoDirectPosting { get; }
        public decimal StartingBalance { get; }
        public decimal StartingBalanceFC { get; }
        public decimal Balance { get; }
        public decimal BalanceFC { get; }
        public bool NoAccBalance { get; }

        public CoaItem CoaItem { get; set; }
        public Currency Currency { get; set; }
        /// <summary>
        /// AccountVatLinkedItem.SetVatRate assigns this property and sets it to null when it is
        /// given a null rate.
        /// </summary>
        public Vat Vat { get; set; }
        public CostCenter CostCenter { get; set; }
    }
}
