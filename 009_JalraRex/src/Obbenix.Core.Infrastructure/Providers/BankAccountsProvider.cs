using System;
using System.Collections.Generic;
using System.Linq;
using Obbenix.Core.Domain.Shared.ValueObjects;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Application;
using Obbenix.Core.Application.Providers.BankAccounts;
using Obbenix.Core.Application.Providers.BankAccounts.DTO;
using BankAccount = Obbenix.Core.Application.Providers.BankAccounts.DTO.BankAccount;

namespace Obbenix.Core.Infrastructure.Providers
{
    public class BankAccountsProvider : IBankAccountsProvider
    {
        private readonly ObbenixContext _context;
        private readonly IClientContextAccessor _clientContext;

        public BankAccountsProvider(ObbenixContext context, IClientContextAccessor clientContext)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        public async Task<IEnumerable<BankAccount>> GetAll(CancellationToken cancellationToken)
        {
            var bankAccounts = await
                (from ba in _context.Banks
                    where ba.ClientFID == _clientContext.ClientId
                    orderby ba.IsKeyCurrency descending, ba.CurCode
                    select new
                    {
                        ba.BankID,
                        ba.Name,
                        ba.LedgerNo,
                        ba.IBAN,
                        ba.AltIBAN,
                        ba.CurCode,
                        ba.AccountCode,
                        ba.IsKeyCurrency
                    })
                .ToListAsync(cancellationToken);

            return bankAccounts.Select(ba =>
                new BankAccount(ba.BankID, ba.Name, ba.LedgerNo, ba.IBAN, ba.AltIBAN, new Account(ba.AccountCode, Currency.Of(ba.CurCode)), ba.IsKeyCurrency));
        }
    }
}
