namespace IxtaVik
{
	/// <summary>
	/// Sortierrichtung einer ORDER BY-Spalte (TzOrderItem).
	/// </summary>
	public enum SortOrder
	{
		Ascending = 0,
		Descending = 1
	}
}
