/*
 * Declares how fiscal years are read: a single asynchronous, cancellable call that returns a
 * collection of FiscalYear DTOs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Obbenix.Core.Server.Domain.FiscalYears.DTO;


namespace Obbenix.Core.Server.Domain.FiscalYears
{
    public interface IFiscalYearRepository
    {
        Task<IEnumerable<Obbenix.Core.Server.Domain.FiscalYears.DTO.FiscalYear>> GetAll(System.Threading.CancellationToken cancellationToken);
    }
}
