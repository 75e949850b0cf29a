/*
 * Declares combining a sequence of CamtStatement objects into a resulting sequence of statements.
 */
using System.Collections.Generic;
using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    public interface IStatementMerger
    {
        IEnumerable<CamtStatement> Merge(IEnumerable<CamtStatement> statements);
    }
}
