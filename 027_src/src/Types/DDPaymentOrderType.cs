namespace IxtaVik
{
    public enum DDPaymentOrderType
    {
        LSV,
        PostFinance,
        SEPA
    }
}
