/*
 * Returns the bank automation settings of the current client with their stored text decrypted.
 * GetBankAccountSettings joins connection settings to bank accounts in the database and keeps the
 * rows whose bank account belongs to the client. In memory it then drops entries without
 * automation settings and passes each remaining one to Decrypt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Common.Infrastructure;
using Obbenix.Core.Domain.BankAccounts;
using Obbenix.Core.Infrastructure;
using Obbenix.Core.Server.Infrastructure;

namespace Obbenix.Core.Data.Repositories
{
    public class BankAccountSettingsRepository : IBankAccountSettingsRepository
    {
        private readonly ObbenixContext _context;
        private readonly IClientContextAccessor _clientContext;
        /// <summary>
        /// Used here only for its Decrypt method.
        /// </summary>
        private readonly IMasterStringEncryptor _decryptor;

        public BankAccountSettingsRepository(ObbenixContext context, IClientContextAccessor clientContext, IMasterStringEncryptor decryptor)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
            _decryptor = decryptor ?? throw new ArgumentNullException(nameof(decryptor));
        }

        /// <summary>
        /// Because of the join, a settings row appears once for each of the client's bank accounts
        /// linked to it, so shared settings can be returned more than once.
        /// </summary>
        public async Task<IEnumerable<BankAccountSettings>> GetBankAccountSettings(CancellationToken cancellationToken)
        {
            // The null-forgiving operator only quiets the compiler. Null values still arrive and
            // are removed by the IsNullOrEmpty filter after ToListAsync. That filter and the
            // decryption run in memory as a deferred Where/Select over the list, so Decrypt runs
            // again each time the returned sequence is enumerated.
            return (await _context.BankConnectionSettings.Join(_context.BankAccounts,
                         bas => bas.BankConnectionSettingsID,
                         ba => ba.BankConnectionSettingsFID,
                         (bas, ba) => new
                         {
                             bas,
                             ba
                         })
                             .Where(s => s.ba.ClientFID == _clientContext.ClientId)
                             .Select(s => new BankAccountSettings
                             {
                                 AutomationSettings = s.bas.AutomationSettings!,
                                 Name = s.bas.Name
                             })
                             .ToListAsync(cancellationToken))
                             .Where(s => !String.IsNullOrEmpty(s.AutomationSettings))
                             .Select(ba => this.Decrypt(ba));
        }

        /// <summary>
        /// Builds a new instance instead of changing the one passed in, keeping Name and replacing
        /// AutomationSettings with its decrypted text.
        /// </summary>
        private BankAccountSettings Decrypt(BankAccountSettings ba)
        {
            return new BankAccountSettings
            {
                AutomationSettings = _decryptor.Decrypt(ba.AutomationSettings),
                Name = ba.Name
            };
        }
    }
}
