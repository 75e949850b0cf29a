namespace PelvaTor.Controls
{
	/// <summary>
	/// Wert einer Rechnungszeile der Zahlung, den ToPayControl geändert meldet (Updated): Text, Skonto, Zahlbetrag,
	/// Abschreibung, Differenz, Gebühr, Kurs; None für keine Änderung.
	/// </summary>
	public enum TzPaymentInvoicePropertyType
	{
		None,
		Text,
		Discount,
		ToPay,
		WriteOff,
		Difference,
		Fee,
		ExchangeRate
	}
}
