/*
 * Provides two file proxies that reuse SharePointLegacyFilesProxy unchanged and differ only in
 * which credentials object their GetCredentials override builds from the same login settings.
 */
using System.Net;
using TelbeNix;
using IxtaVik;

namespace RenvaVex
{
    public class SharePointAppPasswordFilesProxy : SharePointLegacyFilesProxy
    {
        public SharePointAppPasswordFilesProxy(ISettings generalSettings, INetClient netClient)
            : base(generalSettings, netClient)
        {

        }

        protected override ICredentials GetCredentials(SharePointLoginSettings settings)
        {
            // SharePointOnlineCredentials takes only the login and a SecureString password, so
            // settings.Domain plays no part here.
            return new Microsoft.SharePoint.Client.SharePointOnlineCredentials(settings.Login, TzIxtaVikHelper.ToSecureString(settings.Password));
        }
    }

    public class SharePointOnPremiseFilesProxy : SharePointLegacyFilesProxy
    {
        public SharePointOnPremiseFilesProxy(ISettings generalSettings, INetClient netClient)
            : base(generalSettings, netClient)
        {

        }

        protected override ICredentials GetCredentials(SharePointLoginSettings settings)
        {
            // NetworkCredential also carries settings.Domain, unlike the online variant above.
            return new NetworkCredential(settings.Login, TzIxtaVikHelper.ToSecureString(settings.Password), settings.Domain);
        }
    }
}
