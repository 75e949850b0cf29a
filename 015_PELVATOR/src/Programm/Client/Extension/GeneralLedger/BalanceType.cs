using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Art einer Buchung zum Saldo (TzPostingFilter.BalanceType, die Art der Buchung): gewöhnliche Buchung oder
	/// Eröffnungsbuchung (Saldovortrag), die TzFormValuationFCAccounts grau zeigt. Die Eröffnungsbuchung ist eine Art
	/// nach denen von TzPostingType; Bewertungsbuchungen haben sie nie.
	/// </summary>
	public enum BalanceType
	{
		/// <summary>Gewöhnliche Buchung.</summary>
		None = (int)TzPostingType.None,
		/// <summary>Eröffnungsbuchung (Saldovortrag aus dem Vorjahr).</summary>
		OpeningTransaction = (int)TzPostingType.SubPosting + 1,
	}
}
