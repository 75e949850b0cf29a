using System;
using IxtaVik;
using Microsoft.Extensions.DependencyInjection;

namespace JalraRex
{
    public static class INetClientExtensions
    {
        /// <summary>
        /// Resolves a service from the ServiceScope of the NetClient. Returns null if the service type is not registered.
        /// </summary>
        /// <typeparam name="TService"><see cref="Type"/> of Service</typeparam>
        public static TService ResolveService<TService>(this INetClient netclient)
        {
            return (netclient as TzNetClient).GetServiceScope().ServiceProvider.GetService<TService>();
        }
    }
}
