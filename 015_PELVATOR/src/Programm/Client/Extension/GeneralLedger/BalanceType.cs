namespace PelvaTor
{
	/// <summary>
	/// Art einer Buchung zum Saldo (Feld TzPostingFilter.BalanceType der Buchungen der Fremdwährungsbewertung):
	/// gewöhnliche Buchung oder Eröffnungsbuchung (Saldovortrag), die TzFormValuationFCAccounts grau zeigt.
	/// </summary>
	public enum BalanceType
	{
		/// <summary>Gewöhnliche Buchung.</summary>
		None = 0,
		/// <summary>Eröffnungsbuchung (Saldovortrag aus dem Vorjahr).</summary>
		OpeningTransaction = 1,
	}
}
