/*
 * Base for controllers needing a fiscal year: it passes fiscalYearRequiered true, and its parent
 * always requires a client.
 */
namespace IxvaLia.Controllers
{
  using System.Web.Http;

  [RoutePrefix("fiscalYears/{fiscalYearId:int}")]

  public class FiscalYearDependentController : ClientDependentController
  {
    public FiscalYearDependentController()
      : base(fiscalYearRequiered: true)
    {
    }
  }
}
