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

    public enum TransactionStatusCode
    {
        ACCP,
        ACCR,
        ACSC,
        ACSP,
        ACTC,
        ACWC,
        PART,
        PDNG,
        PWCR,
        RCVD,
        RJCR,
        RJCT,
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
