// Stand-in für Katanas Microsoft.Owin.Security.OAuth (nicht bezogen): der Token-Endpunkt des Autorisierungsservers
// (grant_type=password: der Provider prüft Benutzer und Passwort und gibt die Identität mit ihren Claims) und die
// Bearer-Anmeldung (Authorization: Bearer <token> setzt den Benutzer der Anfrage). Nur die Glieder, die IxvaLias
// Startup ruft. Katana verschlüsselt das Ticket in den Token; hier steht das Ticket im Speicher des Prozesses und der
// Token ist eine Zufallszahl, die es findet (beide Middlewares laufen im selben Prozess).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Owin;
using Microsoft.Owin.Security.OAuth;
using Newtonsoft.Json;

namespace Owin
{
    public static class OAuthAppBuilderExtensions
    {
        /// <summary>
        /// Token-Endpunkt: POST an options.TokenEndpointPath mit grant_type=password, username, password (client_id)
        /// </summary>
        public static IAppBuilder UseOAuthAuthorizationServer(this IAppBuilder app, OAuthAuthorizationServerOptions options)
        {
            return app.Use(typeof(OAuthAuthorizationServerMiddleware), options);
        }

        /// <summary>
        /// Anmeldung einer Anfrage mit dem Token des Token-Endpunkts
        /// </summary>
        public static IAppBuilder UseOAuthBearerAuthentication(this IAppBuilder app, OAuthBearerAuthenticationOptions options)
        {
            return app.Use(typeof(OAuthBearerAuthenticationMiddleware), options);
        }
    }
}

namespace Microsoft.Owin.Security.OAuth
{
    public class OAuthAuthorizationServerOptions
    {
        public PathString TokenEndpointPath { get; set; }
        public TimeSpan AccessTokenExpireTimeSpan { get; set; } = TimeSpan.FromMinutes(20);
        public bool AllowInsecureHttp { get; set; }
        public OAuthAuthorizationServerProvider Provider { get; set; }
        public string AuthenticationType { get; set; } = OAuthDefaults.AuthenticationType;
    }

    public class OAuthBearerAuthenticationOptions
    {
    }

    public static class OAuthDefaults
    {
        public const string AuthenticationType = "Bearer";
    }

    /// <summary>
    /// Prüfungen des Token-Endpunkts, vom Programm überschrieben
    /// </summary>
    public class OAuthAuthorizationServerProvider
    {
        public virtual Task ValidateClientAuthentication(OAuthValidateClientAuthenticationContext context)
        {
            return Task.FromResult(0);
        }

        public virtual Task GrantResourceOwnerCredentials(OAuthGrantResourceOwnerCredentialsContext context)
        {
            context.SetError("unsupported_grant_type");
            return Task.FromResult(0);
        }
    }

    public abstract class BaseValidatingContext
    {
        protected BaseValidatingContext(IOwinContext context, OAuthAuthorizationServerOptions options)
        {
            OwinContext = context;
            Options = options;
        }

        public IOwinContext OwinContext { get; }
        public OAuthAuthorizationServerOptions Options { get; }
        public bool IsValidated { get; private set; }
        public bool HasError { get { return Error != null; } }
        public string Error { get; private set; }
        public string ErrorDescription { get; private set; }

        public bool Validated()
        {
            IsValidated = true;
            Error = null;
            return true;
        }

        public void SetError(string error, string errorDescription = null)
        {
            IsValidated = false;
            Error = error;
            ErrorDescription = errorDescription;
        }
    }

    public class OAuthValidateClientAuthenticationContext : BaseValidatingContext
    {
        private readonly System.Collections.Specialized.NameValueCollection _form;

        internal OAuthValidateClientAuthenticationContext(IOwinContext context, OAuthAuthorizationServerOptions options, System.Collections.Specialized.NameValueCollection form)
            : base(context, options)
        {
            _form = form;
            ClientId = form["client_id"];
        }

        public string ClientId { get; private set; }

        /// <summary>
        /// client_id und client_secret aus dem Formular
        /// </summary>
        public bool TryGetFormCredentials(out string clientId, out string clientSecret)
        {
            clientId = _form["client_id"];
            clientSecret = _form["client_secret"];
            return clientId != null;
        }
    }

    public class OAuthGrantResourceOwnerCredentialsContext : BaseValidatingContext
    {
        internal OAuthGrantResourceOwnerCredentialsContext(IOwinContext context, OAuthAuthorizationServerOptions options, string clientId, string userName, string password)
            : base(context, options)
        {
            ClientId = clientId;
            UserName = userName;
            Password = password;
        }

        public string ClientId { get; }
        public string UserName { get; }
        public string Password { get; }
        public ClaimsIdentity Identity { get; private set; }

        public bool Validated(ClaimsIdentity identity)
        {
            Identity = identity;
            return identity != null && Validated();
        }
    }

    /// <summary>
    /// Ausgegebene Tokens mit ihrer Identität und ihrem Ablauf
    /// </summary>
    internal static class AccessTokenStore
    {
        private static readonly ConcurrentDictionary<string, Tuple<ClaimsIdentity, DateTime>> tickets = new ConcurrentDictionary<string, Tuple<ClaimsIdentity, DateTime>>();

