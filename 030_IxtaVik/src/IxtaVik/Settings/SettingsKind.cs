namespace IxtaVik
{
	/// <summary>
	/// Ablage einer Einstellung: systemweit (SYS) oder pro Benutzer (USER).
	/// </summary>
	public enum SettingsKind
	{
		SYS,
		USER,
		/// <summary>Server-Agent: System-Anmeldung, vom Benutzer umschaltbar</summary>
		ObbenixSrv,
		/// <summary>XML-Assistent: System- oder Benutzer-Anmeldung nach Wahl</summary>
		SUI,
		/// <summary>Anwendung eines Benutzers ausserhalb von Obbenix (Excel-Add-in): Anmeldung wie gespeichert</summary>
		APP,
		/// <summary>Client eines Servers mit Mandantenwahl bei der Anmeldung (Anmeldemaske der SAPI)</summary>
		Server,

		// Name der Aufrufer (DradaVel.TzFormLogin): die Art, deren Anmeldung der Benutzer auf System umschalten kann
		SysLogin = ObbenixSrv
	}
}
