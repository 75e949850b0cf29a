/*
 * Abstract ApiController base that carries the api/v1 route prefix and a helper returning the
 * current request's route values as a name-to-value dictionary.
 */
using System.Collections.Generic;
using System.Web.Http;
using System.Web.Http.Routing;
using System.Web.Http.Dispatcher;

namespace IxvaLia.Controllers
{
    [RoutePrefix("api/v1")]
    public abstract class ObbenixBaseController : ApiController
    {
        protected IDictionary<string, object> GetRouteValues(IHttpRouteData routeData)
        {
            return routeData.GetWebApiRouteData();
        }
    }
}
