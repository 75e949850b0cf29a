/*
 * Exposes pay terms over HTTP for listing, lookup by numeric id or by code, saving and deleting,
 * with each action delegating to the manager returned by GetFenvaVikManager. Lookups map a null
 * result to 404, save returns the manager's result as is, and delete answers true once the manager
 * call returns.
 */
using System.Collections.Generic;
using System.Web.Http;
using System.Web.Http.Description;
using NorteNix.Models;
using IxvaLia.TelneZa;
namespace IxvaLia.Controllers
{
	public class PayTermController : ClientDependentController
	{
		[Route("payterms")]
		[ResponseType(typeof(IList<PayTerm>))]
		[HttpGet]
		public IHttpActionResult Get()
		{
			var payTerms = GetFenvaVikManager().GetPayTerms();
			return Ok(payTerms);
		}

		[Route("payterms/{id}")]
		[ResponseType(typeof(PayTerm))]
		[HttpGet]
		public IHttpActionResult Get(int id)
		{
			var payTerm = GetFenvaVikManager().GetPayTerm(id);
			if(payTerm == null)
			{
				return NotFound();
			}

			return Ok(payTerm);
		}

		/// <summary>
		/// The literal bycode segment keeps a lookup by string code apart from the numeric {id}
		/// route above.
		/// </summary>
		[Route("payterms/bycode/{code}")]
		[ResponseType(typeof(PayTerm))]
		[HttpGet]
		public IHttpActionResult GetByCode(string code)
		{
			var payTerm = GetFenvaVikManager().GetPayTerm(code);
			if (payTerm == null)
			{
				return NotFound();
			}

			return Ok(payTerm);
		}

		[Route("payTerms")]
		[HttpPost]
		[ResponseType(typeof(PayTerm))]
		public IHttpActionResult Post([FromBody] PayTerm payTerm)
		{
			var manager = GetFenvaVikManager();
            var res = manager.SavePayTerm(payTerm);
			return Ok(res);
		}

		[Route("payTerms/{id}")]
		[HttpDelete]
		public IHttpActionResult Delete(int id)
		{
			GetFenvaVikManager().DeletePayTerm(id);
			return Ok(true);
		}
	}
}