        internal static string Issue(ClaimsIdentity identity, TimeSpan lifetime)
        {
            var bytes = new byte[32];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(bytes);
            string token = Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            tickets[token] = Tuple.Create(identity, DateTime.UtcNow + lifetime);
            return token;
        }

        internal static ClaimsIdentity Find(string token)
        {
            Tuple<ClaimsIdentity, DateTime> ticket;
            if (token == null || !tickets.TryGetValue(token, out ticket))
                return null;
            if (ticket.Item2 < DateTime.UtcNow)
            {
                tickets.TryRemove(token, out ticket);
                return null;
            }
            return ticket.Item1;
        }
    }

    internal class OAuthAuthorizationServerMiddleware : OwinMiddleware
    {
        private readonly OAuthAuthorizationServerOptions _options;

        public OAuthAuthorizationServerMiddleware(OwinMiddleware next, OAuthAuthorizationServerOptions options) : base(next)
        {
            _options = options;
        }

        public override async Task Invoke(IOwinContext context)
        {
            var request = (OwinRequest)context.Request;
            if (!string.Equals(request.Path.Value, _options.TokenEndpointPath.Value, StringComparison.OrdinalIgnoreCase))
            {
                await Next.Invoke(context).ConfigureAwait(false);
                return;
            }
            if (!string.Equals(request.Method, "POST", StringComparison.OrdinalIgnoreCase))
            {
                context.Response.StatusCode = 405;
                return;
            }
            if (!_options.AllowInsecureHttp && request.Uri.Scheme != Uri.UriSchemeHttps)
            {
                context.Response.StatusCode = 404;
                return;
            }

            string body;
            using (var reader = new StreamReader(request.Body, Encoding.UTF8))
                body = await reader.ReadToEndAsync().ConfigureAwait(false);
            var form = ParseForm(body);

            var provider = _options.Provider ?? new OAuthAuthorizationServerProvider();
            var clientContext = new OAuthValidateClientAuthenticationContext(context, _options, form);
            await provider.ValidateClientAuthentication(clientContext).ConfigureAwait(false);
            if (!clientContext.IsValidated)
            {
                await WriteError(context, clientContext.Error ?? "invalid_client", clientContext.ErrorDescription).ConfigureAwait(false);
                return;
            }
            if (form["grant_type"] != "password")
            {
                await WriteError(context, "unsupported_grant_type", null).ConfigureAwait(false);
                return;
            }

            var grantContext = new OAuthGrantResourceOwnerCredentialsContext(context, _options, clientContext.ClientId, form["username"], form["password"]);
            await provider.GrantResourceOwnerCredentials(grantContext).ConfigureAwait(false);
            if (!grantContext.IsValidated || grantContext.Identity == null)
            {
                await WriteError(context, grantContext.Error ?? "invalid_grant", grantContext.ErrorDescription).ConfigureAwait(false);
                return;
            }

            string token = AccessTokenStore.Issue(grantContext.Identity, _options.AccessTokenExpireTimeSpan);
            context.Response.StatusCode = 200;
            context.Response.ContentType = "application/json;charset=UTF-8";
            context.Response.Headers["Cache-Control"] = new[] { "no-cache" };
            await context.Response.WriteAsync(JsonConvert.SerializeObject(new
            {
                access_token = token,
                token_type = "bearer",
                expires_in = (long)_options.AccessTokenExpireTimeSpan.TotalSeconds,
            })).ConfigureAwait(false);
        }

        /// <summary>
        /// application/x-www-form-urlencoded
        /// </summary>
        private static System.Collections.Specialized.NameValueCollection ParseForm(string body)
        {
            var form = new System.Collections.Specialized.NameValueCollection();
            foreach (string pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? string.Empty : pair.Substring(eq + 1);
                form.Add(System.Net.WebUtility.UrlDecode(key), System.Net.WebUtility.UrlDecode(value));
            }
            return form;
        }

        private static Task WriteError(IOwinContext context, string error, string description)
        {
            context.Response.StatusCode = 400;
            context.Response.ContentType = "application/json;charset=UTF-8";
            return context.Response.WriteAsync(description == null
                ? JsonConvert.SerializeObject(new { error })
                : JsonConvert.SerializeObject(new { error, error_description = description }));
        }
    }

    internal class OAuthBearerAuthenticationMiddleware : OwinMiddleware
    {
        public OAuthBearerAuthenticationMiddleware(OwinMiddleware next, OAuthBearerAuthenticationOptions options) : base(next)
        {
        }

        public override Task Invoke(IOwinContext context)
        {
            var request = (OwinRequest)context.Request;
            var values = request.Headers.GetValues("Authorization");
            string header = values == null ? null : values.FirstOrDefault();
            if (header != null && header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                var identity = AccessTokenStore.Find(header.Substring(7).Trim());
                if (identity != null)
                    request.User = new ClaimsPrincipal(identity);
            }
            return Next.Invoke(context);
        }
    }
}
