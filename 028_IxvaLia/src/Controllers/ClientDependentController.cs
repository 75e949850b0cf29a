/*
 * Abstract base that always passes clientRequiered true to its base and lets derived controllers
 * choose whether a fiscal year is also required; the parameterless constructor chooses no.
 */
namespace IxvaLia.Controllers
{
  using System.Web.Http;

  [RoutePrefix("clients/{clientId}")]

  public abstract class ClientDependentController : ObbenixAuthController
  {
    public ClientDependentController()
      : this(fiscalYearRequiered: false)
    {
    }

    public ClientDependentController(bool fiscalYearRequiered)
      : base(clientRequiered: true, fiscalYearRequiered: fiscalYearRequiered)
    {
    }
  }
}
