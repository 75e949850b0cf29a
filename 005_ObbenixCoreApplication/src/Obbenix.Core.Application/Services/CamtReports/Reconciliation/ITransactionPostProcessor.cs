/*
 * Declares a post-processing step for one typed transaction; it returns void.
 */
using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    public interface ITransactionPostProcessor<T, P> where T : Transaction<P> where P : Posting
    {
        void PostProcess(T transaction);
    }
}
