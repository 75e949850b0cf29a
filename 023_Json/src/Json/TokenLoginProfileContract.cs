/*
 * Token login profile: allowed issuer, audience, client secret, redirect and well-known URLs,
 * response type, scope, the UPN attribute name, an enabled flag, and a localized name and
 * description.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class TokenLoginProfileContract
	{
		public string Id;
		public string AllowedIssuer;
		public string Audience;
		public string ClientSecret;
		public string LoginRedirectUrl;
		public StringGlobalContract Name;
		public StringGlobalContract Description;
		public bool Enabled;
		public string TokenTypeEnum;
		public string ResponseType;
		public string Scope;
		public string UPNAttributeName;
		public string WellKnownUrl;
	}
}
