using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace LanviRa.EBICS
{
    /// <summary>
    /// Sendet die Anfragen per HTTP(S) POST (text/xml, UTF-8) an den EBICS-Server der Bank
    /// </summary>
    public class EbicsHttpTransactionSender : IEbicsTransactionSender
    {
        private readonly string _url;

        public EbicsHttpTransactionSender(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
                throw new ArgumentException("EBICS URL is empty");
            _url = url;
        }

        public async Task<TransactionResponse> SendAsync(TransactionRequest request)
        {
            return new TransactionResponse(request, await PostAsync(request.XML));
        }

        public async Task<string> PostAsync(string xml)
        {
            var webRequest = (HttpWebRequest)WebRequest.Create(_url);
            webRequest.Method = "POST";
            webRequest.ContentType = "text/xml; charset=UTF-8";
            byte[] body = new UTF8Encoding(false).GetBytes(xml);
            webRequest.ContentLength = body.Length;
            using (Stream stream = await webRequest.GetRequestStreamAsync())
                await stream.WriteAsync(body, 0, body.Length);

            using (var response = (HttpWebResponse)await webRequest.GetResponseAsync())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return await reader.ReadToEndAsync();
        }
    }
}
