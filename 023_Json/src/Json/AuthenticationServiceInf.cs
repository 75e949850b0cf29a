namespace Com.Priterel.InfoShareService.Json
{
	using System.Reflection;

	public class AuthenticationServiceInf : ServiceBase
	{
		public AuthenticationServiceInf(string baseURL)
		{
			this.SetBaseURL(baseURL);
			this.interfaceName = "Authentication";
		}

		/// <summary>
		/// Meldet den Benutzer an.
		/// </summary>
		/// <returns>Ergebnis mit der ConnectionId.</returns>
		public LogonResultContract Logon(string tenantName, string userName, string passwordHashed, string clientId, int timeZoneOffsetMinutes)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("tenantName", tenantName);
			retval.AddParameter("userName", userName);
			retval.AddParameter("passwordHashed", passwordHashed);
			retval.AddParameter("clientId", clientId);
			retval.AddParameter("timeZoneOffsetMinutes", timeZoneOffsetMinutes);
			return CallServiceWithAnswer<LogonResultContract>(retval);
		}

		/// <summary>
		/// Meldet die Verbindung ab.
		/// </summary>
		public void Logoff(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			CallServiceRaw("Logoff", retval.GetJsonInput());
		}
	}
}
