/*
 * Reads the current client's default currency ISO code and VAT-required flag in one query and
 * returns them as a ClientInfo. The client id comes from the injected context accessor, so every
 * lookup is scoped to that client.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Application;
using Obbenix.Core.Application.Providers.ClientInfos;
using Obbenix.Core.Application.Providers.ClientInfos.DTO;
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Infrastructure.Providers
{
    public class ClientInfosProvider : IClientInfosProvider
    {
        private readonly ObbenixContext _context;
        private readonly IClientContextAccessor _clientContext;

        public ClientInfosProvider(
            ObbenixContext context,
            IClientContextAccessor clientContext)
        {
            // Both dependencies are required, so a null argument fails at construction rather than
            // at the first query.
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        public async Task<ClientInfo> Get(CancellationToken cacellationToken)
        {
            // SingleAsync needs exactly one IsDefault row for the client. If there are none or
            // several, it throws InvalidOperationException, and no ClientInfo is built.
            var result = await _context.IsDefault
                                       .Where(d => d.ClientFID == _clientContext.ClientId)
                                       .Select(d => new
                                                    {
                                                        d.DefaultCurrency.IsoCode,
                                                        d.Client.vatRequired,
                                                        d.ClientFID
                                                    })
                                       .SingleAsync(cacellationToken);

            // Only the ISO code and VAT flag reach the result. The code goes through Currency.Of
            // to become a Currency value.
            return new ClientInfo
                   {
                       Currency = Currency.Of(result.IsoCode),
                       IsVatRequired = result.vatRequired
                   };
        }
    }
}
