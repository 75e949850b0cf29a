/*
 * Validates or fills the account code of each result posting during synchronization, and raises no
 * errors for combined target postings. When AutoResolveAccount is set, an empty code is first
 * predicted from text seen in earlier postings and in the context's source postings, then filled
 * with a default revenue or cost account. A code that is present is checked against the account
 * repository. The instance keeps caches across calls: known and unknown codes, the defaults, and a
 * text dictionary built once from the first context it sees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Providers.Defaults;
using Obbenix.Core.Application.Providers.Defaults.DTO;
using Obbenix.Core.Application.Providers.Postings;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.Validation
{
    public class AccountValidationRule : IValidationRule
    {
        /// <summary>
        /// Codes the repository confirmed; together with the unknown-code set this limits lookups
        /// to one per distinct code.
        /// </summary>
        private readonly HashSet<string> _existingAccount = new HashSet<string>();
        private readonly IAccountRepository _accountRepository;
        private readonly IPostingsProvider _postingsProvider;
        private readonly IDefaultsProvider _defaulsProvider;

        /// <summary>
        /// Passed as the count argument to GetPostingsText when the text dictionary is built.
        /// </summary>
        const int maxPostingCount = 10000;

        /// <summary>
        /// Loaded on the first default-account assignment and reused for every later one.
        /// </summary>
        private DefaultsInfo _defaultInfo;
        private readonly HashSet<string> _noneExistingAccount = new HashSet<string>();
        /// <summary>
        /// Stays null until GetTextDictionary first runs; later calls reuse it even when a
        /// different context is passed.
        /// </summary>
        private IDictionary<string, string> _dictTextCache = null;

        public AccountValidationRule(IAccountRepository accountRepository, IPostingsProvider postingsProvider, IDefaultsProvider defaulsProvider)
        {
            _accountRepository = accountRepository ?? throw new ArgumentNullException(nameof(accountRepository));
            _postingsProvider = postingsProvider ?? throw new ArgumentNullException(nameof(postingsProvider));
            _defaulsProvider = defaulsProvider ?? throw new ArgumentNullException(nameof(defaulsProvider));
        }

        public async Task<IEnumerable<IPostingError>> Validate(SyncContext synchronizationContext, ISourcePosting sourcePosting, ITargetPosting targetPosting, IResultPosting resultPosting, CancellationToken cancellationToken)
        {
            var result = new List<IPostingError>();
            // Combined postings are netted transaction totals rather than real postings, so an
            // empty error list is returned for them.
            if (targetPosting != null && targetPosting.IsCombined)
                return result;

            if (string.IsNullOrWhiteSpace(resultPosting.AccountCode))
            {
                if (synchronizationContext.AutoResolveAccount)
                    await PredictByText(synchronizationContext, resultPosting, cancellationToken);

                // A code filled in by prediction is not checked against the repository on this
                // call.
                if (string.IsNullOrWhiteSpace(resultPosting.AccountCode))
                {
                    // A default assignment is still recorded as an error entry. EmptyAccount is
                    // added when auto-resolve is off or when no default exists for the posting's
                    // side.
                    if (synchronizationContext.AutoResolveAccount && await AssignDefaultAccount(resultPosting, cancellationToken))
                        result.Add(new DefaultAccountAssigned());
                    else if (string.IsNullOrWhiteSpace(resultPosting.AccountCode))
                        result.Add(new EmptyAccount());
                }
            }
            else if (_noneExistingAccount.Contains(resultPosting.AccountCode))
                result.Add(new InvalidAccount(resultPosting.AccountCode));
            else if (!_existingAccount.Contains(resultPosting.AccountCode))
            {
                // A null result marks the code as unknown for every later posting with the same
                // code, without another repository call.
                var account = await _accountRepository.GetByCode(resultPosting.AccountCode, cancellationToken);
                if (account == null)
                {
                    _noneExistingAccount.Add(resultPosting.AccountCode);
                    result.Add(new InvalidAccount(resultPosting.AccountCode));
                }
                else
                    _existingAccount.Add(resultPosting.AccountCode);
            }
            return result;
        }

        /// <summary>
        /// Debit postings get the revenue account and credit postings the cost account; the method
        /// returns false and leaves the code empty when the matching default is missing.
        /// </summary>
        private async Task<bool> AssignDefaultAccount(IResultPosting resultPosting, CancellationToken cancellationToken)
        {
            if (_defaultInfo == null)
                _defaultInfo = await _defaulsProvider.Get(cancellationToken);

            if (resultPosting.IsDebit)
            {
                if (!string.IsNullOrEmpty(_defaultInfo.RevenueAccountCode))
                {
                    resultPosting.AccountCode = _defaultInfo.RevenueAccountCode;
                    return true;
                }
            }
            else if (!string.IsNullOrEmpty(_defaultInfo.CostAccountCode))
            {
                resultPosting.AccountCode = _defaultInfo.CostAccountCode;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tries the lowercased raw text first, then its normalized form: "Invoice 1234" looks up
        /// "invoice 1234" and then "invoice ".
        /// </summary>
        private async Task PredictByText(SyncContext synchronizationContext, IResultPosting resultPosting, CancellationToken cancellationToken)
        {
            var textDictionary = await GetTextDictionary(synchronizationContext, cancellationToken);

            if (string.IsNullOrEmpty(resultPosting.AccountCode))
            {
                var text = resultPosting.Text?.ToLower();
                if (string.IsNullOrEmpty(text)) return;

                if (textDictionary.TryGetValue(text, out var accountCode))
                {
                    resultPosting.AccountCode = accountCode;
                    return;
                }

                var normalizedText = NormalizeText(resultPosting.Text);
                if (!string.IsNullOrEmpty(normalizedText) && textDictionary.TryGetValue(normalizedText, out accountCode))
                {
                    resultPosting.AccountCode = accountCode;
                }
            }
        }

        /// <summary>
        /// Keys are stored both in normalized and in lowercased raw form. History entries keep the
        /// first code seen for a key, while the context's source postings overwrite existing keys,
        /// so current source data wins over history.
        /// </summary>
        private async Task<IDictionary<string, string>> GetTextDictionary(SyncContext synchronizationContext, CancellationToken cancellationToken)
        {

            if (_dictTextCache == null)
            {
                _dictTextCache = new Dictionary<string, string>();
                //hämta prediction info från tidigare reskontra poster
                var postingsText = await _postingsProvider.GetPostingsText(synchronizationContext.MoneyAccountCode, maxPostingCount, cancellationToken);
                foreach (var item in postingsText)
                {
                    var text = item.Text?.ToLower();
                    if (!string.IsNullOrWhiteSpace(text) && !string.IsNullOrWhiteSpace(item.AccountCode))
                    {
                        var normalizedText = NormalizeText(text);
                        if (!string.IsNullOrWhiteSpace(normalizedText))
                        {
                            if (!_dictTextCache.ContainsKey(normalizedText))
                                _dictTextCache[normalizedText] = item.AccountCode;
                        }

                        // The raw key is skipped when it equals the normalized key, which was
                        // already stored above.
                        if (text != normalizedText && !_dictTextCache.ContainsKey(text))
                            _dictTextCache[text] = item.AccountCode;
                    }
                }

                //hämta prediction från existerande underlag 
                foreach (var item in synchronizationContext.SourcePostings)
                {
                    var text = item.Text?.ToLower();
                    if (!string.IsNullOrWhiteSpace(text) && !string.IsNullOrWhiteSpace(item.AccountCode))
                    {
                        // NormalizeText lowercases on its own, so passing the original text yields
                        // the same key as the history loop does.
                        var normalizedText = NormalizeText(item.Text);
                        if (!string.IsNullOrWhiteSpace(normalizedText))
                            _dictTextCache[normalizedText] = item.AccountCode;

                        if (text != normalizedText)
                            _dictTextCache[text] = item.AccountCode;
                    }
                }
            }
            return _dictTextCache;
        }


        /// <summary>
        /// Lowercases the text and keeps only letters and whitespace. Null or whitespace input is
        /// returned as is, and when nothing remains, as with "12-34", the input text is returned.
        /// </summary>
        private string NormalizeText(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return text;

            var result = new string(text.ToLower().ToCharArray().Where(c => char.IsLetter(c) || char.IsWhiteSpace(c)).ToArray());
            return !string.IsNullOrEmpty(result) ? result : text;
        }
    }
}
