/*
 * Exposes the current client's Guid, integer id and fiscal year id as read-only values.
 */
using System;

namespace Obbenix.Core.Server.Infrastructure
{
    public interface IClientContextAccessor
    {
        Guid ClientGuid { get; }

        int ClientId { get; }

        int FiscalYearId { get; }
    }
}
