using System.IO;
using System.Net;
using System.Text;
using IxtaVik.Ftp.Http;
using Obbenix.Tests.Server;
using Xunit;

namespace Obbenix.Tests.Ftp
{
    /// <summary>HTTP download (IxtaVik.Ftp.Http.HttpClient) against an HttpListener on 127.0.0.1.</summary>
    public class HttpClientTests
    {
        [Fact]
        public void ResumeRewritesTheFileWhenTheServerSendsItWhole()
        {
            string url = "http://127.0.0.1:" + TzServerFixture.FreePort() + "/";
            string local = Path.GetTempFileName();
            File.WriteAllText(local, "<Document>");
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                listener.GetContextAsync().ContinueWith(t =>
                {
                    // der Server übergeht den Range-Kopf und schickt die ganze Datei
                    byte[] whole = Encoding.ASCII.GetBytes("<Document>camt.054</Document>");
                    t.Result.Response.OutputStream.Write(whole, 0, whole.Length);
                    t.Result.Response.Close();
                });
                var http = new HttpClient();
                http.Resume();
                http.Get(local, url + "camt054.xml");
            }
            Assert.Equal("<Document>camt.054</Document>", File.ReadAllText(local));
            File.Delete(local);
        }
    }
}
