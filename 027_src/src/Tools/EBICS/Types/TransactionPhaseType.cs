namespace LanviRa.EBICS
{
    // Transaction preparation has three phases for all transactions - initialisation, transfer and receipt
    // Identifier ID. Allowed values: “I” (initialisation), “T” (transfer), “R” (receipt). Required.
    public enum TransactionPhaseType
    {
        Initialisation,
        Transfer,
        Receipt
    }
}
