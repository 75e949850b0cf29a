namespace Obbenix.Core.Common.DTO.Accounting.Syncronization
{
    // Bedeutung einer Spalte der Import-Datei
    public enum ColumnType
    {
        Unknown = 0,
        Date,
        AccountCode,
        Text,
        Amount,
        Debit,
        Credit,
        Balance,
        FcAmount,
        FcDebit,
        FcCredit,
        FcBalance,
        ExchangeRate,
        VatCode,
        Currency,
        CurrencyCode = Currency,
        DebitAmount = Debit,
        CreditAmount = Credit,
        FcDebitAmount = FcDebit,
        FcCreditAmount = FcCredit,
    }
}
