namespace IxtaVik
{
    public enum TzPaymentPostingTextTypes
    {
        lead = 1,
        other = 2,
        discount = 3,
        writeOff = 4,
        fee = 5,
        exchangeDifference = 6
    }
}
