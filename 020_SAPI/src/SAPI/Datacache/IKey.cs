/*
 * Cache key contract: equality comparison plus a check whether keys may share a dictionary level.
 */
using System.Collections.Generic;

namespace DradaVel.DataCache
{
    internal interface IKey : IEqualityComparer<IKey>
    {
        bool KeyCompatible(IKey key);
    }
}
