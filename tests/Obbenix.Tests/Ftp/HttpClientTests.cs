using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using IxtaVik.Ftp.Http;
using Xunit;

namespace Obbenix.Tests.Ftp
{
    /// <summary>HTTP download (IxtaVik.Ftp.Http.HttpClient) against an HttpListener on 127.0.0.1.</summary>
    public class HttpClientTests
    {
        [Fact]
        public void ResumeRewritesTheFileWhenTheServerSendsItWhole()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint) probe.LocalEndpoint).Port + "/";
            probe.Stop();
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
