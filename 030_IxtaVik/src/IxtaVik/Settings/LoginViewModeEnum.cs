namespace IxtaVik
{
	/// <summary>
	/// Ansicht der Anmeldemaske: Benutzer und Passwort oder Client-Zertifikat (gespeichert in den Client-Einstellungen)
	/// </summary>
	public enum LoginViewModeEnum
	{
		/// <summary>Anmeldung mit Benutzer und Passwort</summary>
		Standard,
		/// <summary>Anmeldung mit einem Client-Zertifikat</summary>
		Certificate
	}
}
