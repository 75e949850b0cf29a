/*
 * Plain property bag for one bank account: integer fields ending in FID, text fields and a decimal
 * credit line, with no behaviour of its own. Every string property starts as string.Empty, so a
 * new instance yields no null text until null is assigned.
 */
namespace Obbenix.Core.Data.Model
{
    public class BankAccount
    {
        #region Properties

        public int BankAccountID { get; set; }
        public int ClientFID { get; set; }
        public int AccountFID { get; set; }
        public int BankFID { get; set; }
        public int BankConnectionSettingsFID { get; set; }
        public int BankAccountTypeFID { get; set; }
        public string AccountNum { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string Iban { get; set; } = string.Empty;
        public string AltIban { get; set; } = string.Empty;
        /// <summary>
        /// Starts at 0 on a new instance, and nothing here enforces a sign or range.
        /// </summary>
        public decimal CreditLine { get; set; }
        public bool IsInactive { get; set; }
        public string EsrPartyNum { get; set; } = string.Empty;
        public string SenderID { get; set; } = string.Empty;

        #endregion Properties
    }
}
