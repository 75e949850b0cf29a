/*
 * Loads the current client's bank accounts and turns them into BankAccount domain objects. GetAll
 * keeps only rows for the client id from the client context accessor that have bank connection
 * settings. It projects the few columns it needs, reaching the account code and currency through
 * navigation properties. It then builds each BankAccount with an Account and Currency value
 * object.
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
using Obbenix.Core.Domain.Shared.ValueObjects;
using Obbenix.Core.Server.Infrastructure;

namespace Obbenix.Core.Data.Repositories
{
    public class BankAccountRepository : IBankAccountRepository
    {
        private readonly ObbenixContext _context;
        private readonly IClientContextAccessor _clientContext;
        private readonly IMasterStringEncryptor _decryptor;

        public BankAccountRepository(ObbenixContext context, IClientContextAccessor clientContext, IMasterStringEncryptor decryptor)
        {
            // Each dependency is required, so a null throws at construction rather than failing
            // later inside a query.
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
            _decryptor = decryptor ?? throw new ArgumentNullException(nameof(decryptor));
        }

        public async Task<IEnumerable<BankAccount>> GetAll(CancellationToken cancellationToken)
        {
            // The anonymous projection lets EF Core select only these columns and translate the
            // Account navigation chains into SQL joins. Accounts whose BankConnectionSettingsFID
            // is null are excluded.
            var entities = await _context.BankAccounts.Where(ba => ba.BankConnectionSettingsFID != null && ba.ClientFID == _clientContext.ClientId)
                                                              .Select(ba => new
                                                              {
                                                                  ba.BankAccountID,
                                                                  ba.Name,
                                                                  ba.AccountNum,
                                                                  AccountCode = ba.Account.CoaTreeView.code,
                                                                  CurrencyCode = ba.Account.Counter.code,
                                                                  ba.Iban,
                                                                  IsKeyCurrency = ba.Account.Counter.keyValue
                                                              })
                                                              .ToListAsync();

            // The returned Select is deferred over the loaded list, so BankAccount.Load runs again
            // each time a caller enumerates the result. The currency counter's keyValue becomes
            // the currency's key flag.
            return entities.Select(ba =>
                 BankAccount.Load(ba.BankAccountID,
                                  ba.Name,
                                  ba.AccountNum,
                                  ba.Iban,
                                  new Account(ba.AccountCode, new Currency(ba.CurrencyCode, ba.IsKeyCurrency)))
           );
        }
    }
}
