/*
 * Settable holder for a connection and transaction, both nullable, unlike the read-only accessor.
 */
using System.Data.Common;

namespace Obbenix.Core.Data;

public interface IDbScopeInfoProvider
{
  DbConnection? CurrentConnection { get; set; }
  DbTransaction? CurrentTransaction { get; set; }
}
