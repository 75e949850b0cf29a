/*
 * Contract for listing all fiscal years as DTOs, with no filter and only a cancellation token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using DTO = Obbenix.Core.Application.Providers.FiscalYears.DTO;

namespace Obbenix.Core.Application.Providers.FiscalYears
{
    public interface IFiscalYearsProvider
    {
        Task<IEnumerable<DTO.FiscalYear>> GetAll(CancellationToken cancellationToken);
    }
}
