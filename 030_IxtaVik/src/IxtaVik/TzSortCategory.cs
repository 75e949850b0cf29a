namespace IxtaVik
{
	/// <summary>
	/// Gruppe, unter der ein lokalisierter Text in Auswahllisten einsortiert wird.
	/// </summary>
	public enum TzSortCategory
	{
		NoCategory = 0
	}
}
