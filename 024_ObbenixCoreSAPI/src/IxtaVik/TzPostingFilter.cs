/*
 * Declares the Posting table's columns. Each has a description and required state (requiered,
 * optional or both) and its stored name and type. Link columns also get a join to the transaction,
 * invoice, account, cost center or VAT table. invoiceFID, costCenterFID and vatFID carry a
 * validation-info attribute, and the text and freeCode columns are anonymized. TzPostingDataView
 * builds its view columns on these members, so renaming one affects the view.
 */
using System;

namespace IxtaVik
{
   /// <summary>
   /// PostingFilter defines all local Fields of Posting Table
   /// </summary>
   [TzSetupTable(TzTable.Posting)]
   public enum TzPostingFilter
   {
      [TzDescription("Posting unique identifier", TzRequieredState.optional)]
      [TzField("postingID", TzFieldType.Guid)]
      postingID = 0,
      /// <summary>
      /// transactionFID is the only column here marked always exportable.
      /// </summary>
      [TzDescription("Link to transaction", TzRequieredState.requiered)]
      [TzField("transactionFID", TzFieldType.Guid)]
      [TzJoin(TzTransactionFilter.transactionID)]
      [TzExportField(TzExportFieldKind.AlwaysExportable)]
      transactionFID = 1,

      [TzDescription("Link to invoice(for invoice and payment transaction) ", TzRequieredState.both)]
      [TzField("invoiceFID", TzFieldType.Guid)]
      [TzJoin(TzInvoiceFilter.invoiceID)]
      [TzPostingInvoiceValidationInfo]
      invoiceFID = 2,

      [TzDescription("Link to account", TzRequieredState.requiered)]
      [TzField("accountFID", TzFieldType.Integer1m)]
      [TzJoin(TzAccountFilter.accountID)]
      accountFID = 3,

      /// <summary>
      /// contraAccountFID and vatAccountFID join the same account table as accountFID, told apart
      /// by the "Contra" and "VAT" labels. By its description, a contraAccountFID of -1 stands for
      /// 'Div.', which is a marker and not an account id.
      /// </summary>
      [TzDescription("Link to contra account if  = -1 then 'Div.'", TzRequieredState.both)]
      [TzField("contraAccountFID", TzFieldType.Integer1m)]
      [TzJoin(TzAccountFilter.accountID, "Contra")]
      contraAccountFID = 4,

      [TzDescription("Link to cost center", TzRequieredState.both)]
      [TzField("costCenterFID", TzFieldType.Integer1m)]
      [TzJoin(TzCostCenterFilter.costcenterID)]
      [TzPostingCostCenterValidationInfo]
      costCenterFID = 5,

      [TzDescription("Link to vat", TzRequieredState.both)]
      [TzField("vatFID", TzFieldType.Integer1m)]
      [TzJoin(TzVATFilter.vatID)]
      [TzPostingVATValidationInfo]
      vatFID = 6,

      [TzDescription("Link to VAT account", TzRequieredState.both)]
      [TzField("vatAccountFID", TzFieldType.Integer1m)]
      [TzJoin(TzAccountFilter.accountID, "VAT")]
      vatAccountFID = 7,

      /// <summary>
      /// postingTypeFID has no join, and its seven codes appear only in the description text.
      /// </summary>
      [TzDescription("Type of posting(Compound = 1, Invoice = 2, Payment = 3, WriteOff = 4, Discount = 5, Fee = 6, Difference = 7)", TzRequieredState.requiered)]
      [TzField("postingTypeFID", TzFieldType.Integer1m)]
      postingTypeFID = 8,

      /// <summary>
      /// Amount columns use Decimal0, exchangeRate uses Decimal1 and vatQuote uses Decimal100.
      /// </summary>
      [TzDescription("Amount of posting", TzRequieredState.requiered)]
      [TzField("amount", TzFieldType.Decimal0)]
      [TzLocalizationAttribute(258002/*amount*/, "amount")]
      amount = 9,

      [TzDescription("Amount of posting in foreign currency", TzRequieredState.requiered)]
      [TzField("fcAmount", TzFieldType.Decimal0)]
      [TzLocalizationAttribute(258003/*fcAmount*/, "FC amount")]
      fcAmount = 10,

      [TzDescription("Exchange rate of posting (If posting in foreign currency)", TzRequieredState.both)]
      [TzField("exchangeRate", TzFieldType.Decimal1)]
      [TzLocalizationAttribute(34613/*exchangeRate*/, "Exch. rate")]
      exchangeRate = 11,

      [TzDescription("VAT amount of posting", TzRequieredState.both)]
      [TzField("vatAmount", TzFieldType.Decimal0)]
      vatAmount = 12,

      [TzDescription("VAT amount of posting in foreign currency", TzRequieredState.both)]
      [TzField("vatFcAmount", TzFieldType.Decimal0)]
      vatFcAmount = 13,

      [TzDescription("VAT percent", TzRequieredState.both)]
      [TzField("vatPercent", TzFieldType.Decimal0)]
      vatPercent = 14,

      [TzDescription("VAT Quote", TzRequieredState.both)]
      [TzField("vatQuote", TzFieldType.Decimal100)]
      vatQuote = 15,

      /// <summary>
      /// text allows up to 255 characters and freeCode up to 13.
      /// </summary>
      [TzDescription("Posting text", TzRequieredState.optional)]
      [TzField("text", TzFieldType.String, 0, 255)]
      [TzAnonymizedField]
      text = 16,

      [TzDescription("Free code of posting", TzRequieredState.optional)]
      [TzField("freeCode", TzFieldType.String, 0, 13)]
      [TzLocalizationAttribute(34619/*freeCode*/, "Free Code")]
      [TzAnonymizedField]
      freeCode = 17,

      /// <summary>
      /// isDebit is stored as 1 for debit and 0 for credit, and the posting view exposes it only as
      /// a selected column.
      /// </summary>
      [TzDescription("Shows is posting debit (true = 1) or credit (false = 0)", TzRequieredState.requiered)]
      [TzField("isDebit", TzFieldType.False)]
      isDebit = 18,

      [TzDescription("Is VAT amount included or not", TzRequieredState.optional)]
      [TzField("isInclusive", TzFieldType.False)]
      isInclusive = 19,

      /// <summary>
      /// isInvisible marks postings of recurrent transactions, and the posting view offers it only
      /// as a filter, not as a selected column.
      /// </summary>
      [TzDescription("Whether posting invisible used for recurrent transaction", TzRequieredState.optional)]
      [TzField("isInvisible", TzFieldType.False)]
      isInvisible = 20,

      /// <summary>
      /// postingIndex is typed Integer0 while the link ids use Integer1m, and the posting view's
      /// order lists place it after transactionFID.
      /// </summary>
      [TzDescription("Index of posting within transaction", TzRequieredState.both)]
      [TzField("postingIndex", TzFieldType.Integer0)]
      postingIndex = 21
   };
}
