namespace Obbenix.Core.Migration.Sesam.Parsers.Transactions
{
    /// <summary>
    /// Ursprung einer Sesam-Buchung (IAlibabaBuchung.Ursprung, ENUM_BUCHUNGAUFWAND des Sesam-COM-Servers): 1 aus den
    /// Debitoren, 2 aus den Kreditoren (so liest ihn auch der ATM-Import, 026 TzAlibabaOnlineConverter). Der
    /// TransactionParser sucht den offenen Posten einer Buchung aus den Debitoren bei den Debitoren-Rechnungen, sonst bei
    /// den Kreditoren-Rechnungen.
    /// </summary>
    public enum ESourceType : short
    {
        tzsrDebtor = 1,
    }
}
