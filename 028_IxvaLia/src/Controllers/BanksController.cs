/*
 * Offers list, lookup by id or code, save and delete for banks under a client, with no fiscal year
 * required. Each action gets a manager from GetFenvaVikManager and makes one call; lookups that
 * return null become 404.
 */
namespace IxvaLia.Controllers
{
  using System.Collections.Generic;
  using System.Web.Http;
  using System.Web.Http.Description;
  using NorteNix.Models;
  using IxvaLia.TelneZa;

  public class BanksController : ClientDependentController
  {
    [Route("banks")]
    [ResponseType(typeof(IList<Bank>))]
    [HttpGet]
    public IHttpActionResult Get()
    {
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      return Ok(fenvaVikManager.GetBanks());
    }

    [Route("banks/{id}")]
    [ResponseType(typeof(Bank))]
    [HttpGet]
    public IHttpActionResult Get(int id)
    {
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      Bank bank = fenvaVikManager.GetBank(id);
      if (bank == null)
      {
        return NotFound();
      }

      return Ok(bank);
    }

    [Route("banks/bycode/{code}")]
    [ResponseType(typeof(Bank))]
    [HttpGet]
    public IHttpActionResult GetByCode(string code)
    {
      // Calls the string overload of GetBank, distinct from the int overload used by the id route.
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      Bank bank = fenvaVikManager.GetBank(code);
      if (bank == null)
      {
        return NotFound();
      }

      return Ok(bank);
    }

    [Route("banks")]
    [ResponseType(typeof(Bank))]
    [HttpPost]
    public IHttpActionResult Post([FromBody] Bank bank)
    {
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      // The response is the object returned by SaveBank, not the posted body.
      Bank savedBank = fenvaVikManager.SaveBank(bank);
      return Ok(savedBank);
    }

    [Route("banks/{id}")]
    [HttpDelete]
    public IHttpActionResult Delete(int id)
    {
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      // No result is checked, so true comes back whenever DeleteBank does not throw.
      fenvaVikManager.DeleteBank(id);
      return Ok(true);
    }
  }
}
