// Stand-in für OWIN/Katana (Owin, Microsoft.Owin, Microsoft.Owin.Hosting, Microsoft.AspNet.WebApi.Owin), die hier
// nicht bezogen werden können. Nur was IxvaLia (028) aufruft: IAppBuilder mit Use<T>() und UseWebApi(config),
// OwinMiddleware/IOwinContext für die Middleware von IxvaLia und WebApp.Start<TStartup>(url).
// WebApp.Start hört mit einem HttpListener auf der Adresse und reicht jede Anfrage durch die Middleware-Kette an
// Web API (System.Web.Http.HttpServer) weiter.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using Microsoft.Owin;

namespace Owin
{
    /// <summary>
    /// Baut die Kette der Middleware einer Anwendung (Startup.Configuration).
    /// </summary>
    public interface IAppBuilder
    {
        IDictionary<string, object> Properties { get; }

        /// <summary>
        /// Hängt eine Middleware an: einen Typ, der von <see cref="OwinMiddleware"/> erbt (Konstruktor: next, args...).
        /// </summary>
        IAppBuilder Use(object middleware, params object[] args);
    }

    public static class AppBuilderUseExtensions
    {
        public static IAppBuilder Use<T>(this IAppBuilder app, params object[] args)
        {
            return app.Use(typeof(T), args);
        }
    }

    public static class WebApiAppBuilderExtensions
    {
        /// <summary>
        /// Web API als Ende der Kette: jede Anfrage geht an einen <see cref="HttpServer"/> mit dieser Konfiguration.
        /// </summary>
        public static IAppBuilder UseWebApi(this IAppBuilder app, HttpConfiguration configuration)
        {
            return app.Use(typeof(Microsoft.Owin.Hosting.WebApiMiddleware), new HttpServer(configuration));
        }
    }
}

namespace Microsoft.Owin.Hosting
{
    using System.Net;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;
    using global::Owin;

    /// <summary>
    /// Startet eine Anwendung: Startup.Configuration(IAppBuilder) baut die Kette, ein HttpListener nimmt die Anfragen an.
    /// </summary>
    public static class WebApp
    {
        public static IDisposable Start<TStartup>(string url)
        {
            var builder = new AppBuilder();
            object startup = Activator.CreateInstance(typeof(TStartup));
            var configuration = typeof(TStartup).GetMethod("Configuration", new[] { typeof(IAppBuilder) });
            if (configuration == null)
                throw new MissingMethodException(typeof(TStartup).FullName, "Configuration");
            configuration.Invoke(startup, new object[] { builder });

            return new ListenerHost(url, builder.Build());
        }
    }

    internal class AppBuilder : IAppBuilder
    {
        private readonly List<Tuple<Type, object[]>> _middleware = new List<Tuple<Type, object[]>>();

        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        public IAppBuilder Use(object middleware, params object[] args)
        {
            var type = middleware as Type;
            if (type == null || !typeof(OwinMiddleware).IsAssignableFrom(type))
                throw new ArgumentException("Only OwinMiddleware types are supported", nameof(middleware));
            _middleware.Add(Tuple.Create(type, args ?? new object[0]));
            return this;
        }

        /// <summary>
        /// Baut die Kette von hinten: die letzte Middleware erhält als Nachfolger eine, die 404 antwortet.
        /// </summary>
        internal OwinMiddleware Build()
        {
            OwinMiddleware next = new NotFoundMiddleware();
            for (int i = _middleware.Count - 1; i >= 0; i--)
            {
                var args = new object[] { next }.Concat(_middleware[i].Item2).ToArray();
                next = (OwinMiddleware)Activator.CreateInstance(_middleware[i].Item1,
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic,
                    null, args, null);
            }
            return next;
        }
    }

    internal class NotFoundMiddleware : OwinMiddleware
    {
        public NotFoundMiddleware() : base(null) { }

        public override Task Invoke(IOwinContext context)
        {
            context.Response.StatusCode = 404;
            return Task.FromResult(0);
        }
    }

