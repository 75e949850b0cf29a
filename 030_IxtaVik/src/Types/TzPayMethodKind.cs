namespace IxtaVik
{
	/// <summary>
	/// Art einer Zahlungsverbindung (Spalte personRole der Tabelle PayMethod): die des Debitors oder die des Kreditors
	/// einer Partei (009 TzDebtorManager, TzCreditorManager)
	/// </summary>
	public enum TzPayMethodKind
	{
		TzDebitor = TzPersonRole.DebtorPerson,
		TzCreditor = TzPersonRole.CreditorPerson,
	}
}
