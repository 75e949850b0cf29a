/*
 * Account entity with foreign-key ids, flags, opening balances in two amounts, and navigation
 * properties that queries can traverse.
 */
namespace Obbenix.Core.Infrastructure.Model
{
    public class Account
    {
        public int AccountID { get; set; }
        public int AccTypeFID { get; set; }
        public int CurrencyFID { get; set; }
        /// <summary>
        /// Nullable, yet a new instance starts at -1 rather than null.
        /// </summary>
        public int? VatFID { get; set; } = -1;
        public int CostCenterFID { get; set; }
        public int CoaTreeViewFID { get; set; }
        public bool IsMoneyAcc { get; set; }
        public bool NoAccDetails { get; set; }
        public bool isCcRequired { get; set; }
        public bool noZeroPrint { get; set; }
        public bool noDirectPosting { get; set; }
        public bool isInactiv { get; set; }
        public decimal startingBalance { get; set; }
        public decimal startingBalanceFC { get; set; }
        public bool inclInValuation { get; set; }
        public string SyncTemplate { get; set; } = string.Empty;

        /// <summary>
        /// VatsProvider reads the code from this navigation and the ISO code from Currency.
        /// </summary>
        public CoaTreeView CoaTreeView { get; set; }
        public Currency Currency { get; set; }
        public Vat Vat { get; set; }
    }
}
