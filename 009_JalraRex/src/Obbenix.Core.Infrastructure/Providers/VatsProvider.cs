using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Application;
using Obbenix.Core.Application.Providers.Vats;
using Obbenix.Core.Application.Providers.Vats.AutoMapper;
using Obbenix.Core.Application.Providers.Vats.DTO;
using Obbenix.Core.Application.Providers.Vats.Extensions;
using Obbenix.Core.Application.Providers.Vats.Extensions.IListExtensions;
using Obbenix.Core.Domain.Shared.ValueObjects;
using Obbenix.Core.Infrastructure.Model;
using Vat = Obbenix.Core.Application.Providers.Vats.DTO.Vat;

namespace Obbenix.Core.Infrastructure.Providers
{
    public class VatsProvider : IVatsProvider
    {
        readonly ObbenixContext _context;
        readonly IClientContextAccessor _clientContext;

        public VatsProvider(ObbenixContext context, IClientContextAccessor clientContext)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        public async Task<Vat> GetByCode(string code, DateTime date, CancellationToken cancellationToken)
        {
            var vatsForClient = await _context.Vats
                .Where(vat => vat.Code == code && vat.ClientFID == _clientContext.ClientId)
                .ToListAsync(cancellationToken).ConfigureAwait(false);

            // if we don't have all fine data for the respetive client, fall back to standards
            if (vatsForClient == null || !vatsForClient.HaveRates() || vatsForClient.CountRates() != vatsForClient[0].VatTypes.Count)
                return null;
            
            var vat = vatsForClient.MapToDTO();
                
            vat.SetVatValueForDate(date);
            return vat;
        }

        public async Task<IList<Core.Domain.Shared.ValueObjects.Vat>> GetAllVatRatesByCode(string code, CancellationToken cancellationToken)
        {
            return (await _context.Vats.Where(v => v.Code == code && v.ClientFID == _clientContext.ClientId)
                .ToListAsync(cancellationToken).ConfigureAwait(false)).MapEFListToBALList();
        }
    }
}
