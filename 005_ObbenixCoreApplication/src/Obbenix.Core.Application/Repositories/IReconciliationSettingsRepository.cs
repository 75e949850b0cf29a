/*
 * Declares loading the single InvoicePaymentSettings object; Get takes no key, only a cancellation
 * token.
 */
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Services.Invoices.Dto;

namespace Obbenix.Core.Application.Repositories
{
    public interface IReconciliationSettingsRepository
    {
        Task<InvoicePaymentSettings> Get(CancellationToken cancellationToken);
    }
}
