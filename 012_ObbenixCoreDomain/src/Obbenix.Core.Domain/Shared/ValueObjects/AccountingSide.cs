namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    // Seite einer Buchung: Soll oder Haben
    public enum AccountingSide
    {
        Debit = 1,
        Credit = 2
    }
}
