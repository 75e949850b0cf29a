using System;


namespace IxtaVik
{
	/// <summary>
	/// Summary description for PayDetailInfo.
	/// </summary>
	public class TzPaymentDetailInfo : TzInfo
	{
		#region Properties
		/// <summary>
		/// Flag if the detail was generated as empty on purpose, not as an artifact.
		/// Used in Payslips, when automatically created empty detail rows, that show when an invoice is paid.
		/// Some of them need to be saved (with filled text) as payslip details.
		/// </summary>
		public bool IsGeneratedEmpty;
		/// <summary>
		/// Flag if it was manually edited, but otherwise an automatically generated
		/// empty row that needs to be saved regardless.
		/// </summary>
		public bool IsEditedManually;
		#endregion

		#region Constructors
        /// <summary>
		/// Initializes a new instance of the TzPaymentDetailInfo class
		/// </summary>
		public TzPaymentDetailInfo()
		{ }
		#endregion

		#region InitFields
		protected override void InitFields()
		{
			base.InitFields();

			//add properties/getters/setters
			AddField("invoiceFID" , typeof(Guid), System.Guid.Empty);
			AddField("paymentDate" , typeof(DateTime), DateTime.Today);
			AddField("text" , typeof(string), string.Empty);
			AddField("payAmount" , typeof(decimal), 0);
			AddField("toPay" , typeof(decimal), 0);
			AddField("toPayKC" , typeof(decimal), 0);
			AddField("paymentRate" , typeof(decimal), 0);
			AddField("writeOff" , typeof(decimal), 0);
			AddField("discount" , typeof(decimal), 0);
			AddField("difference" , typeof(decimal), 0);
			AddField("postingNumber" , typeof(int), -1);
			AddField("partyNum" , typeof(string), string.Empty);
			AddField("invoiceNum" , typeof(string), string.Empty);
			AddField("invoiceStatus" , typeof(int), -1);
			SetID("invoiceFID");
			AddField("freePartyNum" , typeof(string), string.Empty);
			AddField("freeInvoiceNum" , typeof(string), string.Empty);
			AddField("payslipCode" , typeof(string), string.Empty);
		}
		#endregion
	}
}
