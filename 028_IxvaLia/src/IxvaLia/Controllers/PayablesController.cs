/*
 * Serves the payables (creditor) side of invoicing over HTTP. It covers invoice lists filtered by
 * open state, period or party; single lookups by GUID, invoice number or free invoice number;
 * saving, including from QR bill content; deletion; manual payments; paying an invoice; and
 * document upload, download and linking. Every action first fetches the session's manager through
 * GetFenvaVikManager, and most calls add the isDebtor flag or the creditor role so that they work
 * on payables. A null lookup, or an empty list for the "all" variants, becomes a 404. Multipart
 * uploads are staged in a per-request temporary folder that is removed afterward.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Http.Routing;

using NorteNix.Models;

using IxvaLia.Classes;
using IxvaLia.TelneZa;

using IxtaVik;
using IxvaLia.TelneZa.Classes;
using IxvaLia.TelneZa.Helpers;

namespace IxvaLia.Controllers
{
	public class PayablesController : FiscalYearDependentController
	{
		/// <summary>
		/// Fixed at false and passed to the manager queries below; in PostManualPayment false
		/// selects ZPR_CREDITOR, the role that Post and Upload also use.
		/// </summary>
		private readonly bool isDebtor = false;

		[Route("payables/invoices")]
		[ResponseType(typeof(IList<Invoice>))]
		[HttpGet]
		public IHttpActionResult Get(bool? onlyOpen)
		{
			// onlyOpen comes from the optional query string, and both a missing value and false
			// compare unequal to true. So /payables/invoices without the parameter returns all
			// invoices, the same as the /all route.
			return Ok(GetFenvaVikManager().GetInvoices(isDebtor, onlyOpen == true));
		}

		[Route("payables/invoices/open")]
		[ResponseType(typeof(IList<Invoice>))]
		[HttpGet]
		public IHttpActionResult GetOpen()
		{
			return Ok(GetFenvaVikManager().GetInvoices(isDebtor, true));
		}

		[Route("payables/invoices/all")]
		[ResponseType(typeof(IList<Invoice>))]
		[HttpGet]
		public IHttpActionResult GetAll()
		{
			return Ok(GetFenvaVikManager().GetInvoices(isDebtor, false));
		}

		[Route("payables/invoices/{id}")]
		[ResponseType(typeof(Invoice))]
		[HttpGet]
		public IHttpActionResult Get(Guid id)
		{
			var invoice = GetFenvaVikManager().GetInvoice(id, isDebtor);
			if (invoice == null)
			{
				return NotFound();
			}
			
			return Ok(invoice);
		}

		[Route("payables/invoices/new")]
		[ResponseType(typeof(Invoice))]
		[HttpGet]
		public IHttpActionResult New()
		{
			// Guid.Empty stands for an invoice that does not exist yet, and whatever the manager
			// returns for it, even null, is sent back with 200.
			var invoice = GetFenvaVikManager().GetInvoice(Guid.Empty, isDebtor);
			return Ok(invoice);
		}

		[Route("payables/invoices")]
		[HttpPost]
		[ResponseType(typeof(Invoice))]
		public IHttpActionResult Post([FromBody] Invoice invoice)
		{
            // Overwrites any role sent in the body, so this route saves the invoice as a creditor
            // invoice; a null body throws here before the manager is reached.
            invoice.personRoleFID = (int)TzPersonRole.ZPR_CREDITOR;

            var manager = GetFenvaVikManager();
			var res = manager.SaveInvoice(invoice);
			return Ok(res);
		}

		[Route("payables/invoices/{id}")]
		[HttpDelete]
		public IHttpActionResult Delete(Guid id)
		{
			// DeleteInvoice reports success as a bool, and false is answered with 404.
			if (GetFenvaVikManager().DeleteInvoice(id))
			{
				return Ok(true);
			}

			return NotFound();
		}

        [Route("payables/invoices/qrbill")]
        [HttpPost]
        [ResponseType(typeof(Invoice))]
        public IHttpActionResult PostFromQrBill([FromBody] QrBill qrBill)
        {
            var manager = this.GetFenvaVikManager();
            // Only the content string of the posted QR bill goes to the manager, and the manager's
            // result is returned as the response.
            var res = manager.SaveQrBillInvoice(qrBill.content);
            return Ok(res);
        }

        [Route("payables/invoices/open/byperiod")]
        [ResponseType(typeof(IList<Invoice>))]
        [HttpGet]
        public IHttpActionResult GetOpenInvoicesByPeriod(DateTime dateFrom, DateTime dateUntil)
        {
            // Works like the open list, but narrowed to the range dateFrom to dateUntil taken from
            // the query string; the argument true keeps only open invoices.
            var invoices = GetFenvaVikManager().GetInvoices(isDebtor, true, dateFrom, dateUntil);
            return Ok(invoices);
        }

        [Route("payables/invoices/byperiod")]
        [ResponseType(typeof(IList<Invoice>))]
        [HttpGet]
        public IHttpActionResult GetInvoicesByPeriod(DateTime dateFrom, DateTime dateUntil)
        {
            var invoices = GetFenvaVikManager().GetInvoices(isDebtor, false, dateFrom, dateUntil);
            return Ok(invoices);
        }

        #region Invoices by party

        [Route("payables/parties/{id}/invoices")]
        [ResponseType(typeof(IList<Invoice>))]
        [HttpGet]
        public IHttpActionResult GetPartyInvoices(int id, bool? onlyOpen)
        {
            // Follows the same nullable onlyOpen rule as the unscoped list: leaving it out returns
            // all of the party's invoices.
            return Ok(GetFenvaVikManager().GetPartyInvoices(id, isDebtor, onlyOpen == true));
        }

        [Route("payables/parties/{id}/invoices/open")]
        [ResponseType(typeof(IList<Invoice>))]
        [HttpGet]
        public IHttpActionResult GetOpenPartyInvoices(int id)
        {
            return Ok(GetFenvaVikManager().GetPartyInvoices(id, isDebtor, true));
        }

        [Route("payables/parties/{id}/invoices/all")]
        [ResponseType(typeof(IList<Invoice>))]
        [HttpGet]
        public IHttpActionResult GetAllPartyInvoices(int id)
        {
            return Ok(GetFenvaVikManager().GetPartyInvoices(id, isDebtor, false));
        }

        #endregion

        #region Invoices by free invoice num

        /// <summary>
        /// Has no verb attribute, so Web API picks GET from the Get prefix of the method name; the
        /// same applies to the lookups that follow.
        /// </summary>
        [Route("payables/parties/{partyID}/invoices/byfreeinvoicenum/{freeInvoiceNum}")]
        [ResponseType(typeof(Invoice))]
        public IHttpActionResult GetPartyInvoiceByFreeInvoiceNum(int partyID, string freeInvoiceNum)
        {
            // Passes partyID as the last argument to narrow the match to that party; the unscoped
            // variant further down leaves it out.
            var invoice = GetFenvaVikManager().GetInvoiceByFreeInvoiceNum(freeInvoiceNum, isDebtor, partyID);
            if (invoice == null)
            {
                return NotFound();
            }

            return Ok(invoice);
        }

        [Route("payables/parties/{partyID}/invoices/byfreeinvoicenum/{freeInvoiceNum}/all")]
        [ResponseType(typeof(IList<Invoice>))]
        public IHttpActionResult GetPartyInvoicesByFreeInvoiceNum(int partyID, string freeInvoiceNum)
        {
            var invoices = GetFenvaVikManager().GetInvoicesByFreeInvoiceNum(freeInvoiceNum, isDebtor, partyID);
            // The "all" variants treat both null and an empty list as not found, so these routes
            // return 404 rather than an empty array.
            if (invoices == null || invoices.Count == 0)
            {
                return NotFound();
            }

            return Ok(invoices);
        }

        [Route("payables/invoices/byinvoicenum/{invoiceNum}")]
        [ResponseType(typeof(Invoice))]
        public IHttpActionResult GetByInvoiceNum(int invoiceNum)
        {
            var invoice = GetFenvaVikManager().GetInvoiceByInvoiceNum(invoiceNum, isDebtor);
            if (invoice == null)
            {
                return NotFound();
            }

            return Ok(invoice);
        }

        [Route("payables/invoices/byfreeinvoicenum/{freeInvoiceNum}")]
        [ResponseType(typeof(Invoice))]
        public IHttpActionResult GetByFreeInvoiceNum(string freeInvoiceNum)
        {
            var invoice = GetFenvaVikManager().GetInvoiceByFreeInvoiceNum(freeInvoiceNum, isDebtor);
            if (invoice == null)
            {
                return NotFound();
            }

            return Ok(invoice);
        }

        [Route("payables/invoices/byfreeinvoicenum/{freeInvoiceNum}/all")]
        [ResponseType(typeof(IList<Invoice>))]
        public IHttpActionResult GetByFreeInvoicesNum(string freeInvoiceNum)
        {
            var invoices = GetFenvaVikManager().GetInvoicesByFreeInvoiceNum(freeInvoiceNum, isDebtor);
            if (invoices == null || invoices.Count == 0)
            {
                return NotFound();
            }

            return Ok(invoices);
        }

        #endregion

        /// <summary>
        /// Hidden from API descriptions. The manager's return value is ignored and the posted
        /// DataView object itself is sent back, so any results must be written into that object.
        /// </summary>
        [ApiExplorerSettings(IgnoreApi = true)]
        [Route("payables/invoices/dataview")]
        [HttpPost]
        public IHttpActionResult Post(DataView dataView)
        {
            this.GetFenvaVikManager().GetPayablesInvoices(dataView);
            return Ok(dataView);
        }

		#region ManualPayments

		[Route("payables/manualpayments")]
		[ResponseType(typeof(IList<Payment>))]
		[HttpGet]
		public IHttpActionResult GetManualPayments()
		{
            var res = GetFenvaVikManager().GetManualPayments(isDebtor);
            return Ok(res);
        }

        [Route("payables/manualpayments/{id}")]
        [ResponseType(typeof(Payment))]
        [HttpGet]
        public IHttpActionResult GetManualPayment(Guid id)
        {
            var res = GetFenvaVikManager().GetManualPayment(id, isDebtor);
            if (res == null)
            {
                return NotFound();
            }

            return Ok(res);
        }

        [Route("payables/manualpayments")]
        [ResponseType(typeof(Payment))]
        [HttpPost]
        public IHttpActionResult PostManualPayment([FromBody] Payment payment)
        {
            // Replaces the role in the posted payment based on isDebtor; since isDebtor is false,
            // this sets the creditor role, as in invoice Post.
            payment.personRoleFID = this.isDebtor ? (int)TzPersonRole.ZPR_DEBITOR : (int)TzPersonRole.ZPR_CREDITOR;

            var manager = this.GetFenvaVikManager();
            var res = manager.SaveManualPayment(payment);
            return Ok(res);
        }

        /// <summary>
        /// Only a route attribute is set, so Web API infers DELETE from the Delete prefix of the
        /// method name.
        /// </summary>
        [Route("payables/manualpayments/{id}")]
        public IHttpActionResult DeleteManualPayment(Guid id)
        {
            if (GetFenvaVikManager().DeleteManualPayment(id))
            {
                return Ok(true);
            }

            return NotFound();
        }

        #endregion

        [Route("payables/invoices/{id}/pay")]
        [HttpPost]
        [ResponseType(typeof(Payment))]
        public IHttpActionResult PayInvoice(Guid id, [FromUri] DateTime date)
        {
            var manager = this.GetFenvaVikManager();
            // date is bound from the query string through FromUri; the invoice id and the date go
            // to the manager, and its Payment result is returned.
            var res = manager.PayInvoiceById(id, date);
            return Ok(res);
        }

		#region Documents

		[Route("payables/{id}/document")]
		[HttpPost]
		public async Task<IHttpActionResult> LinkDocument(Guid id)
		{
            var manager = GetFenvaVikManager();
            // HttpFileHelper.UploadFile receives the request body and a callback. The callback is
            // given a file path, links that file as a document to invoice id (with Guid.Empty as
            // the first id), and hands back the resulting Document.
            var res = await HttpFileHelper.UploadFile(Request.Content, manager, (filePath) =>
            {
                Document doc;
                manager.LinkDocument(Guid.Empty, id, filePath, out doc);
                return doc;
            });

			// A null result from the helper still answers 200, just without a body.
			if (res == null)
			{
				return Ok();
			}

			return Ok(res);
		}

		[Route("payables/{id}/document")]
		[HttpGet]
		public HttpResponseMessage DownloadDocument(Guid id)
		{
            var manager = this.GetFenvaVikManager();
            // The helper builds the whole HttpResponseMessage, which is why this action does not
            // return IHttpActionResult; the message string is handed to it for use when no
            // document is found.
            return HttpFileHelper.DownloadDocument(manager, id, "Invoice not found", Request);
        }



        [Route("payables/{id}/document")]
		[HttpDelete]
		public IHttpActionResult DeleteDocument(Guid id)
		{
            var manager = GetFenvaVikManager();
            manager.DeleteDocument(id);
            
            return Ok(true);
        }


        /// <summary>
        /// Upload pending document file(s) and link them to a new invoice
        /// </summary>
        [Route("payables/documents")]
        [HttpPost]
		public async Task<IHttpActionResult> Upload()
		{
            // Rejects any body that is not multipart with 415 before doing any work, because the
            // loop below reads files from multipart sections.
            if (!Request.Content.IsMimeMultipartContent())
            {
                throw new HttpResponseException(HttpStatusCode.UnsupportedMediaType);
            }

            var manager = this.GetFenvaVikManager();
            Guid invoiceID = Guid.Empty;

            // MultipartMemoryStreamProvider buffers every part in memory; each part is then
            // written to disk so the manager can take the file by path.
            var provider = new MultipartMemoryStreamProvider();
			await Request.Content.ReadAsMultipartAsync(provider);

            var tempDir = manager.GetTempDirectory();
            // A fresh subfolder named by a new GUID keeps this request's files apart from those of
            // concurrent uploads with the same file names, and lets the whole folder be deleted at
            // once.
            var dirName = Path.Combine(tempDir, Guid.NewGuid().ToString());

            try
            {
                Directory.CreateDirectory(dirName);
                Document firstDocument = null;

                foreach (var file in provider.Contents)
                {
                    // The name from the client has its surrounding quotes trimmed and is cut to
                    // its last path segment, so "C:\tmp\a.pdf" becomes a.pdf inside dirName; a
                    // part without a file name gives null here.
                    var filename = Path.GetFileName(file.Headers.ContentDisposition.FileName?.Trim('\"'));
                    if(string.IsNullOrWhiteSpace(filename))
                    {
                        // A part without a name aborts the whole request with an exception, and
                        // the finally block still removes the temporary folder.
                        throw new DradaVelException("File name is empty");
                    }
                    var filePath = Path.Combine(dirName, filename);

                    // The using block closes the file before the manager reads it by path.
                    using (Stream fs = File.Create(filePath))
                    {
                        await file.CopyToAsync(fs);
                    }

                    Document document = null;
                    if (invoiceID == Guid.Empty)
                    {
                        manager.UploadInvoiceDocument(TzPersonRole.ZPR_CREDITOR, filePath, out document);
                    }
                    else
                    {
                        manager.LinkDocument(Guid.Empty, invoiceID, filePath, out document);
                    }

                    // Only the first part's document is returned to the caller, while later parts
                    // are still written and passed to the manager.
                    if (firstDocument == null)
                    {
                        firstDocument = document;
                    }
                }

                if (firstDocument != null)
                {
                    return Ok(firstDocument);
                }

                // Reached when there were no parts or no upload produced a document; the response
                // is 200 with no body.
                return Ok();
			}
            finally
            {
                // Failures while deleting the folder are swallowed, so they cannot replace the
                // action's result or an exception already leaving the try block.
                try
                {
                    Directory.Delete(dirName, true);
                }
                catch
                {
                }
            }
        }

        [Route("payables/documents/pending")]
		[HttpGet]
		[ResponseType(typeof(IList<Document>))]
		public IHttpActionResult GetPendingDocuments()
		{
            var manager = this.GetFenvaVikManager();
            // Returns the manager's pending documents for the creditor role, the same role that
            // Upload passes when storing files.
            return Ok(manager.GetPendingInvoiceDocuments(TzPersonRole.ZPR_CREDITOR));
        }
        #endregion
    }
}
