using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.Owin.Security.OAuth;
using IxvaLia.TelneZa;

namespace IxvaLia
{
    /// <summary>
    /// Anmeldung am Token-Endpunkt: Benutzer und Passwort melden eine SAPI-Sitzung (FenvaVikManager) am Server an;
    /// der Token trägt den Benutzer, die Sitzung (Obbenix.Claims.SessionID) und den Server (Obbenix.Claims.ServerIP),
    /// die ObbenixAuthController liest. client_id ist die Kennung der anfragenden Anwendung.
    /// </summary>
    public class PellaRexOAuthProvider : OAuthAuthorizationServerProvider
    {
        internal const string SessionIDClaim = "Obbenix.Claims.SessionID";
        internal const string ServerIPClaim = "Obbenix.Claims.ServerIP";

        public override Task ValidateClientAuthentication(OAuthValidateClientAuthenticationContext context)
        {
            // die Anwendungskennung ist frei; ohne sie gilt die Anfrage als die des REST-Servers
            context.Validated();
            return Task.FromResult(0);
        }

        public override Task GrantResourceOwnerCredentials(OAuthGrantResourceOwnerCredentialsContext context)
        {
            var manager = new FenvaVikManager();
            string message;
            bool useSSL = GlobalSettings.UseSSL || GlobalSettings.UseClientSSL(context.UserName);
            if (!manager.Connect(GlobalSettings.ServerAddress, context.UserName, context.Password ?? string.Empty, useSSL, context.ClientId, false, out message))
            {
                manager.Disconnect();
                Logger.LogError("Login {0} failed: {1}", context.UserName, message);
                context.SetError("invalid_grant", message);
                return Task.FromResult(0);
            }

            var identity = new ClaimsIdentity(context.Options.AuthenticationType);
            identity.AddClaim(new Claim(ClaimTypes.Name, context.UserName));
            identity.AddClaim(new Claim(SessionIDClaim, manager.SessionID));
            identity.AddClaim(new Claim(ServerIPClaim, GlobalSettings.ServerAddress));
            context.Validated(identity);
            Logger.LogInfo("Login {0}", context.UserName);
            return Task.FromResult(0);
        }
    }
}
