/*
 * Exposes the client Guid and the integer ids of the client, fiscal year and report language as
 * read-only values.
 */
using System;
using Obbenix.Core.Common;

namespace Obbenix.Core.Application
{
    public interface IClientContextAccessor
    {
        Guid ClientGuid { get; }

        int ClientId { get; }

        int FiscalYearId { get; }

        int ReportLanguageId { get; }
    }
}
