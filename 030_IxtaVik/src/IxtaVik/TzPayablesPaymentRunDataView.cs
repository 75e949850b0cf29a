
/*
 * Lists the columns of a payables payment-run view as enum members. TzItem binds each member to a
 * field of TzPaymentFilter or of the flattened TzPaymentFrnFilter, so the view mixes stored
 * payment columns with columns reached through joins. The other attributes record, column by
 * column, whether it carries TzSelectField, a criteria attribute (TzCriteriaField, TzTextCriteria
 * or TzDateTimeJockerCriteria) and TzOrderField. Some columns have no criteria attribute at all.
 * The enum holds no logic, and C# attributes like these are only reachable through reflection on
 * the member fields.
 */
namespace IxtaVik
{
    /// <summary>
    /// Members get values from 0 upward in declaration order. Inserting or moving a column
    /// therefore changes the numeric value of every later member. The trailing aliases name
    /// existing values and add none.
    /// </summary>
    public enum TzPayablesPaymentRunDataView
    {
        /// <summary>
        /// TzSelectField gets a boolean second argument here and on the other key-like columns.
        /// Most other columns pass an integer instead.
        /// </summary>
        [TzItem(TzPaymentFilter.paymentID)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzSelectField(true, false)]
        paymentID,
        [TzItem(TzPaymentFrnFilter.currencyFID)]
        [TzSelectField(true, false)]
        currencyFID,
        /// <summary>
        /// personRoleFID and paymentTransactionTypeFID have criteria attributes only, with no
        /// TzSelectField. Both pass the same extra integer to TzCriteriaField.
        /// </summary>
        [TzItem(TzPaymentFilter.personRoleFID)]
        [TzCriteriaField(TzFilterDependentType.Client, 3)]
        personRoleFID,
        [TzItem(TzPaymentFilter.paymentTransactionTypeFID)]
        [TzCriteriaField(TzFilterDependentType.Client, 3)]
        paymentTransactionTypeFID,
        /// <summary>
        /// The integers passed to TzSelectField run from 0 here to 18 at latestBankMessage, with no
        /// gaps or repeats. They do not follow declaration order: modifyDate (15) is declared
        /// before isPrinted (11).
        /// </summary>
        [TzItem(TzPaymentFrnFilter.paymentNum)]
        [TzSelectField(true, 0)]
        [TzCriteriaField(TzFilterDependentType.FiscalYear)]
        [TzOrderField]
        paymentNum,
        [TzItem(TzPaymentFrnFilter.docDate)]
        [TzSelectField(true, 1)]
        [TzDateTimeJockerCriteria]
        [TzOrderField]
        docDate,
        [TzItem(TzPaymentFrnFilter.valueDate)]
        [TzSelectField(true, 2)]
        [TzDateTimeJockerCriteria]
        [TzOrderField]
        valueDate,
        [TzItem(TzPaymentFilter.text)]
        [TzSelectField(true, 3)]
        [TzTextCriteria(TzFilterDependentType.Client)]
        [TzOrderField]
        text,
        [TzItem(TzPaymentFrnFilter.accountCode)]
        [TzSelectField(true, 4)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        accountCode,
        [TzItem(TzPaymentFilter.amount)]
        [TzSelectField(true, 5)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        amount,
        [TzItem(TzPaymentFrnFilter.currencyCode)]
        [TzSelectField(false, 6)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        currencyCode,
        [TzItem(TzPaymentFilter.fcAmount)]
        [TzSelectField(false, 7)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        fcAmount,
        [TzItem(TzPaymentFilter.paymentRate)]
        [TzSelectField(false, 8)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        paymentRate,
        [TzItem(TzPaymentFrnFilter.invoiceCount)]
        [TzSelectField(true, 9)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        invoiceCount,
        /// <summary>
        /// This member and isDeleted are the only criteria columns that pass false as the second
        /// argument of TzCriteriaField.
        /// </summary>
        [TzItem(TzPaymentFrnFilter.isConfirmed)]
        [TzSelectField(true, 10)]
        [TzCriteriaField(TzFilterDependentType.Client, false)]
        isConfirmed,
        [TzItem(TzPaymentFrnFilter.partyName)]
        [TzSelectField(false, false)]
        [TzTextCriteria(TzFilterDependentType.Client)]
        partyName,
        [TzItem(TzPaymentFrnFilter.modifyDate)]
        [TzSelectField(false, 15)]
        [TzDateTimeJockerCriteria]
        [TzOrderField]
        modifyDate,
        [TzItem(TzPaymentFrnFilter.isPrinted)]
        [TzSelectField(true, 11)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        isPrinted,
        [TzItem(TzPaymentFrnFilter.isSent)]
        [TzSelectField(true, 13)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        isSent,
        [TzItem(TzPaymentFrnFilter.userName)]
        [TzSelectField(false, 16)]
        [TzTextCriteria(TzFilterDependentType.Client)]
        [TzOrderField]
        userName,
        [TzItem(TzPaymentFrnFilter.isKCAccount)]
        [TzSelectField(true, false)]
        isKCAccount,
        [TzItem(TzPaymentFrnFilter.freePartyNum)]
        [TzSelectField(false, false)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        freePartyNum,
        [TzItem(TzPaymentFrnFilter.isDeleted)]
        [TzSelectField(false, false)]
        [TzCriteriaField(TzFilterDependentType.Client, false)]
        [TzOrderField]
        isDeleted,
        [TzItem(TzPaymentFrnFilter.sentDate)]
        [TzSelectField(false, 14)]
        [TzDateTimeJockerCriteria]
        [TzOrderField]
        sentDate,
        [TzItem(TzPaymentFrnFilter.isInFile)]
        [TzSelectField(false, 12)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        isInFile,
        /// <summary>
        /// latestState and latestBankMessage come from the payment run through TzPaymentFrnFilter.
        /// They carry TzSelectField and TzOrderField but no criteria attribute.
        /// </summary>
        [TzItem(TzPaymentFrnFilter.latestState)]
        [TzSelectField(true, 17)]
        [TzOrderField]
        latestState,
        [TzItem(TzPaymentFrnFilter.latestBankMessage)]
        [TzSelectField(true, 18)]
        [TzOrderField]
        latestBankMessage,
        [TzItem(TzPaymentFrnFilter.isInstant)]
        [TzSelectField(true, false)]
        isInstant,
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        Confirmed = isConfirmed,
        // Namen, unter denen die Zahlungslaufseite des Clients (015) die Kriterien setzt (NotConfirmed: Kriterium false)
        ID = paymentID,
        /// <summary>
        /// Confirmed and NotConfirmed both equal isConfirmed (14, counting paymentID as 0).
        /// Comparisons cannot tell them apart, they cannot both be case labels in one switch, and
        /// ToString may return any of the three names. The aliases carry none of isConfirmed's
        /// attributes. A member appended after this line without a value would get 15, the value of
        /// partyName.
        /// </summary>
        NotConfirmed = isConfirmed,
    }
}
