/*
 * Declares a rule that narrows a set of target postings for a given source posting, with a flag
 * named IsManadatory.
 */
using System;
using System.Collections.Generic;
using Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.TargetSelection
{
    public interface ISelectionRule
    {
        Boolean IsManadatory { get; }

        IEnumerable<ITargetPosting> Apply(IEnumerable<ITargetPosting> targetPostings, ISourcePosting sourcePosting);
    }
}
