/*
 * Reads the current client's default record, parses its stored configuration XML and derives the
 * VAT auto-resolve flag. It falls back to a parameterless ClientConfig when the node or its value
 * attribute is missing or not a boolean.
 */
using Obbenix.Core.Application.Providers;
using System.Threading.Tasks;
using System.Threading;
using Obbenix.Core.Application;
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Infrastructure.Helpers;
using System;

namespace Obbenix.Core.Infrastructure.Providers
{
    public class ClientConfigProvider : IClientConfigProvider
    {
        private readonly ObbenixContext _context;
        private readonly IClientContextAccessor _clientContext;

        public ClientConfigProvider(ObbenixContext context, IClientContextAccessor clientContext)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        public async Task<ClientConfig> Get(CancellationToken cancellationToken)
        {
            // SingleAsync throws if the client has no matching row or more than one.
            var clientDefault = await _context.IsDefault
                .SingleAsync(d => d.ClientFID == _clientContext.ClientId, cancellationToken);

            // If ExtractXml returns null, the null-conditional chain leaves the node null and the
            // default config is returned.
            var clientConfigXml = ConfigHelper
                .ExtractXml(clientDefault.ClientConfig)
                ?.SelectSingleNode("/ObbenixConfig/PelvaTor.TzClientConfig/AccSyncAutoResolveVat");

            var autoResolveVatAttribute = clientConfigXml?.Attributes["value"];

            // bool.TryParse accepts true or false in any letter case, so "True" gives true, while
            // a value such as 1 fails and falls through to the default.
            if (autoResolveVatAttribute != null && bool.TryParse(autoResolveVatAttribute.Value, out var autoResolveVat))
                return new ClientConfig(autoResolveVat);

            return new ClientConfig();
        }
    }
}
