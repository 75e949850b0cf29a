using System.Collections.Generic;

namespace DradaVel
{
    /// <summary>
    /// the signature of servers callback
    /// </summary>
    /// <param name="servers">list of servers (one item per server)</param>
    internal delegate void FillServersHandler(List<string> servers);
}
