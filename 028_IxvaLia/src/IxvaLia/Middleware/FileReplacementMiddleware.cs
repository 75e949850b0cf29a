/*
 * When GlobalSettings.HostWebApp is set, requests whose absolute URI contains the logo file name
 * get the file at LogoFilePath as a PNG. Every other request goes to the next middleware.
 */
using System.Threading.Tasks;
using Microsoft.Owin;

namespace IxvaLia.Middleware {
    class FileReplacementMiddleware : OwinMiddleware {
        public FileReplacementMiddleware (OwinMiddleware next) : base (next) { }

        public override async Task Invoke (IOwinContext context) {
			if (GlobalSettings.HostWebApp) {
				if (context.Request.Uri.AbsoluteUri.Contains (GlobalSettings.LogoFileName)) {
					Logger.LogInfo ("Logo file request: {0}", context.Request.Uri);
					using (var logoStream = FileManager.GetFileStream (GlobalSettings.LogoFilePath)) {
						context.Response.ContentType = "image/png";
						// For a logo request the pipeline ends here, because Next is not invoked.
						await logoStream.CopyToAsync (context.Response.Body);
					}
				} else {
					await Next.Invoke (context);
				}
			} else {
				await Next.Invoke (context);
			}
        }
    }
}
