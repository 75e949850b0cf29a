namespace ZALVILIX
{
    // Codes der Dokument-Entitaeten; die Namen werden per Enum.Parse in die Schema-Enums uebernommen

    public enum ItemType
    {
        Cd,
        Prtry,
    }

    public enum PaymentMethodCode
    {
        CHK,
        TRF,
        TRA,
    }

    public enum PriorityCode
    {
        Empty,
        HIGH,
        NORM,
    }

    public enum ChargeBearerTypeCode
    {
        DEBT,
        CRED,
        SHAR,
        SLEV,
    }

    public enum CashAccountType
    {
        NONE,
        SUPP = NONE,
    }

    public enum DocumentTypeCode
    {
        CINV,
        CREN,
        DEBN,
        SCOR,
    }

    // Nummern wie IxtaVik.TzPaymentOrderState (027): 009 OnPayment.SyncPaymentOrder speichert (int) der Status aus dem
    // pain.002 als Zustand des Zahlungsauftrags, 026 TzPaymentOrderHelper liest ihn als TzPaymentOrderState
    public enum TransactionStatusCode
    {
        ACCP = 0,
        ACTC = 1,
        RCVD = 2,
        PART = 3,
        RJCT = 4,
        PDNG = 5,
        ACSP = 6,
        ACSC = 7,
        ACWC = 8,
        ACCR,
        RJCR,
        PWCR,
    }

    public enum DebtorServiceLevel
    {
        DD,
        LS,
        SDVA,
        SEPA,
    }

    public enum DebtorInstrument
    {
        None,
        Customer,
        B2B,
        QRR,
        Standard = B2B,
    }
}
