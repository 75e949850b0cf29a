/*
 * Logs each request's start and finish, and for 404s outside /api/ serves a front-end fallback
 * page instead. The response is buffered so the body can be replaced, logged on any non-200
 * status, and then copied to the real stream. Cancellation is logged and the buffered response is
 * still sent. Other exceptions are logged with their stack trace and rethrown.
 */
using System.IO;
using System.Threading.Tasks;
using Microsoft.Owin;
using IxvaLia.Middleware.SpaFallback;

namespace IxvaLia.Middleware {

	class LogAndHandle404Middleware : OwinMiddleware {
		/// <summary>
		/// This field is static, so one instance serves all requests, and it is created on the
		/// first fallback.
		/// </summary>
		static FallbackPathProvider _fallbackPathProvider;

		public LogAndHandle404Middleware (OwinMiddleware next) : base (next) { }

		public override async Task Invoke (IOwinContext context) {
			using (var buffer = new MemoryStream()) {
				var responseBodySteam = context.Response.Body;
				context.Response.Body = buffer;

				string url = "unknown url";
				if (context != null && context.Request != null && context.Request.Uri != null) {
					url = context.Request.Uri.ToString ();
				}
				string clientIp = "unknown ip";
				if (context != null && context.Request != null && context.Request.RemoteIpAddress != null) {
					clientIp = context.Request.RemoteIpAddress.ToString ();
				}

				try {
					Logger.LogInfo ("Start: " + url + " from " + clientIp);
					await Next.Invoke (context);

					if (GlobalSettings.HostWebApp && context.Response.StatusCode == 404 && !context.Request.Uri.AbsoluteUri.Contains ("/api/")) {
						// reload fallback file from FS every time, because front-end could be updated without web server restart
						if (_fallbackPathProvider == null) {
							_fallbackPathProvider = new FallbackPathProvider (GlobalSettings.WebAppRoot, new DefaultFilesFinder (), new MatchPathToFileStrategy ());
						}
						var path = _fallbackPathProvider.GetFallbackPath (new RequestPath (context.Request.Path.Value));
						Logger.LogInfo ("redirect to " + path.Path.Value);
						context.Response.ContentType = "text/html";
						using (MemoryStream memStream = new MemoryStream())
						using (StreamWriter writer = new StreamWriter (memStream)) {
							// Response.Body is still the buffer here, so the page goes into the
							// buffer and reaches the client in the final copy below.
							writer.Write (path.Content);
							writer.Flush ();
							memStream.Position = 0;
							memStream.CopyTo (context.Response.Body);
							context.Response.StatusCode = 200;
						}
					}
					Logger.LogInfo ($"Finish {url} from {clientIp}: Result {context.Response.StatusCode}");
					if (context.Response.StatusCode != 200) {
						// The buffer must be rewound before it can be read. The reader leaves the
						// position at the end, which is why there is a second rewind before the
						// copy.
						buffer.Seek (0, System.IO.SeekOrigin.Begin);
						Logger.LogError ("Response body: " + await new StreamReader (buffer).ReadToEndAsync());
					}
				} catch (System.OperationCanceledException) {
					Logger.LogInfo ("Canceled: " + url);
				} catch (System.Exception ex) {
					Logger.LogError ("Url:" + url + "\nException: " + ex.Message + "\n" + ex.StackTrace);
					throw ex;
				}
				context.Response.Body = responseBodySteam;
				buffer.Seek (0, System.IO.SeekOrigin.Begin);
				await buffer.CopyToAsync (responseBodySteam);
			}
		}
	}
}
