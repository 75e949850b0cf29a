/*
 * Downloads and deletes documents addressed by an id produced by UrlHelper.ToEncodedBase64. The id
 * is decoded first: a missing id gives 400 and an undecodable one gives 404. For downloads the
 * manager supplies a file path, which is streamed back as an attachment.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
using NorteNix.Models;
using IxvaLia.ResponseModels;
using IxvaLia.TelneZa;
using IxvaLia.TelneZa.Helpers;

namespace IxvaLia.Controllers {
	public class DocumentsController : ClientDependentController {

        [Route("documents/download")]
        [HttpGet]
        public HttpResponseMessage Download (string id) {
			if (String.IsNullOrEmpty (id)) {
				return new HttpResponseMessage (HttpStatusCode.BadRequest); // Id must be specified
			}

			// FromEncodedBase64 swallows any decoding error and returns null, so null here means
			// the id cannot name a document.
			var decodedId = UrlHelper.FromEncodedBase64 (id);
			if (decodedId == null) {
                return this.Request.CreateErrorResponse(HttpStatusCode.NotFound, "Document not found");
			}

			var manager = GetFenvaVikManager ();
			string filePath;
            manager.DownloadDocument (UrlHelper.FromEncodedBase64(id), out filePath);
            
            var fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            
            // Do not leave temp files, clear them after sending response. IDisposable used for that.
			var result = new FileHttpResponseMessage (filePath, true) {
				StatusCode = HttpStatusCode.OK,
				Content = new StreamContent (fs)
			};
            // The content type is looked up from the file name's extension. The attachment
            // disposition makes browsers save the file under its own name.
            result.Content.Headers.ContentType = new MediaTypeHeaderValue ( MimeMapping.GetMimeMapping (filePath) );
            result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue ("attachment")
            {
                FileName = System.IO.Path.GetFileName (filePath)
            };

			return result;
		}

		[Route ("documents")]
        [HttpDelete]
		public IHttpActionResult Delete (string id) {
			if (String.IsNullOrEmpty (id)) {
				return BadRequest(); // Id must be specified
			}
			var manager = GetFenvaVikManager ();
			var decodedId = UrlHelper.FromEncodedBase64 (id);
			if (decodedId == null) {
                return NotFound();
            }
			manager.DeleteDocument (decodedId);
			return Ok(true);
		}
        
	}
}
