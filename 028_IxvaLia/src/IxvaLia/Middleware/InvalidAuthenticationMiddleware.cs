/*
 * Lets inner components answer with a status other than 400 and a plain JSON message. The
 * downstream response is written into a memory buffer. If it ends as 400 with an X-Challenge
 * header, the header's first value becomes the status code and its second becomes the message, and
 * the buffered body is discarded. Otherwise the buffer is copied unchanged to the real body.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using Microsoft.Owin;
using System.Text;
using Newtonsoft.Json;
using IxvaLia.ResponseModels;
using System.Threading.Tasks;
using System.IO;

namespace IxvaLia.Middleware {
    class InvalidAuthenticationMiddleware : OwinMiddleware {
        public InvalidAuthenticationMiddleware (OwinMiddleware next) : base (next) { }

        public override async Task Invoke (IOwinContext context) {
            using (var buffer = new MemoryStream()) {
                var body = context.Response.Body;

                context.Response.Body = buffer;

                try {
                    await Next.Invoke (context);
                } finally {
                    // The real stream is restored first, so both branches below write to the
                    // client rather than to the buffer.
                    context.Response.Body = body;
                }

                if (context.Response.StatusCode == (int)System.Net.HttpStatusCode.BadRequest && context.Response.Headers.ContainsKey ("X-Challenge")) {
                    var authResponse = context.Response.Headers.GetValues ("X-Challenge");
                    context.Response.StatusCode = System.Convert.ToInt32 (authResponse[0]);
                    context.Response.Headers.Remove ("X-Challenge");

                    var content = JsonConvert.SerializeObject (new { Message = (string)authResponse[1] });
                    context.Response.ContentLength = Encoding.UTF8.GetByteCount (content);
                    await context.Response.WriteAsync (content);
                    return;
                } else {
                    buffer.Seek (0, SeekOrigin.Begin);
                    await buffer.CopyToAsync (body);
                }
            }
        }
    }
}
