namespace PelvaTor
{
	/// <summary>
	/// Wohin ein gezogener Eintrag im Baum fällt, bezogen auf den Eintrag unter der Maus: davor, hinein, dahinter.
	/// </summary>
	public enum TreeItemPosition
	{
		None = 0,
		Before,
		Middle,
		Behind,

		// Namen der Bäume: Kontenplan (TzCOATreeView) und Konsolidierung (CCTreeView)
		No = None,
		Above = Before,
		Center = Middle,
		Below = Behind
	}
}
