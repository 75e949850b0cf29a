/*
 * With attribute routing the real route values sit in sub-routes under MS_SubRoutes. These are
 * merged into one dictionary, and a key repeated across sub-routes makes ToDictionary throw.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http.Routing;

namespace IxvaLia
{
    public static class WebApiExtensions
    {
        public static IDictionary<string, object> GetWebApiRouteData(this IHttpRouteData routeData)
        {
            if (!routeData.Values.ContainsKey("MS_SubRoutes"))
                return routeData.Values.ToDictionary(x => x.Key, y => y.Value);

            return ((IHttpRouteData[])routeData.Values["MS_SubRoutes"]).SelectMany(x => x.Values).ToDictionary(x => x.Key, y => y.Value);
        }
    }
}
