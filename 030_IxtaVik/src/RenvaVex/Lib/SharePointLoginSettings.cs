/*
 * Holds SharePoint connection settings and decides whether they are complete for the chosen
 * authentication flow. AuthType is the central value: when never set, it is derived from
 * IsOnlineCredentials. Changing it clears the cached AccessToken, and OnGetIsCorrect checks
 * different fields for each flow. Scopes builds the token scope from the server address.
 */
using System;
using IxtaVik;
using TelbeNix;

namespace RenvaVex
{
	public class SharePointLoginSettings : BaseDMSGeneralSettings
	{
		public SharePointLoginSettings()
		{
            ListPageSize = 4000;
		}

		public string Server { get; set; }
		public string Login { get; set; }
		public string Domain { get; set; }
		public string Password { get; set; }
		private SharePointConnectionAuthType? _authType;
        //兼容旧版SharePoint设置
        public bool IsOnlineCredentials { get; set; }
		public SharePointConnectionAuthType? AuthType
        {
            get
            {
                // The getter never returns null: an unset value maps IsOnlineCredentials true to
                // AppPassword and false to OnPremise.
                return _authType ?? (IsOnlineCredentials ? SharePointConnectionAuthType.AppPassword : SharePointConnectionAuthType.OnPremise);
            }
			set
			{
				// Only a change from an earlier set value clears the token. The first assignment,
				// such as loading saved XML into a fresh instance, keeps a stored AccessToken.
				if ((_authType != null) && (_authType != value))
				{
					//切换Token的时候，将Token清空
					AccessToken = null;
				}
				_authType = value;
			}
        }
		public byte[] AccessToken { get; set; }
		public string ClientId { get; set; }
		public string ClientSecret { get; set; }
		public string TenantId { get; set; }
        public string CertificateThumbprint { get; set; }
        public Int32 ListPageSize { get; set; }
		public bool UseGraphApi { get { return false; } }
		public string[] Scopes
		{
			get
			{
				// UseGraphApi is fixed to false, so the scope comes only from Server's scheme and
				// host. Any site path is dropped before /.default is added, and an unparsable
				// Server gives just /.default.
				var url = (UseGraphApi ? "https://graph.microsoft.com" : GetHostName(this.Server));
				return new string[] { url + "/.default" };
			}
		}

		public string[] OriginalScopes
        {
            get
            {
                // Unlike Scopes, this keeps the whole Server path and only trims a trailing slash
                // before /.default.
                var scopes = new string[]
                {
                (UseGraphApi? "https://graph.microsoft.com" : Server.TrimEnd('/')) + "/.default"
                };

                return scopes;
            }
        }

        private string GetHostName(string url)
		{
			try
			{
				Uri u = new Uri(url);

				return u.Scheme + Uri.SchemeDelimiter + u.Host;
			}
			catch
			{
				return string.Empty;
			}
		}


		protected override DMSType OnGetDMSType()
		{
			return DMSType.SharePoint;
		}

		protected override bool OnGetIsCorrect()
		{
			//Server,clientId 不能为空
			if (string.IsNullOrWhiteSpace(this.Server))
				return false;

			if (this.AuthType != SharePointConnectionAuthType.AppPassword && this.AuthType != SharePointConnectionAuthType.OnPremise)
			{
				if (string.IsNullOrEmpty(this.ClientId) || string.IsNullOrEmpty(this.TenantId))
				{
					return false;
				}

				if (this.Scopes.Length == 0)
				{
					return false;
				}
			}

			// Each flow needs different fields: Login for AppPassword and OnPremise, Login and
			// Password for UserPasswordFlow, the thumbprint or secret for the certificate and
			// client-secret flows, and nothing more for device-code and interactive. Any other
			// value throws.
			switch (this.AuthType)
			{
				case SharePointConnectionAuthType.AppPassword:
					return !string.IsNullOrWhiteSpace(this.Login);
				case SharePointConnectionAuthType.OnPremise:
					return !string.IsNullOrWhiteSpace(this.Login);
				case SharePointConnectionAuthType.UserPasswordFlow:
					return (!string.IsNullOrWhiteSpace(this.Login)) && (!string.IsNullOrWhiteSpace(this.Password));
				case SharePointConnectionAuthType.DeviceCodeFlow:
					return true;
                case SharePointConnectionAuthType.CertificateFlow:
                    return (!string.IsNullOrWhiteSpace(this.CertificateThumbprint));
                case SharePointConnectionAuthType.ClientSecretFlow:
					return (!string.IsNullOrWhiteSpace(this.ClientSecret));
				case SharePointConnectionAuthType.InteractiveFlow:
					return true;
				default:
					throw new Exception("Unknown auth type");
			}
		}

		protected override string[] OnIgnoreCompareProperties()
		{
			return null;
		}

		protected override string OnGetInfoString()
		{
			return this.Server;
		}
	}
}
