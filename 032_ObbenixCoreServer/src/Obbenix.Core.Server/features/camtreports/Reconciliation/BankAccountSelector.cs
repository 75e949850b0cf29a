/*
 * Finds the current client's bank accounts that match a statement's account number or IBAN, with
 * hyphens and spaces ignored in account numbers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Data;
using Obbenix.Core.Data.Model;
using Obbenix.Core.Server.Infrastructure;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    public class BankAccountSelector
    {
        public async Task<IList<BankAccount>> GetBankAccount(ObbenixContext context, IClientContextAccessor clientContext, string accountNum, string iban, CancellationToken cancellationToken)
        {
            accountNum = RemoveChars(accountNum);

            // Only the client filter runs in the query, and matching runs in memory. An account
            // matches if its stripped number is contained in the stripped input, e.g. input "12-34
            // 56" → "123456" contains stored "34 56" → "3456", or if its IBAN is exactly equal.
            return (await context.BankAccounts.Where(ba => ba.ClientFID == clientContext.ClientId).ToListAsync(cancellationToken))
                .Where(ba => 
                    (!string.IsNullOrWhiteSpace(accountNum) && !string.IsNullOrWhiteSpace(ba.AccountNum) && accountNum.Contains(RemoveChars(ba.AccountNum))) ||
                    (!string.IsNullOrWhiteSpace(iban) && ba.Iban == iban))
                .ToList();
        }

        private string RemoveChars(string input)
        {
            if (!string.IsNullOrWhiteSpace(input))
            {
                return string.Join(string.Empty, input.Split(new[] { '-', ' ' }, System.StringSplitOptions.RemoveEmptyEntries));
            }
            // Null or whitespace input is returned unchanged.
            return input;
        }
    }
}
