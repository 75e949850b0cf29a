namespace Obbenix.Core.Common.DTO.Accounting.Syncronization
{
    // Bedeutung einer Spalte der Import-Datei. Die Werte sind die der Spaltenarten, die der Client zur Wahl stellt
    // (015 AccountingSynchronizationColumnType, MappingGrid übernimmt sie unverändert in die Vorlage).
    public enum ColumnType
    {
        Unknown = -1,
        Date = 0,
        Text = 1,
        AccountCode = 2,
        VatCode = 3,
        Debit = 4,
        Credit = 5,
        Amount = 6,
        FcAmount = 7,
        Currency = 8,
        Balance = 9,
        FcDebit = 10,
        FcCredit = 11,
        FcBalance = 12,
        ExchangeRate = 13,
        CurrencyCode = Currency,
        DebitAmount = Debit,
        CreditAmount = Credit,
        FcDebitAmount = FcDebit,
        FcCreditAmount = FcCredit,
    }
}
