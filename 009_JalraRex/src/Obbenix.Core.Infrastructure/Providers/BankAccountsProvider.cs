/*
 * Loads bank data for the current client from the EF Core context, filtering both queries by the
 * client id from the injected client context accessor. Settings come from joining connection
 * settings to bank accounts, dropping rows without automation settings and decrypting the rest in
 * memory. Bank rows are projected, materialised, then mapped to account DTOs carrying an account
 * code and currency.
 */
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
using Obbenix.Core.Common.Infrastructure;
using BankAccount = Obbenix.Core.Application.Providers.BankAccounts.DTO.BankAccount;

namespace Obbenix.Core.Infrastructure.Providers
{
    public class BankAccountsProvider : IBankAccountsProvider
    {
        private readonly ObbenixContext _context;
        private readonly IClientContextAccessor _clientContext;
        private readonly IMasterStringEncryptor _decryptor;

        /// <summary>
        /// All three dependencies are required, so a null argument fails at construction rather
        /// than on the first query.
        /// </summary>
        public BankAccountsProvider(ObbenixContext context, IClientContextAccessor clientContext, IMasterStringEncryptor decryptor)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
            _decryptor = decryptor ?? throw new ArgumentNullException(nameof(decryptor));
        }

        // Bankverbindungen der Bankkonten des Mandanten mit Einstellungen für den Abruf; gespeichert sind sie mit dem
        // Master-Passwort des Servers verschlüsselt
        public async Task<IEnumerable<BankAccountSettings>> GetBankAccountSettings(CancellationToken cancellationToken)
        {
            // The join yields one row per matching bank account, so a connection settings row
            // shared by several of the client's accounts appears once for each of them.
            var settings = await
                (from bas in _context.BankConnectionSettings
                    join ba in _context.BankAccounts on bas.BankConnectionSettingsID equals ba.BankConnectionSettingsFID
                    where ba.ClientFID == _clientContext.ClientId
                    select new { bas.Name, bas.AutomationSettings })
                .ToListAsync(cancellationToken);

            // The empty check and decryption run on the materialised list, so only non-empty
            // stored values reach the decryptor.
            return settings
                .Where(s => !string.IsNullOrEmpty(s.AutomationSettings))
                .Select(s => new BankAccountSettings { Name = s.Name, AutomationSettings = _decryptor.Decrypt(s.AutomationSettings) })
                .ToList();
        }

        public async Task<IEnumerable<BankAccount>> GetAll(CancellationToken cancellationToken)
        {
            // Rows flagged as key currency sort first, then by currency code ascending; for
            // example, a key EUR account precedes CHF and USD accounts.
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

            // Select is deferred, so the DTOs and the Currency.Of calls are recreated on each
            // enumeration of the returned sequence.
            return bankAccounts.Select(ba =>
                new BankAccount(ba.BankID, ba.Name, ba.LedgerNo, ba.IBAN, ba.AltIBAN, new Account(ba.AccountCode, Currency.Of(ba.CurCode)), ba.IsKeyCurrency));
        }
    }
}
