using System;

namespace IxtaVik
{
    /// <summary>
	/// Database table filter for TzReminderMessageTitleTable.
	/// </summary>
	[TzSetupTable(TzTable.ReminderMessageTitle)]
	public enum TzReminderMessageTitleFilter
	{
		// -------------------------------------
		// ReminderMessageTitle: 15
		
		/// <summary>
		/// Unique identifier of the reminder message title.
		/// </summary>
		[TzDescription("ReminderMessageTitle unique identifier", TzRequieredState.requiered)]
        [TzField("reminderMessageTitleID", TzFieldType.Guid)]
		reminderMessageTitleID,

        #region related

        /// <summary>
		/// Identifies the link to the language.
		/// </summary>
		[TzDescription("Link to language titles are written in", TzRequieredState.requiered)]
		[TzField("languageFID", TzFieldType.Integer1m), TzJoin(TzLanguageFilter.languageID, TzRemoveConstraint.Auto), TzCoincedenceField, TzDefaultField]
		languageFID,

        /// <summary>
        /// This field contains invoice number title
        /// </summary>
        [TzDescription("Title for invoice number column in reminder reports", TzRequieredState.optional)]
        [TzField("invoiceNum", TzFieldType.String, 0, 64)]
        [TzDefaultField]
        invoiceNum,

        /// <summary>
        /// This field contains invoice date title
        /// </summary>
        [TzDescription("Title for invoice date column in reminder reports", TzRequieredState.optional)]
        [TzField("invoiceDate", TzFieldType.String, 0, 64)]
        [TzDefaultField]
        invoiceDate,

        /// <summary>
        /// This field contains due date title
        /// </summary>
        [TzDescription("Title for due date column in reminder reports", TzRequieredState.optional)]
        [TzField("dueDate", TzFieldType.String, 0, 64)]
        [TzDefaultField]
        dueDate,

        /// <summary>
        /// This field contains text title
        /// </summary>
        [TzDescription("Title for text column in reminder reports", TzRequieredState.optional)]
        [TzField("text", TzFieldType.String, 0, 64)]
        [TzDefaultField]
        text,

        /// <summary>
        /// This field contains currency title
        /// </summary>
        [TzDescription("Title for currency column in reminder reports", TzRequieredState.optional)]
        [TzField("currency", TzFieldType.String, 0, 64)]
        [TzDefaultField]
        currency,

        /// <summary>
        /// This field contains totalAmount title
        /// </summary>
        [TzDescription("Title for invoice total amount column in reminder reports", TzRequieredState.optional)]
        [TzField("totalAmount", TzFieldType.String, 0, 64)]
        [TzDefaultField]
        totalAmount,

        /// <summary>
        /// This field contains balance title
        /// </summary>
        [TzDescription("Title for invoice open balance column in reminder reports", TzRequieredState.optional)]
        [TzField("balance", TzFieldType.String, 0, 64)]
        [TzDefaultField]
        balance,

        /// <summary>
        /// This field contains current reminder level title
        /// </summary>
        [TzDescription("Title for current invoice reminder level column in reminder reports", TzRequieredState.optional)]
        [TzField("currentReminderLevel", TzFieldType.String, 0, 64)]
        [TzDefaultField]
        currentReminderLevel,

        /// <summary>
        /// This field contains total line title
        /// </summary>
        [TzDescription("Title for total line field in reminder reports", TzRequieredState.optional)]
        [TzField("totalLine", TzFieldType.String, 0, 64)]
        [TzDefaultField]
        totalLine,

        /// <summary>
        /// This field contains customer number title
        /// </summary>
        [TzDescription("Title for customer number field in reminder reports", TzRequieredState.optional)]
        [TzField("customerNum", TzFieldType.String, 0, 64)]
        [TzDefaultField]
        customerNum,

        /// <summary>
        /// This field contains invoice free number title
        /// </summary>
        [TzDescription("Title for invoice free umber field in reminder reports", TzRequieredState.optional)]
        [TzField("invoiceFreeNum", TzFieldType.String, 0, 64)]
        [TzDefaultField]
        invoiceFreeNum,

        /// <summary>
        /// This field contains the payment considered untile title
        /// </summary>
        [TzDescription("Title for payment considered until field in reminder reports", TzRequieredState.optional)]
        [TzField("paymentConsUntil", TzFieldType.String, 0, 64)]
        [TzDefaultField]
        paymentConsUntil,

        /// <summary>
        /// This field contains the reminder fee title
        /// </summary>
        [TzDescription("Title for reminder fee field in reminder reports", TzRequieredState.optional)]
        [TzField("reminderFee", TzFieldType.String, 0, 64)]
        [TzDefaultField]
        reminderFee,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        Balance = balance,
        Currency = currency,
        CurrentReminderLevel = currentReminderLevel,
        CustomerNum = customerNum,
        DueDate = dueDate,
        InvoiceDate = invoiceDate,
        InvoiceFreeNum = invoiceFreeNum,
        InvoiceNum = invoiceNum,
        LanguageFID = languageFID,
        PaymentConsUntil = paymentConsUntil,
        ReminderFee = reminderFee,
        ID = reminderMessageTitleID,
        Text = text,
        TotalAmount = totalAmount,
        TotalLine = totalLine,

		// -------------------------------------
		#endregion
	}

    /// <summary>
    /// Database table filter for TzReminderMessageTitleFrnTable.
    /// </summary>
    [TzSetupTable(TzTable.ReminderMessageTitle, true)]
    public enum TzReminderMessageTitleFrnFilter
    {
        // -------------------------------------
        // ReminderMessageTitleFrn: 2

        /// <summary>
        /// code of linked table
        /// </summary>
        [TzReference("languageCode", TzReminderMessageTitleFilter.languageFID, TzLanguageFilter.code), TzDefaultField]
        [TzLocalization(7000, "language", TzSortCategory.NoCategory)]
        languageCode,

        /// <summary>
        /// clientFID of linked table
        /// </summary>
        [TzReference("clientFID", TzReminderMessageTitleFilter.languageFID, TzLanguageFilter.clientFID)]
        clientFID,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        ClientFID = clientFID,
        LanguageKey = languageCode,
    }

}
