/*
 * Merge rule that settles the VAT code. A non-blank source code wins and is compared without
 * regard to case with any target, combined or not, raising DifferentVat on a mismatch. A blank
 * source falls back to a non-blank target code without an error, and when both are blank the
 * result keeps its current value.
 */
using System;
using System.Collections.Generic;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using System.Threading.Tasks;
using Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities;
using Obbenix.Core.Server.Domain.VAT;
using System.Threading;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.Merging
{
    public class VatRule : IMergeRule
    {
        IVatRepository _vatRepository;

        public VatRule(IVatRepository vatRepository)
        {
            _vatRepository = vatRepository ?? throw new ArgumentNullException(nameof(vatRepository));
        }

        public async Task<IEnumerable<IPostingError>> Merge(SyncContext synchronizationContext, ISourcePosting sourcePosting, ITargetPosting targetPosting, IResultPosting resultPosting, CancellationToken cancellationToken)
        {
            var errors = new List<IPostingError>();
            if (!string.IsNullOrWhiteSpace(sourcePosting.VatCode))
            {
                resultPosting.VatCode = sourcePosting.VatCode;

                if(targetPosting != null)
                {
                    if (string.Compare(sourcePosting.VatCode, targetPosting.VatCode, true) != 0)
                    {
                        errors.Add(new DifferentVat(sourcePosting.VatCode, targetPosting.VatCode));
                    }
                }
            }
            else if (!string.IsNullOrWhiteSpace(targetPosting?.VatCode))
            {
                resultPosting.VatCode = targetPosting.VatCode;
            }

            // The list is returned directly; the method completes without awaiting anything.
            return errors;
        }
    }
}
