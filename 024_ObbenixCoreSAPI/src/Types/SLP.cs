using System;

namespace IxtaVik
{
	/// <summary>
	/// Http Server Login Pass
	/// </summary>
	public class SLP
	{
		/// <summary>
		/// Plain data holder; every field defaults to null or false.
		/// </summary>
		public string server;
		public string login;
		public string passKey;
		public string certThumbprint;
		public Boolean useSSL;
		public Boolean isSysLogin;
	}
}
