namespace IxtaVik
{
	/// <summary>
	/// Ablage einer Einstellung: systemweit (SYS) oder pro Benutzer (USER).
	/// </summary>
	public enum SettingsKind
	{
		SYS,
		USER
	}
}
