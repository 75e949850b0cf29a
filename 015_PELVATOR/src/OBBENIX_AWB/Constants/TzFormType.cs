namespace PelvaTor
{
    public enum TzJokerFormType
    {
        Invoice,
        PrePayment,
        DTA,
        PAIN001,
        LSV,
        EZAG,
        PAIN008,
        Payment,
        PaymentRun,
        ESR,
        Recurrent,
        Valuation,
        NONE
    }
}
