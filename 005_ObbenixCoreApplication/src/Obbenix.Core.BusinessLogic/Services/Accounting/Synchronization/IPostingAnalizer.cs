/*
 * Declares checks that return posting errors: comparing a source posting with a target posting,
 * analyzing a result posting, and comparing a result posting's balance.
 */
using System.Collections.Generic;
using Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization
{
    public interface IPostingAnalizer
    {
        IEnumerable<IPostingError> Comapre(ISourcePosting sourcePosting, ITargetPosting targetPosting);
        IEnumerable<IPostingError> AnalyzeResultPosting(IResultPosting resultPosting);
        IEnumerable<IPostingError> CompareBalance(IResultPosting resultPosting);
    }
}
