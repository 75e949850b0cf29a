namespace Obbenix.Core.Common.Accounting.Balance
{
    /// <summary>
    /// A single bookkeeping posting
    /// </summary>
    public class Posting
    {
        public System.DateTime Date { get; set; }

        public decimal Amount { get; set; }

        /// <summary>
        /// For balance accounts: Foreign currency amount; Equals to the amount in case this is not a balance account
        /// For nominal acoounts: Amount in this account's currency exclusively
        /// </summary>
        public decimal AmountFc { get; set; }

        /// <summary>
        /// Determines wether this posting affects debit or credit
        /// </summary>
        public bool IsDebit { get; set; }
    }
}
