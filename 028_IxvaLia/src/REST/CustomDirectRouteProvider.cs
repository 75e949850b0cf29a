/*
 * Extends Web API attribute routing so that controllers inherit the route attributes and route
 * prefixes declared on their base controller classes.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Routing;

namespace IxvaLia
{
    public class CustomDirectRouteProvider : DefaultDirectRouteProvider
    {
        protected override IReadOnlyList<IDirectRouteFactory> GetActionRouteFactories(HttpActionDescriptor actionDescriptor)
        {
            // inherit route attributes decorated on base class controller's actions
            return actionDescriptor.GetCustomAttributes<IDirectRouteFactory>(true);
        }

        protected override IReadOnlyList<IDirectRouteFactory> GetControllerRouteFactories(HttpControllerDescriptor controllerDescriptor)
        {
            // inherit route attributes decorated on base class controller
            return controllerDescriptor.GetCustomAttributes<IDirectRouteFactory>(true);
        }


        /// <summary>
        /// Prepends each ancestor controller's own RoutePrefix, walking up while the type still
        /// implements IHttpController, and adds a separator only when the existing prefix is
        /// non-empty. Example: Derived "b", its base "a" and the next base "root" give "root/a/b".
        /// </summary>
        protected override string GetRoutePrefix(HttpControllerDescriptor controllerDescriptor)
        {
            string parentPrefix = base.GetRoutePrefix(controllerDescriptor);
            for (var type = controllerDescriptor.ControllerType.BaseType; typeof(IHttpController).IsAssignableFrom(type); type = type.BaseType)
            {
                var prefixAttr = System.Attribute.GetCustomAttribute(type, typeof(RoutePrefixAttribute), false);
                if (prefixAttr != null)
                {
                    var separator = string.IsNullOrEmpty(parentPrefix) ? "" : "/";
                    parentPrefix = ((RoutePrefixAttribute)prefixAttr).Prefix + separator + parentPrefix;
                }
            }
            return parentPrefix;
        }

    }
}
