using System;
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Application;
using Obbenix.Core.Application.Providers.Defaults;
using Obbenix.Core.Common.DTO.Defaults;

namespace Obbenix.Core.Infrastructure.Providers
{
    public class DefaultsProvider : IDefaultsProvider
    {
        private readonly ObbenixContext _context;
        private readonly IClientContextAccessor _clientContext;

        public DefaultsProvider(
            ObbenixContext context,
            IClientContextAccessor clientContext)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }
    }
}
