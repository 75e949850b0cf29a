/*
 * A booked document with a number, type, document type and date, the last user, and its postings.
 * The fiscal year is attached after construction.
 */
using System;
using System.Collections.Generic;
using Obbenix.Core.Migration.Model.Transactions;

namespace Obbenix.Core.Migration.Model.Transactions
{
    public class Transaction
    {
        public Transaction(int docNum,
                           int transactionType,
                           string docType,
                           DateTime docDate,
                           string lastUserName,
                           List<Posting> postings = null)
        {
            DocType = docType;
            TransactionType = transactionType;
            DocNum = docNum;
            DocDate = docDate;
            LastUserName = lastUserName;
            // A null list becomes an empty one, so Postings can be iterated without a null check.
            Postings = postings ?? new List<Posting>();
            // Every transaction is marked as confirmed, and there is no parameter or setter that
            // changes this.
            IsConfirmed = true;
        }

        public int DocNum { get; }
        public int TransactionType { get; set; }
        public string DocType { get; }
        public string LastUserName { get; }
        public DateTime DocDate { get; }
        public bool IsConfirmed { get; }

        public FiscalYear FiscalYear { get; set; }
        public List<Posting> Postings { get; }
    }
}
