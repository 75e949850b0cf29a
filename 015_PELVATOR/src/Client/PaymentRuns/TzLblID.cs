namespace PelvaTor
{
	/// <summary>
	/// Text-IDs der Beschriftungen der Seiten für Zahlungsläufe und ESR-Zahlungen (dieselben IDs wie die Einträge
	/// der Navigation in ModeActionEnum).
	/// </summary>
	public enum TzLblID
	{
		// ohne eigenen Text (die Beschriftung bleibt, wie die Seite sie setzt)
		Blank = 0,
		// Zahlungsläufe Debitoren / Kreditoren
		PaymentRuns = 46005,
		PayablesPaymentRuns = 58005,
		NotConfirmedPaymentRuns = 62101,
		All = 62102,
		NewPaymentRun = 52901,
		NewPayablesPaymentRun = 62001,
		// ESR-Zahlungen
		LastESRPayments = 53100,
		AllESRPayments = 53101,
		NewPaymentRunESR = 53001,
	}
}
