/*
 * Describes an invoice for reminder handling, keyed by invoiceID. It holds party and invoice
 * numbers, a due date, amounts and balances, opt-out flags and reminder level data. CompareTo
 * sorts these records by partyNum.
 */
using System;


namespace IxtaVik
{
	/// <summary>
	/// Summary description for ReminderInvoiceInfo.
	/// </summary>
	public class TzReminderInvoiceInfo : TzInfo
	{
		#region Properties			
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the TzReminderInvoiceInfo class
		/// </summary>
		public TzReminderInvoiceInfo()
		{ }
		#endregion

		#region InitFields
		protected override void InitFields()
		{
			base.InitFields();

			//from invoice
			AddField("invoiceID" , typeof(Guid), System.Guid.Empty);
			AddField("text" , typeof(string), string.Empty);
			AddField("partyShortName", typeof(string), string.Empty);
			AddField("partyName", typeof(string), string.Empty);
			//ex
			AddField("freePartyNum" , typeof(string), string.Empty);
			AddField("invoiceNum" , typeof(int), -1);
			AddField("freeInvoiceNum" , typeof(string), string.Empty);
			AddField("partyNum", typeof(int), -1);
			AddField("partyFID", typeof(int), -1);
			// The three dates default to the clock time when InitFields runs.
			AddField("dueDate" , typeof(DateTime), DateTime.Now);
			AddField("currencyCode" , typeof(string), string.Empty);
			AddField("totalAmount" , typeof(decimal), 0);
			AddField("totalAmountFC" , typeof(decimal), 0);
			AddField("balance" , typeof(decimal), 0);
			AddField("balanceFC" , typeof(decimal), 0);
			AddField("noReminders" , typeof(bool), false);
			AddField("debtorNoReminders" , typeof(bool), false);
			AddField("reminderDate", typeof(DateTime), DateTime.Now);
			AddField("reminderLevel" , typeof(int), -1);
			AddField("currentReminder" , typeof(int), -1);
			AddField("lastReminderDate" , typeof(DateTime), DateTime.Now);

			SetID("invoiceID");
		}
		#endregion
		/// <summary>
		/// Only an object of exactly this runtime type is compared by partyNum. Subclasses and
		/// other types go to base.CompareTo, and a null obj throws at GetType.
		/// </summary>
		public override int CompareTo(object obj)
		{
			if (obj.GetType() != GetType())
			{
				return base.CompareTo (obj);
			}	
			// For example, partyNum 5 against 12 gives -7, so lower party numbers sort first.
			// Equal numbers give 0.
			return this["partyNum"].IntValue - ((TzReminderInvoiceInfo) obj)["partyNum"].IntValue;
		}

	}
}
