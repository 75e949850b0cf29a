/*
 * Runs every registered validation rule in sequence on one result posting and appends their errors
 * to the errors the posting already has.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.Validation
{
    public class PostingValidator : IPostingValidator
    {
        private readonly IEnumerable<IValidationRule> _validationRules;

        public PostingValidator(IEnumerable<IValidationRule> validationRules)
        {
            _validationRules = validationRules ?? throw new ArgumentNullException(nameof(validationRules));
        }

        public async Task Validate(SyncContext synchronizationContext, ISourcePosting sourcePosting, ITargetPosting targetPosting, IResultPosting resultPosting, CancellationToken cancellationToken)
        {
            // Existing errors are kept. The combined array is written back only after all rules
            // finish, so if a rule throws, PostingErrors stays unchanged, while edits that earlier
            // rules made to the posting remain.
            var postingErrors = resultPosting.PostingErrors.ToList();

            foreach (var validator in _validationRules)
            {
                // Rules run one at a time on the same posting, so each rule sees fields filled by
                // the rules registered before it.
                var res = await validator.Validate(synchronizationContext, sourcePosting, targetPosting, resultPosting, cancellationToken);
                postingErrors.AddRange(res);
            }
            resultPosting.PostingErrors = postingErrors.ToArray();
        }
    }
}
