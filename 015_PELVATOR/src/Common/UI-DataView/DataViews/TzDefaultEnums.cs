using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Spalte der Mandanten-Vorgaben (Tabelle IsDefault), die eine Stammdaten-Liste als Vorgabe setzt
	/// (CMD Vorgabe setzen: defTable 47 = IsDefault, defEnum = diese Spalte, defValue = Schlüssel der Zeile).
	/// </summary>
	public enum TzColumnEnum
	{
		/// <summary>Vorgabe-Land des Mandanten (Länder-Liste)</summary>
		ceIsDefault = TzIsDefaultFilter.defCountryFID,
	}

	/// <summary>
	/// Spalte des Geschäftsjahres, die die Nummernkreis-Liste als Vorgabe setzt (defTable FiscalYear, defValue =
	/// Nummernkreis).
	/// </summary>
	public enum TzNumRangeDefaultEnum
	{
		/// <summary>Vorgabe-Nummernkreis der Buchungen des Geschäftsjahres</summary>
		Posting = TzFiscalYearFilter.defDocumentNumberFID,
	}
}
