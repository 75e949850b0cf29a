namespace PelvaTor
{
	#region TzDebitCreditForHome

	/// <summary>
	/// Soll/Haben einer Buchung in Leitwährung, wie ihn die MWST-Fehlbuchungen (TzFormVATWrongPostings) vergleichen:
	/// der Wert der Spalte isDebit der Buchung.
	/// </summary>
	public enum TzDebitCreditForHome
	{
		Credit = 0,
		Debit = 1,
	}

	#endregion

	#region TzVATBasedOn

	/// <summary>
	/// MWST-Code einer Buchung, wie ihn die MWST-Fehlbuchungen (TzFormVATWrongPostings) prüfen: NONE ist der leere
	/// Verweis vatFID (-1), die Buchung hat keine MWST.
	/// </summary>
	public enum TzVATBasedOn
	{
		NONE = -1,
	}

	#endregion
}
