/*
 * Posting already on the target side. Unlike the result posting, its identifiers are not nullable.
 */
using Obbenix.Core.Application.Services.Accounting;
using System;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.Entities
{
    public class TargetPosting : Posting, ITargetPosting
    {
        public bool IsCombined { get; set; }

        /// <summary>
        /// A new target posting counts as key currency unless this is set to false.
        /// </summary>
        public bool IsKeyCurrency { get; set; } = true;

		public Guid TransactionId { get; set; }

		public Guid PostingId { get; set; }

		public int DocNum { get; set; }        
    }
}
