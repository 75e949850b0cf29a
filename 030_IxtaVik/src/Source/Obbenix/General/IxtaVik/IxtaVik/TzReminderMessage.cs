using System;

namespace IxtaVik
{
    /// <summary>
	/// Database table filter for TzReminderMessageTable.
	/// </summary>
	[TzSetupTable(TzTable.ReminderMessage)]
	public enum TzReminderMessageFilter
	{
		// -------------------------------------
		// ReminderMessage: 7
		
		/// <summary>
		/// Unique identifier of the reminder message.
		/// </summary>
		[TzDescription("ReminderMessage unique identifier", TzRequieredState.requiered)]
        [TzField("reminderMessageID", TzFieldType.Guid)]
		reminderMessageID,

        #region related

        /// <summary>
		/// Identifies the link to the language.
		/// </summary>
		[TzDescription("Link to language message is written in", TzRequieredState.requiered)]
		[TzField("languageFID", TzFieldType.Integer1m), TzJoin(TzLanguageFilter.languageID, TzReminderMessageTitleFilter.languageFID), TzDefaultField, TzCoincedenceField]
		languageFID,

        /// <summary>
		/// Identifies the link to the reminderFee.
		/// </summary>
		[TzDescription("Link to reminderFee", TzRequieredState.requiered)]
        [TzField("reminderFeeFID", TzFieldType.Integer1m), TzJoin(TzReminderFeeFilter.reminderFeeID, TzRemoveConstraint.Auto), TzCoincedenceField, TzDefaultField]
		reminderFeeFID,

        /// <summary>
        /// This field contains the header of the body
        /// </summary>
        [TzDescription("Reminder header", TzRequieredState.optional)]
        [TzField("header", TzFieldType.StringNoTrim)]
        [TzDefaultField]
        [TzLocalization(510137, "header", TzSortCategory.NoCategory)]
        header,

        /// <summary>
        /// This field contains the body of the body
        /// </summary>
        [TzDescription("Reminder body", TzRequieredState.optional)]
        [TzField("body", TzFieldType.StringNoTrim)]
        [TzDefaultField]
        body,

        /// <summary>
        /// This field contains the footer of the body
        /// </summary>
        [TzDescription("Reminder footer", TzRequieredState.optional)]
        [TzField("footer", TzFieldType.StringNoTrim)]
        [TzDefaultField]
        footer,

        /// <summary>
        /// This field contains the salutation of the body
        /// </summary>
        [TzDescription("Reminder salutation", TzRequieredState.optional)]
        [TzField("salutation", TzFieldType.StringNoTrim)]
        [TzDefaultField]
        salutation,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        Body = body,
        Footer = footer,
        Header = header,
        LanguageFID = languageFID,
        ReminderFeeFID = reminderFeeFID,
        ID = reminderMessageID,
        Salutation = salutation,

		// -------------------------------------
		#endregion
	}

    /// <summary>
    /// Database table filter for TzReminderMessageFrnTable.
    /// </summary>
    [TzSetupTable(TzTable.ReminderMessage, true)]
    public enum TzReminderMessageFrnFilter
    {
        // -------------------------------------
        // ReminderMessageFrn: 16

        /// <summary>
        /// clientFID of linked table
        /// </summary>
        [TzReference("clientFID", TzReminderMessageFilter.languageFID, TzLanguageFilter.clientFID)]
        clientFID,

        /// <summary>
        /// reminderLevel of linked table
        /// </summary>
        [TzReference("reminderLevel", TzReminderMessageFilter.reminderFeeFID, TzReminderFeeFilter.dayorder), TzValidationField, TzDefaultField]
        [TzDescription("Level of linked fee", TzRequieredState.optional)]
        reminderLevel,

        /// <summary>
        /// code of linked table
        /// </summary>         
        [TzReference("languageCode", TzReminderMessageFilter.languageFID, TzLanguageFilter.code), TzValidationField, TzDefaultField]
        [TzDescription("Code of linked language", TzRequieredState.optional)]
        languageCode,

        /// <summary>
        /// This field contains the invoice number title
        /// </summary>
        [TzReference("invoiceNum", "IsNull(<?>, '')", TzReminderMessageFilter.languageFID, TzReminderMessageTitleFilter.invoiceNum)]
        invoiceNum,

        /// <summary>
        /// This field contains the invoice date title
        /// </summary>
        [TzReference("invoiceDate", "IsNull(<?>, '')", TzReminderMessageFilter.languageFID, TzReminderMessageTitleFilter.invoiceDate)]
        invoiceDate,

        /// <summary>
        /// This field contains the due date
        /// </summary>
        [TzReference("dueDate", "IsNull(<?>, '')", TzReminderMessageFilter.languageFID, TzReminderMessageTitleFilter.dueDate)]
        dueDate,

        /// <summary>
        /// This field contains the text title
        /// </summary>
        [TzReference("text", "IsNull(<?>, '')", TzReminderMessageFilter.languageFID, TzReminderMessageTitleFilter.text)]
        text,

        /// <summary>
        /// This field contains the currency title
        /// </summary>
        [TzReference("currency", "IsNull(<?>, '')", TzReminderMessageFilter.languageFID, TzReminderMessageTitleFilter.currency)]
        currency,

        /// <summary>
        /// This field contains the total amount title
        /// </summary>
        [TzReference("totalAmount", "IsNull(<?>, '')", TzReminderMessageFilter.languageFID, TzReminderMessageTitleFilter.totalAmount)]
        totalAmount,

        /// <summary>
        /// This field contains the balance title
        /// </summary>
        [TzReference("balance", "IsNull(<?>, '')", TzReminderMessageFilter.languageFID, TzReminderMessageTitleFilter.balance)]
        balance,

        /// <summary>
        /// This field contains the current reminder level
        /// </summary>
        [TzReference("currentReminderLevel", "IsNull(<?>, '')", TzReminderMessageFilter.languageFID, TzReminderMessageTitleFilter.currentReminderLevel)]
        currentReminderLevel,

        /// <summary>
        /// This field contains the customer number
        /// </summary>
        [TzReference("customerNum", "IsNull(<?>, '')", TzReminderMessageFilter.languageFID, TzReminderMessageTitleFilter.customerNum)]
        customerNum,

        /// <summary>
        /// This field contains the total line
        /// </summary>
        [TzReference("totalLine", "IsNull(<?>, '')", TzReminderMessageFilter.languageFID, TzReminderMessageTitleFilter.totalLine)]
        totalLine,

        /// <summary>
        /// This field contains the invoice free number
        /// </summary>
        [TzReference("invoiceFreeNum", "IsNull(<?>, '')", TzReminderMessageFilter.languageFID, TzReminderMessageTitleFilter.invoiceFreeNum)]
        invoiceFreeNum,

        /// <summary>
        /// This field contains the payment considered until
        /// </summary>
        [TzReference("paymentConsUntil", "IsNull(<?>, '')", TzReminderMessageFilter.languageFID, TzReminderMessageTitleFilter.paymentConsUntil)]
        paymentConsUntil,

        /// <summary>
        /// This field contains the reminder fee
        /// </summary>
        [TzReference("reminderFee", "IsNull(<?>, '')", TzReminderMessageFilter.languageFID, TzReminderMessageTitleFilter.reminderFee)]
        reminderFee,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        ClientFID = clientFID,
        LanguageKey = languageCode,
        ReminderFeeDayOrder = reminderLevel,
    }
}
