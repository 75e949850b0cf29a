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
        NONE,
        // Namen, unter denen die Aufrufer (TzFormDefaults) die Werte verwenden
        Undefined = NONE,
        Prepayment = PrePayment,
        Batch = Payment,
        Payment_Run = PaymentRun,
        ESR_Payment = ESR,
        LSV_Payment = LSV,
        Pain001_Payment = PAIN001,
        Pain008_Payment = PAIN008,
        AutomaticTransaction = Recurrent,
        JOKER_DEFAULT_VALUATION = Valuation,
        // Namen der Vorgabetexte der Zahlungsaufträge (FormPaymentOrder): DTA, pain.001, pain.008, Lastschriften (LSV+ und Debit Direct teilen die Texte der Lastschrift)
        TAYEAR = DTA,
        PAIN001POR = PAIN001,
        PAIN008POR = PAIN008,
        LSVPOR = LSV,
        DEBITDIRECTPOR = LSV,
        // Texte der Fremdwährungsbewertung (TzFormValuationFCAccounts)
        FrnCurrency = Valuation,
        // Name des Erzeugens wiederkehrender Buchungen (015 TzFormRecurrentTransactionCreate)
        RecurrentPostings = Recurrent,
    }
}
