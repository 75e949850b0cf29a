/*
 * Describes a payment run keyed by a Guid paymentID. It holds currency, amounts and an invoice
 * count, code strings, status flags (confirmed, sent, in file, printed, deleted), dates, bank
 * connection data and an isInstant flag. Every flag except isKCAccount starts false.
 */
using System;


namespace IxtaVik
{
	/// <summary>
	/// Summary description for PaymentRun.
	/// </summary>
	public class TzPaymentRunInfo : TzInfo
	{
		#region Properties

		#endregion

		#region Constructors

		public TzPaymentRunInfo()
		{ }
		#endregion

		#region InitFields
		protected override void InitFields()
		{
			base.InitFields();

			//add properties/getters/setters
			AddField("paymentID" , typeof(Guid), System.Guid.Empty);
			AddField("currencyFID" , typeof(int), -1);
			AddField("amount" , typeof(decimal), 0);
			AddField("paymentNum" , typeof(int), -1);
			// invoiceCount defaults to -1 like the id fields, not to 0.
			AddField("invoiceCount" , typeof(int), -1);
			AddField("accountCode" , typeof(string), string.Empty);
			AddField("currencyCode" , typeof(string), string.Empty);
			AddField("isDeleted" , typeof(bool), false);
			AddField("isConfirmed" , typeof(bool), false);
			AddField("isSent" , typeof(bool), false);
			// sentDate, docDate, valueDate and modifyDate start at DateTime.MinValue rather than
			// the current time.
			AddField("sentDate" , typeof(DateTime), DateTime.MinValue);
			AddField("isInFile" , typeof(bool), false);
			AddField("isPrinted" , typeof(bool), false);
			AddField("fcAmount" , typeof(decimal), 0);
			// Unlike in TzPaymentInfo, paymentRate here defaults to 0.
			AddField("paymentRate" , typeof(decimal), 0);
			AddField("docDate" , typeof(DateTime), DateTime.MinValue);
			AddField("valueDate" , typeof(DateTime), DateTime.MinValue);
			AddField("userName" , typeof(string), string.Empty);
			AddField("modifyDate" , typeof(DateTime), DateTime.MinValue);
			AddField("isKCAccount" , typeof(bool), true);
			AddField("freePartyNum" , typeof(string), string.Empty);
			AddField("text" , typeof(string), string.Empty);
			AddField("latestBankMessage" , typeof(string), string.Empty);
			AddField("bankConnectionSettingsFID", typeof(int), -1);
			// latestState and bankConnectionSettingsFID both default to -1.
			AddField("latestState", typeof(int), -1);
			AddField("isInstant", typeof(bool), false);
			
			SetID("paymentID");
		}
		#endregion
	}
}
