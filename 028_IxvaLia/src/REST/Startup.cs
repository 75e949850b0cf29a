using System;
using System.Web.Http;
using Microsoft.Owin;
using Microsoft.Owin.Security.OAuth;
using Owin;
using IxvaLia.Middleware;

namespace IxvaLia
{
    /// <summary>
    /// Kette des REST-Servers: Protokoll und SPA-Rückfall (404), Antwort auf abgelehnte Anmeldung (X-Challenge),
    /// Anmeldung (POST /token mit grant_type=password, dann Authorization: Bearer),
    /// mit HOSTWEBAPP das Firmenlogo, dann Web API (DradaVelException als Antwort mit ihrem Status) mit den Routen der Controller-Attribute (auch die der Basisklassen).
    /// </summary>
    public class Startup
    {
        public void Configuration(IAppBuilder app)
        {
            var config = new HttpConfiguration();
            config.MapHttpAttributeRoutes(new CustomDirectRouteProvider());
            config.Filters.Add(new DradaVelExceptionFilter());

            app.Use<LogAndHandle404Middleware>();
            app.Use<InvalidAuthenticationMiddleware>();
            app.UseOAuthAuthorizationServer(new OAuthAuthorizationServerOptions
            {
                TokenEndpointPath = new PathString("/token"),
                AccessTokenExpireTimeSpan = TimeSpan.FromMilliseconds(GlobalSettings.TokenExpirationMilliSeconds),
                AllowInsecureHttp = true,
                Provider = new PellaRexOAuthProvider(),
            });
            app.UseOAuthBearerAuthentication(new OAuthBearerAuthenticationOptions());
            if (GlobalSettings.HostWebApp)
                app.Use<FileReplacementMiddleware>();
            app.UseWebApi(config);
        }
    }
}
