using System.Web.Http;
using Owin;
using IxvaLia.Middleware;

namespace IxvaLia
{
    /// <summary>
    /// Kette des REST-Servers: Protokoll und SPA-Rückfall (404), Antwort auf abgelehnte Anmeldung (X-Challenge),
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
            if (GlobalSettings.HostWebApp)
                app.Use<FileReplacementMiddleware>();
            app.UseWebApi(config);
        }
    }
}
