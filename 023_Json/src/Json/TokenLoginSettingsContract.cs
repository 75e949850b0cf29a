/*
 * Token login data without secret or scope: localized name and description, token type, redirect
 * and authorize URLs, audience, issuer and response type.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class TokenLoginSettingsContract
	{
		public string Id;
		public StringGlobalContract Name;
		public StringGlobalContract Description;
		public string TokenTypeEnum;
		public string LoginRedirectUrl;
		public string Audience;
		public string AllowedIssuer;
		public string AuthorizeURL;
		public string ResponseType;
	}
}
