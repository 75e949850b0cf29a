/*
 * Holds the options of one synchronization call: the money account code, the two auto-resolve
 * flags and the source postings. The factory and validator each receive them as one read-only
 * object. The constructor replaces the empty-list initializer of SourcePostings with the sequence
 * it is given.
 */
using System.Collections.Generic;

using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization
{
    public class SyncContext
    {
        public SyncContext(
            string moneyAccountCode,
            bool autoResolveAccount,
            bool autoResolveVat,
            IEnumerable<ISourcePosting> sourcePostings)
        {
            MoneyAccountCode = moneyAccountCode;
            AutoResolveVat = autoResolveVat;
            SourcePostings = sourcePostings;
            AutoResolveAccount = autoResolveAccount;
        }

        public string MoneyAccountCode { get; }
        
        public bool AutoResolveVat { get; }

        public bool AutoResolveAccount { get; }

        public IEnumerable<ISourcePosting> SourcePostings { get; } = new List<ISourcePosting>();
    }
}
