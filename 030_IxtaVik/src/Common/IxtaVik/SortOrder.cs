namespace IxtaVik
{
	/// <summary>
	/// Sortierrichtung einer ORDER BY-Spalte (TzOrderItem).
	/// </summary>
	public enum SortOrder
	{
		Ascending = 0,
		Descending = 1,
		// Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
		Asc = Ascending,
		soAscending = Ascending,
		tsAscendent = Ascending,
		DESC = Descending,
		Desc = Descending,
		DESCENDING = Descending,
		tsDescendent = Descending,
	}
}
