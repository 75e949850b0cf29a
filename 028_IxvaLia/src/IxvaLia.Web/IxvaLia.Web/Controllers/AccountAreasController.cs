/*
 * Exposes account areas over HTTP as list, fetch by id, save and delete. Each action asks the
 * manager from the base controller and wraps its result in an HTTP response.
 */
using System.Collections.Generic;
using System.Web.Http;
using System.Web.Http.Description;
using NorteNix.Models;
using IxvaLia.TelneZa;

namespace IxvaLia.Controllers {
	public class AccountAreasController : ClientDependentController {

		[HttpGet]
		[Route ("accountareas")]
		[ResponseType (typeof(IList<AccountArea>))]
		public IHttpActionResult Get () {
			var manager = GetFenvaVikManager ();
			return Ok (manager.GetAccountAreas ());
		}

		[HttpGet]
		[Route ("accountareas/{id}")]
		[ResponseType (typeof(AccountArea))]
		public IHttpActionResult Get (int id) {
			var manager = GetFenvaVikManager ();
			AccountArea result = manager.GetAccountArea (id);
			// A null result from the manager means there is no such area, so the action answers
			// 404 instead of 200 with an empty body.
			return (result != null ? (IHttpActionResult)Ok (result) : NotFound ());
		}

		[Route ("accountAreas")]
		[HttpPost]
		[ResponseType (typeof(AccountArea))]
		public IHttpActionResult Post ([FromBody] AccountArea accountArea) {
			var manager = GetFenvaVikManager ();
			return Ok (manager.SaveAccountArea (accountArea));
		}

		[Route ("accountAreas/{id}")]
		[HttpDelete]
		public IHttpActionResult Delete (int id) {
			var manager = GetFenvaVikManager ();
			manager.DeleteAccountArea (id);
			return Ok (true);
		}
	}
}