    /// <summary>
    /// Ende der Kette: setzt die Anfrage in eine HttpRequestMessage um, lässt Web API sie beantworten und schreibt
    /// die Antwort zurück.
    /// </summary>
    internal class WebApiMiddleware : OwinMiddleware
    {
        private readonly HttpMessageInvoker _invoker;

        private readonly HttpConfiguration _configuration;

        public WebApiMiddleware(OwinMiddleware next, HttpServer server) : base(next)
        {
            _invoker = new HttpMessageInvoker(server, false);
            _configuration = server.Configuration;
        }

        public override async Task Invoke(IOwinContext context)
        {
            var owinRequest = (OwinRequest)context.Request;
            using (var request = new HttpRequestMessage(new HttpMethod(owinRequest.Method), owinRequest.Uri))
            {
                if (owinRequest.HasBody)
                    request.Content = new StreamContent(owinRequest.Body);
                foreach (var header in owinRequest.Headers)
                {
                    if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null)
                        request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                if (owinRequest.User != null)
                {
                    // wie Katanas Adapter: der Benutzer der Anmeldung im Kontext der Anfrage (HttpServer legt sonst einen ohne Benutzer an)
                    request.SetRequestContext(new System.Web.Http.Controllers.HttpRequestContext
                    {
                        Configuration = _configuration,
                        Principal = owinRequest.User,
                        Url = new System.Web.Http.Routing.UrlHelper(request),
                        VirtualPathRoot = "/",
                        IsLocal = owinRequest.RemoteIpAddress == "127.0.0.1" || owinRequest.RemoteIpAddress == "::1",
                    });
                }

                using (var response = await _invoker.SendAsync(request, CancellationToken.None).ConfigureAwait(false))
                {
                    // keine Route gefunden ("weiches" 404 wie beim Katana-Adapter): die nächste Middleware antwortet
                    object noRoute;
                    if (response.StatusCode == HttpStatusCode.NotFound && request.Properties.TryGetValue("MS_NoRouteMatched", out noRoute) && noRoute is bool && (bool)noRoute)
                    {
                        await Next.Invoke(context).ConfigureAwait(false);
                        return;
                    }
                    context.Response.StatusCode = (int)response.StatusCode;
                    foreach (var header in response.Headers)
                        context.Response.Headers[header.Key] = header.Value.ToArray();
                    if (response.Content != null)
                    {
                        foreach (var header in response.Content.Headers)
                        {
                            if (header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                                context.Response.ContentType = string.Join(", ", header.Value);
                            else if (!header.Key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                                context.Response.Headers[header.Key] = header.Value.ToArray();
                        }
                        await response.Content.CopyToAsync(context.Response.Body).ConfigureAwait(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hört mit einem HttpListener und gibt jede Anfrage in die Kette.
    /// </summary>
    internal class ListenerHost : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly OwinMiddleware _pipeline;

        public ListenerHost(string url, OwinMiddleware pipeline)
        {
            _pipeline = pipeline;
            _listener.Prefixes.Add(url.EndsWith("/") ? url : url + "/");
            _listener.Start();
            Task.Run(() => AcceptLoop());
        }

        private async Task AcceptLoop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext listenerContext;
                try
                {
                    listenerContext = await _listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    continue;
                }
                var _ = Task.Run(() => Process(listenerContext));
            }
        }

        private async Task Process(HttpListenerContext listenerContext)
        {
            var context = new OwinContext(listenerContext);
            try
            {
                await _pipeline.Invoke(context).ConfigureAwait(false);
            }
            catch (Exception)
            {
                context.Response.StatusCode = 500;
            }
            context.Complete();
        }

        public void Dispose()
        {
            if (_listener.IsListening)
                _listener.Stop();
            _listener.Close();
        }
    }
}

namespace Microsoft.Owin
{
    using System.IO;
    using System.Net;
    using System.Security.Principal;
    using System.Text;
    using System.Threading.Tasks;

    /// <summary>
    /// Glied der Kette: erhält den Nachfolger im Konstruktor und ruft ihn in Invoke.
    /// </summary>
    public abstract class OwinMiddleware
    {
        protected OwinMiddleware(OwinMiddleware next)
        {
            Next = next;
        }

        protected OwinMiddleware Next { get; set; }

        public abstract Task Invoke(IOwinContext context);
    }

    public interface IOwinContext
    {
        IOwinRequest Request { get; }
        IOwinResponse Response { get; }
    }

    public interface IOwinRequest
    {
        Uri Uri { get; }
        string RemoteIpAddress { get; }
        PathString Path { get; }
    }

    public interface IOwinResponse
    {
        Stream Body { get; set; }
        int StatusCode { get; set; }
        string ContentType { get; set; }
        long? ContentLength { get; set; }
        IHeaderDictionary Headers { get; }
        Task WriteAsync(string text);
    }

    public interface IHeaderDictionary : IDictionary<string, string[]>
    {
        IList<string> GetValues(string key);
    }

    public struct PathString
    {
        public PathString(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public override string ToString()
        {
            return Value;
        }
    }

    internal class HeaderDictionary : Dictionary<string, string[]>, IHeaderDictionary
    {
        public HeaderDictionary() : base(StringComparer.OrdinalIgnoreCase) { }

        public IList<string> GetValues(string key)
        {
            string[] values;
            return TryGetValue(key, out values) ? values.ToList() : null;
        }
    }

    internal class OwinContext : IOwinContext
    {
        private readonly HttpListenerContext _context;

        public OwinContext(HttpListenerContext context)
        {
            _context = context;
            Request = new OwinRequest(context.Request, context.User);
            Response = new OwinResponse();
        }

        public IOwinRequest Request { get; }
        public IOwinResponse Response { get; }

        /// <summary>
        /// Schreibt die gepufferte Antwort an den Client (Status und Köpfe vor dem Inhalt).
        /// </summary>
        internal void Complete()
        {
            var response = (OwinResponse)Response;
            var listenerResponse = _context.Response;
            try
            {
                listenerResponse.StatusCode = response.StatusCode;
                foreach (var header in response.Headers)
                    listenerResponse.Headers[header.Key] = string.Join(", ", header.Value);
                if (response.ContentType != null)
                    listenerResponse.ContentType = response.ContentType;
                byte[] content = response.Buffer.ToArray();
                listenerResponse.ContentLength64 = content.Length;
                listenerResponse.OutputStream.Write(content, 0, content.Length);
            }
            catch (Exception)
            {
            }
            finally
            {
                try { listenerResponse.Close(); } catch (Exception) { }
            }
        }
    }

    internal class OwinRequest : IOwinRequest
    {
        private readonly HttpListenerRequest _request;

        public OwinRequest(HttpListenerRequest request, IPrincipal user)
        {
            _request = request;
            User = user;
            Headers = new HeaderDictionary();
            foreach (string key in request.Headers.AllKeys)
                Headers[key] = request.Headers.GetValues(key);
        }

        public Uri Uri { get { return _request.Url; } }
        public string RemoteIpAddress { get { return _request.RemoteEndPoint != null ? _request.RemoteEndPoint.Address.ToString() : null; } }
        public PathString Path { get { return new PathString(_request.Url.AbsolutePath); } }
        internal string Method { get { return _request.HttpMethod; } }
        internal bool HasBody { get { return _request.HasEntityBody; } }
        internal Stream Body { get { return _request.InputStream; } }
        internal IHeaderDictionary Headers { get; }
        internal IPrincipal User { get; set; }
    }

    internal class OwinResponse : IOwinResponse
    {
        internal readonly MemoryStream Buffer = new MemoryStream();

        public OwinResponse()
        {
            Body = Buffer;
            StatusCode = 200;
            Headers = new HeaderDictionary();
        }

        public Stream Body { get; set; }
        public int StatusCode { get; set; }
        public string ContentType { get; set; }
        public long? ContentLength { get; set; }
        public IHeaderDictionary Headers { get; }

        public Task WriteAsync(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            return Body.WriteAsync(bytes, 0, bytes.Length);
        }
    }
}
