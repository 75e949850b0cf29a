namespace PelvaTor
{
	/// <summary>
	/// Spaltennamen der Rechnungsliste in den Zahlungsmasken (TzPaymentESREditor); wie die Spalten der Rechnungsliste
	/// TzGridInvoice benannt, wo es sie dort gibt.
	/// </summary>
	public static class TzInvoiceGridColumnNames
	{
		public const string SELECTED = "selected";
		public const string INVOICENUM = "invoiceNum";
		public const string FREEINVOICENUM = "freeInvoiceNum";
		public const string PARTYNUM = "partyNum";
		public const string FREEPARTYNUM = "freePartyNum";
		public const string PARTYSHORTNAME = "partyShortName";
		public const string PARTYNAME = "partyName";
		public const string INVOICEDATE = "invoiceDate";
		public const string DUEDATE = "dueDate";
		public const string DOCUMENTDATE = "docDate";
		public const string TEXT = "text";
		public const string TOTALAMOUNT = "totalAmount";
		public const string OPENFC = "balanceFC";
		public const string DISCOUNT = "discount";
		public const string WRITEOFF = "writeOff";
		public const string DIFFERENCE = "difference";
		public const string TOPAY = "toPay";
		public const string PAYSLIPCODE = "payslipCode";
		public const string CURRENTREMINDER = "currentReminder";
	}
}
