/*
 * Defines a void step for one transaction, generic over transaction and posting types, so any
 * effect is a side effect.
 */
using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    public interface ITransactionPostProcessor<T,P>
        where T : Transaction<P>
        where P : Posting
    {
        void PostProcess(T transaction);
    }
}
