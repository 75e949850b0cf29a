namespace PelvaTor
{
	/// <summary>
	/// Übersetzungs-IDs der Texte der Geldseite (TzMoneyNavPane): dieselben IDs, unter denen die Texte an den anderen
	/// Stellen des Programms übersetzt werden (Konto, Neue Buchung, Geldbuchungen, Buchung bearbeiten).
	/// </summary>
	public static class TzLocalizationID
	{
		/// <summary>"Account" (Budget-Export, TzBudgetNavPane)</summary>
		public const int ID_ACCOUNTS = 80300;
		/// <summary>"Period": ohne eigene Übersetzung (0: der Text der Maske bleibt)</summary>
		public const int ID_PERIOD = 0;
		/// <summary>"New Transaction" (TzErrorClasses)</summary>
		public const int ID_NEW_TRANSACTION = 150307;
		/// <summary>"Money Transactions" (Zugriffsbereich MONEY_TRANSACTION)</summary>
		public const int ID_MONEYTRANSACTIONS = 533754;
		/// <summary>"Edit Transaction" (Buchungsmasken)</summary>
		public const int ID_EDIT_TRANSACTION = 103315;
	}
}
