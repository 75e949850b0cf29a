/*
 * Stores and serves named blobs of JSON settings, deriving straight from ObbenixAuthController, so
 * neither client nor fiscal year is demanded by these constructors. Each action gets a manager
 * from GetFenvaVikManager.
 */
namespace IxvaLia.Controllers
{
  using System.Net.Http;
  using System.Text;
  using System.Web.Http;
  using IxvaLia.TelneZa;
  using Newtonsoft.Json.Linq;

  public class CustomSettingsController : ObbenixAuthController
  {
    [Route("customsettings/{name}")]
    [HttpGet]
    public HttpResponseMessage Get(string name)
    {
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      string customSettings = fenvaVikManager.GetCustomSettings(name);
      // The stored string is written as the raw body with a JSON content type; returning it
      // through Ok would serialize it as a quoted JSON string instead of the object it holds.
      var response = Request.CreateResponse(System.Net.HttpStatusCode.OK);
      response.Content = new StringContent(customSettings, Encoding.UTF8, "application/json");
      return response;
    }

    [Route("customsettings")]
    [HttpGet]
    public IHttpActionResult Get()
    {
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      string[] customSettingsList = fenvaVikManager.GetCustomSettingsList();
      return Ok(customSettingsList);
    }

    [Route("customsettings/{name}")]
    [HttpPost]
    public IHttpActionResult Post([FromBody] JToken settings, [FromUri] string name)
    {
      // JToken accepts any JSON value, so only a missing body (null) is refused with 400.
      if (settings == null)
      {
        return BadRequest();
      }

      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      // JToken.ToString produces the JSON text of the posted value, which is what the named Get
      // later returns verbatim.
      fenvaVikManager.SaveCustomSettings(name, settings.ToString());
      return Ok(true);
    }

    [Route("customsettings/{name}")]
    [HttpDelete]
    public IHttpActionResult Delete(string name)
    {
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      // A false result from the manager is reported as 404.
      bool isOk = fenvaVikManager.DeleteCustomSettings(name);
      if (!isOk)
      {
        return NotFound();
      }

      return Ok(true);
    }
  }
}
