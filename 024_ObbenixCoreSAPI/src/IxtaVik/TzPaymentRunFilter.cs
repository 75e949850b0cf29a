/*
 * Declares the local columns of the PaymentRun table, pairing a description and required state
 * with the stored column name and type, plus joins for the run key and the bank account.
 */
using System;

namespace IxtaVik
{
   /// <summary>
   /// PaymentRunFilter defines all local Fields of "PaymentRun" Table
   /// </summary>
   [TzSetupTable(TzTable.PaymentRun)]
   public enum TzPaymentRunFilter
   {
      /// <summary>
      /// The Guid key joins to TzTransactionFilter.transactionID, so a run has no key sequence of
      /// its own: it reuses the identifier of a transaction row.
      /// </summary>
      [TzDescription("PaymentRun unique identifier(same as payment and transaction)", TzRequieredState.requiered)]
      [TzField("paymentRunID", TzFieldType.Guid)]
      [TzJoin(TzTransactionFilter.transactionID)]
      [TzExportField(TzExportFieldKind.AlwaysExportable)]
      paymentRunID = 0, 
      [TzDescription("Link to internal Bank Account", TzRequieredState.requiered)]
      [TzField("bankAccountFID", TzFieldType.Integer1m)]
      [TzJoin(TzBankAccountFilter.bankAccountID)]
      bankAccountFID = 1, 
      [TzDescription("Date, on which Payment Run was proposed", TzRequieredState.requiered)]
      [TzField("valueDate", TzFieldType.Date)]
      valueDate = 2,
      /// <summary>
      /// isPrinted, isSent and isInFile are optional flags stored as 1 for true and 0 for false.
      /// </summary>
      [TzDescription("Shows was Payment Run printed(true = 1)", TzRequieredState.optional)]
      [TzField("isPrinted", TzFieldType.False)]
      isPrinted = 3,
      [TzDescription("Shows whether Payment Run was sent (true = 1", TzRequieredState.optional)]
      [TzField("isSent", TzFieldType.False)]
      isSent = 4,
      [TzDescription("Shows whether Payment Run was included to DTA/EZAG or LSV file", TzRequieredState.optional)]
      [TzField("isInFile", TzFieldType.False)]
      isInFile = 5,
      [TzDescription("Date, on which Payment Run was sent", TzRequieredState.requiered)]
      [TzField("sentDate", TzFieldType.Date)]
      sentDate = 6};
}
