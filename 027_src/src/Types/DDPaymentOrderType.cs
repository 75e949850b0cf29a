namespace IxtaVik
{
    public enum DDPaymentOrderType
    {
        LSV,
        PostFinance,
        SEPA,
        // Namen, unter denen 009 OnPayment.CreateOrderRecord die Werte verwendet
        pfDdNkm = SEPA,
        pfDdLsv = PostFinance,
        DdLsv = LSV,
    }
}
