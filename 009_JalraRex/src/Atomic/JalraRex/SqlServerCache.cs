/*
 * Keeps server objects keyed by name, compared without regard to case, so a lookup in any casing
 * finds the same entry.
 */
using System;
using System.Collections.Concurrent;
using System.Data.SqlClient;

using IxtaVik;

namespace JalraRex
{
    internal class SqlServerCache
    {
        readonly ConcurrentDictionary<string, ObbenixSQLServer> serverCache =
            new ConcurrentDictionary<string, ObbenixSQLServer>(StringComparer.OrdinalIgnoreCase);

		internal	ObbenixSQLServer this[string name]
		{
			get
			{
				ObbenixSQLServer	server;
				// A missing name leaves server null, so the indexer returns null instead of
				// throwing.
				serverCache.TryGetValue(name, out server);
                return server;
			}
		}

		internal void Add(ObbenixSQLServer server)
		{
			// A server whose name is already present replaces the old entry.
			if (this[server.Name] is object)
                serverCache[server.Name] = server;
            else
                serverCache.TryAdd(server.Name, server);
		}
	}
}
