/*
 * Declares an async lookup of a Vat by its code as of a given date.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Server.Domain.VAT.DTO;

namespace Obbenix.Core.Server.Domain.VAT
{
    public interface IVatRepository
    {
        Task<Vat> GetByCode(string code, DateTime date, CancellationToken cancellationToken);
    }
}
