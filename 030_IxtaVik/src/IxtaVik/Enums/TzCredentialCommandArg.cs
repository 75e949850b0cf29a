namespace IxtaVik
{
	/// <summary>
	/// Typical credential command line arguments
	/// </summary>
	public enum TzCredentialCommandArg
	{
		/// <summary>
		/// server
		/// </summary>
		[TzCommandLine(new string[] { "server", "srv" }, true)]
		server = 0,

		/// <summary>
		/// login
		/// </summary>
		[TzCommandLine(new string[] { "login", "log" }, true)]
		login = 1,

		/// <summary>
		/// pass
		/// </summary>
		[TzCommandLine(new string[] { "password", "pass" }, true)]
		pass = 2,

		/// <summary>
		/// sys login
		/// </summary>
		[TzCommandLine(new string[] { "syslogin", "syslog", "sl" }, true)]
		systemLogin = 3,

		/// <summary>
		/// work folder
		/// </summary>
		[TzCommandLine(new string[] { "folder", "path", "fld" }, true)]
		workFolder = 4,

		/// <summary>
		/// ssl
		/// </summary>
		[TzCommandLine(new string[] { "ssl" }, false)]
		ssl = 5,

		/// <summary>
		/// certThumbPrint
		/// </summary>
		[TzCommandLine(new string[] { "certThumbPrint", "sslCer" }, false)]
		certThumbPrint = 6,

		// Namen des XML-Assistenten (026 TzXMLWizardForm)
		certificate = ssl,
		dir = workFolder,
		system = systemLogin
	}
}
