/*
 * Contract for VAT lookups. GetByCode returns one VAT DTO for a code at a date, while
 * GetAllVatRatesByCode returns every domain Vat rate for a code and leaves picking the rate by
 * date to the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Domain.Shared.ValueObjects;
using DTO = Obbenix.Core.Application.Providers.Vats.DTO;

namespace Obbenix.Core.Application.Providers.Vats
{
    public interface IVatsProvider
    {
        Task<DTO.Vat> GetByCode(string code, DateTime date, CancellationToken cancellationToken);

        Task<IList<Vat>> GetAllVatRatesByCode(string code, CancellationToken cancellationToken);
    }
}
