using System;

namespace PelvaTor {
	#region TzSchema.Tables
	/// <summary>
	/// Namen der Tabellen, die die Zahlungsmasken (ESR-Zahlung) mit dem Server austauschen
	/// (Tabellennamen der TzTable-Einträge, wie der Server sie liest und zurückgibt).
	/// </summary>
	public partial class TzSchema {
		public static class Tables {
			public const string INVOICE = "Invoice";
			public const string PAYMENT = "Payment";
			public const string PAYMENTDETAIL = "PaymentDetail";
			public const string PAYMENTRUN = "PaymentRun";
			public const string PAYMENTORDER = "PaymentOrder";
			public const string ESRDetail = "ESRDetail";
		}
	}
	#endregion

	#region Spaltennamen
	/// <summary>Spalten des Zahlungsauftrags, den der Server als ESR-Datei liest (OnPayment.ParseESR).</summary>
	public static class TzPaymentOrderSchema {
		public const string SORDER = "orderString";
		public const string IBANKACCID = "bankAccountFID";
	}

	/// <summary>Spalten der Zahlung.</summary>
	public static class TzTransPaymentSchema {
		public const string PAYMENTID = "paymentID";
		public const string PAYMENTFID = "paymentFID";
	}

	/// <summary>Spalten der Zahlungsdetails (Zeilen je Rechnung).</summary>
	public static class TzTransPaymentDetailSchema {
		public const string FCPAYMENTRATE = "paymentRate";
		public const string DTPAYMENTDATE = "paymentDate";
	}

	/// <summary>Spalten des Zahlungslaufs.</summary>
	public static class TzPaymentRunSchema {
		public const string GUIDBANKACCOUNTFID = "bankAccountFID";
	}

	/// <summary>Spalten des Bankkontos.</summary>
	public static class TzBankAccountSchema {
		public const string GUIDBANKACCOUNTID = "bankAccountID";
	}
	#endregion
}
