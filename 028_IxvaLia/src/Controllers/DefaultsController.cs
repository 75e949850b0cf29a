/*
 * Returns the Defaults property of the fiscal-year manager obtained from GetFenvaVikManager,
 * answering 404 when that property is null.
 */
namespace IxvaLia.Controllers
{
  using System.Web.Http;
  using System.Web.Http.Description;
  using NorteNix.Models;
  using IxvaLia.TelneZa;

  public class DefaultsController : FiscalYearDependentController
  {
    [Route("defaults")]
    [ResponseType(typeof(Defaults))]
    [HttpGet]
    public IHttpActionResult Get()
    {
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      Defaults defaults = fenvaVikManager.Defaults;
      if (defaults == null)
      {
        return NotFound();
      }

      return Ok(defaults);
    }
  }
}
