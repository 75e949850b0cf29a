namespace IxtaVik
{
    public enum TzPaymentOrderState
    {
        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_SENT, "Sent")]
        SENT = -2,
        
        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_NOT_SENT, "Not Sent")]
        NOT_SENT = -1,            // Not sent

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_ACCEPTED, "Accepted")]
        ACCP = 0,                 // Accepted

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_ACCEPTED, "Accepted")]
        ACTC = 1,                 // Accepted

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_RECEIVED, "Received")]
        RCVD = 2,                 // Received

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_PARTIALLY_ACCEPTED, "Partially Acc.")]
        PART = 3,                 // Partially accepted

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_REJECTED, "Rejected")]
        RJCT = 4,                 // Rejected

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_PENDING, "Pending")]
        PDNG = 5,                 // Pending
        
        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_ACCEPTED, "Accepted")]
        ACSP = 6,                 // Accepted

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_ACCEPTED, "Accepted")]
        ACSC = 7,                 // Accepted

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_ACCEPTED_WITH_CHANGES, "Acc. with Changes")]
        ACWC = 8,                 // Accepted with changes

        // Namen, unter denen 009 OnPayment die Werte verwendet
        SentToRecordsSupplier = SENT,   // an die Bank gesendet (SetOrderState setzt das Sendedatum)
        None = NOT_SENT                 // Transaktion ohne Status in der Meldung der Bank (SyncPaymentOrder)
    };
}
