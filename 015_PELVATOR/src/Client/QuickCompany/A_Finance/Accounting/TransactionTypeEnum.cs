using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Art des Belegs, den die Rückbuchungen (TzFormBackPostingsCF) schreiben (Wert von transactionTypeFID).
	/// </summary>
	public enum TransactionTypeEnum
	{
		/// <summary>Rückbuchung: ein Beleg mit mehreren Buchungszeilen (Sammelbuchung).</summary>
		Transaction = TzTransactionType.Compound,
	}
}
