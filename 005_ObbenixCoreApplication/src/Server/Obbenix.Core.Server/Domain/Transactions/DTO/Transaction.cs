/*
 * Holds a transaction document header together with its postings. A new instance defaults to
 * transaction type 1, to confirmed, and to an empty posting list.
 */
using System;
using System.Collections.Generic;
using Obbenix.Core.Application.Providers.Postings.DTO;

namespace Obbenix.Core.Server.Domain.Transactions.DTO
{
    public class Transaction
    {
        public Guid Id { get; set; }
        public int DocNum { get; set; }
        public string DocType { get; set; }
        public DateTime DocDate { get; set; }
        public int TransactionType { get; set; } = 1;
        public DateTime ModifyDate { get; set; }
        public DateTime CreationDate { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsConfirmed { get; set; } = true;
        /// <summary>
        /// This is declared as IEnumerable but starts as a List, so it is non-null until a caller
        /// replaces it.
        /// </summary>
        public IEnumerable<Posting> Postings { get; set; } = new List<Posting>();
        public string BarCode { get; set; }
        public bool HasDocument { get; set; }
        public int PaymentTransactionType { get; set; }
    }
}
