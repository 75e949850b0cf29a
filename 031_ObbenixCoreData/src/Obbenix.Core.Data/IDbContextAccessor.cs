using System.Data.Common;

namespace Obbenix.Core.Data;

public interface IDbContextAccessor
{
  DbConnection? Connection { get; }
  DbTransaction? Transaction { get; }
}
