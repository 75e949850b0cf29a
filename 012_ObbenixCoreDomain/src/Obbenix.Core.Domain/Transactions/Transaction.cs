using System;
using System.Collections.Generic;
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.Transactions
{
    public abstract class Transaction : IAggregateRoot<Guid>
    {
        protected Transaction()
        {
            Id = Guid.NewGuid();
            Date = Date.Undefined;
            DocType = string.Empty;
            BarCode = string.Empty;
        }

        public Guid Id { get; private set; }

        /// <summary>
        /// Belegnummer; 0: der Server vergibt die nächste des Nummernkreises
        /// </summary>
        public int DocumentNumber { get; private set; }

        public abstract TransactionType Type { get; }

        public string DocType { get; private set; }

        public Date Date { get; private set; }

        public DateTime ModifyDate { get; private set; }

        public DateTime CreationDate { get; private set; }

        public bool Confirmed { get; private set; }

        public bool Deleted { get; private set; }

        public string BarCode { get; private set; }

        public bool HasDocument { get; private set; }

        public void Confirm()
        {
            Confirmed = true;
        }

        public void Unconfirm()
        {
            Confirmed = false;
        }

        public void SetDate(DateTime date)
        {
            Date = date;
        }

        public void SetDocumentNumber(int documentNumber)
        {
            DocumentNumber = documentNumber;
        }

        /// <summary>
        /// Die Buchungen des Belegs (Soll und Haben gleich)
        /// </summary>
        public abstract IReadOnlyList<Posting> GetPostings();

        protected abstract void LoadPostings(IEnumerable<Posting> postings);

        public static Transaction Load(Guid id, TransactionType type, int documentNumber, DateTime date, string docType, DateTime modifyDate, DateTime creationDate,
            string barCode, bool hasDocument, bool confirmed, IEnumerable<Posting> postings)
        {
            Transaction transaction = type == TransactionType.Simple ? (Transaction)new SimpleTransaction() : new CompoundTransaction(type);
            transaction.Id = id;
            transaction.DocumentNumber = documentNumber;
            transaction.Date = date;
            transaction.DocType = docType;
            transaction.ModifyDate = modifyDate;
            transaction.CreationDate = creationDate;
            transaction.BarCode = barCode;
            transaction.HasDocument = hasDocument;
            transaction.Confirmed = confirmed;
            transaction.LoadPostings(postings);

            return transaction;
        }
    }
}
