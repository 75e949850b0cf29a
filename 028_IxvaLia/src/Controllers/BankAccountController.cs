/*
 * Provides list, get by id, get by name, save and delete endpoints for bank accounts under a
 * client, with no fiscal year required. Each action obtains a manager through GetFenvaVikManager
 * and makes one call on it. Lookups turn a null result into 404.
 */
namespace IxvaLia.Controllers
{
  using NorteNix.Models;
  using IxvaLia.TelneZa;
  using System.Collections.Generic;
  using System.Web.Http;
  using System.Web.Http.Description;

  public class BankAccountController : ClientDependentController
  {
    [Route("bankaccounts")]
    [ResponseType(typeof(IList<BankAccount>))]
    [HttpGet]
    public IHttpActionResult Get()
    {
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      return Ok(fenvaVikManager.GetBankAccounts());
    }

    [Route("bankaccounts/{id}")]
    [ResponseType(typeof(BankAccount))]
    [HttpGet]
    public IHttpActionResult Get(int id)
    {
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      BankAccount bankAccount = fenvaVikManager.GetBankAccount(id);
      if (bankAccount == null)
      {
        return NotFound();
      }

      return Ok(bankAccount);
    }

    [Route("bankaccounts/byname/{name}")]
    [ResponseType(typeof(BankAccount))]
    [HttpGet]
    public IHttpActionResult Get(string name)
    {
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      BankAccount bankAccount = fenvaVikManager.GetBankAccount(name);
      if (bankAccount == null)
      {
        return NotFound();
      }

      return Ok(bankAccount);
    }

    [Route("bankaccounts")]
    [ResponseType(typeof(BankAccount))]
    [HttpPost]
    public IHttpActionResult Post([FromBody] BankAccount bankAccount)
    {
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      BankAccount savedBankAccount = fenvaVikManager.SaveBankAccount(bankAccount);
      return Ok(savedBankAccount);
    }

    [Route("bankaccounts/{id}")]
    [HttpDelete]
    public IHttpActionResult Delete(int id)
    {
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      // Nothing is read back from DeleteBankAccount here, so the response is true whenever the
      // call does not throw, whether or not the id existed.
      fenvaVikManager.DeleteBankAccount(id);
      return Ok(true);
    }
  }
}
