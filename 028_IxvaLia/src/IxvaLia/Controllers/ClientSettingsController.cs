/*
 * Stores and returns named client settings as JSON text through the manager. Posted JSON is saved
 * in its string form. On reading it is parsed back, so callers get the same JSON structure rather
 * than a quoted string.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using IxvaLia.TelneZa;

namespace IxvaLia.Controllers {
	public class ClientSettingsController : ClientDependentController {

		[HttpGet]
		[Route ("settings")]
		[ResponseType (typeof(string[]))]
		public IHttpActionResult Get () {
			var manager = GetFenvaVikManager ();
			return Ok (manager.GetClientSettingsNames ());
		}

		[HttpGet]
		[Route ("settings/{name}")]
		[ResponseType (typeof(string))]
		public IHttpActionResult Get (string name) {
			var manager = GetFenvaVikManager ();
			var result = manager.GetClientSettings (name);
			// There are three outcomes: null from the manager gives 200 with no body, a blank
			// stored value gives JSON null, and anything else is parsed as JSON.
			return (result != null ? (IHttpActionResult)Json (String.IsNullOrWhiteSpace(result) ? null : JsonConvert.DeserializeObject (result)) : Ok ());
		}

		[HttpPost]
		[Route ("settings/{name}")]
		[ResponseType (typeof(string))]
		public IHttpActionResult Post ([FromBody]Newtonsoft.Json.Linq.JToken value, [FromUri]string name) {
			var manager = GetFenvaVikManager ();
			manager.SaveClientSettings (name, value.ToString ());
			return Ok ();
		}

		[HttpDelete]
		[Route ("settings/{name}")]
		public IHttpActionResult Delete(string name) {
			var manager = GetFenvaVikManager ();
            if (manager.DeleteClientSettings(name)) {
				return Ok(true);
			}
            return NotFound();
		}
	}
}
