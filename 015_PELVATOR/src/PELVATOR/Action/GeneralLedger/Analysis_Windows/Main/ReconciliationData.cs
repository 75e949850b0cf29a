/*
 * Plain data holders for general ledger reconciliation: the account, reconciliation type, date
 * range, source and target postings and documents of one reconciliation, a balance record with its
 * period and currency, and a fixed pairing of a document manager with a camt entry.
 */
using System;
using System.Collections.Generic;

using IxtaVik.PostingResolver;

namespace PelvaTor.Action.GeneralLedger {
    public class ReconciliationData {
        public IxtaVik.TzBankAccountDataRow bankAccount;
        public IxtaVik.ReconcilationTypeEnum type;
        public DateTime dateFrom;
        public DateTime dateTo;

        /// <summary>
        /// Both posting lists start empty, so items can be added without a null check.
        /// </summary>
        public List<IPosting> sourcePostings = new List<IPosting>();
        public List<IPosting> targetPostings = new List<IPosting>();

        public List<ZALVILIX.DocumentManager> list_documents = new List<ZALVILIX.DocumentManager>();
    }

    public class TzBalanceItem {
        /// <summary>
        /// The inverted defaults make an untouched item's dateFrom later than its dateTo.
        /// </summary>
        public DateTime dateFrom = DateTime.MaxValue;
        public DateTime dateTo = DateTime.MinValue;
       
        public DateTime creationDateFrom = DateTime.MinValue;
        public DateTime creationDateUntil = DateTime.MinValue;

        public Int32 SequenceNumber = -1;
        public String Currency = "";
        public String DocumentID = "";

        public Decimal BalanceFrom;
        public Decimal BalanceTo;
    }

    public class PostingTag {
        /// <summary>
        /// Both properties are set only in the constructor, so a tag cannot be changed from outside
        /// once created.
        /// </summary>
        public ZALVILIX.DocumentManager DocumentManager { get; private set; }
        public ZALVILIX.camt.Entry ParentEntry { get; private set; }

        public PostingTag(ZALVILIX.DocumentManager documentManager, ZALVILIX.camt.Entry parentEntry) {
            DocumentManager = documentManager;
            ParentEntry = parentEntry;
        }
    }

}
