/*
 * Read-only access to a database connection and transaction, either possibly null.
 */
using System.Data.Common;

namespace Obbenix.Core.Infrastructure;

public interface IDbContextAccessor
{
  DbConnection? Connection { get; }
  DbTransaction? Transaction { get; }
}
