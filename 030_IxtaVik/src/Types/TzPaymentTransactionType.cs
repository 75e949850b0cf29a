namespace IxtaVik
{
	public enum TzPaymentTransactionType
	{
		None = -1,
		All = 0,
		Manual = 1,
		ESR = 2,
		PaymentRun = 3,
		// Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
		Direct = Manual,
		Payment = Manual,
		Standard = Manual,
		Esr = ESR,
		eESR = ESR,
		BVR = ESR,
		PaymentRun_PayableLeave = PaymentRun,
		// Namen, unter denen die Rechnungsmaske und die Rechnungslisten (015) die Werte verwenden (Bar-, Bank- und Kreditkartenzahlungen der Rechnungsbuchungen)
		Outgoing = Manual,
		BankSettlement = PaymentRun,
		CreditCard = ESR,
	}
}
