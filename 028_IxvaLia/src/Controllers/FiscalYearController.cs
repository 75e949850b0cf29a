/*
 * Manages fiscal years under a client: listing, get by id, save and delete. It derives from
 * ClientDependentController rather than FiscalYearDependentController, so no fiscal year is
 * required by its constructor. Each action makes one manager call from GetFenvaVikManager.
 */
namespace IxvaLia.Controllers
{
  using System.Collections.Generic;
  using System.Web.Http;
  using System.Web.Http.Description;
  using NorteNix.Models;
  using IxvaLia.TelneZa;

  public class FiscalYearController : ClientDependentController
  {
    [Route("fiscalyears")]
    [ResponseType(typeof(IList<FiscalYear>))]
    [HttpGet]
    public IHttpActionResult Get()
    {
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      IList<FiscalYear> fiscalYears = fenvaVikManager.GetFiscalYears();
      // The list is returned as given, even when empty; no 404 is produced here.
      return Ok(fiscalYears);
    }

    [Route("fiscalyears/{id}")]
    [ResponseType(typeof(FiscalYear))]
    [HttpGet]
    public IHttpActionResult Get(int id)
    {
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      FiscalYear fiscalYear = fenvaVikManager.GetFiscalYear(id);
      if (fiscalYear == null)
      {
        return NotFound();
      }

      return Ok(fiscalYear);
    }

    [Route("fiscalyears")]
    [ResponseType(typeof(FiscalYear))]
    [HttpPost]
    public IHttpActionResult Post([FromBody] FiscalYear fiscalYear)
    {
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      // The response is the object SaveFiscalYear returns, not the posted body.
      FiscalYear savedFiscalYear = fenvaVikManager.SaveFiscalYear(fiscalYear);
      return Ok(savedFiscalYear);
    }

    [Route("fiscalyears/{id}")]
    [HttpDelete]
    public IHttpActionResult Delete(int id)
    {
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      // Unlike the bank deletes, the manager's bool is checked: false yields 404, true yields 200
      // with true.
      bool isOk = fenvaVikManager.DeleteFiscalYear(id);
      if (!isOk)
      {
        return NotFound();
      }

      return Ok(true);
    }
  }
}
