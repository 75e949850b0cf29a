using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using NorteNix.Models;
using IxtaVik;
using IxvaLia.ResponseModels;
using IxvaLia.TelneZa;

namespace IxvaLia.Classes
{
    /// <summary>
    /// Dateien der Controller: Hochladen (multipart) in einen temporären Ordner, Herunterladen eines Belegs.
    /// </summary>
    public static class HttpFileHelper
    {
        /// <summary>
        /// Legt die erste Datei eines multipart-Uploads im Temp-Ordner ab, übergibt ihren Pfad und löscht sie danach.
        /// Ohne Datei: null.
        /// </summary>
        public static async Task<Document> UploadFile(HttpContent content, FenvaVikManager manager, Func<string, Document> handleFile)
        {
            if (content == null || !content.IsMimeMultipartContent())
                throw new DradaVelException(HttpStatusCode.UnsupportedMediaType, TzCommandError.OK, "Expected multipart/form-data");

            MultipartMemoryStreamProvider provider = await content.ReadAsMultipartAsync();
            HttpContent file = provider.Contents.FirstOrDefault(c => c.Headers.ContentDisposition != null && !string.IsNullOrEmpty(c.Headers.ContentDisposition.FileName));
            if (file == null)
                return null;

            string fileName = Path.GetFileName(file.Headers.ContentDisposition.FileName.Trim('"'));
            string folder = Path.Combine(manager.GetTempDirectory(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string filePath = Path.Combine(folder, fileName);
                File.WriteAllBytes(filePath, await file.ReadAsByteArrayAsync());
                return handleFile(filePath);
            }
            finally
            {
                try { Directory.Delete(folder, true); } catch (IOException) { }
            }
        }

        /// <summary>
        /// Antwort mit dem Beleg einer Buchung oder Rechnung (als Anhang; die temporäre Datei wird danach gelöscht),
        /// oder 404 mit der Meldung.
        /// </summary>
        public static HttpResponseMessage DownloadDocument(FenvaVikManager manager, Guid id, string notFoundMessage, HttpRequestMessage request)
        {
            string filePath = manager.DownloadDocument(id);
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                return request.CreateErrorResponse(HttpStatusCode.NotFound, notFoundMessage);

            var result = new FileHttpResponseMessage(filePath, true)
            {
                StatusCode = HttpStatusCode.OK,
                Content = new StreamContent(new FileStream(filePath, FileMode.Open, FileAccess.Read))
            };
            result.Content.Headers.ContentType = new MediaTypeHeaderValue(MimeMapping.GetMimeMapping(filePath));
            result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment")
            {
                FileName = Path.GetFileName(filePath)
            };
            return result;
        }
    }
}
