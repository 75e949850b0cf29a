/*
 * Carries a transaction's document data and postings. A new instance starts with TransactionType
 * 1, IsConfirmed true and an empty postings list.
 */
using System;

namespace Obbenix.Core.Server.Domain.Transactions.DTO
{
    public class Transaction
    {
        public int PaymentTransactionType { get; set; }
        public Guid Id { get; set; }
        public int DocNum { get; set; }
        public string DocType { get; set; }
        public DateTime DocDate { get; set; }
        public DateTime ModifyDate { get; set; }
        public DateTime CreationDate { get; set; }
        public bool IsDeleted { get; set; }

        public string BarCode { get; set; }
        public bool HasDocument { get; set; }

        public int TransactionType { get; set; } = 1;
        public bool IsConfirmed { get; set; } = true;
        /// <summary>
        /// Starts as an empty list rather than null, so Postings can be enumerated on a fresh
        /// instance without a null check.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Obbenix.Core.Application.Providers.Postings.DTO.Posting> Postings { get; set; } =
            new System.Collections.Generic.List<Obbenix.Core.Application.Providers.Postings.DTO.Posting>();
    }
}
