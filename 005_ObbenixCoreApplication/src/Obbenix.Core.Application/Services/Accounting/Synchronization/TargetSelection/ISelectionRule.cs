/*
 * Declares a filter that narrows candidate target postings for one source posting and reports
 * through IsManadatory whether it is mandatory.
 */
using System.Collections.Generic;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.TargetSelection
{
    public interface ISelectionRule
    {
        bool IsManadatory { get; }
        IEnumerable<ITargetPosting> Apply(IEnumerable<ITargetPosting> targetPostings, ISourcePosting sourcePosting);
    }
}
