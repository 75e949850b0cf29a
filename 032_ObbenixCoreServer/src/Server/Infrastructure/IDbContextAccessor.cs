/*
 * Exposes a DbConnection and a DbTransaction, read-only, for data-access code.
 */
using System.Data.Common;

namespace Obbenix.Core.Server.Infrastructure
{
    public interface IDbContextAccessor
    {
        DbConnection Connection { get; }
        DbTransaction Transaction { get; }

    }
}
