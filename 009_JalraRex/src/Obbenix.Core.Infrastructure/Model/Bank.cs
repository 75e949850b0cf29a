namespace Obbenix.Core.Infrastructure.Model
{
    // Bankkonto eines Mandanten, wie es der Abgleich braucht: Konto der Buchhaltung, seine Währung und ob sie die
    // Leitwährung des Mandanten ist (IsDefault.defCurrencyFID); nur gelesen (BankAccountsProvider)
    public class Bank
    {
        public int BankID { get; set; }
        public int ClientFID { get; set; }
        public string Name { get; set; }
        public string LedgerNo { get; set; }
        public string IBAN { get; set; }
        public string AltIBAN { get; set; }
        public string CurCode { get; set; }
        public string AccountCode { get; set; }
        public bool IsKeyCurrency { get; set; }
    }
}
