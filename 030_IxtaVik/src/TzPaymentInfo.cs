/*
 * Describes one payment keyed by a Guid paymentID. It holds foreign keys for account, currency,
 * person role, party and transaction type, then amount and fcAmount with two rates. It also holds
 * code and name strings, userName, modifyDate, fee values and flags.
 */
using System;


namespace IxtaVik
{
	/// <summary>
	/// Summary description for PaymentInfo.
	/// </summary>
	public class TzPaymentInfo : TzInfo
	{
		#region Properties

		#endregion

		#region Constructors

		public TzPaymentInfo()
		{ }
		#endregion

		#region InitFields
		protected override void InitFields()
		{
			base.InitFields();

			//add properties/getters/setters
			AddField("paymentID" , typeof(Guid), System.Guid.Empty);
			AddField("accountFID" , typeof(int), -1);
			AddField("currencyFID" , typeof(int), -1);
			AddField("personRoleFID" , typeof(int), -1);
			AddField("partyFID", typeof(int), -1);
			AddField("paymentTransactionTypeFID" , typeof(int), -1);
			AddField("amount" , typeof(decimal), 0);
			AddField("fcAmount" , typeof(decimal), 0);
			// paymentRate and invoiceRate start at 1, while feeRate below starts at 0.
			AddField("paymentRate" , typeof(decimal), 1);
			AddField("invoiceRate" , typeof(decimal), 1);
			AddField("paymentNum" , typeof(int), -1);
			// partyNum is an int here, whereas freePartyNum further down is a string.
			AddField("partyNum" , typeof(int), -1);
			AddField("docDate" , typeof(DateTime), DateTime.MinValue);
			AddField("text" , typeof(string), string.Empty);
			//custom add
			AddField("accountCode" , typeof(string), string.Empty);
			AddField("currencyCode" , typeof(string), string.Empty);
			AddField("partyShortName", typeof(string), string.Empty);
			AddField("userName" , typeof(string), string.Empty);
			AddField("modifyDate" , typeof(DateTime), DateTime.MinValue);
			AddField("fee" , typeof(decimal), 0);
			AddField("feeKC" , typeof(decimal), 0);
			AddField("feeRate" , typeof(decimal), 0);
			// isKCAccount is the only flag in this class that defaults to true.
			AddField("isKCAccount" , typeof(bool), true);
			AddField("freePartyNum" , typeof(string), string.Empty);
			AddField("isDeleted" , typeof(bool), false);
			
			SetID("paymentID");
		}
		#endregion
	}
}
