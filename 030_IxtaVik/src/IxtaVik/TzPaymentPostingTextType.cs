namespace IxtaVik
{
    public enum TzPaymentPostingTextTypes
    {
        lead = 1,
        other = 2,
        discount = 3,
        writeOff = 4,
        fee = 5,
        exchangeDifference = 6,
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        ZahlungSkonto = lead,
        Bewegungssatz = other,
        Discount = discount,
        WriteOff = writeOff,
        DefBankFeePosting = fee,
        VATWithCurrencyDifference = exchangeDifference,
    }
}
