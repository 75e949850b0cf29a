/*
 * Checks a result posting's VAT code against the VAT provider. For unpaired postings with no code,
 * it predicts one from the VAT code of the posting's account instead. Valid codes, unknown codes
 * and looked-up accounts are cached in the instance, so each distinct code or account costs one
 * provider or repository call.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Providers.Vats;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Application.Services.Accounting.DTO;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.Validation
{
    public class VatValidationRule : IValidationRule
    {
        private readonly IAccountRepository _accountRepository;
        private readonly IVatsProvider _vatsProvider;
        private readonly IDictionary<string, string> _dictText;
        /// <summary>
        /// Caches repository results per account code, including null for accounts that were not
        /// found.
        /// </summary>
        private readonly IDictionary<string, Account> _dictAccount = new Dictionary<string, Account>();
        /// <summary>
        /// Keyed by code alone, so the posting date of the first lookup decides the result for
        /// later postings with the same code.
        /// </summary>
        private readonly HashSet<string> _existingVat = new HashSet<string>();
        readonly HashSet<string> _noneExistingvat = new HashSet<string>();

        public VatValidationRule(IAccountRepository accountRepository, IVatsProvider vatsProvider)
        {
            _accountRepository = accountRepository ?? throw new ArgumentNullException(nameof(accountRepository));
            _vatsProvider = vatsProvider ?? throw new ArgumentNullException(nameof(vatsProvider));
        }

        /// <summary>
        /// Validera och predicta för alla som inte är parade
        /// </summary>
        public async Task<IEnumerable<IPostingError>> Validate(SyncContext synchronizationContext, ISourcePosting sourcePosting, ITargetPosting targetPosting, IResultPosting resultPosting, CancellationToken cancellationToken)
        {
            var result = new List<IPostingError>();

            if (!string.IsNullOrWhiteSpace(resultPosting.VatCode))
            {
                if (_noneExistingvat.Contains(resultPosting.VatCode))
                    result.Add(new InvalidVat(resultPosting.VatCode));
                else if (!_existingVat.Contains(resultPosting.VatCode))
                {
                    // The provider gets the posting date along with the code, and its null result
                    // marks the code as unknown.
                    var vat = await _vatsProvider.GetByCode(resultPosting.VatCode, resultPosting.Date, cancellationToken);
                    if (vat == null)
                    {
                        _noneExistingvat.Add(resultPosting.VatCode);
                        result.Add(new InvalidVat(resultPosting.VatCode));
                    }
                    else
                        _existingVat.Add(resultPosting.VatCode);
                }
            }
            else if (synchronizationContext.AutoResolveVat && targetPosting == null)
            {
                // Only postings without a target get a predicted code; the prediction adds no
                // error and the predicted code is not validated on this call.
                await PredictVatByAccountCode(resultPosting, cancellationToken);
            }
            return result;
        }


        private async Task PredictVatByAccountCode(IResultPosting posting, CancellationToken cancellationToken)
        {
            if (!string.IsNullOrWhiteSpace(posting.AccountCode) && string.IsNullOrWhiteSpace(posting.VatCode))
            {
                // An account that was not found stays cached as null, so its predicted VAT code is
                // null and the repository is not asked again.
                if (!_dictAccount.ContainsKey(posting.AccountCode))
                {
                    var account = await _accountRepository.GetByCode(posting.AccountCode, cancellationToken);
                    _dictAccount.Add(posting.AccountCode, account);
                }

                posting.VatCode = _dictAccount[posting.AccountCode]?.VatCode;
            }
        }
    }
}
