
namespace IxtaVik
{
    public enum TzPaymentOrderType
    {
        [TzLocalizationAttribute(537420, "unknown")]
        [TzPersonRoleAttribute(TzPersonRole.CreditorPerson)]
        [TzHelpTopicAttribute(TzHelpTopic.Obbenix_Financial_accounting)]
        UNKNOWN = -1,
        [TzLocalizationAttribute(537421, "not set")]
        [TzPersonRoleAttribute(TzPersonRole.CreditorPerson)]
        [TzHelpTopicAttribute(TzHelpTopic.Obbenix_Financial_accounting)]
        NONE,
        [TzLocalizationAttribute(537422, "DTA")]
        [TzPersonRoleAttribute(TzPersonRole.CreditorPerson)]
        [TzHelpTopicAttribute(TzHelpTopic.Kreditoren_paymentOrder)]
        DTA,
        [TzLocalizationAttribute(537423, "LSV")]
        [TzPersonRoleAttribute(TzPersonRole.DebtorPerson)]
        [TzHelpTopicAttribute(TzHelpTopic.Debitoren_LSV)]
        LSV,
        [TzLocalizationAttribute(537424, "EZAG")]
        [TzPersonRoleAttribute(TzPersonRole.CreditorPerson)]
        [TzHelpTopicAttribute(TzHelpTopic.Kreditoren_paymentOrder)]
        EZAG,
        [TzLocalizationAttribute(537425, "Direct Debit")]
        [TzPersonRoleAttribute(TzPersonRole.DebtorPerson)]
        [TzHelpTopicAttribute(TzHelpTopic.Debitoren_debit_direct)]
        DIRECT_DEBIT,
        [TzLocalizationAttribute(537426, "pain 001")]
        [TzPersonRoleAttribute(TzPersonRole.CreditorPerson)]
        [TzHelpTopicAttribute(TzHelpTopic.Obbenix_Financial_accounting)]
        PAIN_001,
        [TzLocalizationAttribute(537427, "pain 008")]
        [TzPersonRoleAttribute(TzPersonRole.DebtorPerson)]
        [TzHelpTopicAttribute(TzHelpTopic.Debitoren_debit_direct)]
        PAIN_008,
        // Namen, unter denen die Aufrufer (009 JalraRex, 027) die Werte verwenden
        DebitDirect = DIRECT_DEBIT,
        LSVPlus = LSV,
        potLSV = LSV,
        DD = DIRECT_DEBIT,
        potDirectDebitPostal = DIRECT_DEBIT,
        Pain001 = PAIN_001,
        potStandardPain001 = PAIN_001,
        Pain008 = PAIN_008,
        potStandardDD1 = PAIN_008,
        // Namen, unter denen der Client (015: Datenansichten, Navigationsseiten) die Werte verwendet
        DirectDebit = DIRECT_DEBIT,
        PAIN001 = PAIN_001,
        PAIN008 = PAIN_008,
        // Zahlungsauftrag der Kreditoren (009 OnPayment.SyncPaymentOrder: Aufträge, zu denen die Bank pain.002 meldet)
        Payment = PAIN_001,
        // Lastschrift-Einzug (009 OnPayment.SavePaymentOrder: Transaktionen ab 0) und Überweisung per DTA-Datei
        Collection = PAIN_008,
        BankTransfer = DTA,
        // Namen der Zahlungsaufträge und ihrer Einstellungen (015 FormPaymentOrder, PaymentOrderSettingsControl_*, TzPaymentOrderDVManager)
        DEBITDIRECT = DIRECT_DEBIT,
        RECEIVABLES_DEBIT_DIRECT = DIRECT_DEBIT,
        RECEIVABLES_LSV = LSV,
        Receivables_Pain008 = PAIN_008,
        PayablePAIN001 = PAIN_001,
        TA = DTA,
        // Namen, unter denen die Rechnungsmaske und die Rechnungslisten (015) die Werte verwenden (Zahlungsauftrag aus einem Zahlungslauf)
        PAYMENT_RUN = PAIN_001,
        // Name des EZAG-Auftrags der Kreditoren (015 PaymentOrderSettingsControl_Payables_EZAG)
        POT_PAYABLES_EZAG = EZAG,
    }
}
